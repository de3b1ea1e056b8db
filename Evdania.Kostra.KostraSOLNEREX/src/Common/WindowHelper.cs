/*
 * Stores and restores the main window's size, position and state through the application settings,
 * and ends the application. SaveMainWindow writes the current values and saves them.
 * RestoreMainWindow reads them back only when IsCoordinateValid finds the stored top-left corner
 * on a connected screen, then clamps the size with SizeToFit. Both log exceptions instead of
 * throwing them.
 */
using System;
using System.Windows;
using Evdania.Kostra.Common;
using Evdania.Kostra.KostraSOLNEREX.Windows;
using Evdania.Kostra.KostraSOLNEREX.Properties;

namespace Evdania.Kostra.KostraSOLNEREX.Common
{
    /// <summary>
    /// Hilfsfunktionen für das Hauptfenster
    /// </summary>
    public class WindowHelper
    {
        /// <summary>
        /// RestoreWindow Setzt für diese Instanz die gespeicherten Werte für das Hauptfenster
        /// </summary>
        public static void RestoreMainWindow( Window wnd, double minWidth, double minHeight)
        {
            try
            {
                // If the saved position lies on no screen, for example after a monitor was
                // removed, nothing is restored and the window keeps its default size and place.
                if (IsCoordinateValid(Settings.Default.MainWndPosX, Settings.Default.MainWndPosY))
                {
                    // The saved size never goes below the caller's minimum: a stored width of 300
                    // with MinWidth 640 gives 640.
                    wnd.Width = Math.Max(Settings.Default.MainWndSizeX, minWidth);
                    wnd.Height = Math.Max(Settings.Default.MainWndSizeY, minHeight);
                    // A stored coordinate of 0 is taken as unset and the current value is kept, so
                    // a window saved exactly at the left or top edge is not moved there.
                    wnd.Left = Settings.Default.MainWndPosX == 0 ? wnd.Left : Settings.Default.MainWndPosX;
                    wnd.Top = Settings.Default.MainWndPosY == 0 ? wnd.Top : Settings.Default.MainWndPosY;
                    // WPF's WindowState uses 1 for Minimized, so a window saved while minimized
                    // comes back as Normal; the stored values 0 and 2 are used as they are.
                    wnd.WindowState = Settings.Default.MainWindState == 1 ? WindowState.Normal : (System.Windows.WindowState)Settings.Default.MainWindState;
                    SizeToFit(wnd);
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
        }
        /// <summary>
        /// Application vollständig beenden
        /// </summary>
        /// <param name="ExitCode">Exitparam</param>
        public static void ExitApplication(int ExitCode = 0)
        {
            // The licence is released first, because Environment.Exit ends the process right
            // after.
            global::KostraSOLNEREX.Data.LizenzManager.Instance.QuitLicence();
            System.Environment.Exit(ExitCode);
        }
        /// <summary>
        /// SaveWindow Speichert für diese Instanz die aktuellen Werte für das Hauptfenster
        /// </summary>
        public static void SaveMainWindow(Window wnd)
        {
            try
            {
                Settings.Default.MainWindState = (int)wnd.WindowState;
                // Width, height and position are truncated to whole numbers when stored, so 800.6
                // is saved as 800.
                Settings.Default.MainWndSizeX = (int)wnd.Width;
                Settings.Default.MainWndSizeY = (int)wnd.Height;
                Settings.Default.MainWndPosX = (int)wnd.Left;
                Settings.Default.MainWndPosY = (int)wnd.Top;
                Settings.Default.MainWindState = (int)wnd.WindowState;
                Settings.Default.Save();
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
        }
        /// <summary>
        /// Passt den Wert des Window an die Bildschirmauflösung an
        /// </summary>
        /// <param name="wnd"></param>
        public static void SizeToFit( Window wnd )
        {
            // Only shrinks: a window smaller than the combined area of all screens is left as it
            // is, and its position is never changed.
            if (wnd.Height > SystemParameters.VirtualScreenHeight)
            {
                wnd.Height = SystemParameters.VirtualScreenHeight;
            }
            if (wnd.Width > SystemParameters.VirtualScreenWidth)
            {
                wnd.Width = SystemParameters.VirtualScreenWidth;
            }
        }

        /// <summary>
        /// Prüft ob die gespeicherten Koordinaten im sichtbaren Bereich liegen
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        protected static bool IsCoordinateValid(int x, int y)
        {
            // MinX and MaxX collect the leftmost and rightmost edges over all screens, while
            // currentScreen becomes the last screen whose horizontal range strictly contains x.
            int MinX = Int32.MaxValue;
            int MaxX = Int32.MinValue;
            System.Windows.Forms.Screen currentScreen = null;

            foreach (System.Windows.Forms.Screen screen in System.Windows.Forms.Screen.AllScreens)
            {
                if (screen.Bounds.Left < MinX)
                {
                    MinX = screen.Bounds.Left;
                }
                if (screen.Bounds.Right > MaxX)
                {
                    MaxX = screen.Bounds.Right;
                }
                // Both comparisons are strict, so an x equal to a screen's left edge matches no
                // screen: with a single screen from 0 to 1920, x = 0 returns false.
                if (screen.Bounds.Left < x)
                {
                    if (screen.Bounds.Right > x)
                    {
                        currentScreen = screen;
                    }
                }
            }
            if ((null == currentScreen) || (x < MinX) || (x > MaxX))
            {
                return false;
            }
            // y is checked only against the screen chosen for x, and here the edges count as
            // inside.
            if ((y < currentScreen.Bounds.Top) || (y > currentScreen.Bounds.Bottom))
            {
                return false;
            }
            return true;
        }
    }
}
