/*
 * Picks a colour (Farbe, 0) or black (Schwarz, 1) report logo.
 */
namespace Evdania.Kostra.Common
{
    /// <summary>
    /// Bestimmt die Farbe des Kostra Berichts.
    /// </summary>
    public enum LogoColor : int
    {
        Farbe = 0,
        Schwarz = 1
    }
}
