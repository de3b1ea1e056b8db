/*
 * Turns the place list from Orte.Instance into a pair of SharpMap layers, one drawing name labels
 * and one drawing point symbols, both fed from the same DataTablePoint provider. The constructor
 * picks a subset by display mode or by the ortslagen flag and fills a DataTable with it. It then
 * adds both layers to the collection, so that toggling or enabling acts on the pair.
 * KostraGitterLayer is a vector layer over a KostraRasterShape that passes cell selection requests
 * on to that raster.
 */
namespace Evdania.Kostra.KostraSOLNEREX.Map.Layers
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Linq;

    using GeoAPI.Geometries;

    using SharpMap;
    using SharpMap.Data;
    using SharpMap.Data.Providers;
    using SharpMap.Layers;
    using SharpMap.Styles;

    using global::KostraSOLNEREX.Data;
    using Evdania.Kostra.KostraSOLNEREX.SharpmapExt;

    using Evdania.Kostra.Common;
    using Evdania.Kostra.KostraSOLNEREX.Properties;

    #endregion

    public class OrteLayer : LayerCollection
    {
        #region Instanzvariablen

        private LabelLayer labelLayer;
        private VectorLayer symbolizerLayer;
        private readonly Font _font = new Font("Arial", 14);
        private Map _map;
        private bool _ortslagen;
        private EOrteDisplayMode _displayMode;

        /// <summary>
        /// Set to false once the chosen subset turns out empty; such an instance holds no
        /// sublayers.
        /// </summary>
        public bool IsValid { get; private set;  }

        public EOrteDisplayMode DisplayMode { get { return _displayMode; } }
        #endregion

        #region Eigenschaften

        #endregion

        #region Konstruktor und Destruktor

        public OrteLayer(Map map, bool ortslagen, EOrteDisplayMode displayMode)
        {
            this._ortslagen = ortslagen;
            this._displayMode = displayMode; 
            this._map = map;
            this.IsValid = true;

            // The two branches differ only in layer names and the blue label colour used for
            // Ortslagen; the subset and the symbol come from InitDataProvider and
            // GetSymbolizerForOrtsstufe, which read the same flag.
            if (!ortslagen)
            {
                var dataTable = this.InitDataProvider();
                // An empty subset is logged and marks the instance invalid; returning here leaves
                // both sublayers null and the collection empty.
                if (dataTable.Rows.Count == 0)
                {
                    Logger.Log.Error(string.Format("Keine Orte für {0}", displayMode));
                    this.IsValid = false;
                    return;
                }

                // The column names must match those InitDataProvider creates; both layers use this
                // one provider, so labels and symbols always cover the same places.
                var provider = new DataTablePoint(dataTable, "id", "x", "y");
                this.labelLayer = new SharpMap.Layers.LabelLayer(string.Format("LabelsOrteStufe{0}", this._displayMode))
                {
                    DataSource = provider,
                    LabelColumn = "name",
                    Style =
                                          {
                                              Font = this._font,
                                              CollisionDetection = false,
                                          },
                    SmoothingMode = SmoothingMode.AntiAlias
                };
                // Moves each label below its symbol instead of placing it on the point itself.
                this.labelLayer.LabelPositionDelegate += this.LabelPositionDelegate;


                this.symbolizerLayer = new SharpMap.Layers.VectorLayer(string.Format("MarkerOrteStufe{0}", this._displayMode))
                {
                    DataSource = provider,
                    SmoothingMode = SmoothingMode.HighSpeed,
                    Style = new VectorStyle { PointSymbolizer = this.GetSymbolizerForOrtsstufe() }
                };

                this.Add(this.labelLayer);
                this.Add(this.symbolizerLayer);
            }
            else
            {
                var dataTable = this.InitDataProvider();
                if (dataTable.Rows.Count == 0)
                {
                    Logger.Log.Error(string.Format("Keine Orte für {0}", displayMode));
                    this.IsValid = false;
                    return;
                }

                var provider = new DataTablePoint(dataTable, "id", "x", "y");
                this.labelLayer = new SharpMap.Layers.LabelLayer(
                    "LabelsOrtslagenStufe" + this._displayMode.ToString())
                {
                    DataSource = provider,
                    LabelColumn = "name",
                    Style =
                                          {
                                              Font = this._font,
                                              CollisionDetection = false,
                                              ForeColor = Color.DodgerBlue,
                                          },
                    SmoothingMode = SmoothingMode.AntiAlias
                };
                this.labelLayer.LabelPositionDelegate += this.LabelPositionDelegate;

                this.symbolizerLayer = new SharpMap.Layers.VectorLayer(
                    "MarkerOrtslagenStufe" + this._displayMode.ToString())
                {
                    DataSource = provider,
                    SmoothingMode = SmoothingMode.HighSpeed,
                    Style = new VectorStyle { PointSymbolizer = this.GetSymbolizerForOrtsstufe() } 
                };

                this.Add(this.labelLayer);
                this.Add(this.symbolizerLayer);
            }
            
        }
        #endregion

        #region Methoden

        /// <summary>
        /// Converts the place's world coordinate to image pixels, moves it 18 pixels down (image Y
        /// grows downward) and converts back, so the label sits 18 pixels below the symbol at any
        /// zoom; a place at pixel (400, 300) gets its label at (400, 318).
        /// </summary>
        private Coordinate LabelPositionDelegate(FeatureDataRow fdr)
        {
            var orig = this._map.WorldToImage(fdr.Geometry.Coordinate, false);
            var offset = new PointF(orig.X, orig.Y + 6 + 6 + 6);
            return new Coordinate(this._map.ImageToWorld(offset));
        }

        /// <summary>
        /// Builds a table with id, name, x and y columns from the filtered place list, numbering
        /// rows from 0 in list order.
        /// </summary>
        private DataTable InitDataProvider()
        {
            var dataTable = new DataTable("table");

            var colID = new DataColumn("id", typeof (int));
            var colName = new DataColumn("name", typeof (string));
            var colX = new DataColumn("x", typeof(double));
            var colY = new DataColumn("y", typeof(double));

            dataTable.Columns.Add(colID);
            dataTable.Columns.Add(colName);
            dataTable.Columns.Add(colX);
            dataTable.Columns.Add(colY);

            List<Ort> result = null;

             // With the ortslagen flag every entry with Ortsteil set is taken regardless of
             // population; otherwise entries with Ortsteil set are excluded and population bands
             // split the rest.
             if (this._ortslagen)
             {
                 result = Orte.Instance().Where(o => o.Ortsteil).ToList();
             }
             else
             {
                 // The bands are half-open, so each place lands in exactly one mode: 500000
                 // inhabitants falls under Ueber500k, 200000 under Ueber200k, and 199999 under one
                 // of the two lower modes depending on Stadtrecht.
                 switch (this._displayMode)
                 {
                     case EOrteDisplayMode.Ueber500k:
                         result = Orte.Instance().Where(o => o.Einwohner >= 500000 && !o.Ortsteil).ToList();
                         break;
                     case EOrteDisplayMode.Ueber200k:
                         result = Orte.Instance().Where(o => o.Einwohner >= 200000 && o.Einwohner < 500000 && !o.Ortsteil).ToList();
                         break;
                     case EOrteDisplayMode.Unter200kMitStadtrecht:
                         result = Orte.Instance().Where(o => o.Einwohner < 200000 && o.Stadtrecht && !o.Ortsteil).ToList();
                         break;
                     case EOrteDisplayMode.Unter200kOhneStadtrecht:
                         result = Orte.Instance().Where(o => o.Einwohner < 200000 && !o.Stadtrecht && !o.Ortsteil).ToList();
                         break;
                 }
             }

            var id = 0;

            // A display mode not matched by the switch leaves result null, which is logged here.
            if (result == null)
            {
                Logger.Log.Error("InitDataProvider: result ist null.");
            }

            foreach (var ort in result)
            {
                // LCCRechtswert goes into x and LCCHochwert into y, the columns DataTablePoint
                // reads as point coordinates.
                dataTable.Rows.Add(new object[] { id++, ort.Name, ort.LCCRechtswert, ort.LCCHochwert });
            }

            return dataTable;
        }

        /// <summary>
        /// Chooses the point symbol image and its scale for the current subset; both modes of
        /// 200000 inhabitants and more share one symbol, and the smallest places and Ortslagen are
        /// drawn at 0.25 instead of 0.33.
        /// </summary>
        private KOSTRAMapPointRenderer GetSymbolizerForOrtsstufe()
        {
            KOSTRAMapPointRenderer renderer = null; 
            if (this._ortslagen)
            {
                renderer = new KOSTRAMapPointRenderer();
                renderer.Symbol = Resources.MarkerOrtslagen;
                renderer.Scale = 0.25f;
                
            }
            else
            {
                switch (this._displayMode)
                {
                    case EOrteDisplayMode.Ueber500k:
                    case EOrteDisplayMode.Ueber200k:
                        renderer = new KOSTRAMapPointRenderer();
                        renderer.Symbol = Resources.OrteAb500k;
                        renderer.Scale = 0.33f;
                        break;
                    case EOrteDisplayMode.Unter200kMitStadtrecht:
                        renderer = new KOSTRAMapPointRenderer();
                        renderer.Symbol = Resources.OrteAb100k;
                        renderer.Scale = 0.33f;
                        break;
                    case EOrteDisplayMode.Unter200kOhneStadtrecht:
                        renderer = new KOSTRAMapPointRenderer();
                        renderer.Symbol = Resources.Orte;
                        renderer.Scale = 0.25f;
                        break;
                }
            }

            return renderer;
        }
      
        /// <summary>
        /// Flips each sublayer on its own, so if their states ever differ, toggling keeps them
        /// different; an invalid instance has neither and is left as it is.
        /// </summary>
        public void ToggleVisibility()
        {
            if (!this.IsValid)
                return;
            this.labelLayer.Enabled = !this.labelLayer.Enabled;
            this.symbolizerLayer.Enabled = !this.symbolizerLayer.Enabled;
        }

        /// <summary>
        /// Reads only the symbol layer's state but sets both sublayers, logging instead of failing
        /// for whichever is null.
        /// </summary>
        public bool Enabled
        {
            get
            {
                return this.symbolizerLayer != null && this.symbolizerLayer.Enabled;
            }
            set
            {
                if (this.symbolizerLayer != null)
                {
                    this.symbolizerLayer.Enabled = value;
                }
                else
                {
                    Logger.Log.Error("SymbolizerLayer ist null.");
                }

                if (this.labelLayer != null)
                {
                    this.labelLayer.Enabled = value;
                }
                else
                {
                    Logger.Log.Error("LabelLayer ist null.}");
                }
            }
        }
        #endregion

    }

    /// <summary>
    /// KOSTRA-Gitter-Kartenebene für ein KOSTRA-RasterShape
    /// </summary>
    // ReSharper disable once InconsistentNaming
    internal class KostraGitterLayer : VectorLayer
    {
        #region Ereignisse

        /// <summary>
        /// Outcome reported by SelectRasterByKoord.
        /// </summary>
        public enum RasterfeldVisualState
        {
            Visible,
            NotVisible
        }

        #endregion

        #region Eigenschaften

        /// <summary>
        /// Gets or sets the kostra raster.
        /// </summary>
        /// <value>The kostra raster.</value>
        public KostraRasterShape Krs { get; private set; }

        #endregion

        #region Konstruktoren

        /// <summary>
        /// Initializes a new instance of the <see cref="KostraGitterLayer" /> class.
        /// </summary>
        /// <param name="layerName">Name of the layer.</param>
        /// <param name="dataSource">The data source.</param>
        /// <param name="raster">The raster.</param>
        public KostraGitterLayer(string layerName, SharpMap.Data.Providers.IProvider dataSource, KostraRasterShape raster)
            : base(layerName, dataSource)
        {
            this.Krs = raster;
            // Subscribes to the raster passed in here, so its property changes reach
            // m_KostraRaster_PropertyChanged.
            this.Krs.PropertyChanged += this.m_KostraRaster_PropertyChanged;
        }

        #endregion

        #region Ereignisbehandlung

        /// <summary>
        /// Handles the PropertyChanged event of the m_KostraRaster control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.PropertyChangedEventArgs" /> instance containing the event data.</param>
        /// <exception cref="System.NotImplementedException"></exception>
        private void m_KostraRaster_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Property names other than the one case listed are ignored.
            switch (e.PropertyName)
            {
                case "DeleteItemfromSelection":
                    throw new NotImplementedException();
            }
        }
        #endregion

        #region Methoden

        /// <summary>
        /// Replaces the raster that SelectRaster and SelectRasterByKoord work on.
        /// </summary>
        public void RefreshKostraRaster(KostraRasterShape kostraRaster)
        {
            this.Krs = kostraRaster;
        }

        /// <summary>
        /// The selection is held by the raster itself; this layer only passes the cell on.
        /// </summary>
        public void SelectRaster(RasterFeldShape rfs)
        {
            this.Krs.SelectRasterfeld(rfs);
        }

        /// <summary>
        /// Asks the raster to find the cell at p. If none is found the result is NotVisible;
        /// otherwise an existing selection is cleared and reported as Visible, and an empty
        /// selection yields NotVisible.
        /// </summary>
        public RasterfeldVisualState SelectRasterByKoord(System.Windows.Point p)
        {
            RasterFeldShape selectedRaster;
            var gefunden = this.Krs.SelectRasterByKoord(p, out selectedRaster);
            if (!gefunden) return RasterfeldVisualState.NotVisible;
            if (this.Krs.SelectedRasterfelder.Any())
            {
                this.Krs.SelectedRasterfelder.Clear();
                return RasterfeldVisualState.Visible;
            }
            return RasterfeldVisualState.NotVisible;
        }
        #endregion
    }
}
