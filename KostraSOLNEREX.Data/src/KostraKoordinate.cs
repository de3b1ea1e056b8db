/*
 * One point held in every coordinate system the program shows: Gauss-Krueger zone 3 (DHDN),
 * UTM zone 32 (ETRS89), geographic (ETRS89/WGS84, X = longitude, Y = latitude), the LCC plane of
 * the KOSTRA grid and the grid cell (Zeile, Spalte). Setting the point in one system converts it
 * through ProjNET into all others. A point that lies in no grid cell is refused with
 * KOSTRACoordinateNotTransformableException and the last valid point stays; the exception reaches
 * the caller only while EnableExceptionRethrow is set, otherwise it is logged.
 */
using System;
using System.ComponentModel;
using System.Windows;
using Evdania.Kostra.Common;
using ProjNet.CoordinateSystems;
using ProjNet.CoordinateSystems.Transformations;

namespace KostraSOLNEREX.Data
{
    public class KostraKoordinate : INotifyPropertyChanged
    {
        #region Koordinatensysteme

        private const string WktGK3 =
            "PROJCS[\"DHDN / 3-degree Gauss-Kruger zone 3\",GEOGCS[\"DHDN\",DATUM[\"Deutsches_Hauptdreiecksnetz\"," +
            "SPHEROID[\"Bessel 1841\",6377397.155,299.1528128],TOWGS84[598.1,73.7,418.2,0.202,0.045,-2.455,6.7]]," +
            "PRIMEM[\"Greenwich\",0],UNIT[\"degree\",0.0174532925199433]],PROJECTION[\"Transverse_Mercator\"]," +
            "PARAMETER[\"latitude_of_origin\",0],PARAMETER[\"central_meridian\",9],PARAMETER[\"scale_factor\",1]," +
            "PARAMETER[\"false_easting\",3500000],PARAMETER[\"false_northing\",0],UNIT[\"metre\",1]]";

        /// <summary>
        /// Lambert Conformal Conic of the KOSTRA map and grid: standard parallels 48°40' and 53°40',
        /// origin 51° N / 10.5° E, no false easting or northing.
        /// </summary>
        private const string WktLCC =
            "PROJCS[\"ETRS89 / LCC Germany\",GEOGCS[\"ETRS89\",DATUM[\"European_Terrestrial_Reference_System_1989\"," +
            "SPHEROID[\"GRS 1980\",6378137,298.257222101],TOWGS84[0,0,0,0,0,0,0]],PRIMEM[\"Greenwich\",0]," +
            "UNIT[\"degree\",0.0174532925199433]],PROJECTION[\"Lambert_Conformal_Conic_2SP\"]," +
            "PARAMETER[\"standard_parallel_1\",48.6666666666667],PARAMETER[\"standard_parallel_2\",53.6666666666667]," +
            "PARAMETER[\"latitude_of_origin\",51],PARAMETER[\"central_meridian\",10.5],PARAMETER[\"false_easting\",0]," +
            "PARAMETER[\"false_northing\",0],UNIT[\"metre\",1]]";

        private static readonly MathTransform GeoNachGK = CreateTransform(new CoordinateSystemFactory().CreateFromWkt(WktGK3));
        private static readonly MathTransform GeoNachUTM = CreateTransform(ProjectedCoordinateSystem.WGS84_UTM(32, true));
        private static readonly MathTransform GeoNachLCCTransform = CreateTransform(new CoordinateSystemFactory().CreateFromWkt(WktLCC));
        private static readonly MathTransform GKNachGeo = GeoNachGK.Inverse();
        private static readonly MathTransform UTMNachGeo = GeoNachUTM.Inverse();
        private static readonly MathTransform LCCNachGeo = GeoNachLCCTransform.Inverse();

        private static MathTransform CreateTransform(CoordinateSystem ziel)
        {
            return new CoordinateTransformationFactory().CreateFromCoordinateSystems(GeographicCoordinateSystem.WGS84, ziel).MathTransform;
        }

        private static Point Transform(MathTransform transform, Point p)
        {
            double[] result = transform.Transform(new[] { p.X, p.Y });
            return new Point(result[0], result[1]);
        }

