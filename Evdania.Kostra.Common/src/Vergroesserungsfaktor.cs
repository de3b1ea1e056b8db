/*
 * Offers four enlargement factors, holding the default values zero to three.
 */
namespace Evdania.Kostra.Common
{
    public enum Vergroesserungsfaktor
    {
        Faktor1,
        Faktor2,
        Faktor3,
        Faktor4
    }
}
