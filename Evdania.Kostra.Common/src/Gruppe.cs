namespace Evdania.Kostra.Common
{
    /// <summary>
    /// Repräsentation für alle Kostra vertretenen Kostra Spalten (Uss1Bis1, Uss2Bis50, ...).
    /// </summary>
    public enum Gruppe : int
    {
        /// <summary>
        /// HoeheN
        /// </summary>
        Hoehe = 0,

        /// <summary>
        /// SpendeRM
        /// </summary>
        Spende = 1,

        /// <summary>
        /// BeschreibungN
        /// </summary>
        Beschreibung = 2,
    }
}
