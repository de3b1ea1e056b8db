/*
 * Describes one grid cell by its row and column, which are fixed at construction. It also holds a
 * class factor, a base-value source and a period of the year, all of which can be changed later.
 * ToString and GetBeschreibung turn the cell into readable German text with the column first,
 * optionally followed by the period's text from EnumConversion.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evdania.Kostra.Common;

namespace KostraSOLNEREX.Data
{
    public class GrundSchluessel
    {
        private List<RasterFeldShape> _rfs;

        /// <summary>
        /// Jahresabschnitt is not a constructor argument, so it keeps the enum's default value
        /// until the setter is called, and that default is what appears in descriptions that
        /// include the time span.
        /// </summary>
        public GrundSchluessel(int zeile, int spalte, MultiKlassenFaktor klassenfaktor, EKOSTRAGrundwertSource grundwertSource)
        {
            Zeile = zeile;
            Spalte = spalte;
            Klassenfaktor = klassenfaktor;
            GrundwertSource = grundwertSource;
        }

        public int Zeile { get; }
        public int Spalte { get; }

        public EKOSTRAGrundwertSource GrundwertSource { get; set; }
        public EJahresabschnitt Jahresabschnitt { get; set; }

        public MultiKlassenFaktor Klassenfaktor { get; set; }

        public override string ToString()
        {
            return GetBeschreibung(true);
        }

        /// <summary>
        /// With no field list the text is built from Spalte and Zeile, column first: Spalte 7,
        /// Zeile 12 gives "Spalte: 7, Zeile: 12". When mitZeitspanne is true, " in der Zeitspanne "
        /// and the EnumConversion text for Jahresabschnitt are appended.
        /// </summary>
        public string GetBeschreibung(bool mitZeitspanne)
        {
            if (_rfs != null)
            {
                var raster = _rfs.Aggregate("",
                                            (current, feld) =>
                                            current + String.Format("({0}, {1}) ", feld.Spalte, feld.Zeile));
                if (mitZeitspanne)
                    return String.Format("(Spalte / Zeile) {0} in der Zeitspanne {1}", raster,
                                         EnumConversion.GetZeitspanneBeschreibung(Jahresabschnitt));
                else
                    return String.Format("(Spalte / Zeile) {0}", raster);
            }
            else
            {
                if (mitZeitspanne)
                    return String.Format("Spalte: {0}, Zeile: {1} in der Zeitspanne {2}", Spalte, Zeile, EnumConversion.GetZeitspanneBeschreibung(Jahresabschnitt));
                else
                    return String.Format("Spalte: {0}, Zeile: {1}", Spalte, Zeile);
            }
        }
    }
}
