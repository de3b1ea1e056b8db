/*
 * Start of the main program: checks the licence (without a valid licence the program runs in its
 * demo mode), loads the base data of the grid, creates the main window's view model (which creates
 * the coordinate, the grid and the map and ribbon view models) and shows Windows/WndMain.xaml with
 * it as the main window.
 */
using System.Windows;
using Evdania.Kostra.KostraSOLNEREX.ViewModels;
using KostraSOLNEREX.Data;

namespace Evdania.Kostra.KostraSOLNEREX
{
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            LizenzManager.Instance.ValidateLicence();
            GrunddatenManager.Instance.InitGrunddaten();

            var wnd = new Windows.MainWindow { DataContext = new MainWindowViewModel() };
            MainWindow = wnd;
            wnd.Show();
        }
    }
}
