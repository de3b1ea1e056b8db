/*
 * Tests the geographic parts. KostraKoordinate converts between geographic, Gauss-Krüger, UTM, LCC
 * and row/column coordinates, checked against published values for Kassel. KostraRasterShape looks
 * up and selects raster cells, and Orte and PLZGebiete search places and postcodes. Further tests
 * cover the ring closing of PLZGebiet, the refusal of points outside the grid, and the federal
 * state envelopes of Positions. It also checks the symbolizer that KOSTRAMapPointRenderer hands to
 * SharpMap.
 */
using System.IO;
using System.Linq;
using System.Windows;
using Catfood.Shapefile;
using KostraSOLNEREX.Data;
using Xunit;

namespace Kostra.Tests
{
    public class GeoTests
    {
        // Kassel (51.3127° N, 9.4797° E, ETRS89) with its values from the official transformations:
        // GK zone 3 through BETA2007, UTM zone 32 (ETRS89).
        private static readonly Point KasselGeo = new Point(9.4797, 51.3127);
        private static readonly Point KasselGK = new Point(3533520.75, 5686543.37);
        private static readonly Point KasselUTM = new Point(533433.51, 5684708.49);

        /// <summary>
        /// Folder of the assembly that holds Orte. It is passed to PLZGebiete.Init below; CodeBase
        /// is a URI, so it goes through Uri.LocalPath first.
        /// </summary>
        private static string BinDir
        {
            get { return Path.GetDirectoryName(new System.Uri(typeof(Orte).Assembly.CodeBase).LocalPath); }
        }

        [Fact]
        public void PointRenderer_RasterSymbolizer_ScalesTheSymbolOnly_InItsBitmap()
        {
            // The renderer is given Scale 2, yet the symbolizer it returns must still have Scale
            // 1, so the scaling is not passed on to SharpMap.
            var renderer = new Evdania.Kostra.KostraSOLNEREX.SharpmapExt.KOSTRAMapPointRenderer { Symbol = new System.Drawing.Bitmap(4, 4), Scale = 2f };
            Assert.Equal(1f, ((SharpMap.Rendering.Symbolizer.RasterPointSymbolizer)renderer.ToRasterPointSymbolizer()).Scale);
        }

        [Fact]
        public void GeoKoordinate_GivesPublishedGKAndUTM_AndBack()
        {
            // Setting GeoKoordinate fills every other system. GK and UTM are in metres, with 2 m
            // allowed for GK and 0.5 m for UTM.
            var kk = new KostraKoordinate { GeoKoordinate = KasselGeo };
            Assert.InRange(kk.GKRechtswert - KasselGK.X, -2, 2);
            Assert.InRange(kk.GKHochwert - KasselGK.Y, -2, 2);
            Assert.InRange(kk.UTMRechtswert - KasselUTM.X, -0.5, 0.5);
            Assert.InRange(kk.UTMHochwert - KasselUTM.Y, -0.5, 0.5);

            // The way back is checked in degrees, with a looser bound from GK than from UTM.
            var ausGK = new KostraKoordinate { GKKKoordinate = KasselGK };
            Assert.InRange(ausGK.GeoRechtswert - KasselGeo.X, -3e-5, 3e-5);
            Assert.InRange(ausGK.GeoHochwert - KasselGeo.Y, -3e-5, 3e-5);
            var ausUTM = new KostraKoordinate { UTMKoordinate = KasselUTM };
            Assert.InRange(ausUTM.GeoRechtswert - KasselGeo.X, -1e-5, 1e-5);
            Assert.InRange(ausUTM.GeoHochwert - KasselGeo.Y, -1e-5, 1e-5);
        }

        [Fact]
        public void LCCPoint_LiesInOneCell_WhoseCentreConvertsBackNearIt()
        {
            var raster = new KostraRasterShape();
            var kk = new KostraKoordinate { GeoKoordinate = KasselGeo };
            Point lcc = kk.LCCKoordinate;

            // Exactly one cell's envelope may contain the point. GetRasterfeldVonLCC must then
            // return a cell containing it, with the row and column the coordinate itself computes.
            Assert.Single(raster.Rasterfelder.Values, r => r.GetEnvelope().Contains(lcc.X, lcc.Y));
            RasterFeldShape rf = raster.GetRasterfeldVonLCC(lcc);
            Assert.True(rf.GetEnvelope().Contains(lcc.X, lcc.Y));
            Assert.Equal(kk.Zeile, rf.Zeile);
            Assert.Equal(kk.Spalte, rf.Spalte);

            // Point takes the column as X and the row as Y. The centre worked out from row and
            // column must match the cell's LCC and GK centres within 1 cm.
            var mitte = new KostraKoordinate { ZeileSpalteKoordinate = new Point(rf.Spalte, rf.Zeile) };
            Assert.InRange(mitte.LCCRechtswert - rf.BerechneterMittelpunktLCC.X, -0.01, 0.01);
            Assert.InRange(mitte.LCCHochwert - rf.BerechneterMittelpunktLCC.Y, -0.01, 0.01);
            Assert.InRange(mitte.GKRechtswert - rf.Mittelpunkt.X, -0.01, 0.01);
            // Within half a cell diagonal (about 6 km) of Kassel.
            Assert.InRange(mitte.GeoHochwert - KasselGeo.Y, -0.06, 0.06);
            Assert.InRange(mitte.GeoRechtswert - KasselGeo.X, -0.09, 0.09);
        }

