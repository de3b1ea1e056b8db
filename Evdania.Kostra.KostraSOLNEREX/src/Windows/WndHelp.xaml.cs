/*
 * Keeps a single modeless help window whose embedded WebBrowser shows HTML help pages. Callers go
 * through Instance, which creates the window on first use, and then call Show with a page URI. The
 * back and forward commands bound in the markup are enabled from the browser's own history and
 * move through it. Closing the window clears the stored instance, so the next read of Instance
 * builds a new window, because a closed WPF window cannot be shown again.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Navigation;

namespace Evdania.Kostra.KostraSOLNEREX.Windows
{
    /// <summary>
    /// Interaction logic for WndHelp.xaml
    /// </summary>
    public partial class WndHelp
    {
        /// <summary>
        /// Stores a reference to the single instance of the WndHelp window
        /// </summary>
        private static WndHelp instance = null;
        /// <summary>
        /// Guards the check-and-create in Instance so that concurrent reads cannot build two
        /// windows.
        /// </summary>
        private static readonly object lockObject = new object();

        /// <summary>
        /// Instances the Hilfe-Window
        /// </summary>
        public static WndHelp Instance
        {
            get
            {
                lock (lockObject)
                {
                    if (instance == null)
                    {
                        // Instanz wird nur erstellt falls noch keine vorhanden ist
                        instance = new WndHelp();
                    }
                    return instance;
                }
            }
        }
        /// <summary>
        /// Private, so the window can only be obtained through Instance.
        /// </summary>
        private WndHelp()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Zeigt das Fenster modeless an. Es ist möglich das Fenster Programmübergreifend anzuzeigen
        /// </summary>
        /// <param name="strURI">URI der HTMLSeite, die angezeigt werden soll.</param>
        public void Show(string strURI)
        {
            // The string must be an absolute URI; a relative path or null makes the Uri
            // constructor throw before the window is shown.
            wbHilfe.Source = new Uri(strURI);
            // Calls the base Window.Show, which returns at once and leaves the window modeless.
            Show();
        }

        private void cmdVor_Click(object sender, RoutedEventArgs e)
        {
            wbHilfe.GoForward();
        }

        private void cmdBack_Click(object sender, RoutedEventArgs e)
        {
            wbHilfe.GoBack();
        }

        /// <summary>
        /// Ausführung von BrowseBack prüfen 
        /// </summary>
        /// <param name="sender">Der Aufrufende</param>
        /// <param name="e">Die Eventargs</param>
        private void BrowseBack_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Also false while wbHilfe is not yet assigned, so the command stays disabled instead
            // of failing.
            e.CanExecute = wbHilfe != null && wbHilfe.CanGoBack;
        }

        /// <summary>
        /// BrowseBack ausführen
        /// </summary>
        /// <param name="sender">Der Aufrufende</param>
        /// <param name="e">Die Eventargs</param>
        private void BrowseBack_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            wbHilfe.GoBack();
        }

        /// <summary>
        /// Ausführung von BrowseForward prüfen 
        /// </summary>
        /// <param name="sender">Der Aufrufende</param>
        /// <param name="e">Die Eventargs</param>
        private void BrowseForward_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = wbHilfe != null && wbHilfe.CanGoForward;
        }

        /// <summary>
        /// BrowseForward ausführen
        /// </summary>
        /// <param name="sender">Der Aufrufende</param>
        /// <param name="e">Die Eventargs</param>
        private void BrowseForward_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            wbHilfe.GoForward();
        }

        private void wbHilfe_Navigating(object sender, NavigatingCancelEventArgs e)
        {
            //nichts
        }

        private void wbHilfe_MouseMove(object sender, MouseEventArgs e)
        {
            var document = wbHilfe.Document;
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // Lets the next read of Instance create a fresh window instead of returning this
            // closed one.
            instance = null;
        }
    }
}
