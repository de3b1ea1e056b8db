/*
 * Provides the help-file path shared by the whole program, opens Windows Forms help on it, picks a
 * language-specific help file name, and formats the running assembly's version. The help path is a
 * single static field, so HelpFile must be set before either ShowHelp overload is called.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace FenbeFen
{
    internal class Help
    {
        private static string m_helpfile = "";

        public static string HelpFile
        {
            get { return Help.m_helpfile; }
            set { Help.m_helpfile = value; }
        }

        /// <summary>
        /// German codes ("de" or anything containing "de-") keep the given name unchanged. Every
        /// other code gets the English file name, and the directory part is dropped. For example,
        /// "hilfe.chm" with "fr" gives "hilfe.en.chm".
        /// </summary>
        public static string GenLocalizedFilename(string strHelpFile, string Country)
        {
			if (Country.CompareTo("de") == 0 || Country.Contains("de-"))
                return strHelpFile;
            else
                return string.Format("{0}.{1}{2}", Path.GetFileNameWithoutExtension(strHelpFile), "en", Path.GetExtension(strHelpFile));
        }

        public static void ShowHelp(Control parent, HelpNavigator helpNavigator, string helpTopicId)
        {
            System.Windows.Forms.Help.ShowHelp(parent, Help.m_helpfile, helpNavigator, helpTopicId);
        }

        public static void ShowHelp(Control parent, HelpNavigator helpNavigator)
        {
            System.Windows.Forms.Help.ShowHelp(parent, Help.m_helpfile, helpNavigator);
        }

        public static string Version()
        {
            System.Version Version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
            return string.Format("{0}.{1}.{2}", Version.Major, Version.Minor, Version.Build);
        }
    }
}
