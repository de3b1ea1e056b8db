using System.Collections.Generic;
using System.Data;
using System.Globalization;
using Evdania.Kostra.Common;

namespace KostraSOLNEREX.Data
{
    /// <summary>
    /// Tabelle der Regenwerte: eine Zeile je Dauerstufe (Spalte "Dauerstufe" mit der Beschreibung
    /// des DauerstufenManagers), je Wiederkehrzeit eine Spalte für hN (Gruppe.Hoehe) und rN
    /// (Gruppe.Spende), wie die Spaltenbeschreibungen des Tabellenschemas sie anlegen.
    /// </summary>
    public class RegenwerteTabelle : EvdaniaResultTable
    {
        private const string DauerSpalte = "Dauerstufe";

        public RegenwerteTabelle()
            : base("Regenwerte")
        {
        }

        /// <summary>
        /// Spaltenname ohne Punkt und Komma, da er auch als Bindungspfad des DataGrid dient.
        /// </summary>
        public static string GetColumnName(Gruppe gruppe, double wiederkehrzeit)
        {
            return gruppe + "_" + wiederkehrzeit.ToString("0.##", CultureInfo.InvariantCulture).Replace('.', '_');
        }

        public void AddRows(IEnumerable<double> dauerstufen)
        {
            foreach (double dauer in dauerstufen)
            {
                DataRow row = NewRow();
                UpdateValue(row, DauerSpalte, DauerstufenManager.GetBeschreibung(dauer));
                Rows.Add(row);
            }
        }

        /// <summary>
        /// Werte einer Dauerstufe ohne Zeile oder einer Wiederkehrzeit ohne Spalte werden übergangen.
        /// </summary>
        public void SetRegenwerte(double dauer, double wiederkehrzeit, double spende, double hoehe)
        {
            DataRow row = FindRow(DauerSpalte, DauerstufenManager.GetBeschreibung(dauer));
            if (row == null)
                return;

            SetWert(row, GetColumnName(Gruppe.Spende, wiederkehrzeit), spende);
            SetWert(row, GetColumnName(Gruppe.Hoehe, wiederkehrzeit), hoehe);
        }

        /// <summary>
        /// Niederschlagsspende rN, 0 wenn Zeile oder Spalte fehlen.
        /// </summary>
        public double GetSpende(double dauer, double wiederkehrzeit)
        {
            double spende = 0;
            DataRow row = FindRow(DauerSpalte, DauerstufenManager.GetBeschreibung(dauer));
            if (row != null)
                ReadValue(row, GetColumnName(Gruppe.Spende, wiederkehrzeit), ref spende);
            return spende;
        }

        private void SetWert(DataRow row, string columnName, double wert)
        {
            if (FindColumn(columnName) != null)
                UpdateValue(row, columnName, wert);
        }
    }
}
