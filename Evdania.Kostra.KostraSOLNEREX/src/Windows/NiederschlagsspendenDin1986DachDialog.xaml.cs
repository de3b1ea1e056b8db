/*
 * Shows roof design rainfall intensities for one grid cell and turns them into PDF, clipboard and
 * XML reports. The constructor sets the key's class factor to 1.0, builds an empty table from the
 * "Standard 3.2" schema, loads the cell's base data, fills the table with values rounded to one
 * decimal, then wraps it in a roof view model bound to the calculation control. Print, Close, Copy
 * and the XML command are bound as routed commands on the window, so any element inside it that
 * raises them reaches these handlers. Copy and XML share WriteReport, which branches on the
 * report's type, while Print builds its own report from a fresh value request. F1 and the
 * title-bar help button added in OnSourceInitialized both open the same help topic.
 */
namespace Evdania.Kostra.KostraSOLNEREX.Windows
{
  using System;
  using System.Runtime.InteropServices;
  using System.Windows;
  using System.Windows.Input;
  using System.Windows.Interop;
  using Evdania.Kostra.Bericht;
  using global::KostraSOLNEREX.Calculation;
  using global::KostraSOLNEREX.Data;
  using Evdania.Kostra.KostraSOLNEREX.Common;
  using Evdania.Kostra.KostraSOLNEREX.ViewModels;

  /// <summary>
  /// Interaktionslogik für den Dialog zur Anzeige der Niederschlagsspenden nach DIN 1986 Teil 100 2016-12
  /// </summary>
  public partial class NiederschlagsspendenDin1986DachDialog : Window
  {
    // zum Laden der Regenwerte für den gewählten Ort
    private RegenwerteTabelle tabelle;
    private GrundSchluessel schluessel;
    private RegenWertCalculator calculator;
    private Ort ort;
    private Grunddaten grunddaten;
    private MainWindowViewModel m_mwvm;

    private Tabellenschemata m_schemata;

    /// <summary>
    /// Roof results view model; created only after tabelle is filled, then used by the control
    /// binding and the PDF branch of WriteReport.
    /// </summary>
    private RegenspendenViewModel rwmDach;
    private RegenspendenViewModel rwmGrundstueck5;
    private RegenspendenViewModel rwmGrundstueck10;
    private RegenspendenViewModel rwmGrundstueck15;

    /// <summary>
    /// Standard designation used in the window title and in both report titles.
    /// </summary>
    private readonly string vorschrift = "DIN 1986-100: 2016-12";

    #region Program Startup

    /// <summary>
    /// Initializes a new instance of the NiederschlagsspendenDIN1986DachDialog class.
    /// </summary>
    /// <param name="schluessel">Rasterfeld Schluessel</param>
    public NiederschlagsspendenDin1986DachDialog(GrundSchluessel schluessel, Ort ort, MainWindowViewModel mwvm)
    {
      this.schluessel = schluessel;
      // Set before any data is read, so the base data and value requests below use a class factor
      // of 1.0.
      this.schluessel.Klassenfaktor = MultiKlassenFaktor.GlobalFromValue(1.0);
      m_mwvm = mwvm;
      this.ort = ort;
      // Must run before btKDG and lblTitel are touched below.
      InitializeComponent();

      // A multi-cell selection disables the KDG button.
      if (m_mwvm.KostraRaster.SelectedRasterfelder.Count > 1)
      {
        btKDG.IsEnabled = false;
      }

      // The licence check reads the main window's selected cell, not the key passed in.
      if (!m_mwvm.KostraRaster.SelectedRasterfeld.Lizensiert)
      {
        MessageBox.Show("Das aktuelle Rasterfeld gehört nicht zum lizenzierten Gebiet.");
        this.Close();
      }

      Title = "Niederschlagsspenden nach " + vorschrift;
      // The XAML content of lblTitel holds a {0} placeholder that is filled once here with the
      // cell description.
      lblTitel.Content = string.Format(lblTitel.Content.ToString(), schluessel.GetBeschreibung(false));

      // The schemata must exist before CreateRegenspendenTabelle, which reads the "Standard 3.2"
      // schema from them.
      m_schemata = new Tabellenschemata();
      m_schemata.CreateDefaults();

      CreateRegenspendenTabelle();
      // Base data for the key with factor 1.0; needed by the value request below and by both
      // report kinds.
      grunddaten = m_mwvm.GetGrunddaten(this.schluessel);

      // Kommandos mit Event Handlers assoziieren
      BindCommandsToEventhandler();

      // Unlike the print handler, which passes the Standard schema's durations and return periods,
      // this call passes null for both; each region carries one Jaehrlichkeit and its values by
      // duration.
      foreach (var region in mwvm.GetZelleRegendaten(grunddaten, null, null).Regenwerte)
      {
        foreach (var werte in region)
        {
          // Intensity and depth are rounded to one decimal before storage, e.g. 123.456 becomes
          // 123.5, so the table, the control and the XML export show rounded figures.
          tabelle.SetRegenwerte(werte.Dauer, region.Jaehrlichkeit, Math.Round(werte.Spende, 1), Math.Round(werte.Hoehe, 1));
        }
      }
      
      // The view model is built after the table is filled and before ConnectModelsToControls binds
      // it.
      CreateRegenspendenViewModels();

      ConnectModelsToControls();
    }

