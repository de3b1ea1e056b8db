/*
 * Serves polygons to a SharpMap layer from an in-memory FeatureDataTable. Each row carries an
 * object id in the named column and its polygon as the row's Geometry. Queries ignore the
 * requested box and return every row's id. Each geometry is found on demand by selecting its row
 * through a DataTable filter expression. The intersection query hands each data set its own copy
 * of all rows rather than filtered rows.
 */
using GeoAPI.Geometries;
using SharpMap;
using SharpMap.Data;
namespace Evdania.Kostra.KostraSOLNEREX
{
    using System.Collections.ObjectModel;
    using System.Data;
    using SharpMap.Data.Providers;
    
    /// <summary>
    /// Data table polygon
    /// </summary>
    public class DataTablePolygon : PreparedGeometryProvider
    {
        /// <summary>
        /// The data table
        /// </summary>
        private FeatureDataTable DataTable;

        /// <summary>
        /// The object id column name
        /// </summary>
        private string OidColumnName;

        /// <summary>
        /// Creates the data provider for polygons given as datatable with the coordinates of the polygons
        /// </summary>
        /// <param name="dataTable">the datatable whose rows carry the polygons as their Geometry</param>
        /// <param name="oidColumnName">the name of the column containing the object id</param>
        public DataTablePolygon(FeatureDataTable dataTable, string oidColumnName)
        {
            // Held by reference, so rows added to the table later appear in the next query.
            DataTable = dataTable;
            OidColumnName = oidColumnName;
        }

        /// <summary>
        /// Gets the geometries in view.
        /// </summary>
        /// <param name="bbox">The bbox.</param>
        /// <returns></returns>
        public override Collection<IGeometry> GetGeometriesInView(Envelope bbox)
        {
            // Runs one filtered Select per id, so each lookup scans for its row again.
            Collection<uint> objectList = GetObjectIDsInView(bbox);
            Collection<IGeometry> geometries = new Collection<IGeometry>();
            foreach (uint id in objectList)
                geometries.Add(GetGeometryByID(id));
            return geometries;
        }

        /// <summary>
        /// Gets the objecct IDs in view.
        /// </summary>
        /// <param name="bbox">The bbox.</param>
        /// <returns></returns>
        public override Collection<uint> GetObjectIDsInView(Envelope bbox)
        {
            Collection<uint> res = new Collection<uint>();
            foreach (DataRow dataRow in DataTable.Rows)
            {
                // This is an unboxing cast: the column must hold uint values, and an int column
                // throws InvalidCastException.
                res.Add((uint)dataRow[OidColumnName]);
            }

            return res;
        }

        /// <summary>
        /// Returns the geometry corresponding to the Object ID
        /// </summary>
        /// <param name="oid">Object ID</param>
        /// <returns>geometry</returns>
        public override IGeometry GetGeometryByID(uint oid)
        {
            // With id column "oid" and oid 7 the filter reads "oid = 7". No matching row throws
            // IndexOutOfRangeException.
            return ((FeatureDataRow)DataTable.Select(string.Format("{0} = {1}", OidColumnName, oid))[0]).Geometry;
        }

        /// <summary>
        /// Executes the intersection query.
        /// </summary>
        /// <param name="box">The box.</param>
        /// <param name="ds">The ds.</param>
        public override void ExecuteIntersectionQuery(Envelope box, FeatureDataSet ds)
        {
            // A DataTable can belong to only one DataSet, so each data set gets a copy of the rows
            // with their geometries.
            FeatureDataTable table = (FeatureDataTable)DataTable.Clone();
            foreach (FeatureDataRow row in DataTable.Rows)
            {
                FeatureDataRow copy = table.NewRow();
                copy.ItemArray = row.ItemArray;
                copy.Geometry = row.Geometry;
                table.AddRow(copy);
            }
            ds.Tables.Add(table);
        }

        /// <summary>
        /// counts the number of rows in the feature datatable.
        /// </summary>
        /// <returns></returns>
        public override int GetFeatureCount()
        {
            return DataTable.Rows.Count;
        }

        /// <summary>
        /// Gets the feature.
        /// </summary>
        /// <param name="rowId">The row id.</param>
        /// <returns></returns>
        public override FeatureDataRow GetFeature(uint rowId)
        {
            // Uses the same id filter as GetGeometryByID and casts the found row to
            // FeatureDataRow.
            return (FeatureDataRow)DataTable.Select(string.Format("{0} = {1}", OidColumnName, rowId))[0];
        }

        /// <summary>
        /// Gets the extens of all envelopes in the datatable
        /// </summary>
        /// <returns></returns>
        public override Envelope GetExtents()
        {
            // Starts from a null envelope and widens it by each row's polygon envelope.
            Envelope maxExtent = new Envelope();
            foreach (DataRow row in DataTable.Rows)
            {
                uint rowId = (uint)row[OidColumnName];
                Envelope envelope = GetExtentsByUid(rowId);
                maxExtent.ExpandToInclude(envelope);
            }

            return maxExtent;
        }

        /// <summary>
        /// Gets the extents of the envelope by the given uid.
        /// </summary>
        /// <param name="oid">The oid.</param>
        /// <returns></returns>
        private Envelope GetExtentsByUid(uint oid)
        {
            return GetGeometryByID(oid).EnvelopeInternal;
        }
    }
}
