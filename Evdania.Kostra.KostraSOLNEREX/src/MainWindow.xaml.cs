/*
 * Sets up the main window and routes a chosen place into the MainWindowViewModel held in
 * DataContext. The constructor sets the title for licensed or demo mode, restores the saved window
 * placement, and subscribes to the map's coordinate and zoom events. It then clears the init flag
 * so the list handlers start reacting. A place arrives by a map click (new LCC coordinate, Ort
 * cleared), a selection in lbSelectedOrte, or a double click in lbLetzteOrte. Both list handlers
 * use m_bAutoChangingSelection to clear their own selection without assigning Ort a second time.
 */
#region using
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Media3D;
using System.Windows.Shapes;
using System.Windows.Input;
using System.Windows.Forms;

using Evdania.Kostra.Common;
using Evdania.Kostra.KostraSOLNEREX.Common;
using Evdania.Kostra.KostraSOLNEREX.Map;
using Evdania.Kostra.KostraSOLNEREX.Properties;
using Evdania.Kostra.KostraSOLNEREX.ViewModels;
using KostraSOLNEREX.Data;
using Rectangle = System.Windows.Shapes.Rectangle;
#endregion


namespace Evdania.Kostra.KostraSOLNEREX
{
  public partial class MainWindow
  {
    /// <summary>
    /// Gibt an, ob die Ortssuche bei Klick in den Listoboxen unterbunden werden soll. Wird benötigt für das automatische Zurücksetzen der Ortsauswahlen in den Listboxen rechts.
    /// </summary>
    private bool m_bAutoChangingSelection;

    /// <summary>
    /// Gibt an, ob das Fenster noch initialisiert wird.
    /// </summary>
    public bool m_bOnInit = true;

    /// <summary>
    /// Standardkonstruktor der MainWindow-Klasse.
    /// </summary>
    public MainWindow()
    {
      InitializeComponent();

      // The demo flag is read once and used twice: for the title and for the height of grid row 1.
      var bIsDemo = LizenzManager.Instance.IsDemo;

        var version = HelperClassGeneral.AssemblyFileVersion;

      this.Title = String.Format(Properties.Resources.Titel, version.Major, version.Minor);

      if (bIsDemo)
      {
        // The demo title replaces the normal one; both format strings receive the same Major and
        // Minor values.
        this.Title = String.Format(Properties.Resources.TitelDemo, version.Major, version.Minor);
      }

      Logger.Log.Info("Programmstart");

      WindowHelper.RestoreMainWindow(this, MinWidth, MinHeight);

      Karte.KoordinateChangedEvent += Karte_KoordinateChanged;

        // we have to check whether .Net 4.6 is installed, because the language support for neutral lanuages don't work if not
        RegistryCheck.CheckNet46InRegistry();

      // Row 1 is declared with height 0 in the markup, so it stays hidden unless demo mode opens
      // it to 33 units.
      if (bIsDemo)
      {
        // Zeilenhöhe im Demomodus anpassen
        mainGrid.RowDefinitions[1].Height = new GridLength(33.0);
      }

      // Zoomänderungen der Karte überwachen
      Karte.SharpmapKarte.MapZoomChanged += SharpmapKarteOnMapZoomChanged;

      // ListBoxen löschen
      OnInit = false;
    }

    /// <summary>
    /// The map is never left below zoom 10000: for example, zoom 5000 triggers SetZoomToMin, while
    /// exactly 10000 does not.
    /// </summary>
    private void SharpmapKarteOnMapZoomChanged(double zoom)
    {
      if (zoom < 10000)
      {
        Karte.SetZoomToMin();
      }
    }

    /// <summary>
    /// Gibt an, ob das Fenster noch initialisiert wird. Beim Setzen wird die Auswahl der letzten Orte zurückgesetzt.
    /// </summary>
    public bool OnInit
    {
      get { return m_bOnInit; }
      set
      {
        // Every assignment clears the lbLetzteOrte selection, including the constructor's final
        // OnInit = false.
        lbLetzteOrte.SelectedItem = null;
        m_bOnInit = value;
      }
    }

    /// <summary>
    /// Speichert die Position des Hauptfensters.
    /// </summary>
    public void SaveWndPosition()
    {
      WindowHelper.SaveMainWindow(this);
    }

