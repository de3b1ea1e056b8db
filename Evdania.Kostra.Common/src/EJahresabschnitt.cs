/*
 * Selects the part of the year a duration covers: the whole year, May to September, or October to
 * April, each with a display text.
 */
using System.ComponentModel;

namespace Evdania.Kostra.Common
{
    /// <summary>
    /// Bestimmt den Jahresabschnitt einer Dauerstufe.
    /// </summary>
    public enum EJahresabschnitt : int
    {
        [Description("Januar bis Dezember")]
        JanuarBisDezember = 0,

        [Description("Mai bis September")]
        MaiBisSeptember = 1,

        [Description("Oktober bis April")]
        OktoberBisApril = 2
    }
}