    /// <summary>
    /// Event handler for the initialized event of the window.<br/>
    /// Together with the window an object was generated which now exists
    /// in a valid state. This state can be processed.
    /// </summary>
    /// <param name="sender">Object that generated the event.</param>
    /// <param name="e">Associated event parameters.</param>
    private void Window_Initialized(object sender, EventArgs e)
    {
      // ort is assigned in the constructor before InitializeComponent raises Initialized, so it is
      // already set here; a null place leaves the text box empty.
      if (this.ort != null)
      {
        txtOrtsname.Text = this.ort.BerichtsName;
      }
    }

    #endregion


    #region Commands

    /// <summary>
    /// Copy, XMLOutput, Print and Close are raised by the buttons (Copy also by Ctrl+C).
    /// </summary>
    private void BindCommandsToEventhandler()
    {
      CommandBinding commandBinding = new CommandBinding(ApplicationCommands.Print);
      commandBinding.Executed += new ExecutedRoutedEventHandler(this.ExecutePrintModelfile);
      commandBinding.CanExecute += new CanExecuteRoutedEventHandler(this.CanExecutePrintModelfile);
      this.CommandBindings.Add(commandBinding);

      commandBinding = new CommandBinding(ApplicationCommands.Close);
      commandBinding.Executed += new ExecutedRoutedEventHandler(this.ExecuteCloseDialog);
      commandBinding.CanExecute += new CanExecuteRoutedEventHandler(this.CanExecuteCloseDialog);
      this.CommandBindings.Add(commandBinding);

      commandBinding = new CommandBinding(ApplicationCommands.Copy);
      commandBinding.Executed += new ExecutedRoutedEventHandler(this.CopyToClipboard);
      commandBinding.CanExecute += new CanExecuteRoutedEventHandler(this.CanCopyToClipboard);
      this.CommandBindings.Add(commandBinding);

      commandBinding = new CommandBinding(KostraCommands.XMLOutput);
      commandBinding.Executed += new ExecutedRoutedEventHandler(this.PrintOutputToXML);
      commandBinding.CanExecute += new CanExecuteRoutedEventHandler(this.CanPrintOutputToXML);
      this.CommandBindings.Add(commandBinding);
    }

    #endregion

    #region Views

    private void ConnectModelsToControls()
    {
      this.ctlRegenspendenBerechnungDachflaechen.SetBindSource(this.rwmDach);
    }

    #endregion

    #region Models

    private void CreateRegenspendenViewModels()
    {
      // Flaeche.Dach selects the roof case; the data comes from the table filled in the
      // constructor.
      this.rwmDach = new RegenspendenViewModel(tabelle, Flaeche.Dach, 5, 5.0, 100.0);
    }

