using System.ComponentModel;
using System.Data.SqlClient;

namespace Evdania.Kostra.Common
{
    /// <summary>
    /// Repräsentation für die Hilfe.
    /// </summary>
    public enum EHelptype
    {
        /// <summary>
        /// Gibt an das lokale Hilfe (CHM-Datei) benutzt werden soll.
        /// </summary>
        [Description("Lokale Hilfe")]
        CHM,

        /// <summary>
        /// Gibt an, dass Online Hilfe (HTML-Datei) benutzt werden soll.
        /// </summary>
        [Description("Online Hilfe")]
        HTML5Online,

        /// <summary>
        /// Gibt an, dass Online Hilfe (HTML-Datei) im Browser benutzt werden soll.
        /// </summary>
        [Description("Online Hilfe (Browser)")]
        HTML5OnlineBrowser,
    }
}
