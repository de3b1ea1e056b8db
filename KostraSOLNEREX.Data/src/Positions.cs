/*
 * Lage der Bundesländer für das Zoomen der Karte: je Land das geographische Rechteck (Länge und
 * Breite in Grad, ETRS89), das GetBundeslandEnv in die LCC-Ebene der Karte umrechnet.
 */
using System.Collections.Generic;
using System.Windows;
using GeoAPI.Geometries;

namespace KostraSOLNEREX.Data
{
    public static class Positions
    {
        /// <summary>
        /// Westlichste und östlichste Länge, südlichste und nördlichste Breite.
        /// </summary>
        private static readonly Dictionary<Bundesland, double[]> GeoRechtecke = new Dictionary<Bundesland, double[]>
        {
            { Bundesland.SchleswigHolstein, new[] { 7.86, 11.32, 53.36, 55.06 } },
            { Bundesland.Hamburg, new[] { 9.73, 10.33, 53.39, 53.74 } },
            { Bundesland.Niedersachsen, new[] { 6.65, 11.60, 51.29, 53.89 } },
            { Bundesland.Bremen, new[] { 8.48, 8.99, 53.01, 53.61 } },
            { Bundesland.MecklenburgVorpommern, new[] { 10.59, 14.41, 53.11, 54.69 } },
            { Bundesland.Brandenburg, new[] { 11.27, 14.77, 51.36, 53.56 } },
            { Bundesland.Berlin, new[] { 13.09, 13.76, 52.34, 52.68 } },
            { Bundesland.SachsenAnhalt, new[] { 10.56, 13.19, 50.94, 53.04 } },
            { Bundesland.Sachsen, new[] { 11.87, 15.04, 50.17, 51.69 } },
            { Bundesland.Thueringen, new[] { 9.88, 12.65, 50.20, 51.65 } },
            { Bundesland.Hessen, new[] { 7.77, 10.24, 49.39, 51.66 } },
            { Bundesland.NordrheinWestfalen, new[] { 5.87, 9.46, 50.32, 52.53 } },
            { Bundesland.RheinlandPfalz, new[] { 6.11, 8.51, 48.97, 50.94 } },
            { Bundesland.Saarland, new[] { 6.36, 7.40, 49.11, 49.64 } },
            { Bundesland.BadenWuerttemberg, new[] { 7.51, 10.50, 47.53, 49.79 } },
            { Bundesland.Bayern, new[] { 8.98, 13.84, 47.27, 50.56 } },
        };

        /// <summary>
        /// Box of the state in map (LCC) coordinates. Parallels are curved in LCC, so the corners
        /// and the middles of the edges of the geographic rectangle are all taken in.
        /// </summary>
        public static Envelope GetBundeslandEnv(Bundesland bl)
        {
            double[] r = GeoRechtecke[bl];
            double laengeMitte = (r[0] + r[1]) / 2;
            double breiteMitte = (r[2] + r[3]) / 2;
            Envelope env = new Envelope();
            foreach (double laenge in new[] { r[0], laengeMitte, r[1] })
            {
                foreach (double breite in new[] { r[2], breiteMitte, r[3] })
                {
                    Point lcc = KostraKoordinate.GeoNachLCC(new Point(laenge, breite));
                    env.ExpandToInclude(lcc.X, lcc.Y);
                }
            }
            return env;
        }
    }
}
