/*
 * Dialog that collects a start time, a remark and a model-rain file name, then hands them back
 * through its public read-only properties. Save runs ExecuteOK, which accepts only a start time
 * allowed for the interval width by CheckTimeMoeglich and then closes with DialogResult true.
 * Close always ends the dialog with DialogResult false. The constructor must call
 * InitializeComponent before touching controls, and must create the view model before it is bound
 * to the date picker. OnSourceInitialized swaps the minimize and maximize boxes for a "?" button
 * and hooks window messages so that button opens the same help page as the help button.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using Evdania.Kostra.Common;
using Evdania.Kostra.KostraSOLNEREX.Common;

namespace Evdania.Kostra.KostraSOLNEREX.Windows
{
    public partial class CreateModelRegenDialog {
        private CreateModelRegenViewModel viewModel;

        public CreateModelRegenDialog(int iInterval, string bemerkung, string file, Evdania.Kostra.Common.EJahresabschnitt jabschnit, bool intervalLongerThan60Mins)
        {
            InitializeComponent();
            tbBemerkung.Text = bemerkung;
            Intervallbreite = iInterval;

            // Model anlegen 
            viewModel = new CreateModelRegenViewModel(file);

            BindCommandsToEventhandler();
            ConnectModelsToControls();

            // Overrides the view model's default of today with the first day of the current month
            // at 00:00, then copies it into the picker.
            viewModel.StartDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1, 0, 0, 0);
            dpStart.Value = viewModel.StartDate;
        }

        /// <summary>
        /// Interval width in minutes as passed in by the caller; ExecuteOK checks the start time
        /// against it.
        /// </summary>
        private int Intervallbreite { get; set; }
        public string Filename
        {
            get { return viewModel.FileName; }
        }
        public DateTime StartTime
        {
            get
            {
                // An empty picker yields DateTime.MinValue at 00:00, which passes
                // CheckTimeMoeglich because every allowed list contains 0.
                return dpStart.Value.GetValueOrDefault();
            }
        }
        public string Bemerkung
        {
            get { return tbBemerkung.Text; }
        }

        private void BindCommandsToEventhandler()
        {
            // Save acts as the dialog's OK command.
            CommandBinding cb = new CommandBinding(ApplicationCommands.Save);
            cb.Executed += ExecuteOK;
            CommandBindings.Add(cb);

            cb = new CommandBinding(ApplicationCommands.Close);
            cb.Executed += ExecuteCancel;
            cb.CanExecute += CanExecuteCancel;
            CommandBindings.Add(cb);
        }

        /// <summary>
        /// Connect all input fields of the dialog to the model 
        /// </summary>
        private void ConnectModelsToControls()
        {
            dpStart.DataContext = viewModel;
        }

        /// <summary>
        /// Widths up to 10 minutes restrict only the minute, and widths of 15 minutes and more
        /// restrict only the hour. For example, width 3 with 14:30 passes because 30 is in {0, 30},
        /// and width 60 with 12:45 passes on hour 12 alone.
        /// </summary>
        public static bool CheckTimeMoeglich(int iIntervall, DateTime dtGelesen, out string message)
        {
            message = null;

			int[] validStartMinutes = null; 
			int[] validStartHours = null;
			switch (iIntervall)
			{
				case 1:
					validStartMinutes = new[] {0, 12, 24, 36, 48};
					break;
				case 2:
					validStartMinutes = new[] {0, 20, 40};
					break;
				case 3:
					validStartMinutes = new[] {0, 30};
					break;
				case 5:
					validStartMinutes = new int[] {0};
					break;
				case 10:
					validStartMinutes = new[] {0, 30};
					break;
				case 15:
					validStartHours = new[] {0, 3, 6, 9, 12, 15, 18, 21};
					break;
				case 20:
					validStartHours = new[] {0, 4, 8, 12, 16, 20};
					break;
				case 30:
					validStartHours = new[] {0, 6, 12, 18};
					break;
				case 60:
					validStartHours = new[] {0, 12};
					break;
				case 120:
					validStartHours = new int[] {0};
					break;
				case 180: // 3 Stunden
					validStartHours = new int[] {0};
					break;
				case 240:
					validStartHours = new int[] {0};
					break;
				case 360: // 6 Stunden
					validStartHours = new int[] {0};
					break;
				case 720: //12 Stunden
					validStartHours = new int[] {0};
					break;
				case 1440: //24 Stunden
					validStartHours = new int[] {0};
					break;
            }
            // The hour is ignored here, so with width 5 any full hour is accepted.
            if (validStartMinutes != null)
            {
				bool valid = false;
                int min = dtGelesen.Minute;
                foreach (int valids in validStartMinutes)
                {
                    if (valids == min)
                    {
                        valid = true;
                    }
                }
                if (valid)
                {
                    return true;
                }
            }
			
			if (validStartHours != null)
			{
				bool valid = false;
				int hour = dtGelesen.Hour;
				foreach (int valids in validStartHours)
				{
					if (valids == hour)
					{
						valid = true;
					}
				}
				if (valid)
				{
					return true;
				}
			}

			// Builds the list for the message from whichever array was set. For example, width 2
			// with 10:15 fails, and the message ends "0, 20, 40 min".
			string validTimes = "";
			int[] validStartMinutesHours = null;
			if (validStartMinutes != null)
			{
				validStartMinutesHours = validStartMinutes;
			}
			else
			{
				validStartMinutesHours = validStartHours;
			} 
			foreach (int valids in validStartMinutesHours)
			{
				if (!String.IsNullOrEmpty(validTimes))
				{
					validTimes += ", ";
				}
				validTimes += valids;
			}
			if (validStartMinutes != null)
			{
				validTimes += " min";
			}
			else
			{
				validTimes += " h";
			}

			// The message parameter stays null when the method returns true.
			message = String.Format("Bei der Intervalbreite {0} Minute(n) sind nur folgende Anfangszeiten möglich: {1}. ", iIntervall, validTimes);
            return false;
        }

        private void ExecuteOK(object sender, ExecutedRoutedEventArgs args)
        {
            string message;
            // On failure the message is shown and the dialog stays open so the user can correct
            // the time.
            if (! CheckTimeMoeglich(Intervallbreite, StartTime, out message))
            {
                MessageBox.Show(message);
                return;
            }
            DialogResult = true;
            Close();
        }

        private void ExecuteCancel(object sender, ExecutedRoutedEventArgs args)
        {
            DialogResult = false;
            Close();
        }

        private void CanExecuteCancel(object sender, CanExecuteRoutedEventArgs args)
        {
            // Close is always enabled, so the dialog can be cancelled at any time.
            args.CanExecute = true;
        }

        private void btnSelectFile_Click(object sender, RoutedEventArgs e) {
            string resetFilename = null;
            // The view model is updated only when SelectFile returns true, so cancelling the file
            // dialog keeps the previous name.
            if (Evdania.Kostra.Common.FileTools.SelectFile(Filename, "Modellregendatei", "dat", false, ref resetFilename)) {
                viewModel.FileName = resetFilename;
            }
        }

        private void btHilfe_Click(object sender, RoutedEventArgs e) {
            Help.Instance.ShowHelp(HelpIds.ModellregenDialog);
        }
        #region Contextsensitive Hilfe im WPF Fenster
        // WM_SYSCOMMAND Message from http://msdn.microsoft.com/en-us/library/ms646360.aspx
        private const uint WS_EX_CONTEXTHELP = 0x00000400;
        private const uint WS_MINIMIZEBOX = 0x00020000;
        private const uint WS_MAXIMIZEBOX = 0x00010000;
        private const int GWL_STYLE = -16;
        private const int GWL_EXSTYLE = -20;
        private const int SWP_NOSIZE = 0x0001;
        private const int SWP_NOMOVE = 0x0002;
        private const int SWP_NOZORDER = 0x0004;
        private const int SWP_FRAMECHANGED = 0x0020;
        private const int WM_SYSCOMMAND = 0x112;
        private const int SC_CONTEXTHELP = 0xF180;

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern uint GetWindowLong(System.IntPtr hwnd, int index);
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern int SetWindowLong(System.IntPtr hwnd, int index, uint newStyle);
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern bool SetWindowPos(System.IntPtr hwnd, System.IntPtr hwndInsertAfter, int x, int y, int width, int height, uint flags);

        /// <summary>
        /// The native handle exists only once the source is initialized, so the style changes
        /// happen here rather than in the constructor.
        /// </summary>
        protected override void OnSourceInitialized(EventArgs e) {
            base.OnSourceInitialized(e);

            // Change the extended window style to include WS_EX_CONTEXTHELP
            IntPtr hwnd = new WindowInteropHelper(this).Handle;
            uint style = GetWindowLong(hwnd, GWL_STYLE);

            // Windows shows the context-help button only when the minimize and maximize boxes are
            // absent, so both are cleared before the extended style is set.
            style = style & ~(WS_MAXIMIZEBOX | WS_MINIMIZEBOX);
            SetWindowLong(hwnd, GWL_STYLE, style);

            uint exStyle = GetWindowLong(hwnd, GWL_EXSTYLE);
            exStyle = exStyle | WS_EX_CONTEXTHELP;
            SetWindowLong(hwnd, GWL_EXSTYLE, exStyle);

            // Update the window's non-client area to reflect the changes
            SetWindowPos(hwnd, System.IntPtr.Zero, 0, 0, 0, 0, SWP_NOMOVE | SWP_NOSIZE | SWP_NOZORDER | SWP_FRAMECHANGED);

            // Hook Window Message handler
            ((HwndSource)PresentationSource.FromVisual(this)).AddHook(new HwndSourceHook(HelpHook));

        }

        // Handle any presses of the "?" help system button
        private System.IntPtr HelpHook(System.IntPtr hwnd, int msg, System.IntPtr wParam, System.IntPtr lParam, ref bool handled) {
            // Answers the system's context-help command by opening the same help page as the help
            // button.
            if (msg == WM_SYSCOMMAND) {
                // The low four bits of the system command's wParam are used by the system, so they
                // are masked off before the comparison.
                if (((int)wParam & 0xFFF0) == SC_CONTEXTHELP) {
                    btHilfe_Click(null, null);
                    // Marking the message handled stops the default context-help mode from
                    // starting.
                    handled = true;
                }
            }
            return System.IntPtr.Zero;
        }
        #endregion
    }
}
