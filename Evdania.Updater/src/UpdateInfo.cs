using System.Collections.Generic;

namespace Evdania.Updater
{
    /// <summary>
    /// Ein Eintrag der Updateliste: Version, Download (Adresse und MD5-Hash), Info- bzw. Downloadseite und Hinweise.
    /// </summary>
    public class UpdateInfo
    {
        public string Version;
        public string DownloadURL;
        public string Hash;
        public string UpdateUrl = string.Empty;
        public bool Downloadabel;
        public List<string> Infos = new List<string>();
    }
}
