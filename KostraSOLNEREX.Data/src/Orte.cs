/*
 * All places of the shipped place list Resources\Orte.csv (in the folder of this assembly), loaded once. Each
 * line after the header holds Name;Gemeinde;Kreis;Land;Einwohner;Stadtrecht;Ortsteil;Laenge;Breite
 * with 1/0 for the flags and the geographic position in degrees (ETRS89); the position is kept in
 * the LCC plane of the map. GetOrte searches by the beginning of the name, exact hits first.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;

namespace KostraSOLNEREX.Data
{
    public class Orte : List<Ort>
    {
        #region Singleton
        private static readonly object lockObject = new object();
        private static Orte orte = null;

        public static Orte Instance()
        {
            lock (lockObject)
            {
                if (orte == null)
                {
                    orte = new Orte();
                    orte.Init(Path.Combine(Path.GetDirectoryName(new Uri(typeof(Orte).Assembly.CodeBase).LocalPath), "Resources", "Orte.csv"));
                }
            }
            return orte;
        }
        #endregion Singleton

        private void Init(string dateiName)
        {
            foreach (string zeile in File.ReadLines(dateiName, Encoding.UTF8).Skip(1).Where(z => z.Trim().Length > 0))
            {
                string[] felder = zeile.Split(';');
                Point geo = new Point(double.Parse(felder[7], CultureInfo.InvariantCulture), double.Parse(felder[8], CultureInfo.InvariantCulture));
                Add(new Ort
                {
                    Name = felder[0],
                    Gemeinde = felder[1],
                    Kreis = felder[2],
                    Land = felder[3],
                    Einwohner = int.Parse(felder[4]),
                    Stadtrecht = felder[5] == "1",
                    Ortsteil = felder[6] == "1",
                    LCCKoordinate = KostraKoordinate.GeoNachLCC(geo)
                });
            }
        }

        /// <summary>
        /// Places whose name begins with the pattern, ignoring case: names equal to it first, then
        /// the others, each group sorted by name. An empty pattern returns every place.
        /// </summary>
        public List<Ort> GetOrte(string pattern)
        {
            List<Ort> gefunden = this.Where(ort => ort.Name.StartsWith(pattern, StringComparison.CurrentCultureIgnoreCase)).ToList();
            List<Ort> exakt = gefunden.Where(ort => string.Equals(ort.Name, pattern, StringComparison.CurrentCultureIgnoreCase)).ToList();
            List<Ort> rest = gefunden.Except(exakt).ToList();

            exakt.Sort(CompareByName);
            rest.Sort(CompareByName);
            exakt.AddRange(rest);
            return exakt;
        }

        public int CompareByName(Ort ort1, Ort ort2)
        {
            return string.Compare(ort1.Name, ort2.Name, StringComparison.CurrentCulture);
        }
    }
}
