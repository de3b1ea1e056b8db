/*
 * Main ribbon window that hosts the map, the place search and the result display. The constructor
 * sets the title from the assembly version and the demo licence flag, restores the saved window
 * position, passes coordinates picked on the map to the view model, opens the demo banner row and
 * enforces a minimum map zoom. The view model is read from DataContext, which is set outside this
 * class, and every handler that needs it returns quietly when it is not a MainWindowViewModel.
 * Closing saves the window position and returns the licence, and F1 opens the help index through
 * the view model.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using Evdania.Kostra.Common;
using Evdania.Kostra.KostraSOLNEREX.Common;
using Evdania.Kostra.KostraSOLNEREX.Controls;
using Evdania.Kostra.KostraSOLNEREX.Map;
using Evdania.Kostra.KostraSOLNEREX.Properties;
using Evdania.Kostra.KostraSOLNEREX.ViewModels;
using KostraSOLNEREX.Data;
using MessageBox = System.Windows.MessageBox;

namespace Evdania.Kostra.KostraSOLNEREX.Windows
{
    /// <summary>
    /// Interaction logic for WndMain.xaml
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// Every assignment clears the selection in lbLetzteOrte, whatever value is set; writing
        /// the public field directly skips this.
        /// </summary>
        public bool OnInit
        {
            get { return m_bOnInit; }
            set
            {
                lbLetzteOrte.SelectedItem = null;
                m_bOnInit = value;
            }
        }
        public bool m_bOnInit = true;

        private bool m_bAutoChangingSelection;

        public MainWindow()
        {
            InitializeComponent();

            var isDemo = LizenzManager.Instance.IsDemo;

            var version = HelperClassGeneral.AssemblyFileVersion;

            // The resource string receives the major and minor version as its first two format
            // arguments; in demo mode the demo title replaces it.
            Title = string.Format(Properties.Resources.Titel, version.Major, version.Minor);
            if (isDemo)
            {
                // DEMO-Version, Text anpassen
                Title = string.Format(Properties.Resources.TitelDemo, version.Major, version.Minor);
            }

            Logger.Log.Info("Programmstart");

            // Fensterposition wie gespeichert wiederherstellen, Grundeinstellungen falls Speicherung fehlschlägt
            WindowHelper.RestoreMainWindow(this, MinWidth, MinHeight);

            //Gibt es Änderungen im Koordinatenbereich, muss das dem Viewmodel mitgeteilt werden.
            Karte.KoordinateChangedEvent += Karte_KoordinateChanged;
            
            // Prüfe die vorhandene Net46Version auf die mindestens verlangte
            RegistryCheck.CheckNet46InRegistry();

            // Row 1 is declared with height 0 in the markup, so it stays hidden unless demo mode
            // gives it 33 units for the demo text.
            if (isDemo)
            {
                // Zeile 1 ist das eigentliche Fenster, falls Demo ist: Demotext vor den Inhalt schreiben
                mainGrid.RowDefinitions[1].Height = new System.Windows.GridLength(33);
            }

            //Die Karte zeichnet im Fenster und asynchron in den Puffer. Dadurch ist nicht gewährleistet, dass
            //der State für Verschiebung/Zoom erst gesetzt bzw. gelöscht wird, wenn die Karte gezeichnet wurde.
            //Der Event MapImageLoaded wird nur nach Aufruf von Refresh ausgelöst und soll vom MapComponent nicht
            //benutzt werden, weil es die Karte auch nur in den Puffer zeichnen soll.
            //Deshalb wird hier der Event der SharpmapKarte genutzt.
            Karte.SharpmapKarte.MapZoomChanged += SharpmapKarteOnMapZoomChanged;
            // Runs after InitializeComponent, so lbLetzteOrte exists when the setter clears its
            // selection.
            OnInit = false;

            // Falls noch kein ExportPfad gesetzt: Standardpfad für Exports setzen
            if (string.IsNullOrEmpty(Settings.Default.ExportPfad))
            {
                // The documents folder becomes the default only when no export path has been
                // stored yet; an existing path is never overwritten.
                Settings.Default.ExportPfad = Settings.Default.KOSTRADocumentsFolder;
                Settings.Default.Save(); // verhindert den annoying Popup Schließ-Dialog mit Dialogänderungsfrage
            }
        }

        private void SharpmapKarteOnMapZoomChanged(double zoom)
        {
            // Mindestzoomniveau einhalten
            if (zoom < 10000)
            {
                // Any zoom below 10000 snaps back to the minimum: a zoom of 8000 calls
                // SetZoomToMin, while 10000 itself is accepted.
                Karte.SetZoomToMin();
            }
        }

        private void Karte_KoordinateChanged(object sender, KoordinateChangedEventArgs e)
        {
            var viewModel = DataContext as MainWindowViewModel;
            if (viewModel == null)
            {
                return;
            }

            // Stores the map position as the coordinate and then clears Location, so the view
            // model no longer holds a place for this position.
            viewModel.Koordinaten.LCCKoordinate = new Point(e.NewPosition.X, e.NewPosition.Y);
            viewModel.Location = null;
        }

        public void SaveWndPosition()
        {
            WindowHelper.SaveMainWindow(this);
        }

        private void RibbonWindow_Closing(object sender, CancelEventArgs e)
        {
            // Fensterposition speichern
            WindowHelper.SaveMainWindow(this);

            // Lizenz zurückgeben
            LizenzManager.Instance.QuitLicence();
        }

        private void RibbonWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Runs before the view model check, so the result display is refreshed even without a
            // MainWindowViewModel.
            ctlErgebnisanzeige.Refresh();
            var viewModel = DataContext as MainWindowViewModel;
            if (viewModel == null)
            {
                return;
            }

            viewModel.Location = null;
        }

        /// <summary>
        /// Falls die Taste F1 gedrückt wird, das Fenster Hilfeindex öffnen
        /// </summary>
        /// <param name="sender">Der Aufrufende</param>
        /// <param name="e">Die Eventargs</param>
        private void RibbonWindow_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.F1)
            {
                var viewmodel = this.DataContext as MainWindowViewModel;
                viewmodel?.mnuHilfeIndex_Click();
            }
        }

        /// <summary>
        /// Sucht bei jeder Eingabe die Orte bzw. PLZ-Gebiete zum Muster.
        /// </summary>
        private void txtOrtsMuster_TextChanged(object sender, TextChangedEventArgs e)
        {
            var viewModel = DataContext as MainWindowViewModel;
            viewModel?.SucheOrte(txtOrtsMuster.Text);
        }

        /// <summary>
        /// Events-Behandlung beim gewählten Ort
        /// </summary>
        /// <param name="sender">Sender-Objekt</param>
        /// <param name="e">EventArgs</param>
        private void lbSelectedOrte_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            OrtAusListeWaehlen(lbSelectedOrte);
        }

        /// <summary>
        /// Events-Behandlung beim gewählten Ort
        /// </summary>
        /// <param name="sender">Sender-Objekt</param>
        /// <param name="e">EventArgs</param>
        private void lbLetzteOrte_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            OrtAusListeWaehlen(lbLetzteOrte);
        }

        /// <summary>
        /// Übergibt den in der Liste gewählten Ort dem Viewmodel und hebt die Auswahl wieder auf.
        /// </summary>
        private void OrtAusListeWaehlen(System.Windows.Controls.ListBox liste)
        {
            // wenn nicht fertig initialisiert --> nichts tun
            if (OnInit) return;

            var mainVM = DataContext as MainWindowViewModel;
            if (mainVM != null)
            {
                var location = liste.SelectedItem as Location;
                mainVM.ListboxSelectedOrt = location;

                if (m_bAutoChangingSelection) return;

                mainVM.Location = location;
                // autom. Vorauswahl entfernen
                m_bAutoChangingSelection = true;
                liste.SelectedItem = null;
                m_bAutoChangingSelection = false;
            }
        }
    }
}
