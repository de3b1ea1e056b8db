/*
 * Draws a teardrop-shaped pin whose tip sits on a chosen world coordinate and whose on-screen
 * height stays the same at any zoom. Render shifts a fixed outline to WorldCoords and projects it
 * to image pixels to measure how tall it appears. From that height it derives a scale factor, then
 * scales the outline, shifts it again and projects it once more before filling and outlining it.
 * Nothing is drawn until WorldCoords is set.
 */
namespace Evdania.Kostra.KostraSOLNEREX.Map.Layers
{
    #region Using Directives

    using System.Drawing;
    using System.Drawing.Drawing2D;

    using GeoAPI.Geometries;

    using SharpMap;
    using SharpMap.Layers;

    #endregion

    // ReSharper disable once InconsistentNaming
    internal class MapMarkerLayer : Layer
    {
        public MapMarkerLayer()
        {
        }

        public Coordinate WorldCoords { get; set; }

        /// <summary>
        /// Target height of the drawn pin in image pixels; GetMarkerScaleFactor divides this by the
        /// pin's measured pixel height to get the scale.
        /// </summary>
        public const int MarkerHeightInImageCoordUnits = 50;

        /// <summary>
        /// Pin outline in its own units with the tip at the origin and the rounded head reaching up
        /// to Y 755.4598, so adding a world coordinate puts the tip exactly on that point; the
        /// first and last points coincide to close the shape.
        /// </summary>
        private readonly Coordinate[] RawMarkerGeometry =
            {
                new Coordinate(0.0685, 755.4598),  
                new Coordinate(-4.5886, 755.4598), 
                new Coordinate(-42.3894, 753.0981), 
                new Coordinate(-96.7282, 743.6512), 
                new Coordinate(-134.5291, 721.2149), 
                new Coordinate(-181.7802, 689.3316), 
                new Coordinate(-211.3122, 650.3633), 
                new Coordinate(-229.0313, 588.9586), 
                new Coordinate(-234.9377, 498.0324), 
                new Coordinate(-224.3062, 434.2659), 
                new Coordinate(-211.3122, 404.7445), 
                new Coordinate(-188.8679, 363.4144), 
                new Coordinate(-140.4355, 292.5628), 
                new Coordinate(-89.6406, 201.6366), 
                new Coordinate(-41.2082, 97.7209), 
                new Coordinate(0, 0), 
                new Coordinate(41.2082, 97.7209), 
                new Coordinate (89.6406, 201.6366), 
                new Coordinate (140.4355, 292.5628), 
                new Coordinate (188.8679, 363.4144), 
                new Coordinate (211.3122, 404.7445), 
                new Coordinate (224.3062, 434.2659), 
                new Coordinate (234.9377, 498.0324), 
                new Coordinate (229.0313, 588.9586), 
                new Coordinate (211.3122, 650.3633), 
                new Coordinate (181.7802, 689.3316), 
                new Coordinate (134.5291, 721.2149), 
                new Coordinate (96.7282, 743.6512), 
                new Coordinate (42.3894, 753.0981), 
                new Coordinate (4.5886, 755.4598), 
                new Coordinate (0.0685, 755.4598)
            };

        /// <summary>
        /// Shifts every point by worldcoord; the result is sized from RawMarkerGeometry, so the
        /// input must have that many points, which both calls in Render satisfy.
        /// </summary>
        private Coordinate[] OffsetCoords(Coordinate[] rawMarkerGeom, Coordinate worldcoord)
        {
            var result = new Coordinate[this.RawMarkerGeometry.Length];
            var i = 0;
            foreach (var coord in rawMarkerGeom)
            {
                result[i++] = coord.Add(worldcoord);
            }

            return result;
        }

        /// <summary>
        /// Scales about the origin, which keeps the tip at (0,0) and therefore on the target
        /// coordinate after the later offset.
        /// </summary>
        private Coordinate[] Scale(Coordinate[] coords, double scale)
        {
            var result = new Coordinate[coords.Length];
            var i = 0;
            foreach (var coord in coords)
            {
                result[i++] = new Coordinate(coord.X * scale, coord.Y * scale);
            }

            return result;
        }

        private PointF[] TransformPointFArray(Coordinate[] coords, Map map)
        {
            var result = new PointF[coords.Length];
            var i = 0;
            foreach (var coord in coords)
            {
                result[i++] = map.WorldToImage(coord);
            }

            return result;
        }

        public override void Render(Graphics g, Map map)
        {
            if (this.WorldCoords == null)
            {
                return;
            }

            var offsetRawMarkerCoords = this.OffsetCoords(this.RawMarkerGeometry, this.WorldCoords); 
            var offsetRawMarkerPoints = this.TransformPointFArray(offsetRawMarkerCoords, map);

            double scale;
            // Measured on the unscaled pin: if its 755.46 units project to 151 pixels, scale is 50
            // / 151 ≈ 0.33, and the rescaled pin then projects to about 50 pixels.
            this.GetMarkerScaleFactor(offsetRawMarkerPoints, out scale);

            var scaledRawMarkerCoords = this.Scale(this.RawMarkerGeometry, scale);
            var offsetScaledRawMarkerCoords = this.OffsetCoords(scaledRawMarkerCoords, this.WorldCoords);
            var scaledRawMarkerPoints = this.TransformPointFArray(offsetScaledRawMarkerCoords, map);

            // Alpha 128 makes both fill and outline half transparent, so the map under the pin
            // stays visible.
            using (Brush brush = new SolidBrush(Color.FromArgb(128, 247, 100, 88)))
                g.FillClosedCurve(brush, scaledRawMarkerPoints);
            using (Pen pen = new Pen(Color.FromArgb(128, 179, 56, 44)))
                g.DrawClosedCurve(pen, scaledRawMarkerPoints);
        }

        public override Envelope Envelope { get; }

        /// <summary>
        /// Only the vertical extent counts, taken from the minimum and maximum Y of the projected
        /// points; the width follows through the uniform scale.
        /// </summary>
        private void GetMarkerScaleFactor(PointF[] points, out double scale)
        {
            var max = double.MinValue;
            var min = double.MaxValue;

            foreach (var point in points)
            {
                min = System.Math.Min(min, point.Y);
                max = System.Math.Max(max, point.Y);
            }

            var distance = max - min;

            scale = MarkerHeightInImageCoordUnits / distance;
        }
    }
}
