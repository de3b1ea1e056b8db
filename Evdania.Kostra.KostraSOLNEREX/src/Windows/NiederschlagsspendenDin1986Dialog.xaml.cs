/*
 * Shows the design rainfall intensities of one grid cell and exports them. The constructor loads
 * the cell's base data and writes its rainfall values into one RegenwerteTabelle whose columns and
 * rows come from the SCHEMA32_NAME schema. That one table is handed to four view models, one for
 * roofs and three for property areas, and these are bound to the four panels. Copy and XML export
 * both go through WriteReport, which writes metadata and the table into a BasisBericht. Printing
 * instead builds a Din1986Report from rainfall data fetched again for the schema's durations.
 * OnSourceInitialized adds a caption help button whose message, like F1, opens the help topic.
 */
using Evdania.Kostra.Bericht;
using Evdania.Kostra.Common;
using Evdania.Kostra.KostraSOLNEREX.Common;
using Evdania.Kostra.KostraSOLNEREX.ViewModels;
using KostraSOLNEREX.Data;
using Microsoft.Win32;
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;


namespace Evdania.Kostra.KostraSOLNEREX.Windows
{
    public partial class NiederschlagsspendenDin1986Dialog
    {
        /// <summary>
        /// Filled once in the constructor and then shared by all four view models and by the XML
        /// table export.
        /// </summary>
        private RegenwerteTabelle tabelle;
        /// <summary>
        /// Identifies the grid cell. Its row, column and time span feed titles, report content and
        /// generated file names.
        /// </summary>
        private GrundSchluessel schluessel;
        private Location _location;
        private Grunddaten grunddaten;
        /// <summary>
        /// Source of the cell's rainfall data, asked once in the constructor and again when
        /// printing.
        /// </summary>
        private MainWindowViewModel m_mwvm;
        /// <summary>
        /// Shown in the window title and in both XML and PDF report headings.
        /// </summary>
        private readonly string vorschrift = "DIN 1986-100:2016-12";
        /// <summary>
        /// The SCHEMA32_NAME schema taken from here lays out the table, the XML table headers and
        /// the print durations, so all three stay consistent.
        /// </summary>
        private Tabellenschemata m_schemata;

        /// <summary>
        /// One model per panel. The roof model and the three property models differ only in the
        /// arguments given in CreateRegenspendenViewModels.
        /// </summary>
        private RegenspendenViewModel rwmDach;
        private RegenspendenViewModel rwmGrundstueck5;
        private RegenspendenViewModel rwmGrundstueck10;
        private RegenspendenViewModel rwmGrundstueck15;

        /// <summary>
        /// Order matters here. The table must exist before it is filled, grunddaten is needed to
        /// ask for rainfall data, and the models are created only after the table is filled and
        /// bound only after they exist.
        /// </summary>
        public NiederschlagsspendenDin1986Dialog(GrundSchluessel schluessel, Location location, MainWindowViewModel mwvm)
        {
            this.schluessel = schluessel;
            m_mwvm = mwvm;
            _location = location;
            InitializeComponent();

            Title = $"Niederschlagsspenden nach {vorschrift}";
            // The XAML label holds "Rasterfeld {0}", so the placeholder is replaced with the cell
            // description.
            lblTitel.Content = string.Format(lblTitel.Content.ToString(), schluessel.GetBeschreibung(false));

            // Must run before CreateRegenspendenTabelle, which reads a schema from these defaults.
            m_schemata = new Tabellenschemata();
            m_schemata.CreateDefaults();

            this.CreateRegenspendenTabelle();
            grunddaten = GrunddatenManager.Instance.GetZelleGrunddaten(this.schluessel);

            this.BindCommandsToEventhandler();

            // Both durations and return periods are passed as null here, while the print path
            // passes the schema's values explicitly.
            RegenSpenden regendaten = mwvm.GetZelleRegendaten(grunddaten, null, null);
            // The outer loop runs over one value list per return period, and the inner loop over
            // that list's duration entries.
            foreach (RegenWertListe regenWerte in regendaten.Regenwerte)
            {
                foreach (RegenWert regenWert in regenWerte) //Dauerstufenliste
                {
                    // Both values are looked up from the list by duration rather than read from
                    // the entry itself.
                    double hn = regenWerte.GetHnForDauer(regenWert.Dauer);
                    double rn = regenWerte.GetRnForDauer(regenWert.Dauer);
                    // Each value pair lands in the table cell addressed by duration (row) and
                    // Jaehrlichkeit. A pair whose duration has no schema row depends on how
                    // SetRegenwerte treats it.
                    tabelle.SetRegenwerte(regenWert.Dauer, regenWerte.Jaehrlichkeit, rn, hn);

                }
            }
            // The models receive the already filled table, so they are built only after the loops.
            this.CreateRegenspendenViewModels();

            // Passing the models before CreateRegenspendenViewModels had run would bind null.
            this.ConnectModelsToControls();
        }

