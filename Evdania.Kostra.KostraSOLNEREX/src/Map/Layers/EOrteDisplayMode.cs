namespace Evdania.Kostra.KostraSOLNEREX.Map.Layers
{
    /// <summary>
    /// Modus zur Berechnung und Darstellungsart von Orten in verschiedenen Einwohnerklassen von der Programmeinstellung aus
    /// </summary>
    public enum EOrteDisplayMode
    {
        /// <summary>
        /// Nur Orte mit über 500.000 Einwohnern
        /// </summary>
        Ueber500k,
        /// <summary>
        /// Orte mit über 200.000 Einwohnern
        /// </summary>
        Ueber200k,
        /// <summary>
        /// Alle Orten mit Stadtrecht
        /// </summary>
        Unter200kMitStadtrecht,
        /// <summary>
        /// Alle Orten ohne Stadtrecht
        /// </summary>
        Unter200kOhneStadtrecht,
        /// <summary>
        /// Nur Ortslagen (Zeichnungsschicht)
        /// </summary>
        Ortslagen
    }
}
