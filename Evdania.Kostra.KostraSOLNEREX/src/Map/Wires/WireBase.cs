/*
 * Wire shapes that turn their own dependency-property inputs into a flat list of points, where
 * each consecutive pair is one line segment to draw. Each class overrides Generate, which clears
 * the output collection and refills it from its current property values. Every input property is
 * registered with the base's PropertyChanged callback, so changing an input goes through the same
 * change path. WireBaseAndUltimateParent pairs a wire with a window.
 */
using System.Diagnostics.Contracts;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using Evdania.Kostra.Common;
using KostraSOLNEREX.Init;
using Size = System.Windows.Size;

namespace Evdania.Kostra.KostraSOLNEREX.Map.Wires
{
    /// <summary>
    /// Holds a wire together with a window; the constructor sets only the wire, so the window stays
    /// null until it is assigned.
    /// </summary>
    class WireBaseAndUltimateParent
    {
        public WireBase wirebase;
        public Window window;
        public WireBaseAndUltimateParent(WireBase wirebase)
        {
            this.wirebase = wirebase;
        }
    }

    class WireLine : WireBase
    {
        public Point3D Point1
        {
            get { return (Point3D)GetValue(Point1Property); }
            set { SetValue(Point1Property, value); }
        }

        public Point3D Point2
        {
            get { return (Point3D)GetValue(Point2Property); }
            set { SetValue(Point2Property, value); }
        }

        /// <summary>
        /// Always emits exactly one segment, Point1 then Point2; both default to the origin, so an
        /// unset line is a zero-length segment at (0,0,0).
        /// </summary>
        protected override void Generate(DependencyPropertyChangedEventArgs args, Point3DCollection lines)
        {
            lines.Clear();

            lines.Add(Point1);
            lines.Add(Point2);
        }

        /// <summary>
        /// Both endpoint properties use PropertyChanged, so moving either end goes through the
        /// base's change callback.
        /// </summary>
        public static readonly DependencyProperty Point1Property =
            DependencyProperty.Register("Point1", typeof(Point3D), typeof(WireLine),
                new PropertyMetadata(new Point3D(), PropertyChanged));

        public static readonly DependencyProperty Point2Property =
            DependencyProperty.Register("Point2", typeof(Point3D), typeof(WireLine),
                new PropertyMetadata(new Point3D(), PropertyChanged));
    }

    class WireLines : WireBase
    {
        public Point3DCollection Lines
        {
            get { return (Point3DCollection)GetValue(LinesProperty); }
            set { SetValue(LinesProperty, value); }
        }

        /// <summary>
        /// Copies Lines point by point with no pairing of its own, so the input must already be
        /// laid out as start/end pairs.
        /// </summary>
        protected override void Generate(DependencyPropertyChangedEventArgs args, Point3DCollection lines)
        {
            Point3DCollection grid = Lines;
            lines.Clear();

            foreach (Point3D l in grid)
            {
                lines.Add(l);
            }
        }

        /// <summary>
        /// The default is null, so Lines must be set before generation runs.
        /// </summary>
        public static readonly DependencyProperty LinesProperty =
            DependencyProperty.Register("Lines", typeof(Point3DCollection), typeof(WireLines),
                new PropertyMetadata(null, PropertyChanged));
    }

    class WirePath : WireBase
    {
        public WirePath()
        {
            // A metadata default value is one instance shared by every WirePath, so each wire
            // takes its own clone to keep changes to its path from reaching other wires.
            Data = (PathGeometry3D)Data.Clone();
        }

        public PathGeometry3D Data
        {
            get { return (PathGeometry3D)GetValue(DataProperty); }
            set { SetValue(DataProperty, value); }
        }

        /// <summary>
        /// Flattens each figure into polyline segments and emits one segment per polyline point,
        /// with Data.Transform applied to every point. For example, start A with points B and C
        /// gives (A,B),(B,C).
        /// </summary>
        protected override void Generate(DependencyPropertyChangedEventArgs args, Point3DCollection lines)
        {
            lines.Clear();
            // With no path data the output stays empty.
            if (Data == null) return;

            Transform3D transform = Data.Transform;
            foreach (PathFigure3D figure in Data.Figures)
            {
                PathFigure3D f = figure.GetFlattenedPathFigure();
                Point3D p = transform.Transform(f.StartPoint);

                foreach (PathSegment3D segment in f.Segments)
                {
                    PolyLineSegment3D plsegment = segment as PolyLineSegment3D;
                    for (int i = 0; i < plsegment.Points.Count; i++)
                    {
                        lines.Add(p);
                        Point3D end = transform.Transform(plsegment.Points[i]);
                        lines.Add(end);
                        // p carries the end of the previous segment, so the chain stays connected
                        // across segment boundaries within a figure.
                        p = end;
                    }
                }
            }
        }

        public static readonly DependencyProperty DataProperty =
            DependencyProperty.Register("Data", typeof(PathGeometry3D), typeof(WirePath),
                new PropertyMetadata(new PathGeometry3D(), PropertyChanged));
    }

    class WirePolyline : WireBase
    {
        public Point3DCollection Points
        {
            get { return (Point3DCollection)GetValue(PointsProperty); }
            set { SetValue(PointsProperty, value); }
        }

        /// <summary>
        /// Pairs each point with the next one. For example, [P0,P1,P2] gives (P0,P1),(P1,P2): n
        /// points give n-1 segments, and zero or one point gives none. Points defaults to null and
        /// must be set first.
        /// </summary>
        protected override void Generate(DependencyPropertyChangedEventArgs args, Point3DCollection lines)
        {
            Point3DCollection points = Points;
            lines.Clear();

            for (int i = 0; i < points.Count - 1; i++)
            {
                lines.Add(points[i]);
                lines.Add(points[i + 1]);
            }
        }

        public static readonly DependencyProperty PointsProperty =
            DependencyProperty.Register("Points", typeof(Point3DCollection), typeof(WirePolyline),
                new PropertyMetadata(null, PropertyChanged));
    }

}
