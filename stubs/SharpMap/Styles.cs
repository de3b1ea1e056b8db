// Stand-in for SharpMap's styles, themes and point symbolizers (Style, VectorStyle, LabelStyle, ITheme,
// CustomTheme, BaseSymbolizer, IPointSymbolizer, RasterPointSymbolizer): they hold the pens, brushes,
// fonts and symbols a layer would be drawn with; a CustomTheme asks its method for each row's style.
using System.Drawing;
using System.Drawing.Drawing2D;
using SharpMap.Data;
using SharpMap.Rendering.Symbolizer;

namespace SharpMap.Styles
{
    public class Style
    {
        public bool Enabled { get; set; } = true;
    }

    public class VectorStyle : Style
    {
        public Brush Fill { get; set; }
        public Pen Outline { get; set; }
        public Pen Line { get; set; }
        public bool EnableOutline { get; set; }
        public IPointSymbolizer PointSymbolizer { get; set; }

        public VectorStyle Clone()
        {
            return (VectorStyle)MemberwiseClone();
        }
    }

    public class LabelStyle : Style
    {
        public Font Font { get; set; } = SystemFonts.DefaultFont;
        public Color ForeColor { get; set; } = Color.Black;
        public bool CollisionDetection { get; set; }
    }
}

namespace SharpMap.Rendering.Thematics
{
    using SharpMap.Styles;

    public interface ITheme
    {
        Style GetStyle(FeatureDataRow row);
    }

    public class CustomTheme : ITheme
    {
        public delegate Style GetStyleMethod(FeatureDataRow dr);

        private readonly GetStyleMethod m_Methode;

        public CustomTheme(GetStyleMethod getStyleMethod)
        {
            m_Methode = getStyleMethod;
        }

        /// <summary>
        /// In this stub the delegate's result is returned as is, even when it is null. SharpMap's
        /// CustomTheme falls back to its DefaultStyle in that case.
        /// </summary>
        public Style GetStyle(FeatureDataRow row)
        {
            return m_Methode(row);
        }
    }
}

namespace SharpMap.Rendering.Symbolizer
{
    public abstract class BaseSymbolizer
    {
        public SmoothingMode SmoothingMode { get; set; }
    }

    public interface IPointSymbolizer
    {
        PointF Offset { get; set; }
        float Rotation { get; set; }
        Size Size { get; }
        float Scale { get; set; }
        IPointSymbolizer ToRasterPointSymbolizer();
    }

    /// <summary>A point symbol given as an image.</summary>
    public class RasterPointSymbolizer : BaseSymbolizer, IPointSymbolizer
    {
        public PointF Offset { get; set; }
        public float Rotation { get; set; }
        public float Scale { get; set; } = 1f;
        public Image Symbol { get; set; }

        public Size Size
        {
            get { return Symbol == null ? Size.Empty : Symbol.Size; }
        }

        public IPointSymbolizer ToRasterPointSymbolizer()
        {
            return this;
        }
    }
}
