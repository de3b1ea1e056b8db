/*
 * Checks that the two report classes write a grid cell's rain values into their output file. Each
 * test builds the same cell data, lets a report write to a temporary path, reads the file back as
 * text lines and looks for expected strings. Texte owns the temporary file and deletes it on every
 * path. AssertFolge requires expected strings on adjacent lines in the given order, and AssertKopf
 * checks the header lines shared by both reports. Numbers are compared as they come out under
 * German formatting.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Evdania.Kostra.Bericht;
using KostraSOLNEREX.Data;
using Xunit;

namespace Kostra.Tests
{
    public class ReportTests
    {
        /// <summary>
        /// Fixes the decimal comma and grouping independently of the machine's culture, e.g. 31.0
        /// with "N2" becomes "31,00".
        /// </summary>
        private static readonly CultureInfo De = CultureInfo.CreateSpecificCulture("de-de");

        /// <summary>
        /// Shared by both tests; AssertKopf expects its BerichtsName as a line of every report.
        /// </summary>
        private static readonly Ort Ort = new Ort { Name = "Warnemünde", Gemeinde = "Rostock", Ortsteil = true };

        private static Grunddaten Zelle()
        {
            // Cell at column 10, row 20, which is what AssertKopf expects as "Spalte 10, Zeile
            // 20"; the 31.0 in the second four-value array is the value the report test later
            // expects as "31,00".
            Grunddaten grunddaten = new Grunddaten(10, 20, new double[8], new[] { 11.0, 17.6, 40.5, 56.0 },
                new double[8], new[] { 31.0, 47.0, 98.0, 130.0 }, null);
            grunddaten.ResetToSOLNEREXVorgaben();
            return grunddaten;
        }

        private static GrundSchluessel Schluessel()
        {
            return new GrundSchluessel(20, 10, null, EKOSTRAGrundwertSource.SOLNEREXVorgaben);
        }

        private static List<string> Texte(Action<string> erzeuge)
        {
            // A Guid name keeps repeated or parallel runs from writing the same file.
            string datei = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".pdf");
            try
            {
                erzeuge(datei);
                // Generation and reading both sit inside try, so the finally deletes the file even
                // when either throws.
                return File.ReadAllLines(datei).ToList();
            }
            finally
            {
                File.Delete(datei);
            }
        }

        /// <summary>Die Folge steht zusammenhängend in den Texten des Berichts.</summary>
        private static void AssertFolge(List<string> texte, params string[] folge)
        {
            // Tries every start index at which the whole sequence still fits: 10 lines and 3
            // expected strings give starts 0 to 7. A sequence one longer than the list gives a
            // count of 0 and fails the assert; a longer one makes Range throw.
            bool gefunden = Enumerable.Range(0, texte.Count - folge.Length + 1)
                .Any(i => folge.Select((f, j) => texte[i + j] == f).All(b => b));
            Assert.True(gefunden, "Nicht gefunden: " + string.Join(" | ", folge));
        }

        private static void AssertKopf(List<string> texte, string verfahren)
        {
            Assert.Contains("Spalte 10, Zeile 20", texte);
            Assert.Contains(Ort.BerichtsName, texte);
            Assert.Contains(verfahren, texte);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void NiederschlagReport_SchreibtDieWerteDerZelleJeDauerstufe(bool altesLayout)
        {
            Grunddaten grunddaten = Zelle();
            // The same factory result feeds both the report and the expectations, so the test
            // compares against computed values rather than fixed numbers.
            RegenSpenden daten = RegenSpendenFactory.GetRegenSpenden(grunddaten, null, null);
            NiederschlagReport report = new NiederschlagReport(grunddaten, Ort, Schluessel(), "Test",
                EKOSTRABerechnungsverfahren.SOLNEREXKlassenwerte);

            List<string> texte = Texte(datei =>
            {
                if (altesLayout)
                    report.CreateOldLayoutDocument(datei, daten);
                else
                    report.CreateNewLayoutDocument(datei, daten);
            });

            AssertKopf(texte, "SOLNEREX-Klassenwerte");
            Assert.Contains(31.0.ToString("N2", De), texte);
            // For each duration the old layout must show the description and then h and r
            // interleaved per list (lists A, B give description, hA, rA, hB, rB). The new layout
            // must show the description followed by all h values, and separately the description
            // followed by all r values.
            foreach (double dauer in daten.Dauern)
            {
                string beschreibung = DauerstufenManager.GetBeschreibung(dauer);
                IEnumerable<string> hn = daten.Regenwerte.Select(l => l.GetHnForDauer(dauer).ToString("N1", De));
                IEnumerable<string> rn = daten.Regenwerte.Select(l => l.GetRnForDauer(dauer).ToString("N1", De));
                if (altesLayout)
                {
                    AssertFolge(texte, new[] { beschreibung }.Concat(hn.Zip(rn, (h, r) => new[] { h, r }).SelectMany(x => x)).ToArray());
                }
                else
                {
                    AssertFolge(texte, new[] { beschreibung }.Concat(hn).ToArray());
                    AssertFolge(texte, new[] { beschreibung }.Concat(rn).ToArray());
                }
            }
        }

        [Fact]
        public void Din1986Report_SchreibtDieBerechnungsregenspendenDerZelle()
        {
            Grunddaten grunddaten = Zelle();
            RegenSpenden daten = RegenSpendenFactory.GetRegenSpenden(grunddaten, null, null);
            Din1986Report report = new Din1986Report(grunddaten, Ort, Schluessel(), "Test",
                EKOSTRABerechnungsverfahren.KOSTRAAtlas);

            List<string> texte = Texte(datei => report.CreateOldLayoutDocument(datei, daten));

            AssertKopf(texte, "KOSTRAAtlas");
            // Takes the return period first and the duration second, while the label names the
            // duration first: "r15,30" is checked against r(30, 15).
            Func<double, double, string> r = (t, d) => daten.GetRegenwertListe(t).GetRnForDauer(d).ToString("N1", De);
            // Label, "=" and the value with one decimal must be three consecutive lines.
            AssertFolge(texte, "r5,5", "=", r(5, 5));
            AssertFolge(texte, "r5,100", "=", r(100, 5));
            AssertFolge(texte, "r5,2", "=", r(2, 5));
            AssertFolge(texte, "r5,30", "=", r(30, 5));
            AssertFolge(texte, "r10,2", "=", r(2, 10));
            AssertFolge(texte, "r15,30", "=", r(30, 15));
        }
    }
}
