// Stand-in for the ComponentOne C1.C1Preview style types (Style, LineDef, Unit and the enums the reports
// set). They only keep the values; nothing is rendered. Colours and fonts are System.Drawing's.
using System.Globalization;
using System.Text.RegularExpressions;

namespace C1.C1Preview
{
    public class Style
    {
        public System.Drawing.Font Font { get; set; }

        public System.Drawing.Color TextColor { get; set; }

        public System.Drawing.Color BackColor { get; set; }

        public AlignHorzEnum TextAlignHorz { get; set; }

        public AlignVertEnum TextAlignVert { get; set; }

        public Offsets Spacing { get; } = new Offsets();

        public Offsets Padding { get; } = new Offsets();

        public GridLines GridLines { get; } = new GridLines();

        public LineDef ShapeLine { get; set; }

        public ImageAlign ImageAlign { get; } = new ImageAlign();
    }

    public class Offsets
    {
        public Unit Top { get; set; }

        public Unit Bottom { get; set; }

        public Unit Left { get; set; }

        public Unit Right { get; set; }
    }

    public class GridLines
    {
        private LineDef all;

        public LineDef All
        {
            get { return all; }
            set { all = Top = Bottom = Left = Right = value; }
        }

        public LineDef Top { get; set; }

        public LineDef Bottom { get; set; }

        public LineDef Left { get; set; }

        public LineDef Right { get; set; }
    }

    public class ImageAlign
    {
        public ImageAlignHorzEnum AlignHorz { get; set; }
    }

    public class LineDef
    {
        public static readonly LineDef Empty = new LineDef("0mm", System.Drawing.Color.Empty);

        public LineDef(Unit width, System.Drawing.Color color)
        {
            Width = width;
            Color = color;
        }

        public Unit Width { get; }

        public System.Drawing.Color Color { get; }
    }

    /// <summary>
    /// Eine Länge wie "0.5pt", "9.0mm", "5cm", "parent" oder "auto": Zahl und Einheit.
    /// </summary>
    public class Unit
    {
        public static readonly Unit Auto = new Unit(LengthBase.Auto);

        public Unit(LengthBase lengthBase)
        {
            LengthBase = lengthBase;
        }

        public Unit(double value, DimensionEnum units)
        {
            Value = value;
            Units = units;
        }

        public double Value { get; }

        public DimensionEnum Units { get; }

        public LengthBase LengthBase { get; }

        public static implicit operator Unit(string text)
        {
            Match m = Regex.Match(text ?? string.Empty, @"^\s*(-?[0-9.]+)\s*(mm|cm|in|pt|%)?\s*$");
            if (!m.Success)
                return new Unit(text == "parent" ? LengthBase.Parent : LengthBase.Auto);
            DimensionEnum units;
            switch (m.Groups[2].Value)
            {
                case "cm": units = DimensionEnum.Centimeter; break;
                case "in": units = DimensionEnum.Inch; break;
                case "pt": units = DimensionEnum.Point; break;
                case "%": units = DimensionEnum.Percentage; break;
                default: units = DimensionEnum.Millimeter; break;
            }
            return new Unit(double.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture), units);
        }
    }

    public enum LengthBase
    {
        Absolute,
        Auto,
        Parent,
    }

    public enum DimensionEnum
    {
        Millimeter,
        Centimeter,
        Inch,
        Point,
        Percentage,
    }

    public enum AlignHorzEnum
    {
        Left,
        Center,
        Right,
    }

    public enum AlignVertEnum
    {
        Top,
        Center,
        Bottom,
    }

    public enum ImageAlignHorzEnum
    {
        Left,
        Center,
        Right,
    }

    public enum StackingRulesEnum
    {
        BlockTopToBottom,
        BlockLeftToRight,
    }

    public enum BreakEnum
    {
        None,
        Page,
    }

    public enum TableSizingModeEnum
    {
        Auto,
        Fixed,
    }
}
