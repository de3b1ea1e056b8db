/*
 * Keeps one process-wide licence state that decides between full and demo mode. Instance creates
 * the object on first use, and Init finds the licence file under the common application-data
 * folder and opens it. The file path comes either from a redirect file or from a default file,
 * which is copied from the startup directory when it is missing. ValidateLicence then prepares and
 * checks the licence, sets IsDemo, Kunde and the stored key, and may launch the external licence
 * assistant. StartAssistent releases the licence, waits for the assistant, and then repeats Init
 * and validation. QuitLicence and Dispose release the licence object at shutdown.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Security;
using System.Runtime.InteropServices;
using System.Windows;
using Evdania.Kostra.Common;

namespace KostraSOLNEREX.Data
{
    /// <summary>
    /// Verwaltung der KOSTRA Lizenz.
    /// </summary>
    public sealed class LizenzManager : IDisposable
    {
        #region Singleton
        /// <summary>
        /// Created lazily by Instance under lockObject, so concurrent first calls run the
        /// constructor and Init only once. Dispose never resets this field, so Instance keeps
        /// returning the disposed object.
        /// </summary>
        private static LizenzManager instance = null;
        private static readonly object lockObject = new object();
        #endregion

        private SecureString secureKey;

        public string SecureKey
        {
            set
            {
                // Every assignment replaces the earlier key with a new string, built character by
                // character and then made read-only. A null value leaves an empty, writable
                // SecureString behind, because the foreach throws before MakeReadOnly.
                secureKey = new SecureString();
                string keyFixed = value;
                foreach (char c in keyFixed)
                {
                    secureKey.AppendChar(c);
                }
                secureKey.MakeReadOnly();
            }
        }

        /// <summary>
        /// Turns the stored key back into a plain string. Until Validate has stored a key the field
        /// is null, so SecureStringToBSTR throws and the method returns false with strKey set to
        /// "ERROR". Callers must check the return value, not the text.
        /// </summary>
        public bool GetSecureKey(out string strKey)
        {
            try
            {
                strKey = Marshal.PtrToStringUni(Marshal.SecureStringToBSTR(secureKey));
            }
            catch
            {
                strKey = "ERROR";
                return false;
            }

            return true;
        }

        private LizenzManager() { }
        private bool m_bIsDemo = true;

        public string Kunde
        {
            get { return m_strKunde; }
        }

        public bool IsDemo
        {
            // Returns false whenever m_bIsDebug is set, whatever the licence check decided.
            // Otherwise it returns the flag written by Validate, Init or the setter, which starts
            // as true.
            get { return m_bIsDebug ? false : m_bIsDemo; }
            set { m_bIsDemo = value; }
        }

        /// <summary>
        /// Liefert das einzige Objekte des LizenzManagers.
        /// </summary>
        public static LizenzManager Instance
        {
            get
            {
                lock (lockObject)
                {
                    if (instance == null)
                    {
                        instance = new LizenzManager(); 
                        // Init runs inside the lock, so the first caller waits until the licence
                        // file has been located and opened. Failures are caught inside Init and
                        // leave the object in demo mode instead of propagating.
                        instance.Init();
                    }
                    return instance;
                }
            }
        }

        private LizenzDatei m_LicFile;

        private bool m_bIsSchullizenz = false;

        private bool m_bIsDebug = false;

        private bool m_bIsKostraDach = false;

        private const string m_strLizenzAssiName = "FenbeFen.exe";

        private string m_strLicFileName;
        /// <summary>
        /// Name of an optional redirect file in the licence folder; its first line holds the full
        /// path of the licence file to use.
        /// </summary>
        private string m_strLicLocFileName = "liclocation";
        private string m_strLicFile = string.Empty;

        private string m_strFirma;
        
        private string m_strProgram;

        /// <summary>
        /// Static and filled only once, from the version of the assembly that contains this class.
        /// GetFullPath reads it, so Init must set it before building any path.
        /// </summary>
        private static Version m_version = null;

        private string m_strKunde;

        /// <summary>
        /// Ermitteln den Namen der Datei mit der Lizenzinformationen.
        /// </summary>
        private void Init()
        {
            try
            {
                // Cleared on every call, including the second Init that StartAssistent runs.
                LizenDateiKaputt = false;

                m_strProgram = LizenzDateiKd.ProgramName;
                m_strLicFileName = LizenzDateiKd.LicFile;

                if (m_version == null)
                    m_version = Assembly.GetAssembly(typeof(LizenzManager)).GetName().Version;

                // The company name from AssemblyCompanyAttribute becomes a folder name in
                // GetFullPath. Without it no licence path can be built, so Init throws and the
                // catch puts the object into demo mode.
                object[] attributes = Assembly.GetAssembly(typeof(LizenzManager)).GetCustomAttributes(true);
                foreach (Attribute attribute in attributes)
                {
                    if (attribute is AssemblyCompanyAttribute)
                        m_strFirma = (attribute as AssemblyCompanyAttribute).Company;
                }

                if (String.IsNullOrEmpty(m_strFirma))
                    throw new Exception("Der Firmenname konnte nicht ermittelt werden.");

                // If the redirect file exists, its first line wins and nothing is copied.
                // Otherwise the default file in the licence folder is used, seeded from the
                // startup directory when it is missing. Example with version 3.1: the folder is
                // CommonApplicationData\<company>\<program>\3.1.
                string strFileCfg = GetFullPath(m_strLicLocFileName);
                if (File.Exists(strFileCfg))
                {
                    m_strLicFile = GetLicFileFromLicLocFile(strFileCfg);
                }
                else
                {
                    m_strLicFile = GetFullPath(m_strLicFileName);
                    if (!File.Exists(m_strLicFile))
                        CopyLicFileFromAppDir();
                }

                // LizenzManager initialisieren.
                m_LicFile = new LizenzDateiKd(m_strLicFile);
                // Init and SetLanguage run in this order on the fresh object before Validate may
                // use it; an exception from either reaches the catch below.
                m_LicFile.Init();

                // Sprache fuer die Lizenzcodierung setzen.
                m_LicFile.SetLanguage("10000");

            }
            catch (Exception ex)
            {

                // Any failure above shows the reinstall message, drops the licence object and
                // forces demo mode. Examples are a missing company name, a missing source file or
                // an unreadable licence. Validate later sees the null object and returns at once.
                MessageBox.Show(string.Format(Properties.Resources.NeuInstallationErforderlich, ex.Message));
                m_LicFile = null;
                m_bIsDemo = true;
                Logger.Log.Fatal(ex);
            }
        }



        /// <summary>
        /// Kopiert evt. vorhandene Lizenzdateien aus dem
        /// Anwendungsverzeichnis ins CommonAppData.
        /// </summary>
        private void CopyLicFileFromAppDir()
        {
            // Throws FileNotFoundException when the startup directory has no licence file either,
            // and Init turns that into demo mode.
            string fileForCopy = System.IO.Path.Combine(HelperClassGeneral.StartupPath, m_strLicFileName);
            if (!File.Exists(fileForCopy))
                throw new FileNotFoundException(string.Format("File {0} doesn't exist.", fileForCopy));

            // The licence folder must exist before the copy. CreateDirectory does nothing if it is
            // already there, and the copy without overwrite runs only when the target is absent.
            Directory.CreateDirectory(GetFullPath(string.Empty));
            File.Copy(fileForCopy, m_strLicFile, false);
        }

        /// <summary>
        /// Liesst den Lizenzvolleständigen Pfad aus der Datei.
        /// </summary>
        /// <param name="strFile">Lizenzorientierungsdatei</param>
        /// <returns>Lizenzdateivollständiger Pfaddateiname.</returns>
        private string GetLicFileFromLicLocFile(string strFile)
        {
            using (TextReader tr = new StreamReader(strFile))
            {
                // Only the first line is read. An empty file yields null, which Init then passes
                // to LizenzDateiKd as the file name.
                return tr.ReadLine();
            }
        }

        /// <summary>
        /// Liefert den vollstaendigen Dateinamen zu strFile oder
        /// falls dieser leer ist, den Pfad zum Lizenzverzeichnis.
        /// </summary>
        /// <param name="strFile">Lizenzdateiname ohne Pfad.</param>
        /// <returns></returns>
        private string GetFullPath(string strFile)
        {
            // Builds CommonApplicationData\company\program\Major.Minor, so each minor version has
            // its own licence folder: for example, 2.4 and 2.5 use different folders. m_strFirma
            // and m_version must already be set.
            string strDir = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData)
                            + @"\" + m_strFirma
                            + @"\" + m_strProgram
                            + @"\" + m_version.Major.ToString() + "." + m_version.Minor.ToString();

            // An empty name returns the folder itself, which CopyLicFileFromAppDir uses to create
            // it.
            if (strFile == string.Empty)
                return strDir;

            return Path.Combine(strDir, strFile);
        }

        /// <summary>
        /// Ermitteln der aktuell aktiven Lizenzen.
        /// </summary>
        public void ValidateLicence()
        {
            // Public entry point: it offers the licence assistant when the licence only allows
            // demo mode, and it shows status messages.
            Validate(true);
        }

        /// <summary>
        /// Set to true by Validate when the licence cannot be prepared or the file is missing. Init
        /// resets it, and so does the start of each Validate.
        /// </summary>
        public bool LizenDateiKaputt
        {
            get;
            private set;
        }

        /// <summary>
        /// Prueft die Lizenzdatei und setzt den Demo-Status.
        /// </summary>
        /// <param name="bShowLicAssiQuestion">
        /// Im Demo-Modus fragen, ob der Lizenzassistent gestartet werden soll.</param>
        /// <param name="bShowMessageBox">
        /// Meldungen zum Lizenzstatus anzeigen.</param>
        private void Validate(bool bShowLicAssiQuestion, bool bShowMessageBox = true)
        {
            // With no licence object after a failed Init, the result is demo mode without any
            // message.
            if (null == m_LicFile)
            {
                m_bIsDemo = true;
                return;
            }

            LizenDateiKaputt = false;

            m_LicFile.SetCheckSysdateChanged(true);
            m_LicFile.SetOpenShareMode(1);


            ELicProtRetVals retVal = m_LicFile.PrepareLicence();

            // Any result other than lpLicencePassed, or a missing file, counts as broken: the user
            // may start the assistant, and the method returns without touching IsDemo or Kunde. If
            // the file is still broken after the assistant, the nested Validate ends here again,
            // so the question repeats until the user answers No.
            if (retVal == ELicProtRetVals.lpUnhandledError || !File.Exists(m_strLicFile) || retVal != ELicProtRetVals.lpLicencePassed)
            { 
                LizenDateiKaputt = true;
                
                if (System.Windows.Forms.MessageBox.Show("Die Lizenzdatei ist defekt oder nicht vorhanden." + Environment.NewLine + "Das Programm kann ohne Lizenzdatei nicht betrieben werden."
                            + Environment.NewLine + "Soll der Lizenzassistent gestartet werden?",
                            Properties.Resources.Lizenzstatus,
                            System.Windows.Forms.MessageBoxButtons.YesNo,
                            System.Windows.Forms.MessageBoxIcon.Error) == System.Windows.Forms.DialogResult.Yes)
                {
                    StartAssistent();
                }

                return;
            }

            // Validate the demoMode licence.
            retVal = m_LicFile.Validate("D1000");

            string keyTemp = string.Empty;
            // The tag value is stored in SecureKey and kept in keyTemp for the length check. A
            // value shorter than 25 characters only produces a message; validation goes on.
            SecureKey = keyTemp = m_LicFile.GetTagValue("D1000");
            if (keyTemp.Length < 25)
                MessageBox.Show("Fatal Error 0x56723F0 " + Environment.NewLine + "Contact your system administrator.");

            // Only lpLicencePassed gives full mode. Every other result leaves demo mode, with a
            // message when bShowMessageBox is true.
            switch (retVal)
            {
                case ELicProtRetVals.lpLicencePassed:
                    m_bIsDemo = false;
                    break;
                case ELicProtRetVals.lpLicenceDemoMode:
                    // Answering Yes hands over to StartAssistent, whose own Init and
                    // Validate(false) set the final state. This call therefore returns before
                    // Kunde and ValidateSchullizenz are reached.
                    if (bShowLicAssiQuestion)
                    {
                        if (System.Windows.Forms.MessageBox.Show(Properties.Resources.DemoFrageStartenLizenzassistent,
                        Properties.Resources.Lizenzstatus,
                        System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                        {
                            StartAssistent();
                            return;
                        }
                    }

                    m_bIsDemo = true;
                    break;
                case ELicProtRetVals.lpTooManyModuleUser:
                    if (bShowMessageBox)
                    {
                        MessageBox.Show(
                          Properties.Resources.KeinFreienLizenzen,
                          Properties.Resources.Lizenzstatus,
                          MessageBoxButton.OK,
                          MessageBoxImage.Exclamation);
                    }
                    m_bIsDemo = true;
                    break;
                case ELicProtRetVals.lpLicTampered:
                    if (bShowMessageBox)
                    {
                        MessageBox.Show(
                          Properties.Resources.LizenzManipuliert,
                          Properties.Resources.Lizenzstatus,
                          MessageBoxButton.OK,
                          MessageBoxImage.Exclamation);
                    }
                    m_bIsDemo = true;
                    break;
                case ELicProtRetVals.lpInvalidLicFile:
                    if (bShowMessageBox)
                    {
                        MessageBox.Show(
                          String.Format(Properties.Resources.LizenzUngueltig),
                          Properties.Resources.Lizenzstatus,
                          MessageBoxButton.OK,
                          MessageBoxImage.Exclamation);
                    }
                    m_bIsDemo = true;
                    break;
                case ELicProtRetVals.lpLicenceExpired:
                    if (bShowMessageBox)
                    {
                        MessageBox.Show(
                          Properties.Resources.LizenzAbgelaufen,
                          Properties.Resources.Lizenzstatus,
                          MessageBoxButton.OK,
                          MessageBoxImage.Exclamation);
                    }
                    m_bIsDemo = true;
                    break;
                default:
                    m_bIsDemo = true;
                    break;
            }

            // Reached only after PrepareLicence has passed; Kunde stays null until then.
            m_strKunde = m_LicFile.GetVal("I9001", "TLI") + " - " + m_LicFile.GetCustomer();

            ValidateSchullizenz();
        }

        /// <summary>
        /// Bestimmt, ob auch eine gültige Schullizenz installiert ist.
        /// </summary>
        private void ValidateSchullizenz()
        {
            try
            {
                ELicProtRetVals retVal = m_LicFile.Validate("M0300");
                // m_bIsSchullizenz becomes true only for lpLicencePassed. An exception is logged
                // and leaves the previous value.
                m_bIsSchullizenz = retVal == ELicProtRetVals.lpLicencePassed;
            }
            catch (Exception ex)
            {
                Logger.Log.Error(ex);
            }
        }


        /// <summary>
        /// Startet den Lizenzassistenten.
        /// </summary>
        /// <returns>False, falls beim Aufruf des Lizenzassistenten ein Fehler auftaucht.</returns>
        public bool StartAssistent()
        {

            try
            {

                // Without a licence object this line throws, and the catch reports that as a
                // message and a false result.
                string strLizenzAssiPath = m_LicFile.GetLizenzAssiPath(HelperClassGeneral.StartupPath, m_strLizenzAssiName);

                Process proc = new Process();

                proc.StartInfo.UseShellExecute = false;

                proc.StartInfo.FileName = strLizenzAssiPath;

                // The arguments are joined with single spaces and no quoting, so each of the three
                // values must be free of spaces to arrive as one argument.
                proc.StartInfo.Arguments = m_LicFile.PKey + " "
                                            + m_LicFile.LizenzAssiConfigFile + " "
                                            + HelperClassGeneral.CurrentLanguage;


                // The licence is released before the assistant runs; the Init call afterwards
                // opens a new licence object.
                m_LicFile.QuitLicence();

                proc.Start();
                // Blocks the calling thread until the assistant exits.
                proc.WaitForExit();

                // Lizenz nach Änderung neu initialisieren
                Init();
                // Re-initialises and re-validates whatever the exit code was. Passing false stops
                // the demo-mode question from starting the assistant again from inside itself.
                Validate(false);

                // True only for exit code 0.
                return (proc.ExitCode == 0);
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                  ex.Message
                  , ""
                  , MessageBoxButton.OK
                  , MessageBoxImage.Error);

                return false;
            }

        }

        /// <summary>
        /// Zeigt das Informationsmenue der Lizenzverwaltung.
        /// </summary>
        public void ShowLizenzViewer()
        {
            // Does nothing without a licence object; errors from the viewer are only logged.
            if (null == m_LicFile)
                return;

            try
            {
                m_LicFile.ShowLicViewer();
            }
            catch (Exception ex)
            {
                Logger.Log.Error(ex.Message);
            }
        }

        /// <summary>
        /// Räumt den Lizenzmanager auf.
        /// </summary>
        /// <returns>True, falls die Lizenzkommunikationsobjekte existieren</returns>
        public bool QuitLicence()
        {
            try
            {
                // Returns true only when a licence object exists and releasing it did not throw.
                // Unlike Dispose, it keeps the reference.
                if (m_LicFile != null)
                {
                    m_LicFile.QuitLicence();
                    return true;
                }
            }
            catch
            {
                // nothing todo here
            }

            return false;
        }

        public void Dispose()
        {
            // Releases and drops the licence object, after which Validate treats the licence as
            // missing and forces demo mode. Exceptions from QuitLicence are not caught here.
            if (null != m_LicFile)
            {
                m_LicFile.QuitLicence();
                m_LicFile = null;
            }
        }
    }
}
