namespace Evdania.Kostra.KostraSOLNEREX.Common
{
    /// <summary>
    /// Share HelpProvider HelpIds in der KOSTRADWD Anwendung
    /// </summary>
    public class HelpIds
    {
        /// <summary>
        /// Hauptdialog
        /// </summary>
        public const int Hauptdialog = 200;
        /// <summary>
        /// Einstellungen
        /// </summary>
        public const int EinstellungenDialog = 500;
        /// <summary>
        /// Problembericht
        /// </summary>
        public const int ProblemberichtDialog = 560;
        /// <summary>
        /// Orientierungswerte
        /// </summary>
        public const int ModellregenDialog = 700;
        /// <summary>
        /// Regenstatsitk
        /// </summary>
        public const int RegenstatistikDialog = 600;
        /// <summary>
        /// Regendau reihe
        /// </summary>
        public const int RegenDIN1986Dialog = 650;
        /// <summary>
        /// Grundwerte
        /// </summary>
        public const int GrundwerteDialog = 610;
        /// <summary>
        /// The berichts dialog
        /// </summary>
        public const int BerichtsDialog = 1000;
    }
}