        /// <summary>
        /// Fills the place-name box from the location if one was given, otherwise leaves it empty.
        /// </summary>
        private void Window_Initialized(object sender, System.EventArgs e)
        {
            if (_location != null)
            {
                this.txtOrtsname.Text = _location.BerichtsName;
            }
        }

        #region command-binding

        /// <summary>
        /// Links the XAML buttons' standard commands and the custom XML command to their handlers.
        /// Every CanExecute handler here always enables its command.
        /// </summary>
        private void BindCommandsToEventhandler()
        {
            CommandBinding cbPrint = new CommandBinding(ApplicationCommands.Print);
            cbPrint.Executed += ExecutePrintModelfile;
            cbPrint.CanExecute += CanExecutePrintModelfile;
            CommandBindings.Add(cbPrint);

            CommandBinding cbClose = new CommandBinding(ApplicationCommands.Close);
            cbClose.Executed += ExecuteCloseDialog;
            cbClose.CanExecute += CanExecuteCloseDialog;
            CommandBindings.Add(cbClose);

            CommandBinding cbCopy = new CommandBinding(ApplicationCommands.Copy);
            cbCopy.Executed += CopyToClipboard;
            cbCopy.CanExecute += CanCopyToClipboard;
            CommandBindings.Add(cbCopy);

            CommandBinding cbXML = new CommandBinding(KostraCommands.XMLOutput);
            cbXML.Executed += PrintOutputToXML;
            cbXML.CanExecute += CanPrintOutputToXML;
            CommandBindings.Add(cbXML);
        }

        /// <summary>
        /// Each of the four XAML panels gets the model with the matching area and column.
        /// </summary>
        private void ConnectModelsToControls()
        {
            ctlRegenspendenBerechnungDachflaechen.SetBindSource(rwmDach);
            ctlRegenspendenBerechnungGrundstueck5.SetBindSource(rwmGrundstueck5);
            ctlRegenspendenBerechnungGrundstueck10.SetBindSource(rwmGrundstueck10);
            ctlRegenspendenBerechnungGrundstueck15.SetBindSource(rwmGrundstueck15);
        }

        private void CreateRegenspendenViewModels()
        {
             // The roof model receives 5, 5, 100, while every property model shares 2 and 30 and
             // differs only in its third argument: 5, 10 or 15.
             rwmDach = new RegenspendenViewModel(tabelle, Flaeche.Dach, 5, 5, 100);
             rwmGrundstueck5 = new RegenspendenViewModel(tabelle, Flaeche.Grundstueck, 5, 2, 30);
             rwmGrundstueck10 = new RegenspendenViewModel(tabelle, Flaeche.Grundstueck, 10, 2, 30);
             rwmGrundstueck15 = new RegenspendenViewModel(tabelle, Flaeche.Grundstueck, 15, 2, 30);
        }
        #endregion

        /// <summary>
        /// Lays out an empty table whose columns come from the schema's header description and
        /// whose rows are the schema's durations. The constructor then fills its cells.
        /// </summary>
        private void CreateRegenspendenTabelle()
        {
            this.tabelle = new RegenwerteTabelle();
            Tabellenschema schema = this.m_schemata.GetSchema(Tabellenschemata.SCHEMA32_NAME);
            EvdaniaHeaderDescripition descr = schema.CreateHeaderDescription();
            descr.FillTableColumns(this.tabelle);
            this.tabelle.AddRows(schema.GetDauerstufen());
        }

