/*
 * Checks that the input is a number from 0 to 1 inclusive, parsed in the binding's culture.
 */
using System.Globalization;
using System.Windows.Controls;

namespace Evdania.Kostra.KostraSOLNEREX.ValidationRules
{
    /// <summary>
    /// Prüft ob der übergenen Wert ein gültiger Klassenfaktor ist
    /// </summary>
    internal class KlassenfaktorValidationRule : ValidationRule
    {
        /// <summary>
        /// Validiert den Wert
        /// </summary>
        /// <param name="value">der zu prüfende wert</param>
        /// <param name="cultureInfo">CultureInfo</param>
        /// <returns>Ergebnis</returns>
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            double klassenfaktor;
            // NumberStyles.Any also allows signs, thousands separators and currency symbols, and
            // cultureInfo decides the decimal mark: under German culture "0,5" parses to 0.5 and
            // "1.000" to 1000.
            if (!double.TryParse((string)value, NumberStyles.Any, cultureInfo, out klassenfaktor))
            {
                return new ValidationResult(false, "Der eingegebene Wert ist kein zulässiger Klassenfaktor.");
            }
            
            // Both bounds are allowed: 0 and 1 pass, while "1.000" in German culture, read as
            // 1000, fails here.
            if (klassenfaktor < 0 || klassenfaktor > 1)
            {
                return new ValidationResult(false, "Der eingegebene Wert muss größer gleich 0 und kleiner gleich 1 sein.");
            }
            
            return new ValidationResult(true, null);
        }
    }
}