    #endregion Models

    /// <summary>
    /// Builds an empty table whose columns come from the Standard schema's header description and
    /// whose rows are that schema's duration steps; values are set later by the constructor loop.
    /// </summary>
    private void CreateRegenspendenTabelle()
    {
      // Create a table with KOSTRA-SOLNEREX result values for the selected GridCell
      this.tabelle = new global::KostraSOLNEREX.Data.RegenwerteTabelle();

      // aktuell wird immer das Standard-Schema als StartSchema verwendet
      Tabellenschema schema = m_schemata.GetSchema(Tabellenschemata.SCHEMA32_NAME);
      schema.CreateHeaderDescription().FillTableColumns(this.tabelle);
      this.tabelle.AddRows(schema.GetDauerstufen());
    }

    #region Berichte

    /// <summary>
    /// Writes a report with all values currently shown.<br/>
    /// The report can be printed to a PDF-File or sent to the clipboard to be pasted into a text document (i.e. Word)
    /// </summary>
    /// <param name="report">BasisBericht-derived report class</param>
    /// <param name="toClipboard">send the report to the clipboard or wirte to file</param>
    private void WriteReport(BasisBericht report, bool toClipboard)
    {
      // If Open returns false, nothing is written and no message is shown.
      if (report.Open() == false)
      {
        return;
      }

      // The branch is chosen by the report's runtime type; the clipboard gets the same text as the
      // PDF branch.
      if (report is RegenwerteXMLBericht)
      {
        string titel = "Niederschlagsspenden nach " + vorschrift;
        // write KOSTRA part
        report.Start(titel);

        report.StartSection("KOSTRA");
        report.WriteContent("KOSTRA-Datenquelle", "KOSTRA-SOLNEREX");
        report.WriteContent("KOSTRA-Datenbasis", "1951-2010");
        report.WriteContent("Bemerkung", this.txtBemerkung.Text);
        report.WriteContent("Zeitspanne", EnumConversion.GetZeitspanneBeschreibung(this.schluessel.Jahresabschnitt));
        report.WriteContent("Rasterfeldspalte", this.schluessel.Spalte);
        report.WriteContent("Rasterfeldzeile", this.schluessel.Zeile);
        // The class factor is read from grunddaten, not from the key.
        report.WriteContent("Klassenfaktor", this.grunddaten.KlassenfaktorDescription);
        // XML leaves the Ortsname entry out when there is no place, while the PDF branch writes an
        // empty value.
        if (this.ort != null)
        {
          report.WriteContent("Ortsname", this.ort.BerichtsName);
        }
        
        report.EndSection("KOSTRA");

        // The value table comes before the base data section, and Close ends the XML document.
        WriteBerechnungTabelle(report);
        report.WriteGrunddatenSection(this.grunddaten, Berechnung.REGENSPENDEN);

        report.Close();
      }
      else if (report is PDFBericht || report is ClipboardBericht)
      {
        // The PDF title breaks over two lines; the XML title stays on one line.
        string title = "Niederschlagsspenden" + Environment.NewLine + "nach " + vorschrift;
        // write KOSTRA part
        report.Start(title);
        report.WriteComment(string.Empty);

        report.StartSection("KOSTRA");
        report.WriteContent("Rasterfeld", this.schluessel.GetBeschreibung(false));
        report.WriteContent("Ortsname", this.ort != null ? this.ort.BerichtsName : string.Empty);
        // The remark is read from the editable text box at the moment the report is written.
        report.WriteContent("Bemerkung", this.txtBemerkung.Text);
        report.WriteContent("Zeitspanne", EnumConversion.GetZeitspanneBeschreibung(this.schluessel.Jahresabschnitt));
        report.EndSection("KOSTRA");

        report.StartSubsection("Berechnungsregenspenden für Dachflächen");
        this.WriteBerechnungReport(this.rwmDach, report);

        // The property section gets only an empty comment line before the base data.
        report.StartSubsection("Berechnungsregenspenden für Grundstücksflächen");
        report.WriteComment(string.Empty);
        //write Grunddaten part
        report.WriteGrunddatenSection(this.grunddaten, Berechnung.REGENSPENDEN);

        report.End(title);
        report.Close();
      }
    }

