/*
 * The ribbon's view model. It keeps the coordinate entry state, passes ribbon commands on to the
 * main window view model, and copies map-theme flags from the map view model. The coordinate
 * textboxes bind KoordinateX/KoordinateY, which read the shared KostraKoordinate in the selected
 * system on first access and cache the result. GotoCoordinateCommand writes the cached or edited
 * pair back into that object and then asks the main window view model to navigate. Any change
 * event from the coordinate object drops the cache so the boxes read again. Theme flags flow one
 * way, from MapViewModel into this class.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using Evdania.Kostra.Common;
using Evdania.Kostra.KostraSOLNEREX.Common;
using KostraSOLNEREX.Data;

namespace Evdania.Kostra.KostraSOLNEREX.ViewModels
{

  /// <summary>
  /// Holds no map logic of its own. Everything except the coordinate caching and the theme-flag
  /// copies is handed to MainWindowViewModel through commands.
  /// </summary>
  public class RibbonViewModel : INotifyPropertyChanged
  {
    #region Member

    private MainWindowViewModel _mwvm;
    private MapViewModel _mapViewModel;

    /// <summary>
    /// Starts in UTM, so on startup the boxes show the UTM easting and northing and carry UTM
    /// labels.
    /// </summary>
    private KoordinatenSystem _koordinatenSystem = KoordinatenSystem.UTM;

    /// <summary>
    /// Each command field stays null until its property is first read. It is then created once and
    /// the same instance is returned afterwards.
    /// </summary>
    private DelegateCommand _gotoCoordinate;

    private DelegateCommand _toggleRaster;
    private DelegateCommand<String> _toggleKOSTRARaster;
    private DelegateCommand<String> _toggleKOSTRAKartenthema;
    private DelegateCommand<String> _kostraBULAZoom;
    private DelegateCommand _toggleBreitenLaengengrad;
    private DelegateCommand _showTableCommand;
    private DelegateCommand _showNiederschlagsSpenden;
    private DelegateCommand _showModellregen;
    private DelegateCommand _beenden;
    private DelegateCommand _zoomToFit;
    private DelegateCommand _zoomIn;
    private DelegateCommand _zoomOut;
    private DelegateCommand _pan;
    private DelegateCommand _fokus;
    private DelegateCommand _toggleOrtsstufe;
    private DelegateCommand _toggleOrtslage;
    private DelegateCommand _increaseOrtsstufe;
    private DelegateCommand _decreaseOrtsstufe;
    private DelegateCommand _showSettings;
    private DelegateCommand _showLizenzassistent;
    private DelegateCommand _showSolnerexHomepage;
    private DelegateCommand _showSolnerexAbschlussbericht;
    private DelegateCommand _showSolnerexRevisionsbericht;
    private DelegateCommand _showHomepage;
    private DelegateCommand _checkupdate;
    private DelegateCommand _showerrreport;
    private DelegateCommand _showAbout;
    private DelegateCommand _showHelp;

    /// <summary>
    /// Null means "not cached". The next read of KoordinateX/KoordinateY then fetches the current
    /// value from Koordinaten in the selected system. A non-null value is either that cached read
    /// or a value the user typed.
    /// </summary>
    private double? _koordinateX = null;
    private double? _koordinateY = null;

    /// <summary>
    /// Local copies of the MapViewModel theme flags. MapViewModelOnPropertyChanged is the only
    /// thing that updates them from the map side. Setting them here does not write back to
    /// MapViewModel.
    /// </summary>
    private bool _kartenthemaGemeindegrenzenActive;
    private bool _kartenthemaKreisgrenzenActive;
    private bool _kartenthemaPLZBezirkeActive;
    private bool _kartenthemaSiedlungsflaechenActive;
    private bool _kartenthemaLandesgrenzenActive;
    private bool _kartenthemaStehGewaesserActive;
    private bool _kartenthemaFliessgewaesserActive;
    private bool _kartenthemaMeereActive;
    private bool _kartenthemaBABActive;

    #endregion

    #region Konstruktor

    /// <summary>
    /// Both subscriptions are made here, so both objects must be non-null. From then on, any change
    /// to the shared coordinate or to a map theme updates this view model.
    /// </summary>
    public RibbonViewModel(MainWindowViewModel mwvm, KostraKoordinate kk, MapViewModel mapViewModel)
    {
      _mwvm = mwvm;
      _mapViewModel = mapViewModel;
      Koordinaten = kk;
      kk.PropertyChanged += kk_PropertyChanged;
      //Sollte sich ein Kartenthema Active im MapViewModel ändern, dann bekommen wir es hier mit!
      _mapViewModel.PropertyChanged += MapViewModelOnPropertyChanged;
    }

    /// <summary>
    /// Matches on exact property-name strings. A name that MapViewModel raises differently, or one
    /// not listed, is ignored, and the ribbon flag stays stale. Each case copies the current value
    /// and re-raises it under the same name, so ribbon toggles follow the map.
    /// </summary>
    private void MapViewModelOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
    {
      switch (propertyChangedEventArgs.PropertyName)
      {
        case "KartenthemaGemeindegrenzenActive":
          KartenthemaGemeindegrenzenActive = _mapViewModel.KartenthemaGemeindegrenzenActive;
          break;
        case "KartenthemaKreisgrenzenActive":
          KartenthemaKreisgrenzenActive = _mapViewModel.KartenthemaKreisgrenzenActive;
          break;
        case "KartenthemaPLZBezirkeActive":
          KartenthemaPLZBezirkeActive = _mapViewModel.KartenthemaPLZBezirkeActive;
          break;
        case "KartenthemaSiedlungsflaechenActive":
          KartenthemaSiedlungsflaechenActive = _mapViewModel.KartenthemaSiedlungsflaechenActive;
          break;
        case "KartenthemaLandesgrenzenActive":
          KartenthemaLandesgrenzenActive = _mapViewModel.KartenthemaLandesgrenzenActive;
          break;
        case "KartenthemaStehendeGewaesserActive":
          KartenthemaStehendeGewaesserActive = _mapViewModel.KartenthemaStehendeGewaesserActive;
          break;
        case "KartenthemaFliessgewaesserActive":
          KartenthemaFliessgewaesserActive = _mapViewModel.KartenthemaFliessgewaesserActive;
          break;
        case "KartenthemaMeereActive":
          KartenthemaMeereActive = _mapViewModel.KartenthemaMeereActive;
          break;
        case "KartenthemaBABActive":
          KartenthemaBABActive = _mapViewModel.KartenthemaBABActive;
          break;
      }
    }

    #endregion

    #region Properties

    /// <summary>
    /// Reacts to every property name, not just position changes. Both caches are cleared and
    /// announced, so the boxes read the new position in the selected system. Any text the user
    /// typed but did not apply is discarded at that point.
    /// </summary>
    private void kk_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      _koordinateX = null;
      NotifyPropertyChanged("KoordinateX");
      _koordinateY = null;
      NotifyPropertyChanged("KoordinateY");
    }

    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Copies nothing and checks for subscribers first, so raising with no bound view is a no-op.
    /// </summary>
    private void NotifyPropertyChanged(String info)
    {
      if (PropertyChanged != null)
      {
        PropertyChanged(this, new PropertyChangedEventArgs(info));
      }
    }

    /// <summary>
    /// Builds a fresh list on every read, one description per level index from 0 to NumberOfStufen
    /// - 1. The list position therefore equals the index passed to OrtsStufe.Create. With zero
    /// levels the list is empty.
    /// </summary>
    public List<String> OrtsstufenItemsProperty
    {
      get
      {
        List<string> ortsstufen = new List<string>();
        for (int i = 0; i < OrtsStufe.NumberOfStufen; i++)
        {
          OrtsStufe s = OrtsStufe.Create(i);
          ortsstufen.Add(s.Description);
        }
        return ortsstufen;
      }
    }

    #endregion

    #region Routed-Commands

    public ICommand GotoCoordinateCommand
    {
      get
      {
        return _gotoCoordinate ?? (_gotoCoordinate = new DelegateCommand(SyncCoordTupelToViewModel));
      }
    }

    /// <summary>
    /// Order matters. Commit pending textbox input, enable rethrow, assign in the selected system,
    /// disable rethrow, clear the caches, then navigate. Navigation runs whether or not the
    /// assignment threw.
    /// </summary>
    private void SyncCoordTupelToViewModel()
    {
      // A textbox bound with the default LostFocus update trigger has not yet pushed its text into
      // KoordinateX/KoordinateY while it still has focus. Raising LostFocus on it commits the
      // value before the caches are read below; with no focused element there is nothing to commit.
      Keyboard.FocusedElement?.RaiseEvent(new RoutedEventArgs(System.Windows.UIElement.LostFocusEvent));
      // Switched on only around the assignment so that failures in the coordinate setters reach
      // the catch below. It is switched off again after the try.
      Koordinaten.EnableExceptionRethrow = true;
      try
      {
        switch (KoordinatenSystemProperty)
        {
          case KoordinatenSystem.GKK:
            {
              // An untouched box falls back to the object's current value. Example in
              // Gauss-Krüger: the user changes only X to 3500000 and Y was never read. The point
              // is then (3500000, GKHochwert), so only the easting moves.
              double x = (_koordinateX != null) ? (double)_koordinateX : Koordinaten.GKRechtswert;
              double y = (_koordinateY != null) ? (double)_koordinateY : Koordinaten.GKHochwert;
              Koordinaten.GKKKoordinate = new System.Windows.Point(x, y);
            }
            break;
          case KoordinatenSystem.Geografisch:
            {
              double x = (_koordinateX != null) ? (double)_koordinateX : Koordinaten.GeoRechtswert;
              double y = (_koordinateY != null) ? (double)_koordinateY : Koordinaten.GeoHochwert;
              Koordinaten.GeoKoordinate = new System.Windows.Point(x, y);
            }
            break;
          case KoordinatenSystem.UTM:
            {
              double x = (_koordinateX != null) ? (double)_koordinateX : Koordinaten.UTMRechtswert;
              double y = (_koordinateY != null) ? (double)_koordinateY : Koordinaten.UTMHochwert;
              Koordinaten.UTMKoordinate = new System.Windows.Point(x, y);
            }
            break;
          case KoordinatenSystem.LCC:
            {
              double x = (_koordinateX != null) ? (double)_koordinateX : Koordinaten.LCCRechtswert;
              double y = (_koordinateY != null) ? (double)_koordinateY : Koordinaten.LCCHochwert;
              Koordinaten.LCCKoordinate = new System.Windows.Point(x, y);
            }
            break;
          case KoordinatenSystem.Raster:
            {
              // Same fallback as the other cases, written with ??. X carries the column (Spalte)
              // and Y the row (Zeile), so the point is (column, row).
              var x = _koordinateX ?? Koordinaten.Spalte;
              var y = _koordinateY ?? Koordinaten.Zeile;
              Koordinaten.ZeileSpalteKoordinate = new System.Windows.Point(x, y);
            }
            break;
        }
      }
      catch (Exception)
      {
        // Any exception from the assignment ends up here, not only a coordinate-range error. The
        // user gets a message and the method continues.
        MessageBox.Show("Die eingebenen Koordinaten waren ungültig. Die letzten gültigen Koordinaten wurden wiederhergestellt.");
      }
      Koordinaten.EnableExceptionRethrow = false;
      // Clearing forces the next read to take the value from Koordinaten again, so the boxes show
      // what the object really holds after the assignment.
      _koordinateX = null;
      _koordinateY = null;

      _mwvm.GotoCoordinate();
    }

    public ICommand ToggleRasterCommand
    {
      get
      {
        return _toggleRaster ?? (_toggleRaster = new DelegateCommand(_mwvm.ToggleRaster));
      }
    }

    public ICommand ToggleKOSTRARasterCommand
    {
      get
      {
        return _toggleKOSTRARaster ??
          (_toggleKOSTRARaster = new DelegateCommand<String>(_mwvm.ToggleKOSTRARaster));
      }
    }

    public ICommand ToggleKOSTRAKartenthemaCommand
    {
      get
      {
        return _toggleKOSTRAKartenthema ??
               (_toggleKOSTRAKartenthema = new DelegateCommand<String>(_mwvm.ToggleKOSTRAKartenthema));
      }
    }

    public ICommand KOSTRABULAZoomCommand
    {
      get
      {
        return _kostraBULAZoom ??
               (_kostraBULAZoom = new DelegateCommand<String>(_mwvm.KOSTRABULAZoom));
      }
    }

    /// <summary>
    /// Evaluated on every read. This class never raises a change notification for it, so a bound
    /// control only sees the value when its binding is evaluated.
    /// </summary>
    public bool EnableKostraRaster
    {
      get
      {
        return _mwvm.CanShowKostraRasterKarten();
      }
    }

    public ICommand ToggleBreitenLaengengrad
    {
      get
      {
        return _toggleBreitenLaengengrad ?? (_toggleBreitenLaengengrad = new DelegateCommand(_mwvm.ToggleBreitenLaengengrad));
      }
    }

    /// <summary>
    /// Commands built with a second delegate take their enabled state from the paired Can… method
    /// on the main window view model. Commands without one are always executable.
    /// </summary>
    public ICommand ShowTableCommand
    {
      get
      {
        return _showTableCommand ?? (_showTableCommand = new DelegateCommand(_mwvm.OpenTabellenDialog, _mwvm.CanOpenTabellenDialog));
      }
    }

    public ICommand ShowNiederschlagsSpendenCommand
    {
      get
      {
        return _showNiederschlagsSpenden ?? (_showNiederschlagsSpenden = new DelegateCommand(_mwvm.OpenNiederschlagsspendenDin1986Dialog, _mwvm.CanOpenNiederschlagsspendenDin1986Dialog));
      }
    }

    public ICommand ShowModellregenCommand
    {
      get
      {
        return _showModellregen ?? (_showModellregen = new DelegateCommand(_mwvm.OpenModelRegenDialog, _mwvm.CanOpenModelRegenDialog));
      }
    }

    public ICommand BeendenCommand
    {
      get
      {
        return _beenden ?? (_beenden = new DelegateCommand(_mwvm.Beenden));
      }
    }

    public ICommand ZoomToFitCommand
    {
      get
      {
        return _zoomToFit ?? (_zoomToFit = new DelegateCommand(_mwvm.ZoomToFit, _mwvm.CanZoomToFit));
      }
    }

    public ICommand ZoomInCommand
    {
      get
      {
        return _zoomIn ?? (_zoomIn = new DelegateCommand(_mwvm.ZoomIn, _mwvm.CanZoomIn));
      }
    }

    public ICommand ZoomOutCommand
    {
      get
      {
        return _zoomOut ?? (_zoomOut = new DelegateCommand(_mwvm.ZoomOut, _mwvm.CanZoomOut));
      }
    }

    public ICommand PanCommand
    {
      get
      {
        return _pan ?? (_pan = new DelegateCommand(_mwvm.Pan, _mwvm.CanPan));
      }
    }

    public ICommand FokusCommand
    {
      get
      {
        return _fokus ?? (_fokus = new DelegateCommand(_mwvm.Fokus, _mwvm.CanFokus));
      }
    }

    public ICommand ToggleOrtsstufeCommand
    {
      get
      {
        return _toggleOrtsstufe ?? (_toggleOrtsstufe = new DelegateCommand(_mwvm.ToggleShowOrte));
      }
    }

    public ICommand ToggleOrtslagenCommand
    {
      get
      {
        return _toggleOrtslage ?? (_toggleOrtslage = new DelegateCommand(_mwvm.ToggleShowOrtslagen));
      }
    }

    public ICommand IncreaseOrtsstufeCommand
    {
      get
      {
        return _increaseOrtsstufe ?? (_increaseOrtsstufe = new DelegateCommand(_mwvm.ExecuteIncrementOrtsstufe, _mwvm.CanExecuteIncrementOrtsstufe));
      }
    }

    public ICommand DecreaseOrtsstufeCommand
    {
      get
      {
        return _decreaseOrtsstufe ?? (_decreaseOrtsstufe = new DelegateCommand(_mwvm.ExecuteDecrementOrtsstufe, _mwvm.CanExecuteDecrementOrtsstufe));
      }
    }

    public ICommand ShowSettingsCommand
    {
      get
      {
        return _showSettings ?? (_showSettings = new DelegateCommand(_mwvm.mnuExtrasEinstellungen_Click));
      }
    }

    public ICommand ShowLizenzAssistentCommand
    {
      get
      {
        return _showLizenzassistent ?? (_showLizenzassistent = new DelegateCommand(_mwvm.mnuExtrasLizenzassistent_Click));
      }
    }

    public ICommand ShowSolnerexHomepageCommand
    {
      get
      {
        return _showSolnerexHomepage ?? (_showSolnerexHomepage = new DelegateCommand(_mwvm.mnuSolnerexHomePage_Click));
      }
    }

    public ICommand ShowSOLNEREXAbschlussberichtCommand
    {
      get
      {
        return _showSolnerexAbschlussbericht ?? (_showSolnerexAbschlussbericht = new DelegateCommand(_mwvm.mnuSolnerexAbschlussbericht_Click));
      }
    }

    public ICommand ShowSOLNEREXRevisionsberichtCommand
    {
      get
      {
        return _showSolnerexRevisionsbericht ?? (_showSolnerexRevisionsbericht = new DelegateCommand(_mwvm.mnuSolnerexRevisionsbericht_Click));
      }
    }

    public ICommand ShowHomepageCommand
    {
      get
      {
        return _showHomepage ?? (_showHomepage = new DelegateCommand(_mwvm.mnuHomePage_Click));
      }
    }

    public ICommand CheckUpdateCommand
    {
      get
      {
        return _checkupdate ?? (_checkupdate = new DelegateCommand(_mwvm.mnuCheckUpdate_Click));
      }
    }

    public ICommand ShowErrReportCommand
    {
      get
      {
        return _showerrreport ?? (_showerrreport = new DelegateCommand(_mwvm.mnuShowErrReport_Click));
      }
    }

    public ICommand ShowAboutCommand
    {
      get
      {
        return _showAbout ?? (_showAbout = new DelegateCommand(_mwvm.mnuHilfeUeber_Click));
      }
    }

    public ICommand ShowHelpCommand
    {
      get
      {
        return _showHelp ?? (_showHelp = new DelegateCommand(_mwvm.mnuHilfeIndex_Click));
      }
    }

    #endregion

    #region Binding to textboxes in RibbonView

    public KostraKoordinate Koordinaten
    {
      get;
      private set;
    }

    /// <summary>
    /// Clearing the caches before switching keeps a value from the old system from appearing as a
    /// value of the new one. Example: a cached UTM easting of 500000 would otherwise show up as a
    /// longitude. All four dependent properties are announced even when the same system is set
    /// again.
    /// </summary>
    public KoordinatenSystem KoordinatenSystemProperty
    {
      get
      {
        return _koordinatenSystem;
      }
      set
      {
        _koordinateX = null;
        _koordinateY = null;
        _koordinatenSystem = value;
        NotifyPropertyChanged("KoordinateY");
        NotifyPropertyChanged("KoordinateX");
        NotifyPropertyChanged("LabelKoordinateX");
        NotifyPropertyChanged("LabelKoordinateY");
      }
    }

    /// <summary>
    /// Returns every enum value in declaration order, for the system selector. A new array is made
    /// on each read.
    /// </summary>
    public KoordinatenSystem[] KoordinatenSysteme
    {
      get
      {
        return (KoordinatenSystem[])Enum.GetValues(typeof(KoordinatenSystem));
      }
    }

    /// <summary>
    /// Reads the value once per cache cycle and stores it in _koordinateX. For geographic
    /// coordinates the displayed value is rounded to five decimal places, while the cache holds the
    /// full value. So an untouched box passes the unrounded longitude to SyncCoordTupelToViewModel.
    /// -1 is only returned for an enum value outside the five cases.
    /// </summary>
    public double KoordinateX
    {
      get
      {
        // letzter gesetzter Wert oder -1
        if (_koordinateX != null)
        {
          return (double)_koordinateX;
        }

        switch (KoordinatenSystemProperty)
        {
          case KoordinatenSystem.UTM:
            _koordinateX = Koordinaten.UTMRechtswert;
            return Koordinaten.UTMRechtswert;
          case KoordinatenSystem.GKK:
            _koordinateX = Koordinaten.GKRechtswert;
            return Koordinaten.GKRechtswert;
          case KoordinatenSystem.LCC:
            _koordinateX = Koordinaten.LCCRechtswert;
            return Koordinaten.LCCRechtswert;
          case KoordinatenSystem.Geografisch:
            _koordinateX = Koordinaten.GeoRechtswert;
            return Math.Round(Koordinaten.GeoRechtswert, 5);
          case KoordinatenSystem.Raster:
            _koordinateX = Koordinaten.Spalte;
            return Koordinaten.Spalte;
        }
        return -1;
      }
      // Stores the typed value without raising a notification. It only takes effect when
      // GotoCoordinateCommand runs, and it is dropped when the system or the coordinate object
      // changes.
      set
      {
        _koordinateX = value;
      }
    }

    /// <summary>
    /// Gauss-Krüger, UTM and LCC share the metre easting label. The empty string only appears for an
    /// enum value outside the five cases.
    /// </summary>
    public String LabelKoordinateX
    {
      get
      {
        switch (KoordinatenSystemProperty)
        {
          case KoordinatenSystem.GKK:
          case KoordinatenSystem.UTM:
          case KoordinatenSystem.LCC:
            return "Rechtswert (m)";
          case KoordinatenSystem.Geografisch:
            return "Länge (phi)";
          case KoordinatenSystem.Raster:
            return "Spalte";
        }
        return "";
      }
    }

    /// <summary>
    /// String front end for KoordinateY. Both directions use the current culture, so under a German
    /// culture "5,5" parses to 5.5. Text that is not a number makes double.Parse throw from the
    /// setter, and the cached value is left as it was.
    /// </summary>
    public String KoordinateYStr
    {
      get
      {
        return KoordinateY.ToString();
      }
      set
      {
        KoordinateY = double.Parse(value);
      }
    }

    /// <summary>
    /// Same caching rules as KoordinateX, but on the northing side: UTM and Gauss-Krüger northing,
    /// latitude rounded to five decimals for display, and the row number for ZeileSpalte.
    /// </summary>
    public double KoordinateY
    {
      get
      {
        // letzter gesetzter Wert oder -1
        if (_koordinateY != null)
        {
          return (double)_koordinateY;
        }

        switch (KoordinatenSystemProperty)
        {
          case KoordinatenSystem.UTM:
            _koordinateY = Koordinaten.UTMHochwert;
            return Koordinaten.UTMHochwert;
          case KoordinatenSystem.GKK:
            _koordinateY = Koordinaten.GKHochwert;
            return Koordinaten.GKHochwert;
          case KoordinatenSystem.LCC:
            _koordinateY = Koordinaten.LCCHochwert;
            return Koordinaten.LCCHochwert;
          case KoordinatenSystem.Geografisch:
            _koordinateY = Koordinaten.GeoHochwert;
            return Math.Round(Koordinaten.GeoHochwert, 5);
          case KoordinatenSystem.Raster:
            _koordinateY = Koordinaten.Zeile;
            return Koordinaten.Zeile;
        }
        return -1;
      }
      set
      {
        _koordinateY = value;
      }
    }

    /// <summary>
    /// The counterpart of LabelKoordinateX for the second box. It is re-announced whenever the
    /// coordinate system changes.
    /// </summary>
    public String LabelKoordinateY
    {
      get
      {
        switch (KoordinatenSystemProperty)
        {
          case KoordinatenSystem.GKK:
          case KoordinatenSystem.UTM:
          case KoordinatenSystem.LCC:
            return "Hochwert (m)";
          case KoordinatenSystem.Geografisch:
            return "Breite (lambda)";
          case KoordinatenSystem.Raster:
            return "Zeile";
        }
        return "";
      }
    }

    /// <summary>
    /// Fixed values that never change at runtime. Only the roof button stays collapsed, and none of
    /// these raise notifications.
    /// </summary>
    public Visibility RibbonButtonTabelleVisibility
    {
      get { return Visibility.Visible; }
    }

    public Visibility RibbonButtonDIN1986Visibility
    {
      get { return Visibility.Visible; }
    }

    public Visibility RibbonButtonModellregenVisibility
    {
      get { return Visibility.Visible; }
    }

    public Visibility RibbonButtonDachVisibility
    {
      get { return Visibility.Collapsed; }
    }

    public Visibility RibbonButtonKOSTRAKarteVisibility
    {
      get { return Visibility.Visible; }
    }

    /// <summary>
    /// Every set raises a notification, even when the value is unchanged. Since
    /// MapViewModelOnPropertyChanged only assigns on a change event from the map, this does not
    /// loop back into MapViewModel.
    /// </summary>
    public bool KartenthemaGemeindegrenzenActive
    {
      get { return _kartenthemaGemeindegrenzenActive; }
      set
      {
        _kartenthemaGemeindegrenzenActive = value;
        NotifyPropertyChanged("KartenthemaGemeindegrenzenActive");
      }
    }

    public bool KartenthemaKreisgrenzenActive
    {
      get { return _kartenthemaKreisgrenzenActive; }
      set
      {
        _kartenthemaKreisgrenzenActive = value;
        NotifyPropertyChanged("KartenthemaKreisgrenzenActive");
      }
    }

    public bool KartenthemaPLZBezirkeActive
    {
      get { return _kartenthemaPLZBezirkeActive; }
      set
      {
        _kartenthemaPLZBezirkeActive = value;
        NotifyPropertyChanged("KartenthemaPLZBezirkeActive");
      }
    }

    public bool KartenthemaSiedlungsflaechenActive
    {
      get { return _kartenthemaSiedlungsflaechenActive; }
      set
      {
        _kartenthemaSiedlungsflaechenActive = value;
        NotifyPropertyChanged("KartenthemaSiedlungsflaechenActive");
      }
    }

    public bool KartenthemaLandesgrenzenActive
    {
      get { return _kartenthemaLandesgrenzenActive; }
      set
      {
        _kartenthemaLandesgrenzenActive = value;
        NotifyPropertyChanged("KartenthemaLandesgrenzenActive");
      }
    }

    public bool KartenthemaStehendeGewaesserActive
    {
      get { return _kartenthemaStehGewaesserActive; }
      set
      {
        _kartenthemaStehGewaesserActive = value;
        NotifyPropertyChanged("KartenthemaStehendeGewaesserActive");
      }
    }

    public bool KartenthemaFliessgewaesserActive
    {
      get { return _kartenthemaFliessgewaesserActive; }
      set
      {
        _kartenthemaFliessgewaesserActive = value;
        NotifyPropertyChanged("KartenthemaFliessgewaesserActive");
      }
    }

    public bool KartenthemaMeereActive
    {
      get { return _kartenthemaMeereActive; }
      set
      {
        _kartenthemaMeereActive = value;
        NotifyPropertyChanged("KartenthemaMeereActive");
      }
    }

    /// <summary>
    /// Last theme flag, fed by the "KartenthemaBABActive" case of MapViewModelOnPropertyChanged,
    /// like the others.
    /// </summary>
    public bool KartenthemaBABActive
    {
      get { return _kartenthemaBABActive; }
      set
      {
        _kartenthemaBABActive = value;
        NotifyPropertyChanged("KartenthemaBABActive");
      }
    }

    #endregion
  }

}
