// Stand-in for SharpMap's layers (ILayer, Layer, LayerCollection, VectorLayer, LabelLayer,
// GdalRasterLayer). The layers keep their name, switch, data source, style and theme; a layer's Envelope
// is its data source's extents. Rendering is not rebuilt: only the raster layer draws its image into
// the map's view, and every layer raises LayerRendered when it is drawn.
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using GeoAPI.Geometries;
using SharpMap.Data;
using SharpMap.Data.Providers;
using SharpMap.Rendering.Thematics;
using SharpMap.Styles;

namespace SharpMap.Layers
{
    public delegate void LayerRenderedEventHandler(Layer layer, Graphics g);

    public interface ILayer
    {
        string LayerName { get; set; }
        bool Enabled { get; set; }
        Envelope Envelope { get; }
        void Render(Graphics g, Map map);
    }

    public abstract class Layer : ILayer
    {
        public event LayerRenderedEventHandler LayerRendered;

        public string LayerName { get; set; }
        public bool Enabled { get; set; } = true;
        public abstract Envelope Envelope { get; }

        public virtual void Render(Graphics g, Map map)
        {
            LayerRendered?.Invoke(this, g);
        }
    }

    public class LayerCollection : Collection<ILayer>
    {
        public void AddCollection(LayerCollection layers)
        {
            foreach (ILayer layer in layers)
                Add(layer);
        }
    }

    public class VectorLayer : Layer
    {
        public VectorLayer(string layername) : this(layername, null)
        {
        }

        public VectorLayer(string layername, IProvider dataSource)
        {
            LayerName = layername;
            DataSource = dataSource;
        }

        public IProvider DataSource { get; set; }
        public VectorStyle Style { get; set; } = new VectorStyle();
        public ITheme Theme { get; set; }
        public bool ClippingEnabled { get; set; }
        public SmoothingMode SmoothingMode { get; set; }

        public override Envelope Envelope
        {
            get { return DataSource?.GetExtents(); }
        }
    }

    public class LabelLayer : Layer
    {
        /// <summary>Gives the position of a feature's label.</summary>
        public delegate Coordinate GetLocationMethod(FeatureDataRow fdr);

        public LabelLayer(string layername)
        {
            LayerName = layername;
        }

        public IProvider DataSource { get; set; }
        public string LabelColumn { get; set; }
        public LabelStyle Style { get; set; } = new LabelStyle();
        public SmoothingMode SmoothingMode { get; set; }
        public GetLocationMethod LabelPositionDelegate { get; set; }

        public override Envelope Envelope
        {
            get { return DataSource?.GetExtents(); }
        }
    }

    /// <summary>
    /// A raster image with its world box: from the GeoTIFF tags ModelPixelScale and ModelTiepoint, else
    /// from a world file beside it (.tfw or .wld), else its pixel box. A missing file gives no envelope.
    /// </summary>
    public class GdalRasterLayer : Layer
    {
        private readonly Image m_Bild;
        private readonly Envelope m_Envelope;

        public GdalRasterLayer(string layerName, string imageFilename)
        {
            LayerName = layerName;
            Filename = imageFilename;
            if (!File.Exists(imageFilename))
                return;

            m_Bild = Image.FromFile(imageFilename);
            double pixelX = 1, pixelY = -1, links = 0, oben = m_Bild.Height;
            string worldFile = new[] { ".tfw", ".wld" }.Select(e => Path.ChangeExtension(imageFilename, e)).FirstOrDefault(File.Exists);
            if (m_Bild.PropertyIdList.Contains(33550) && m_Bild.PropertyIdList.Contains(33922))
            {
                byte[] scale = m_Bild.GetPropertyItem(33550).Value, tiepoint = m_Bild.GetPropertyItem(33922).Value;
                pixelX = System.BitConverter.ToDouble(scale, 0);
                pixelY = -System.BitConverter.ToDouble(scale, 8);
                links = System.BitConverter.ToDouble(tiepoint, 24) - System.BitConverter.ToDouble(tiepoint, 0) * pixelX;
                oben = System.BitConverter.ToDouble(tiepoint, 32) - System.BitConverter.ToDouble(tiepoint, 8) * pixelY;
            }
            else if (worldFile != null)
            {
                // A world file gives the pixel sizes and the centre of the upper left pixel.
                double[] w = File.ReadAllLines(worldFile).Take(6).Select(l => double.Parse(l, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
                pixelX = w[0];
                pixelY = w[3];
                links = w[4] - pixelX / 2;
                oben = w[5] - pixelY / 2;
            }

            m_Envelope = new Envelope(links, links + pixelX * m_Bild.Width, oben + pixelY * m_Bild.Height, oben);
        }

        public string Filename { get; private set; }
        public bool ColorCorrect { get; set; }
        public Color TransparentColor { get; set; }

        public override Envelope Envelope
        {
            get { return m_Envelope; }
        }

        /// <summary>Draws the image into its world box; pixels of TransparentColor stay see-through.</summary>
        public override void Render(Graphics g, Map map)
        {
            if (m_Bild != null)
            {
                PointF obenLinks = map.WorldToImage(new Coordinate(m_Envelope.MinX, m_Envelope.MaxY));
                PointF untenRechts = map.WorldToImage(new Coordinate(m_Envelope.MaxX, m_Envelope.MinY));
                var attributes = new ImageAttributes();
                if (!TransparentColor.IsEmpty)
                    attributes.SetColorKey(TransparentColor, TransparentColor);
                g.DrawImage(m_Bild, new[] { obenLinks, new PointF(untenRechts.X, obenLinks.Y), new PointF(obenLinks.X, untenRechts.Y) },
                    new RectangleF(0, 0, m_Bild.Width, m_Bild.Height), GraphicsUnit.Pixel, attributes);
            }

            base.Render(g, map);
        }
    }
}
