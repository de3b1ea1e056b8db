/*
 * Names use m for minutes up to m90 and h for hours from h2, while every value counts minutes,
 * e.g. h18 = 18 × 60 = 1080.
 */
namespace Evdania.Kostra.Common
{
    /// <summary>
    /// Repräsentation für alle Kostra vertretenen Dauerstufen. Der Enum value stellt dabei immer die Dauerstufe in Minuten dar. Z.B. 90 = 90min = 1h30min.
    /// </summary>
    public enum EDauerstufen
    {
        m5 = 5,
        m10 = 10,
        m15 = 15,
        m20 = 20,
        m30 = 30,
        m45 = 45,

        m60 = 60,
        m90 = 90,

        h2 = 120,
        h3 = 180,
        h4 = 240,
        h6 = 360,
        h9 = 540,

        h12 = 720,
        h18 = 1080,

        h24 = 1440,

        h48 = 2880,
        h72 = 4320
    }

}
