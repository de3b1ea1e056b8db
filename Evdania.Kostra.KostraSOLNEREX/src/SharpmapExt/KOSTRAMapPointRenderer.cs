/*
 * Draws a fixed image, scaled and centred, at a point on the map. RenderPoint converts a world
 * coordinate to pixel coordinates and passes it to OnRenderInternal, which does the drawing.
 * ToRasterPointSymbolizer reuses the same drawing on a bitmap of Size to build a
 * RasterPointSymbolizer. Symbol must be set before any drawing, since its width and height are
 * read directly.
 */
using System.Drawing;
using GeoAPI.Geometries;
using SharpMap;
using SharpMap.Rendering.Symbolizer;
using SharpMap.Utilities;

namespace Evdania.Kostra.KostraSOLNEREX.SharpmapExt
{
    /// <summary>
    /// Is able to render a point from a coordinate
    /// </summary>
    public class KOSTRAMapPointRenderer : BaseSymbolizer, IPointSymbolizer
    {
        /// <summary>
        /// Stays positive, because the Scale setter ignores zero and negative values.
        /// </summary>
        private float _scale = 1f;

        public KOSTRAMapPointRenderer()
        {
            SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighSpeed;
            // Size only sets the bitmap used by ToRasterPointSymbolizer; the size of the drawn
            // symbol comes from Symbol and Scale.
            Size = new Size(12, 12);
        }

        /// <summary>
        /// Gets or sets the offset
        /// </summary>
        public PointF Offset { get; set; }
        /// <summary>
        /// Gets or sets the rotation in degrees
        /// </summary>
        public float Rotation { get; set; }
        /// <summary>
        /// Gets the size of the point
        /// </summary>
        public Size Size { get; set; }

        /// <summary>
        /// Gets or sets the scale (default is 1)
        /// </summary>
        public virtual float Scale
        {
            get { return _scale; }
            set
            {
                // Assigning 0 or a negative number leaves the previous scale in place instead of
                // throwing.
                if (value <= 0) return;
                _scale = value;
            }
        }

        /// <summary>
        /// Gets or sets the symbol to be used at the point
        /// </summary>
        public Image Symbol { get; set; }


        /// <summary>
        /// Renders the bitmap point
        /// </summary>
        /// <param name="map">the map</param>
        /// <param name="point">the coordinate to be rendered</param>
        /// <param name="g">the graphics object to use for drawing</param>
        protected void RenderPoint(SharpMap.Map map, Coordinate point, Graphics g)
        {
            if (point == null)
                return;
            // Transform.WorldtoMap converts the world coordinate to the map image's pixel space,
            // using the map's current view.
            PointF pt = Transform.WorldtoMap(point, map);
            OnRenderInternal(pt, g);
        }

        /// <summary>
        /// Renders the bitmap point
        /// </summary>
        /// <param name="pt">the point in map coordinates</param>
        /// <param name="g">the graphics object to use for drawing</param>
        public void OnRenderInternal(PointF pt, Graphics g)
        {
            // The rectangle is centred on pt: a 16 by 16 symbol at scale 1.5 becomes 24 by 24, so
            // at pt (100, 50) it starts at (88, 38). The half-size offsets are truncated while the
            // size is rounded up. Offset and Rotation are not applied here.
            g.DrawImage(Symbol,
                        new Rectangle(
                        (int)pt.X - (int)(Symbol.Width * Scale / 2),
                        (int)pt.Y - (int)(Symbol.Height * Scale / 2),
                        (int)System.Math.Ceiling(Symbol.Width * Scale),
                        (int)System.Math.Ceiling(Symbol.Height * Scale)));
        }

        /// <summary>
        /// Converts the vector point symbolizer into a raster-based point symbolizer
        /// </summary>
        public virtual IPointSymbolizer ToRasterPointSymbolizer()
        {


            // The bitmap has the dimensions of Size, 12 by 12 by default, and the symbol is drawn
            // at its centre, so a scaled symbol larger than Size is cut off at the edges.
            Bitmap bitmap = new Bitmap(Size.Width, Size.Height);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.Clear(Color.Transparent);
                //Delegate render task
                OnRenderInternal(new PointF(Size.Width * 0.5f, Size.Height * 0.5f), g);
            }

            // Offset and Rotation are copied onto the raster symbolizer together with the rendered
            // bitmap; the bitmap already holds the scaled symbol, so its scale is 1.
            RasterPointSymbolizer res = new RasterPointSymbolizer();
            res.Offset = Offset;
            res.Rotation = Rotation;
            res.Scale = 1f;
            res.Symbol = bitmap;
            return res;

        }
    }
}