        [Fact]
        public void MapPoint_SelectsItsCell_AndAnnouncesTheSelection()
        {
            var raster = new KostraRasterShape();
            string gemeldet = null;
            raster.PropertyChanged += (s, e) => gemeldet = e.PropertyName;
            // The click is given in LCC and is passed as map coordinates to the selection and
            // snapping calls.
            Point klick = KostraKoordinate.GeoNachLCC(KasselGeo);

            RasterFeldShape rf;
            Assert.True(raster.SelectRasterByKoord(klick, out rf));
            Assert.Equal("SelectedRasterfelder", gemeldet);
            Assert.Same(rf, raster.SelectedRasterfeld);
            // GetLCCPunktVonKartenKoordinaten snaps a map point to the computed centre of its
            // cell.
            Assert.Equal(rf.BerechneterMittelpunktLCC, raster.GetLCCPunktVonKartenKoordinaten(klick));

            // A point far west of the grid returns false and selects nothing new. The earlier
            // selection stays, so one cell remains selected.
            Assert.False(raster.SelectRasterByKoord(new Point(-400000, 0), out rf));
            Assert.Single(raster.SelectedRasterfelder);
        }

        [Fact]
        public void Search_FindsShippedPlacesAndPostcodes_ExactHitsFirst()
        {
            // Search is by prefix and ignores case, and an exact match comes first.
            Assert.Equal(new[] { "Berlin", "Bernau bei Berlin", "Bernkastel-Kues" }, Orte.Instance().GetOrte("Ber").Select(o => o.Name));
            Assert.Equal("Berlin", Orte.Instance().GetOrte("berlin").First().Name);
            Assert.Empty(Orte.Instance().GetOrte("Xanadu"));

            // PLZGebiete is initialised with the data folder and a raster before its search.
            PLZGebiete.Instance().Init(BinDir, new KostraRasterShape());
            // Postcodes also match by prefix, in ascending order, and a full code gives only
            // itself.
            Assert.Equal(new[] { "34117", "34119" }, PLZGebiete.Instance().GetPLZGebiete("341").Select(p => p.PLZ));
            Assert.Equal(new[] { "10117" }, PLZGebiete.Instance().GetPLZGebiete("10117").Select(p => p.PLZ));
            Assert.Empty(PLZGebiete.Instance().GetPLZGebiete("99"));

            // The representing cell is the one with the largest share of the area.
            PLZGebiet kassel = PLZGebiete.Instance().GetPLZGebiete("34117").Single();
            Assert.Equal("Kassel", kassel.RepresentingOrtsname);
            Assert.Equal(51, kassel.ZeileRepresentingRF);
            Assert.Equal(31, kassel.SpalteRepresentingRF);
        }

        [Fact]
        public void PLZGebiet_ClosesAnOpenRing()
        {
            var gebiet = new PLZGebiet("12345", "12345 Musterstadt");
            // The ring is given with three points and the first not repeated. SetGeometry appends
            // it again, which gives four points.
            gebiet.SetGeometry(new[] { new PointD(0, 0), new PointD(10, 0), new PointD(10, 10) });
            Assert.Equal(gebiet.Geometries[0].First(), gebiet.Geometries[0].Last());
            Assert.Equal(4, gebiet.Geometries[0].Count);
        }

        [Fact]
        public void PointOutsideTheGrid_RaisesTheProjectException_AndKeepsTheLastPoint()
        {
            // By default an untransformable point throws nothing, and the coordinate keeps its
            // last valid value.
            var kk = new KostraKoordinate { GeoKoordinate = KasselGeo };
            kk.GeoKoordinate = new Point(2.35, 48.86); // Paris: no cell, silently refused
            Assert.Equal(KasselGeo, kk.GeoKoordinate);

            // With EnableExceptionRethrow the exception reaches the caller. A column equal to
            // AnzahlSpalten, one past the last, fails the same way.
            kk.EnableExceptionRethrow = true;
            Assert.Throws<KOSTRACoordinateNotTransformableException>(() => kk.GeoKoordinate = new Point(2.35, 48.86));
            Assert.Throws<KOSTRACoordinateNotTransformableException>(() => kk.ZeileSpalteKoordinate = new Point(KostraRasterShape.AnzahlSpalten, 0));
            // Neither failed assignment changed the stored point.
            Assert.Equal(KasselGeo, kk.GeoKoordinate);
            Assert.Null(new KostraRasterShape().GetRasterfeldVonLCC(KostraKoordinate.GeoNachLCC(new Point(2.35, 48.86))));
        }

        [Fact]
        public void BundeslandEnvelope_HoldsItsCapitalOnly()
        {
            // The state envelopes are in LCC, so the capitals are converted first. The Bavarian
            // envelope must not reach Berlin.
            Point berlin = KostraKoordinate.GeoNachLCC(new Point(13.405, 52.52));
            Point muenchen = KostraKoordinate.GeoNachLCC(new Point(11.5755, 48.1374));
            Assert.True(Positions.GetBundeslandEnv(Bundesland.Berlin).Contains(berlin.X, berlin.Y));
            Assert.True(Positions.GetBundeslandEnv(Bundesland.Bayern).Contains(muenchen.X, muenchen.Y));
            Assert.False(Positions.GetBundeslandEnv(Bundesland.Bayern).Contains(berlin.X, berlin.Y));
        }
    }
}
