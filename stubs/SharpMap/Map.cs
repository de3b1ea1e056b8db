// Stand-in for SharpMap's Map (and Utilities.Transform), a map renderer that no registry serves for this
// framework. It keeps the view (centre, zoom = width of the view in world units, image size), its
// layers and maximum extents; world to image and back are the plain affine mapping of the view's
// envelope onto the image size. RenderMap only lets the enabled layers draw themselves.
using System.Drawing;
using GeoAPI.Geometries;
using SharpMap.Layers;

namespace SharpMap
{
    public delegate void MapViewChangedHandler();

    public class Map
    {
        private Coordinate m_Center = new Coordinate(0, 0);
        private double m_Zoom = 1;

        public Map()
        {
            Size = new Size(640, 480);
            Factory = new GeometryFactory();
        }

        /// <summary>Raised whenever centre or zoom change.</summary>
        public event MapViewChangedHandler MapViewOnChange;

        public IGeometryFactory Factory { get; private set; }
        public Size Size { get; set; }
        public LayerCollection BackgroundLayer { get; } = new LayerCollection();
        public LayerCollection VariableLayers { get; } = new LayerCollection();
        public Envelope MaximumExtents { get; set; }
        public bool EnforceMaximumExtents { get; set; }

        public Coordinate Center
        {
            get { return m_Center; }
            set { SetView(value.X, value.Y, m_Zoom); }
        }

        /// <summary>Width of the view in world units.</summary>
        public double Zoom
        {
            get { return m_Zoom; }
            set { SetView(m_Center.X, m_Center.Y, value); }
        }

        public double PixelWidth { get { return m_Zoom / Size.Width; } }

        public double MapHeight { get { return m_Zoom * Size.Height / Size.Width; } }

        /// <summary>The world box the image shows.</summary>
        public Envelope Envelope
        {
            get
            {
                return new Envelope(m_Center.X - m_Zoom / 2, m_Center.X + m_Zoom / 2,
                    m_Center.Y - MapHeight / 2, m_Center.Y + MapHeight / 2);
            }
        }

        /// <summary>Centres on the box and zooms so that the whole box fits the image.</summary>
        public void ZoomToBox(Envelope bbox)
        {
            if (bbox == null || bbox.IsNull)
                return;
            double aspect = (double)Size.Width / Size.Height;
            SetView(bbox.Centre.X, bbox.Centre.Y, System.Math.Max(bbox.Width, bbox.Height * aspect));
        }

        /// <summary>
        /// With EnforceMaximumExtents the view grows no larger than the fit of MaximumExtents and
        /// is shifted back inside them; along an axis where the view is wider it is centred on them.
        /// </summary>
        private void SetView(double x, double y, double zoom)
        {
            Envelope max = MaximumExtents;
            if (EnforceMaximumExtents && max != null && !max.IsNull)
            {
                double aspect = (double)Size.Width / Size.Height;
                zoom = System.Math.Min(zoom, System.Math.Max(max.Width, max.Height * aspect));
                double height = zoom / aspect;
                x = zoom >= max.Width ? max.Centre.X : System.Math.Min(System.Math.Max(x, max.MinX + zoom / 2), max.MaxX - zoom / 2);
                y = height >= max.Height ? max.Centre.Y : System.Math.Min(System.Math.Max(y, max.MinY + height / 2), max.MaxY - height / 2);
            }

            m_Center = new Coordinate(x, y);
            m_Zoom = zoom;
            MapViewOnChange?.Invoke();
        }

        public PointF WorldToImage(Coordinate p, bool careAboutMapTransform = false)
        {
            Envelope env = Envelope;
            return new PointF((float)((p.X - env.MinX) / PixelWidth), (float)((env.MaxY - p.Y) / PixelWidth));
        }

        public Coordinate ImageToWorld(PointF p, bool careAboutMapTransform = false)
        {
            Envelope env = Envelope;
            return new Coordinate(env.MinX + p.X * PixelWidth, env.MaxY - p.Y * PixelWidth);
        }

        /// <summary>Lets the enabled background layers, then the enabled variable layers, draw.</summary>
        public void RenderMap(Graphics g)
        {
            foreach (ILayer layer in BackgroundLayer)
                if (layer.Enabled)
                    layer.Render(g, this);
            foreach (ILayer layer in VariableLayers)
                if (layer.Enabled)
                    layer.Render(g, this);
        }
    }
}

namespace SharpMap.Utilities
{
    public static class Transform
    {
        public static PointF WorldtoMap(Coordinate p, Map map)
        {
            return map.WorldToImage(p);
        }
    }
}
