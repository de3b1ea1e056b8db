/*
 * Texts of the messages that LizenzManager shows about the licence status.
 */
namespace KostraSOLNEREX.Data.Properties
{
    /// <summary>
    /// Fixed German texts held in constants, so they do not follow the UI culture.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// The only text with a placeholder: {0} must be filled through string.Format, and the \n
        /// splits the message into two lines.
        /// </summary>
        internal const string NeuInstallationErforderlich = "Die Lizenz konnte nicht geladen werden: {0}" + "\n" + "Bitte installieren Sie das Programm neu. Das Programm läuft im Demo-Modus.";
        internal const string Lizenzstatus = "Lizenzstatus";
        /// <summary>
        /// Phrased as a question, unlike the other messages, which end by stating the demo mode.
        /// </summary>
        internal const string DemoFrageStartenLizenzassistent = "Das Programm läuft im Demo-Modus. Soll der Lizenzassistent gestartet werden?";
        internal const string KeinFreienLizenzen = "Es sind keine freien Lizenzen mehr vorhanden. Das Programm läuft im Demo-Modus.";
        internal const string LizenzManipuliert = "Die Lizenzdatei wurde verändert. Das Programm läuft im Demo-Modus.";
        internal const string LizenzUngueltig = "Die Lizenzdatei ist ungültig. Das Programm läuft im Demo-Modus.";
        internal const string LizenzAbgelaufen = "Die Lizenz ist abgelaufen. Das Programm läuft im Demo-Modus.";
    }
}
