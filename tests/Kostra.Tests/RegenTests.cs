/*
 * Tests RegenSpendenFactory and the tables and lookups around it. A cell with yearly and 100-year
 * heights at 15, 60, 1440 and 4320 min must reproduce them at those durations and grow with
 * duration and return period. It must also give r from hN, and give 0 outside the computed
 * durations. The later tests check RegenwerteTabelle and the text and enum conversions of
 * Wiederkehrzeiten and Dauerstufen.
 */
using System;
using System.Linq;
using Evdania.Kostra.Common;
using KostraSOLNEREX.Data;
using Xunit;

namespace Kostra.Tests
{
    public class RegenTests
    {
        private static readonly double[] Dauern = { 15, 60, 1440, 4320 };
        private static readonly double[] Werte1a = { 11.0, 17.6, 40.5, 56.0 };
        private static readonly double[] Werte100a = { 31.0, 47.0, 98.0, 130.0 };

        private static Grunddaten Zelle()
        {
            // The eight-value arrays are all zero; the asserts here read only the base heights.
            return new Grunddaten(10, 20, new double[8], Werte1a, new double[8], Werte100a, null);
        }

        [Fact]
        public void GetRegenSpenden_GibtAnDenGrundwertDauerstufenDieGrundwerte()
        {
            // At the base durations the computed heights equal the given values to nine decimals
            // for both return periods.
            RegenSpenden spenden = RegenSpendenFactory.GetRegenSpenden(Zelle(), new double[] { 1, 100 }, Dauern);

            for (int i = 0; i < Dauern.Length; i++)
            {
                Assert.Equal(Werte1a[i], spenden.GetRegenwertListe(1).GetHnForDauer(Dauern[i]), 9);
                Assert.Equal(Werte100a[i], spenden.GetRegenwertListe(100).GetHnForDauer(Dauern[i]), 9);
            }
        }

        [Fact]
        public void GetRegenSpenden_WerteLiegenZwischenDenGrundwertenUndWachsenMitDauerUndWiederkehrzeit()
        {
            RegenSpenden spenden = RegenSpendenFactory.GetRegenSpenden(Zelle(), null, null);

            // Within each list the heights rise strictly from one duration to the next.
            foreach (RegenWertListe liste in spenden.Regenwerte)
            {
                double[] hoehen = liste.Select(w => w.Hoehe).ToArray();
                for (int i = 1; i < hoehen.Length; i++)
                    Assert.True(hoehen[i] > hoehen[i - 1], $"T={liste.Jaehrlichkeit} D={liste[i].Dauer}");
            }
            // The lists are ordered by growing return period, since each must exceed the one
            // before at every duration.
            for (int j = 1; j < spenden.Regenwerte.Count; j++)
                foreach (double dauer in spenden.Dauern)
                    Assert.True(spenden.Regenwerte[j].GetHnForDauer(dauer) > spenden.Regenwerte[j - 1].GetHnForDauer(dauer));

            RegenWertListe jaehrlich = spenden.GetRegenwertListe(1);
            // Between base durations the yearly height stays between its neighbours, so 30 min
            // lies between 11.0 and 17.6.
            Assert.InRange(jaehrlich.GetHnForDauer(30), Werte1a[0], Werte1a[1]);
            Assert.InRange(jaehrlich.GetHnForDauer(720), Werte1a[1], Werte1a[2]);
            Assert.InRange(jaehrlich.GetHnForDauer(2880), Werte1a[2], Werte1a[3]);
        }

        [Fact]
        public void GetRnForDauer_FolgtAusHn()
        {
            RegenWertListe liste = RegenSpendenFactory.GetRegenSpenden(Zelle(), new double[] { 5 }, null).GetRegenwertListe(5);

            foreach (double dauer in DauerstufenManager.DefaultStufen)
                Assert.Equal(liste.GetHnForDauer(dauer) * 166.67 / dauer, liste.GetRnForDauer(dauer), 9);
        }

        [Fact]
        public void GetRegenSpenden_DauerUnter5MinOderUeberDerLetztenGrundwertstufeGibt0()
        {
            // 4 lies under 5 min and 4321 above the last base duration, so both give 0. 5 and 4320
            // are inclusive limits.
            RegenWertListe liste = RegenSpendenFactory.GetRegenSpenden(Zelle(), new double[] { 10 }, new double[] { 4, 5, 4320, 4321 }).GetRegenwertListe(10);

            Assert.Equal(0, liste.GetHnForDauer(4));
            Assert.Equal(0, liste.GetRnForDauer(4321));
            Assert.True(liste.GetHnForDauer(5) > 0);
            Assert.True(liste.GetRnForDauer(4320) > 0);
            // eine nicht berechnete Dauerstufe
            Assert.Equal(0, liste.GetHnForDauer(60));
        }

