/*
 * Holds shared help state: a Form that SecretHelpParentWindow creates on its first read and
 * returns on every later read, a settable static HelpFile string, and fixed string topic IDs.
 */
using System.Windows.Forms;

namespace Evdania.Updater
{
    public class EvdaniaHelp
    {
        private static Form secretHelpParentWindow;
        public static Form SecretHelpParentWindow
        {
            get
            {
                if (secretHelpParentWindow == null)
                {
                    secretHelpParentWindow = new Form();
                }
                return secretHelpParentWindow;
            }
        }

        public static string HelpFile;
    }

    public class EvdaniaHelpTopicId
    {
        public static string Einstellungen = "1074";
        public static string UpdatesHerunterladen = "2066";
    }
}
