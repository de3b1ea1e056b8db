using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;

namespace Evdania.Updater
{
    /// <summary>
    /// Liest die Updateliste von der Adresse in den Einstellungen (UpdateListeURL, über deren Proxy)
    /// und behält die Einträge, die neuer als die laufende Version sind.
    /// </summary>
    public class UpdateChecker
    {
        public UpdateChecker(Version aktuelleVersion)
        {
            Einstellungen einstellungen = Einstellungen.Instance;
            // Eine relative Adresse gilt ab dem Programmordner
            Uri listeUri;
            if (!Uri.TryCreate(einstellungen.UpdateListeURL, UriKind.Absolute, out listeUri))
                listeUri = new Uri(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, einstellungen.UpdateListeURL));

            XDocument liste;
            using (Stream s = einstellungen.CreateWebClient().OpenRead(listeUri))
            {
                liste = XDocument.Load(s);
            }

            foreach (XElement update in liste.Root.Elements("Update"))
            {
                UpdateInfo ui = new UpdateInfo();
                ui.Version = (string)update.Attribute("Version");
                if (new Version(ui.Version) <= aktuelleVersion) continue;

                string download = (string)update.Attribute("DownloadURL");
                // Eine relative Downloadadresse gilt ab der Updateliste
                ui.DownloadURL = string.IsNullOrEmpty(download) ? download : new Uri(listeUri, download).AbsoluteUri;
                ui.Hash = (string)update.Attribute("Hash") ?? string.Empty;
                ui.UpdateUrl = (string)update.Attribute("UpdateUrl") ?? string.Empty;
                ui.Downloadabel = (bool?)update.Attribute("Downloadabel") ?? false;
                foreach (XElement info in update.Elements("Info")) ui.Infos.Add(info.Value);

                ListUpdateInfos.Add(ui);
            }
        }

        public List<UpdateInfo> ListUpdateInfos { get; } = new List<UpdateInfo>();

        public bool UpdateVerfuegbar
        {
            get { return ListUpdateInfos.Count > 0; }
        }
    }
}
