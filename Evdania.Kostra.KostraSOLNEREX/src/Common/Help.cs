/*
 * Opens help pages and report documents for the application through one shared instance. ShowIndex
 * and ShowHelp read the ArtHilfe setting on every call and send the request to the local CHM file,
 * the WndHelp window or the default browser. For the two web targets, UrlFromIndex turns a numeric
 * topic id into an address, using the id table built in the constructor. The table of contents and
 * the search page always use the CHM file, whatever the setting. Reports are opened by file name
 * from the assembly's folder with the program the shell associates with them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows;
using Evdania.Kostra.Common;
using Evdania.Kostra.KostraSOLNEREX.Properties;
using Evdania.Kostra.KostraSOLNEREX.Windows;

namespace Evdania.Kostra.KostraSOLNEREX.Common
{
    /// <summary>
    /// Verweist auf die passende Hilfe in der Chm Hilfe bzw Orlnie Hilfe Seite or Pdf File
    /// </summary>
    public class Help
    {
        #region Singleton

        private static readonly object lockObject = new object();
        private static Help instance = null;

        /// <summary>
        /// Aktuelle Instanz
        /// </summary>
        public static Help Instance
        {
            get
            {
                // The lock is taken on every read of Instance, not only on first creation, so
                // concurrent first calls still build exactly one Help.
                lock (lockObject)
                {
                    if (instance == null)
                    {
                        instance = new Help();
                    }
                    return instance;
                }
            }
        }

        #endregion

        #region private

        /// <summary>
        /// Maps topic ids, held as strings, to address fragments that are appended to HELPURL;
        /// filled once in the constructor and only read afterwards.
        /// </summary>
        private List<HelpItem> m_HelpItems = null;
        private const string HELPFILE = "KOSTRA-SOLNEREX-2010.chm";
        private const string HELPURL = "http://www.evdania.de/Help/";
        private const string ABSCHLBERICHT = "KOSTRA-SOLNEREX-2010_Bericht.pdf";
        private const string REVIBERICHT = "KOSTRA-SOLNEREX-2010R-Revisionsbericht.pdf";

        private string m_strHelpfile ;

        private Help()
        {
            // The CHM path is fixed when the instance is built, from the startup folder, so the
            // file is looked for beside the program and not in the working directory.
            m_strHelpfile = Path.Combine(HelperClassGeneral.StartupPath, HELPFILE);

            m_HelpItems = new List<HelpItem>();
            m_HelpItems.Add(new HelpItem { Id="200", url = "/index.html#t=hystem-extran_7-6%2Fkonzept%2FGrundlagen.htm" });
            m_HelpItems.Add(new HelpItem { Id = "500", url = "/index.html#t=hystem-extran_7-6%2Fsoftwareverwaltung%2FLizenzierung.htm" });
            m_HelpItems.Add(new HelpItem { Id = "600", url = "/index.html#t=hystem-extran_7-6%2Fprojektbearbeitung%2FProjekteigenschaften_definieren.htm" });
            m_HelpItems.Add(new HelpItem { Id = "610", url = "/index.html#t=hystem-extran_7-6%2Fsimulationen%2FKombinierte_Simulation_Hystem-Extran.htm" });
            m_HelpItems.Add(new HelpItem { Id = "630", url = "/index.html#t=hystem-extran_7-6%2Foptionen%2FHistorie1.htm" });
            m_HelpItems.Add(new HelpItem { Id = "700", url = "/index.html#t=hystem-extran_7-6%2Fanwendungsoberflaeche%2FWerkzeugleiste.htm" });
            m_HelpItems.Add(new HelpItem { Id = "1000", url = "/index.html#t=hystem-extran_7-6%2Fkonzept%2FGrundlagen.htm" });
        }


        /// <summary>
        /// Linear search for the first item whose Id equals index exactly; ids not in the table,
        /// such as 560, fall back to the bare base address instead of failing.
        /// </summary>
        private string UrlFromIndex( string index )
        {
            foreach (HelpItem item in m_HelpItems)
            {
                if( item.Id == index )
                {
                    return string.Format("{0}{1}", HELPURL,item.url);
                }
            }
            return HELPURL;
        }
       #endregion


       #region public
        /// <summary>
        /// Zeigt den Index der CHM-Hilfe bzw der Online Seite an
        /// </summary>
        public void ShowIndex()
        {
            // The setting is read at call time, so a changed ArtHilfe takes effect on the next
            // request without rebuilding the singleton. CHM uses the CHM file, HTML5Online the
            // WndHelp window, and every other value the system browser.
            if (Properties.Settings.Default.ArtHilfe == EHelptype.CHM)
            {
                System.Windows.Forms.Help.ShowHelp(null, m_strHelpfile, System.Windows.Forms.HelpNavigator.Index);
            }
            else if (Settings.Default.ArtHilfe == EHelptype.HTML5Online)
            {
                WndHelp.Instance.Show(HELPURL);
            }
            else
            {
                StartWebSite(HELPURL);
            }
        }
        /// <summary>
        /// Zeigt die Help für ein Topic der CHM-Hilfe an
        /// </summary>
        /// <param name="iIndex">Topic in der CHM Hilfe</param>
        public void ShowHelp( int iIndex )
        {
            if (Properties.Settings.Default.ArtHilfe == EHelptype.CHM)
            {
                // The topic id goes to the CHM as text, so ShowHelp(200) asks for topic "200"; the
                // web branches look the same string up in m_HelpItems instead.
                System.Windows.Forms.Help.ShowHelp(null, m_strHelpfile, System.Windows.Forms.HelpNavigator.TopicId, iIndex.ToString());
            }
            else if (Settings.Default.ArtHilfe == EHelptype.HTML5Online)
            {
                WndHelp.Instance.Show(UrlFromIndex(iIndex.ToString()));
            }
            else
            {
                StartWebSite(UrlFromIndex(iIndex.ToString()));
            }
        }
        /// <summary>
        /// Show table of Content
        /// </summary>
        public void ShowHelpToc()
        {
            // Always uses the CHM file and ignores ArtHilfe.
            System.Windows.Forms.Help.ShowHelp(null, m_strHelpfile, System.Windows.Forms.HelpNavigator.TableOfContents, "100");
        }

        /// <summary>
        /// Zeigt die Search Seite der Help an
        /// </summary>
        public void ShowHelpSearch()
        {
            System.Windows.Forms.Help.ShowHelp(null, m_strHelpfile, System.Windows.Forms.HelpNavigator.Find, "100");
        }

        /// <summary>
        /// Startet ein verknüpftes PDF bzw Word Dockument
        /// </summary>
        /// <param name="strDateiname">Dateiname ohne Pfad</param>
        private void StartDokument( string strDateiname)
        {
            // Documents are resolved against the folder of the running assembly, not StartupPath,
            // so a bare name such as ABSCHLBERICHT must sit beside the assembly.
            string strExePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            try
            {
                System.Diagnostics.Process.Start(Path.Combine(strExePath, strDateiname));
            }
            catch (Exception ex)
            {
                // A missing file or a missing associated program is reported to the user with the
                // full path and the error text; nothing is thrown to the caller.
                MessageBox.Show(Path.Combine(strExePath, strDateiname) + Environment.NewLine + ex.Message);
            }
        }

        /// <summary>
        /// Startet den Abschlussbericht
        /// </summary>
        public void ShowAbschlussbericht()
        {
            StartDokument(ABSCHLBERICHT);
        }

        /// <summary>
        /// Shows revisoion report PDF file
        /// </summary>
        public void ShowRevisionsbericht()
        {
            StartDokument(REVIBERICHT);
        }
        /// <summary>
        /// Startet ein Internet Browser für die Angebengene URL
        /// </summary>
        /// <param name="strURL">Die anzuzeigende Webseite</param>
        private void StartWebSite( string strURL)
        {
            // Hands the address to the shell, which opens it in the default browser; exceptions
            // from Process.Start are not caught here and reach the caller.
            System.Diagnostics.Process.Start(strURL);
        }
        /// <summary>
        /// Start Browser EVDANIA Homepage
        /// </summary>
        public void StartEvdaniaHomePage()
        {
            StartWebSite("http://www.evdania.de");
        }
        /// <summary>
        /// Start Browser SOLNEREX Homepage
        /// </summary>
        public void StartSOLNEREXHomePage()
        {
            StartWebSite("http://www.SOLNEREX.de");
        }

        #endregion
    }
    public class HelpItem
    {
        public string Id;
        public string url;
    }
}
