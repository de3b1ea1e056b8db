/*
 * Picks between two report layouts: Einseitig (0) or Zweiseitig (1).
 */
namespace Evdania.Kostra.Common
{
    /// <summary>
    /// Bestimmt den Tye des Kostra Berichts.
    /// </summary>
    public enum EKOSTRABerichtTyp : int    
    {
        Einseitig = 0,
        Zweiseitig = 1
    }
}
