/*
 * Serves polygons to a SharpMap layer from an in-memory FeatureDataTable. Each row carries an
 * object id in the named column and a Coordinate[] in the column "coords". Queries ignore the
 * requested box and return every row's id. Each geometry is built on demand by selecting its row
 * through a DataTable filter expression and passing the coordinates to the geometry factory. The
 * intersection query hands over the table itself rather than filtered rows.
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
        /// <param name="dataTable">the datatable containing the polygon coordinates in the column "coords"</param>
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
                uint aUid = (uint)dataRow[OidColumnName];
                res.Add(aUid);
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
            // IndexOutOfRangeException, and the coordinates become the polygon's outer ring.
            Coordinate[] coordinates = (Coordinate[])DataTable.Select(string.Format("{0} = {1}", OidColumnName, oid))[0]["coords"];
            return this.Factory.CreatePolygon(coordinates);
        }

        /// <summary>
        /// Executes the intersection query.
        /// </summary>
        /// <param name="box">The box.</param>
        /// <param name="ds">The ds.</param>
        public override void ExecuteIntersectionQuery(Envelope box, FeatureDataSet ds)
        {
            // Adds the table itself, not a copy. A DataTable can belong to only one DataSet, so a
            // second call with another data set throws ArgumentException.
            ds.Tables.Add(DataTable);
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
            // Starts from a null envelope and widens it by the envelope GetExtentsByUid returns
            // for each row.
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
            Envelope envelope = new Envelope();

            return envelope;
        }
    }
}
