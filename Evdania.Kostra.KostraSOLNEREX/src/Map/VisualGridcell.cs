/*
 * Draws one grid cell as a flat, translucent Billboard quad laid just above a given height, and
 * keeps the cell's source shape for lookup. SurfaceMaterials supplies the shared factories for
 * diffuse materials made from colours, image paths, bitmaps and embedded resources; the pin and
 * the cell both use its plain colour material.
 */
using System;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Media.Media3D;
using HelixToolkit.Wpf;
using KostraSOLNEREX.Data;

namespace Evdania.Kostra.KostraSOLNEREX.Map
{
    /// <summary>
    /// Repräsentiert ein einzlenes Rasterfeld als Box.
    /// </summary>
    public class VisualRasterFeld : Billboard
    {
        #region Properties

        public RasterFeldShape RasterFeld { get { return m_RasterFeld; } }
        #endregion

        #region Public Methods

        public VisualRasterFeld(RasterFeldShape rfs, double heigth )
        {
            m_RasterFeld = rfs;
            m_heigth = heigth;

            int digits = 0;
            
            // Corners are rounded to whole units (digits 0), so 1234.6 becomes 1235, and Z is 0.1
            // above the height passed in. Koordinate1 to Koordinate4 become UpperLeft, UpperRight,
            // LowerRight and LowerLeft in that order.
            UpperLeft = new Point3D(Math.Round(rfs.Koordinate1.X, digits), Math.Round(rfs.Koordinate1.Y, digits), m_heigth + .1);
            UpperRight = new Point3D(Math.Round(rfs.Koordinate2.X, digits), Math.Round(rfs.Koordinate2.Y, digits), m_heigth + .1);
            LowerRight = new Point3D(Math.Round(rfs.Koordinate3.X, digits), Math.Round(rfs.Koordinate3.Y, digits), m_heigth + .1);
            LowerLeft = new Point3D(Math.Round(rfs.Koordinate4.X, digits), Math.Round(rfs.Koordinate4.Y, digits), m_heigth + .1);

            // Black at 0.4 opacity leaves the cell partly see-through.
            Material = SurfaceMaterials.GetSimpleSurfaceMaterial(System.Windows.Media.Colors.Black, .4);
            Slices = 2;
        }
        #endregion

        #region Private Fields

        /// <summary>
        /// Repräsentiert die Gitterzelle, der die Daten entstammen.
        /// </summary>
        private RasterFeldShape m_RasterFeld;

        /// <summary>
        /// Gibt die Height der Box an.
        /// </summary>
        double m_heigth = 0;
        #endregion
    }

    internal class SurfaceMaterials
    {
        public static Material GetImageSurfaceMaterial(double dOpacity, string strImage, UriKind uk)
        {
            var ib = new ImageBrush();
            // The path is resolved as a relative or absolute URI according to the given UriKind.
            ib.ImageSource = new BitmapImage(new Uri(strImage, uk));
            ib.Stretch = Stretch.Fill;
            ib.Opacity = dOpacity;
            ib.ViewportUnits = BrushMappingMode.Absolute;
            return new DiffuseMaterial { Brush = ib };
        }

        public static Material GetImageSurfaceMaterial(double dOpacity, WriteableBitmap wb)
        {
            var ib = new ImageBrush {ImageSource = wb};
            ib.Stretch = Stretch.Fill;
            ib.Opacity = dOpacity;
            ib.ViewportUnits = BrushMappingMode.Absolute;
            return new DiffuseMaterial { Brush = ib };
        }

        public static Material GetResImageSurfaceMaterial(double dOpacity, string strImage)
        {
            // The name must match a manifest resource of this assembly; GetManifestResourceStream
            // returns null for an unknown name, and BitmapFrame.Create rejects a null stream.
            var myBitmapSource = BitmapFrame.Create(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(strImage));
            Image img = new Image();
            img.Source = myBitmapSource;
            ImageBrush ib = new ImageBrush(img.Source) { Stretch = Stretch.Fill, Opacity = dOpacity, ViewportUnits = BrushMappingMode.Absolute };

            return new DiffuseMaterial { Brush = ib };
        }

        public static System.Windows.Media.Media3D.DiffuseMaterial GetSimpleSurfaceMaterial(System.Windows.Media.Color color, double dOpacity)
        {
            // Opacity is set on the brush rather than on the material, so Colors.Black with 0.4
            // gives a 40% opaque black surface.
            return new System.Windows.Media.Media3D.DiffuseMaterial(new SolidColorBrush(color) { Opacity = dOpacity });
        }
    }
    
}
