/*
 * Drives a SharpMap map hosted in a WPF user control: it builds the layer stack, moves between
 * fixed zoom steps, and selects and highlights grid cells. Setup starts when the DataContext
 * becomes a MapViewModel: InitLayer creates the layers, and the first render of the background
 * raster loads the remaining shapefiles into empty placeholder layers. After that, the view model
 * posts actions that m_ViewModel_PropertyChanged fetches one at a time and passes on to the zoom,
 * search, toggle and colouring methods. Mouse clicks and searches end in GotoKoordinate, which
 * selects the cell, swaps the outline layer and zooms. ZoomIdx, CurrentZoom and the visibility of
 * the place layers are brought back into step on every view change.
 */
using GeoAPI;
using GeoAPI.Geometries;
using Evdania.Kostra.Common;
using Evdania.Kostra.KostraSOLNEREX.Map.Layers;
using Evdania.Kostra.KostraSOLNEREX.ViewModels;
using KostraSOLNEREX.Data;
using Microsoft.Win32;
using SharpMap;
using SharpMap.Data;
using SharpMap.Data.Providers;
using SharpMap.Layers;
using SharpMap.Rendering.Thematics;
using SharpMap.Styles;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace Evdania.Kostra.KostraSOLNEREX.Map
{
    /// <summary>
    /// Interaktionslogik für KostraMap.xaml
    /// </summary>
    public partial class KostraMap : INotifyPropertyChanged
    {
        /// <summary>
        /// The single map instance, created in the constructor and handed to the MapBox; every
        /// layer below goes into its VariableLayers or BackgroundLayer.
        /// </summary>
        private readonly SharpMap.Map Map;
        /// <summary>
        /// Holds the grid cells and the current selection; its Krs property supplies Rasterfelder
        /// and SelectedRasterfelder for outlining and colouring.
        /// </summary>
        private KostraGitterLayer m_shapeRaster;
        /// <summary>
        /// Outline of the selected cell; GotoKoordinate replaces it on every call and finds the old
        /// one again by its layer name 'SelectedRasterfeld'.
        /// </summary>
        private VectorLayer m_selectedRasterfeldLayer;
        /// <summary>
        /// Outline of the searched postcode area; it is non-null only between MarkPLZBezirk and the
        /// next UnmarkPLZBezirk.
        /// </summary>
        private VectorLayer m_selectedPLZGebietLayer;
        /// <summary>
        /// Created once on first use, then moved to each new jump target.
        /// </summary>
        private MapMarkerLayer m_markerRasterfeldLayer;
        /// <summary>
        /// Grid lines of all cells, filled by UpdateKostraRaster when the grid is switched on.
        /// </summary>
        private VectorLayer RasterLayer;

        /// <summary>
        /// Cells coloured by class for the chosen duration and return period; filled by
        /// UpdateKostraKarte.
        /// </summary>
        private VectorLayer KOSTRAFarbKarteLayer;
        /// <summary>
        /// These theme layers start empty and disabled; MapOnMapRendered gives them their shapefile
        /// data after the first background render.
        /// </summary>
        private VectorLayer gemeindeShapeLayer;
        private VectorLayer kreiseShapeLayer;
        private VectorLayer plzShapeLayer;
        private VectorLayer siedlungShapeLayer;
        private VectorLayer fliessGewaesserLayer;
        private VectorLayer stehendesGewaesserLayer;
        private VectorLayer babLayer;

        /// <summary>
        /// The four population tiers of place layers; ortslagen is added to the map but not to this
        /// list.
        /// </summary>
        private List<OrteLayer> m_orteLayerCollection = new List<OrteLayer>();
        private GdalRasterLayer brdRasterLayer;
        /// <summary>
        /// User switch for the place tiers; the zoom thresholds decide which tiers this switch can
        /// actually show.
        /// </summary>
        private bool m_bShowOrte = true;
        /// <summary>
        /// Highest place level shown (index of OrtsStufe and of m_orteLayerCollection); all levels
        /// until ChangeShowOrte picks another.
        /// </summary>
        private int m_iOrtsStufe = OrtsStufe.NumberOfStufen - 1;
        private OrteLayer ueber500k;
        private OrteLayer ueber200k;
        private OrteLayer unter200kMitStadtrecht;
        private OrteLayer unter200kOhneStadtrecht;
        private OrteLayer ortslagen;
        /// <summary>
        /// User switch for the finest place layer, which shows only when this is true and the zoom
        /// ratio is 0.05 or less.
        /// </summary>
        private bool _allowOrtslagen;

        private MapViewModel m_ViewModel;
        private static double MaxZoom = 1.0;
        /// <summary>
        /// Static, so shared by all instances of this control: the current view height divided by
        /// the background raster height, e.g. 0.25 when a quarter of the raster height is in view.
        /// </summary>
        private static double CurrentZoom;
        /// <summary>
        /// Fixed zoom steps as fractions of the full extent, from widest at index 0 to closest;
        /// ZoomIn moves to a higher index, ZoomOut to a lower one.
        /// </summary>
        private static double[] ZoomStufen =
        {
            1.0,
            0.5,
            0.45,
            0.4,
            0.35,
            0.3,
            0.2,
            0.1,
            0.075,
            0.05,
            0.025,
            0.01
        };

        /// <summary>
        /// Raises PropertyChanged only when the text actually changes, so setting the same value
        /// twice notifies once.
        /// </summary>
        public string Koordinaten
        {
            get { return m_strKoordinaten; }
            private set
            {
                if (m_strKoordinaten != value)
                {
                    m_strKoordinaten = value;
                    NotifyPropertyChanged("Koordinaten");
                }
            }
        }

        private string m_strKoordinaten = string.Empty;
        /// <summary>
        /// Index into ZoomStufen of the current step; null means the view was zoomed outside the
        /// steps by the mouse wheel, and the index must be recomputed from the actual view before
        /// the next step.
        /// </summary>
        private int? ZoomIdx = 0;
        public KoordinateChangedEventHandler KoordinateChangedEvent;

        /// <summary>
        /// World coordinates of the last mouse press; the context menu item and the coordinate
        /// event read it later, so a right click both stores the point and opens the menu.
        /// </summary>
        private System.Windows.Point m_LastClickPointModell;
        private bool m_bOnShowingTT;
        private Ort m_CurrShownOrt;
        public bool KostraLegendeVisible = false;
        /// <summary>
        /// Template for cell styles: GetStyleMethod clones it once per colour, keeps its outline
        /// and replaces only the fill.
        /// </summary>
        private VectorStyle ParentStyle = new VectorStyle { EnableOutline = true, Outline = new Pen(Color.FromArgb(128, 255, 255, 255)) };

        /// <summary>
        /// Cache of one cloned style per fill colour, shared by the coloured map and the grid
        /// layer; each rebuild of either layer replaces it with an empty dictionary.
        /// </summary>
        private Dictionary<Color, VectorStyle> StyleDict;

        private const string KOORDFORMAT = "{0} {1:###,####,##0}";
        public global::KostraSOLNEREX.Data.KostraKoordinate m_KostraKoordinate;

        /// <summary>
        /// Only creates the map and the context menu; the layers are built later, once a
        /// MapViewModel arrives as DataContext, because InitLayer reads its theme flags and raster.
        /// </summary>
        public KostraMap()
        {
            // The GeoAPI geometry services must point at NetTopologySuite before any map or
            // geometry is created, since Map.Factory and the shape providers take their geometry
            // factory from there.
            GeometryServiceProvider.Instance = NetTopologySuite.NtsGeometryServices.Instance;
            InitializeComponent();

            Map = new SharpMap.Map();
            SharpmapKarte.Map = Map;
            InitMapContextMenu();
            // Every pan or zoom of the map re-evaluates which place tiers are visible; this
            // handler depends on the place layers that InitLayer creates.
            Map.MapViewOnChange += MapOnMapViewOnChange;  
        }

        private void MapOnMapViewOnChange()
        {
            ToggleZoomDependantOrteLayer();
        }

        /// <summary>
        /// Shows place tiers by zoom ratio: the largest cities always follow m_bShowOrte, and
        /// smaller tiers appear as the view closes in. At a ratio of 0.25, ueber500k and ueber200k
        /// are on and every tier below is off; at 0.1 both tiers under 200k also show, while
        /// ortslagen stays hidden until the ratio reaches 0.05 and _allowOrtslagen is set. Between
        /// 0.075 and 0.2 ortslagen keeps whatever state it had.
        /// </summary>
        private void ToggleZoomDependantOrteLayer()
        {
            ueber500k.Enabled = m_bShowOrte;
            // Recomputed from the actual view, so wheel zooms and box zooms count as well as step
            // zooms.
            CurrentZoom = GetZoomRatio();
            // After a mouse-wheel zoom the index is null; it is snapped to the nearest step here
            // so the next ZoomIn or ZoomOut starts from the current view.
            if (!ZoomIdx.HasValue)
                ZoomIdx = MapCurrentZoomValueToZoomIdx();

            if (CurrentZoom <= 0.3)
            {
                ueber200k.Enabled = m_bShowOrte;
                if (CurrentZoom <= 0.2)
                {
                    unter200kMitStadtrecht.Enabled = m_bShowOrte;
                    if (CurrentZoom <= 0.075)
                    {
                        if (CurrentZoom <= 0.05)
                            ortslagen.Enabled = _allowOrtslagen;
                        else
                            ortslagen.Enabled = false;
                    }
                    unter200kOhneStadtrecht.Enabled = m_bShowOrte;
                }
                else
                {
                    unter200kMitStadtrecht.Enabled = false;
                    ortslagen.Enabled = false;
                }
            }
            else
            {
                unter200kOhneStadtrecht.Enabled = false;
                ueber200k.Enabled = false;
                unter200kMitStadtrecht.Enabled = false;
                ortslagen.Enabled = false;
            }

            // Tiers above the chosen place level stay hidden at any zoom.
            for (int i = m_iOrtsStufe + 1; i < m_orteLayerCollection.Count; i++)
                m_orteLayerCollection[i].Enabled = false;

            SharpmapKarte.Refresh();
        }

        /// <summary>
        /// Single context-menu entry; its handler uses the point stored by the right click that
        /// opened the menu.
        /// </summary>
        private void InitMapContextMenu()
        {
            contextMenuView.MenuItems.Add(new System.Windows.Forms.MenuItem("Rasterfeld setzen", MenuMarkRasterfeld_Click));
        }

        /// <summary>
        /// Subscribed in InitLayer to the background raster's LayerRendered event, so the heavy
        /// shapefile loading runs after the first frame has been drawn.
        /// </summary>
        private void BrdRasterLayerOnLayerRendered(Layer layer, Graphics graphics)
        {
            this.MapOnMapRendered();
        }

        /// <summary>
        /// Loads the theme shapefiles into the placeholder layers, applies their styles and takes
        /// their visibility from the view model flags. It runs once, because its last line
        /// unsubscribes it from the raster's render event. Until then the theme layers have no data
        /// source and stay disabled.
        /// </summary>
        private void MapOnMapRendered()
        {
            // One configuration serves all files: only Filename changes, and each Create call
            // builds a new provider with an in-memory cache and a spatial index built in memory
            // rather than on disk.
            ShapeFileProviderConfiguration prov = new ShapeFileProviderConfiguration
            {
                SpatialIndexCreationOption = ShapeFile.SpatialIndexCreation.Recursive,
                UseMemoryCache = true,
                UseFilebasedIndex = false
            };

            string gmdeGrenzenFilePath = Path.Combine(HelperClassGeneral.StartupPath, "Resources", "Gemeindegrenze_20160714.shp");
            prov.Filename = gmdeGrenzenFilePath;
            gemeindeShapeLayer.DataSource = prov.Create();
            gemeindeShapeLayer.Style.Fill = Brushes.Transparent;
            gemeindeShapeLayer.Style.Outline = Pens.Brown;
            gemeindeShapeLayer.Style.EnableOutline = true;
            gemeindeShapeLayer.Style.Enabled = true;
            // The view model flag decides visibility, and writing the layer state back leaves flag
            // and layer identical; each theme below repeats this pattern.
            gemeindeShapeLayer.Enabled = m_ViewModel.KartenthemaGemeindegrenzenActive;
            m_ViewModel.KartenthemaGemeindegrenzenActive = gemeindeShapeLayer.Enabled;

            string kreiseGrenzenFilePath = Path.Combine(HelperClassGeneral.StartupPath, "Resources", "Kreis_20160714.shp");
            prov.Filename = kreiseGrenzenFilePath;
            kreiseShapeLayer.DataSource = prov.Create();
            kreiseShapeLayer.Style.Fill = Brushes.Transparent;
            kreiseShapeLayer.Style.Outline = Pens.Green;
            kreiseShapeLayer.Style.EnableOutline = true;
            kreiseShapeLayer.Style.Enabled = true;
            kreiseShapeLayer.Enabled = m_ViewModel.KartenthemaKreisgrenzenActive;
            m_ViewModel.KartenthemaKreisgrenzenActive = kreiseShapeLayer.Enabled;

            string plzGrenzenFilePath = Path.Combine(HelperClassGeneral.StartupPath, "Resources", "PLZGebiete_20170802.shp");
            prov.Filename = plzGrenzenFilePath;
            plzShapeLayer.DataSource = prov.Create();
            plzShapeLayer.Style.Fill = Brushes.Transparent;
            plzShapeLayer.Style.Outline = new Pen(Color.FromArgb(112, 45, 160)); 
            plzShapeLayer.Style.EnableOutline = true;
            plzShapeLayer.Style.Enabled = true;
            plzShapeLayer.Enabled = m_ViewModel.KartenthemaPLZBezirkeActive;
            m_ViewModel.KartenthemaPLZBezirkeActive = plzShapeLayer.Enabled;

            string siedlungenGrenzenFilePath = Path.Combine(HelperClassGeneral.StartupPath, "Resources", "Siedlung_20160714.shp"); 
            prov.Filename = siedlungenGrenzenFilePath;
            siedlungShapeLayer.DataSource = prov.Create();
            siedlungShapeLayer.Style.Fill = Brushes.PaleVioletRed;
            siedlungShapeLayer.Style.EnableOutline = false; 
            siedlungShapeLayer.Style.Enabled = true;
            siedlungShapeLayer.Enabled = m_ViewModel.KartenthemaSiedlungsflaechenActive;
            m_ViewModel.KartenthemaSiedlungsflaechenActive = siedlungShapeLayer.Enabled;

            string fliessgewaesserGrenzenFilePath = Path.Combine(HelperClassGeneral.StartupPath, "Resources",
                "Fliessgewaesser_20160724.shp");
            prov.Filename = fliessgewaesserGrenzenFilePath;
            fliessGewaesserLayer.DataSource = prov.Create();
            fliessGewaesserLayer.Style.Fill = new SolidBrush(Color.FromArgb(151, 219, 242)); 
            fliessGewaesserLayer.Style.Outline = new Pen(Color.FromArgb(64, 101, 235)); 
            fliessGewaesserLayer.Style.EnableOutline = true;
            fliessGewaesserLayer.Style.Enabled = true;
            fliessGewaesserLayer.Enabled = m_ViewModel.KartenthemaFliessgewaesserActive;
            m_ViewModel.KartenthemaFliessgewaesserActive = fliessGewaesserLayer.Enabled;

            string stehendeGewaesserGrenzenFilePath = Path.Combine(HelperClassGeneral.StartupPath, "Resources", "Stehende_Gewaesser_20160724.shp");
            prov.Filename = stehendeGewaesserGrenzenFilePath;
            stehendesGewaesserLayer.DataSource = prov.Create();
            stehendesGewaesserLayer.Style.Fill = new SolidBrush(Color.FromArgb(208, 245, 230));
            stehendesGewaesserLayer.Style.Outline = new Pen(Color.FromArgb(110, 110, 110));
            stehendesGewaesserLayer.Style.EnableOutline = true;
            stehendesGewaesserLayer.Style.Enabled = true;
            stehendesGewaesserLayer.Enabled = m_ViewModel.KartenthemaStehendeGewaesserActive;
            m_ViewModel.KartenthemaStehendeGewaesserActive = stehendesGewaesserLayer.Enabled;

            string babGrenzenFilePath = Path.Combine(HelperClassGeneral.StartupPath, "Resources",
                "Autobahn_20160713.shp");
            // This layer gets a ShapeFile provider directly rather than through the shared
            // configuration, so the cache and index settings above do not apply to it.
            babLayer.DataSource = new ShapeFile(babGrenzenFilePath);
            babLayer.Style.Line = new Pen(Color.OrangeRed);
            babLayer.Style.EnableOutline = false;
            babLayer.Style.Enabled = true;
            babLayer.Enabled = m_ViewModel.KartenthemaBABActive;
            m_ViewModel.KartenthemaBABActive = babLayer.Enabled;

            // Applies to every vector layer present at this point, including those from InitLayer;
            // layers added later, such as the selection outlines, keep their defaults.
            foreach (ILayer l in Map.VariableLayers)
                if (l is VectorLayer)
                {
                    ((VectorLayer)l).ClippingEnabled = true;
                    
                    // Improve performance by not using AntiAliasing 
                    // Using .HighSpeed instead .None prevents "sawtooth" at the border of polygons
                    ((VectorLayer)l).SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighSpeed;
                }

            // Unsubscribing here makes the loading above a one-time step, even though the raster
            // renders again on every refresh.
            brdRasterLayer.LayerRendered -= BrdRasterLayerOnLayerRendered;
        }

        /// <summary>
        /// Hands the view model's current raster to the grid layer; used when the view model posts
        /// ReInitLayer.
        /// </summary>
        private void ReinitRasterLayer()
        {
            m_shapeRaster.RefreshKostraRaster(this.m_ViewModel.KostraRaster);
        }

        // Initialize the SharpMap Map 
        private void InitLayer()
        {
            // The MapBox reports busy and idle through this delegate, which switches the cursor.
            SharpmapKarte.ProgressDelegate += MapProgressDelegate;

            ShapeFileProviderConfiguration prov = new ShapeFileProviderConfiguration
            {
                SpatialIndexCreationOption = ShapeFile.SpatialIndexCreation.Recursive,
                UseMemoryCache = true,
                UseFilebasedIndex = false
            };

            #region Gdal Hintergrund-Layer 

            // The GDAL raster is the only background layer; GetZoomRatio measures against
            // BackgroundLayer[0] and GetMaximumExtentBB unions the background layers, so both rely
            // on it being first and enabled.
            brdRasterLayer = new GdalRasterLayer("BRD", "Images/Deutschland_LCC.tif");
            brdRasterLayer.ColorCorrect = false;
            // White raster pixels are drawn transparent.
            brdRasterLayer.TransparentColor = System.Drawing.Color.White;

            this.Map.BackgroundLayer.Add(brdRasterLayer);

            string meereGrenzenFilePath = Path.Combine(HelperClassGeneral.StartupPath, "Resources", "Meer_20160714.shp");
            prov.Filename = meereGrenzenFilePath;
            // Layers are drawn in the order they are added to VariableLayers, so the sea lies
            // under the coloured cells, borders, themes, places and grid that follow.
            VectorLayer meereLayer = new VectorLayer("Meer", prov.Create());
            meereLayer.Style.Fill = new SolidBrush(Color.FromArgb(208, 222, 245));
            meereLayer.Style.Outline = new Pen(Color.FromArgb(110, 110, 110));
            meereLayer.Style.EnableOutline = true;
            meereLayer.Style.Enabled = true;
            meereLayer.Enabled = m_ViewModel.KartenthemaMeereActive;
            m_ViewModel.KartenthemaMeereActive = meereLayer.Enabled;
            this.Map.VariableLayers.Add(meereLayer);

            // Added early so the coloured cells sit under all borders and themes; it stays
            // disabled until UpdateKostraKarte fills it.
            KOSTRAFarbKarteLayer = new VectorLayer("KOSTRAFarbKarte");
            KOSTRAFarbKarteLayer.Enabled = false;
            this.Map.VariableLayers.Add(KOSTRAFarbKarteLayer);

            string staatsGrenzenFilePath = Path.Combine(HelperClassGeneral.StartupPath, "Resources",
                "Staatsgrenze_20160714.shp");
            prov.Filename = staatsGrenzenFilePath;
            VectorLayer staatsGrenzenLayer = new VectorLayer("Staatsgrenze", prov.Create());
            var dash = new System.Drawing.Pen(Color.DarkSlateGray);
            dash.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            staatsGrenzenLayer.Style.Fill = Brushes.Transparent;
            staatsGrenzenLayer.Style.Outline = dash;
            staatsGrenzenLayer.Style.EnableOutline = true;
            staatsGrenzenLayer.Style.Enabled = true;
            this.Map.VariableLayers.Add(staatsGrenzenLayer);

            // Empty, disabled placeholders; MapOnMapRendered assigns their data and final
            // visibility once the raster has rendered.
            siedlungShapeLayer = new VectorLayer("Siedlungen");
            siedlungShapeLayer.Enabled = false;
            this.Map.VariableLayers.Add(siedlungShapeLayer);

            stehendesGewaesserLayer = new VectorLayer("StehendeGewaesser");
            stehendesGewaesserLayer.Enabled = false;
            this.Map.VariableLayers.Add(stehendesGewaesserLayer);

            fliessGewaesserLayer = new VectorLayer("FliessGewaesser");
            fliessGewaesserLayer.Enabled = false;
            this.Map.VariableLayers.Add(fliessGewaesserLayer);

            babLayer = new VectorLayer("BAB");
            babLayer.Enabled = false;
            this.Map.VariableLayers.Add(babLayer);

            string bundeslaenderFilePath = Path.Combine(HelperClassGeneral.StartupPath, "Resources",
                "Bundeslaender_LCC.shp");
            prov.Filename = bundeslaenderFilePath;
            VectorLayer bundeslaenderLayer = new VectorLayer("Bundeslaender", prov.Create());
            bundeslaenderLayer.Style.Fill = Brushes.Transparent;
            bundeslaenderLayer.Style.Outline = Pens.Black;
            bundeslaenderLayer.Style.EnableOutline = true;
            bundeslaenderLayer.Style.Enabled = true;
            bundeslaenderLayer.Enabled = m_ViewModel.KartenthemaLandesgrenzenActive;
            m_ViewModel.KartenthemaLandesgrenzenActive = bundeslaenderLayer.Enabled;
            this.Map.VariableLayers.Add(bundeslaenderLayer); 

            kreiseShapeLayer = new VectorLayer("Kreise");
            kreiseShapeLayer.Enabled = false;
            this.Map.VariableLayers.Add(kreiseShapeLayer);

            gemeindeShapeLayer = new VectorLayer("Gemeinden");
            gemeindeShapeLayer.Enabled = false;
            this.Map.VariableLayers.Add(gemeindeShapeLayer);

            plzShapeLayer = new VectorLayer("PLZ");
            plzShapeLayer.Enabled = false; 
            this.Map.VariableLayers.Add(plzShapeLayer);

            // The finest place layer is created with a different flag and kept out of
            // m_orteLayerCollection; ToggleZoomDependantOrteLayer and ToggleOrtslagen control it.
            ortslagen = new OrteLayer(Map, true, EOrteDisplayMode.Unter200kOhneStadtrecht);
            ortslagen.Enabled = false;
            this.Map.VariableLayers.AddCollection(ortslagen);

            // ueber500k and ueber200k start enabled; the next view change sets every tier from the
            // zoom ratio.
            ueber500k = new OrteLayer(Map, false, EOrteDisplayMode.Ueber500k);
            m_orteLayerCollection.Add(ueber500k);
            this.Map.VariableLayers.AddCollection(ueber500k);
            ueber200k = new OrteLayer(Map, false, EOrteDisplayMode.Ueber200k);
            m_orteLayerCollection.Add(ueber200k);
            this.Map.VariableLayers.AddCollection(ueber200k);
            unter200kMitStadtrecht = new OrteLayer(Map, false, EOrteDisplayMode.Unter200kMitStadtrecht);
            unter200kMitStadtrecht.Enabled = false;
            m_orteLayerCollection.Add(unter200kMitStadtrecht);
            this.Map.VariableLayers.AddCollection(unter200kMitStadtrecht);
            unter200kOhneStadtrecht = new OrteLayer(Map, false, EOrteDisplayMode.Unter200kOhneStadtrecht);
            unter200kOhneStadtrecht.Enabled = false;
            m_orteLayerCollection.Add(unter200kOhneStadtrecht);
            this.Map.VariableLayers.AddCollection(unter200kOhneStadtrecht);


            // The grid lines are added last among these layers, so they draw over everything
            // above.
            RasterLayer = new VectorLayer("KOSTRARaster");
            RasterLayer.Enabled = false;
            this.Map.VariableLayers.Add(RasterLayer);

            // Hooked up only after all placeholders exist, because the handler writes to them.
            brdRasterLayer.LayerRendered += BrdRasterLayerOnLayerRendered;

            #endregion

            // prov still holds the file name set last above, so this provider is created for that
            // file; the grid layer itself is not added to VariableLayers here.
            m_shapeRaster = new KostraGitterLayer("KOSTRA-Raster", prov.Create(), m_ViewModel.KostraRaster);

            #region Map anzeigen 

            // The pan and zoom limit is the background extent widened to the computed shape; with
            // EnforceMaximumExtents the view cannot leave it.
            Map.MaximumExtents = GetMaximumExtentBB();
            Map.EnforceMaximumExtents = true;

            // Starts on the column and row stored in the settings; KoordinatenSystem.Raster makes
            // GotoKoordinate treat X and Y as column and row.
            GotoKoordinate(KoordinatenSystem.Raster,
                new System.Windows.Point(Evdania.Kostra.KostraSOLNEREX.Properties.Settings.Default.Spalte,
                    Evdania.Kostra.KostraSOLNEREX.Properties.Settings.Default.Zeile), 1);
            #endregion Map anzeigen 
        }

        /// <summary>
        /// Unions the envelopes of all enabled background layers, then changes the width by
        /// k*hwRatio on each side while keeping the height. For a union 600 wide and 900 high,
        /// hwRatio is 1.5 and k is 300, so each side grows by 450 and the width becomes 1500. When
        /// the union is wider than it is high, k is negative and the width shrinks. If no enabled
        /// background layer has an envelope, the MinValue and MaxValue start values stay in the
        /// envelope.
        /// </summary>
        private Envelope GetMaximumExtentBB()
        {
            double x1Max = double.MinValue;
            double y1Max = double.MinValue;
            double x1Min = double.MaxValue;
            double y1Min = double.MaxValue;

            foreach (ILayer l in Map.BackgroundLayer.Where(l => l.Enabled && l.Envelope != null))
            {
                Envelope layerBB = l.Envelope;
                x1Max = Math.Max(x1Max, layerBB.MaxX);
                y1Max = Math.Max(y1Max, layerBB.MaxY);

                x1Min = Math.Min(x1Min, layerBB.MinX);
                y1Min = Math.Min(y1Min, layerBB.MinY);
            }
            Envelope env = new Envelope(x1Min, x1Max, y1Min, y1Max) ;

            double deltaY = Math.Abs(env.MaxY - env.MinY);
            double deltaX = Math.Abs(env.MaxX - env.MinX);
            double hwRatio = deltaY / deltaX;
            double k = deltaY - deltaX;

            return new Envelope(new Coordinate(env.MinX - k * hwRatio, env.MinY), new Coordinate(env.MaxX + k * hwRatio, env.MaxY));
        }

        /// <summary>
        /// Moves the map to a search result, removing any previous postcode outline first, even
        /// when the result is null. A place selects the cell under its LCC point and zooms on it; a
        /// postcode area jumps to its representing cell, then zooms to the box of its related cells
        /// and outlines the area. Other Location types only lose the old outline.
        /// </summary>
        private void GoToEnt(global::KostraSOLNEREX.Data.Location searchableEnt)
        {
            UnmarkPLZBezirk();

            if (searchableEnt == null)
                return;
    
            // Orts-Daten
            if (searchableEnt is Ort)
            {
                Ort ort = (Ort) searchableEnt;
                System.Windows.Point pt = new System.Windows.Point(ort.LCCRechtswert, ort.LCCHochwert);
                // Selects the cell before GotoKoordinate, which looks the same cell up again from
                // the LCC point and draws its outline.
                global::KostraSOLNEREX.Data.RasterFeldShape rfShape = m_ViewModel.KostraRaster.GetRasterfeldVonLCC(pt);
                m_shapeRaster.SelectRaster(rfShape);
                GotoKoordinate(KoordinatenSystem.LCC, ort.LCCKoordinate, 1);

                return;
            }

            // PLZ - Gebiet
            if (searchableEnt is PLZGebiet)
            {
                global::KostraSOLNEREX.Data.PLZGebiet plzGebiet = (PLZGebiet) searchableEnt;
                Envelope boundingBox = plzGebiet.EnvelopeRelatedRasterfelder;
                // The postcode theme is switched on together with its view model flag so the
                // outlined area shows among its neighbours; UnmarkPLZBezirk switches both off
                // again.
                plzShapeLayer.Enabled = true;
                m_ViewModel.KartenthemaPLZBezirkeActive = true;

                GotoKoordinate(KoordinatenSystem.Raster,
                    new System.Windows.Point(plzGebiet.SpalteRepresentingRF, plzGebiet.ZeileRepresentingRF), 1);

                // Overrides the zoom just set by GotoKoordinate, so the final view is the box of
                // the related cells while the representing cell stays selected.
                ZoomToBoundingbox(boundingBox);

                // Markup 
                MarkPLZBezirk(plzGebiet);
            }
        }

        /// <summary>
        /// Removes the postcode outline and also hides the postcode theme and clears its flag,
        /// whether or not the theme was on before the search; with no outline present it does
        /// nothing.
        /// </summary>
        private void UnmarkPLZBezirk()
        {
            if (m_selectedPLZGebietLayer == null)
                return;

            Map.VariableLayers.Remove(m_selectedPLZGebietLayer);
            m_ViewModel.KartenthemaPLZBezirkeActive = false;
            m_selectedPLZGebietLayer = null;
            plzShapeLayer.Enabled = false;
        }

        /// <summary>
        /// Builds one polygon per entry of the area's Geometries and shows them as an outline-only
        /// layer. Each entry goes straight into CreatePolygon, so its coordinates must form a
        /// closed ring with the first point repeated at the end.
        /// </summary>
        private void MarkPLZBezirk(PLZGebiet plzGebiet)
        {
            List<IGeometry> geoms = new List<IGeometry>();
            
            foreach (var l in plzGebiet.Geometries)
                geoms.Add(Map.Factory.CreatePolygon(l.ToArray()));

            m_selectedPLZGebietLayer = new VectorLayer("SelectedPLZBezirk")
            {
                Style = new VectorStyle 
                { 
                    EnableOutline = true, 
                    Outline = new Pen(Color.OrangeRed, 2.5f), 
                    Fill = Brushes.Transparent,
                    Line = new Pen(Color.OrangeRed)
                },
                DataSource = new GeometryProvider(geoms),
                Enabled = true
            };
            this.Map.VariableLayers.Add(m_selectedPLZGebietLayer);
        }

        /// <summary>
        /// Central jump: converts the input to an LCC point, finds the cell, selects it, replaces
        /// the outline layer, moves the marker and zooms to the cell envelope widened by
        /// envelopeBorder. A point outside every cell shows an error dialog and leaves the map and
        /// the selection unchanged. Afterwards ZoomIdx is snapped to the nearest step.
        /// </summary>
        private void GotoKoordinate(KoordinatenSystem ks, System.Windows.Point koordinate, int envelopeBorder = 1)
        {
            if (ks == KoordinatenSystem.Raster)
            {
                global::KostraSOLNEREX.Data.RasterFeldShape rfs = new global::KostraSOLNEREX.Data.RasterFeldShape();
                if (ks == KoordinatenSystem.Raster)
                {
                    // With the raster system, X and Y are a column and a row; the cast truncates, so
                    // 12.9 means column 12. The result is the LCC centre of that cell.
                    koordinate = m_ViewModel.KostraRaster.GetRasterMittelpunktKoordinate((int) koordinate.X,
                        (int) koordinate.Y, out rfs);
                }
            }

            // Map Control angesteuern 
            global::KostraSOLNEREX.Data.RasterFeldShape rasterfeld = m_ViewModel.KostraRaster.GetRasterfeldVonLCC(koordinate);
            // The dialog tells the user that the input matches no grid cell and asks for a
            // correction.
            if (rasterfeld == null)
            {
                System.Windows.Forms.MessageBox.Show(null,
                    "Die eingegebenen Werte konnten keinem Rasterfeld zugeordnet werden." + Environment.NewLine +
                    "Bitte korrigieren Sie Ihre Eingabe.", "Fehler", System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Error);

                return;
            }
            m_shapeRaster.SelectRaster(rasterfeld);

            // Computed now but applied only after the outline and marker layers are in place.
            Envelope env = rasterfeld.GetEnvelope(envelopeBorder);

            // Removes the old outline by layer name before a new one is added, so the map holds at
            // most one 'SelectedRasterfeld' layer.
            ClearSelectedRasterOnMapLayer();

            if (m_shapeRaster.Krs == null)
                return;

            if (!m_shapeRaster.Krs.SelectedRasterfelder.Any())
                return;

            // Only the first selected cell is outlined, even when several are selected; its four
            // corners plus Coordinate1 again close the ring.
            global::KostraSOLNEREX.Data.RasterFeldShape selectedRF = m_shapeRaster.Krs.SelectedRasterfelder.First().Value;
            IGeometry selGeom = Map.Factory.CreatePolygon(new Coordinate[]
            {
                selectedRF.Coordinate1,
                selectedRF.Coordinate2,
                selectedRF.Coordinate3,
                selectedRF.Coordinate4,
                selectedRF.Coordinate1
            });

            m_selectedRasterfeldLayer = new VectorLayer("SelectedRasterfeld")
            {
                Style = new VectorStyle
                {
                    EnableOutline = true,
                    Outline = new Pen(Color.OrangeRed, 2.5f),
                    Fill = Brushes.Transparent,
                    Line = new Pen(Color.OrangeRed)
                },
                DataSource = new GeometryProvider(selGeom),
                Enabled = true
            };

            Map.VariableLayers.Add(m_selectedRasterfeldLayer);
            
            // The marker layer is created once and reused; each call moves it to the jump target,
            // which is the cell centre for column and row input and the given point otherwise.
            if (m_markerRasterfeldLayer == null)
                m_markerRasterfeldLayer = new MapMarkerLayer();
            m_markerRasterfeldLayer.WorldCoords = new Coordinate(koordinate.X, koordinate.Y);

            if (!Map.VariableLayers.Contains(m_markerRasterfeldLayer))
                Map.VariableLayers.Add(m_markerRasterfeldLayer);
            SharpmapKarte.Map.ZoomToBox(env);
            
            SharpmapKarte.Refresh();
            // ZoomToBox need not land on a step exactly, so the index is set to the nearest step
            // rather than left stale.
            ZoomIdx = MapCurrentZoomValueToZoomIdx();
        }

        /// <summary>
        /// Takes the same path as a left click, but uses the point stored by the right click that
        /// opened the menu.
        /// </summary>
        private void MenuMarkRasterfeld_Click(object sender, EventArgs e)
        {
            // Only a cell found under the point (Visible) leads to a coordinate update and a jump;
            // a point outside the grid leaves the map as it is.
            if (m_shapeRaster.SelectRasterByKoord(m_LastClickPointModell) == KostraGitterLayer.RasterfeldVisualState.Visible)
            {
                UpdateKostraKoordinateFromRasterfeldClick();
                GotoKoordinate(KoordinatenSystem.LCC,
                    new System.Windows.Point(m_KostraKoordinate.LCCRechtswert, m_KostraKoordinate.LCCHochwert), 1);
            }
        }

        /// <summary>
        /// Converts the last click from map coordinates to an LCC point, stores it in
        /// m_KostraKoordinate and raises the coordinate event; the GotoKoordinate call that follows
        /// reads LCCRechtswert and LCCHochwert back from that object.
        /// </summary>
        private void UpdateKostraKoordinateFromRasterfeldClick()
        {
            // LCC-Wert des Rasterfeld-Mittelpunktes
            System.Windows.Point lccPunkt = m_ViewModel.KostraRaster.GetLCCPunktVonKartenKoordinaten(m_LastClickPointModell);

            m_KostraKoordinate.LCCKoordinate = new System.Windows.Point(lccPunkt.X, lccPunkt.Y);
            OnKoordinateChangedEvent();
        }

        /// <summary>
        /// Removes the outline layer, then the marker layer. Each step returns early when its layer
        /// is absent, so the marker is removed only when an outline was present, and the refresh
        /// runs only when both were.
        /// </summary>
        private void ClearRasterfeldSelectionMarkup()
        {
            if (m_selectedRasterfeldLayer == null)
                return;

            if (!Map.VariableLayers.Contains(m_selectedRasterfeldLayer))
                return;
    
            Map.VariableLayers.Remove(m_selectedRasterfeldLayer);
            m_selectedRasterfeldLayer = null;

            if (m_markerRasterfeldLayer == null)
                return;

            if (!Map.VariableLayers.Contains(m_markerRasterfeldLayer))
                return;

            Map.VariableLayers.Remove(m_markerRasterfeldLayer);
            m_selectedRasterfeldLayer = null;

            SharpmapKarte.Refresh();
        }

        /// <summary>
        /// Centres on the first selected cell with the border width from Settings.Rand instead of
        /// the usual 1; with no grid layer or no selection nothing happens.
        /// </summary>
        private void Fokus()
        {
            // Soll /m_ShapeReader.SelectedRasterfeldShape auf den aktuellen Layern zentriert
            // werden.Evtl. muessen diese Layer eingeschaltet werden.

            if (m_shapeRaster?.Krs.SelectedRasterfelder == null)
                return;

            if (!m_shapeRaster.Krs.SelectedRasterfelder.Any())
                return;

            global::KostraSOLNEREX.Data.RasterFeldShape selectedRF = m_shapeRaster.Krs.SelectedRasterfelder.First().Value;

            GotoKoordinate(KoordinatenSystem.LCC,
                selectedRF.BerechneterMittelpunktLCC, Evdania.Kostra.KostraSOLNEREX.Properties.Settings.Default.Rand);

            SharpmapKarte.Refresh();
        }

        /// <summary>
        /// Searches by layer name, so it finds the outline layer even when
        /// m_selectedRasterfeldLayer points elsewhere; only the first match is removed.
        /// </summary>
        private void ClearSelectedRasterOnMapLayer()
        {
            if (Map.VariableLayers.All(layer => layer.LayerName != "SelectedRasterfeld"))
                return;
            Map.VariableLayers.Remove(Map.VariableLayers.First(layer => layer.LayerName == "SelectedRasterfeld"));
        }

        /// <summary>
        /// SharpMap may call this from its rendering thread, so the cursor is set through Invoke
        /// when the call is not on the MapBox's UI thread; true shows the wait cursor and false
        /// restores the default.
        /// </summary>
        private void MapProgressDelegate(bool status)
        {
            if (status)
            {
                if (!SharpmapKarte.InvokeRequired)
                    SharpmapKarte.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                else
                    SharpmapKarte.Invoke((Action) delegate { SharpmapKarte.Cursor = System.Windows.Forms.Cursors.WaitCursor; });
            }
            else
            {
                if (!SharpmapKarte.InvokeRequired)
                    SharpmapKarte.Cursor = System.Windows.Forms.Cursors.Default;
                else
                    SharpmapKarte.Invoke((Action) delegate { SharpmapKarte.Cursor = System.Windows.Forms.Cursors.Default; });
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(info));
        }

        /// <summary>
        /// Flips the user switch and reapplies the zoom thresholds, so only the tiers allowed at
        /// the current ratio become visible.
        /// </summary>
        private void ToggleOrte()
        {
            m_bShowOrte = !m_bShowOrte;
            ToggleZoomDependantOrteLayer();
            SharpmapKarte.Refresh();
        }

        /// <summary>
        /// The payload, an OrtsStufe or its index, is the highest place level to show, from 0 for
        /// the largest places; the zoom thresholds still decide which of these levels are visible.
        /// </summary>
        private void ChangeShowOrte(object data)
        {
            m_iOrtsStufe = data is OrtsStufe ? ((OrtsStufe)data).Stufe : Convert.ToInt32(data);
            ToggleZoomDependantOrteLayer();
        }

        /// <summary>
        /// The finest place layer appears only at a zoom ratio of 0.05 or less; at 0.1, switching
        /// it on sets the flag but keeps the layer hidden until the user zooms in further.
        /// </summary>
        private void ToggleOrtslagen()
        {
            _allowOrtslagen = !_allowOrtslagen;
            if (CurrentZoom <= 0.05 && _allowOrtslagen)
                ortslagen.Enabled = true;
            else
                ortslagen.Enabled = false;

            SharpmapKarte.Refresh();
        }

        /// <summary>
        /// Each 'ActionsProperty' notification fetches one action and its payload through
        /// GetRemoveAction and passes it on by type. Payload shapes differ: a Location for NewOrt,
        /// a KeyValuePair of system and point for NewCoordinate, a RasterFeldShape for
        /// MarkRasterFeld, and dynamic objects for the state, theme and colour map cases.
        /// </summary>
        private void m_ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "ActionsProperty":
                    Tuple<MapViewModel.MapControlAction, object> action =
                        (sender as MapViewModel).GetRemoveAction();
                    switch (action.Item1)
                    {
                        case MapViewModel.MapControlAction.ZoomFit:
                            ZoomToFit();
                            break;
                        case MapViewModel.MapControlAction.ZoomFitBULA:
                            ZoomFitBULA(action.Item2);
                            break;
                        case MapViewModel.MapControlAction.ZoomIn:
                            ZoomIn();
                            break;
                        case MapViewModel.MapControlAction.ZoomOut:
                            ZoomOut();
                            break;
                        case MapViewModel.MapControlAction.NewOrt:
                            global::KostraSOLNEREX.Data.Location newSearchResult = action.Item2 as global::KostraSOLNEREX.Data.Location; 
                            GoToEnt(newSearchResult);
                            
                            break;
                        case MapViewModel.MapControlAction.NewCoordinate:
                            KeyValuePair<KoordinatenSystem, System.Windows.Point> coord =
                                (KeyValuePair<KoordinatenSystem, System.Windows.Point>) action.Item2;
                            GotoKoordinate(coord.Key, coord.Value, 1);
                            break;
                        case MapViewModel.MapControlAction.ToggleKostraRaster:
                            ToggleKostraShapeRaster(action.Item2);
                            break;
                        case MapViewModel.MapControlAction.ToggleKartenthema:
                            ToggleKostraKartenthema(action.Item2);
                            break;
                        case MapViewModel.MapControlAction.ToggleShowOrte:
                            ToggleOrte();
                            break;
                        case MapViewModel.MapControlAction.ToggleShowOrtslagen:
                            ToggleOrtslagen();
                            break;
                        case MapViewModel.MapControlAction.ChangeShowOrte:
                            ChangeShowOrte(action.Item2);
                            break;
                        // Both grid toggles switch the same grid line layer.
                        case MapViewModel.MapControlAction.ToggleRaster:
                        case MapViewModel.MapControlAction.ToggleLaengenbreitenGrad:
                            ToggleKostraGitterRaster();
                            break;
                        case MapViewModel.MapControlAction.MarkRasterFeld:
                            global::KostraSOLNEREX.Data.RasterFeldShape rasterFeld = (global::KostraSOLNEREX.Data.RasterFeldShape) action.Item2;
                            MarkiereRasterfeld(rasterFeld);
                            break;
                        case MapViewModel.MapControlAction.ReInitLayer:
                            ReinitRasterLayer();
                            break;
                        // Toggles the pan tool. Middle press and middle release each post this
                        // action, so panning is active only while the middle button is held,
                        // provided no other tool was set.
                        case MapViewModel.MapControlAction.Pan:
                            if (SharpmapKarte.ActiveTool == SharpMap.Forms.MapBox.Tools.Pan)
                            {
                                SharpmapKarte.ActiveTool = SharpMap.Forms.MapBox.Tools.None;
                            }
                            else
                            {
                                SharpmapKarte.ActiveTool = SharpMap.Forms.MapBox.Tools.Pan;
                                SharpmapKarte.Cursor = System.Windows.Forms.Cursors.Hand;
                            }
                            break;
                        case MapViewModel.MapControlAction.Fokus:
                            Fokus();
                            break;
                    }

                    break;

                // These selection changes need no map work here; the colour map is rebuilt only
                // through ToggleKostraRaster.
                case "Jahresabschnitt":
                case "Dauerstufe":
                case "Wiederkehrzeit":
                    break;

            }
            
        }

        /// <summary>
        /// The payload is read dynamically and must have a string property Bundesland naming a
        /// value of the Bundesland enum.
        /// </summary>
        private void ZoomFitBULA(object data)
        {
            ZoomFitBULA((string) ((dynamic) data).Bundesland);
        }

        /// <summary>
        /// Maps the payload's Karte text to a theme toggle; names must match exactly, and an
        /// unknown name does nothing.
        /// </summary>
        private void ToggleKostraKartenthema(object data)
        {
            string themaName = ((dynamic)data).Karte; 
            switch (themaName)
            {
                case "Gemeindegrenzen":
                    ToggleGemeindenLayer();
                    break;

                case "Kreisgrenzen":
                    ToggleKreisLayer();
                    break;

                case "PLZ":
                    TogglePLZLayer();
                    break;

                case "Siedlungsflächen":
                    ToggleSiedlungenLayer();
                    break;

                case "Landesgrenzen":
                    ToggleLaenderLayer();
                    break;

                case "Stehende Gewässer":
                    ToggleStehGewaesserLayer();
                    break;

                case "Meere":
                    ToggleMeerLayer();
                    break;

                case "Fließgewässer":
                    ToggleFliessgewasserLayer();
                    break;

                case "Bundesautobahnen":
                    ToggleBABLayer();
                    break;

            }
        }

        /// <summary>
        /// Returns the index of the step closest to the current ratio; on a tie, the earlier and
        /// wider step wins. For 0.27 the distance to 0.3 is 0.03 and to 0.2 is 0.07, so index 5 is
        /// returned.
        /// </summary>
        private int MapCurrentZoomValueToZoomIdx()
        {
            var zoom = GetZoomRatio();
            var minDistance = ZoomStufen.Min(n => Math.Abs(zoom - n));
            var nearestZoom = ZoomStufen.First(n => Math.Abs(zoom - n) == minDistance);

            return Array.IndexOf(ZoomStufen, nearestZoom);
        }

        /// <summary>
        /// Sets the index to the last step; ZoomIn then steps past the end, clamps back to the last
        /// index and, because return2MinMax is true, still zooms to 0.01.
        /// </summary>
        public void SetZoomToMin()
        {
            ZoomIdx = ZoomStufen.Length - 1;
            ZoomIn(true);
        }

        /// <summary>
        /// Moves one step closer and zooms around the current view centre. Past the last step the
        /// index is clamped, and nothing happens unless return2MinMax is set.
        /// </summary>
        public void ZoomIn(bool return2MinMax = false)
        {
            MapCurrentZoomValueToZoomIdx();
            if (ZoomIdx == null)
                ZoomIdx = MapCurrentZoomValueToZoomIdx();

            // A higher index means a smaller fraction and so a closer view.
            ZoomIdx = ZoomIdx + 1;
            if (ZoomIdx < 0 || ZoomIdx >= ZoomStufen.Length)
            {
                ZoomIdx = ZoomIdx < 0 ? 0 : ZoomStufen.Length - 1;
                if (!return2MinMax)
                    return;
            }

            CurrentZoom = ZoomStufen[(int) ZoomIdx];

            // The new box is the step's fraction of the full extent, centred on the current view;
            // for a full extent of 1000 by 800 at step 0.1 it is 100 by 80 around the current
            // centre.
            Envelope fullMapCoord = SharpmapKarte.Map.MaximumExtents;
            Envelope viewMapCoord = SharpmapKarte.Map.Envelope;

            double zoomedWidth = fullMapCoord.Width * CurrentZoom;
            double zoomedHeight = fullMapCoord.Height*CurrentZoom;

            double distanceX = zoomedWidth/2;
            double distanceY = zoomedHeight/2;

            Coordinate newCoordinateMin = new Coordinate(viewMapCoord.Centre.X - distanceX, viewMapCoord.Centre.Y - distanceY);
            Coordinate newCoordinateMax = new Coordinate(viewMapCoord.Centre.X + distanceX, viewMapCoord.Centre.Y + distanceY);

            Envelope newBB = new Envelope(newCoordinateMin, newCoordinateMax);
            SharpmapKarte.Map.ZoomToBox(newBB);
            SharpmapKarte.Refresh();
        }

        /// <summary>
        /// Moves one step wider around the current view centre; before index 0 it clamps and
        /// returns without zooming. The box is computed as in ZoomIn.
        /// </summary>
        public void ZoomOut()
        {
            // A null index after a wheel zoom is snapped to the nearest step first.
            if (ZoomIdx == null || ZoomIdx < 0)
                ZoomIdx = MapCurrentZoomValueToZoomIdx();

            ZoomIdx = ZoomIdx - 1;
            if (ZoomIdx < 0 || ZoomIdx >= ZoomStufen.Length)
            {
                ZoomIdx = ZoomIdx < 0 ? 0 : ZoomStufen.Length - 1;
                return;
            }

            CurrentZoom = ZoomStufen[(int)ZoomIdx];

            Envelope fullMapCoord = SharpmapKarte.Map.MaximumExtents;
            Envelope viewMapCoord = SharpmapKarte.Map.Envelope;

            double zoomedWidth = fullMapCoord.Width * CurrentZoom;
            double zoomedHeight = fullMapCoord.Height * CurrentZoom;

            double distanceX = zoomedWidth/2;
            double distanceY = zoomedHeight/2;

            Coordinate newCoordinateMin = new Coordinate(viewMapCoord.Centre.X - distanceX, viewMapCoord.Centre.Y - distanceY);
            Coordinate newCoordinateMax = new Coordinate(viewMapCoord.Centre.X + distanceX, viewMapCoord.Centre.Y + distanceY);

            Envelope newBB = new Envelope(newCoordinateMin, newCoordinateMax);
            SharpmapKarte.Map.ZoomToBox(newBB);
            SharpmapKarte.Refresh();
        }

        /// <summary>
        /// zoom to an arbitrary bounding box (given in map coordinates)
        /// </summary>
        /// <param name="bbox"></param>
        public void ZoomToBoundingbox(Envelope bbox)
        {
            // The index is set to 0 whatever the box size, so the next ZoomIn targets step 1, half
            // the full extent, around this view's centre; CurrentZoom is taken from the real view.
            ZoomIdx = 0;
            SharpmapKarte.Map.ZoomToBox(bbox);
            SharpmapKarte.Refresh();
            CurrentZoom = GetZoomRatio();
        }

        /// <summary>
        /// Zooms to the full extent and resets the index to the widest step.
        /// </summary>
        public void ZoomToFit()
        {
            ZoomIdx = 0;
            SharpmapKarte.Map.ZoomToBox(GetMaximumExtentBB());
            SharpmapKarte.Refresh();
            CurrentZoom = GetZoomRatio();
        }

        /// <summary>
        /// Ratio of the view height to the background raster height: 1.0 when the whole raster
        /// height is in view, smaller when zoomed in.
        /// </summary>
        private double GetZoomRatio()
        {
            return SharpmapKarte.Map.Envelope.Height / SharpmapKarte.Map.BackgroundLayer[0].Envelope.Height;
        }

        private void UserControl_KeyDown(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Skipped in the designer; otherwise the host window's key presses are also routed to
        /// UserControl_KeyDown, and any failure to reach the window is ignored.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (DesignerProperties.GetIsInDesignMode(new DependencyObject()))
                return;

            if (this == null)
                return;

            try
            {
                System.Windows.Window win = System.Windows.Window.GetWindow(this);
                if (win != null)
                    win.KeyDown += this.UserControl_KeyDown;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Recomputes the LCC point from the last click instead of reading m_KostraKoordinate, and
        /// sends it with KoordinatenSystem.LCC; with no subscriber nothing is computed.
        /// </summary>
        private void OnKoordinateChangedEvent()
        {
            if (KoordinateChangedEvent != null)
            {
                KoordinateChangedEventArgs newArgs = new KoordinateChangedEventArgs(
                    m_ViewModel.KostraRaster.GetLCCPunktVonKartenKoordinaten(new System.Windows.Point(m_LastClickPointModell.X, m_LastClickPointModell.Y)),
                    KoordinatenSystem.LCC);

                KoordinateChangedEvent(this, newArgs);
            }
        }

        /// <summary>
        /// Stores the click point first for every button, because the context menu and the
        /// coordinate event read it later. A left click selects a cell only when no MapBox tool is
        /// active, so it does not select while panning.
        /// </summary>
        private void view_MouseDown(Coordinate worldPos, System.Windows.Forms.MouseEventArgs eventArgs)
        {
            m_LastClickPointModell = new System.Windows.Point(worldPos.X, worldPos.Y);

            if (eventArgs.Button == System.Windows.Forms.MouseButtons.Left
                && this.SharpmapKarte.ActiveTool == SharpMap.Forms.MapBox.Tools.None)
            {
                if (m_shapeRaster.SelectRasterByKoord(m_LastClickPointModell) == KostraGitterLayer.RasterfeldVisualState.Visible)
                {
                    UpdateKostraKoordinateFromRasterfeldClick();
                    this.GotoKoordinate(KoordinatenSystem.LCC,
                        new System.Windows.Point(this.m_KostraKoordinate.LCCRechtswert, this.m_KostraKoordinate.LCCHochwert), 1);
                }
            }
            else if(eventArgs.Button == System.Windows.Forms.MouseButtons.Right)
            {
                // The menu opens at the click's pixel position within the MapBox.
                this.contextMenuView.Show(SharpmapKarte, new System.Drawing.Point(eventArgs.X, eventArgs.Y));
            }
            else if (eventArgs.Button == System.Windows.Forms.MouseButtons.Middle)
            {
                m_ViewModel.AddAction(MapViewModel.MapControlAction.Pan);
            }
        }

        /// <summary>
        /// Ends the pan started on the middle press by toggling the tool off again.
        /// </summary>
        private void view_MouseUp(Coordinate worldPos, System.Windows.Forms.MouseEventArgs eventArgs)
        {
            if (eventArgs.Button == System.Windows.Forms.MouseButtons.Middle)
            {
                m_ViewModel.AddAction(MapViewModel.MapControlAction.Pan);
            }
        }

        /// <summary>
        /// Builds the whole map when the DataContext becomes a MapViewModel; any other value leaves
        /// the control as it is. The order matters: the view model must be set before InitLayer
        /// reads its flags and raster, and ZoomToFit then replaces the startup cell zoom with the
        /// full extent while the cell stays selected.
        /// </summary>
        private void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            m_ViewModel = this.DataContext as MapViewModel;

            if (m_ViewModel == null)
                return;

            m_KostraKoordinate = m_ViewModel.Koordinaten;
            m_ViewModel.PropertyChanged += m_ViewModel_PropertyChanged;

            // Resets the static zoom state, which all instances of this control share.
            CurrentZoom = MaxZoom = 1;
            InitLayer();
            ZoomToFit();
            SharpmapKarte.Refresh();

        }
        /// <summary>
        /// Theme toggles find their layer by name, flip it and copy the new state into the matching
        /// view model flag, so the flags stay in step with the map; a missing layer does nothing.
        /// </summary>
        private void ToggleFliessgewasserLayer()
        {
            ILayer l = SharpmapKarte.Map.VariableLayers.FirstOrDefault(bl => bl.LayerName == "FliessGewaesser");
            if (l == null)
                return;

            l.Enabled = !l.Enabled;
            m_ViewModel.KartenthemaFliessgewaesserActive = l.Enabled;
            SharpmapKarte.Refresh();
        }

        private void ToggleStehGewaesserLayer()
        {
            ILayer l = SharpmapKarte.Map.VariableLayers.FirstOrDefault(bl => bl.LayerName == "StehendeGewaesser");
            if (l == null)
                return;

            l.Enabled = !l.Enabled;
            m_ViewModel.KartenthemaStehendeGewaesserActive = l.Enabled;
            SharpmapKarte.Refresh();
        }

        private void ToggleBABLayer()
        {
            ILayer l = SharpmapKarte.Map.VariableLayers.FirstOrDefault(bl => bl.LayerName == "BAB");
            if (l == null)
                return;

            l.Enabled = !l.Enabled;
            m_ViewModel.KartenthemaBABActive = l.Enabled;
            SharpmapKarte.Refresh();
        }
        private void ToggleMeerLayer()
        {
            ILayer l = SharpmapKarte.Map.VariableLayers.FirstOrDefault(bl => bl.LayerName == "Meer");
            if (l == null)
                return;

            l.Enabled = !l.Enabled;
            m_ViewModel.KartenthemaMeereActive = l.Enabled;
            SharpmapKarte.Refresh();
        }

        private void ToggleLaenderLayer()
        {
            ILayer l = SharpmapKarte.Map.VariableLayers.FirstOrDefault(bl => bl.LayerName == "Bundeslaender");
            if (l == null)
                return;

            l.Enabled = !l.Enabled;
            m_ViewModel.KartenthemaLandesgrenzenActive = l.Enabled;
            SharpmapKarte.Refresh();
        }

        /// <summary>
        /// The payload carries Dauer, WKZ and Model. A Dauer and WKZ of 0 form the name '0_0',
        /// which hides the colour map; any other pair rebuilds it. For Dauer 60 and WKZ 100 the
        /// name is '60_100', and the cells are coloured anew whether the layer was on or off.
        /// </summary>
        private void ToggleKostraShapeRaster(object data)
        {
            int dauer = (int)((dynamic)data).Dauer;
            int wkz = (int)((dynamic)data).WKZ;
            string rasterLayerName = this.CreateKOSTRAKarteLayerName(dauer, wkz);
            if (!KOSTRAFarbKarteLayer.Enabled)
            {
                if (rasterLayerName != "0_0")
                    this.UpdateKostraKarte(((dynamic)data).Model, dauer, wkz);
            }
            else
            {
                if (rasterLayerName == "0_0")
                    KOSTRAFarbKarteLayer.Enabled = false;
                else
                    this.UpdateKostraKarte(((dynamic)data).Model, dauer, wkz);
            }

            SharpmapKarte.Refresh();
        }

        /// <summary>
        /// When the grid is off, it is rebuilt from the current cells, which also enables it; when
        /// it is on, it is only hidden.
        /// </summary>
        private void ToggleKostraGitterRaster()
        {
            if (!RasterLayer.Enabled)
                UpdateKostraRaster();
            else
                RasterLayer.Enabled = !RasterLayer.Enabled;
            SharpmapKarte.Refresh();
        }

        /// <summary>
        /// Selects the cell in the grid layer only; no outline layer or zoom follows.
        /// </summary>
        private void MarkiereRasterfeld(global::KostraSOLNEREX.Data.RasterFeldShape rfs)
        {
            m_shapeRaster.SelectRaster(rfs);
        }

        /// <summary>
        /// Colours every cell by its mean value for the given duration and return period. Each cell
        /// becomes a closed polygon row with a running oid and its class colour; the layer draws
        /// from a table provider keyed on oid and styles each row through GetStyleMethod.
        /// </summary>
        private void UpdateKostraKarte(MainWindowViewModel model, int dauer, int wkz)
        {
            // Class intervals for this pair; GetColorForValue places each cell value in one of
            // them.
            KOSTRAKlassenListe list = global::KostraSOLNEREX.Data.KOSTRAKlassen.GetColorIntervals(dauer, wkz);

            var table = new FeatureDataTable();
            table.Columns.Add("oid", typeof(uint));
            table.Columns.Add("color", typeof(Color));
            uint cnt = 0;
            // Reset so that styles are cloned afresh for the new colours; this also drops the grid
            // layer's cached style, which GetStyleMethod recreates on demand.
            StyleDict = new Dictionary<Color, VectorStyle>();

            foreach (KeyValuePair<string, global::KostraSOLNEREX.Data.RasterFeldShape> kvp in m_shapeRaster.Krs.Rasterfelder)
            {
                // Zahlenwert ermitteln 
                global::KostraSOLNEREX.Data.RasterFeldShape rfs = kvp.Value;
                // Looked up by the cell's column and row.
                double value = GrunddatenManager.Instance.GetKartenMittelwerteForCell(rfs.Spalte, rfs.Zeile, dauer, wkz);
                Color color = list.GetColorForValue(value);

                FeatureDataRow row = table.NewRow();
                // Coordinate1 is repeated at the end so the ring is closed, as CreatePolygon
                // requires.
                row.Geometry =
                    Map.Factory.CreatePolygon(new Coordinate[]
                    {
                        rfs.Coordinate1,
                        rfs.Coordinate2,
                        rfs.Coordinate3,
                        rfs.Coordinate4,
                        rfs.Coordinate1
                    });
                // oid counts up from 0 in cell order and serves as the key column of
                // DataTablePolygon.
                row.SetField(0, cnt++);
                row.SetField(1, color);
                table.AddRow(row);
            }

            KOSTRAFarbKarteLayer.DataSource =
                new DataTablePolygon(table, "oid");
            KOSTRAFarbKarteLayer.Theme = new CustomTheme(GetStyleMethod);

            KOSTRAFarbKarteLayer.Enabled = true;

            // DEBUGGING
            if (KOSTRAintern())
            {
                // Nach Bild exportieren 
                var fileName = $"{dauer}_{wkz}.png";

                // When the KOSTRAintern variable is set to 1, this layer alone is rendered at the
                // map's pixel size to a PNG named after the pair, such as '60_100.png', in the
                // user's Personal folder; a file of that name is replaced.
                string personalFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(this.Map.Size.Width, this.Map.Size.Height))
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    KOSTRAFarbKarteLayer.Render(graphics, this.Map);
                    bitmap.Save(Path.Combine(personalFolder, fileName));
                }
            }
            SharpmapKarte.Refresh();
        }

        /// <summary>
        /// True only when the environment variable holds '1', with surrounding spaces ignored; an
        /// unset, empty or other value gives false.
        /// </summary>
        public static bool KOSTRAintern()
        {
            string env = Environment.GetEnvironmentVariable("KOSTRAintern");
            return !string.IsNullOrEmpty(env) && env.Trim() == "1";
        }

        /// <summary>
        /// Builds the grid lines: one transparent polygon per cell, so only the outline of
        /// ParentStyle is drawn. All rows share Color.Transparent and so use a single cached style.
        /// </summary>
        private void UpdateKostraRaster()
        {
            var table = new FeatureDataTable();
            table.Columns.Add("oid", typeof(uint));
            table.Columns.Add("color", typeof(Color));

            uint cnt = 0;
            StyleDict = new Dictionary<Color, VectorStyle>();
            foreach (KeyValuePair<string, global::KostraSOLNEREX.Data.RasterFeldShape> kvp in m_shapeRaster.Krs.Rasterfelder)
            {
                global::KostraSOLNEREX.Data.RasterFeldShape rfs = kvp.Value;
                Color color = Color.Transparent;

                FeatureDataRow row = table.NewRow();
                row.Geometry =
                    Map.Factory.CreatePolygon(new Coordinate[]
                    {
                        rfs.Coordinate1,
                        rfs.Coordinate2,
                        rfs.Coordinate3,
                        rfs.Coordinate4,
                        rfs.Coordinate1
                    });
                row.SetField(0, cnt++);
                row.SetField(1, color);
                table.AddRow(row);
            }

            RasterLayer.DataSource =
                new DataTablePolygon(table, "oid");
            RasterLayer.Theme = new CustomTheme(GetStyleMethod);

            RasterLayer.Enabled = true;

            SharpmapKarte.Refresh();
        }

        /// <summary>
        /// Joins duration and return period; 15 and 10 give '15_10'.
        /// </summary>
        private string CreateKOSTRAKarteLayerName(int dauer, int wkz)
        {
            return $"{dauer}_{wkz}";
        }

        /// <summary>
        /// Theme callback for both cell layers: reads the colour from the second column and returns
        /// its cached style, cloning ParentStyle with a new fill the first time a colour appears.
        /// Color equality also compares names, so a named colour and an equal ARGB value get
        /// separate styles.
        /// </summary>
        private global::SharpMap.Styles.Style GetStyleMethod(FeatureDataRow row)
        {
            Color color = (Color)row.ItemArray[1];

            // Schon im Dictionary?
            if (StyleDict.ContainsKey(color))
                return StyleDict[color];

            // Style per Clonen erstellen
            VectorStyle sty = this.ParentStyle.Clone();
            sty.Fill = new SolidBrush(color);
            StyleDict.Add(color, sty);

            return sty;
        }

        private void ToggleGemeindenLayer()
        {
            ILayer l = SharpmapKarte.Map.VariableLayers.FirstOrDefault(bl => bl.LayerName == "Gemeinden");
            if (l == null)
                return;

            l.Enabled = !l.Enabled;
            m_ViewModel.KartenthemaGemeindegrenzenActive = l.Enabled; 
            SharpmapKarte.Refresh();
        }

        private void ToggleKreisLayer()
        {
            ILayer l = SharpmapKarte.Map.VariableLayers.FirstOrDefault(bl => bl.LayerName == "Kreise");
            if (l == null)
                return;

            l.Enabled = !l.Enabled;
            m_ViewModel.KartenthemaKreisgrenzenActive = l.Enabled;
            SharpmapKarte.Refresh();
        }

        private void TogglePLZLayer()
        {
            ILayer l = SharpmapKarte.Map.VariableLayers.FirstOrDefault(bl => bl.LayerName == "PLZ");
            if (l == null)
                return;

            l.Enabled = !l.Enabled;
            m_ViewModel.KartenthemaPLZBezirkeActive = l.Enabled;
            SharpmapKarte.Refresh();
        }

        /// <summary>
        /// Uses the field directly instead of a lookup by name; otherwise it behaves like the other
        /// theme toggles.
        /// </summary>
        private void ToggleSiedlungenLayer()
        {
            siedlungShapeLayer.Enabled = !siedlungShapeLayer.Enabled;
            m_ViewModel.KartenthemaSiedlungsflaechenActive = siedlungShapeLayer.Enabled;
            SharpmapKarte.Refresh();
        }

        /// <summary>
        /// Parses the name case-sensitively into the Bundesland enum, and an unknown name does
        /// nothing; ZoomIdx is left unchanged here.
        /// </summary>
        private void ZoomFitBULA(string bula)
        {
            global::KostraSOLNEREX.Data.Bundesland bl;

            if (!Enum.TryParse(bula, out bl))
                return; 

            // Bounding-Box des Bundeslandes bestimmen
            Envelope env = Positions.GetBundeslandEnv(bl);

            // Zoomen
            SharpmapKarte.Map.ZoomToBox(env);
            SharpmapKarte.Refresh();
        }

        /// <summary>
        /// The MapBox zooms on its own with the wheel, so the step index is marked unknown and
        /// recomputed from the view before the next step.
        /// </summary>
        private void SharpmapKarte_OnMouseWheel(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            ZoomIdx = null;
        }
    }
}
