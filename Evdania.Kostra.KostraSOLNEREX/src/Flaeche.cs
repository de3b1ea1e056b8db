namespace Evdania.Kostra.KostraSOLNEREX
{
    /// <summary>
    /// Enumeration einer Fläche
    /// </summary>
    public enum Flaeche
    {
        /// <summary>
        /// Dachfläche
        /// </summary>
        Dach,
        /// <summary>
        /// Grundstücksfläche
        /// </summary>
        Grundstueck,
        /// <summary>
        /// Untersuchungsraum (obere Zeile als Jahrhundertregen)
        /// </summary>
        Untersuchungsraum
    }
}
