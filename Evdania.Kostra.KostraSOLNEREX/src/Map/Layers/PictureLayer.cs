/*
 * Shows one image, named by a relative URI, on a flat panel covering the full map bounds at a
 * fixed height. The material is loaded once in Create and attached at once, so the layer starts
 * visible. Visible then only detaches or reattaches that material.
 */
using System.Windows;
using System.Windows.Media.Media3D;
using Evdania.Kostra.Common;

namespace Evdania.Kostra.KostraSOLNEREX.Map.Layers
{
    class PictureLayer : LayerBase
    {
        public Billboard m_board = new Billboard();

        string m_image;
        public PictureLayer(string name, System.Windows.Controls.Viewport3D viewport, MapBounds bounds, double opacity, double heigth, string image)
            : base(name, viewport, bounds, heigth, opacity)
        {
            m_image = image;
        }

        public override void Create()
        {
            m_board = new Billboard();
            m_board.Name = m_name;
            m_board.LowerLeft = new Point3D(m_MapBounds.BottomLeft.X, m_MapBounds.BottomLeft.Y, m_heigth);
            m_board.LowerRight = new Point3D(m_MapBounds.BottomRight.X, m_MapBounds.BottomRight.Y, m_heigth);
            m_board.UpperLeft = new Point3D(m_MapBounds.TopLeft.X, m_MapBounds.TopLeft.Y, m_heigth);
            m_board.UpperRight = new Point3D(m_MapBounds.TopRight.X, m_MapBounds.TopRight.Y, m_heigth);
            m_board.Slices = 2;

            // A load error is logged and m_material stays null, so the panel has no material
            // and Visible reads false even after being set true.
            try
            {
                // In the designer no image is loaded; the design-mode flag is read from a fresh
                // DependencyObject.
                if (!System.ComponentModel.DesignerProperties.GetIsInDesignMode(new DependencyObject()))
                {
                    m_material = SurfaceMaterials.GetImageSurfaceMaterial(Opacity, m_image, System.UriKind.Relative);
                }
            }
            catch (System.Exception ex)
            {
                Logger.Log.Error("Bild " + m_image + " konnte nicht geladen werden.", ex);
            }

            m_board.Material = m_material;
            m_viewport.Children.Add(m_board);
        }

        public override void Delete()
        {
            m_viewport.Children.Remove(m_board);
        }

        public override bool Visible
        {
            get { return m_board.Material != null; }
            set
            {
                if (value)
                    m_board.Material = m_material;
                else
                    m_board.Material = null;
            }
        }
    }
}
