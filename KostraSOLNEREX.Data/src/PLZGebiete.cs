/*
 * Loads all postal-code areas once, from a description CSV and a polygon shapefile, and answers
 * prefix searches over them. Init first maps every code to its description line. It then walks the
 * shapefile polygons and reads the parallel Col, Row and Fleache lists. Through the
 * KostraRasterShape passed in, it links each area to its grid cells and picks the cell with the
 * largest Fleache value as the representative. GetPLZGebiete filters with PLZGebietMatchExpression
 * and puts exact hits before prefix hits.
 */
using Evdania.IO;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace KostraSOLNEREX.Data
{
    public class PLZGebiete : List<PLZGebiet>
    {
        /// <summary>
        /// Jet OLE DB connection string for reading the dBase attribute table that belongs to the
        /// shapefile.
        /// </summary>
        private const string ConnectionString = @"Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0};Extended Properties=""dBase IV""";

        private KostraRasterShape _krs;

        #region Singleton
        private static readonly object lockObject = new object();
        private static PLZGebiete plzGebiete = null;

        /// <summary>
        /// Creates the single list on the first call. The list stays empty until Init is called,
        /// and a second Init adds nothing, because existing codes are skipped.
        /// </summary>
        public static PLZGebiete Instance()
        {
            lock (lockObject)
            {
                if (plzGebiete == null)
                    plzGebiete = new PLZGebiete();
            }
            return plzGebiete;
        }
        #endregion Singleton

        public void Init(string startupPath, KostraRasterShape krs)
        {
            string basisPath = Path.Combine(startupPath, @"Resources");
                        
            // Die Beschreibungen der PLZ-Gebiete werden mit der PLZ als Key in ein
            // Dictionary gelesen. Im nächsten Schritt werden die Shapes gelesen und
            // ihnen die Beschreibungen über die PLZ zugeordnet.
            Evdania.IO.CSVReader reader = new CSVReader(Path.Combine(basisPath, "PLZGebiete_Beschreibungen_20191205.csv"), Encoding.UTF8);
            Dictionary<string, string> plzBeschreibungen = new Dictionary<string, string>();
            
            // The do-while reads the current line before asking for the next one, so the file must
            // contain at least one line. The key is the first five characters; a shorter line or a
            // repeated key throws.
            do
            {
                String lineString = reader.ReadString();
                string key = lineString.Substring(0, 5);
                plzBeschreibungen.Add(key, lineString);
            }
            while (reader.NextLine());

            _krs = krs;

            using (Catfood.Shapefile.Shapefile shapeFile = new Catfood.Shapefile.Shapefile(Path.Combine(basisPath, "PLZGebiete_20170802.shp"), ConnectionString))
            {
                foreach (Catfood.Shapefile.Shape shape in shapeFile)
                {
                    Catfood.Shapefile.ShapePolygon shapePolygon = shape as Catfood.Shapefile.ShapePolygon;
                    if (shapePolygon != null)
                    {
                        string plz = shapePolygon.GetMetadata("plz");
                        string strCol = shapePolygon.GetMetadata("Col");
                        string strRow = shapePolygon.GetMetadata("Row");
                        string strFlaeche = shapePolygon.GetMetadata("Fleache");
                        // Polygons without Col or Row metadata are skipped. Otherwise Fleache must
                        // hold the same number of comma-separated integers, because its largest
                        // value picks the representative cell.
                        if (!string.IsNullOrEmpty(strCol) && !string.IsNullOrEmpty(strRow))
                        {
                            string[] cols = strCol.Split(new char[] {','});
                            string[] rows = strRow.Split(new char[] { ',' });
                            string[] flaechen = strFlaeche.Split(new char[] { ',' });
                            int[] intCols = Array.ConvertAll(cols, int.Parse);
                            int[] intRows = Array.ConvertAll(rows, int.Parse);
                            int[] intFlaechen = Array.ConvertAll(flaechen, int.Parse);
                            // Example: Col "4,5,5", Row "7,7,8" and Fleache "10,40,40" give index
                            // 1, because ties keep the first. The representative cell is then
                            // column 5, row 7.
                            int idxFlaechenMax = GetIdxMaxFlaeche(intFlaechen);

                            PLZGebiet plzGebiet = null;
                            var bBox = shapePolygon.BoundingBox;

                            // Only the first polygon of a code is used; later polygons with the
                            // same code are ignored, including their rings and cells. A code with
                            // no description line makes the dictionary lookup throw.
                            if (!this.Any(gebiet => gebiet.PLZ == plz))
                            {
                                plzGebiet = new PLZGebiet(plz, plzBeschreibungen[plz])
                                {
                                    EnvelopePLZ = new GeoAPI.Geometries.Envelope(bBox.Left, bBox.Right, bBox.Bottom, bBox.Top), 
                                    SpalteRepresentingRF = intCols[idxFlaechenMax], 
                                    ZeileRepresentingRF = intRows[idxFlaechenMax]
                                };
                                
                                // Every listed cell widens EnvelopeRelatedRasterfelder by its
                                // exact bounds (border 0). The key is built row first, as
                                // RasterFeldShape.GetKey expects.
                                for (int i = 0; i < intCols.Length; i++)
                                {
                                    string keyRF = RasterFeldShape.GetKey(intRows[i], intCols[i]);
                                    RasterFeldShape rf = krs.GetRasterfeld(keyRF);
                                    plzGebiet.SetRasterRelation(intCols[i], intRows[i], rf.GetEnvelope(0));
                                }

                                foreach (var points in shapePolygon.Parts)
                                {
                                    plzGebiet.SetGeometry(points);
                                }

                                Add(plzGebiet);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Returns the index of the first largest value; an empty array returns 0.
        /// </summary>
        public int GetIdxMaxFlaeche(int[] flaechenGroessen)
        {
            int maxFlaeche = int.MinValue;
            int idxMaxFlaeche = 0;

            for (int i = 0; i < flaechenGroessen.Length; i++)
            {
                int akt = flaechenGroessen[i];
                if (akt > maxFlaeche)
                {
                    maxFlaeche = akt;
                    idxMaxFlaeche = i;
                }
            }

            return idxMaxFlaeche;
        }

        /// <summary>
        /// Exact matches come first, then prefix matches, each group sorted by code. An empty
        /// pattern returns every area, and a pattern longer than five characters returns none.
        /// </summary>
        public List<PLZGebiet> GetPLZGebiete(string pattern)
        {
            // Die PLZ-Gebiete werden bei der ersten Suche geladen.
            if (Count == 0)
                Init(Evdania.Kostra.Common.HelperClassGeneral.StartupPath, _krs ?? new KostraRasterShape());

            List<PLZGebiet> selectedPlzGebiete = this.Where(plzGebiet => plzGebiet.PLZGebietMatchExpression(pattern)).ToList();
            List<PLZGebiet> plzGebieteExact = new List<PLZGebiet>();
            List<PLZGebiet> plzGebieteStartsWith = new List<PLZGebiet>();

            // Bei exakter Übereinstimmung der PLZ mit dem Suchmuster das PLZ-Gebiet
            // in die exakte Liste einordnen.
            foreach (PLZGebiet gebiet in selectedPlzGebiete)
            {
                // Case-insensitive equality decides the group; every other selected area goes to
                // the prefix list.
                if (gebiet.PLZ.ToLower() == pattern.ToLower())
                {
                    plzGebieteExact.Add(gebiet);
                }
                else // der Rest
                {
                    plzGebieteStartsWith.Add(gebiet);
                }
            }

            // innerhalb des StartsWith- bzw. Exact-Sets wird nach PLZ sortiert
            plzGebieteStartsWith.Sort(CompareByName);
            plzGebieteExact.Sort(CompareByName);

            // exact nach oben
            plzGebieteExact.AddRange(plzGebieteStartsWith);
                       

            return plzGebieteExact;
        }

        /// <summary>
        /// Orders by PLZ with string.CompareTo, which compares culture-sensitively.
        /// </summary>
        public int CompareByName(PLZGebiet plzGebiet1, PLZGebiet plzGebiet2)
        {
            return plzGebiet1.PLZ.CompareTo(plzGebiet2.PLZ);
        }

    }
}
