using Evdania.Kostra.Common;

namespace KostraSOLNEREX.Data
{
    /// <summary>
    /// DauerstufenComboboxItem.
    /// </summary>
    public class DauerstufenComboboxItem
    {
        public DauerstufenComboboxItem(EDauerstufen stufe)
        {
            Dauerstufe = stufe;
            Wert = stufe.ToString();
            Minuten = (int)stufe;
        }

        /// <summary>
        /// Dauerstufe.
        /// </summary>
        public EDauerstufen Dauerstufe
        { get; private set; }

        /// <summary>
        /// Beschreibung für Combobox.
        /// </summary>
        public string Beschreibung
        { get; set; }

        /// <summary>
        /// Minuten.
        /// </summary>
        public int Minuten
        { get; set; }

        /// <summary>
        /// Wert als String.
        /// </summary>
        public string Wert
        { get; set; }

        /// <summary>
        /// Zeitwert, Ganzzahl, wird zum Rechnen verwendet.
        /// </summary>
        public int Zeit
        { get; set; }
    }
}
