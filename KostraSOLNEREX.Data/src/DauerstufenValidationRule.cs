/*
 * Validates a Dauerstufe input as a double, bounded by the DauerstufenManager values of 5 and 720
 * minutes.
 */
using System.Windows.Controls;
using Evdania.Kostra.Common;

namespace KostraSOLNEREX.Data
{
	/// <summary>
	/// Validierungsregel für die Dauerstufe.
	/// </summary>
	public class DauerstufenValidationRule : DoubleValidationRule
	{
		#region Constructors
		public DauerstufenValidationRule()
            : base("Dauerstufe", DauerstufenManager.MinimaleRegendauer, DauerstufenManager.MaximaleRegendauer)
		{
		}
		#endregion
	}
}
