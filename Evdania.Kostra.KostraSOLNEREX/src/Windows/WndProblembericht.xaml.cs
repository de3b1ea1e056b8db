using System;
using System.IO;
using System.Windows;
using System.Windows.Input;
using Microsoft.Win32;

namespace Evdania.Kostra.KostraSOLNEREX.Windows
{
	// ReSharper disable InconsistentNaming

	/// <summary>
	/// Interaction logic for WndProblembericht.xaml
	/// </summary>
	public partial class WndProblembericht
	{
		private string logFilePath;

        // Win32-Konstanten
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

        /// <summary>
        /// Import der Win32-Funktion GetWindowLong.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "GetWindowLong")]
        private static extern uint GetWindowLong(IntPtr hwnd, int index);

        /// <summary>
        /// Import der Win32-Funktion SetWindowLong.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "SetWindowLong")]
        private static extern int SetWindowLong(IntPtr hwnd, int index, uint newStyle);

        /// <summary>
        /// Import der Win32-Funktion SetWindowPos.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern bool SetWindowPos(IntPtr hwnd, IntPtr hwndInsertAfter, int x, int y, int width, int height, uint flags);


        /// <summary>
        /// Konstruktor
        /// </summary>
        public WndProblembericht(string filename)
        {
            logFilePath = filename;

            InitializeComponent();
            InitLogTextbox();
        }

        /// <summary>
        /// Event wird nach Klick auf Schliessen Button aufgerufen. => Fenster wird geschlossen.
        /// </summary>
        private void btnSchliessen_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Klick auf Schaltfläche Hilfe.
        /// </summary>
        private void btHilfe_Click(object sender, RoutedEventArgs e)
        {
            Common.Help.Instance.ShowHelp(Common.HelpIds.ProblemberichtDialog);
        }

        /// <summary>
        /// Klick auf Schaltfläche "Logdatei löschen".
        /// </summary>
        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            if (File.Exists(logFilePath))
            {
                try
                {
                    File.Delete(logFilePath);
                    InitLogTextbox();
                }
                catch (Exception)
                {
                    MessageBox.Show("Die Logdatei konnte nicht gelöscht werden. Ist diese ggf. in einem externen Programm geöffnet?");
                }
            }
        }

        /// <summary>
        /// Klick auf Schaltfläche "Andere Logdatei...". Es wird eine andere Logdatei als die standardmäßige geöffnet.
        /// </summary>
        private void btnOtherLogfile_Click(object sender, RoutedEventArgs e)
        {
            var dlg = new OpenFileDialog();
            dlg.Filter = "Logdatei (*.log)|*.log";
            dlg.InitialDirectory = Path.GetDirectoryName(logFilePath);
            bool? returnValue = dlg.ShowDialog();
            if (returnValue != true) return;
            if (!File.Exists(dlg.FileName)) return;

            logFilePath = dlg.FileName;
            InitLogTextbox();
        }

        /// <summary>
        /// Setzt den Pfad der Logdatei in die Textbox und holt sich den Inhalt der Datei für die Anzeige.
        /// </summary>
        private void InitLogTextbox()
        {
            tbFilePath.Text = logFilePath;
            logText.Text = GetLogText();
        }

        /// <summary>
        /// Holt sich den Inhalt der Logdatei.
        /// </summary>
        /// <returns>Inhalt der Logdatei.</returns>
        private string GetLogText()
        {
            if (!File.Exists(logFilePath)) return string.Empty;

            var sr = new StreamReader(new FileStream(logFilePath, FileMode.Open, FileAccess.Read), System.Text.Encoding.Default);
            string text = sr.ReadToEnd();
            sr.Close();
            sr.Dispose();

            return text;
        }

        /// <summary>
        /// Wird nach der Initialisierung des Fensters aufgerufen.
        /// Dient dazu, den Hilfe-Knopf im Fenster erscheinen zu lassen.
        /// </summary>
        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);

            IntPtr hwnd = new System.Windows.Interop.WindowInteropHelper(this).Handle;
            // Remove the minimize/maximize boxes, then add WS_EX_CONTEXTHELP to the extended window style
            uint style = GetWindowLong(hwnd, GWL_STYLE);
            style &= ~(WS_MAXIMIZEBOX | WS_MINIMIZEBOX);
            SetWindowLong(hwnd, GWL_STYLE, style);

            style = GetWindowLong(hwnd, GWL_EXSTYLE);
            style |= WS_EX_CONTEXTHELP;
            SetWindowLong(hwnd, GWL_EXSTYLE, style);

            // Update the window's non-client area to reflect the changes
            SetWindowPos(hwnd, IntPtr.Zero, 0, 0, 0, 0,
                SWP_NOMOVE | SWP_NOSIZE | SWP_NOZORDER | SWP_FRAMECHANGED);

            var source = (System.Windows.Interop.HwndSource)PresentationSource.FromVisual(this);
            source.AddHook(HelpHook);
        }

        /// <summary>
        /// hier wird die hilfe eingebaut.
        /// </summary>
        private IntPtr HelpHook(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg == WM_SYSCOMMAND)
            {
                if (((int)wParam & 0xFFF0) == SC_CONTEXTHELP)
                {
                    btHilfe_Click(null, null);
                    handled = true;
                }
            }
            return IntPtr.Zero;
        }

        private void Window_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.F1)
            {
                btHilfe_Click(null, null);
            }
        }
	}

	// ReSharper restore InconsistentNaming
}
