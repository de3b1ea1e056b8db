/*
 * The German federal states, as Bundeslaender maps them from names and to short codes.
 */
namespace KostraSOLNEREX.Data
{
    public enum Bundesland
    {
        NichtDefiniert,
        BadenWuerttemberg,
        Bayern,
        Berlin,
        Brandenburg,
        Bremen,
        Hamburg,
        Hessen,
        MecklenburgVorpommern,
        Niedersachsen,
        NordrheinWestfalen,
        RheinlandPfalz,
        Saarland,
        Sachsen,
        SachsenAnhalt,
        SchleswigHolstein,
        Thueringen
    }
}
