/*
 * The calculation a result belongs to; it decides which durations count as base values
 * (DauerstufenManager.IstGrundwert) and which base values a report lists.
 */
namespace KostraSOLNEREX.Data
{
    public enum Berechnung
    {
        Regenwerte,
        RegenwerteDIN1986,
        REGENSPENDEN,
        Din1986_35,
        Blockregen
    }
}
