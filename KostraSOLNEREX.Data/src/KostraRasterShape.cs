/*
 * The KOSTRA grid: 78 columns (Spalte, west to east) by 106 rows (Zeile, north to south) of square
 * cells in the LCC plane of the map (see KostraKoordinate), 8450 m wide. Its north-west corner lies
 * at LCC (-335000, 467000), so the grid covers all of Germany (MapBounds). Cells are keyed by
 * RasterFeldShape.GetKey(Zeile, Spalte); the selection is held here and announced as
 * "SelectedRasterfelder".
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using GeoAPI.Geometries;

namespace KostraSOLNEREX.Data
{
    public class KostraRasterShape : INotifyPropertyChanged
    {
        public const int AnzahlSpalten = 78;
        public const int AnzahlZeilen = 106;
        public const double Rasterweite = 8450;
        public const double LinksLCC = -335000;
        public const double ObenLCC = 467000;

        public KostraRasterShape()
        {
            for (int zeile = 0; zeile < AnzahlZeilen; zeile++)
            {
                for (int spalte = 0; spalte < AnzahlSpalten; spalte++)
                {
                    double links = LinksLCC + spalte * Rasterweite;
                    double unten = ObenLCC - (zeile + 1) * Rasterweite;
                    // Corners counter-clockwise from the lower left; 1 and 3 are opposite, 5 closes the ring.
                    RasterFeldShape rf = new RasterFeldShape
                    {
                        Zeile = zeile,
                        Spalte = spalte,
                        Koordinate1 = new Point(links, unten),
                        Koordinate2 = new Point(links + Rasterweite, unten),
                        Koordinate3 = new Point(links + Rasterweite, unten + Rasterweite),
                        Koordinate4 = new Point(links, unten + Rasterweite),
                        Koordinate5 = new Point(links, unten),
                    };
                    rf.Coordinate1 = new Coordinate(rf.Koordinate1.X, rf.Koordinate1.Y);
                    rf.Coordinate2 = new Coordinate(rf.Koordinate2.X, rf.Koordinate2.Y);
                    rf.Coordinate3 = new Coordinate(rf.Koordinate3.X, rf.Koordinate3.Y);
                    rf.Coordinate4 = new Coordinate(rf.Koordinate4.X, rf.Koordinate4.Y);
                    rf.Coordinate5 = new Coordinate(rf.Koordinate5.X, rf.Koordinate5.Y);
                    rf.Mittelpunkt = KostraKoordinate.LCCNachGK(rf.BerechneterMittelpunktLCC);
                    Rasterfelder.Add(rf.Key, rf);
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public Dictionary<string, RasterFeldShape> Rasterfelder { get; } = new Dictionary<string, RasterFeldShape>();

        public Dictionary<string, RasterFeldShape> SelectedRasterfelder { get; } = new Dictionary<string, RasterFeldShape>();

        /// <summary>
        /// The first selected cell, or null when none is selected.
        /// </summary>
        public RasterFeldShape SelectedRasterfeld
        {
            get { return SelectedRasterfelder.Values.FirstOrDefault(); }
        }

        private KOSTRAKlassenListe m_KartenLegende;

        /// <summary>
        /// The colour classes of the KOSTRA map shown (legend), announced as "KartenLegende".
        /// </summary>
        public KOSTRAKlassenListe KartenLegende
        {
            get { return m_KartenLegende; }
            set
            {
                m_KartenLegende = value;
                NotifyPropertyChanged("KartenLegende");
            }
        }

        public static bool IstImRaster(int spalte, int zeile)
        {
            return spalte >= 0 && spalte < AnzahlSpalten && zeile >= 0 && zeile < AnzahlZeilen;
        }

        /// <summary>
        /// Row and column of the cell under an LCC point; false when the point lies outside the grid.
        /// A point on a border belongs to the cell east or south of it.
        /// </summary>
        public static bool GetZeileSpalteVonLCC(Point lcc, out int zeile, out int spalte)
        {
            double s = Math.Floor((lcc.X - LinksLCC) / Rasterweite);
            double z = Math.Floor((ObenLCC - lcc.Y) / Rasterweite);
            zeile = -1;
            spalte = -1;
            if (!(s >= 0 && s < AnzahlSpalten && z >= 0 && z < AnzahlZeilen))
                return false;
            zeile = (int)z;
            spalte = (int)s;
            return true;
        }

        /// <summary>
        /// LCC centre of a cell; for a column or row outside the grid the point lies outside it too.
        /// </summary>
        public static Point GetMittelpunktLCC(int spalte, int zeile)
        {
            return new Point(LinksLCC + (spalte + 0.5) * Rasterweite, ObenLCC - (zeile + 0.5) * Rasterweite);
        }

        /// <summary>
        /// The cell with the key from RasterFeldShape.GetKey, or null.
        /// </summary>
        public RasterFeldShape GetRasterfeld(string key)
        {
            RasterFeldShape rf;
            return Rasterfelder.TryGetValue(key, out rf) ? rf : null;
        }

        public RasterFeldShape GetRasterfeldVonLCC(Point lcc)
        {
            int zeile, spalte;
            return GetZeileSpalteVonLCC(lcc, out zeile, out spalte) ? GetRasterfeld(RasterFeldShape.GetKey(zeile, spalte)) : null;
        }

        /// <summary>
        /// The map shows the LCC plane, so a map point gives the LCC centre of the cell under it;
        /// outside the grid the point itself comes back.
        /// </summary>
        public Point GetLCCPunktVonKartenKoordinaten(Point kartenPunkt)
        {
            RasterFeldShape rf = GetRasterfeldVonLCC(kartenPunkt);
            return rf != null ? rf.BerechneterMittelpunktLCC : kartenPunkt;
        }

        /// <summary>
        /// LCC centre of the cell in the given column and row; rfs is that cell, or null outside the grid.
        /// </summary>
        public Point GetRasterMittelpunktKoordinate(int spalte, int zeile, out RasterFeldShape rfs)
        {
            rfs = GetRasterfeld(RasterFeldShape.GetKey(zeile, spalte));
            return GetMittelpunktLCC(spalte, zeile);
        }

        /// <summary>
        /// Selects the cell under the map point; false, with the selection unchanged, outside the grid.
        /// </summary>
        public bool SelectRasterByKoord(Point kartenPunkt, out RasterFeldShape selectedRaster)
        {
            selectedRaster = GetRasterfeldVonLCC(kartenPunkt);
            if (selectedRaster == null)
                return false;
            SelectRasterfeld(selectedRaster);
            return true;
        }

        /// <summary>
        /// Makes the cell the only selected one; null leaves the selection as it is.
        /// </summary>
        public void SelectRasterfeld(RasterFeldShape rfs)
        {
            if (rfs == null)
                return;
            SelectedRasterfelder.Clear();
            SelectedRasterfelder.Add(rfs.Key, rfs);
            NotifyPropertyChanged("SelectedRasterfelder");
        }

        private void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(info));
        }
    }
}
