/*
 * Implements a WPF settings dialog whose controls bind directly to the application settings and
 * which edits table schemas, each holding a sorted list of durations in minutes (Dauerstufen) and
 * of return periods in years (Wiederkehrzeiten). The schema being edited is held in m_CurrSchema,
 * and after every change UpdateListen rebuilds the two list views and, on request, the schema
 * combobox from that schema. The constructor saves the settings first, so Cancel can reload that
 * saved state, while OK clamps and saves again. Validation errors raised by the bindings are
 * counted to enable or disable OK. After the native window exists, Win32 calls swap the minimize
 * and maximize buttons for a title-bar help button, and a message hook routes that button to the
 * help viewer.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using Evdania.Kostra.Common;
using Evdania.Kostra.KostraSOLNEREX.Common;
using KostraSOLNEREX.Data;

namespace Evdania.Kostra.KostraSOLNEREX.Windows
{
    /// <summary>
    /// Interaction logic for WndSetting.xaml
    /// </summary>
    public partial class WndSettings
    {
        #region Constructors

        public WndSettings()
        {
            // InitializeComponent must run first, because every later step touches named controls
            // such as cmbTabellenSchema and btOK.
            InitializeComponent();

            // Error Events abfangen
            AddHandler(Validation.ErrorEvent, new RoutedEventHandler(OnErrorEvent));

            // Saves the current settings and clamps KlassenFaktor before anything is edited, so
            // the Reload in btAbbrechen_Click returns to exactly this state.
            SaveValues();

            // Leere Schemaliste anlegen, falls keine vorhanden ist
            if (Properties.Settings.Default.Schemata == null)
                Properties.Settings.Default.Schemata = new List<Tabellenschema>();

            // Enables editing and deleting of schemas only when at least one schema exists; this
            // check needs the non-null list made just above.
            EnableSchemaButtons();

            // Verknüpfen der Settings mit den UI Elementen
            DataContext = Properties.Settings.Default;

            // Initialisiere die Werte des ersten Schemas
            if (Properties.Settings.Default.Schemata.Count > 0)
            {
                // The first schema becomes the one being edited; with an empty list m_CurrSchema
                // stays null, and every list handler checks for that.
                m_CurrSchema = Properties.Settings.Default.Schemata[0];
            }

            // Fills the combobox with all schemas and the two list views with the lists of
            // m_CurrSchema.
            UpdateListen(true);
            // Called with the default true, so the selection changed handler is detached while the
            // combobox is set, and the lists just filled are not rebuilt again.
            SetCurrentSchemaInCombobox();

            lbAllgemein.IsSelected = true;
        }
        #endregion Constructors

        #region Constants 
        /// <summary>
        /// Maximale Anzahl an Wiederkehrzeiten die Eingeben werden kann
        /// </summary>
        private const int MAX_COUNT_WKZ = 16;
        /// <summary>
        /// Maximale Anzahl an Dauerstufen die Eingeben werden kann
        /// </summary>
        private const int MAX_COUNT_DAUERSTUFEN = 18;

        /// <summary>
        /// Standard Win32 values: window style bits, the GetWindowLong index for the style and
        /// extended style, SetWindowPos flags, and the system command message with its context-help
        /// command, used by OnSourceInitialized and HelpHook.
        /// </summary>
        private const uint WS_EX_CONTEXTHELP = 0x00000400;
        private const uint WS_MINIMIZEBOX = 0x00020000;
        private const uint WS_MAXIMIZEBOX = 0x00010000;
        private const int GWL_STYLE = -16;
        private const int GWL_EXSTYLE = -20;
        private const int SWP_NOSIZE = 0x0001;
        private const int SWP_NOMOVE = 0x0002;
        private const int SWP_NOZORDER = 0x0004;
        private const int SWP_FRAMECHANGED = 0x0020;
        private const int WM_SYSCOMMAND = 0x0112;
        private const int SC_CONTEXTHELP = 0xF180;
        #endregion Constants

        #region Fields 

        /// <summary>
        /// Public, settable collections of durations and return periods.
        /// </summary>
        public ObservableCollection<double> DauerStufen { get; set; }
        public ObservableCollection<int> Wiederkehrzeiten { get; set; }
        /// <summary>
        /// Default durations, used both to reset the current schema and to seed a new schema.
        /// </summary>
        private readonly double[] _dauerStandard = DauerstufenManager.DefaultStufen;
        /// <summary>
        /// Schema whose durations and return periods are shown and edited. It is null when no
        /// schema exists or right after a delete, until a selection sets it again.
        /// </summary>
        private Tabellenschema m_CurrSchema;
		#endregion Fields

		#region Native Methods

		/// <summary>
		/// Calls into user32. The style is read as uint so the flags can be combined with bit
		/// operations without sign trouble.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "GetWindowLong")]
		private static extern uint GetWindowLong(IntPtr hwnd, int index);

		[DllImport("user32.dll", EntryPoint = "SetWindowLong")]
		private static extern int SetWindowLong(IntPtr hwnd, int index, uint newStyle);

		[DllImport("user32.dll", EntryPoint = "SetWindowPos")]
		private static extern bool SetWindowPos(IntPtr hwnd, IntPtr hwndInsertAfter, int x, int y, int width, int height, uint flags);

		#endregion Native Methods

		#region Event handlers
		/// <summary>
		/// Anzahl der aktuell anstehenden Validierungsfehler.
		/// </summary>
		private int errorCount;

		/// <summary>
		/// Validierungsfehler abfangen und OK-Button abschalten
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">Eventargumente</param>
		private void OnErrorEvent(object sender, RoutedEventArgs e)
		{
			// Validation.ErrorEvent always carries ValidationErrorEventArgs, so any other argument
			// type is treated as an error.
			var args = e as ValidationErrorEventArgs;
			if (args == null)
			{
				throw new Exception("Unexpected event args");
			}

			switch (args.Action)
			{
				case ValidationErrorEventAction.Added:
					this.errorCount++;
					break;
				case ValidationErrorEventAction.Removed:
					this.errorCount--;
					break;
				default:
					throw new Exception("Unknown action");
			}
			// OK is usable only while no error is pending. For example, two invalid fields give a
			// count of 2; fixing one gives 1, which still disables OK.
			btOK.IsEnabled = (this.errorCount == 0);
		}

		/// <summary>
		/// Speichern der Settings
		/// </summary>
		/// <returns>true, wenn Settings gespeichert werden konnten</returns>
		private bool SaveValues()
		{
			try
			{
				// Keeps KlassenFaktor within 0 to 1 before saving, so -0.2 is stored as 0.0 and
				// 1.3 as 1.0.
				if (Properties.Settings.Default.KlassenFaktor < 0.0)
					Properties.Settings.Default.KlassenFaktor = 0.0;
				if (Properties.Settings.Default.KlassenFaktor > 1.0)
					Properties.Settings.Default.KlassenFaktor = 1.0;
				Properties.Settings.Default.Save();
				return true;
			}
			catch (Exception ex)
			{
				Logger.LogException(ex);
				// Shows the failure and returns false, so btOK_Click keeps the window open instead
				// of closing on a failed save.
				MessageBox.Show(ex.Message);
			}
			return false;
		}

		/// <summary>
		/// OK-Button
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btOK_Click(object sender, RoutedEventArgs e)
		{
			if (SaveValues())
				Close();
		}

		/// <summary>
		/// Reset Settings auf Ausliefergstand
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btDefault_Click(object sender, RoutedEventArgs e)
		{
			// Only the No answer cancels the reset.
			if (MessageBox.Show("Alle Einstellungen werden auf die Standardwerte zurückgesetzt. Wollen Sie wirklich fortfahren?", "Warnung", MessageBoxButton.YesNo) == MessageBoxResult.No)
				return;
			Properties.Settings.Default.RestoreDefault();
		}

		/// <summary>
		/// Standard-Dauerstufen wiederherstellen
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cmdDefaultDauerstufen_Click(object sender, RoutedEventArgs e)
		{
			if (m_CurrSchema == null) return;
			// Replaces all durations of the current schema with the defaults, then refreshes only
			// the two lists, since the schema names are unchanged.
			m_CurrSchema.Dauerstufen.Clear();
			m_CurrSchema.AddDauerstufen(_dauerStandard);
			UpdateListen();
		}

		/// <summary>
		/// Standard-WKZ wiederherstellen
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cmdDefaultWKZ_Click(object sender, RoutedEventArgs e)
		{
			if (m_CurrSchema == null) return;
			// Clone gives the schema its own array instead of the shared standard array that
			// belongs to the Wiederkehrzeiten type.
			m_CurrSchema.Wiederkehrzeiten = (double[])global::KostraSOLNEREX.Data.Wiederkehrzeiten.StandardWiederkehrzeiten.Clone();
			UpdateListen();
		}

		/// <summary>
		/// View hiden and changes do not be stored
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btAbbrechen_Click(object sender, RoutedEventArgs e)
		{
			// The ReloadingSettings flag is true only while Reload runs. Reload drops every change
			// made since the last save, which was the constructor's save or a schema deletion.
			Properties.Settings.Default.ReloadingSettings = true;
			Properties.Settings.Default.Reload();
			Properties.Settings.Default.ReloadingSettings = false;
			Close();
		}

		/// <summary>
		/// Löschen des aktuellen Schemas
		/// </summary>
		/// <param name="sender">Button sender</param>
		/// <param name="e">Eventargumente</param>
		private void cmdDelSchema_Click(object sender, RoutedEventArgs e)
		{
			if (m_CurrSchema != null)
			{
				if (MessageBox.Show("Wollen Sie das aktuelle Tabellenchema wirklich löschen?",
						"Frage", MessageBoxButton.YesNo) == MessageBoxResult.No)
				{
					return;
				}
				// The deletion is saved right away, so a later Cancel does not bring the schema
				// back.
				Properties.Settings.Default.Schemata.Remove(m_CurrSchema);
				Properties.Settings.Default.Save();
				m_CurrSchema = null;
				// Rebuilds the combobox, which removes its current selection, and empties the
				// lists because m_CurrSchema is now null.
				UpdateListen(true);
				// With false, the selection handler stays attached, so selecting the first
				// remaining schema sets m_CurrSchema and fills its lists. With no schemas left,
				// nothing is selected and the lists stay empty.
				SetCurrentSchemaInCombobox(false);
				EnableSchemaButtons();
			}
		}

		/// <summary>
		/// Neuanlegen eines Schemas
		/// </summary>
		/// <param name="sender">Button sender</param>
		/// <param name="e">Eventargumente</param>
		private void cmdNeuSchema_Click(object sender, RoutedEventArgs e)
		{
			// Compares names case-insensitively with every existing schema and with the reserved
			// name "Standard"; for example "standard" is rejected. An empty name is also rejected.
			// A null result means the name is valid.
			Func<string, object> validatorName = o =>
			{
				if (Properties.Settings.Default.Schemata != null)
					if (Properties.Settings.Default.Schemata.Where(ts => 0 == String.Compare(o, ts.Name, true)).Count() > 0 ||
								 0 == String.Compare(o, "Standard", true))
						return "Es existiert bereits ein Schema mit diesem Namen.";
					else if (o.Length < 1)
						return "Bitte tragen Sie einen Namen ein!";
					else
						return null;
				else
					return null;
			};

			var wndName = new WndName("Name", "Neues Schema", validatorName);
			// Anything other than an explicit true result, such as closing the dialog, creates no
			// schema.
			if (true != wndName.ShowDialog()) {
				return ;
			}

			// The new schema becomes current at once, with _zeigeHN and _zeigeRN set to true.
			m_CurrSchema = new Tabellenschema
						   {
							   Name = wndName.txtName.Text,
							   _zeigeHN = true,
							   _zeigeRN = true
						   };
			// The schema is added to the settings list, so the combobox rebuilt below includes it.
			Properties.Settings.Default.Schemata.Add(m_CurrSchema);

			// Seeds the durations from the defaults; each double default is converted to int by
			// the foreach loop.
			foreach (int wert in _dauerStandard)
			{
				m_CurrSchema.Dauerstufen.Add(new Dauerstufe { Wert = wert });
			}
			m_CurrSchema.AddWiederkehrzeiten(global::KostraSOLNEREX.Data.Wiederkehrzeiten.StandardWiederkehrzeiten);
			// Rebuilds the combobox, selects the new schema without running the selection handler,
			// and enables the edit and delete buttons now that a schema exists.
			UpdateListen(true);
			SetCurrentSchemaInCombobox();
			EnableSchemaButtons();
		}

		/// <summary>
		/// Editieren des Schema-Namens
		/// </summary>
		/// <param name="sender">Button sender</param>
		/// <param name="e">Eventargumente</param>
		private void cmdEditName_Click(object sender, RoutedEventArgs e)
		{
			// Uses the same rule as for a new schema: a name is valid only if no schema has it,
			// ignoring case, and it is neither "Standard" nor empty.
			Func<string, object> validatorName = o =>
			{
				if (Properties.Settings.Default.Schemata != null)
					if (Properties.Settings.Default.Schemata.Where(ts => 0 == String.Compare(o, ts.Name, true)).Count() > 0 ||
								 0 == String.Compare(o, "Standard", true))
						return "Es existiert bereits ein Schema mit diesem Namen.";
					else if (o.Length < 1)
						return "Bitte tragen Sie einen Namen ein!";
					else
						return null;
				else
					return null;
			};

			var wndName = new WndName(m_CurrSchema.Name, "Bearbeite Name", validatorName);
			if (true == wndName.ShowDialog())
			{
				// The name changes only when the dialog is confirmed.
				m_CurrSchema.Name = wndName.txtName.Text;
			}
			// The combobox is rebuilt so that it shows the current name, then the current schema
			// is selected again.
			UpdateListen(true);
			SetCurrentSchemaInCombobox();
		}

		/// <summary>
		/// Aktuelles Schema in der Combobox auswählen
		/// </summary>
		/// <param name="withSelChangedEvent">mit oder ohne Event</param>
		private void SetCurrentSchemaInCombobox(bool withSelChangedEvent = true)
		{
			// When no schema is current, the first schema in the settings is selected instead;
			// with no schemas the selection becomes null.
			var item = m_CurrSchema;
			if (item == null && Properties.Settings.Default.Schemata.Count > 0)
				item = Properties.Settings.Default.Schemata[0];

			// When the flag is true, cmbTabellenSchema_SelectionChanged is detached during the
			// assignment. When it is false, the handler runs and sets m_CurrSchema from the new
			// selection.
			if (withSelChangedEvent)
				cmbTabellenSchema.SelectionChanged -= cmbTabellenSchema_SelectionChanged;
			cmbTabellenSchema.SelectedItem = item;
			if (withSelChangedEvent)
				cmbTabellenSchema.SelectionChanged += cmbTabellenSchema_SelectionChanged;
		}

		/// <summary>
		/// Schema-Buttons aktualisieren
		/// </summary>
		private void EnableSchemaButtons()
		{
			// Both buttons share one state: enabled when at least one schema exists.
			cmdEditName.IsEnabled = cmdDelSchema.IsEnabled = (Properties.Settings.Default.Schemata.Count > 0);
		}

		/// <summary>
		/// Tabellenschema-Auswahl geändert -> Listen an Schema anpassen
		/// </summary>
		/// <param name="sender">Combobox sender</param>
		/// <param name="e">Eventargumente</param>
		private void cmbTabellenSchema_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// An index of -1 means nothing is selected, for example after the items are cleared,
			// and m_CurrSchema is kept.
			if (cmbTabellenSchema.SelectedIndex <= -1)
				return;
			// The current schema follows the selection, and the two lists are rebuilt for it.
			m_CurrSchema = cmbTabellenSchema.Items[cmbTabellenSchema.SelectedIndex] as Tabellenschema;
			UpdateListen();
		}

		/// <summary>
		/// Listen aktualisieren
		/// </summary>
		private void UpdateListen(bool withSchemalist = false)
		{
			// The list views are always rebuilt from scratch, and their text is what the delete
			// handlers parse back into values.
			lvDauerstufen.Items.Clear();
			lvJaehrlichkeiten.Items.Clear();

			// Clearing the combobox also clears its selection, so callers that pass true then call
			// SetCurrentSchemaInCombobox.
			if (withSchemalist) cmbTabellenSchema.Items.Clear();

			// Liste der Schemen
			if (withSchemalist)
			foreach (Tabellenschema item in Properties.Settings.Default.Schemata)
			{
				cmbTabellenSchema.Items.Add(item);
			}

			// Wenn kein Schema vorhanden ist, Funktion beenden
			if (m_CurrSchema == null)
				return;

			// Dauerstufen
			foreach (Dauerstufe ds in m_CurrSchema.Dauerstufen)
			{
				// Each duration is shown through its ToString text; cmdLoeschenDauer_Click later
				// reads that text as an int.
				lvDauerstufen.Items.Add(new ListViewItem { Content = ds.ToString() });
			}

			// Wiederkehrzeiten
			foreach (double wkz in m_CurrSchema.Wiederkehrzeiten)
			{
				// Each return period is shown with the current culture, and cmdLoeschenJahr_Click
				// parses it back with that same culture.
				lvJaehrlichkeiten.Items.Add(new ListViewItem { Content = wkz.ToString() });
			}
		}

		/// <summary>
		/// Neue Dauerstufe erstellen
		/// </summary>
		/// <param name="sender">Button sender</param>
		/// <param name="e">Eventargumente</param>
		private void cmdNeuDauer_Click(object sender, RoutedEventArgs e)
		{
			if (m_CurrSchema == null)
			{
				MessageBox.Show("Bitte wählen Sie zunächst ein Schema.");
				return;
			}
			// At most 18 durations per schema; when the limit is reached the dialog is not opened.
			if (m_CurrSchema.Dauerstufen.Count >= MAX_COUNT_DAUERSTUFEN)
			{
				MessageBox.Show(string.Format("Die max.Anzahl von {0} Dauerstufen ist erreicht.{1}Es müssen erst Dauerstufen gelöscht werden",
						MAX_COUNT_DAUERSTUFEN, Environment.NewLine));
				return;
			}

			// Accepts only whole minutes from 5 to 4320. For example, "4" and "7.5" are rejected
			// and "60" is accepted.
			Func<string, object> validatorWert = o =>
			{
				int jdauer;
				if (!int.TryParse(o, out jdauer))
					return "Bitte geben Sie einen gültigen Wert ein.";
				if (jdauer < 5 || jdauer > 4320)
					return "Es sind nur Dauerstufen zwischen fünf und 4320 Minuten (72 Stunden) zulässig.";
				return null;
			};

			var wndName = new WndName("Wert", "Neue Dauerstufe", validatorWert );
			wndName.ShowDialog();
			// A dialog closed without confirming leaves the schema unchanged.
			if (!wndName.DialogResult.HasValue || !wndName.DialogResult.Value)
				return;

			var wert = int.Parse(wndName.Value.ToString());
			// A duration that is already present is silently ignored.
			if (m_CurrSchema.Dauerstufen.Exists(dauer => Math.Abs(dauer.Wert - wert) < 0.01))
			{
				return;
			}
			//Dauerstufen sortiert einfügen!
			int jpos = m_CurrSchema.Dauerstufen.FindLastIndex(wkz => wkz.Wert < wert) + 1;
			// The position is one past the last smaller value. For example, with 5, 10, 30 and a
			// new value of 15, the last smaller value is at index 1, so 15 goes in at 2, giving 5,
			// 10, 15, 30. If no value is smaller, the index is -1 + 1 = 0, the front.
			m_CurrSchema.Dauerstufen.Insert(jpos, new Dauerstufe { Wert = wert });
			UpdateListen();
		}

		/// <summary>
		/// Neue Wiederkehrzeit hinzufügen
		/// </summary>
		/// <param name="sender">Button sender</param>
		/// <param name="e">Eventargumente</param>
		private void cmdNeuJahr_Click(object sender, RoutedEventArgs e)
		{
			if (m_CurrSchema == null)
			{
				MessageBox.Show("Bitte wählen Sie zunächst ein Schema.");
				return;
			}
			// At most 16 return periods per schema.
			if (m_CurrSchema.Wiederkehrzeiten.Count() >= MAX_COUNT_WKZ)
			{
				MessageBox.Show(string.Format("Die max. Anzahl von {0} Wiederkehrzeiten ist erreicht.{1}Es müssen erst Wiederkehrzeiten gelöscht werden",
						MAX_COUNT_WKZ, Environment.NewLine));
				return;
			}
			
			Func<string, object> validatorWert = o =>
			{
				// The whole input must be digits, optionally followed by a dot or comma and one or
				// two decimals. The first match is compared with the full length, so "2.5" passes,
				// while "2.555" (match "2.55") and "a5" (match "5") fail.
				var regex = new System.Text.RegularExpressions.Regex(@"\d+((\.|,)\d{1,2})?");
				if (regex.Match(o).Length != o.Length) return "Es sind maximal zwei Nachkommastellen zulässig.";

				double jwert;
				// The comma is turned into a dot and the value is parsed with the invariant
				// culture, so "2,5" and "2.5" both give 2.5. Accepted values run from 1 to 100
				// years.
				if (!double.TryParse(o.Replace(',', '.'), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out jwert))
					return "Die Eingabe ist ungültig.";
				if (jwert < 1.0 || jwert > 100.0)
					return "Es sind nur Jährlichkeiten zwischen einem und 100 Jahren zulässig.";
				return null;
			};

			var wndName = new WndName("Wert", "Neue Wiederkehrzeit", validatorWert);
			wndName.ShowDialog();
			if (!wndName.DialogResult.HasValue || !wndName.DialogResult.Value)
				return;

			// The same normalization as in the validator, so the stored value matches what was
			// validated.
			var wert = double.Parse(wndName.Value.ToString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
			// A return period that is already present is ignored.
			if (m_CurrSchema.Wiederkehrzeiten.Contains(wert))
			{
				return;
			}
			//WKZ sortiert einfügen!
			int jpos = Array.FindLastIndex(m_CurrSchema.Wiederkehrzeiten, wkz => wkz < wert) + 1;
			// Builds a new array one longer, keeping the sorted order. For example, with [1, 2, 5,
			// 10] and 3, jpos is 2: indices 0 and 1 are copied, 5 and 10 move to indices 3 and 4,
			// and 3 goes into index 2, giving [1, 2, 3, 5, 10].
			var wk = new double[m_CurrSchema.Wiederkehrzeiten.Count() + 1];
			Array.Copy(m_CurrSchema.Wiederkehrzeiten, wk, jpos);
			Array.Copy(m_CurrSchema.Wiederkehrzeiten, jpos, wk, jpos + 1, m_CurrSchema.Wiederkehrzeiten.Count()-jpos);
			wk[jpos] = wert;
			// Hands over the complete, sorted array that includes the new value.
			m_CurrSchema.AddWiederkehrzeiten(wk);
			UpdateListen();
		}

		/// <summary>
		/// Dauerstufe löschen
		/// </summary>
		/// <param name="sender">Button sender</param>
		/// <param name="e">Eventargumente</param>
		private void cmdLoeschenDauer_Click(object sender, RoutedEventArgs e)
		{
			if (m_CurrSchema == null)
			{
				MessageBox.Show("Bitte wählen Sie zunächst ein Schema.");
				return;
			}
			var selectedItems = lvDauerstufen.SelectedItems;
			// At least one duration must remain. For example, with three durations and all three
			// selected, 3 - 3 = 0, so nothing is deleted.
			if (m_CurrSchema.Dauerstufen.Count - selectedItems.Count < 1)
			{
				MessageBox.Show("Es muss mindestens eine Dauerstufe definiert sein.");
				return;
			}
			foreach (var item in selectedItems)
			{
				if (item != null)
				{
					int wert;
					// The row text is parsed back into the duration, and the first duration with
					// that value is removed; rows whose text is not an int are skipped.
					if (int.TryParse((item as ListBoxItem).Content as string, out wert))
					{
						// Löschen
						var dstufe = m_CurrSchema.Dauerstufen.First(dauerstufe => dauerstufe.Wert == wert);
						m_CurrSchema.Dauerstufen.Remove(dstufe);
					}
				}
			}
			UpdateListen();
		}

		/// <summary>
		/// Eintrag aus Winterkehrzeit liste löschen
		/// </summary>
		/// <param name="sender">Button sender</param>
		/// <param name="e">Eventargumente</param>
		private void cmdLoeschenJahr_Click(object sender, RoutedEventArgs e)
		{
			if (m_CurrSchema == null)
			{
				MessageBox.Show("Bitte wählen Sie zunächst ein Schema.");
				return;
			}
			var selectedItems = lvJaehrlichkeiten.SelectedItems;

			// At least one return period must remain, just as for the durations.
			if (m_CurrSchema.Wiederkehrzeiten.Count() - selectedItems.Count < 1)
			{
				MessageBox.Show("Es muß mindestens eine Wiederkehrzeit definiert sein.");
				return;
			}
			var wiederkehrzeiten = new List<double>();
			// Works on a copy, so the schema gets a new array only after all selected values are
			// removed.
			wiederkehrzeiten.AddRange(m_CurrSchema.Wiederkehrzeiten);

			foreach (var item in selectedItems)
			{
				if (item != null)
				{
					var listItem = item as ListBoxItem;
					double wert;
					// Each row's text is parsed with the current culture, as it was written by
					// UpdateListen, and that value is removed from the copy.
					if (listItem != null && double.TryParse(listItem.Content as string, out wert))
						wiederkehrzeiten.Remove(wert);
				}
			}
			m_CurrSchema.Wiederkehrzeiten = wiederkehrzeiten.ToArray();
			UpdateListen();
		}

		/// <summary>
		/// Show Help
		/// </summary>
		/// <param name="sender">Button sender</param>
		/// <param name="e">Eventargumente</param>
		private void btHilfe_Click(object sender, RoutedEventArgs e)
		{
			// Single entry point for help, used by the button, by F1 and by the title-bar help
			// button through HelpHook.
			Help.Instance.ShowHelp(HelpIds.EinstellungenDialog);
		}

		#endregion Event handlers

		#region Methods 		

		#region UI Event Handlers

		/// <summary>
		/// Handles the ItemSelected event of the ListBoxItem control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
		private void ListBoxItem_Selected(object sender, RoutedEventArgs e)
		{

		}

		/// <summary>
		/// Handles the SelectionChanged event of the ListBox control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.Windows.Controls.SelectionChangedEventArgs"/> instance containing the event data.</param>
		private void ListBox_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
		{
			// The page is chosen from the selected entry's content with "panel" in front, so the
			// content "Bericht" shows panelBericht.
			var currentItem = ((sender as System.Windows.Controls.ListBox).SelectedItem as ListBoxItem).Content;
			var itemSelected = string.Format("panel{0}", currentItem);

			switch (itemSelected)
			{
				case "panelAllgemein":
					panelAllgemein.Visibility = System.Windows.Visibility.Visible;
					panelTabellenschema.Visibility = System.Windows.Visibility.Hidden;
					panelBericht.Visibility = System.Windows.Visibility.Hidden;
					panelGrundwerte.Visibility = System.Windows.Visibility.Hidden;
					break;
				case "panelTabellenschema":
					panelAllgemein.Visibility = System.Windows.Visibility.Hidden;
					panelTabellenschema.Visibility = System.Windows.Visibility.Visible;
					panelBericht.Visibility = System.Windows.Visibility.Hidden;
					panelGrundwerte.Visibility = System.Windows.Visibility.Hidden;
					break;
				case "panelBericht":
					panelAllgemein.Visibility = System.Windows.Visibility.Hidden;
					panelTabellenschema.Visibility = System.Windows.Visibility.Hidden;
					panelBericht.Visibility = System.Windows.Visibility.Visible;
					panelGrundwerte.Visibility = System.Windows.Visibility.Hidden;
					break;
				case "panelGrundwerte":
					panelAllgemein.Visibility = System.Windows.Visibility.Hidden;
					panelTabellenschema.Visibility = System.Windows.Visibility.Hidden;
					panelBericht.Visibility = System.Windows.Visibility.Hidden;
					panelGrundwerte.Visibility = System.Windows.Visibility.Visible;
					break;
				// Modellregenschema hides all four panels; content with no matching case leaves
				// the visibility unchanged.
				case "panelModellregenschema":
					panelAllgemein.Visibility = System.Windows.Visibility.Hidden;
					panelTabellenschema.Visibility = System.Windows.Visibility.Hidden;
					panelBericht.Visibility = System.Windows.Visibility.Hidden;
					panelGrundwerte.Visibility = System.Windows.Visibility.Hidden;
					break;
			}
		}

		/// <summary>
		/// Blendet Minimieren/Maximieren aus und aktiviert den Hilfe-Button in der Titelleiste
		/// </summary>
		/// <param name="e">Event Args.</param>
		protected override void OnSourceInitialized(EventArgs e)
		{
			// The native handle exists only from this point on, so the window style can be changed
			// here and not in the constructor.
			base.OnSourceInitialized(e);

			// Clears the minimize and maximize bits in the normal style, then sets the
			// context-help bit in the extended style.
			IntPtr handle = new WindowInteropHelper(this).Handle;
			uint style = GetWindowLong(handle, GWL_STYLE);

			// Ausschalten der Fenstertasten
			style &= ~(WS_MINIMIZEBOX | WS_MAXIMIZEBOX);
			SetWindowLong(handle, GWL_STYLE, style);

			// Hilfe
			style = GetWindowLong(handle, GWL_EXSTYLE);
			style |= WS_EX_CONTEXTHELP;
			SetWindowLong(handle, GWL_EXSTYLE, style);
			// The style change does not reach the frame until SetWindowPos is called with
			// SWP_FRAMECHANGED; the other flags keep the size, position and z-order unchanged.
			SetWindowPos(handle, IntPtr.Zero, 0, 0, 0, 0,
				SWP_NOSIZE | SWP_NOMOVE | SWP_NOZORDER | SWP_FRAMECHANGED);

			// add the help hook hook 
			HwndSource source = (HwndSource)PresentationSource.FromVisual(this);
			// Hooks the window's messages so that a click on the help button reaches HelpHook.
			source.AddHook(HelpHook);
		}

		/// <summary>
		/// Anzeigeverhalten des Help-Buttons im Status-Banner steuern
		/// </summary>
		/// <param name="hwnd">hwnd</param>
		/// <param name="msg">msg</param>
		/// <param name="wParam">wParam</param>
		/// <param name="lParam">lParam</param>
		/// <param name="handled">handled</param>
		/// <returns>You can intercept the WM_SYSCOMMAND message by implementing a hook function in your dialog box procedure.</returns>
		private IntPtr HelpHook(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
		{
			// The low four bits of the WM_SYSCOMMAND wParam are used internally by the system, so
			// they are masked off before comparing with SC_CONTEXTHELP.
			if (msg == WM_SYSCOMMAND
					&& ((int)wParam & 0xFFF0) == SC_CONTEXTHELP)
			{
				// Opens the help directly and marks the message handled, so the default
				// context-help mode does not start.
				btHilfe_Click(null, null);
				handled = true;
			}
			return IntPtr.Zero;
		}

		/// <summary>
		/// Letzte Ortsauswahlen löschen
		/// </summary>
		/// <param name="sender">Button sender</param>
		/// <param name="e">Eventargumente</param>
		private void cmdLetzteOrte_Click(object sender, RoutedEventArgs e)
		{
			// Gespeichert Ortsansicht löschen
			Properties.Settings.Default.LetzteEntityIds = new List<int>();
		}

		/// <summary>
		/// F1 öffnet die Hilfe
		/// </summary>
		/// <param name="sender">Fenster sender</param>
		/// <param name="e">Eventargumente</param>
		private void Window_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
		{
			// Only F1 is handled; every other key passes through unchanged.
			if (e.Key == System.Windows.Input.Key.F1) btHilfe_Click(null, null);
		}
		#endregion UI Event Handlers


		private void TextBox_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
		{
			// If the text is not a number in the current culture, it is replaced with the slider's
			// value; for example "abc" or an empty box shows the slider's value again. Setting
			// Text raises this handler again, but that text then parses and nothing changes.
			double val;
			try
			{
				// Ungültige Eingabe durch den Wert des Schiebereglers ersetzen
				if (!double.TryParse(((TextBox)sender).Text, out val))
					((TextBox)sender).Text = slKlassenfaktor.Value.ToString();
			}
			catch{}
		}

        private void BtnDurchsuchenExportPfad_OnClick(object sender, RoutedEventArgs e)
        {
            // Uses the Windows Forms folder dialog; only OK stores the path. Like every setting,
            // it stays in memory until SaveValues saves it.
            var folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog {ShowNewFolderButton = true};
            if (folderBrowserDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }
            Properties.Settings.Default.ExportPfad = folderBrowserDialog.SelectedPath;
        }

		#endregion Methods
	}
}
