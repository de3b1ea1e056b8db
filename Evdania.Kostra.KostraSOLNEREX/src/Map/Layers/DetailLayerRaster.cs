/*
 * Draws a raster as one image on the layer's single board and refreshes that image when the board
 * moves. The bitmap always covers the board's current four corners, so it must be rebuilt after
 * base.Center has repositioned the board. The bitmap is drawn at m_imageSize in the layer color,
 * and the layer opacity is applied when the bitmap is wrapped as a material.
 */
#region Using-Direktiven

using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Evdania.Kostra.Common;
using KostraSOLNEREX.Data;
using KostraSOLNEREX.Io.ShapeFile;

#endregion

namespace Evdania.Kostra.KostraSOLNEREX.Map.Layers
{
    /// <summary>
    /// Erstellt eine Detail Layer einer Rasterdatei
    /// </summary>
    public class DetailLayerRaster : DetailLayer
    {
        /// <summary>
        /// Image width is held in X and height in Y.
        /// </summary>
        private System.Windows.Point m_imageSize;
        private global::KostraSOLNEREX.Data.KostraRasterShape m_kostraRaster;

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="name">Name des Layers</param>
        /// <param name="viewport">Viewport</param>
        /// <param name="bounds">MapBound</param>
        /// <param name="opacity">Deckkraft</param>
        /// <param name="imagesize">Grösse des Bildes</param>
        /// <param name="heigth">Höhe des D3 Bildes</param>
        public DetailLayerRaster(string name, Viewport3D viewport, MapBounds bounds, double opacity, Size imagesize,
            double heigth, KostraRasterShape kostraRaster, System.Windows.Media.Color farbe)
            : base(name, viewport, bounds, opacity, imagesize, heigth, farbe)
        {
            m_imageSize = new Point(imagesize.Width, imagesize.Height);
            m_kostraRaster = kostraRaster;
        }

        /// <summary>
        /// Property Center wird überschrieben
        /// </summary>
        public override System.Windows.Point Center
        {
            // Only the setter is overridden. Moving the center rebuilds the bitmap while the layer
            // is visible; while hidden it drops the cached material, so the next show rebuilds it.
            set
            {
                // The base setter runs first so the board corners already hold the new position
                // when LoadShape reads them.
                base.Center = value;
                if (Visible)
                {
                    m_material = this.LoadShape();
                    m_board.Material = m_material;
                }
                else
                    m_material = null;
            }
        }

        /// <summary>
        /// Erstellt Datenmaterial für den Detail Layer 
        /// </summary>
        protected override void BuildMaterial()
        {
            //Bitmap neu laden.
            m_material = LoadShape();
            // Assigns the freshly loaded material to the board so the rebuilt image is shown.
            m_board.Material = m_material;
        }

        /// <summary>
        /// Liest ein Shape ein
        /// </summary>
        protected System.Windows.Media.Media3D.Material LoadShape()
        {
            // The bounds come from the board's current corners, not from stored map bounds, so the
            // image follows wherever the board was last placed.
            MapBounds bounds = new MapBounds(m_board.UpperRight, m_board.LowerLeft, m_board.UpperLeft, m_board.LowerRight);

            WriteableBitmap writableBitmap =
                new ImageShape().LoadShapeFileDetail(m_kostraRaster, m_imageSize, bounds, m_farbe, false);

            // The layer opacity is applied here, to the material, not to the bitmap.
            return SurfaceMaterials.GetImageSurfaceMaterial(Opacity, writableBitmap);
        }
    }
}