        /// <summary>
        /// Geographic point (longitude, latitude) in the LCC plane of the map.
        /// </summary>
        public static Point GeoNachLCC(Point geo)
        {
            return Transform(GeoNachLCCTransform, geo);
        }

        /// <summary>
        /// LCC point of the map in Gauss-Krueger zone 3.
        /// </summary>
        public static Point LCCNachGK(Point lcc)
        {
            return Transform(GeoNachGK, Transform(LCCNachGeo, lcc));
        }

        #endregion

        private Point m_Geo;
        private Point m_GK;
        private Point m_UTM;
        private Point m_LCC;
        private int m_Zeile;
        private int m_Spalte;

        /// <summary>
        /// Starts on the centre of the grid's middle cell.
        /// </summary>
        public KostraKoordinate()
        {
            LCCKoordinate = KostraRasterShape.GetMittelpunktLCC(KostraRasterShape.AnzahlSpalten / 2, KostraRasterShape.AnzahlZeilen / 2);
        }

        /// <summary>
        /// While true, a refused point throws to the caller of the setter; otherwise it is only logged.
        /// </summary>
        public bool EnableExceptionRethrow { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        public double GKRechtswert { get { return m_GK.X; } }
        public double GKHochwert { get { return m_GK.Y; } }
        public double UTMRechtswert { get { return m_UTM.X; } }
        public double UTMHochwert { get { return m_UTM.Y; } }
        public double GeoRechtswert { get { return m_Geo.X; } }
        public double GeoHochwert { get { return m_Geo.Y; } }
        public double LCCRechtswert { get { return m_LCC.X; } }
        public double LCCHochwert { get { return m_LCC.Y; } }
        public int Zeile { get { return m_Zeile; } }
        public int Spalte { get { return m_Spalte; } }

        public Point GKKKoordinate
        {
            get { return m_GK; }
            set { Setze(() => Transform(GKNachGeo, value)); }
        }

        public Point UTMKoordinate
        {
            get { return m_UTM; }
            set { Setze(() => Transform(UTMNachGeo, value)); }
        }

        /// <summary>
        /// X is the longitude, Y the latitude, in degrees.
        /// </summary>
        public Point GeoKoordinate
        {
            get { return m_Geo; }
            set { Setze(() => value); }
        }

        public Point LCCKoordinate
        {
            get { return m_LCC; }
            set { Setze(() => Transform(LCCNachGeo, value)); }
        }

        /// <summary>
        /// X is the column (Spalte), Y the row (Zeile); fractions are cut off. The point becomes the
        /// centre of that cell.
        /// </summary>
        public Point ZeileSpalteKoordinate
        {
            get { return new Point(m_Spalte, m_Zeile); }
            set
            {
                Setze(() =>
                {
                    if (!KostraRasterShape.IstImRaster((int)value.X, (int)value.Y))
                        throw new KOSTRACoordinateNotTransformableException();
                    return Transform(LCCNachGeo, KostraRasterShape.GetMittelpunktLCC((int)value.X, (int)value.Y));
                });
            }
        }

        /// <summary>
        /// Converts the geographic point into every system and keeps it only when it lies in a grid cell.
        /// </summary>
        private void Setze(Func<Point> geoPunkt)
        {
            try
            {
                Point geo = geoPunkt();
                Point lcc = Transform(GeoNachLCCTransform, geo);
                int zeile, spalte;
                if (!KostraRasterShape.GetZeileSpalteVonLCC(lcc, out zeile, out spalte))
                    throw new KOSTRACoordinateNotTransformableException();

                m_Geo = geo;
                m_LCC = lcc;
                m_GK = Transform(GeoNachGK, geo);
                m_UTM = Transform(GeoNachUTM, geo);
                m_Zeile = zeile;
                m_Spalte = spalte;
            }
            catch (Exception ex)
            {
                if (EnableExceptionRethrow)
                    throw;
                Logger.Log.Warn("Koordinate nicht übernommen: " + ex.GetType().Name);
                return;
            }

            NotifyPropertyChanged("GeoKoordinate");
            NotifyPropertyChanged("GKKKoordinate");
            NotifyPropertyChanged("UTMKoordinate");
            NotifyPropertyChanged("LCCKoordinate");
            NotifyPropertyChanged("ZeileSpalteKoordinate");
        }

        private void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(info));
        }
    }
}
