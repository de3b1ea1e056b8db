/*
 * Shows a raster as a grid of tiles. The constructor splits the map bounds into HorParts by
 * VertParts cells. For each cell it places a flat board at height m_heigth and renders a raster
 * image of just that cell. All bitmaps and materials are built up front; the boards are added to
 * the viewport with no material, so the layer starts hidden. Visible shows or hides the whole grid
 * at once by handing each board its prebuilt material or clearing it.
 */
#region Using-Direktiven

using System.Collections.Generic;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using Evdania.Kostra.KostraSOLNEREX.Map.Layers;
using Evdania.Kostra.Common;
using KostraSOLNEREX.Data;
using KostraSOLNEREX.Io.ShapeFile;
using System.Windows;
using System.Windows.Controls;


#endregion

namespace Evdania.Kostra.KostraSOLNEREX.Map.Layers
{
    /// <summary>
    /// Erstellt ein Detail Layer für eine Rasterdatei nach Parts (Kacheln) pro Vertikal und Horizontal
    /// </summary>
    public class DetailLayerRasterTiles : LayerBase
    {
        #region Member

        private int m_iHorParts;
        private int m_iVertParts;
        /// <summary>
        /// The board, bounds and material arrays are all indexed [hor, vert], and one index pair
        /// refers to the same tile in each of them.
        /// </summary>
        private Billboard[,] m_ArrBoards;
        private MapBounds[,] m_ArrBounds;
        private Material[,] m_ArrMaterials;
        private Dictionary<Billboard, MapBounds> m_Dict = new Dictionary<Billboard, MapBounds>();
        private System.Windows.Point m_imageSize;
        protected global::KostraSOLNEREX.Data.KostraRasterShape m_KostraRaster;
        protected System.Windows.Media.Color m_color;

        #endregion

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="imagesize">Bild Grösse</param>
        /// <param name="farbe">Farbe des Layers</param>
        /// <param name="VertParts">Vertikale Unterteilung</param>
        /// <param name="HorParts">Horizontale Unterteilung</param>
        public DetailLayerRasterTiles(string name, Viewport3D viewport, global::KostraSOLNEREX.Data.KostraRasterShape KostraRaster, MapBounds bounds,
         double heigth, double opacity, System.Windows.Point imagesize, System.Windows.Media.Color farbe, int VertParts, int HorParts)
                : base(name, viewport, bounds, heigth, opacity)
        {
            m_KostraRaster = KostraRaster;
            m_imageSize = imagesize;
            m_iHorParts = HorParts;
            m_iVertParts = VertParts;
            m_color = farbe;

            //array Arrays
            m_ArrBoards = new Billboard[m_iHorParts, m_iVertParts];
            m_ArrBounds = new MapBounds[m_iHorParts, m_iVertParts];
            m_ArrMaterials = new Material[m_iHorParts, m_iVertParts];

            //Anzahl der Kachel erstellen
            this.BuildTiles();

            // BuildTiles leaves each board's material unset, so the tiles enter the viewport
            // invisible until Visible is set to true.
            foreach (Billboard board in m_ArrBoards)
            {
                viewport.Children.Add(board);
            }
        }

        /// <summary>
        /// Kacheln erstellen, auf denen die Bilder dargestellt werden
        /// </summary>
        private void BuildTiles()
        {
            // Each tile covers an equal share of the map. For example, a width of 100 with 4
            // horizontal parts gives 25, so the tile at hor=2 starts at BottomLeft.X + 50.
            double dHorPartsSize = m_MapBounds.Width / m_iHorParts;
            double dVertPartsSize = m_MapBounds.Height / m_iVertParts;

            for (int hor = 0; hor < m_iHorParts; hor++)
            {
                for (int vert = 0; vert < m_iVertParts; vert++)
                {
                    //Bounds neu anlegen pro Kachel
                    MapBounds bounds = new MapBounds(new System.Windows.Media.Media3D.Point3D(m_MapBounds.BottomLeft.X + dHorPartsSize * hor,
                        m_MapBounds.BottomLeft.Y + dVertPartsSize * vert, m_heigth), dVertPartsSize, dHorPartsSize);

                    Billboard board = new Billboard();
                    board.LowerLeft = new System.Windows.Media.Media3D.Point3D(bounds.BottomLeft.X, bounds.BottomLeft.Y, m_heigth);
                    board.UpperLeft = new System.Windows.Media.Media3D.Point3D(bounds.TopLeft.X, bounds.TopLeft.Y, m_heigth);
                    board.LowerRight = new System.Windows.Media.Media3D.Point3D(bounds.BottomRight.X, bounds.BottomRight.Y, m_heigth);
                    board.UpperRight = new System.Windows.Media.Media3D.Point3D(bounds.TopRight.X, bounds.TopRight.Y, m_heigth);

                    ImageShape imageShape = new ImageShape();

                    // Every tile gets a full m_imageSize bitmap for its own small area, so the
                    // total detail grows with the number of tiles.
                    var writableBitmap = ImageFactory.GetRasterImageDetail(m_imageSize, m_KostraRaster, bounds, m_color);
                    this.m_ArrBounds[hor, vert] = bounds;
                    this.m_ArrBoards[hor, vert] = board;
                    Material material = SurfaceMaterials.GetImageSurfaceMaterial(this.Opacity,
                    writableBitmap);

                    // The material is only stored here; it reaches the board when Visible is set
                    // to true.
                    this.m_ArrMaterials[hor, vert] = material;
                }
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
                // Tile [0,0] stands for the whole grid because the setter always changes every
                // tile together.
                return null != m_ArrBoards[0, 0].Material;
            }
            set
            {
                // Returns early when the grid is already in the requested state, so it does not
                // reassign every tile.
                if (value && (null != m_ArrBoards[0, 0].Material))
                    return;
                if (!value && (null == m_ArrBoards[0, 0].Material))
                    return;

                for (int hor = 0; hor < m_iHorParts; hor++)
                {
                    for (int vert = 0; vert < m_iVertParts; vert++)
                    {
                        // Showing restores the material built in the constructor; no image is
                        // rendered again.
                        if (value)
                            m_ArrBoards[hor, vert].Material = m_ArrMaterials[hor, vert];
                        else
                            m_ArrBoards[hor, vert].Material = null;
                    }
                }
            }
        }
    }
}
