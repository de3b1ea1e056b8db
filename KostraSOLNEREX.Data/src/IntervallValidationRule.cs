/*
 * Configures the integer rule with "Anzahl", 1 and DauerstufenManager.MaximaleRegendauer / 5.
 */
using Evdania.Kostra.Common;

namespace KostraSOLNEREX.Data
{
  public class IntervallValidationRule : IntegerValidationRule
  {
    public IntervallValidationRule()
      : base( "Anzahl", 1, true, (int)DauerstufenManager.MaximaleRegendauer / 5, true )
    {
    }
  }
}
