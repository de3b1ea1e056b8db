/*
 * Describes one postal-code area: its code, its description, bounding boxes, outline rings and the
 * grid cell chosen to represent it. It also supplies the display texts that Location requires.
 */
using GeoAPI.Geometries;
using System.Collections.Generic;
using System.Linq;

namespace KostraSOLNEREX.Data
{
    public class PLZGebiet : Location
    {
        public string PLZ;
        public string Description;
        public string RepresentingOrtsname;
        public Envelope EnvelopePLZ; // Zur schnellen Bestimmung, ob Raster überdeckt wird.
        public Envelope EnvelopeRelatedRasterfelder; // Zur Visualisierung der Überdeckung
        public List<List<Coordinate>> Geometries = new List<List<Coordinate>>(); // Zur Anzeige der Hüllkontur

        public int ZeileRepresentingRF;
        public int SpalteRepresentingRF;

        public PLZGebiet(string plz, string description)
        {
            PLZ = plz;
            Description = description;
            // The description must begin with the five characters of the code; the place name is
            // whatever follows them after trimming. A shorter description makes Substring throw.
            RepresentingOrtsname = description.Trim().Substring(5).Trim();
        }

        /// <summary>
        /// Patterns longer than five characters match nothing, patterns of exactly five require
        /// equality, and shorter ones match by prefix. An empty pattern therefore matches every
        /// area. Example: "010" matches "01067".
        /// </summary>
        public bool PLZGebietMatchExpression(string pattern)
        {
            if (pattern.Length > 5)
                return false;

            if (pattern.Length == 5)
                return (PLZ == pattern);

            return PLZ.StartsWith(pattern);
        }

        /// <summary>
        /// Grows one envelope to the union of all related cells' envelopes. The first call copies
        /// the given envelope, so the caller's envelope is never expanded.
        /// </summary>
        public void SetRasterRelation(int col, int row, Envelope rfEnv)
        {
            if (EnvelopeRelatedRasterfelder == null)
                EnvelopeRelatedRasterfelder = new Envelope(rfEnv);
            else
                EnvelopeRelatedRasterfelder.ExpandToInclude(rfEnv);
        }

        public void SetGeometry(Catfood.Shapefile.PointD[] points)
        {
            List<Coordinate> coords = new List<Coordinate>();
            foreach (var point in points)
            {
                coords.Add(new Coordinate(point.X, point.Y));
            }

            // Appends the first point again to close the ring; an empty points array makes First
            // throw.
            coords.Add(coords.First());

            Geometries.Add(coords);
        }


        #region Kontrakt Location

        public override string Text1
        {
            get { return Description; }
        }

        public override string Text2
        {
            get { return "--"; }
        }

        public override string Text3
        {
            get { return PLZ; }
        }

        public override string Text4
        {
            get { return "";}
        }

        public override string BerichtsName
        {
            get { return Description; }
        }

        #endregion
    }
}
