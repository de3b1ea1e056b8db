/*
 * Fills the layer contract with no scene content: Create and Delete do nothing, and Visible only
 * stores whatever is assigned.
 */
using Evdania.Kostra.Common;

namespace Evdania.Kostra.KostraSOLNEREX.Map.Layers
{
    public class DummyLayer : LayerBase
    {
        public DummyLayer(string name, System.Windows.Controls.Viewport3D viewport, MapBounds bounds, double opacity, double heigth)
            : base(name, viewport, bounds, heigth, opacity)
        {
        }

        public override void Create()
        {
        }

        public override void Delete()
        {
        }

        public override bool Visible { get; set; }
    }
}
