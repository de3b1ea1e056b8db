/*
 * Base for layers built from several 3D models kept under integer keys in m_ListModel. Delete
 * removes each model from the viewport; Create does nothing, and nothing here adds models.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media.Media3D;
using Evdania.Kostra.Common;
using Evdania.Kostra.KostraSOLNEREX.ViewModels;

namespace Evdania.Kostra.KostraSOLNEREX.Map.Layers
{
    public abstract class ObjectLayer : LayerBase
    {
        protected Dictionary<int, ModelVisual3D> m_ListModel;

        protected MapViewModel m_mapviewmodel;

        public ObjectLayer(string name, Viewport3D viewport, MapBounds bounds, double heigth, double opacity, MapViewModel mapviewmodel)
            : base(name, viewport, bounds, heigth, opacity)
        {
            m_ListModel = new Dictionary<int, ModelVisual3D>();
            m_mapviewmodel = mapviewmodel;
        }

        public override void Delete()
        {
            // Every value must be a ModelVisualBase or the loop's cast throws. The dictionary
            // itself is not cleared.
            foreach (ModelVisualBase mvb in m_ListModel.Values)
            {
                m_viewport.Children.Remove(mvb);
            }
        }

        public override void Create()
        {
        }
    }
}
