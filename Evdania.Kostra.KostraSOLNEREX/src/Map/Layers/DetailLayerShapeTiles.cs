/*
 * Draws shapefile outlines onto a grid of tiles. The constructor reads every shape from the file
 * into one list. It then splits the bounds into HorParts by VertParts cells and renders the whole
 * list into a bitmap for each cell's sub-area in the layer color. Each board gets its material at
 * once, at full opacity, before it is added to the viewport, so the layer is visible as soon as it
 * is built. Visible always reports true and ignores assignments, and Create and Delete do nothing.
 */
#region Using-Direktiven

using System;
using System.Collections.Generic;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Media.Media3D;
using Evdania.Kostra.KostraSOLNEREX.Map.Layers;
using Evdania.Kostra.Common;
using KostraSOLNEREX.Data;
using KostraSOLNEREX.Io.ShapeFile;
using Catfood.Shapefile;
using System.Windows;
using System.Windows.Controls;


#endregion

namespace Evdania.Kostra.KostraSOLNEREX.Map.Layers
{
    /// <summary>
    /// Layerklasse, lädt eine Shape Datei und zeichnet die Linien ins 3D ein, der Layer besteht aus einzelnen Kacheln (Billboards)
    /// </summary>
    public class DetailLayerShapeTiles : LayerBase
    {
        #region Member

        private int m_iHorParts;
        private int m_iVertParts;
        /// <summary>
        /// The board, bounds and material arrays are all indexed [hor, vert].
        /// </summary>
        private Billboard[,] m_ArrBoards;
        private MapBounds[,] m_ArrBounds;
        private Material[,] m_ArrMaterials;
        private Dictionary<Billboard, MapBounds> m_Dict = new Dictionary<Billboard, MapBounds>();
        private System.Windows.Point m_imageSize;
        protected global::KostraSOLNEREX.Data.KostraRasterShape m_KostraRaster;
        protected System.Windows.Media.Color m_color;
        /// <summary>
        /// Filled once by ReadShape and shared by every tile; each tile's bitmap is drawn from this
        /// same list.
        /// </summary>
        private List<Shape> m_ListShapes = new List<Shape>();
        #endregion

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="name">Name des Layers</param>
        /// <param name="viewport">Viewport</param>
        /// <param name="KostraRaster">Kostra Raster</param>
        /// <param name="strShapefile">Shapefilename</param>
        /// <param name="bounds">Mapbounds</param>
        /// <param name="heigth">Höhe des Layers</param>
        /// <param name="opacity">Deckkraft</param>
        /// <param name="imagesize">Bildgrösse</param>
        /// <param name="farbe">Farbe des Layers</param>
        /// <param name="VertParts">Anzahl vertikaler Teile</param>
        /// <param name="HorParts">Anzahl der Teile</param>
        public DetailLayerShapeTiles(string name, Viewport3D viewport, global::KostraSOLNEREX.Data.KostraRasterShape KostraRaster, String strShapefile, MapBounds bounds,
         double heigth, double opacity, System.Windows.Point imagesize, System.Windows.Media.Color farbe, int VertParts, int HorParts)
                : base(name, viewport, bounds, heigth, opacity)
        {
            m_color = farbe;
            m_KostraRaster = KostraRaster;
            m_imageSize = imagesize;
            m_iHorParts = HorParts;
            m_iVertParts = VertParts;

            //array Arrays
            m_ArrBoards = new Billboard[m_iHorParts, m_iVertParts];
            m_ArrBounds = new MapBounds[m_iHorParts, m_iVertParts];
            m_ArrMaterials = new Material[m_iHorParts, m_iVertParts];

            // The tile sizes are taken from the bounds argument. For example, a height of 60 with
            // 3 vertical parts gives tiles 20 high.
            double dHorPartsSize = bounds.Width / m_iHorParts;
            double dVertPartsSize = bounds.Height / m_iVertParts;

            // This must run before the tile loop, because every tile bitmap draws from the list it
            // fills.
            ReadShape(strShapefile);

            for (int hor = 0; hor < m_iHorParts; hor++)
            {
                for (int vert = 0; vert < m_iVertParts; vert++)
                {
                    //Bounds neu anlegen pro Kachel
                    MapBounds newbounds = new MapBounds(new System.Windows.Media.Media3D.Point3D(bounds.BottomLeft.X + dHorPartsSize * hor,
                        bounds.BottomLeft.Y + dVertPartsSize * vert, m_heigth), dVertPartsSize, dHorPartsSize);

                    Billboard board = new Billboard();
                    board.LowerLeft = new System.Windows.Media.Media3D.Point3D(newbounds.BottomLeft.X, newbounds.BottomLeft.Y, m_heigth);
                    board.UpperLeft = new System.Windows.Media.Media3D.Point3D(newbounds.TopLeft.X, newbounds.TopLeft.Y, m_heigth);
                    board.LowerRight = new System.Windows.Media.Media3D.Point3D(newbounds.BottomRight.X, newbounds.BottomRight.Y, m_heigth);
                    board.UpperRight = new System.Windows.Media.Media3D.Point3D(newbounds.TopRight.X, newbounds.TopRight.Y, m_heigth);

                    ImageShape imageShape = new ImageShape();

                    // Each tile receives the complete shape list together with its own bounds, so
                    // one outline that crosses several tiles is drawn into each of them.
                    WriteableBitmap writableBitmap = imageShape.LoadShapeFileDetail(m_ListShapes, m_imageSize, newbounds, (m_color), false);

                    // Opacity is fixed at 1 here; the opacity argument is passed only to the base.
                    Material material = SurfaceMaterials.GetImageSurfaceMaterial(1,
                        writableBitmap);

                    // The material is attached right away, so the tiles appear as soon as they are
                    // added to the viewport.
                    board.Material = material;
                    viewport.Children.Add(board);

                    this.m_ArrBounds[hor, vert] = newbounds;
                    this.m_ArrBoards[hor, vert] = board;
                    this.m_ArrMaterials[hor, vert] = material;
                }
            }
        }

        /// <summary>
        /// Liest Shape in und speichert sie in eine Liste
        /// </summary>
        /// <param name="strShapefile">Shapefilename</param>
        private void ReadShape(string strShapefile)
        {
            // Any exception while opening or reading the file is logged. Shapes read before the
            // failure stay in the list, and an unreadable file leaves the list empty, so every
            // tile is drawn from no shapes.
            try
            {
                // The using block disposes the shapefile even when reading stops with an
                // exception.
                using (Shapefile shapefile = new Shapefile(strShapefile))
                {
                    foreach (Shape shape in shapefile)
                    {
                        m_ListShapes.Add(shape);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log.Error("Shapedatei " + strShapefile + " konnte nicht gelesen werden.", ex);
            }
        }

        /// <summary>
        /// Erstellt ein Layer und fügt ihn ins ViewPort ein
        /// </summary>
        public override void Create()
        {
        }

        /// <summary>
        /// Entfernt einen Layer
        /// </summary>
        public override void Delete()
        {
        }

        /// <summary>
        /// Property Visible
        /// </summary>
        public override bool Visible
        {
            get
            {
                // Always true, and the setter ignores its value, so this property cannot hide the
                // layer.
                return true;
            }
            set
            {
            }
        }
    }
}
