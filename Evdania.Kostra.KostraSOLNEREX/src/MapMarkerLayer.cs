/*
 * Draws a half-transparent pin outline at WorldCoords whose on-screen height stays at
 * MarkerHeightInImageCoordUnits pixels whatever the map scale. Render works in two passes. First
 * it places the raw outline at the target point and projects it with map.WorldToImage to measure
 * its pixel height. GetMarkerScaleFactor turns that height into a factor, and the raw outline is
 * scaled by it, placed again and projected a second time for drawing. Nothing is drawn while
 * WorldCoords is null.
 */
using System;
using System.Drawing;
using System.Linq;
using GeoAPI.Geometries;
using SharpMap.Layers;
using System.Drawing.Drawing2D;

namespace Evdania.Kostra.KostraSOLNEREX
{
    /// <summary>
    /// This layer provides a map marker graphics which can be shown to the user temporarily.
    /// </summary>
    class MapMarkerLayer : Layer
    {
        /// <summary>
        /// The height of the map marker (in image coordinate units => pixel) when shown on the map.
        /// </summary>
        public const int MarkerHeightInImageCoordUnits = 50;

        /// <summary>
        /// The geographic location where the map marker will be rendered.
        /// </summary>
        public Coordinate WorldCoords { get; set; }

        /// <summary>
        /// Renders the map marker at <see cref="WorldCoords"/>.
        /// </summary>
        public override void Render(Graphics g, SharpMap.Map map)
        {
            // cancel rendering if no marker position can be determined
            if (WorldCoords == null) { return; }


            /* 1. draw unscaled marker by:
             *    - offsetting the raw marker geometry to the marker's location
             * 
             * 2. measure its length
             * 
             * 3. calculate the scale factor which transforms the marker into desired
             *    length
             * 
             * 4. scale the marker geometry by the scale factor
             * 
             */


            // 1. offset raw geometry to marker location in world coordinates
            Coordinate[] offsetedMarkerCoords = OffsetCoords(RawMarkerGeometry, WorldCoords);

            // create unscaled marker
            PointF[] pointArr1 = TransformPointFArray(offsetedMarkerCoords, map);
            

            // 2. measure the size of the unscaled marker
            double scale;
            // Example: the raw outline is 755.4598 world units tall. At 10 world units per pixel
            // it projects to about 75.5 pixels, giving a factor of about 0.662, and the scaled
            // outline of about 500 world units then projects to 50 pixels.
            GetMarkerScaleFactor(pointArr1, out scale);


            // 3. scale the marker by factor scale
            Coordinate[] scaledMarkerCoords = Scale(RawMarkerGeometry, scale);
            // Scaling is applied to the raw outline before it is placed. Its tip vertex is (0,0)
            // and stays there under any factor, so both passes put the tip at the same spot
            // relative to WorldCoords.
            Coordinate[] newCoords = OffsetCoords(scaledMarkerCoords, WorldCoords);
            PointF[] pointArr2 = TransformPointFArray(newCoords, map);

            // FillClosedCurve and DrawClosedCurve run a smooth closed curve through the points
            // rather than straight edges. Alpha 128 in both colours leaves the map underneath
            // visible.
            using (Brush brush = new SolidBrush(Color.FromArgb(128, 247, 100, 88)))
                g.FillClosedCurve(brush, pointArr2);
            using (Pen pen = new Pen(Color.FromArgb(128, 179,  56,  44)))
                g.DrawClosedCurve(pen, pointArr2);
        }

        /// <summary>
        /// The result length comes from RawMarkerGeometry rather than from rawMarkerGeom, so the
        /// input must have the same number of vertices. Both calls in Render pass arrays of that
        /// length.
        /// </summary>
        private Coordinate[] OffsetCoords(Coordinate[] rawMarkerGeom, Coordinate worldcoord)
        {
            Coordinate[] newCoordArr = new Coordinate[RawMarkerGeometry.Length];
            int j = 0;
            foreach (Coordinate c in rawMarkerGeom)
            {
                newCoordArr[j++] = GeoAPIEx.Add(c, worldcoord);
            }

            return newCoordArr;
        }

