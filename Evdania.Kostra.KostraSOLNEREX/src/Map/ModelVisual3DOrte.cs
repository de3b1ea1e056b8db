/*
 * Builds the 3D marker for one place: a flat square on the layer plane, centred on the place's
 * projected coordinates and sized by its Stufe, plus an optional name label drawn as a wider
 * rectangle beside it. The constructor sets a Model3DGroup as Content, puts the marker model in it
 * and runs Create once. When names are wanted, ShowName adds the label model to the same group.
 * NameVisible adds or removes that label model, and the label shows text only after
 * GenerateNameTexture gives it a material. Static helpers turn a visual or a bitmap into surface
 * materials.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Media.Media3D;
using HelixToolkit.Wpf;
using Evdania.Kostra.KostraSOLNEREX.Map.Layers;
using KostraSOLNEREX.Data;
using Point = System.Windows.Point;
using Vector = System.Windows.Vector;

namespace Evdania.Kostra.KostraSOLNEREX.Map
{
    /// <summary>
    /// Definiert die Ortsrepräsentation in einer 3D-Dastellung
    /// </summary>
    public class ModelVisual3DOrte : ModelVisual3D
    {
        /// <summary>
        /// Der repräsentierende Regenschreiber.
        /// </summary>
        public Ort Ort { get; set; }

        /// <summary>
        /// Definiert das Grid für die Orts-Repräsentation.
        /// </summary>
        MeshGeometry3D meshgeo;

        /// <summary>
        /// Definiert das Grid für den Orts-Namen.
        /// </summary>
        MeshGeometry3D meshgeoText;

        /// <summary>
        /// Gibt die Geometre wieder, welche den Regenschreiber repräsentiert.
        /// Der veränderbare Meshgeometrie-Typ
        /// </summary>
        protected MeshGeometry3D Meshgeometrie
        {
            get { return meshgeo; }
        }

        /// <summary>
        /// Gibt die Geometre wieder, welche den Regenschreiber-Namen repräsentiert.
        /// Der veränderbare Meshgeometrie-Typ
        /// </summary>
        protected MeshGeometry3D MeshgeometrieText
        {
            get { return meshgeoText; }
        }

        /// <summary>
        /// Gibt das 3D-Model wieder, der den Regenschreiber repräsentiert. 
        /// </summary>
        protected GeometryModel3D GeometryModel
        {
            get { return geomodel; }
        }

        /// <summary>
        /// Gibt das 3D-Model wieder, der den Regenschreiber-Namen repräsentiert. 
        /// </summary>
        protected GeometryModel3D GeometryModelText
        {
            get { return geomodelText; }
        }

        /// <summary>
        /// Geometrisches Model, in umschließendem 3D-Container.
        /// </summary>
        GeometryModel3D geomodel;

        /// <summary>
        /// Geometrisches Model, in umschließendem 3D-Container, für den Namen.
        /// </summary>
        GeometryModel3D geomodelText;

        /// <summary>
        /// Model-3D-Group, die Containervariable.
        /// </summary>
        Model3DGroup model3dgroup;

        /// <summary>
        /// Materialeigenschaft der Repräsentation.
        /// </summary>
        Material m_material;

        /// <summary>
        /// Repräsentiert die verwendete Höhe des Layers.
        /// </summary>
        private double m_LayerHeigth = 10;

        /// <summary>
        /// Repräsentiert den verwendeten Layer.
        /// </summary>
        OrteLayer m_Ortslayer;

        /// <summary>
        /// Initialisiert die Instanz der <see cref="ModelVisual3DOrte"/>-Klasse.
        /// </summary>
        /// <param name="Layer">Gibt den aktiven Layer dieser Repräsentation an.</param>
        /// <param name="ort">Der horuskommende Regenschreiber.</param>
        public ModelVisual3DOrte(OrteLayer Layer, Ort ort, Material material, bool ShowNames)
        {
            // The group is the only Content, so the marker and the optional label model sit side
            // by side in it, and the label can be shown or hidden just by adding or removing it
            // here.
            model3dgroup = new Model3DGroup();
            Content = model3dgroup;

            geomodel = new GeometryModel3D();
            model3dgroup.Children.Add(geomodel);
            meshgeo = new MeshGeometry3D();
            geomodel.Geometry = meshgeo;

            Ort = ort;
            m_material = material;
            m_Ortslayer = Layer;

            // Create reads Ort and m_material, so both must be assigned before this call.
            Create();

            if (ShowNames)
            {
                // With ShowNames false no label model exists yet, and geomodelText stays null
                // until NameVisible is set to true.
                ShowName();
            }
        }

        /// <summary>
        /// Zeigt den Namen des Regenschreibers an.
        /// </summary>
        private void ShowName()
        {
            // Guards against adding a second label model while the current one is already in the
            // group. After HideName the old model is no longer a child, so this builds a fresh
            // model and mesh that have no material until GenerateNameTexture runs again.
            if (model3dgroup.Children.Contains(geomodelText))
            {
                return;
            }

            geomodelText = new GeometryModel3D();
            model3dgroup.Children.Add(geomodelText);
            meshgeoText = new MeshGeometry3D();
            geomodelText.Geometry = meshgeoText;
            // CreateName only gives the label its shape; GenerateNameTexture sets its BackMaterial
            // later and needs this model to exist.
            CreateName();
        }


        #region PUBLIC METHODEN

        /// <summary>
        /// Versteckt den Namen des Regenschreibers.
        /// </summary>
        private void HideName()
        {
            // There is nothing to remove when no label was ever created.
            if (geomodelText == null)
            {
                return;
            }

            if (model3dgroup.Children.Contains(geomodelText))
            {
                model3dgroup.Children.Remove(geomodelText);
            }
        }

        public bool NameVisible
        {
            // True only while the current label model is a child of the group.
            get { return model3dgroup.Children.Contains(geomodelText); }
            set
            {
                if (value)
                {
                    ShowName();
                }
                else
                {
                    HideName();
                }
            }
        }

        #endregion

        #region PRIVATE METHODEN

        /// <summary>
        /// Erstellt/berechnet die Repräsentation des Regenschreibers im 3D-Raum.
        /// </summary>
        private void Create()
        {
            // Desinition der Ausmaße bezogen auf den stufenfaktor
            double scale = Math.Max(250, (Ort.Stufe * 150));

            // Marker centre: X comes from LCCHochwert, Y from LCCRechtswert, and Z is the fixed
            // layer height of 10.
            Point3D PmitteFuss = new Point3D(Ort.LCCHochwert, Ort.LCCRechtswert, m_LayerHeigth);

            // Corners of a square of side 2*scale around the centre, with scale at least 250.
            // Stufe 1 gives Max(250, 150) = 250 and a 500-unit square; Stufe 3 gives 450 and a
            // 900-unit square.
            Point3D P1F = new Point3D(PmitteFuss.X - scale, PmitteFuss.Y - scale, PmitteFuss.Z);
            Point3D P2F = new Point3D(PmitteFuss.X - scale, PmitteFuss.Y + scale, PmitteFuss.Z);
            Point3D P3F = new Point3D(PmitteFuss.X + scale, PmitteFuss.Y + scale, PmitteFuss.Z);
            Point3D P4F = new Point3D(PmitteFuss.X + scale, PmitteFuss.Y - scale, PmitteFuss.Z);

            #region MESH-GEOMETRY

            //Füße

            Meshgeometrie.Positions = new Point3DCollection();
            Meshgeometrie.Positions.Add(P1F);
            Meshgeometrie.Positions.Add(P2F);
            Meshgeometrie.Positions.Add(P3F);
            Meshgeometrie.Positions.Add(P4F);
            // The triangles P1-P3-P4 and P1-P2-P3 cover the square, and with this winding the
            // front-face normal points toward negative Z.
            Meshgeometrie.TriangleIndices.Add(0);
            Meshgeometrie.TriangleIndices.Add(2);
            Meshgeometrie.TriangleIndices.Add(3);
            Meshgeometrie.TriangleIndices.Add(0);
            Meshgeometrie.TriangleIndices.Add(1);
            Meshgeometrie.TriangleIndices.Add(2);
            // Texture coordinates are projected along the Z axis onto the flat square.
            Meshgeometrie.TextureCoordinates = MeshUtils.GeneratePlanarTextureCoordinates(Meshgeometrie, new Vector3D(0, 0, 1));
            // Freezing makes the mesh read-only, so the marker geometry cannot change after
            // Create; a different size or place needs a new instance.
            Meshgeometrie.Freeze();

            #endregion
            // Only BackMaterial is set, because the front face points down and the marker is seen
            // through its back face from the positive Z side.
            GeometryModel.BackMaterial = m_material;
        }

        private void CreateName()
        {
            // Desinition der Ausmaße bezogen auf den stufenfaktor
            double scale = Math.Max(250, (Ort.Stufe * 150));
            // The label stretches right by scaleX, which is at least 4*scale and longer for long
            // names. With scale 250, an 8-letter name gives 8/1.6 = 5 and a scaleX of 1250, while
            // a 5-letter name gives 3.125, falls back to 4 and yields 1000.
            double scaleX = (scale * Math.Max(4, Ort.Name.Length / 1.6));

            // The label centre sits 2*scale right of and scale above the place, so its left edge
            // meets the marker's right edge and it spans from LCCRechtswert to LCCRechtswert +
            // 2*scale. Z is 0.2 above the marker, so the two planes do not share a depth.
            Point3D PmitteFuss = new Point3D(Ort.LCCHochwert + 2 * scale, Ort.LCCRechtswert + scale, m_LayerHeigth + .2);

            Point3D P1F = new Point3D(PmitteFuss.X - scale, PmitteFuss.Y - scale, PmitteFuss.Z);
            Point3D P2F = new Point3D(PmitteFuss.X - scale, PmitteFuss.Y + scale, PmitteFuss.Z);
            Point3D P3F = new Point3D(PmitteFuss.X + scaleX, PmitteFuss.Y + scale, PmitteFuss.Z);
            Point3D P4F = new Point3D(PmitteFuss.X + scaleX, PmitteFuss.Y - scale, PmitteFuss.Z);

            #region MESH-GEOMETRY
            //Füße
            MeshgeometrieText.Positions = new Point3DCollection();
            MeshgeometrieText.Positions.Add(P1F);
            MeshgeometrieText.Positions.Add(P2F);
            MeshgeometrieText.Positions.Add(P3F);
            MeshgeometrieText.Positions.Add(P4F);
            // Uses the same triangle order as the marker, so the label also faces negative Z and
            // shows its BackMaterial from the positive Z side.
            MeshgeometrieText.TriangleIndices.Add(0);
            MeshgeometrieText.TriangleIndices.Add(2);
            MeshgeometrieText.TriangleIndices.Add(3);
            MeshgeometrieText.TriangleIndices.Add(0);
            MeshgeometrieText.TriangleIndices.Add(1);
            MeshgeometrieText.TriangleIndices.Add(2);
            MeshgeometrieText.TextureCoordinates = MeshUtils.GeneratePlanarTextureCoordinates(MeshgeometrieText, new Vector3D(0, 0, 1));
            // Frozen like the marker mesh; hiding and showing the name again builds a new mesh
            // instead of editing this one.
            MeshgeometrieText.Freeze();

            #endregion
        }

        /// <summary>
        /// Erstellt ein gerendertes Bitmap und setzt dies als Hintergrund.
        /// </summary>
        public void GenerateNameTexture()
        {
            //-- Als Bitmap
            GeometryModelText.BackMaterial = GetTextMaterial();
        }

        /// <summary>
        /// Material der Textdarstellung
        /// </summary>
        private Material GetTextMaterial()
        {

            // The text is drawn live through a VisualBrush of this black Arial TextBlock, and the
            // brush's default Fill stretch spreads it over the whole label rectangle.
            var tb = new TextBlock(new Run(Ort.Name))
            {
                Foreground = Brushes.Black,
                FontFamily = new FontFamily("Arial")
            };
            // Afterwards the TextBlock is the child of a Border that has been measured and
            // arranged within 500 by 100.
            CreateBitmapSource(tb);

            // Brush opacity 0.8 lets what lies below show slightly through the label.
            DiffuseMaterial mat = new DiffuseMaterial { Brush = new VisualBrush(tb) };

            ((mat.Brush) as VisualBrush).Opacity = 0.8;
            return mat;
        }
 
        /// <summary>
        /// <see cref="www.codeplex.com/helixtoolkit"/>
        /// Create a BitmapSource from a (WPF) visual.
        /// </summary>
        /// <param name="visual">The source visual.</param>
        /// <returns>A bitmap source (bitmap).</returns>
        private static BitmapSource CreateBitmapSource(FrameworkElement visual)
        {
            // Width and Height are copied from the visual; a TextBlock without explicit values
            // passes NaN, which leaves the Border sized by its content.
            var border = new Border {Width = visual.Width, Height = visual.Height};
            //-- Die Border definiert die "Transparenz"
            border.BorderBrush = Brushes.Black;
            // The black 1-unit border and the white background frame the content in the bitmap.
            border.BorderThickness = new Thickness(1);
            border.Background = Brushes.White;

            border.Child = visual;
            // Measuring against 500 by 100 caps DesiredSize, so long content is limited to 500
            // units wide.
            border.Measure(new Size(500, 100)); // infinity doesn't work
            border.Arrange(new Rect(border.DesiredSize));
            // At 96 DPI one layout unit is one pixel, and the cast truncates, so an actual width
            // of 120.7 gives a 120-pixel-wide bitmap.
            var bitmap = new RenderTargetBitmap((int)border.ActualWidth, (int)border.ActualHeight, 96, 96, PixelFormats.Pbgra32);
            var dv = new DrawingVisual();
            // The Border is painted through a VisualBrush into a DrawingVisual at the origin with
            // its desired size, and that drawing is then rendered into the bitmap.
            using (DrawingContext ctx = dv.RenderOpen())
            {
                var vb = new VisualBrush(border);
                ctx.DrawRectangle(vb, null, new Rect(new Point(), border.DesiredSize));
            }

            bitmap.Render(dv);
            return bitmap;
        }

        /// <summary>
        /// Erstellt das Material für die Repräsentation
        /// </summary>
        public static Material GetResImageSurfaceMaterial(double dOpacity, BitmapSource strImage)
        {
            // The Image only passes the bitmap through; the brush uses that same source, stretched
            // to fill, with the given opacity.
            Image img = new Image { Source = strImage };
            ImageBrush ib = new ImageBrush(img.Source) { Stretch = Stretch.Fill, Opacity = dOpacity, ViewportUnits = BrushMappingMode.Absolute };

            return new DiffuseMaterial { Brush = ib };
        }
        #endregion
    }
}
