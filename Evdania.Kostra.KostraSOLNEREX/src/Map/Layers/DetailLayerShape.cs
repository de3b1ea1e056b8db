/*
 * Draws shapefile outlines onto a movable detail panel, rendering only the part of the map the
 * panel currently covers. The shapes are read from disk once and kept in memory. On each show, and
 * on each move while shown, a new bitmap is drawn for the panel's current corners in the layer's
 * colour and wrapped as a surface material with the layer's opacity.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Media.Media3D;
using Evdania.Kostra.Common;
using Catfood.Shapefile;
using KostraSOLNEREX.Io.ShapeFile;

namespace Evdania.Kostra.KostraSOLNEREX.Map.Layers
{
    public class DetailLayerShape : DetailLayer
    {
        string m_strShapefile;
        protected Catfood.Shapefile.Shapefile m_shapefile;

        Point m_imageSize;
        List<Shape> m_ListShapes;

        public DetailLayerShape(string name, System.Windows.Controls.Viewport3D viewport, MapBounds bounds, double opacity, Size imagesize, double heigth, string shape, Color farbe)
            : base(name, viewport, bounds, opacity, imagesize, heigth, farbe)
        {
            m_strShapefile = shape;
            m_imageSize = new Point (imagesize.Width,imagesize.Height);
        }

        public override void Create()
        {
            base.Create();
        }
        public override Point Center
        {
            set
            {
                // Re-rendering happens only while the panel is shown; while hidden the cached
                // material is dropped, so the next show renders the moved area.
                base.Center = value;
                if (Visible)
                {
                    m_material = LoadShape();
                    m_board.Material = m_material;
                }
                else
                    m_material = null;
            }
        }
        protected override void BuildMaterial()
        {
            m_material = LoadShape();
            m_board.Material = m_material;
        }

        protected Material LoadShape()
        {
            var bounds = new MapBounds(m_board.UpperRight, m_board.LowerLeft, m_board.UpperLeft, m_board.LowerRight);

            // Shapes are read only on the first call; later calls redraw from the cached list.
            if (m_ListShapes == null)
                ReadShape();

            WriteableBitmap shapeImage = new ImageShape().LoadShapeFileDetail(m_ListShapes, m_imageSize, bounds, m_farbe, false);

            return SurfaceMaterials.GetImageSurfaceMaterial(Opacity, shapeImage);
        }

        private void ReadShape()
        {
            // The list is created before the read, so a failed read leaves it empty rather than
            // null, and the file is not read again.
            m_ListShapes = new List<Shape>();
            try
            {
                using (var shpfile = new Catfood.Shapefile.Shapefile(m_strShapefile))
                {
                    shpfile.RawMetadataOnly = true;
                    foreach (var shape in shpfile)
                    {
                        m_ListShapes.Add(shape);
                    }
                }
            }
            catch (System.Exception ex)
            {
                Evdania.Kostra.Common.Logger.Log.Fatal("Fehler beim Lesen des Shapefiles " + m_strShapefile, ex);
            }
        }
    }
}
