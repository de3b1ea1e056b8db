/*
 * Tests model rain and its export files. Statistik repeats the calculator's steps on
 * RegenstatistikSOLNEREXKostra for 60 min in 12 intervals of 5 min. The first test checks that
 * Euler I, Euler II and a free peak each sum to hN at 60 min and put their peak where expected.
 * The other tests write a cell's values with KostraDwdw2010XmlWriter and a short series with
 * ExportRegenMD, then read the files back.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Evdania.Extran.Data.Net;
using Evdania.Kostra.Common;
using Evdania.Kostra.Io;
using Evdania.Regen;
using KostraSOLNEREX.Calculation;
using KostraSOLNEREX.Data;
using Xunit;

namespace Kostra.Tests
{
    public class ModelRegenTests
    {
        /// <summary>
        /// Grunddaten takes two cell indices and four arrays. The four-value arrays are the yearly
        /// and 100-year base heights at 15, 60, 1440 and 4320 min.
        /// </summary>
        private static Grunddaten Zelle()
        {
            return new Grunddaten(47, 62, new double[] { 8, 10, 14, 18, 40, 45, 55, 60 }, new double[] { 9.5, 16.2, 43.0, 57.0 },
                new double[] { 25, 30, 40, 46, 100, 110, 130, 140 }, new double[] { 27.4, 42.8, 104.0, 134.0 }, null);
        }

        private static double[] Hoehen(Grunddaten zelle, double wz, params double[] dauern)
        {
            // Only the given return period and durations are computed. The heights come back in
            // the order of the durations.
            return RegenSpendenFactory.GetRegenSpenden(zelle, new[] { wz }, dauern).GetRegenwertListe(wz).Select(rw => rw.Hoehe).ToArray();
        }

        // As ModelRegenCalculator does it: hN for 5, 10, ..., 60 min, the height of each interval,
        // then Euler I (as computed), Euler II (UmkehrungEuler2) or a free peak (UmkehrungSonderform).
        private static RegenstatistikSOLNEREXKostra Statistik(Grunddaten zelle, double wz)
        {
            // The 60 min rain is split into 12 intervals of 5 min, since 5 × 12 = 60, and the base
            // values of both return periods are passed.
            var statistik = new RegenstatistikSOLNEREXKostra(60, wz, 5, 12, zelle.GetGrundwerteWiederkehrzeit(EWiederkehrzeit.Jaehrlich),
                zelle.GetGrundwerteWiederkehrzeit(EWiederkehrzeit.AlleHundertJahre));
            statistik.Create();
            statistik.DifferenzHnGesamt();
            return statistik;
        }

        [Fact]
        public void EulerTypen_SummeIstHnUndSpitzeLiegtWoDerTypSieHinlegt()
        {
            var zelle = Zelle();
            double hN = Hoehen(zelle, 100, 60)[0];

            double[] euler1 = Statistik(zelle, 100).NiederschlagPerIntervall;
            var statistik = Statistik(zelle, 100);
            statistik.UmkehrungEuler2();
            double[] euler2 = statistik.NiederschlagPerIntervall;
            statistik = Statistik(zelle, 100);
            statistik.UmkehrungSonderform(7);
            double[] frei = statistik.NiederschlagPerIntervall;

            foreach (var reihe in new[] { euler1, euler2, frei })
            {
                Assert.Equal(12, reihe.Length);
                // Reordering keeps the total: each series sums to hN at 60 min within six
                // decimals.
                Assert.Equal(hN, reihe.Sum(), 6);
            }
            Assert.Equal(0, Array.IndexOf(euler1, euler1.Max()));
            // Euler II puts the peak at a third of the duration: interval 4 of 12.
            Assert.Equal(3, Array.IndexOf(euler2, euler2.Max()));
            // UmkehrungSonderform(7) puts the peak at index 6, so its argument counts intervals
            // from 1.
            Assert.Equal(6, Array.IndexOf(frei, frei.Max()));
        }

        [Fact]
        public void XmlDatei_EnthaeltDieBerechnetenWerteDerZelle()
        {
            var zelle = Zelle();
            // Only return periods 1 and 100 and durations 15 and 90 are computed. The file must
            // list exactly these durations, in that order.
            var spenden = RegenSpendenFactory.GetRegenSpenden(zelle, new double[] { 1, 100 }, new double[] { 15, 90 });
            string datei = Path.GetTempFileName();
            // GrundSchluessel takes the two cell indices in the opposite order to Grunddaten.
            var writer = new KostraDwdw2010XmlWriter(zelle, null, new GrundSchluessel(62, 47, null, EKOSTRAGrundwertSource.SOLNEREXVorgaben),
                EKOSTRABerechnungsverfahren.AusgleichNachDWAA531, "Test");

            Assert.True(writer.WriteXmlFile(datei, spenden));

            // The file holds Daten/D elements, each with a dauer attribute. Each D has one T per
            // return period, with attribute a and child hN, and all numbers are in invariant
            // culture.
            var daten = XDocument.Load(datei).Root.Element("Daten").Elements("D").ToList();
            File.Delete(datei);
            Assert.Equal(new[] { "15", "90" }, daten.Select(d => (string)d.Attribute("dauer")));
            foreach (var d in daten)
                foreach (var t in d.Elements("T"))
                {
                    double a = double.Parse((string)t.Attribute("a"), CultureInfo.InvariantCulture);
                    double dauer = double.Parse((string)d.Attribute("dauer"), CultureInfo.InvariantCulture);
                    // Each written hN must equal the computed value to nine decimals.
                    Assert.Equal(spenden.GetRegenwertListe(a).GetHnForDauer(dauer), double.Parse((string)t.Element("hN"), CultureInfo.InvariantCulture), 9);
                }
        }

        [Fact]
        public void MdDatei_HaeltDieReiheInDenSpaltenDerIntervallbreite()
        {
            var tabelle = new ModellRegenTabelle();
            double[] reihe = { 1.239, 4.5, 0.004, 2.0 };
            for (int i = 1; i <= reihe.Length; i++)
            {
                // Interval i spans (i−1)·10 to i·10 min and gets the i-th value of the series.
                tabelle.UpdateSpanne(i, (i - 1) * 10, i * 10);
                tabelle.UpdateWert(i, reihe[i - 1]);
            }
            string datei = Path.GetTempFileName();

            // The last argument, 10, is the interval width. The second line carries it in the five
            // characters from offset 20.
            new ExportRegenMD("Modellregen", new List<string> { "Kommentar" }, tabelle.Count, tabelle, new DateTime(2024, 5, 1, 6, 30, 0), datei, 10).WriteFile();

            string[] zeilen = File.ReadAllLines(datei);
            File.Delete(datei);
            // The file has five lines, with the data in the fourth.
            Assert.Equal(5, zeilen.Length);
            Assert.Equal(10, int.Parse(zeilen[1].Substring(20, 5)));
            // One line of 12 intervals of 10 min from 06:00; the start at 06:30 leaves three empty intervals.
            Assert.StartsWith(" KDWD 1 52024 6 0 0", zeilen[3]);
            int[] werte = Enumerable.Range(0, 12).Select(i => int.Parse(zeilen[3].Substring(20 + 5 * i, 5))).ToArray();
            // Values are written in hundredths, rounded, five characters each from offset 20. So
            // 1.239 gives 124, 4.5 gives 450, 0.004 gives 0 and 2.0 gives 200.
            Assert.Equal(new[] { 0, 0, 0, 124, 450, 0, 200, 0, 0, 0, 0, 0 }, werte);
            Assert.EndsWith("E", zeilen[4]);
        }
    }
}