        /// <summary>
        /// Open returning false ends the call before anything is written. The type tests use is, so
        /// derived report types take the same branch.
        /// </summary>
        private void WriteReport(BasisBericht report, bool toClipboard)
        {
            if (!report.Open())
            {
                return;
            }
            if (report is RegenwerteXMLBericht)
            {
                // Single-line subtitle, unlike the two-line PDF title.
                string subtitle = "Niederschlagsspenden nach " + this.vorschrift;

                report.Start(subtitle);
                report.StartSection("KOSTRA");
                report.WriteContent("KOSTRA-Datenquelle", "KOSTRA-SOLNEREX 2010R");
                report.WriteContent("KOSTRA-Datenbasis", "1951-2010");
                report.WriteContent("Bemerkung", this.txtBemerkung.Text);
                report.WriteContent("Zeitspanne", EnumConversion.GetZeitspanneBeschreibung(this.schluessel.Jahresabschnitt));
                report.WriteContent("Rasterfeldspalte", this.schluessel.Spalte);
                report.WriteContent("Rasterfeldzeile", this.schluessel.Zeile);
                report.WriteContent("Klassenfaktor", this.grunddaten.KlassenfaktorDescription);
                // The XML branch writes Ortsname only when a location exists, whereas the PDF
                // branch always writes it, as an empty string when there is none.
                if (this._location != null)
                {
                    report.WriteContent("Ortsname", this._location.BerichtsName);
                }
                report.WriteContent("Berechnungsmethode", EnumConversion.GetVerfahrenBeschreibung(Properties.Settings.Default.KOSTRABerechnungsverfahren));
                report.EndSection("KOSTRA");
                // XML gets the full table, while PDF gets the four per-panel calculations instead.
                this.WriteBerechnungTabelle(report);
                // Both formats end with the same base-data section for the Din1986_35 calculation.
                report.WriteGrunddatenSection(this.grunddaten, Berechnung.Din1986_35);
                report.Close();
            }
            else if (report is PDFBericht || report is ClipboardBericht)
            {
                // The line break splits the heading over two lines in the PDF.
                string title = "Niederschlagsspenden" + System.Environment.NewLine + "nach " + this.vorschrift;

                report.Start(title);
                report.WriteComment(""); // notwendig für entspechenden Abstand 

                report.StartSection("KOSTRA");
                report.WriteContent("Rasterfeld", this.schluessel.GetBeschreibung(false));
                // An empty string keeps the row present when no location was given.
                report.WriteContent("Ortsname", this._location == null ? string.Empty : this._location.BerichtsName);
                report.WriteContent("Bemerkung", this.txtBemerkung.Text);
                report.WriteContent("Zeitspanne", EnumConversion.GetZeitspanneBeschreibung(this.schluessel.Jahresabschnitt));
                
                report.EndSection("KOSTRA");

                // Roof results get their own subsection. The three property models then follow
                // under one common subsection.
                report.StartSubsection("Berechnungsregenspenden für Dachflächen");
                this.WriteBerechnungReport(this.rwmDach, report);
                report.StartSubsection("Berechnungsregenspenden für Grundstücksflächen");
                this.WriteBerechnungReport(this.rwmGrundstueck5, report);
                this.WriteBerechnungReport(this.rwmGrundstueck10, report);
                this.WriteBerechnungReport(this.rwmGrundstueck15, report);

                // Blank comment used as vertical spacing before the base-data section, as above.
                report.WriteComment(""); 

                report.WriteGrunddatenSection(this.grunddaten, Berechnung.Din1986_35);
                // End receives the same title that Start opened with.
                report.End(title);
                report.Close();
            }
        }

        /// <summary>
        /// Writes the title and both result lines of one panel into the report.
        /// </summary>
        private void WriteBerechnungReport(RegenspendenViewModel rwmErgebnis, BasisBericht report)
        {
            report.StartSubsection(rwmErgebnis.Title);
            report.WriteComment(rwmErgebnis.GetFormattedResult(false));
            report.WriteComment(rwmErgebnis.GetFormattedResult(true));
        }

        /// <summary>
        /// Builds a fresh header description from the same schema that created the table's columns,
        /// so headers and columns match.
        /// </summary>
        private void WriteBerechnungTabelle(BasisBericht report)
        {
            Tabellenschema schema = this.m_schemata.GetSchema(Tabellenschemata.SCHEMA32_NAME);
            EvdaniaHeaderDescripition descr = schema.CreateHeaderDescription();
            report.WriteTable("Daten", descr, this.tabelle);
        }

