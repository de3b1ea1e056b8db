using System.Collections.Generic;
using System.Globalization;
using Evdania.Kostra.Common;

namespace KostraSOLNEREX.Data
{
    /// <summary>
    /// Wiederkehrzeiten T in Jahren: Listen, Umrechnung und Beschriftung.
    /// </summary>
    public class Wiederkehrzeiten
    {
        /// <summary>
        /// Wiederkehrzeiten nach KOSTRA-DWD-2010R. Der DIN-1986-Bericht liest 2, 5, 30 und 100 a
        /// über die Indizes 1, 3, 6 und 8.
        /// </summary>
        public static double[] StandardWiederkehrzeiten
        {
            get { return new double[] { 1, 2, 3, 5, 10, 20, 30, 50, 100 }; }
        }

        /// <summary>
        /// Wiederkehrzeiten des Schemas 3.1 (höchstens acht, wie der einseitige Bericht verlangt).
        /// </summary>
        public static double[] WiederkehrzeitenNachKOS31
        {
            get { return new double[] { 1, 2, 5, 10, 20, 30, 50, 100 }; }
        }

        public static double GetWiederkehrzeit(EWiederkehrzeit wiederkehrzeit)
        {
            return (int)wiederkehrzeit;
        }

        public static EWiederkehrzeit GetWiederkehrzeit(string beschreibung)
        {
            return EnumConversion.GetEnumeration<EWiederkehrzeit>(GetBeschreibung, beschreibung);
        }

        /// <summary>
        /// Liest die Wiederkehrzeit aus einer Abkürzung wie "100 a" oder "0,5".
        /// </summary>
        /// <returns>false, wenn die Zeichenkette keine Zahl enthält.</returns>
        public static bool GetWiederkehrzeit(string abkuerzung, ref double wiederkehrzeit)
        {
            string zahl = abkuerzung.Trim().TrimEnd('a').Trim().Replace(',', '.');
            double wert;
            if (!double.TryParse(zahl, NumberStyles.Float, CultureInfo.InvariantCulture, out wert))
                return false;
            wiederkehrzeit = wert;
            return true;
        }

        public static string GetAbkuerzung(double wiederkehrzeit)
        {
            return string.Format("{0:0.##} a", wiederkehrzeit);
        }

        public static string GetBeschreibung(EWiederkehrzeit wiederkehrzeit)
        {
            return GetAbkuerzung(GetWiederkehrzeit(wiederkehrzeit));
        }

        public static List<string> GetAlleBeschreibungen()
        {
            return EnumConversion.GetAlleBeschreibungen<EWiederkehrzeit>(GetBeschreibung);
        }
    }
}
