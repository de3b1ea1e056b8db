/*
 * Holds the updater's settings in one shared object on ApplicationSettingsBase: user-scoped values
 * for the update search and the web proxy, and the application-scoped address of the update list.
 * On the first load of a user settings file, the SettingsLoaded handler may copy values from the
 * previous version and then marks the file as no longer new. CreateWebClient turns the proxy
 * values into a WebClient for fetching the update list and downloads. Callers reach everything
 * through Instance, which creates the object lazily.
 */
namespace Evdania.Updater
{
    public class Einstellungen:System.Configuration.ApplicationSettingsBase
    {
        private static Einstellungen instance = null;
        private static readonly object lockObject = new object();
         
        public static Einstellungen Instance
        {
            get
            {
                // The lock makes the null check and the creation one step, so threads asking at
                // the same time still get one object and the SettingsLoaded handler is attached
                // only once.
                lock (lockObject)
                {
                    if (instance == null)
                    {
                        instance = new Einstellungen();
                    }
                    return instance;
                }
            }
        }

        /// <summary>
        /// Protected, so code outside the class and subclasses gets the object only through
        /// Instance.
        /// </summary>
        protected Einstellungen()
        {
            // The handler is attached in the constructor, before any property is read, so it runs
            // when the values are first loaded.
            this.SettingsLoaded += new System.Configuration.SettingsLoadedEventHandler(SettingsLoadedEventHandler);
        }

        private void SettingsLoadedEventHandler(object sender, System.Configuration.SettingsLoadedEventArgs e)
        {
            // FirstTime defaults to True, so it is true whenever this user settings file has no
            // stored value yet; after the block it is false and saved, so the block runs once per
            // file.
            if (FirstTime)
            {
                // Starts as true, so a missing previous version leads to no Upgrade.
                bool bFirstTime = true;
                try
                {
                    // GetPreviousVersion gives null when there is no earlier version; casting null
                    // to bool throws, the empty catch swallows it, and bFirstTime stays true.
                    bFirstTime = (bool)this.GetPreviousVersion("FirstTime");
                }
                catch { }

                // Upgrade copies the earlier version's values only when that version had already
                // been run once, that is, when its FirstTime was false.
                if (!bFirstTime) this.Upgrade();

                FirstTime = false;
                // Saving here stores FirstTime = false, together with any values Upgrade brought
                // over.
                this.Save();
            }
        }

        [System.Configuration.UserScopedSettingAttribute()]
        [System.Configuration.DefaultSettingValueAttribute("True")]
        public bool FirstTime
        {
            get
            {
                return ((bool)(this["FirstTime"]));
            }
            set
            {
                this["FirstTime"] = value;
            }
        }

        [System.Configuration.UserScopedSettingAttribute()]
        [System.Configuration.DefaultSettingValueAttribute("1/1/1700 00:00")]
        public System.DateTime LastUpdateSearch
        {
            get
            {
                return ((System.DateTime)(this["LastUpdateSearch"]));
            }
            set
            {
                this["LastUpdateSearch"] = value;
            }
        }

        [System.Configuration.UserScopedSettingAttribute()]
        [System.Configuration.DefaultSettingValueAttribute("1")]
        public int UpdateSuchFrequenz
        {
            get
            {
                return ((int)(this["UpdateSuchFrequenz"]));
            }
            set
            {
                this["UpdateSuchFrequenz"] = value;
            }
        }

        [System.Configuration.UserScopedSettingAttribute()]
        [System.Configuration.DefaultSettingValueAttribute("true")]
        public bool UpdateSuche
        {
            get
            {
                return ((bool)(this["UpdateSuche"]));
            }
            set
            {
                this["UpdateSuche"] = value;
            }
        }

        [System.Configuration.UserScopedSettingAttribute()]
        [System.Configuration.DefaultSettingValueAttribute("true")]
        public bool UpgradeSuche
        {
            get
            {
                return ((bool)(this["UpgradeSuche"]));
            }
            set
            {
                this["UpgradeSuche"] = value;
            }
        }

        /// <summary>
        /// WebClient für Updateliste und Download, über den eingestellten Proxy.
        /// </summary>
        public System.Net.WebClient CreateWebClient()
        {
            System.Net.WebClient wc = new System.Net.WebClient();
            // With UseWebProxy false, the default, no proxy is set and the WebClient keeps its own
            // default.
            if (UseWebProxy)
            {
                // WebProxy and WebProxyPort are joined with a colon, e.g. WebProxy "proxyhost" and
                // WebProxyPort "8080" give "proxyhost:8080".
                System.Net.WebProxy wproxy = new System.Net.WebProxy(WebProxy + ":" + WebProxyPort);
                // Requests to local addresses go around the proxy.
                wproxy.BypassProxyOnLocal = true;

                // Credentials are set only when WebProxyAuthent is on; the domain is always empty.
                if (WebProxyAuthent) wproxy.Credentials = new System.Net.NetworkCredential(WebProxyUser, WebProxyPwd, string.Empty);

                wc.Proxy = wproxy;
            }
            return wc;
        }

        // Adresse der Updateliste (http:// oder Dateipfad, relativ zum Programmordner): die lokale Liste aus stubs/UpdateServer
        [System.Configuration.ApplicationScopedSettingAttribute()]
        [System.Configuration.DefaultSettingValueAttribute("UpdateServer/UpdateListe.xml")]
        public string UpdateListeURL
        {
            // Application scope makes this value read-only at run time, so there is no setter.
            get
            {
                return ((string)(this["UpdateListeURL"]));
            }
        }

        [System.Configuration.UserScopedSettingAttribute()]
        [System.Configuration.DefaultSettingValueAttribute("false")]
        public bool UseWebProxy
        {
            get
            {
                return ((bool)(this["UseWebProxy"]));
            }
            set
            {
                this["UseWebProxy"] = value;
            }
        }

        [System.Configuration.UserScopedSettingAttribute()]
        [System.Configuration.DefaultSettingValueAttribute("false")]
        public bool WebProxyAuthent
        {
            get
            {
                return ((bool)(this["WebProxyAuthent"]));
            }
            set
            {
                this["WebProxyAuthent"] = value;
            }
        }

        [System.Configuration.UserScopedSettingAttribute()]
        [System.Configuration.DefaultSettingValueAttribute("")]
        public string WebProxy
        {
            get
            {
                return ((string)(this["WebProxy"]));
            }
            set
            {
                this["WebProxy"] = value;
            }
        }

        [System.Configuration.UserScopedSettingAttribute()]
        [System.Configuration.DefaultSettingValueAttribute("")]
        public string WebProxyUser
        {
            get
            {
                return ((string)(this["WebProxyUser"]));
            }
            set
            {
                this["WebProxyUser"] = value;
            }
        }

        /// <summary>
        /// The port is kept as text and goes into the proxy address unchanged.
        /// </summary>
        [System.Configuration.UserScopedSettingAttribute()]
        [System.Configuration.DefaultSettingValueAttribute("")]
        public string WebProxyPort
        {
            get
            {
                return ((string)(this["WebProxyPort"]));
            }
            set
            {
                this["WebProxyPort"] = value;
            }
        }

        [System.Configuration.UserScopedSettingAttribute()]
        [System.Configuration.DefaultSettingValueAttribute("")]
        public string WebProxyPwd
        {
            get
            {
                return ((string)(this["WebProxyPwd"]));
            }
            set
            {
                this["WebProxyPwd"] = value;
            }
        }
    }
}
