// Stand-in for Catfood.Shapefile: enumerates the shapes of a shapefile with their dBase attributes.
// Geometry and attributes are read by NetTopologySuite.IO.Esri.Shapefile, so no OLE DB driver is needed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using NetTopologySuite.Features;
using NetTopologySuite.Geometries;

namespace Catfood.Shapefile
{
    public enum ShapeType { Null = 0, Point = 1, Polyline = 3, Polygon = 5 }

    public struct PointD
    {
        public PointD(double x, double y) { X = x; Y = y; }
        public double X { get; set; }
        public double Y { get; set; }
    }

    public struct RectangleD
    {
        public double Left { get; set; }
        public double Top { get; set; }
        public double Right { get; set; }
        public double Bottom { get; set; }
    }

    public class Shape
    {
        private readonly IAttributesTable _attributes;

        internal Shape(ShapeType type, IAttributesTable attributes)
        {
            Type = type;
            _attributes = attributes;
        }

        public ShapeType Type { get; }

        public string[] GetMetadataNames()
        {
            return _attributes?.GetNames() ?? new string[0];
        }

        /// <summary>The attribute as text, found regardless of case; null when the table has no such column.</summary>
        public string GetMetadata(string metadataName)
        {
            string name = GetMetadataNames().FirstOrDefault(n => string.Equals(n, metadataName, StringComparison.OrdinalIgnoreCase));
            return name == null ? null : _attributes[name]?.ToString();
        }
    }

    public class ShapePolygon : Shape
    {
        internal ShapePolygon(Geometry geometry, IAttributesTable attributes) : base(ShapeType.Polygon, attributes)
        {
            var env = geometry.EnvelopeInternal;
            BoundingBox = new RectangleD { Left = env.MinX, Right = env.MaxX, Bottom = env.MinY, Top = env.MaxY };
            // Each ring of each polygon is one part, outer rings and holes alike, in file order.
            for (int i = 0; i < geometry.NumGeometries; i++)
            {
                var polygon = (Polygon)geometry.GetGeometryN(i);
                foreach (var ring in new[] { polygon.Shell }.Concat(polygon.Holes))
                    Parts.Add(ring.Coordinates.Select(c => new PointD(c.X, c.Y)).ToArray());
            }
        }

        public RectangleD BoundingBox { get; }
        public List<PointD[]> Parts { get; } = new List<PointD[]>();
    }

    public class Shapefile : IEnumerable<Shape>, IDisposable
    {
        private readonly Feature[] _features;

        public Shapefile(string path)
        {
            _features = NetTopologySuite.IO.Esri.Shapefile.ReadAllFeatures(path);
        }

        /// <summary>The connection string template for the dBase table is not needed: the table is read directly.</summary>
        public Shapefile(string path, string connectionStringTemplate) : this(path)
        {
        }

        public IEnumerator<Shape> GetEnumerator()
        {
            foreach (var feature in _features)
            {
                var geometry = feature.Geometry;
                if (geometry is Polygon || geometry is MultiPolygon)
                    yield return new ShapePolygon(geometry, feature.Attributes);
                else if (geometry is LineString || geometry is MultiLineString)
                    yield return new Shape(ShapeType.Polyline, feature.Attributes);
                else if (geometry is Point)
                    yield return new Shape(ShapeType.Point, feature.Attributes);
                else
                    yield return new Shape(ShapeType.Null, feature.Attributes);
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void Dispose()
        {
        }
    }
}
