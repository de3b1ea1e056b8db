namespace Evdania.Updater.Properties
{
    /// <summary>
    /// Stark typisierte Zeichenfolgen aus Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new global::System.Resources.ResourceManager("Evdania.Updater.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static string DateiExistiertSchon { get { return ResourceManager.GetString("DateiExistiertSchon", Culture); } }
        internal static string DownloadAbbrechen { get { return ResourceManager.GetString("DownloadAbbrechen", Culture); } }
        internal static string DownloadDefekt { get { return ResourceManager.GetString("DownloadDefekt", Culture); } }
        internal static string DownloadFertig { get { return ResourceManager.GetString("DownloadFertig", Culture); } }
        internal static string DownloadNichtMoeglich { get { return ResourceManager.GetString("DownloadNichtMoeglich", Culture); } }
        internal static string GeheZuDownloadseite { get { return ResourceManager.GetString("GeheZuDownloadseite", Culture); } }
        internal static string GeheZuInfoSeite { get { return ResourceManager.GetString("GeheZuInfoSeite", Culture); } }
        internal static string KostenlosesUpgrade { get { return ResourceManager.GetString("KostenlosesUpgrade", Culture); } }
        internal static string KostenpflichtigesUpgrade { get { return ResourceManager.GetString("KostenpflichtigesUpgrade", Culture); } }
    }
}
