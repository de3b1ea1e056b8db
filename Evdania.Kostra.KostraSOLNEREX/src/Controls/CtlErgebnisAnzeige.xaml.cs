/*
 * Shows heavy-rain depths for the selected raster cell and its eight neighbours in a 3x3 grid of
 * cell controls, each with a lower, middle and upper value and a colour. The control listens to
 * the PropertyChanged event of the bound KostraRasterShape. When the selected fields or the map
 * legend change, Update reads duration and return period from the settings, computes three depths
 * per cell through GrunddatenManager and RegenSpendenFactory, and colours each cell by its middle
 * value. Refresh runs the same redraw on demand.
 */
using Evdania.Kostra.Common;
using Evdania.Kostra.KostraSOLNEREX.Controls;
using Evdania.Kostra.KostraSOLNEREX.ViewModels;
using KostraSOLNEREX.Data;
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Evdania.Kostra.KostraSOLNEREX.Controls
{
    /// <summary>
    /// Control for ausgabe of the results for rasterfields 
    /// </summary>
    public partial class CtlErgebnisAnzeige : UserControl
    {
        /// <summary>
        /// The default KostraRasterShape is one instance shared by every control of this type, and
        /// WPF does not run the change callback for a default value, so the Update handler is
        /// attached only once a raster is assigned.
        /// </summary>
        public static readonly DependencyProperty KostraRasterProperty = DependencyProperty.Register
                 ("KostraRaster", typeof(KostraRasterShape), typeof(CtlErgebnisAnzeige), new PropertyMetadata(new KostraRasterShape(), PropertyChangedDep));

        public static readonly DependencyProperty TitleDependencyProperty = DependencyProperty.Register
          ("Title", typeof(string), typeof(CtlErgebnisAnzeige), new PropertyMetadata("", PropertyChangedDep));

        public static readonly DependencyProperty EventAggregatorMVMProperty = DependencyProperty.Register
         ("EventAggregatorMVM", typeof(EventAggregator), typeof(CtlErgebnisAnzeige), new PropertyMetadata(new EventAggregator(), PropertyChangedDep));

        /// <summary>
        /// Read once in the constructor, so a licence change afterwards does not affect this
        /// control.
        /// </summary>
        private readonly bool m_isDemo;

        /// <summary>
        /// Konstruktor
        /// </summary>
        public CtlErgebnisAnzeige()
        {
            m_isDemo = LizenzManager.Instance.IsDemo;


            InitializeComponent();
            txtBeschreibung.Content = "Niederschlagshöhe [mm]";
        }

        /// <summary>
        /// Static callback shared by all three dependency properties; it forwards to the instance
        /// whose property changed.
        /// </summary>
        protected static void PropertyChangedDep(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            (obj as CtlErgebnisAnzeige).PropertyChanged(args);
        }

        /// <summary>
        /// Only a new KostraRaster matters: the handler is moved from the old raster to its
        /// PropertyChanged so later selection or legend changes redraw the grid, while Title and
        /// EventAggregatorMVM changes do nothing here.
        /// </summary>
        protected virtual void PropertyChanged(DependencyPropertyChangedEventArgs args)
        {
            if (args.Property.Name == "KostraRaster")
            {
                if (args.OldValue is KostraRasterShape alt)
                    alt.PropertyChanged -= SelectedRasterFelder_PropertyChanged;
                if (KostraRaster != null)
                {
                    KostraRaster.PropertyChanged += SelectedRasterFelder_PropertyChanged;
                }
            }
        }

        public KostraRasterShape KostraRaster
        {
            get
            {
                return (KostraRasterShape)GetValue(KostraRasterProperty);
            }
            set
            {
                SetValue(KostraRasterProperty, value);
            }
        }

        public string Title
        {
            get
            {
                return (string)GetValue(TitleDependencyProperty);
            }
            set
            {
                SetValue(TitleDependencyProperty, value);
            }
        }

        public EventAggregator EventAggregatorMVM
        {
            get
            {
                return (EventAggregator)GetValue(EventAggregatorMVMProperty);
            }
            set
            {
                SetValue(EventAggregatorMVMProperty, value);
            }
        }

        /// <summary>
        /// Returns the matching cell control or null; Update relies on the XAML names Zelle00 to
        /// Zelle22, first digit row, second digit column.
        /// </summary>
        private CtlZelleErgebenisAnzeige GetItemByName(string strName)
        {
            foreach (var c in TreeHelper.FindChildren<CtlZelleErgebenisAnzeige>(gridZellen))
            {
                if (c.Name == strName)
                {
                    return c;
                }
            }
            return null;
        }

        private void SelectedRasterFelder_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedRasterfelder" || e.PropertyName == "KartenLegende")
            {
                // Aktualisierung der Anzeige der Ergebnisse
                Update();
            }
        }

        /// <summary>
        /// Clears all three texts first so a null value shows as empty instead of the previous
        /// text; non-null values use the one-decimal format from the resources.
        /// </summary>
        private void UpdateErgebnisSquareValues(CtlZelleErgebenisAnzeige zelle, double? untererWert, double? mittlererWert, double? obererWert)
        {
            zelle.UntererWert = "";
            zelle.MittlererWert = "";
            zelle.ObererWert = "";

            if (untererWert != null)
            {
                zelle.UntererWert = untererWert.Value.ToString(Properties.Resources.ErgebnisFormatEineDezimalstelle);
            }

            if (mittlererWert != null)
            {
                zelle.MittlererWert = mittlererWert.Value.ToString(Properties.Resources.ErgebnisFormatEineDezimalstelle);
            }

            if (obererWert != null)
            {
                zelle.ObererWert = obererWert.Value.ToString(Properties.Resources.ErgebnisFormatEineDezimalstelle);
            }
        }

        /// <summary>
        /// Widerkehrzeit is parsed with int.Parse, so it must hold an integer string or a
        /// FormatException ends the update. Duration and return period come only from the settings,
        /// so changing them needs a call to Refresh.
        /// </summary>
        private void Update()
        {
            var iDauerstufe = (int)Properties.Settings.Default.Dauer;
            var iWiederkehrzeit = int.Parse(Properties.Settings.Default.Widerkehrzeit);
            var zelList = KOSTRAKlassen.GetColorIntervals(iDauerstufe, iWiederkehrzeit);
            var zellen = TreeHelper.FindChildren<CtlZelleErgebenisAnzeige>(gridZellen);

            // Values are shown only for exactly one selected field; with none or several, all nine
            // cells are greyed and their texts set to "0".
            if (KostraRaster.SelectedRasterfelder.Count == 1)
            {
                // alle 9 Felder sichtbar machen
                foreach (CtlZelleErgebenisAnzeige zelle in zellen)
                {
                    zelle.Visibility = Visibility.Visible;
                }

                // Zeile des ausgewählten Rasterfeldes
                RasterFeldShape rf = KostraRaster.SelectedRasterfelder.Values.ElementAt(0);

                // erstes rasterfeld von 3x3 Formation
                int iZeile = rf.Zeile - 1;
                // Top-left corner of the block: a selected field with Zeile 5 and Spalte 7 gives
                // (4, 6), so Zelle00 maps to (4, 6), Zelle11 to the selected field and Zelle22 to
                // (6, 8).
                int iSpalte = rf.Spalte - 1;

                for (int i = 0; i < 3; i++)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        string strName = string.Format("Zelle{0}{1}", i, j);
                        var zelle = GetItemByName(strName);

                        string key = RasterFeldShape.GetKey(iZeile + i, iSpalte + j);
                        RasterFeldShape r;

                        // Neighbours outside the data have no entry in Rasterfelder; they are
                        // greyed and their texts cleared.
                        if (KostraRaster.Rasterfelder.TryGetValue(key, out r))
                        {
                            var iZelle = iZeile + i;
                            var jZelle = iSpalte + j;

                            // The three keys differ only in class factor and source: factor 0.0
                            // from the atlas gives the lower value, the configured KlassenFaktor
                            // and KOSTRAGrundwertSource the middle value, factor 1.0 from the
                            // atlas the upper value.
                            var shkrZelle = new GrundSchluessel(iZelle, jZelle, MultiKlassenFaktor.GlobalFromValue(0.0), EKOSTRAGrundwertSource.KOSTRAATLAS);
                            var shkrZelleMitFq = new GrundSchluessel(iZelle, jZelle, MultiKlassenFaktor.GlobalFromValue(Properties.Settings.Default.KlassenFaktor), Properties.Settings.Default.KOSTRAGrundwertSource);

                            var shkrZelleOben = new GrundSchluessel(iZelle, jZelle, MultiKlassenFaktor.GlobalFromValue(1.0), EKOSTRAGrundwertSource.KOSTRAATLAS);

                            var regwZelle = RegenSpendenFactory.GetRegenSpenden(GrunddatenManager.Instance.GetZelleGrunddaten(shkrZelle), new double[] { iWiederkehrzeit }, new double[] { iDauerstufe }).GetRegenwertListe(iWiederkehrzeit);
                            var regwZelleMitFq = RegenSpendenFactory.GetRegenSpenden(GrunddatenManager.Instance.GetZelleGrunddaten(shkrZelleMitFq), new double[] { iWiederkehrzeit }, new double[] { iDauerstufe }).GetRegenwertListe(iWiederkehrzeit);

                            var regwZelleOben = RegenSpendenFactory.GetRegenSpenden(GrunddatenManager.Instance.GetZelleGrunddaten(shkrZelleOben), new double[] { iWiederkehrzeit }, new double[] { iDauerstufe }).GetRegenwertListe(iWiederkehrzeit);

                            // In demo mode the cell is grey and shows a fixed middle value
                            // whatever the data.
                            if (m_isDemo)
                            {
                                zelle.RectangleColor = Brushes.LightGray;
                                UpdateErgebnisSquareValues(zelle, null, 9999.9, null);
                            }
                            else
                            {
                                double hiu = regwZelle.GetHnForDauer(iDauerstufe);
                                double hmi = regwZelleMitFq.GetHnForDauer(iDauerstufe);
                                double hop = regwZelleOben.GetHnForDauer(iDauerstufe);

                                // Only the middle value decides the colour; its RGB parts are
                                // copied into a new brush.
                                if (zelList != null)
                                {
                                    var knownColor = zelList.GetColorForValue(hmi);
                                    zelle.RectangleColor = new SolidColorBrush(Color.FromRgb(knownColor.R, knownColor.G, knownColor.B));
                                }
                                else
                                {
                                    zelle.RectangleColor = Brushes.LightGray;
                                }

                                UpdateErgebnisSquareValues(zelle, hiu, hmi, hop);
                            }
                        }
                        else
                        {
                            // gibt es nicht im Datenbestand
                            zelle.RectangleColor = Brushes.LightGray;
                            UpdateErgebnisSquareValues(zelle, null, null, null);
                        }
                    }
                }
                // Makes WPF re-evaluate command CanExecute states after the redraw.
                CommandManager.InvalidateRequerySuggested();
            }
            else
            {
                foreach (CtlZelleErgebenisAnzeige zelle in zellen)
                {
                    zelle.RectangleColor = new SolidColorBrush(Colors.LightGray);
                    zelle.MittlererWert = "0";
                    zelle.UntererWert = "0";
                    zelle.ObererWert = "0";
                }
            }
        }

        /// <summary>
        /// Public redraw with current settings and raster, since the control itself reacts only to
        /// raster property changes.
        /// </summary>
        public void Refresh()
        {
            Update();
        }

        #region EventHandler

        private void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
        }

        #endregion
    }
}
