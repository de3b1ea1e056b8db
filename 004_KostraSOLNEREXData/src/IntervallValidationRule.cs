using Evdania.Kostra.Common;

namespace KostraSOLNEREX.Data
{
  public class IntervallValidationRule : IntegerValidationRule
  {
    public IntervallValidationRule()
      : base( "Anzahl", 1, true, Dauerstufen.MaximaleRegendauer / 5, true )
    {
    }
  }
}
