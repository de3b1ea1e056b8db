/*
 * Reads the framework release number from the 32-bit view of the local machine registry and shows
 * a German error box when the number is absent or below the accepted threshold. The check only
 * informs the user: it returns nothing and does not stop the program.
 */
using System.Windows;
using Microsoft.Win32;

namespace Evdania.Kostra.Common
{
	public class RegistryCheck
    {
        public static void CheckNet46InRegistry()
        {
            using (
                RegistryKey ndpKey =
                    RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).OpenSubKey(
                        "SOFTWARE\\Microsoft\\NET Framework Setup\\NDP\\v4\\Full\\"))
            {
                // A missing key or a missing Release value is treated the same as a version that
                // is too old.
                if (ndpKey?.GetValue("Release") != null)
                {
                    if (!CheckFor46DotVersion((int)ndpKey.GetValue("Release")))
                    {
                        MessageBox.Show("Fehler : Das Programm benötigt das .Net-Framework 4.6\nBitte installieren Sie es nach.");
                        return;
                    }
                }
                else
                {
                    MessageBox.Show("Fehler : Das Programm benötigt das .Net-Framework 4.6\nBitte installieren Sie es nach.");
                    return;
                }
            }

        }

        /// <summary>
        /// Any release number at or above the lower threshold is accepted; the upper threshold only
        /// chooses which log message is written.
        /// </summary>
        private static bool CheckFor46DotVersion(int releaseKey)
        {
            if (releaseKey >= 394254)
            {
                Logger.Log.Info(".Net Framework 4.6.1 or later found");
                return true;
            }
            else if (releaseKey >= 393295)
            {
                Logger.Log.Info(".Net Framework 4.6 or later found");
                return true;
            }

            return false;
        }
    }
}
