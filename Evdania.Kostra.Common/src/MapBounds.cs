/*
 * Holds the four corners of a rectangular map extent as 2D WPF points, with Y growing upwards so
 * the top corners carry the larger Y. A constructor sets the corners once, from fixed defaults,
 * from a bottom-left point plus height and width, or from four given corners, and other classes
 * can only read them. Width, Height and Mitte are worked out from those corners on every read.
 */
using System.Windows;
using System.Windows.Media.Media3D;

namespace Evdania.Kostra.Common
{
    public class MapBounds
    {
        private Point m_TopLeft;
        private Point m_BottomRight;
        private Point m_TopRight;
        private Point m_BottomLeft;

        /// <summary>
        /// Gets or sets the top left.
        /// </summary>
        /// <value>
        /// The top left.
        /// </value>
        public Point TopLeft
        {
            get { return m_TopLeft; }
            private set { m_TopLeft = value; }
        }
        /// <summary>
        /// Gets or sets the top right.
        /// </summary>
        /// <value>
        /// The top right.
        /// </value>
        public Point TopRight
        {
            get { return m_TopRight; }
            private set { m_TopRight = value; }
        }
        /// <summary>
        /// Gets or sets the bottom left.
        /// </summary>
        /// <value>
        /// The bottom left.
        /// </value>
        public Point BottomLeft
        {
            get { return m_BottomLeft; }
            private set { m_BottomLeft = value; }
        }
        /// <summary>
        /// Gets or sets the bottom right.
        /// </summary>
        /// <value>
        /// The bottom right.
        /// </value>
        public Point BottomRight
        {
            get { return m_BottomRight; }
            private set { m_BottomRight = value; }
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="MapBounds"/> class with the default bounds.
        /// </summary>
        public MapBounds()
        {
            // Default extent: width 3926237 - 3277487 = 648750 and height 6107057 - 5232907 =
            // 874150, in the same units as the coordinates.
            m_TopRight = new Point(3926237, 6107057);
            m_BottomLeft = new Point(3277487, 5232907);
            m_TopLeft = new Point(3277487, 6107057);
            m_BottomRight = new Point(3926237, 5232907);
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="MapBounds"/> class.
        /// </summary>
        /// <param name="pBottomLeft">The p bottom left.</param>
        /// <param name="heigth">The heigth.</param>
        /// <param name="width">The width.</param>
        public MapBounds(Point3D pBottomLeft, double heigth, double width)
        {
            // Z of the input is dropped, and height comes before width in the parameters, so
            // (0,0,0) with 10 and 20 gives a top right of (20,10).
            m_BottomLeft = new Point(pBottomLeft.X, pBottomLeft.Y);
            m_TopRight = new Point(pBottomLeft.X + width, pBottomLeft.Y + heigth);
            m_TopLeft = new Point(pBottomLeft.X, pBottomLeft.Y + heigth);
            m_BottomRight = new Point(pBottomLeft.X + width, pBottomLeft.Y);
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="MapBounds"/> class.
        /// </summary>
        /// <param name="pTopRight">The p top right.</param>
        /// <param name="pBottomLeft">The p bottom left.</param>
        /// <param name="pTopLeft">The p top left.</param>
        /// <param name="pBottomright">The p bottomright.</param>
        public MapBounds(Point3D pTopRight, Point3D pBottomLeft,Point3D pTopLeft,Point3D pBottomright)
        {
            // Corners are taken as given and are not checked to form an axis-aligned rectangle,
            // while Width and Height read only the top and right edges.
            m_TopRight = new Point(pTopRight.X, pTopRight.Y);
            m_BottomLeft = new Point(pBottomLeft.X, pBottomLeft.Y);
            m_TopLeft = new Point(pTopLeft.X, pTopLeft.Y);
            m_BottomRight = new Point(pBottomright.X, pBottomright.Y);
        }


        /// <summary>
        /// Gets the width.
        /// </summary>
        /// <value>
        /// The width.
        /// </value>
        public double Width
        {
            // Measured along the top edge only, so it turns negative if the given top right lies
            // left of the top left.
            get { return m_TopRight.X - m_TopLeft.X; }
        }
        /// <summary>
        /// Gets the height.
        /// </summary>
        /// <value>
        /// The height.
        /// </value>
        public double Height
        {
            // Measured along the right edge only, top Y minus bottom Y.
            get { return m_TopRight.Y - m_BottomRight.Y; }
        }
        /// <summary>
        /// Gets the mitte.
        /// </summary>
        /// <value>
        /// The mitte.
        /// </value>
        public Point Mitte
        {
            get
            {
                // Midpoint of the bottom-left to top-right diagonal; for the default extent that
                // is (3277487 + 324375, 5232907 + 437075) = (3601862, 5669982).
                return new Point(m_BottomLeft.X + (m_TopRight.X - m_BottomLeft.X) / 2, m_BottomLeft.Y + (m_TopRight.Y - m_BottomLeft.Y) /2);
            }
        }

    }
}
