/*
 * Evdania.Kostra.KostraSOLNEREX.Properties.Resources: typed access to Resources.resx (what its
 * designer file holds): the window titles, the number format of the result panel, messages, and the
 * place symbols of the map (blank placeholders).
 */
using System.Drawing;
using System.Resources;

namespace Evdania.Kostra.KostraSOLNEREX.Properties
{
    /// <summary>
    /// Each property looks its entry up by key at call time through ResourceManager, so the current
    /// UI culture decides which localized entry is returned when one exists.
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            // Created on first use and then kept in resourceMan; the base name must match the
            // embedded resource's full name, or lookups throw MissingManifestResourceException.
            get { return resourceMan ?? (resourceMan = new ResourceManager("Evdania.Kostra.KostraSOLNEREX.Properties.Resources", typeof(Resources).Assembly)); }
        }

        /// <summary>
        /// GetString returns null when the key is missing in every culture tried.
        /// </summary>
        internal static string Titel { get { return ResourceManager.GetString("Titel"); } }

        internal static string TitelDemo { get { return ResourceManager.GetString("TitelDemo"); } }

        internal static string ErgebnisFormatEineDezimalstelle { get { return ResourceManager.GetString("ErgebnisFormatEineDezimalstelle"); } }

        internal static string FehlerEinseitigerBerichtZuvieleWKZ { get { return ResourceManager.GetString("FehlerEinseitigerBerichtZuvieleWKZ"); } }

        internal static string DateiGeschrieben { get { return ResourceManager.GetString("DateiGeschrieben"); } }

        /// <summary>
        /// GetObject returns null for an absent key, which the cast passes through; an entry of
        /// another type throws InvalidCastException.
        /// </summary>
        internal static Bitmap MarkerOrtslagen { get { return (Bitmap)ResourceManager.GetObject("MarkerOrtslagen"); } }

        internal static Bitmap OrteAb500k { get { return (Bitmap)ResourceManager.GetObject("OrteAb500k"); } }

        internal static Bitmap OrteAb100k { get { return (Bitmap)ResourceManager.GetObject("OrteAb100k"); } }

        internal static Bitmap Orte { get { return (Bitmap)ResourceManager.GetObject("Orte"); } }
    }
}
