/*
 * Wraps a LicProtector COM object to read a licence file's data, check its status, apply
 * activation keys and remove module users. Init must run before any other member, because it
 * creates the COM object that all of them use. SetKey stores the key in a static field shared by
 * every instance, and SimplePrepare turns it back into a string for Prepare or PrepareForce. Most
 * operations open the licence with Prepare, act on it, then call Quit. The licence file path comes
 * from Status, which must be assigned first; Prepare also writes a failure status back into it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security;
using LicProtector;
using FenbeFen.Properties;
using System.Windows.Forms;

namespace FenbeFen
{
    /// <summary>
    /// Holds one module read by the Module property; Benutzer holds that module's entries as
    /// returned by GetEntriesOfModule.
    /// </summary>
    public class ModulInfo
    {
        public string ID;
        public string Name;
        public bool Demo;
        public int Total;
        public string Typ;
        public int Remaining;
        public int Days;
        public List<string> Benutzer;
    }

    /// <summary>
    /// Result of CheckLizenzstatus; every flag stays false when the licence cannot be opened.
    /// </summary>
    public class LizenzStatus
    {
        public bool Ok;
        public bool Demo;
        public bool Netzwerk;
        public bool CodeOk;
    }

    public class Lizenz
    {
        private LicProtectorEXE500 licence;
        /// <summary>
        /// Static, so one key serves all Lizenz instances; it stays null until SetKey is called.
        /// </summary>
        private static SecureString secureKey = null;
        #region Member
        /// <summary>
        /// Konstruktor
        /// </summary>
        public Lizenz()
        {
            // A new instance made after SetKey initialises itself at once, but UICode is still
            // unset here, so Init falls to the default language code 20000.
            if (secureKey != null)
                Init(this.UICode);
        }

        /// <summary>
        /// Initialisierung
        /// </summary>
        /// <param name="uiCode"></param>
        public void Init(string uiCode)
        {
            this.UICode = uiCode;

            // Each Init creates a fresh COM object and replaces any earlier one held by this
            // instance.
            licence = new LicProtectorEXE500();
            licence.SecurityLevel = 1;

            // The default 20000 covers any code not listed, including null; for example, "fr"
            // gives 30000 and "pl-pl" gives 14.
            int LanguageCode = 20000;
            switch (this.UICode)
            {
                case "de": LanguageCode = 10000; break;
                case "en": LanguageCode = 20000; break;
                case "fr": LanguageCode = 30000; break;
                case "zh-CHS": LanguageCode = 16; break;
                case "pl":
                case "pl-pl": LanguageCode = 14; break;
            }
            licence.SetLanguage(LanguageCode.ToString());
        }

        public void SetKey(string strKey)
        {
            // Each call replaces the previous key; MakeReadOnly after copying stops further
            // characters being appended.
            secureKey = new SecureString();
            for (int i = 0; i < strKey.Length; i++)
            {
                char c = strKey[i];
                secureKey.AppendChar(c);
            }
            secureKey.MakeReadOnly();
        }

        #endregion

        #region Properties
        /// <summary>
        /// UI-Sprache (en;de;fr)
        /// </summary>
        public string UICode { get; set; }

        /// <summary>
        /// Kundenname
        /// </summary>
        public string Kunde
        {
            get { return licence.GetCustomer(); }
        }

        /// <summary>
        /// Hersteller
        /// </summary>
        public string Hersteller
        {
            get { return licence.GetManufacturer(); }
        }

        /// <summary>
        /// Empfehlung:
        ///         none...keine Vervielfältigungssperre
        ///         volume...Festplattenverschlüsselung; Code wird per Vergabeprogramm hinzugefügt
        ///         break...unveränderliche Windows-Eigenschaften (z. B.MAC-Adressen); MAC-Nummern auslesen per ipconfig /all
        /// </summary>
        public string CopyProtection
        {
            get
            {
                // Returns "None" for cpNone and otherwise the number with a "Code" prefix, so code
                // 3 gives "Code3".
                int iCode = licence.GetCopyProtection();
                if (iCode == (int)LPCopyProtectEXE500.cpNone)
                    return "None";
                else
                    return "Code" + iCode.ToString();
            }
        }

        public int CopyProtectionCode
        {
            get { return licence.GetCopyProtection(); }
        }

        /// <summary>
        /// Installationscode (nur zum Vergabeprogramm);
        /// Synonym u.a. KMID, ProtectionID
        /// </summary>
        /// <param name="copyProtection"></param>
        /// <returns></returns>
        public string GetInstallationCode(int copyProtection)
        {
            // The int is cast directly to the enum, so callers pass a value such as
            // CopyProtectionCode.
            return licence.GetInstCode((LPCopyProtectEXE500)copyProtection);
        }

        /// <summary>
        ///  Lizenzdatei-ID (für alle nicht komerziellen Softwareprodukte wird ein entsprechender Vermerk in der Lizenz erscheinen)
        /// </summary>
        public int LizenzdateiID
        {
            get { return licence.GetLicFileID(); }
        }

        /// <summary>
        /// Version der Lizenzdatei
        /// </summary>
        public int LizenzdateiVersion
        {
            get { return licence.GetLicFileVersion(); }
        }

        /// <summary>
        /// Datei
        /// </summary>
        public string Lizenzdatei
        {
            // Reads the path from Status, so it throws if Status has not been assigned.
            get { return m_Status.Lizenzdatei; }
        }


        /// <summary>
        /// Ausstellungsdatum
        /// </summary>
        public DateTime LizenzdateiDatum
        {
            get { return licence.GetLicFileDate(); }
        }

        public string Projekt
        {
            get { return licence.Projectname; }
        }

        /// <summary>
        /// Module aus der Lizenz
        /// </summary>
        public List<ModulInfo> Module
        {
            get
            {
                // All reads happen between BeginReadCache and EndCache. The module list is a
                // ';'-separated list of IDs, and each ID's values are read by the keys MON, DMO,
                // LTY and TLI.
                List<ModulInfo> tmp = new List<ModulInfo>();
                licence.BeginReadCache();
                string Module = licence.GetModuleList(false,false);
                if (Module != null)
                {
                    foreach (string item in Module.Split(new char[] { ';' }))
                    {
                        ModulInfo m = new ModulInfo();
                        m.ID = item;
                        m.Name = licence.GetVal(item, "MON");
                        // Only the exact string "true" marks a demo module.
                        m.Demo = (licence.GetVal(item, "DMO") == "true");
                        m.Typ = licence.GetVal(item, "LTY");
                        // int.Parse throws if TLI is not an integer, which leaves the getter
                        // before EndCache.
                        m.Total = int.Parse(licence.GetVal(item, "TLI"));
                        m.Remaining = licence.RemainingLicences(item);
                        m.Days = licence.RemainingDays(item);
                        // The module is added before Benutzer is filled; this works because the
                        // list holds a reference, which is filled in below.
                        tmp.Add(m);

                        m.Benutzer = new List<string>();
                        // Entries come back joined by ';'. A null result leaves Benutzer empty,
                        // while an empty string still adds one empty entry.
                        string Benutzer = licence.GetEntriesOfModule(item, true, ";");
                        if (Benutzer != null)
                        {
                            foreach (string nutzer in Benutzer.Split(new char[] { ';' }))
                            {
                                m.Benutzer.Add(nutzer);
                            }
                        }
                    }
                }
                licence.EndCache();
                return tmp;
            }
        }

		/// <summary>
		/// Holds the licence file path read by Prepare and Lizenzdatei; Prepare sets Status.Status
		/// when opening fails.
		/// </summary>
		public CheckStatus Status
		{
			get { return m_Status; }
			set { m_Status = value; }
		}
		CheckStatus m_Status;


		/// <summary>
		/// Prüft den Status der Lizenz und Erkennung der diversen 
		/// Fragen / Sonderfälle
		/// </summary>
		public LizenzStatus CheckLizenzstatus(string lizenzdatei)
		{
			// First tries a normal Prepare and, if that fails, PrepareForce. CodeOk is true only
			// when the normal Prepare passed. On success, Demo stays true unless module "D1000"
			// validates, Netzwerk is set for copy-protection codes 5 and 6, and the licence is
			// closed with Quit. On failure, Quit is not called.
			LizenzStatus retStatus = new LizenzStatus();

			LPStatusEXE500 stat = SimplePrepare(lizenzdatei, false);

            if (stat != LPStatusEXE500.lpLicencePassed)
            {
                stat = SimplePrepare(lizenzdatei, true);
            }
            else 
                retStatus.CodeOk = true;
            
            if (stat == LPStatusEXE500.lpLicencePassed)
            {
                retStatus.Ok = true;
                int iCode = licence.GetCopyProtection();
                LPStatusEXE500 demoCheck = licence.Validate("D1000", "", true);
                retStatus.Demo = true;
                if (demoCheck == LPStatusEXE500.lpLicencePassed)
                    retStatus.Demo = false;

                string instcode = licence.GetInstCode((LPCopyProtectEXE500)iCode);
                retStatus.Netzwerk = (iCode == 5 || iCode == 6);
                this.Quit();
            }
            return retStatus;
        }

        /// <summary>
        /// Rebuilds the plain key string on every call; SetKey must have run first, because
        /// secureKey is null until then.
        /// </summary>
        private LPStatusEXE500 SimplePrepare(string lizenzdatei, bool force)
        {
            var s1 = Marshal.PtrToStringUni(Marshal.SecureStringToBSTR(secureKey));

            if (force)
                return licence.PrepareForce(lizenzdatei, Marshal.PtrToStringUni(Marshal.SecureStringToBSTR(secureKey)));
            return licence.Prepare(lizenzdatei, Marshal.PtrToStringUni(Marshal.SecureStringToBSTR(secureKey)));
        }

        #endregion

        public string Prepare()
        {
            return Prepare(false);
        }

        public string Prepare(bool force)
        {
            licence.SetOpenShareMode(1);// immer gleichzeitige Nutzung der Lizenzdatei über mehrere Programme möglich (sonst = 0? falls COM-Programm = UserSpaceON);

            string retString = "";
            // An empty return string means success, and the licence then stays open until the
            // caller calls Quit.
            LPStatusEXE500 stat = SimplePrepare(m_Status.Lizenzdatei, force);
            if (stat == LPStatusEXE500.lpLicencePassed)
                return retString;

            // Set before the switch so that every failure marks the licence as faulty; only
            // lpSysdateChanged overrides it. Unlisted status codes return "ERROR".
            m_Status.Status = CheckStatus.EStatus.LizenzFehlerhaft;
            switch (stat)
            {
                case LPStatusEXE500.lpLicFileNotRegistered: return string.Format(Resources.LizenzdateiNichtGefunden, m_Status.Lizenzdatei);
                case LPStatusEXE500.lpInvalidLicFile: return string.Format(Resources.LizenzdateiUngueltig, m_Status.Lizenzdatei);
                case LPStatusEXE500.lpUnhandledError: return string.Format(Resources.LizenzdateiUngueltig, m_Status.Lizenzdatei);
                case LPStatusEXE500.lpSysdateChanged:
                    m_Status.Status = CheckStatus.EStatus.SystemdatumManipuliert;
                    return Resources.SystemdatumManipuliert;
                case LPStatusEXE500.lpInvalidVolumeId: return string.Format(Resources.CodeUngueltig, m_Status.Lizenzdatei);
                default: return "ERROR";
            }
        }

        /// <summary>
        /// Returns "" on success, otherwise the resource error text.
        /// </summary>
        public string Quit()
        {
            string retString = "";
            if (licence.Quit() != LPStatusEXE500.lpLicencePassed)
                return Resources.LizenzQuitFehler;
            return retString;
        }

        /// <summary>
        /// Freischalten eines Keys
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public string ApplyActivation(string key)
        {
            // Returns "" on success; every failure other than an already-used key gives the
            // KeyFalsch message.
            switch (licence.ApplyActivationKey(key))
            {
                case LPStatusEXE500.lpLicencePassed: return "";
                case LPStatusEXE500.lpKeyAlreadyUsed: return Resources.KeyBenutzt;
                case LPStatusEXE500.lpKeyNotReadable: return Resources.KeyFalsch;
                default: return Resources.KeyFalsch;
            }
        }

        /// <summary>
        /// 1) Nutzer in der Nebenbedingung sperren.
        /// 2) Remove durchführen, ergibt eine geändert Lizenzdatei, wieder zum Kunden schicken.
        /// </summary>
        /// <param name="modul">Modul</param>
        /// <param name="user">Nutzer, der sich nicht mehr anmelden darf</param>
        /// <returns></returns>
        public string Remove(string modul, string user)
        {
            // If Prepare fails, its message is returned at once and Quit is not called. Once the
            // licence is open, Quit runs on every path. The final return is Prepare's empty
            // string, which signals success.
            string pret = Prepare();
            if (pret.Length > 0)
                return pret;

            if (licence.DeactivateEntry(modul, user) != LPStatusEXE500.lpLicencePassed)
            {
                Quit();
                return string.Format(Resources.FehlerBenutzerDeaktivieren, user, modul);
            }

            LPStatusEXE500 ret = licence.RemoveDeactivated(modul);
            Quit();

            if (ret != LPStatusEXE500.lpLicencePassed)
                return string.Format(Resources.FehlerBenutzerDeaktivieren, user, modul);
            return pret;
        }


    }
}
