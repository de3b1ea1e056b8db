/*
 * Places a movable flat panel at a fixed height in the 3D viewport, one fifth of the map's width
 * and height from its bottom-left corner. Create builds the panel, adds it and records its centre.
 * Center shifts all four corners by the same offset. Visible attaches or detaches the material and
 * asks the subclass's BuildMaterial for it on first show. Create must run before Center or
 * Visible, since both work on the panel it adds.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using Evdania.Kostra.Common;

namespace Evdania.Kostra.KostraSOLNEREX.Map.Layers
{
    public abstract class DetailLayer : LayerBase
    {
        protected Size m_size;
        protected Color m_farbe;
        protected Billboard m_board = new Billboard();

        protected Point m_CurrCenter;

        public DetailLayer(string name, System.Windows.Controls.Viewport3D viewport, MapBounds bounds,double opacity, Size imagesize, double heigth,Color farbe)
            : base (name, viewport, bounds,heigth,opacity)
        {
            m_size = imagesize;
            m_farbe = farbe;
        }

        public override void Create()
        {
            m_board = new Billboard();
            m_board.Name = m_name;
            // Dividing by 5 gives the panel one fifth of the bounds. For bottom-left (0,0), Width
            // 100 and Height 50, the right edge lands at X 20, the top at Y 10 and the recorded
            // centre at (10, 5).
            double divisor = 5d;
            double width = m_MapBounds.BottomLeft.X + m_MapBounds.Width / divisor;
            double height = m_MapBounds.BottomLeft.Y + m_MapBounds.Height / divisor;
            m_board.LowerLeft = new Point3D(m_MapBounds.BottomLeft.X, m_MapBounds.BottomLeft.Y, m_heigth);
            m_board.LowerRight = new Point3D(width, m_MapBounds.BottomRight.Y, m_heigth);
            m_board.UpperLeft = new Point3D(m_MapBounds.TopLeft.X, height, m_heigth);
            m_board.UpperRight = new Point3D(width, height, m_heigth);
            m_board.Slices = 2;
            // werte bestimmen für anzeigebereich
            m_CurrCenter = new Point( (m_board.LowerLeft.X + m_board.UpperRight.X) / 2, (m_board.LowerLeft.Y + m_board.UpperRight.Y) / 2);
            m_viewport.Children.Add(m_board);
        }

        public virtual Point Center
        {
            get { return m_CurrCenter; }
            set
            {
                // The shift is the new centre minus the old one. Moving from (10, 5) to (30, 25)
                // adds 20 to every corner's X and Y and keeps the size and height, and the centre
                // is then recomputed from the moved corners.
                double cx = value.X - m_CurrCenter.X;
                double cy = value.Y - m_CurrCenter.Y;
                m_board.LowerLeft = new Point3D(m_board.LowerLeft.X + cx, m_board.LowerLeft.Y + cy, m_heigth);
                m_board.LowerRight = new Point3D(m_board.LowerRight.X + cx, m_board.LowerRight.Y + cy, m_heigth);
                m_board.UpperRight = new Point3D(m_board.UpperRight.X + cx, m_board.UpperRight.Y + cy, m_heigth);
                m_board.UpperLeft = new Point3D(m_board.UpperLeft.X + cx, m_board.UpperLeft.Y + cy, m_heigth);
                // werte bestimmen für anzeigebereich
                m_CurrCenter = new Point((m_board.LowerLeft.X + m_board.UpperRight.X) / 2, (m_board.LowerLeft.Y + m_board.UpperRight.Y) / 2);
            }
        }

        public override void Delete()
        {
            m_viewport.Children.Remove(m_board);
        }

        protected virtual void BuildMaterial() { }

        public override bool Visible
        {
            get { return m_board.Material != null; }
            set
            {
                if (value)
                {
                    // The material is built only once and later shows reuse m_material. If
                    // BuildMaterial leaves it null, the panel gets no material, so Visible still
                    // reads false.
                    if (m_material == null)
                    {
                        BuildMaterial();
                    }
                    m_board.Material = m_material;
                }
                else
                {
                    m_board.Material = null;
                }
            }
        }
    }
}
