/*
 * Holds what every layer shares: the target viewport, the map bounds it covers, its height, a
 * cached material and its opacity. Subclasses add their content in Create, take it out in Delete
 * and decide what Visible means.
 */
using System.Windows.Controls;
using System.Windows.Media.Media3D;
using Evdania.Kostra.Common;

namespace Evdania.Kostra.KostraSOLNEREX.Map.Layers
{
    public abstract class LayerBase
    {
        protected Viewport3D m_viewport;
        protected MapBounds m_MapBounds;
        protected Material m_material;
        protected double m_heigth;
        protected string m_name;

        public LayerBase(string name, Viewport3D viewport, MapBounds bounds, double heigth, double opacity)
        {
            m_name = name;
            // Opacity is virtual and set here, so an override runs before the subclass constructor
            // has set its own fields.
            Opacity = opacity;
            m_viewport = viewport;
            m_MapBounds = bounds;
            m_heigth = heigth;
        }

        public abstract void Create();
        public abstract void Delete();

        /// <summary>
        /// Struktur ist unsichtbar
        /// </summary>
        public abstract bool Visible { get; set; }

        public string Name
        {
            get { return m_name; }
            private set { m_name = value; }
        }

        public double Heigth
        {
            get { return m_heigth; }
        }

        public virtual double Opacity { get; set; }
}
}
