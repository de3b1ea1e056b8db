/*
 * Wraps an EDauerstufen value for a combo list: Wert gets the enum name and Minuten its numeric
 * value, while Beschreibung and Zeit start unset.
 */
namespace KostraSOLNEREX.Data
{
  public class ComboItemDauer
  {
    public ComboItemDauer(Evdania.Kostra.Common.EDauerstufen stufe)
    {
      Dauerstufe = stufe;
      Wert = stufe.ToString();
      Minuten = (int)stufe;
    }
    public Evdania.Kostra.Common.EDauerstufen Dauerstufe { get; private set; }
    public string Beschreibung { get; set; }
    public int Minuten { get; set; }
    public string Wert { get; set; }
    public int Zeit { get; set; }
  }
}