    #region EventHandler
    /// <summary>
    /// EventHandler zum Abfangen des KoordinateChanged-Ereignisses der Karte.
    /// </summary>
    /// <param name="sender">Absender</param>
    /// <param name="e">Event Parameter</param>
    private void Karte_KoordinateChanged(object sender, KoordinateChangedEventArgs e)
    {
      // Setzen der X und Y-Koordinate, wenn in der Karte der Wert sich ändert, diese wiederum aktualisiert den Ort mit dieser Koordinate.
      ((MainWindowViewModel)DataContext).Koordinaten.LCCKoordinate = new Point(e.NewPosition.X, e.NewPosition.Y);
      ((MainWindowViewModel)DataContext).Ort = null;
    }

    /// <summary>
    /// EventHandler zum Abfangen des Close-Ereignisses.
    /// </summary>
    /// <param name="sender">Absender</param>
    /// <param name="e">Event Parameter</param>
    private void RibbonWindow_Closing(object sender, CancelEventArgs e)
    {
      // The position is saved before QuitLicence; the close is never cancelled here, so both calls
      // run on every close.
      WindowHelper.SaveMainWindow(this);
      LizenzManager.Instance.QuitLicence();
    }

    /// <summary>
    /// Fenster wird geladen, aktuellen Ort aktuauisieren
    /// </summary>
    /// <param name="sender">Aufrufendes Objekt</param>
    /// <param name="e">Lademodus als Parameter</param>
    private void RibbonWindow_Loaded(object sender, RoutedEventArgs e)
    {
      // refresh of active ListView
      ctlErgebnisanzeige.Refresh();

      // resresh of active Ort 
      try
      {
        ((MainWindowViewModel)DataContext).Ort = null;
      }
      catch (Exception)
      {
      }
    }

    /// <summary>
    /// Ereignis-Handler für das Event-Key-Down.
    /// </summary>
    /// <param name="sender">Veranlassendes Objekt</param>
    /// <param name="e">KeyEvent Objekt</param>                    
    // ReSharper disable once UnusedMember.Local
    private void RibbonWindow_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
    {

      // Only F1 is handled; without a MainWindowViewModel as DataContext the key is ignored.
      if (e.Key == Key.F1)
      {
        MainWindowViewModel viewModel = DataContext as MainWindowViewModel;
        if (viewModel != null) viewModel.mnuHilfeIndex_Click();
      }
    }

    /// <summary>
    /// Events-Behandlung beim gewählten Ort
    /// </summary>
    /// <param name="sender">Sender-Objekt</param>
    /// <param name="e">EventArgs</param>
    private void lbSelectedOrte_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      // wenn nicht fertig initialisiert --> nichts tun
      if (OnInit) return;

      var mainVM = DataContext as MainWindowViewModel;
      if (mainVM != null)
      {
        var ort = lbSelectedOrte.SelectedItem as Ort;
        // This runs before the flag check, so the nested call caused by clearing the selection
        // also writes here. For example, picking A sets ListboxSelectedOrt and Ort to A; clearing
        // then sets ListboxSelectedOrt to null while Ort stays A.
        mainVM.ListboxSelectedOrt = ort;

        if (m_bAutoChangingSelection) return;

        mainVM.Ort = ort;
        // autom. Vorauswahl entfernen
        m_bAutoChangingSelection = true;
        // Clearing the selection raises SelectionChanged again; the flag makes that nested call
        // return before it reaches the Ort assignment.
        lbSelectedOrte.SelectedItem = null;
        m_bAutoChangingSelection = false;
      }
    }

    /// <summary>
    /// Events-Behandlung beim gewählten Ort
    /// </summary>
    /// <param name="sender">Sender-Objekt</param>
    /// <param name="e">EventArgs</param>
    private void lbLetzteOrte_MouseDoubleClick(object sender, MouseButtonEventArgs e)
    {
      // wenn nicht fertig initialisiert --> nichts tun
      if (OnInit) return;

      var mainVM = DataContext as MainWindowViewModel;
      if (mainVM != null)
      {
      // A double click that leaves no entry selected gives null, which is then passed on as the
      // new Ort.
      var ort = lbLetzteOrte.SelectedItem as Ort;
        mainVM.ListboxSelectedOrt = ort;

        if (m_bAutoChangingSelection) return;

      mainVM.Ort = ort;
        // autom. Vorauswahl entfernen
        m_bAutoChangingSelection = true;
        // The selection is cleared after the place is applied, so the list does not keep a
        // pre-selected entry.
        lbLetzteOrte.SelectedItem = null;
        m_bAutoChangingSelection = false;
      }
    }

    #endregion
  }
}
