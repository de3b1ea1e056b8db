/*
 * Where a cell's base values come from: the stored defaults, class factors (individual or one
 * global factor), the KOSTRA atlas, or the defaults for the whole country.
 */
namespace KostraSOLNEREX.Data
{
    public enum EKOSTRAGrundwertSource
    {
        SOLNEREXVorgaben,
        IndividuelleKlassenfaktoren,
        GlobalerKlassenfaktor,
        KOSTRAATLAS,
        GW_SOLNEREX_GANZES_DLAND
    }
}