        /// <summary>
        /// "Drucken"-Event-Handler, erstellt den Bericht im c1report-Format
        /// </summary>
        private void ExecutePrintModelfile(object sender, ExecutedRoutedEventArgs args)
        {
            /* Einstellungen */
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.InitialDirectory = Properties.Settings.Default.ExportPathWithDefault;
            saveFileDialog.Filter = "PDF Dateien (*.pdf)|*.pdf|Alle Dateien (*.*)|*.*";
            saveFileDialog.FilterIndex = 0;
            saveFileDialog.FileName = ReportFilenameGenerator.GetFileName(EKOSTRABerichtTyp.Einseitig, "pdf", this.schluessel.Zeile, this.schluessel.Spalte, null, null, this._location, true);

            bool? result = saveFileDialog.ShowDialog();

            // A cancelled or closed dialog yields false or null, and both end the print without
            // creating a file.
            if (!result.GetValueOrDefault()) return;
            /* ---------- */

            Tabellenschema schema = this.m_schemata.GetSchema(Tabellenschemata.SCHEMA32_NAME);
            // Holds each schema duration's Wert in schema order. A schema with n durations yields
            // an array of n values.
            double[] durations = new double[schema.Dauerstufen.Count];

            for (int i = 0; i < schema.Dauerstufen.Count; ++i)
            {
                durations[i] = schema.Dauerstufen[i].Wert;
            }

            // Unlike the constructor, this passes the schema's durations and return periods
            // explicitly.
            RegenSpenden regenSpenden = this.m_mwvm.GetZelleRegendaten(this.grunddaten, durations, schema.Wiederkehrzeiten);

            EKOSTRABerechnungsverfahren kostraVerfahren = Properties.Settings.Default.KOSTRABerechnungsverfahren;
            // The remark text comes from the TextBox named txtBemerkung and the calculation method
            // from application settings.
            Din1986Report report = new Din1986Report(this.grunddaten, this._location, this.schluessel, this.txtBemerkung.Text,
                kostraVerfahren);

            // Failures while creating the document or opening it in the associated program are
            // both caught and reported in a message box.
            try
            {
                report.CreateOldLayoutDocument(saveFileDialog.FileName, regenSpenden);
                if (MessageBox.Show("Die Datei wurde erstellt.\nSoll die Datei jetzt angezeigt werden?", "Frage",
                        MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    System.Diagnostics.Process.Start(saveFileDialog.FileName);
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show("Fehler bei der Erstellung/Anzeige der Datei.\nMeldung : " + exc.Message);
            }
        }

        /// <summary>
        /// Sets a false DialogResult for a caller of ShowDialog, then closes.
        /// </summary>
        private void ExecuteCloseDialog(object sender, ExecutedRoutedEventArgs args)
        {
            this.DialogResult = false;
            this.Close();
        }

        /// <summary>
        /// WriteReport writes the PDF branch's text to the clipboard; the second argument is not read.
        /// </summary>
        private void CopyToClipboard(object sender, ExecutedRoutedEventArgs arg)
        {
            this.WriteReport(new ClipboardBericht(), true);
        }

        /// <summary>
        /// Writes to the configured export path under a generated name, without asking the user for
        /// a file.
        /// </summary>
        private void PrintOutputToXML(object sender, ExecutedRoutedEventArgs arg)
        {
            string path = Properties.Settings.Default.ExportPathWithDefault;

            string file = ReportFilenameGenerator.GetFileName(null, "xml", this.schluessel.Zeile,
                this.schluessel.Spalte, null, null, this._location, true);

            this.WriteReport(new RegenwerteXMLBericht(path, file, false), false);
        }

        /// <summary>
        /// Each CanExecute handler unconditionally enables its command.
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

        /// <summary>
        /// Shared entry point for help: the F1 key and the caption help button both call it with
        /// null arguments.
        /// </summary>
        private void btHilfe_Click(object sender, RoutedEventArgs e)
        {
            Help.Instance.ShowHelp(HelpIds.RegenDIN1986Dialog);
        }

        #region Restliches

        /// <summary>
        /// Hier wird der Kontexthilfe-Knopf sichtbar gemacht.
        /// </summary>        
        protected override void OnSourceInitialized(System.EventArgs e)
        {
            // The window handle exists only from this point on, so the native style changes are
            // made here instead of in the constructor.
            base.OnSourceInitialized(e);

            // Get this window's handle
            System.IntPtr hwnd = new WindowInteropHelper(this).Handle;

            // Remove the minimize and maximize buttons
            uint style = GetWindowLong(hwnd, GWL_STYLE);
            style = style & ~(WS_MINIMIZEBOX | WS_MAXIMIZEBOX);
            SetWindowLong(hwnd, GWL_STYLE, style);

            // Get the current extended window style
            style = GetWindowLong(hwnd, GWL_EXSTYLE);
            // Show the context help button
            style = style | WS_EX_CONTEXTHELP;
            SetWindowLong(hwnd, GWL_EXSTYLE, style);

            // Have to call SetWindowPos, or the style won't be applied
            SetWindowPos(hwnd, System.IntPtr.Zero, 0, 0, 0, 0, SWP_NOSIZE | SWP_NOMOVE | SWP_NOZORDER | SWP_FRAMECHANGED);

            // The hook receives this window's messages before WPF handles them.
            var mySource = System.Windows.PresentationSource.FromVisual(this) as System.Windows.Interop.HwndSource;
            // Registered after the context-help style is set, so the help button's system command
            // reaches HelpHook.
            mySource.AddHook(new System.Windows.Interop.HwndSourceHook(HelpHook));
        }

        /// <summary>
        /// Hier wird geschaut ob F1 in der GUI gedrückt wird!
        /// </summary>
        System.IntPtr HelpHook(System.IntPtr hwnd, int msg, System.IntPtr wParam, System.IntPtr lParam, ref bool handled)
        {
            if (msg == WM_SYSCOMMAND && ((int)wParam & 0xFFF0) == SC_CONTEXTHELP)
            {
                // Setting handled stops default processing, so the mouse does not enter the
                // system's context-help mode.
                btHilfe_Click(null, null);
                handled = true;
            }
            // For all other messages handled stays false and the message is passed on.
            return System.IntPtr.Zero;
        }
        #endregion
        #region DLL-Importe

        /// <summary>
        /// DLL-Import-Methode, Fensteränderung, Bestandteil der Hilfeknopfintegration
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "GetWindowLong")]
        private static extern System.UInt32 GetWindowLong(System.IntPtr hwnd, int index);