        [Fact]
        public void StandardWiederkehrzeiten_PassenZuDenIndizesDesDin1986Berichts()
        {
            RegenSpenden spenden = RegenSpendenFactory.GetRegenSpenden(Zelle(), null, null);

            Assert.Equal(DauerstufenManager.DefaultStufen, spenden.Dauern);
            // The DIN 1986 report reads the lists by index, so positions 1, 3, 6 and 8 must hold
            // 2, 5, 30 and 100 years.
            Assert.Equal(new double[] { 2, 5, 30, 100 }, new[] { 1, 3, 6, 8 }.Select(i => spenden.Regenwerte[i].Jaehrlichkeit));
        }

        [Fact]
        public void RegenwerteTabelle_SetztUndLiestSpendeJeDauerUndWiederkehrzeit()
        {
            var tabelle = new RegenwerteTabelle();
            tabelle.Columns.Add("Dauerstufe", typeof(string));
            tabelle.Columns.Add(RegenwerteTabelle.GetColumnName(Gruppe.Hoehe, 0.5), typeof(double));
            tabelle.Columns.Add(RegenwerteTabelle.GetColumnName(Gruppe.Spende, 0.5), typeof(double));
            tabelle.AddRows(new double[] { 5, 1440 });

            // The arguments are duration, return period, rate and height: 3.2 goes to the Spende
            // column and 46.1 to the Hoehe column.
            tabelle.SetRegenwerte(1440, 0.5, 3.2, 46.1);
            // A duration without a row (30) and a return period without columns (2) are ignored
            // without an error.
            tabelle.SetRegenwerte(30, 0.5, 99, 99);
            tabelle.SetRegenwerte(5, 2, 99, 99);

            Assert.Equal(3.2, tabelle.GetSpende(1440, 0.5));
            Assert.Equal(46.1, tabelle.Rows[1][RegenwerteTabelle.GetColumnName(Gruppe.Hoehe, 0.5)]);
            // Cells never set read as 0.
            Assert.Equal(0, tabelle.GetSpende(5, 0.5));
            Assert.Equal(0, tabelle.GetSpende(30, 0.5));
            // The column name for 0.5 carries no decimal point.
            Assert.DoesNotContain(".", RegenwerteTabelle.GetColumnName(Gruppe.Spende, 0.5));
        }

        [Fact]
        public void Wiederkehrzeiten_AbkuerzungUndBeschreibungFuehrenZurueckZurWiederkehrzeit()
        {
            double wkz = 0;
            // Parsing a text returns true and sets wkz, and "0,5 a" is read with a decimal comma.
            // On failure, as with "hN", it returns false and leaves wkz unchanged.
            Assert.True(Wiederkehrzeiten.GetWiederkehrzeit(Wiederkehrzeiten.GetAbkuerzung(100), ref wkz));
            Assert.Equal(100, wkz);
            Assert.True(Wiederkehrzeiten.GetWiederkehrzeit("0,5 a", ref wkz));
            Assert.Equal(0.5, wkz);
            Assert.False(Wiederkehrzeiten.GetWiederkehrzeit("hN", ref wkz));
            Assert.Equal(0.5, wkz);

            foreach (EWiederkehrzeit e in Enum.GetValues(typeof(EWiederkehrzeit)))
                Assert.Equal(e, Wiederkehrzeiten.GetWiederkehrzeit(Wiederkehrzeiten.GetBeschreibung(e)));
            Assert.Equal(100, Wiederkehrzeiten.GetWiederkehrzeit(EWiederkehrzeit.AlleHundertJahre));
        }

        [Fact]
        public void Dauerstufen_GrundwertStufenSindDieDesDauerstufenManagers()
        {
            // Dauerstufen gives whole-number durations, so they are cast to double to compare with
            // the manager's list.
            Assert.Equal(DauerstufenManager.GetGrundwertStufen(Berechnung.Regenwerte),
                Dauerstufen.GetGrundwertStufen(Berechnung.Regenwerte).Select(d => (double)d));
        }
    }
}
