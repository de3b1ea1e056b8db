/*
 * Beispiel zu Evdania.Updater: tut den Teil des Hauptprogramms bei "Nach Updates suchen". Es erzeugt
 * den UpdateChecker mit der lokalen Updateliste (Einstellungen.UpdateListeURL, stubs/UpdateServer) für
 * die laufende Version (Argument, sonst die Programmversion) und zeigt FrmUpdateMeldung2 mit den
 * neueren Updates, oder in FrmMessage, dass keins neuer ist. Einen Fehler (z. B. fehlende Updateliste)
 * loggt und meldet es wie das Hauptprogramm.
 */
using System;
using System.Windows.Forms;
using Evdania.Kostra.Common;

namespace Evdania.Updater.Beispiel
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Version version = args.Length > 0 ? new Version(args[0]) : HelperClassGeneral.AssemblyFileVersion;

            try
            {
                UpdateChecker uc = new UpdateChecker(version);
                if (uc.UpdateVerfuegbar)
                    Application.Run(new FrmUpdateMeldung2(uc));
                else
                    Application.Run(new FrmMessage("Updates", "Es ist kein neueres Update als Version " + version + " verfügbar."));
            }
            catch (Exception ex)
            {
                // z. B. Updateliste fehlt oder Updateserver nicht erreichbar
                Logger.LogException(ex);
                MessageBox.Show(ex.Message, "Updates");
            }
        }
    }
}
