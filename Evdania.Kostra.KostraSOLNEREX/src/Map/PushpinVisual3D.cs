/*
 * Draws a pin as a HelixToolkit arrow whose tip touches the ground plane at a chosen map point and
 * whose tail rises diagonally to a fixed pin height. SetPosition moves both ends and reapplies the
 * stored size, and SetSize scales the whole arrow by a percentage.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using HelixToolkit.Wpf;

namespace Evdania.Kostra.KostraSOLNEREX.Map
{
    /// <summary>
    /// Repräsentiert den PushpinVisual3D. 
    /// </summary>
    public class PushpinVisual3D : ArrowVisual3D
    {
        /// <summary>
        /// Definiert die Höhe des Pins
        /// </summary>
        double m_dPinHeigth;

        /// <summary>
        /// Gibt die Position des 3D-Pins wieder
        /// </summary>
        System.Windows.Point m_Position;

        public System.Windows.Point Position { get { return m_Position; } }

        /// <summary>
        /// Definiert die Größe des 3D-Pins
        /// </summary>
        int m_iProzent = 100;

        /// <summary>
        /// Erstelle einen PushpinVisual3D an den Koordinaten mit dem angegebenen Durchmesser.
        /// </summary>
        public PushpinVisual3D(Color col, double diameter, System.Windows.Point position, double pinheigth)
        {
            Diameter = diameter;
            m_dPinHeigth = pinheigth;

            // m_iProzent starts at 100, so the pin shows at full size until SetSize changes it.
            SetPosition(position);

            Material = SurfaceMaterials.GetSimpleSurfaceMaterial(col, 0.5);
            BackMaterial = SurfaceMaterials.GetSimpleSurfaceMaterial(Colors.CornflowerBlue, 0.8);
        }

        /// <summary>
        /// Ändert die Position des PushPIns im 3D-Raum.
        /// </summary>
        public void SetPosition(System.Windows.Point position)
        {
            m_Position = position;
            // Position is already updated, so the scale centre follows the new point.
            SetSize(m_iProzent);
            Point2 = new Point3D(position.X, position.Y, 0);
            Point1 = new Point3D(position.X - 5000, position.Y + 6000, m_dPinHeigth);
        }

        /// <summary>
        /// Ändert die Größe des PushPins.
        /// </summary>
        public void SetSize(int Prozent)
        {
            m_iProzent = Prozent;
            // A percentage of 50 gives 0.5. Because the centre lies at pin height, this halves the
            // tail offset and lifts the tip from Z 0 to half the pin height.
            double dResiz = (double)Prozent / 100;
            Transform = new ScaleTransform3D(new Vector3D(dResiz, dResiz, dResiz), new Point3D(Position.X, Position.Y, m_dPinHeigth));
        }
    }
}
