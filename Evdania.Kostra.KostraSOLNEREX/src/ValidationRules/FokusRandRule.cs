/*
 * Accepts the focus-margin input only as a whole number of zero or more.
 */
using System;
using System.Windows.Controls;

namespace Evdania.Kostra.KostraSOLNEREX.ValidationRules
{
    /// <summary>
    /// Validierung des Fokusrands
    /// </summary>
    public class FokusRandRule : ValidationRule
    {
        /// <summary>
        /// Validierung
        /// </summary>
        /// <param name="value"></param>
        /// <param name="cultureInfo"></param>
        /// <returns></returns>
        public override ValidationResult Validate(object value,
            System.Globalization.CultureInfo cultureInfo)
        {
            int iFokRand = 0;
            try
            {
                // Parses with the current culture, not cultureInfo; null, empty, non-numeric or
                // out-of-range text, or a value that is not a string, throws here and is reported
                // with the exception's message.
                iFokRand = int.Parse((string)value);
            }
            catch (Exception ex)
            {
                return new ValidationResult(false,
                    ex.Message);
            }
            // Zero is accepted; "-1" is rejected with the hint.
            if (iFokRand < 0)
            {
                return new ValidationResult(false, "Bitte geben Sie einen Wert >= 0 ein.");
            }
            return new ValidationResult(true, null);
        }
    }
}