    /// <summary>
    /// Extracts the data of the calculation with one boundary condition and puts them in the report.
    /// </summary>
    /// <param name="rwmErgebnis">Results viewmodel to get the results from</param>
    /// <param name="report">Bericht to write the report to</param>
    private void WriteBerechnungReport(RegenspendenViewModel rwmErgebnis, BasisBericht report)
    {
      report.StartSubsection(rwmErgebnis.Title);
      // GetFormattedResult is written twice, once with false and once with true.
      report.WriteComment(rwmErgebnis.GetFormattedResult(false));
      report.WriteComment(rwmErgebnis.GetFormattedResult(true));
    }

    /// <summary>
    /// Extracts the data of the table control and puts them in the report.
    /// </summary>
    /// <param name="report">Bericht to write the report to</param>
    private void WriteBerechnungTabelle(BasisBericht report)
    {
      // A new header description from the same Standard schema that built the table's columns, so
      // headers and columns match.
      var headerDescription = m_schemata.GetSchema(Tabellenschemata.SCHEMA32_NAME).CreateHeaderDescription();
      report.WriteTable("Daten", headerDescription, this.tabelle);
    }

    #endregion Berichte
    #region Command Event Handlers

    /// <summary>
    /// Execute eventhandler for executing a pdf-report.<br/>
    /// A SaveFileDialog is displayed first to retrieve filename and path.<br/>
    /// In consecutive steps a Din1986Report object is created which extracts all values from the dialog and creates the report.<br/>
    /// Finally it is asked for viewing the document in the standard pdf-viewer.
    /// </summary>
    /// <param name="sender">Object that generated the event.</param>
    /// <param name="args">Associated event parameters</param>
    private void ExecutePrintModelfile(object sender, ExecutedRoutedEventArgs args)
    {
      //save dialog

      var exportPath = Properties.Settings.Default.ExportPathWithDefault;
      var dlgSaveFileDialog = new Microsoft.Win32.SaveFileDialog();
      dlgSaveFileDialog.InitialDirectory = exportPath;
      dlgSaveFileDialog.Filter = "PDF Dateien (*.pdf)|*.pdf|Alle Dateien (*.*)|*.*";
      dlgSaveFileDialog.FilterIndex = 0;
      // The default name carries the cell position, e.g. Spalte 12 and Zeile 34 give
      // KOSTRA-SOLNEREX-2010-DACH-Tabelle-S12-Z34-DIN1986.pdf.
      dlgSaveFileDialog.FileName = string.Format("KOSTRA-SOLNEREX-2010-DACH-Tabelle-S{0}-Z{1}-DIN1986.pdf", schluessel.Spalte, schluessel.Zeile);

      // ShowDialog returns false or null on cancel; only true creates the report.
      bool? result = dlgSaveFileDialog.ShowDialog();
      if (result == true)
      {
        // Create report now

        // Tabellenschema und für Regendauerstufen und Wiederkehrzeiten holen
        var schema = m_schemata.GetSchema(Tabellenschemata.SCHEMA32_NAME);
        // Copies each duration step's Wert into an array, e.g. steps with Wert 5, 10 and 15 give
        // {5, 10, 15}.
        double[] regendauerstufen = new double[schema.Dauerstufen.Count];

        for (var i = 0; i < schema.Dauerstufen.Count; i++)
        {
          regendauerstufen[i] = schema.Dauerstufen[i].Wert;
        }
        RegenSpenden ergebnis;

        // Values are requested again with the schema's lists instead of being read from tabelle,
        // so the constructor's rounding does not apply to them.
        ergebnis = m_mwvm.GetZelleRegendaten(this.grunddaten, regendauerstufen, schema.Wiederkehrzeiten);
        
        // Ausgabe als PDF
        Evdania.Kostra.Bericht.Din1986Report report = new Evdania.Kostra.Bericht.Din1986Report(this.grunddaten, this.ort, this.schluessel, this.txtBemerkung.Text, Properties.Settings.Default.KOSTRABerechnungsverfahren);
        // Creating the document and opening it share one try block, so a failure in either shows
        // the same message with the exception text.
        try
        {
          report.CreateOldLayoutDocument(dlgSaveFileDialog.FileName, ergebnis);
          if (MessageBox.Show("Die Datei wurde erstellt.\nSoll die Datei jetzt angezeigt werden?", "Frage", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
          {
            // Starting a file path opens it in the program associated with its extension.
            System.Diagnostics.Process.Start(dlgSaveFileDialog.FileName);
          }
        }
        catch (Exception e)
        {
          MessageBox.Show("Fehler bei der Erstellung/Anzeige der Datei.\nMeldung : " + e.Message);
        }
      }
    }


    /// <summary>
    /// Execute eventhandler for Command "CloseDialog" (ApplicationCommands.Close).
    /// Closes the dialog and sets the DialogResult value
    /// </summary>
    /// <param name="sender">Object that generated the event.</param>
    /// <param name="args">Associated event parameters</param>
    private void ExecuteCloseDialog(object sender, ExecutedRoutedEventArgs args)
    {
      // Escape also ends up here, because btBeenden is IsCancel and bound to the Close command.
      this.DialogResult = false;
      Close();
    }


    /// <summary>
    /// Execute eventhandler for executing the report copy to the clipboard.
    /// </summary>
    /// <param name="sender">Object that generated the event.</param>
    /// <param name="arg">Associated event parameters</param>
    private void CopyToClipboard(object sender, ExecutedRoutedEventArgs arg)
    {
      // Same WriteReport path as the XML export, here with a clipboard report.
      this.WriteReport(new ClipboardBericht(), true);
    }

    private void PrintOutputToXML(object sender, ExecutedRoutedEventArgs arg)
    {
      string exportPath = Properties.Settings.Default.ExportPathWithDefault;
      // The file name is built from the cell's row and column, and the file is written to the
      // export path without a save dialog.
      string dateiname = ReportFilenameGenerator.GetFileName(null, "xml", schluessel.Zeile, schluessel.Spalte, null, null, this.ort, true);
      this.WriteReport(new RegenwerteXMLBericht(exportPath, dateiname, false), false);
    }
    #endregion Command Event Handlers
    #region Command CanExecute Event Handlers

    /// <summary>
    /// Every CanExecute handler sets true, so the bound commands stay enabled at all times.
    /// </summary>
    private void CanExecutePrintModelfile(object sender, CanExecuteRoutedEventArgs args)
    {
      args.CanExecute = true;
    }

    private void CanExecuteModifyGrunddaten(object sender, CanExecuteRoutedEventArgs args)
    {
      args.CanExecute = true;
    }

    private void CanExecuteCloseDialog(object sender, CanExecuteRoutedEventArgs args)
    {
      args.CanExecute = true;
    }

    private void CanCopyToClipboard(object sender, CanExecuteRoutedEventArgs args)
    {
      args.CanExecute = true;
    }

    private void CanPrintOutputToXML(object sender, CanExecuteRoutedEventArgs args)
    {
      args.CanExecute = true;
    }
    #endregion Command CanExecute Event Handlers

    /// <summary>
    /// Called with null arguments from both F1 and the title-bar help button, so it must not use
    /// sender or e.
    /// </summary>
    private void btHilfe_Click(object sender, RoutedEventArgs e)
    {
      Help.Instance.ShowHelp(HelpIds.RegenDIN1986Dialog);
    }

    #region Context Help

    /// <summary>
    /// Initialisierung des Hooks für Context-Help (F1)
    /// </summary>
    /// <param name="e"></param>
    protected override void OnSourceInitialized(EventArgs e)
    {
      base.OnSourceInitialized(e);
      // The HWND exists only after the base call, which is why the style changes follow it.
      IntPtr hwnd = new WindowInteropHelper(this).Handle;
      uint style = GetWindowLong(hwnd, GWL_STYLE);
      // Windows shows the title-bar help button only when the minimise and maximise boxes are
      // absent, so both are cleared before WS_EX_CONTEXTHELP is added.
      style = style & ~WS_MAXIMIZEBOX & ~WS_MINIMIZEBOX;
      SetWindowLong(hwnd, GWL_STYLE, style);
      style = GetWindowLong(hwnd, GWL_EXSTYLE);
      style |= WS_EX_CONTEXTHELP;
      SetWindowLong(hwnd, GWL_EXSTYLE, style);
      // SWP_FRAMECHANGED makes Windows apply and redraw the new frame styles, while the other
      // flags keep size, position and z-order.
      SetWindowPos(hwnd, IntPtr.Zero, 0, 0, 0, 0, SWP_NOSIZE | SWP_NOMOVE | SWP_NOZORDER | SWP_FRAMECHANGED);

      ((HwndSource)PresentationSource.FromVisual(this)).AddHook(new HwndSourceHook(HelpHook));
    }

    /// <summary>
    /// Kontexthilfe durch Abfangen des entsprechenden Messages aktivieren
    /// </summary>
    /// <param name="hwnd"></param>
    /// <param name="msg"></param>
    /// <param name="wParam"></param>
    /// <param name="lParam"></param>
    /// <param name="handled"></param>
    /// <returns></returns>
    private IntPtr HelpHook(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
    {
      // The low four bits of wParam in WM_SYSCOMMAND are used internally by Windows, so they are
      // masked off before comparing with SC_CONTEXTHELP.
      if (msg == WM_SYSCOMMAND && ((int)wParam & 0xFFF0) == SC_CONTEXTHELP)
      {
        btHilfe_Click(null, null);
        // Marking the message handled stops default processing, which would otherwise switch to
        // the question-mark cursor mode.
        handled = true;
      }
      return IntPtr.Zero;
    }

    /// <summary>
    /// Win32 style, SetWindowPos and message values used by OnSourceInitialized and HelpHook.
    /// </summary>
    private const uint WS_EX_CONTEXTHELP = 0x400;
    private const uint WS_MAXIMIZEBOX = 0x00010000;
    private const uint WS_MINIMIZEBOX = 0x00020000;

    private const Int32 GWL_STYLE = (-16);
    private const Int32 GWL_EXSTYLE = (-20);

    private const Int32 SWP_NOSIZE = 0x0001;
    private const Int32 SWP_NOMOVE = 0x0002;
    private const Int32 SWP_NOZORDER = 0x0004;
    private const Int32 SWP_FRAMECHANGED = 0x0020;

    private const Int32 WM_SYSCOMMAND = 0x112;
    private const Int32 SC_CONTEXTHELP = 0xF180;

    /// <summary>
    /// user32 entry points for reading and writing window styles and refreshing the frame.
    /// </summary>
    [DllImport("user32.dll")]
    private static extern UInt32 GetWindowLong(IntPtr hwnd, Int32 index);

    [DllImport("user32.dll")]
    private static extern Int32 SetWindowLong(IntPtr hwnd, Int32 index, UInt32 newStyle);

    [DllImport("user32.dll")]
    private static extern bool SetWindowPos(IntPtr hwnd, IntPtr hwndInsertAfter,
     Int32 x, Int32 y, Int32 width, Int32 height, UInt32 flags);
    #endregion

    private void Window_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
    {
      // KeyDown bubbles up from the focused child, so F1 pressed anywhere in the window opens the
      // same topic as the help button unless a child marks it handled first.
      if (e.Key == Key.F1)
      {
        btHilfe_Click(null, null);
      }
      
    }

  }
}
