/*
 * Represents one grid cell: its corners as WPF points and as GeoAPI coordinates, plus its row,
 * column and colour. It also converts a map position into a position relative to the given
 * Mittelpunkt. Corners 1 and 3 are used as opposite corners.
 */
using GeoAPI.Geometries;
using System.Windows;
using System.Windows.Media;

namespace KostraSOLNEREX.Data
{
    public class RasterFeldShape
    {
        public Point Koordinate1 { get; set; }
        public Point Koordinate2 { get; set; }
        public Point Koordinate3 { get; set; }
        public Point Koordinate4 { get; set; }
        public Point Koordinate5 { get; set; }

        public Coordinate Coordinate1 { get; set; }
        public Coordinate Coordinate2 { get; set; }
        public Coordinate Coordinate3 { get; set; }
        public Coordinate Coordinate4 { get; set; }
        public Coordinate Coordinate5 { get; set; }

        public int Zeile { get; set; }
        public int Spalte { get; set; }
        /// <summary>
        /// Held as object, so the class also loads where WPF is missing (Mono).
        /// </summary>
        private object m_Farbe;

        public Color Farbe
        {
            get { return m_Farbe is Color ? (Color)m_Farbe : default(Color); }
            set { m_Farbe = value; }
        }

        /// <summary>
        /// Only a licensed program covers the cells; in demo mode none is licensed.
        /// </summary>
        public bool Lizensiert
        {
            get { return !LizenzManager.Instance.IsDemo; }
        }

        /// <summary>
        /// The key is row, dash, column: row 3 and column 7 give "3-7". Argument order matters,
        /// because "7-3" is another cell.
        /// </summary>
        public static string GetKey(int Zeile, int Spalte)
        {
            return string.Format("{0}-{1}", Zeile, Spalte);
        }

        public string Key
        {
            get
            {
                return GetKey(Zeile, Spalte);
            }
        }


        public Point Mittelpunkt { get; set; }

        /// <summary>
        /// Nicht verwenden im Rechenkern, der Mittelpunkt ist der von der GKK vorgegebene.
        /// </summary>
        public Point BerechneterMittelpunktLCC
        {
            get
            {
                // Midpoint of corners 1 and 3: (0,0) and (10,6) give (5,3).
                return new Point(
                    (this.Koordinate1.X + this.Koordinate3.X) / 2,
                    (this.Koordinate1.Y + this.Koordinate3.Y) / 2
                    );
            }
        }

        /// <summary>
        /// Widens the box by border whole cell sizes on each side. For a cell from (0,0) to
        /// (10,10), border 1 gives (-10,-10) to (20,20), a three-by-three block; border 0 returns
        /// the cell itself.
        /// </summary>
        public Envelope GetEnvelope(int border = 0)
        {
            double dx = (Coordinate3.X - Coordinate1.X);
            double dy = (Coordinate3.Y - Coordinate1.Y);

            Coordinate lowerLeft = new Coordinate(Coordinate1.X - (border * dx), Coordinate1.Y - (border * dy));
            Coordinate upperRight = new Coordinate(Coordinate3.X + (border * dx), Coordinate3.Y + (border * dy));

            return new Envelope(lowerLeft, upperRight);
        }

        public double GetDistanceFromGKZ3Mittelpunkt(Point p)
        {
            // Euclidean distance from p to BerechneterMittelpunktLCC, not to Mittelpunkt.
            Vector vDistance = new Vector(BerechneterMittelpunktLCC.X - p.X, BerechneterMittelpunktLCC.Y - p.Y);
            return vDistance.Length;
        }

        public Point GetGKKVonKartenPunkt(Point p)
        {
            Vector vDistance = new Vector(BerechneterMittelpunktLCC.X - p.X, BerechneterMittelpunktLCC.Y - p.Y);
            // Moves Mittelpunkt by the offset of p from the computed midpoint. Example: computed
            // (5,5), p (7,4) and Mittelpunkt (100,200) give (102,199).
            Vector vNewMiddle = new Vector(Mittelpunkt.X, Mittelpunkt.Y) - vDistance;
            return new Point(vNewMiddle.X, vNewMiddle.Y);
        }
    }
}
