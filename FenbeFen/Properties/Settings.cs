/*
 * FenbeFen.Properties.Settings: the wizard's application settings (what the designer file of
 * Settings.settings holds). They are used when no config file is passed; LizenzURL points at the
 * local licence server (stubs/LizenzServer).
 */
using System.Configuration;

namespace FenbeFen.Properties
{
    /// <summary>
    /// Each property is application-scoped and read-only: its value comes from the
    /// applicationSettings section of the executable's config file, or from its DefaultSettingValue
    /// when the entry is absent.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the single instance so the shared Default can be read from several
        /// threads.
        /// </summary>
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default { get { return defaultInstance; } }

        /// <summary>
        /// Program sets Help.HelpFile to this name, or to its localized form when a language is
        /// passed as the third argument.
        /// </summary>
        [ApplicationScopedSetting, DefaultSettingValue("KOSTRA-DWD.chm")]
        public string HelpFile { get { return (string)this["HelpFile"]; } }

        [ApplicationScopedSetting, DefaultSettingValue("KOSTRA-DWD.lic")]
        public string NameLizenzdatei { get { return (string)this["NameLizenzdatei"]; } }

        [ApplicationScopedSetting, DefaultSettingValue("KOSTRA-DWD")]
        public string Programmbezeichnung { get { return (string)this["Programmbezeichnung"]; } }

        [ApplicationScopedSetting, DefaultSettingValue("1.0")]
        public string ProgrammVersion { get { return (string)this["ProgrammVersion"]; } }

        /// <summary>
        /// Copied into ConfigReader.LizenzURL only when the wizard gets no config file argument;
        /// the default points at port 18456 on the local machine.
        /// </summary>
        [ApplicationScopedSetting, DefaultSettingValue("http://127.0.0.1:18456/lizenzanforderung")]
        public string LizenzURL { get { return (string)this["LizenzURL"]; } }

        [ApplicationScopedSetting, DefaultSettingValue("+49 (0)000 000000-0")]
        public string EvdaniaTelefon { get { return (string)this["EvdaniaTelefon"]; } }

        [ApplicationScopedSetting, DefaultSettingValue("+49 (0)000 000000-9")]
        public string EvdaniaFax { get { return (string)this["EvdaniaFax"]; } }

        /// <summary>
        /// The settings provider converts the default texts "False" and "True" to bool before the
        /// cast.
        /// </summary>
        [ApplicationScopedSetting, DefaultSettingValue("False")]
        public bool NurEinzelplatz { get { return (bool)this["NurEinzelplatz"]; } }

        [ApplicationScopedSetting, DefaultSettingValue("False")]
        public bool ResetImmerZulassen { get { return (bool)this["ResetImmerZulassen"]; } }

        /// <summary>
        /// The only flag here that defaults to true.
        /// </summary>
        [ApplicationScopedSetting, DefaultSettingValue("True")]
        public bool AktivierungZulassen { get { return (bool)this["AktivierungZulassen"]; } }

        [ApplicationScopedSetting, DefaultSettingValue("False")]
        public bool Debugmeldungen { get { return (bool)this["Debugmeldungen"]; } }
    }
}
