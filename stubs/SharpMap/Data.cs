// Stand-in for SharpMap's feature data and data providers (FeatureDataTable/Row/Set, IProvider,
// PreparedGeometryProvider, GeometryProvider, DataTablePoint, ShapeFile, ShapeFileProviderConfiguration).
// Rows carry a geometry beside their columns; a provider gives its extents. Since the renderer is not
// rebuilt, nothing queries the providers for features, and ShapeFile reads only the file's bounding box.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Linq;
using GeoAPI.Geometries;

namespace SharpMap.Data
{
    public class FeatureDataSet : DataSet
    {
    }

    public class FeatureDataTable : DataTable
    {
        public new FeatureDataRow NewRow()
        {
            return (FeatureDataRow)base.NewRow();
        }

        public void AddRow(FeatureDataRow row)
        {
            Rows.Add(row);
        }

        protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
        {
            return new FeatureDataRow(builder);
        }

        protected override Type GetRowType()
        {
            return typeof(FeatureDataRow);
        }
    }

    public class FeatureDataRow : DataRow
    {
        internal FeatureDataRow(DataRowBuilder rb) : base(rb)
        {
        }

        public IGeometry Geometry { get; set; }
    }
}

namespace SharpMap.Data.Providers
{
    using SharpMap.Data;

    public interface IProvider
    {
        /// <summary>The box around all features; null when there is nothing to read.</summary>
        Envelope GetExtents();
    }

    /// <summary>Base of providers that build their geometries with the shared geometry factory.</summary>
    public abstract class PreparedGeometryProvider : IProvider
    {
        protected PreparedGeometryProvider()
        {
            Factory = new GeometryFactory();
        }

        public IGeometryFactory Factory { get; set; }

        public abstract Collection<IGeometry> GetGeometriesInView(Envelope bbox);
        public abstract Collection<uint> GetObjectIDsInView(Envelope bbox);
        public abstract IGeometry GetGeometryByID(uint oid);
        public abstract void ExecuteIntersectionQuery(Envelope box, FeatureDataSet ds);
        public abstract int GetFeatureCount();
        public abstract FeatureDataRow GetFeature(uint rowId);
        public abstract Envelope GetExtents();
    }

    /// <summary>A fixed list of geometries.</summary>
    public class GeometryProvider : IProvider
    {
        public GeometryProvider(IGeometry geometry) : this(new[] { geometry })
        {
        }

        public GeometryProvider(IEnumerable<IGeometry> geometries)
        {
            Geometries = geometries.ToList();
        }

        public List<IGeometry> Geometries { get; private set; }

        public Envelope GetExtents()
        {
            var env = new Envelope();
            foreach (IGeometry g in Geometries)
                env.ExpandToInclude(g.EnvelopeInternal);
            return env;
        }
    }

    /// <summary>Points from a DataTable: one row a point, with its id and its x and y columns.</summary>
    public class DataTablePoint : IProvider
    {
        public DataTablePoint(DataTable dataTable, string oidColumnName, string xColumnName, string yColumnName)
        {
            Table = dataTable;
            ObjectIdColumn = oidColumnName;
            XColumn = xColumnName;
            YColumn = yColumnName;
        }

        public DataTable Table { get; private set; }
        public string ObjectIdColumn { get; private set; }
        public string XColumn { get; private set; }
        public string YColumn { get; private set; }

        public Envelope GetExtents()
        {
            var env = new Envelope();
            foreach (DataRow row in Table.Rows)
                env.ExpandToInclude(Convert.ToDouble(row[XColumn]), Convert.ToDouble(row[YColumn]));
            return env;
        }
    }

    /// <summary>An ESRI shapefile; its extents are the bounding box in the .shp header.</summary>
    public class ShapeFile : IProvider
    {
        public enum SpatialIndexCreation
        {
            Recursive,
            Linear
        }

        public ShapeFile(string filename)
        {
            Filename = filename;
        }

        public string Filename { get; private set; }

        /// <summary>The header holds Xmin, Ymin, Xmax, Ymax as little-endian doubles from byte 36; a missing file has no extents.</summary>
        public Envelope GetExtents()
        {
            if (!File.Exists(Filename))
                return null;
            using (var reader = new BinaryReader(File.OpenRead(Filename)))
            {
                reader.BaseStream.Seek(36, SeekOrigin.Begin);
                double minX = reader.ReadDouble(), minY = reader.ReadDouble(), maxX = reader.ReadDouble(), maxY = reader.ReadDouble();
                return new Envelope(minX, maxX, minY, maxY);
            }
        }
    }

    /// <summary>Settings from which Create makes a ShapeFile provider; the index and cache settings are kept only.</summary>
    public class ShapeFileProviderConfiguration
    {
        public string Filename { get; set; }
        public ShapeFile.SpatialIndexCreation SpatialIndexCreationOption { get; set; }
        public bool UseMemoryCache { get; set; }
        public bool UseFilebasedIndex { get; set; }

        public IProvider Create()
        {
            return new ShapeFile(Filename);
        }
    }
}
