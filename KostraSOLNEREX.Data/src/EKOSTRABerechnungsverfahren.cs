/*
 * The procedure by which rain values are derived from a cell's base data (setting
 * KOSTRABerechnungsverfahren).
 */
namespace KostraSOLNEREX.Data
{
    public enum EKOSTRABerechnungsverfahren
    {
        AusgleichNachDWAA531,
        SOLNEREXKlassenwerte,
        KOSTRAAtlas,
        REGLWKNW2005_A3,
        Ueberschreitungshaeufigkeit
    }
}
