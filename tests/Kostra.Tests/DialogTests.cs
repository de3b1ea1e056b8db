/*
 * Tests two helpers of the report dialogs. ReportFilenameGenerator builds export file names from a
 * cell position, report kind, file ending, duration, return period, place and DIN 1986 flag.
 * RegenspendenViewModel formats one rain intensity from a filled RegenwerteTabelle as a labelled,
 * padded result line. The second test fills the table from RegenSpendenFactory and compares the
 * view model's text with values read straight from the RegenSpenden.
 */
using Evdania.Kostra.Common;
using Evdania.Kostra.KostraSOLNEREX;
using Evdania.Kostra.KostraSOLNEREX.Common;
using KostraSOLNEREX.Data;
using Xunit;

namespace Kostra.Tests
{
    public class DialogTests
    {
        [Theory]
        [InlineData(EKOSTRABerichtTyp.Einseitig, "pdf", null, null, false, true, "KOSTRA-SOLNEREX-2010R-Tabelle-Frankfurt_Main-S12-Z34.pdf")]
        [InlineData(EKOSTRABerichtTyp.Zweiseitig, "pdf", null, null, false, false, "KOSTRA-SOLNEREX-2010R-Tabelle-S12-Z34-zweiseitig.pdf")]
        [InlineData(null, "xml", null, null, true, true, "KOSTRA-SOLNEREX-2010R-Tabelle-Frankfurt_Main-S12-Z34-DIN1986.xml")]
        [InlineData(null, "dat", 60, 100, false, false, "KOSTRA-SOLNEREX-2010R-Modellregen-S12-Z34-D60-T100.dat")]
        public void GetFileName_SetztDenNamenAusOrtRasterfeldUndBerichtsart(EKOSTRABerichtTyp? typ, string endung,
            int? dauer, int? wkz, bool din1986, bool mitOrt, string erwartet)
        {
            // The slash in the place name comes out as an underscore in the expected names.
            // Without a place, as in the second and fourth cases, the place part is left out of
            // the name.
            Ort ort = mitOrt ? new Ort { Name = "Frankfurt/Main" } : null;

            // The two numbers go in as 34 then 12, yet every name reads S12-Z34. The case
            // therefore fixes which argument becomes the S part and which the Z part.
            Assert.Equal(erwartet, ReportFilenameGenerator.GetFileName(typ, endung, 34, 12, dauer, wkz, ort, din1986));
        }

        [Fact]
        public void RegenspendenViewModel_ZeigtDieBerechnungsregenspendenDerZelle()
        {
            // Tabelle wie im DIN-1986-Dialog: Spalten und Zeilen nach dem Schema, Werte aus der Regenwertberechnung
            Grunddaten grunddaten = new Grunddaten(10, 20, new double[8], new[] { 11.0, 17.6, 40.5, 56.0 },
                new double[8], new[] { 31.0, 47.0, 98.0, 130.0 }, null);
            Tabellenschema schema = new Tabellenschema(Tabellenschemata.SCHEMA32_NAME, true, true);
            schema.AddDauerstufen(DauerstufenManager.DefaultStufen);
            schema.AddWiederkehrzeiten(Wiederkehrzeiten.StandardWiederkehrzeiten);
            RegenwerteTabelle tabelle = new RegenwerteTabelle();
            schema.CreateHeaderDescription().FillTableColumns(tabelle);
            tabelle.AddRows(schema.GetDauerstufen());
            // With null for both lists, the factory uses its standard return periods and
            // durations, which include the duration 5 and periods 5 and 100 read below.
            RegenSpenden daten = RegenSpendenFactory.GetRegenSpenden(grunddaten, null, null);
            foreach (RegenWertListe liste in daten.Regenwerte)
                foreach (RegenWert wert in liste)
                    tabelle.SetRegenwerte(wert.Dauer, liste.Jaehrlichkeit, liste.GetRnForDauer(wert.Dauer), liste.GetHnForDauer(wert.Dauer));

            // The numbers 5, 5 and 100 end up in the labels r(5, 5) and r(5, 100). The design line
            // pairs the duration with period 5, the overflow line with period 100.
            RegenspendenViewModel dach = new RegenspendenViewModel(tabelle, Flaeche.Dach, 5, 5, 100);

            // False selects the design line and true the overflow check line. The label is padded
            // to 40 characters in one and 35 in the other, and the value keeps one decimal.
            Assert.Equal(string.Format("{0,-40}= {1:0.0} l/(s*ha)", "Bemessung r(5, 5)", daten.GetRegenwertListe(5).GetRnForDauer(5)),
                dach.GetFormattedResult(false));
            Assert.Equal(string.Format("{0,-35}= {1:0.0} l/(s*ha)", "Überflutungsprüfung r(5, 100)", daten.GetRegenwertListe(100).GetRnForDauer(5)),
                dach.GetFormattedResult(true));
            // For Flaeche.Untersuchungsraum the same overflow line is labelled Jahrhundertregen
            // instead.
            Assert.StartsWith("Jahrhundertregen r(5, 100) ",
                new RegenspendenViewModel(tabelle, Flaeche.Untersuchungsraum, 5, 5, 100).GetFormattedResult(true));
        }
    }
}
