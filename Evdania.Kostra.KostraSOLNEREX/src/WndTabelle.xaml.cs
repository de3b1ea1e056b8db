/*
 * Shows rainfall heights and intensities (hn, rn) for one grid key in a read-only DataGrid whose
 * rows and columns come from a chosen table schema. The constructor loads the base data through
 * the main view model, fills the schema list and binds the commands. It then selects the standard
 * schema. That selection raises cbSchema_SelectionChanged, and SelectSchema builds the table and
 * grid columns and refills the values. The print, clipboard and XML commands each rebuild output
 * from the current schema and base data. The Win32 calls replace the minimize and maximize boxes
 * with a title-bar help button routed to the help viewer.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using Evdania.Kostra.Bericht;
using Evdania.Kostra.Common;
using Evdania.Kostra.Io;
using Evdania.Kostra.KostraSOLNEREX.Common;
using Evdania.Kostra.KostraSOLNEREX.Properties;
using Evdania.Kostra.KostraSOLNEREX.ViewModels;
using Evdania.Kostra.KostraSOLNEREX.Windows;
using KostraSOLNEREX.Data;

namespace Evdania.Kostra.KostraSOLNEREX
{
    /// <summary>
    /// Interaktionslogik für WndTabelle.xaml
    /// </summary>
    public partial class RegenwerteDialog : Window
    {
        #region windows32 api wrapping variables and methods

        /// <summary>
        /// GetWindowLong and SetWindowLong read and replace the style words of the window, chosen
        /// by GWL_STYLE or GWL_EXSTYLE.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern uint GetWindowLong(IntPtr hwnd, int index);

        [DllImport("user32.dll")]
        private static extern int SetWindowLong(IntPtr hwnd, int index, uint newStyle);

        [DllImport("user32.dll")]
        private static extern bool SetWindowPos(IntPtr hwnd, IntPtr hwndInsertAfter, int x, int y, int width, int height, uint flags);

        /// <summary>
        /// WS_EX_CONTEXTHELP (0x400) is an extended-style bit, while the minimize (0x20000) and
        /// maximize (0x10000) box bits belong to the normal style word.
        /// </summary>
        private const uint WS_EX_CONTEXTHELP = 1024;
        private const uint WS_MINIMIZEBOX = 131072;
        private const uint WS_MAXIMIZEBOX = 65536;
        private const int GWL_STYLE = -16;
        private const int GWL_EXSTYLE = -20;
        /// <summary>
        /// These flags are combined in SetWindowPos so that only the frame is recalculated, while
        /// position, size and z-order stay as they are.
        /// </summary>
        private const int SWP_NOSIZE = 0x0001;
        private const int SWP_NOMOVE = 0x0002;
        private const int SWP_NOZORDER = 0x0004;
        private const int SWP_FRAMECHANGED = 0x0020;
        /// <summary>
        /// Clicking the title-bar help button sends WM_SYSCOMMAND with SC_CONTEXTHELP, which
        /// HelpHook intercepts.
        /// </summary>
        private const int WM_SYSCOMMAND = 0x0112;
        private const int SC_CONTEXTHELP = 0xF180;
        #endregion

        private readonly string title = "Niederschlagshöhen und -spenden" + Environment.NewLine + "nach KOSTRA-SOLNEREX 2010R";

        /// <summary>
        /// Supplies the base data in the constructor and computes every set of rain values shown or
        /// exported.
        /// </summary>
        private readonly MainWindowViewModel _mwvm;
        /// <summary>
        /// Created in the constructor only after InitializeComponent and InitComboboxes, so
        /// cbSchema_SelectionChanged checks it for null.
        /// </summary>
        private readonly RegenwerteTabelle m_tabelle;

        private readonly GrundSchluessel m_schluessel;
        /// <summary>
        /// Stays null until SelectSchema finds a schema; the clipboard and XML commands are
        /// disabled while it is null.
        /// </summary>
        private Tabellenschemata m_schemata;
        private Tabellenschema m_schema;
        /// <summary>
        /// The same object is passed to WndGrundwerte for editing, so later FillTable calls pick up
        /// its changes.
        /// </summary>
        private readonly Grunddaten m_grunddaten;
        private readonly Location m_location;

        /// <summary>
        /// The location may be null; the place-name box and the reports then get no place name.
        /// </summary>
        public RegenwerteDialog(GrundSchluessel schluessel, Location location, MainWindowViewModel mwvm)
        {
            _mwvm = mwvm;
            m_grunddaten = _mwvm.GetGrunddaten(schluessel);
            m_schluessel = schluessel;
            m_location = location;

            InitializeComponent();
            // The label text from the XAML serves as a format string whose placeholder receives
            // the key description.
            lblTitel.Content = string.Format(lblTitel.Content.ToString(), schluessel.GetBeschreibung(true));

            InitSchemata();
            InitComboboxes();
            txtKlassenfaktor.Text = m_grunddaten.KlassenfaktorDescription;
            if (location != null)
                txtOrtsname.Text = location.BerichtsName;

            // The table exists from here on, but it gets its columns and rows only when
            // SelectSchema runs.
            m_tabelle = new RegenwerteTabelle();

            BindCommandsToEventhandler();

            // The grid is bound to the table's default view before filling, so later changes to
            // the table show without rebinding.
            dataGridRegenwerte.ItemsSource = m_tabelle.DefaultView;

            // Passing no duration or return-period arrays leaves that choice to
            // GetZelleRegendaten.
            FillTable(m_tabelle);
            // Changing SelectedIndex raises cbSchema_SelectionChanged, which builds the columns
            // for that schema; if the name is not in the list, IndexOf gives -1 and no schema is
            // selected.
            SelectStandardSchema();
        }

        /// <summary>
        /// Selects the standard schema for output
        /// </summary>
        private void SelectStandardSchema()
        {
            // A one-page report type selects schema 31; every other report type selects schema 32.
            if (Settings.Default.Berichtstyp == EKOSTRABerichtTyp.Einseitig)
                cbSchema.SelectedIndex = cbSchema.Items.IndexOf(Tabellenschemata.SCHEMA31_NAME);
            else
                cbSchema.SelectedIndex = cbSchema.Items.IndexOf(Tabellenschemata.SCHEMA32_NAME);
        }

        /// <summary>
        /// Method to bind the commands in the dialog to events
        /// </summary>
        private void BindCommandsToEventhandler()
        {
            //bind print
            CommandBinding printCmdBinding = new CommandBinding(ApplicationCommands.Print);
            // WPF queries each CanExecute handler to enable or disable the controls bound to that
            // command.
            printCmdBinding.Executed += ExecutePrintModelfile;
            printCmdBinding.CanExecute += CanExecutePrintModelfile;
            CommandBindings.Add(printCmdBinding);

            //bind modify grunddaten
            CommandBinding grunddatenCmdBinding = new CommandBinding(KostraCommands.Grundwerte);
            // Editing the base data is disabled by CanExecuteModifyGrunddaten under the
            // exceedance-frequency method.
            grunddatenCmdBinding.Executed += ExecuteModifyGrunddaten;
            grunddatenCmdBinding.CanExecute += CanExecuteModifyGrunddaten;
            CommandBindings.Add(grunddatenCmdBinding);

            //bind Cancel
            CommandBinding cancelCmdBinding = new CommandBinding(ApplicationCommands.Close);
            // The Close command ends the dialog with DialogResult false.
            cancelCmdBinding.Executed += CancelModifying;
            cancelCmdBinding.CanExecute += CanCancelModifying;
            CommandBindings.Add(cancelCmdBinding);

            //bind copy2ClipBoard
            CommandBinding clipBoardCmdBinding = new CommandBinding(ApplicationCommands.Copy);
            // Copy and XML output both require a selected schema, because their CanExecute
            // handlers test m_schema.
            clipBoardCmdBinding.Executed += CopyToClipboard;
            clipBoardCmdBinding.CanExecute += CanCopyToClipboard;
            CommandBindings.Add(clipBoardCmdBinding);

            //bind copy2XMLFile
            CommandBinding xmlCmdBinding = new CommandBinding(KostraCommands.XMLOutput);
            xmlCmdBinding.Executed += PrintOutputToXML;
            xmlCmdBinding.CanExecute += CanPrintOutputToXML;
            CommandBindings.Add(xmlCmdBinding);
        }

        private void InitComboboxes()
        {
            // Only the names are shown, and SelectSchema later looks the schema up again by the
            // selected name.
            cbSchema.ItemsSource = m_schemata.GetSchemaNames();
        }

        /// <summary>
        /// Method to fill the tabelle with the values of the grunddten for the modified schema
        /// </summary>
        private void FillTable(RegenwerteTabelle tabelle, double[] dauer = null, double[] jaehrlichkeit = null)
        {
            // Each RegenWertListe holds the values for one return period, and every value in it is
            // written to the table cell for its duration and that list's return period.
            foreach (RegenWertListe regenliste in _mwvm.GetZelleRegendaten(m_grunddaten, dauer, jaehrlichkeit).Regenwerte)
            {
                foreach (RegenWert regenwert in regenliste)
                {
                    // hn and rn are looked up by duration in the list rather than read from the
                    // value itself; for example, the list for return period 10 fills the row for
                    // duration 60 with its hn and rn for 60.
                    double hn = regenliste.GetHnForDauer(regenwert.Dauer);
                    double rn = regenliste.GetRnForDauer(regenwert.Dauer);
                    tabelle.SetRegenwerte(regenwert.Dauer, regenliste.Jaehrlichkeit, rn, hn);
                }
            }
        }

        /// <summary>
        /// Selects the given schema and creates the columns fpr this schema
        /// </summary>
        private void SelectSchema(string schemaname)
        {
            // An unknown name leaves the previous schema, table and grid unchanged.
            Tabellenschema schema = m_schemata.GetSchema(schemaname);
            if (schema == null)
                return;

            m_schema = schema;

            // The order matters: table columns first, then the schema's duration rows, then the
            // grid columns, and only then the values, which need existing rows and columns.
            EvdaniaHeaderDescripition headerDescription = schema.CreateHeaderDescription();
            headerDescription.FillTableColumns(m_tabelle);

            m_tabelle.AddRows(schema.GetDauerstufen());

            headerDescription.FillGridColumns(this, dataGridRegenwerte);

            // The numeric Wert of each duration step is passed as the array of durations to
            // compute.
            double[] dauerStufenWerte = new double[schema.Dauerstufen.Count];
            for (int i = 0; i < schema.Dauerstufen.Count; ++i)
            {
                dauerStufenWerte[i] = schema.Dauerstufen[i].Wert;
            }

            FillTable(m_tabelle, dauerStufenWerte, schema.Wiederkehrzeiten);


            // Columns are made read-only and fixed in place after FillGridColumns has created
            // them.
            foreach (DataGridTextColumn col in dataGridRegenwerte.Columns)
            {
                col.IsReadOnly = true;
                col.CanUserReorder = false;
                //assign style for every odd column to make them look better
                if (dataGridRegenwerte.Columns.IndexOf(col) % 2 != 0)
                {
                    // Odd indices get the light control colour, so with columns 0 to 4, columns 1
                    // and 3 are shaded; each column gets its own Style.
                    col.CellStyle = new Style(typeof(DataGridCell));
                    col.CellStyle.Setters.Add(new Setter(BackgroundProperty, new SolidColorBrush(SystemColors.ControlLightBrush.Color)));
                }
            }
        }

        private void InitSchemata()
        {
            // The schemas are created once per dialog and then only read.
            m_schemata = new Tabellenschemata();
            m_schemata.CreateDefaults();
        }

        private void WriteReport(BasisBericht report)
        {
            // The header description is taken from m_schema, so this needs a selected schema,
            // which the Copy command's CanExecute ensures.
            EvdaniaHeaderDescripition headerDescription = m_schema.CreateHeaderDescription();

            // If Open fails, nothing is written and Close is not called.
            if (!report.Open())
                return;

            if (report is XMLBericht)
            {
            }
            else if (report is ClipboardBericht)
            {
                // Each header line is a label and a value separated by a tab.
                string commentformat = "{0}\t{1}";
                report.WriteComment(string.Format(commentformat, "Rasterfeld", m_schluessel.GetBeschreibung(false)));
                // Without a location, the place-name line has an empty value.
                report.WriteComment(string.Format(commentformat, "Ortsname", m_location != null ? m_location.BerichtsName : string.Empty));
                report.WriteComment(string.Format(commentformat, "Bemerkung", txtBemerkungen.Text));

                report.WriteComment(string.Format(commentformat, "Klassenfaktor", m_grunddaten.KlassenfaktorDescription));

                EKOSTRABerechnungsverfahren verfahren = Settings.Default.KOSTRABerechnungsverfahren;
                report.WriteComment(string.Format(commentformat, "Berechnungsmethode", EnumConversion.GetVerfahrenBeschreibung(verfahren)));
                report.WriteComment(string.Format(commentformat, "Tabellenschema", m_schema.Name));

                // The table is written from the grid, so it has exactly the columns and rows of
                // the current schema.
                report.WriteTable("Regenwerte", headerDescription, dataGridRegenwerte);
            }

            // Reached after either branch, so a report that opened is always closed.
            report.Close();
        }

        /// <summary>
        /// event listener to select another preview schema
        /// </summary>
        private void cbSchema_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectedIndex is -1 when the selection has been cleared, and no schema is selected
            // then.
            if (m_tabelle != null && cbSchema.SelectedIndex != -1)
            {
                //retrieve name of schema
                string name = cbSchema.SelectedItem as string;
                if (string.IsNullOrEmpty(name))
                    return;

                //select the schema
                SelectSchema(name);
            }
        }

        /// <summary>
        /// Method induced by print  event. prints report.
        /// </summary>
        private void ExecutePrintModelfile(object sender, ExecutedRoutedEventArgs args)
        {
            string strFile = null;
            // The schema is looked up from the combo box text rather than taken from m_schema.
            Tabellenschema schema = m_schemata.GetSchema(cbSchema.Text);

            // The one-page layout allows at most eight return periods; with more, the user gets an
            // error message and no file dialog opens.
            if (Settings.Default.Berichtstyp == EKOSTRABerichtTyp.Einseitig && schema.Wiederkehrzeiten.Count() > 8)
            {
                MessageBox.Show(Properties.Resources.FehlerEinseitigerBerichtZuvieleWKZ);
                return;
            }

            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
            dlg.Filter = "PDF Dateien (*.pdf)|*.pdf|Alle Dateien (*.*)|*.*";
            dlg.FilterIndex = 0;
            dlg.InitialDirectory = Settings.Default.ExportPathWithDefault;
            // The suggested file name is built from the report type, the row and column of the
            // key, and the location.
            dlg.FileName = ReportFilenameGenerator.GetFileName(Settings.Default.Berichtstyp, "pdf", m_schluessel.Zeile, m_schluessel.Spalte, null, null, m_location, false);

            // ShowDialog returns a nullable bool, and only an explicit true continues.
            if (dlg.ShowDialog() != true)
                return;

            strFile = dlg.FileName;

            var dauerStufenWert = new double[schema.Dauerstufen.Count];
            for (var i = 0; i < schema.Dauerstufen.Count; ++i)
            {
                dauerStufenWert[i] = schema.Dauerstufen[i].Wert;
            }

            // The values are computed again from the base data for this schema, independent of
            // what the grid shows.
            var regenspendenTab = _mwvm.GetZelleRegendaten(m_grunddaten, dauerStufenWert, schema.Wiederkehrzeiten);
            var verfahren = Settings.Default.KOSTRABerechnungsverfahren;
            var report = new NiederschlagReport(m_grunddaten, m_location, m_schluessel, txtBemerkungen.Text, verfahren);
            try
            {
                // The report type chooses the layout: the old layout for one-page reports, the new
                // one otherwise.
                if (Settings.Default.Berichtstyp == EKOSTRABerichtTyp.Einseitig)
                    report.CreateOldLayoutDocument(strFile, regenspendenTab);
                else
                    report.CreateNewLayoutDocument(strFile, regenspendenTab);

                if (MessageBox.Show("Die Datei wurde erstellt.\nSoll die Datei jetzt angezeigt werden?", "Frage",
                    MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    Process.Start(strFile);
                }
            }
            catch (Exception ex)
            {
                // Any exception from creating or opening the file ends here and is only reported
                // to the user.
                MessageBox.Show("Fehler bei der Erstellung/Anzeige der Datei.\nMeldung : " + ex.Message);
            }
        }

        /// <summary>
        /// Method induced by KostraCommands.Grundwerte event. Modifies grunddaten.
        /// </summary>
        private void ExecuteModifyGrunddaten(object sender, ExecutedRoutedEventArgs args)
        {
            // The edit window works on the same base-data object, so this dialog can refill from
            // it after confirmation.
            WndGrundwerte wnd = new WndGrundwerte(m_grunddaten, m_schluessel) { Owner = Application.Current.MainWindow };
            if (!wnd.ShowDialog().Value)
                return;

            // After a confirmed edit the values are refilled for the current schema, and the class
            // factor text is refreshed because the edit may have changed it.
            FillTable(m_tabelle, m_schema.GetDauerstufen().ToArray(), m_schema.Wiederkehrzeiten);
            txtKlassenfaktor.Text = m_grunddaten.KlassenfaktorDescription;
        }

        /// <summary>
        /// Method induced by ApplicationCommands.Close event. Closes Dialog.
        /// </summary>
        private void CancelModifying(object sender, ExecutedRoutedEventArgs args)
        {
            // Setting DialogResult needs the window to have been opened with ShowDialog.
            DialogResult = false;
            Close();
        }

        /// <summary>
        /// Method induced by ApplicationCommands.Copy event. Copies to Clipboard.
        /// </summary>
        private void CopyToClipboard(object sender, ExecutedRoutedEventArgs args)
        {
            ClipboardBericht clipboardReport = new ClipboardBericht();
            // The table name given here matches the name WriteReport uses in WriteTable.
            clipboardReport.AddTableWithColumnHeader("Regenwerte");

            WriteReport(clipboardReport);
        }

        /// <summary>
        /// Method induced by KostraCommands.XMLOutput event. Prints to xml file.
        /// </summary>
        private void PrintOutputToXML(object sender, ExecutedRoutedEventArgs args)
        {
            // No report type is passed for XML names, unlike the PDF file name.
            string filename = ReportFilenameGenerator.GetFileName(null, "xml", m_schluessel.Zeile, m_schluessel.Spalte, null, null, m_location, false);

            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
            dlg.InitialDirectory = Settings.Default.ExportPathWithDefault;
            dlg.Filter = "KOSTRA-SOLNEREX Xml (*.xml)|*.xml";
            dlg.FileName = filename;

            if (dlg.ShowDialog() != true)
                return;

            filename = dlg.FileName;

            Tabellenschema schema = null;
            // When the setting ExportStandardSchema is on, schema 32 is exported whatever the
            // combo box shows; otherwise the schema named in the combo box is used.
            if (!Settings.Default.ExportStandardSchema)
                schema = m_schemata.GetSchema(cbSchema.Text);
            else
                // Standardcase
                schema = m_schemata.GetSchema(Tabellenschemata.SCHEMA32_NAME);

            var dauerStufenWert = new double[schema.Dauerstufen.Count];
            for (var i = 0; i < schema.Dauerstufen.Count; ++i)
            {
                dauerStufenWert[i] = schema.Dauerstufen[i].Wert;
            }

            // As with PDF output, the values are recomputed from the base data for the export
            // schema.
            var regenspendenTab = _mwvm.GetZelleRegendaten(m_grunddaten, dauerStufenWert, schema.Wiederkehrzeiten);

            KostraDwdw2010XmlWriter writer = new KostraDwdw2010XmlWriter(
                m_grunddaten,
                m_location,
                m_schluessel,
                Settings.Default.KOSTRABerechnungsverfahren,
                txtBemerkungen.Text);

            // A success message appears only when the writer returns true; on false this method
            // shows nothing.
            if (writer.WriteXmlFile(filename, regenspendenTab))
                MessageBox.Show("Die Datei wurde exportiert.");
        }

        /// <summary>
        /// Method induced by CanExecute event. Checks if event can execute.
        /// </summary>
        private void CanExecutePrintModelfile(object sender, CanExecuteRoutedEventArgs args)
        {
            // Printing is always enabled; the checks happen inside ExecutePrintModelfile.
            args.CanExecute = true;
        }

        /// <summary>
        /// Method induced by KostraCommands.Grundwerte CanExecute. Checks if event can occur.
        /// </summary>
        private void CanExecuteModifyGrunddaten(object sender, CanExecuteRoutedEventArgs args)
        {
            //darf nicht in beiden variationen gehen
            if (Settings.Default.KOSTRABerechnungsverfahren == EKOSTRABerechnungsverfahren.Ueberschreitungshaeufigkeit)
            {
                // Under the exceedance-frequency method, base-data editing stays disabled.
                args.CanExecute = false;
                return;
            }

            args.CanExecute = true;
        }

        /// <summary>
        /// Method induced by ApplicationCommands.Close CanExecute. Checks if event can occur.
        /// </summary>
        private void CanCancelModifying(object sender, CanExecuteRoutedEventArgs args)
        {
            args.CanExecute = true;
        }

        /// <summary>
        /// Method induced by CanCopyToClipboard CanExecute. Checks if event can occur.
        /// </summary>
        private void CanCopyToClipboard(object sender, CanExecuteRoutedEventArgs args)
        {
            // Enabled only after a schema has been selected, because WriteReport reads m_schema.
            args.CanExecute = m_schema != null;
        }

        /// <summary>
        /// Method induced by CanPrintOutputToXML CanExecute. Checks if event can occur.
        /// </summary>
        private void CanPrintOutputToXML(object sender, CanExecuteRoutedEventArgs args)
        {
            args.CanExecute = m_schema != null;
        }

        /// <summary>
        /// Method to start the help viewer.
        /// </summary>
        private void btHilfe_Click(object sender, RoutedEventArgs e)
        {
            // Called by the help button, by F1 and by the title-bar help button through HelpHook.
            Help.Instance.ShowHelp(HelpIds.RegenstatistikDialog);
        }

        #region windows32 api wrapping methods

        /// <summary>
        /// The window handle exists only from this point on, so the style changes cannot be made in
        /// the constructor.
        /// </summary>
        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);

            // Get window handle
            IntPtr hwnd = new WindowInteropHelper(this).Handle;

            // Remove minimize and maximize boxes
            uint dwStyle = GetWindowLong(hwnd, GWL_STYLE);
            // Clears only the minimize and maximize bits and keeps every other style bit.
            dwStyle = ~(WS_MINIMIZEBOX | WS_MAXIMIZEBOX) & dwStyle;
            SetWindowLong(hwnd, GWL_STYLE, dwStyle);

            // Show help button
            dwStyle = GetWindowLong(hwnd, GWL_EXSTYLE);
            // Windows shows the help button only when the minimize and maximize boxes are absent,
            // which is why both changes are made together.
            dwStyle |= WS_EX_CONTEXTHELP;
            SetWindowLong(hwnd, GWL_EXSTYLE, dwStyle);

            // SWP_FRAMECHANGED makes Windows apply the changed styles, and the hook is added so
            // that clicks on the help button reach HelpHook.
            SetWindowPos(hwnd, IntPtr.Zero, 0, 0, 0, 0, SWP_FRAMECHANGED | SWP_NOMOVE | SWP_NOSIZE | SWP_NOZORDER);
            ((HwndSource)PresentationSource.FromVisual(this)).AddHook(HelpHook);
        }

        /// <summary>
        /// Returns zero in every case and sets handled only for the help command, so all other
        /// system commands go on to normal processing.
        /// </summary>
        private IntPtr HelpHook(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg == WM_SYSCOMMAND)
            {
                // Windows uses the low four bits of wParam internally, so they are masked off; for
                // example 0xF182 & 0xFFF0 gives 0xF180, which is SC_CONTEXTHELP.
                int command = wParam.ToInt32() & 0xfff0;
                if (command == SC_CONTEXTHELP)
                {
                    // Passing nulls is possible because btHilfe_Click does not use its arguments.
                    btHilfe_Click(null, null);
                    handled = true;
                }
            }
            return IntPtr.Zero;
        }

        //help behavior on Keypress F1
        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            // F1 opens the same help page as the help button.
            if (e.Key == Key.F1)
                btHilfe_Click(null, null);
        }
        #endregion

        private void dataGridRegenwerte_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Any exception while styling a row is swallowed, and the row then loads without a
            // border.
            try
            {
                int thickness = 0;
                int linethickness = 1;
                // The grid position is used as an index into m_tabelle.Rows, which relies on the
                // view showing the rows in table order.
                int rowindex = dataGridRegenwerte.Items.IndexOf(e.Row.Item);
                DataRow row = m_tabelle.Rows[rowindex];
                // The rows "60 min" and "24 h" get only a bottom line one unit thick, which sets
                // them off from the durations that follow.
                string dauerbez = row["Dauerstufe"].ToString();
                switch (dauerbez)
                {
                    case "60 min":
                        e.Row.BorderThickness = new Thickness(thickness, thickness, thickness, linethickness);
                        e.Row.BorderBrush = Brushes.Black;
                        break;
                    case "24 h":
                        e.Row.BorderThickness = new Thickness(thickness, thickness, thickness, linethickness);
                        e.Row.BorderBrush = Brushes.Black;
                        break;
                    default:
                        break;
                }
            }
            catch { } //tue absichtlich nichts
        }

        private void dataGridRegenwerte_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {

        }
    }
}
