/*
 * Covers the whole map bounds with a flat panel at a fixed height and paints a whole shapefile
 * onto it in one colour. The image is drawn only on the first show and kept in m_material, so
 * later hides and shows just detach and reattach that material.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Media.Media3D;
using Evdania.Kostra.Common;
using KostraSOLNEREX.Io.ShapeFile;

namespace Evdania.Kostra.KostraSOLNEREX.Map.Layers
{
    public class ShapeLayer : LayerBase
    {
        private Size m_size;
        private string m_strShapefile;
        Color m_farbe;
        Billboard m_board = new Billboard();

        /// <summary>
        /// Unlike DetailLayer, the arguments take height before opacity, the same order as
        /// LayerBase.
        /// </summary>
        public ShapeLayer(string name, System.Windows.Controls.Viewport3D viewport, MapBounds bounds, double heigth, double opacity, Size imagesize, string shapefile,Color farbe)
            : base(name, viewport, bounds, heigth, opacity)
        {
            m_size = imagesize;
            m_strShapefile = shapefile;
            m_farbe = farbe;
        }

        public override void Create()
        {
            // Each call makes and adds a new panel; Delete removes only the panel the field holds
            // at that moment.
            m_board = new Billboard();
            m_board.Name = m_name;
            m_board.LowerLeft = new Point3D(m_MapBounds.BottomLeft.X, m_MapBounds.BottomLeft.Y, m_heigth);
            m_board.LowerRight = new Point3D(m_MapBounds.BottomRight.X, m_MapBounds.BottomRight.Y, m_heigth);
            m_board.UpperLeft = new Point3D(m_MapBounds.TopLeft.X, m_MapBounds.TopLeft.Y, m_heigth);
            m_board.UpperRight = new Point3D(m_MapBounds.TopRight.X, m_MapBounds.TopRight.Y, m_heigth);
            m_board.Slices = 2;
            m_viewport.Children.Add(m_board);
        }
        public void Load()
        {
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
                {
                    if (m_material == null)
                    {
                        m_material = Loadshape();
                    }
                    m_board.Material = m_material;
                }
                else
                    m_board.Material = null;
            }
        }

        private Material Loadshape()
        {
            // The size is passed as a Point built from m_size, and the full map bounds are the
            // area drawn.
            WriteableBitmap image = new ImageShape().LoadShapeFileCatfood(m_strShapefile, new Point(m_size.Width, m_size.Height), m_MapBounds,m_farbe);

            return SurfaceMaterials.GetImageSurfaceMaterial(Opacity, image);
        }
    }
}