        /// <summary>
        /// DLL-Import-Methode, Fensteränderung, Bestandteil der Hilfeknopfintegration
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "SetWindowLong")]
        private static extern int SetWindowLong(System.IntPtr hwnd, int index, System.UInt32 newStyle);

        /// <summary>
        /// DLL-Import-Methode, Fensteränderung, Bestandteil der Hilfeknopfintegration
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "SetWindowPos")]
        private static extern bool SetWindowPos(System.IntPtr hwnd, System.IntPtr hwndInsertAfter, int x, int y, int width, int height, System.UInt32 flags);

        #region Helpdefinitionen

        /// <summary>
        /// Bestandteil der Hilfeknopfintegration
        /// </summary>
        private const uint WS_EX_CONTEXTHELP = 0x400;
        /// <summary>
        /// Bestandteil der Hilfeknopfintegration
        /// </summary>
        private const uint WS_MINIMIZEBOX = 0x00020000;
        /// <summary>
        /// Bestandteil der Hilfeknopfintegration
        /// </summary>
        private const uint WS_MAXIMIZEBOX = 0x00010000;
        /// <summary>
        /// Bestandteil der Hilfeknopfintegration
        /// </summary>
        private const int GWL_STYLE = (-16);
        /// <summary>
        /// Bestandteil der Hilfeknopfintegration
        /// </summary>
        private const int GWL_EXSTYLE = (-20);
        /// <summary>
        /// Bestandteil der Hilfeknopfintegration
        /// </summary>
        private const int SWP_NOSIZE = 0x0001;
        /// <summary>
        /// Bestandteil der Hilfeknopfintegration
        /// </summary>
        private const int SWP_NOMOVE = 0x0002;
        /// <summary>
        /// Bestandteil der Hilfeknopfintegration
        /// </summary>
        private const int SWP_NOZORDER = 0x0004;
        /// <summary>
        /// Bestandteil der Hilfeknopfintegration
        /// </summary>
        private const int SWP_FRAMECHANGED = 0x0020;
        /// <summary>
        /// Bestandteil der Hilfeknopfintegration
        /// </summary>
        private const int WM_SYSCOMMAND = 0x0112;
        /// <summary>
        /// Bestandteil der Hilfeknopfintegration
        /// </summary>
        private const int SC_CONTEXTHELP = 0xF180;
        #endregion
        #endregion

        /// <summary>
        /// Any key other than F1 is ignored here.
        /// </summary>
        private void Window_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.F1)
            {
                btHilfe_Click(null, null);
                return;
            }
        }
    }
}
