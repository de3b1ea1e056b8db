/*
 * Computes a design storm for one grid cell and shows it, copies it, writes it as a PDF report or
 * exports it as a rain-series file. The constructor loads the base data for the cell key and wraps
 * them in a ModelRegenCalculationParams object, which the selection controls bind to. Each
 * parameter change reruns the ModelRegenCalculator, which was given the ModellRegenTabelle that
 * the grid, the chart and the total-height box all display. Toolbar commands reach their handlers
 * through CommandBindings. Win32 calls swap the minimize and maximize boxes for a context-help
 * button, and the help hook answers that button with the help topic.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Diagnostics;
using System.Runtime.InteropServices;

using Microsoft.Win32;

using C1.WPF.C1Chart;
using C1.WPF.C1Chart.Extended;
using KostraSOLNEREX.Data;
using KostraSOLNEREX.Calculation;
using Evdania.Extran.Data.Net;

using Evdania.Kostra.Bericht;
using Evdania.Kostra.Common;
using Evdania.Kostra.KostraSOLNEREX.Common;
using Evdania.Kostra.KostraSOLNEREX.Properties;
using Evdania.Kostra.KostraSOLNEREX.ViewModels;

namespace Evdania.Kostra.KostraSOLNEREX.Windows
{
    public partial class ModelRegenDialog
    {
        /// <summary>
        /// Location of the cell. It is passed to the PDF report and file-name generator, and in the
        /// export it is checked for Ort or PLZGebiet to choose which comment line is written.
        /// </summary>
        private Location m_location;
        private KostraKoordinate m_Koordinate;
        /// <summary>
        /// Holds the user's choices and the base data. The combo boxes and up-downs bind to it, and
        /// its PropertyChanged event drives recalculation.
        /// </summary>
        private ModelRegenCalculationParams m_parameter;
        private GrundSchluessel _schluessel;
        private ModelRegenCalculator calculator;
        /// <summary>
        /// One table shared by the data grid, the chart, the total-height text box and the export
        /// loop, so every view shows the same values after a recalculation.
        /// </summary>
        private ModellRegenTabelle tabelle;

        private readonly string title = "Modellregen";
        /// <summary>
        /// Created in the constructor before the grid columns are filled. It is reused for the
        /// clipboard and report tables, so the grid and its copies share columns and formats.
        /// </summary>
        private EvdaniaHeaderDescripition headerDescription;

        /// <summary> WS_EX_CONTEXTHELP. </summary>
        private const uint WS_EX_CONTEXTHELP = 0x00000400u;
        /// <summary> WS_MINIMIZEBOX. </summary>
        private const uint WS_MINIMIZEBOX = 0x00020000;
        /// <summary> WS_MAXIMIZEBOX. </summary>
        private const uint WS_MAXIMIZEBOX = 0x00010000;
        /// <summary> <see cref="GetWindowLong"/>/<see cref="SetWindowLong"/> index. </summary>
        private const int GWL_STYLE = -16;
        /// <summary> <see cref="GetWindowLong"/>/<see cref="SetWindowLong"/> index. </summary>
        private const int GWL_EXSTYLE = -20;
        /// <summary> <see cref="SetWindowPos"/> flag. </summary>
        private const int SWP_NOSIZE = 0x0001;
        /// <summary> <see cref="SetWindowPos"/> flag. </summary>
        private const int SWP_NOMOVE = 0x0002;
        /// <summary> <see cref="SetWindowPos"/> flag. </summary>
        private const int SWP_NOZORDER = 0x0004;
        /// <summary> <see cref="SetWindowPos"/> flag. </summary>
        private const int SWP_FRAMECHANGED = 0x0020;
        /// <summary> WM_SYSCOMMAND. </summary>
        private const int WM_SYSCOMMAND = 0x0112;
        /// <summary> SC_CONTEXTHELP. </summary>
        private const int SC_CONTEXTHELP = 0xf180;

        #region DllImports

        [DllImport("user32.dll", EntryPoint = "GetWindowLong")]
        private static extern uint GetWindowLong(IntPtr hwnd, int index);

        [DllImport("user32.dll", EntryPoint = "SetWindowLong")]
        private static extern int SetWindowLong(IntPtr hwnd, int index, uint newStyle);

        [DllImport("user32.dll", EntryPoint = "SetWindowPos")]
        private static extern bool SetWindowPos(
            IntPtr hwnd, IntPtr hwndInsertAfter, int x, int y, int width, int height, uint flags);

        #endregion

        /// <summary>
        /// Interval widths in minutes that the MD export accepts. The check is an exact Contains,
        /// so a width such as 7.5 is rejected.
        /// </summary>
        private List<double> AllowedIntervalbreitenForMDExport = new List<double> { 1, 2, 3, 5, 10, 15, 20, 30, 60, 120, 180, 240, 360, 720, 1440 };


        /// <summary>
        /// Fills the duration list shown in cmbDauerstufe. Durations up to 105 min are listed in
        /// minutes and longer ones in whole hours.
        /// </summary>
        private void CreateAllowedModellregenDauerstufen()
        {
            // min.Durchschnitt = 5 min; max.Durchschnitt = 720
            int maxD = 720;
            int minD = 5;
            int delta = 5;// delta in minuten

            for (int i = minD; i <= maxD; i += delta)
            {
                // The step is changed before the increment, so 60 is still reached in steps of 5
                // and the step after it is 15. The list is 5 to 60 in steps of 5, then 75, 90,
                // 105, 120, then every 60 min up to 720.
                if (i >= 60 && i < 120) { delta = 15; }
                else if (i >= 120 && i <= 720) { delta = 60; }

                // 60 min stays in minutes ("60 min") because it is at most 105. Hour labels start
                // at 120 ("2 h").
                if (i <= 105)
                {
                    AllowedModellregenDauerstufen.Add($"{i} min");
                }
                else
                {
                    // All values above 105 min are multiples of 60 here, so the integer division
                    // loses nothing: 180 gives "3 h".
                    AllowedModellregenDauerstufen.Add($"{(i / 60)} h");
                }
            }
        }


        /// <summary> Dauerstufen, welche in einem Modelregen ausgewählt werden können. </summary>
        /// <remarks> Für Dauerstufen kleiner gleich 105 min entsprechen die Strings den vollen Minuten. 
        /// Für alle Dauerstufen größer 105 min, entsprechen die Strings der vollen Stundendauer. </remarks>
        private System.Collections.ObjectModel.ObservableCollection<string> AllowedModellregenDauerstufen = new System.Collections.ObjectModel.ObservableCollection<string>();

        /// <summary>
        /// The order of steps matters. The controls must exist before the title is formatted. The
        /// parameters must be wired to the calculator and calculated before ConnectModelsToControls
        /// reads the class factor. The header description must exist before it fills the grid
        /// columns.
        /// </summary>
        public ModelRegenDialog(MainWindowViewModel mwvm, GrundSchluessel schluessel, Location location, KostraKoordinate koordinate)
        {
            InitializeComponent();

            m_location = location;
            _schluessel = schluessel;
            m_Koordinate = koordinate;

            // The XAML label text "Modellregen für {0}" is used as the format string, so the cell
            // description replaces the placeholder.
            lblTitel.Content = string.Format(lblTitel.Content.ToString(), schluessel.GetBeschreibung(true));

            // The duration list is still empty here. Because it is an ObservableCollection, the
            // items added later by CreateAllowedModellregenDauerstufen still appear in the combo
            // box.
            InitComboboxes();

            tabelle = new ModellRegenTabelle();

            Grunddaten grunddaten = GrunddatenManager.Instance.GetZelleGrunddaten(schluessel);

            m_parameter = new ModelRegenCalculationParams(grunddaten);
            // The handler is attached before any binding is set up, so every value the user
            // changes through the controls triggers a recalculation.
            m_parameter.PropertyChanged += CalculationParamsChanged;

            // The calculator gets the shared table and the parameters, and runs once so the dialog
            // opens with a computed storm.
            calculator = new ModelRegenCalculator(tabelle, m_parameter);
            calculator.Calculate();

            BindCommandsToEventhandler();

            CreateHeaderDescription();
            headerDescription.FillGridColumns(this, dataGridModellregen);
            ConnectModelsToControls();

            // Fills the duration list last. The combo box already shows this collection and picks
            // up the new items through change notification.
            CreateAllowedModellregenDauerstufen();

            // Modelregen Chart
            c1ChartModelregen.View.AxisY.Reversed = true;
            // With the Y axis reversed just above, the bars hang down from the top. The X axis
            // steps by one interval number.
            c1ChartModelregen.View.AxisY.Title = "Niederschlagshöhe [mm]";
            c1ChartModelregen.View.AxisX.MinorUnit = 1;
            c1ChartModelregen.View.AxisX.Title = "Intervall [-]";
        }

        #region Modelregen Modelregenbericht speichern

        private void ExecutePrintModelfile(object sender, ExecutedRoutedEventArgs args)
        {
            // The suggested name comes from the same generator as the export, built with "dat" and
            // then switched to a pdf extension, so both files share a base name.
            SaveFileDialog sfd = new SaveFileDialog
            {
                InitialDirectory = Settings.Default.ExportPathWithDefault,
                Filter = "PDF Dateien (*.pdf)|*.pdf|Alle Dateien (*.*)|*.*",
                FilterIndex = 0,
                FileName = Path.ChangeExtension(ReportFilenameGenerator.GetFileName(null, "dat", _schluessel.Zeile, _schluessel.Spalte, m_parameter.Dauer, (int)m_parameter.Wiederkehrzeit, m_location, false), "pdf")
            };

            if (sfd.ShowDialog() == true)
            {
                EKOSTRABerechnungsverfahren verfahren = Settings.Default.KOSTRABerechnungsverfahren;
               
                // The report uses the calculation method currently set in the settings, not a
                // value stored with the parameters.
                ModelRegenReport bericht = new ModelRegenReport(null, m_location, _schluessel, string.Empty, verfahren);

                try
                {
                    // The chart is rendered to an image first, so the PDF shows the chart exactly
                    // as it appears in the dialog. The report gets the grid, the formatted total
                    // from the text box and the interval width Dauer / AnzahlIntervalle.
                    using (System.Drawing.Image chartImage = CreateImage(c1ChartModelregen))
                        bericht.MakeDocument(chartImage, dataGridModellregen, sfd.FileName, m_parameter.DauerAsString, m_parameter.WiederkehrzeitAsString, m_parameter.Intervallbreite, tbGesamtregenHoehe.Text, cmbModellregentyp.Text);

                    // Opening the file with Process.Start uses the program the shell associates
                    // with PDF files. Errors from that step and from MakeDocument both end in the
                    // catch below.
                    if (MessageBox.Show("Die Datei wurde erstellt.\nSoll die Datei jetzt angezeigt werden?", "Frage", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                    {
                        Process.Start(sfd.FileName);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Fehler bei der Erstellung/Anzeige der Datei.\nMeldung : " + ex.Message);
                }
            }
        }

        #endregion

        #region Initialisierung

        private void ConnectModelsToControls()
        {
            // The class factor box has no binding. It is set here and again after the base data
            // are edited.
            this.txtKlassenfaktor.Text = calculator.KlassenfaktorAsString;

            cmbDauerstufe.DataContext = m_parameter;
            this.cmbWiederkehrzeit.DataContext = m_parameter;
            this.cmbModellregentyp.DataContext = m_parameter;
            this.nmAnzahl.DataContext = m_parameter;
            this.tbSpitze.DataContext = m_parameter;
            // The total height is bound to the table, not to the parameters, so it follows the
            // recalculated values.
            this.tbGesamtregenHoehe.DataContext = tabelle;
            dataGridModellregen.ItemsSource = tabelle;

            // A linear X axis places the bars at their numeric interval numbers (the Nummer
            // binding) rather than treating them as categories.
            c1ChartModelregen.View.AxisX.AxisType = AxisType.Linear;
	        c1ChartModelregen.Data.ItemsSource = tabelle;
        }
        
        /// <summary>
        /// Each toolbar button in the XAML uses a routed command. Without these bindings the
        /// commands would have no handler and their buttons would stay disabled.
        /// </summary>
        private void BindCommandsToEventhandler()
        {
            CommandBinding binding = new CommandBinding(ApplicationCommands.Close);
            binding.Executed += ExecuteCloseDialog;
            binding.CanExecute += CanExecuteCloseDialog;

            this.CommandBindings.Add(binding);

            binding = new CommandBinding(ApplicationCommands.SaveAs);
            binding.Executed += ExecuteCreateModelfile;
            binding.CanExecute += CanExecuteCreateModelfile;

            this.CommandBindings.Add(binding);

            binding = new CommandBinding(ApplicationCommands.Print);
            binding.Executed += ExecutePrintModelfile;
            binding.CanExecute += CanExecutePrintModelfile;

            this.CommandBindings.Add(binding);

            binding = new CommandBinding(KostraCommands.Grundwerte);
            binding.Executed += ExecuteModifyGrunddaten;
            binding.CanExecute += CanExecuteModifyGrunddaten;

            this.CommandBindings.Add(binding);

            binding = new CommandBinding(ApplicationCommands.Copy);
            binding.Executed += ExecuteCopyToClipboard;
            binding.CanExecute += CanExecuteCopyToClipboard;

            this.CommandBindings.Add(binding);
        }

        private void InitComboboxes()
        {
            // Bound to the same collection object that is filled later, so no second assignment is
            // needed.
            cmbDauerstufe.ItemsSource = AllowedModellregenDauerstufen;
            cmbWiederkehrzeit.ItemsSource = Wiederkehrzeiten.GetAlleBeschreibungen();
            cmbModellregentyp.ItemsSource = EnumConversion.GetAlleModelRegenTypenBeschreibungen();
        }

        #endregion

        #region Aktualisierung

        /// <summary>
        /// Recalculates on every parameter change. The property names are compared as strings, so
        /// renaming those properties means changing these literals too.
        /// </summary>
        private void CalculationParamsChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // For a change of interval count or return period, the grid is detached before the
            // calculation and reattached after it, so it reloads the whole table instead of
            // following the changes while they happen. Other changes keep the grid bound.
            bool needHaeufigkeitsZeilenNumberUpdate = (e.PropertyName == "AnzahlIntervalle" || e.PropertyName == "WiederkehrzeitAsString");

            if (needHaeufigkeitsZeilenNumberUpdate)
            {
                dataGridModellregen.ItemsSource =  null;
            }
            calculator.Calculate();
            if (needHaeufigkeitsZeilenNumberUpdate)
            {
                dataGridModellregen.ItemsSource =  tabelle;
            }
        }

        #endregion

        #region Berichterstattung

        /// <summary>
        /// The column keys Nummer, Start, Ende and Hoehe must match the table item properties that
        /// the chart bindings and the export loop also use. The style keys refer to the window
        /// resources.
        /// </summary>
        private void CreateHeaderDescription()
        {
            headerDescription = new EvdaniaHeaderDescripition();
            // Start and end are shown in minutes with one decimal, and heights with two decimals,
            // matching the 0.00 format of the total-height box.
            headerDescription.AddColumnDescription("Nummer", typeof(int), "Intervall", null, 10, "DefaultCellStyle", "DefaultHeaderStyle");
            headerDescription.AddColumnDescription("Start", typeof(double), "von [min]", "{0:0.0}", 10, "DefaultCellStyle", "DefaultHeaderStyle");
            headerDescription.AddColumnDescription("Ende", typeof(double), "bis [min]", "{0:0.0}", 10, "DefaultCellStyle", "DefaultHeaderStyle");
            headerDescription.AddColumnDescription("Hoehe", typeof(double), "Niederschlagshöhe [mm]", "{0:0.00}", 10, "DefaultCellStyle", "DefaultHeaderStyle");
        }

        #endregion

        #region Export

        /// <summary>
        /// Turns the chart into a GDI+ image for the PDF report.
        /// </summary>
        private static System.Drawing.Image CreateImage(C1.WPF.C1Chart.C1Chart c1Chart)
        {
            //Get the image
            MemoryStream ms = new System.IO.MemoryStream();
            // The chart is rendered as a 600 x 600 PNG into memory.
            Export.SaveImage(c1Chart, ms, ImageFormat.Png, 600, 600);
            // The stream is rewound because writing left its position at the end, and FromStream
            // reads from the current position.
            ms.Seek(0, SeekOrigin.Begin);
            // The stream is not closed here, because an image loaded with FromStream needs its
            // stream for as long as the image is used.
            return System.Drawing.Image.FromStream(ms);
        }

        /// <summary>
        /// Checks the interval width, asks for export details, asks for a target file and then
        /// writes the MD rain series. Each dialog step can be cancelled without anything being
        /// written.
        /// </summary>
        private void CreateModelfile()
        {
            // Example: a duration of 60 with 12 intervals gives a width of 5, which is in the
            // list. A duration of 90 with 12 intervals gives 7.5, so the message reports 7.5 and
            // the method returns without exporting.
            double intervallbreite = Math.Round(m_parameter.Intervallbreite, 2);
            if (!AllowedIntervalbreitenForMDExport.Contains(m_parameter.Intervallbreite))
            {
                MessageBox.Show(string.Format("Die Intervallbreite {0} min ist für einen Export in das MD-Format nicht zulässig. Zulässige Intervallbreiten sind: {1} [min].",
                    Math.Round(m_parameter.Intervallbreite, 2), string.Join(", ", AllowedIntervalbreitenForMDExport)));
                return;
            }

            string outputPath = Settings.Default.ExportPathWithDefault;
            string filename = ReportFilenameGenerator.GetFileName(null, "dat", _schluessel.Zeile, _schluessel.Spalte, m_parameter.Dauer, (int)m_parameter.Wiederkehrzeit, m_location, false);
            // The details dialog gets the rounded width, a title naming the storm type, the
            // suggested path, the time of year of the key, and a flag that is true when the width
            // exceeds 60 min (for example 120 min for one 2 h interval).
            var dialog = new CreateModelRegenDialog((int)Math.Round(intervallbreite), $"Modellregen nach {cmbModellregentyp.Text}", Path.Combine(outputPath, filename), _schluessel.Jahresabschnitt, m_parameter.Intervallbreite > 60) { Owner = this };
            var dlgResult = dialog.ShowDialog();

            if (dlgResult == true)
            {
                // The default file name is the generated one without a folder, so the user chooses
                // the folder here.
                SaveFileDialog sfd = new SaveFileDialog
                {
                    InitialDirectory = Settings.Default.ExportPathWithDefault,
                    Filter = "Dat Dateien (*.dat)|*.dat|Reg Dateien (*.reg)|*.reg",
                    FilterIndex = 0,
                    FileName = filename
                };

                if (sfd.ShowDialog() == true)
                {
                    // These lines describe the series. The user's remark from the details dialog
                    // sits between the location lines and the calculation details.
                    var comment = new List<string>();
                    comment.Add(string.Format("Rasterfeld Spalte: {0}, Zeile: {1}, ", _schluessel.Spalte, _schluessel.Zeile));
                    if (m_location is Ort ort)
                    {
                        comment.Add(string.Format("Ort: {0}, Gemeinde: {1}, Kreis : {2}, Bundesland : {3}", ort.Name, ort.Gemeinde, ort.Kreis, ort.Land));
                    }
                    if (m_location is PLZGebiet plz)
                        comment.Add(string.Concat("Postleitzahlbezirk ", plz.BerichtsName));
                    comment.Add(dialog.Bemerkung);
                    comment.Add(string.Concat("Jahresabschnitt: ", EnumConversion.GetZeitspanneBeschreibung(_schluessel.Jahresabschnitt)));
                    comment.Add(string.Format("Dauer: {0} min", m_parameter.Dauer));
                    comment.Add(string.Format("Wiederkehrzeit: {0} a", Wiederkehrzeiten.GetWiederkehrzeit(m_parameter.Wiederkehrzeit)));
                    comment.Add(string.Concat("Berechnungsmethode: ", EnumConversion.GetVerfahrenBeschreibung(Settings.Default.KOSTRABerechnungsverfahren)));
                    comment.Add("Bereich I: u hyperbolisch, w doppelt logarithmisch");

                    // The MD file gets the comment lines, one per line, and the table's heights in
                    // columns of the interval width from the chosen start time on.
                    var rw = new ExportRegenMD("KOSTRA-SOLNEREX 2010R", comment, tabelle.Count, tabelle, dialog.StartTime, sfd.FileName, (int)Math.Round(intervallbreite));

                    // Only writing the file is guarded. A failure shows its message and the dialog
                    // stays open.
                    try
                    {
                        rw.WriteFile();
                        MessageBox.Show(string.Format(Properties.Resources.DateiGeschrieben, sfd.FileName));
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                }
            }
        }

        #endregion

        #region Ausführung

        private void ExecuteCreateModelfile(object sender, ExecutedRoutedEventArgs args)
        {
            CreateModelfile();
        }

        private void ExecuteModifyGrunddaten(object sender, ExecutedRoutedEventArgs args)
        {
            // Edits the Grunddaten object held by the parameters. The window is owned by the main
            // window rather than by this dialog.
            WndGrundwerte wnd = new WndGrundwerte(m_parameter.Grunddaten, _schluessel)
            {
                Owner = Application.Current.MainWindow
            };


            if (wnd.ShowDialog() == true)
            {
                // Editing the base data does not raise a parameter change, so the calculation and
                // the unbound class factor box are refreshed here.
                calculator.Calculate();
                txtKlassenfaktor.Text = calculator.KlassenfaktorAsString;
            }
        }

        private void ExecuteCloseDialog(object sender, ExecutedRoutedEventArgs args)
        {
            // Reports false to the caller of ShowDialog.
            this.DialogResult = false;
            this.Close();
        }

        private void ExecuteCopyToClipboard(object sender, ExecutedRoutedEventArgs arg)
        {
            WriteReport(new ClipboardBericht());
        }

        /// <summary>
        /// A clipboard target gets only the grid table. Any other report gets a header block, the
        /// base data and the table.
        /// </summary>
        private void WriteReport(BasisBericht report)
        {
            // If the target cannot be opened, nothing is written.
            if (!report.Open()) return;

            if (report is ClipboardBericht)
            {
                report.WriteTable("Modelregen", headerDescription, dataGridModellregen);
                report.Close();
                return;
            }

            // From here on the full report layout is written.
            report.Start(string.Empty);

            // Kostra-Block
            report.StartSection("KOSTRA");
            report.WriteContent("Rasterfeld", _schluessel.GetBeschreibung(false));
            report.WriteContent("Zeitspanne", EnumConversion.GetZeitspanneBeschreibung(_schluessel.Jahresabschnitt));
            report.WriteContent("Regendauer", m_parameter.Dauer, "Dauer", "min");
            report.WriteContent("Wiederkehrzeit", Wiederkehrzeiten.GetWiederkehrzeit(m_parameter.Wiederkehrzeit), "Einheit", "a");
            double intervalDauer;
            string intervalDauerEinheit;
            // Splits the duration into a value and a unit for the "Intervalldauer" line.
            DauerstufenManager.GetDauerUndBeschreibung(m_parameter.Dauer, out intervalDauer, out intervalDauerEinheit);
            report.WriteContent("Intervalldauer", intervalDauer, "Dauer", intervalDauerEinheit);
            report.WriteContent("Gesamtregenhöhe", tbGesamtregenHoehe.Text, "Einheit", "mm");
            report.EndSection("KOSTRA");

            // Grunddaten und Tabelle
            report.WriteGrunddatenSection(
                m_parameter.Grunddaten, Berechnung.Blockregen);
            report.WriteTable("Modelregen", headerDescription, dataGridModellregen);
            report.End(title);
            report.Close();
        }

        #endregion

        #region Anwendungsstatus

        void CanExecuteCreateModelfile(object sender, CanExecuteRoutedEventArgs args)
        {
            args.CanExecute = true;
        }

        void CanExecutePrintModelfile(object sender, CanExecuteRoutedEventArgs args)
        {
            args.CanExecute = true;
        }

        /// <summary>
        /// While the KOSTRAAtlas calculation method is set, the base data cannot be edited, and WPF
        /// greys out the Grundwerte button.
        /// </summary>
        private void CanExecuteModifyGrunddaten(object sender, CanExecuteRoutedEventArgs args)
        {
            // disable this command if Grundwerte.KostraAtlas
            if (Settings.Default.KOSTRABerechnungsverfahren == EKOSTRABerechnungsverfahren.KOSTRAAtlas)
            {
                args.CanExecute = false;
            }
            else
            {
                args.CanExecute = true;
            }
        }

        private void CanExecuteCloseDialog(object sender, CanExecuteRoutedEventArgs args)
        {
            args.CanExecute = true;
        }

        private void CanExecuteCopyToClipboard(object sender, CanExecuteRoutedEventArgs args)
        {
            args.CanExecute = true;
        }

        #endregion

        #region Events

        private void btHilfe_Click(object sender, RoutedEventArgs e)
        {
            Evdania.Kostra.KostraSOLNEREX.Common.Help.Instance.ShowHelp(HelpIds.ModellregenDialog);
        }

        /// <summary>
        /// Runs once the window handle exists, which is the first point where Win32 style changes
        /// can be made.
        /// </summary>
        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            // Disable minimize, maximize
            var hwnd = new WindowInteropHelper(this).Handle;
            // Windows shows the context-help button only when the minimize and maximize boxes are
            // absent, so both are removed first.
            uint windowStyle = GetWindowLong(hwnd, GWL_STYLE);
            windowStyle &= ~(WS_MINIMIZEBOX | WS_MAXIMIZEBOX);
            SetWindowLong(hwnd, GWL_STYLE, windowStyle);

            // Enable the window's context sensitive help button
            uint exWindowStyle = GetWindowLong(hwnd, GWL_EXSTYLE);
            // Adds the help button to the title bar.
            exWindowStyle |= WS_EX_CONTEXTHELP;
            SetWindowLong(hwnd, GWL_EXSTYLE, exWindowStyle);

            // Force the non-client area to be re-rendered by signalling a frame change
            SetWindowPos(hwnd, IntPtr.Zero, 0, 0, 0, 0,
                SWP_NOZORDER | SWP_NOSIZE | SWP_NOMOVE | SWP_FRAMECHANGED);

            // Add a hook to the message queue so we know when the dialog is opened
            // in context sensitive help mode
            var source = PresentationSource.FromVisual(this) as HwndSource;
            // The hook routes the help button's system command to the help topic.
            if (source != null) source.AddHook(HelpHook);
        }

        /// <summary>
        ///     Listens for messages in the message queue. Specifically we are interested in
        ///     the SC_CONTEXTHELP message that signals that the dialog is in context sensitive
        ///     help after the user clicks the Help button. Since the default behavior for this
        ///     is to show an error, the help is shown instead.
        /// </summary>
        private IntPtr HelpHook(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // The low four bits of a WM_SYSCOMMAND wParam are used by the system, so they are
            // masked off before comparing with SC_CONTEXTHELP.
            if (msg == WM_SYSCOMMAND && ((int)wParam & 0xfff0) == SC_CONTEXTHELP)
            {
                // Marking the message handled stops the default context-help mode, and the help
                // topic opens at once.
                btHilfe_Click(null, null);
                handled = true;
            }
            return IntPtr.Zero;
        }

        /// <summary>
        /// F1 opens the same help topic as the title-bar button.
        /// </summary>
        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (Key.F1 == e.Key)
            {
                btHilfe_Click(null, null);
            }
        }

        #endregion
    }
}
