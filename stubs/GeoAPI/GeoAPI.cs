// Stand-in for GeoAPI: the few geometry types and members that the KOSTRA parts call. Coordinate and
// Envelope are NetTopologySuite 2.x types under their GeoAPI names; geometries are built by
// NetTopologySuite and handed out as IGeometry.
using System.Linq;
using NetTopologySuite;
using Nts = NetTopologySuite.Geometries;

namespace GeoAPI
{
    /// <summary>Holds the geometry services that factories take their NetTopologySuite factory from.</summary>
    public static class GeometryServiceProvider
    {
        public static NtsGeometryServices Instance { get; set; } = NtsGeometryServices.Instance;
    }
}

namespace GeoAPI.Geometries
{
    public class Coordinate : Nts.Coordinate
    {
        public Coordinate() { }
        public Coordinate(double x, double y) : base(x, y) { }
        public Coordinate(Nts.Coordinate c) : base(c.X, c.Y) { }
    }

    public class Envelope : Nts.Envelope
    {
        public Envelope() { }
        public Envelope(double x1, double x2, double y1, double y2) : base(x1, x2, y1, y2) { }
        public Envelope(Nts.Coordinate p1, Nts.Coordinate p2) : base(p1, p2) { }
        public Envelope(Nts.Envelope env) : base(env) { }
    }

    public interface IGeometry
    {
        Coordinate Coordinate { get; }
        Coordinate[] Coordinates { get; }
        Envelope EnvelopeInternal { get; }
    }

    public interface IGeometryFactory
    {
        IGeometry CreatePolygon(Coordinate[] shell);
    }

    /// <summary>A NetTopologySuite geometry seen through IGeometry.</summary>
    public class Geometry : IGeometry
    {
        public Geometry(Nts.Geometry ntsGeometry) { NtsGeometry = ntsGeometry; }
        public Nts.Geometry NtsGeometry { get; }
        public Coordinate Coordinate => NtsGeometry.Coordinate == null ? null : new Coordinate(NtsGeometry.Coordinate);
        public Coordinate[] Coordinates => NtsGeometry.Coordinates.Select(c => new Coordinate(c)).ToArray();
        public Envelope EnvelopeInternal => new Envelope(NtsGeometry.EnvelopeInternal);
    }

    /// <summary>Builds geometries through the NetTopologySuite factory of GeometryServiceProvider.</summary>
    public class GeometryFactory : IGeometryFactory
    {
        public IGeometry CreatePolygon(Coordinate[] shell)
        {
            var ring = shell.Select(c => new Nts.Coordinate(c.X, c.Y)).ToArray();
            return new Geometry(GeometryServiceProvider.Instance.CreateGeometryFactory().CreatePolygon(ring));
        }
    }

    public static class GeoAPIEx
    {
        /// <summary>Sum of two coordinates: (1,2) and (10,20) give (11,22).</summary>
        public static Coordinate Add(this Coordinate c, Coordinate other)
        {
            return new Coordinate(c.X + other.X, c.Y + other.Y);
        }
    }
}
