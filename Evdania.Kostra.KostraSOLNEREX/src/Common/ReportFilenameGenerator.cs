/*
 * Default file names of the reports and exports that the dialogs offer in their save dialogs:
 * KOSTRA-SOLNEREX-2010R, "Tabelle" or "Modellregen" (when a duration is given), the place, the grid
 * cell, the model rain's duration and return period, DIN 1986 and the two-page layout, then the
 * extension, e.g. KOSTRA-SOLNEREX-2010R-Tabelle-Bonn-S12-Z34-DIN1986.pdf. Characters that a file
 * name cannot hold (from the place name) become "_".
 */
using System.IO;
using System.Text;
using Evdania.Kostra.Common;
using KostraSOLNEREX.Data;

namespace Evdania.Kostra.KostraSOLNEREX.Common
{
    /// <summary>
    /// Erzeugt die Vorschlagsdateinamen der Berichte und Exporte.
    /// </summary>
    public static class ReportFilenameGenerator
    {
        public static string GetFileName(EKOSTRABerichtTyp? berichtTyp, string extension, int zeile, int spalte,
            int? dauer, int? wiederkehrzeit, Location location, bool din1986)
        {
            StringBuilder name = new StringBuilder("KOSTRA-SOLNEREX-2010R-");
            name.Append(dauer.HasValue ? "Modellregen" : "Tabelle");
            if (location != null)
                name.Append("-").Append(location.BerichtsName);
            name.AppendFormat("-S{0}-Z{1}", spalte, zeile);
            if (dauer.HasValue)
                name.AppendFormat("-D{0}", dauer.Value);
            if (wiederkehrzeit.HasValue)
                name.AppendFormat("-T{0}", wiederkehrzeit.Value);
            if (din1986)
                name.Append("-DIN1986");
            if (berichtTyp == EKOSTRABerichtTyp.Zweiseitig)
                name.Append("-zweiseitig");

            foreach (char c in Path.GetInvalidFileNameChars())
                name.Replace(c, '_');
            return name.Append(".").Append(extension).ToString();
        }
    }
}
