/*
 * Tests the colour classes of KOSTRAKlassen and the starting state of Grunddaten.
 * GetColorIntervals gives a list of classes for a duration and return period that has a table, and
 * null otherwise. GetKlasse snaps any value to a class whose width grows with the value.
 * Grunddaten built from plain arrays reports the SOLNEREX defaults as its source and returns base
 * values by return period and duration.
 */
using System.Collections.Generic;
using System.Drawing;
using Evdania.Kostra.Common;
using KostraSOLNEREX.Data;
using Xunit;

namespace Kostra.Tests
{
    public class KlassenTests
    {
        [Fact]
        public void GetColorIntervals_GivesTheTableOfDurationAndReturnPeriod()
        {
            KOSTRAKlassenListe liste = KOSTRAKlassen.GetColorIntervals(60, 1);
            Assert.Equal(11, liste.Count);
            Assert.Equal("60", liste.Dauerstufe);
            Assert.Equal("1", liste.Wiederkehrzeit);
            // In the 60 min, 1 year table, values below the lowest class get Grey20 and values
            // above the highest get Grey80. 13.5 and 14.0 both fall in the class that ends at 14.
            Assert.Equal(KOSTRAKlassen.Grey20, liste.GetColorForValue(12.9));
            Assert.Equal(KOSTRAKlassen.IndianRed, liste.GetColorForValue(13.5));
            // A class ends with its upper bound included.
            Assert.Equal(KOSTRAKlassen.IndianRed, liste.GetColorForValue(14.0));
            Assert.Equal(KOSTRAKlassen.Grey80, liste.GetColorForValue(1500));

            KOSTRAKlassenListe hundert = KOSTRAKlassen.GetColorIntervals(4320, 100);
            Assert.Equal(KOSTRAKlassen.DarkViolet, hundert.GetColorForValue(300));
            Assert.Equal(KOSTRAKlassen.Grey20, hundert.GetColorForValue(0));
        }

        [Theory]
        [InlineData(720, 2)]
        [InlineData(60, 20)]
        public void GetColorIntervals_GivesNullForPairsWithoutTable(int dauer, int wkz)
        {
            // These pairs have no table, so the result is null rather than an empty list.
            Assert.Null(KOSTRAKlassen.GetColorIntervals(dauer, wkz));
        }

        [Theory]
        [InlineData(13.7, 13, 14)]
        [InlineData(14, 13, 14)]
        [InlineData(0, 0, 0.5)]
        [InlineData(250, 240, 280)]
        [InlineData(600, 550, 600)]
        [InlineData(777, 750, 800)]
        [InlineData(-0.3, -0.5, 0)]
        public void GetKlasse_SnapsTheValueOntoItsClass(double wert, double von, double bis)
        {
            // Widths follow the value: 0.5 near 0, 1 around 14, 40 around 250, and 50 from 550 on.
            // An upper bound such as 14 or 600 belongs to the class it ends, but 0 starts the
            // class 0 to 0.5, and -0.3 lies in -0.5 to 0.
            KOSTRAKlasse klasse = KOSTRAKlassen.GetKlasse(wert);
            Assert.Equal(von, klasse.IntervalStart, 6);
            Assert.Equal(bis, klasse.IntervalEnd, 6);
            Assert.True(klasse.IntervalStart < klasse.IntervalEnd);
        }

        [Fact]
        public void Grunddaten_StartOnTheDefaultsAndDescribeThem()
        {
            var grunddaten = new Grunddaten(1, 2,
                new double[] { 1, 2, 3, 4, 5, 6, 7, 8 }, new double[] { 10, 20, 30, 40 },
                new double[] { 1, 2, 3, 4, 5, 6, 7, 8 }, new double[] { 100, 200, 300, 400 },
                new Dictionary<KostraKartenMittelWerteKey, double>());

            Assert.Equal(EKOSTRAGrundwertSource.SOLNEREXVorgaben, grunddaten.GrundwertSource);
            Assert.Equal("SOLNEREX-Vorgabe", grunddaten.GetKlassenfaktorValueDescription(EWiederkehrzeit.Jaehrlich, 15));
            // Base values come from the four-value arrays by duration. 1440 min is the third entry
            // of the yearly array (30), and 4320 min is the fourth of the 100-year array (400).
            Assert.Equal(30, grunddaten.GetGrundwertEinzel(EWiederkehrzeit.Jaehrlich, 1440));
            Assert.Equal(400, grunddaten.GetGrundwertEinzel(EWiederkehrzeit.AlleHundertJahre, 4320));
        }
    }
}