        /// <summary>
        /// Multiplies around the origin; only X and Y are carried into the new coordinates.
        /// </summary>
        private Coordinate[] Scale(Coordinate[] coords, double scale)
        {
            Coordinate[] newCoordArr = new Coordinate[coords.Length];
            int j = 0;
            foreach (Coordinate c in coords)
            {
                newCoordArr[j++] = new Coordinate(c.X * scale, c.Y * scale);
            }

            return newCoordArr;
        }


        private PointF[] ToPointFArray(Coordinate[] coords)
        {
            PointF[] pointArr = new PointF[coords.Count()];
            int j = 0;
            foreach (Coordinate c in coords)
            {
                pointArr[j++] = new PointF((float)c.X, (float)c.Y);
            }
            return pointArr;
        }

        /// <summary>
        /// Each point is converted with the map's current view, so the pixel positions change with
        /// zoom and pan; this is why the height is measured anew on every render.
        /// </summary>
        private PointF[] TransformPointFArray(Coordinate[] coords, SharpMap.Map map)
        {
            PointF[] pointArr = new PointF[coords.Count()];
            int j = 0;
            foreach (Coordinate c in coords)
            {
                pointArr[j++] = map.WorldToImage(c);
            }
            return pointArr;
        }

        public override Envelope Envelope
        {
            get;
        }

        /// <summary>
        /// Calculates the height of the marker and the factor which scales it to the desired height.
        /// </summary>
        private void GetMarkerScaleFactor(PointF[] points, out double scale)
        {
            // Starting each bound at the opposite extreme lets the first point set both of them.
            double maxy = double.MinValue, miny = double.MaxValue, height;
            foreach (PointF p in points)
            {
                miny = Math.Min(miny, p.Y);
                maxy = Math.Max(maxy, p.Y);
            }

            height = maxy - miny;
            // Only the vertical extent is measured, so the factor fixes the pin's pixel height and
            // its width follows in proportion.
            scale = MarkerHeightInImageCoordUnits / height;
        }

        /// <summary>
        /// This is the shape of the map marker.
        ///        
        /// =====================
        /// IMPORTANT NOTE
        /// =====================
        /// The geometry is defined in world coordinate units! World coordinates units will ALLWAYS refer certain side
        /// properties of the map (e.g., the 0,0 position is located OUTSIDE of the visible part of the map (bottom left));
        /// world coordinates are typically positive on the east / north axis.
        /// 
        /// The marker's shape is set to fixed pre-calculted values.
        /// </summary>
        private Coordinate[] RawMarkerGeometry = new Coordinate[]
        {
            new Coordinate(   0.0685, 755.4598),
            new Coordinate(  -4.5886, 755.4598),
            new Coordinate( -42.3894, 753.0981),
            new Coordinate( -96.7282, 743.6512),
            new Coordinate(-134.5291, 721.2149),
            new Coordinate(-181.7802, 689.3316),
            new Coordinate(-211.3122, 650.3633),
            new Coordinate(-229.0313, 588.9586),
            new Coordinate(-234.9377, 498.0324),
            new Coordinate(-224.3062, 434.2659),
            new Coordinate(-211.3122, 404.7445),
            new Coordinate(-188.8679, 363.4144),
            new Coordinate(-140.4355, 292.5628),
            new Coordinate( -89.6406, 201.6366),
            new Coordinate( -41.2082, 97.7209),
            new Coordinate(0, 0),
            new Coordinate(  41.2082, 97.7209),
            new Coordinate(  89.6406, 201.6366),
            new Coordinate( 140.4355, 292.5628),
            new Coordinate( 188.8679, 363.4144),
            new Coordinate( 211.3122, 404.7445),
            new Coordinate( 224.3062, 434.2659),
            new Coordinate( 234.9377, 498.0324),
            new Coordinate( 229.0313, 588.9586),
            new Coordinate( 211.3122, 650.3633),
            new Coordinate( 181.7802, 689.3316),
            new Coordinate( 134.5291, 721.2149),
            new Coordinate(  96.7282, 743.6512),
            new Coordinate(  42.3894, 753.0981),
            new Coordinate(   4.5886, 755.4598),
            new Coordinate(   0.0685, 755.4598)
        };

    }
}
