/*
 * Wraps a LicProtector object for the main program, as FenbeFen's Lizenz class does for the
 * licence assistant: Init creates the object, PrepareLicence opens the licence file with the
 * product key, Validate checks one module, QuitLicence releases the licence. The library's status
 * codes are handed on as ELicProtRetVals, matched by name; a code without such a name counts as
 * lpUnhandledError. LizenzDateiKd holds the names that belong to this product.
 */
using System;
using System.IO;
using LicProtector;
using Evdania.Kostra.Common;

namespace KostraSOLNEREX.Data
{
    /// <summary>
    /// Ergebnisse der Lizenzprüfung.
    /// </summary>
    public enum ELicProtRetVals
    {
        lpLicencePassed,
        lpLicenceDemoMode,
        lpLicenceExpired,
        lpTooManyModuleUser,
        lpLicTampered,
        lpInvalidLicFile,
        lpUnhandledError
    }

    /// <summary>
    /// Zugriff auf eine Lizenzdatei über die Lizenzbibliothek.
    /// </summary>
    public abstract class LizenzDatei
    {
        private LicProtectorEXE500 licence;
        private readonly string m_strLicFile;

        protected LizenzDatei(string strLicFile)
        {
            m_strLicFile = strLicFile;
        }

        /// <summary>
        /// Produktschlüssel, mit dem die Lizenzdatei geöffnet wird; geht auch an den Lizenzassistenten.
        /// </summary>
        public abstract string PKey { get; }

        /// <summary>
        /// Konfigurationsdatei des Lizenzassistenten.
        /// </summary>
        public abstract string LizenzAssiConfigFile { get; }

        /// <summary>
        /// Initialisierung; erzeugt das Objekt der Lizenzbibliothek neu.
        /// </summary>
        public void Init()
        {
            licence = new LicProtectorEXE500();
            licence.SecurityLevel = 1;
        }

        public void SetLanguage(string languageCode)
        {
            licence.SetLanguage(languageCode);
        }

        public void SetCheckSysdateChanged(bool check)
        {
            licence.SetCheckSysdateChanged(check);
        }

        public void SetOpenShareMode(int mode)
        {
            licence.SetOpenShareMode(mode);
        }

        public ELicProtRetVals PrepareLicence()
        {
            return Convert(licence.Prepare(m_strLicFile, PKey));
        }

        public ELicProtRetVals Validate(string modul)
        {
            return Convert(licence.Validate(modul, "", true));
        }

        public string GetTagValue(string modul)
        {
            return licence.GetTagValue(modul);
        }

        public string GetVal(string modul, string key)
        {
            return licence.GetVal(modul, key);
        }

        public string GetCustomer()
        {
            return licence.GetCustomer();
        }

        public void ShowLicViewer()
        {
            licence.ShowLicViewer();
        }

        public void QuitLicence()
        {
            licence.Quit();
        }

        /// <summary>
        /// Vollständiger Pfad des Lizenzassistenten im Programmverzeichnis.
        /// </summary>
        public string GetLizenzAssiPath(string startupPath, string lizenzAssiName)
        {
            string path = Path.Combine(startupPath, lizenzAssiName);
            if (!File.Exists(path))
                throw new FileNotFoundException(string.Format("File {0} doesn't exist.", path));
            return path;
        }

        private static ELicProtRetVals Convert(LPStatusEXE500 status)
        {
            ELicProtRetVals ret;
            if (Enum.TryParse(status.ToString(), out ret))
                return ret;
            return ELicProtRetVals.lpUnhandledError;
        }
    }

    /// <summary>
    /// Lizenzdatei von KOSTRA-DWD.
    /// </summary>
    public class LizenzDateiKd : LizenzDatei
    {
        public const string ProgramName = "KOSTRA-DWD";

        public const string LicFile = ProgramName + ".lic";

        public LizenzDateiKd(string strLicFile) : base(strLicFile) { }

        public override string PKey
        {
            get { return ProgramName; }
        }

        public override string LizenzAssiConfigFile
        {
            get { return Path.Combine(HelperClassGeneral.StartupPath, "FenbeFen.KOSTRA-DWD.xml"); }
        }
    }
}
