/*
 * Accepts a row or column count only as a whole number within the Min and Max set on the rule.
 */
using System;
using System.Windows.Controls;

namespace Evdania.Kostra.KostraSOLNEREX.ValidationRules
{
    /// <summary>
    /// Zeilen Spalten Validierung
    /// </summary>
    public class ZeileSpalteRangeRule : ValidationRule
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        public ZeileSpalteRangeRule()
        { 
        }


        /// <summary>
        /// Both bounds default to 0, so a rule whose Min and Max are never set accepts only "0".
        /// </summary>
        int _min;

        /// <summary>
        /// minimale Spalten Zeilen
        /// </summary>
        public int Min
        {
            get { return _min; }
            set { _min = value; }
        }

        int _max;

        /// <summary>
        /// maximale Zeilen Spalten
        /// </summary>
        public int Max
        {
            get { return _max; }
            set { _max = value; }
        }

        /// <summary>
        /// Validierung
        /// </summary>
        /// <param name="value"></param>
        /// <param name="cultureInfo"></param>
        /// <returns></returns>
        public override ValidationResult Validate(object value,
            System.Globalization.CultureInfo cultureInfo)
        {
            int wert = 0;
            try
            {
                // Parsing uses the current culture, not cultureInfo; non-string values, null and
                // non-integer text throw and are reported with the exception's message.
                wert = int.Parse((string)value);
            }
            catch (Exception ex)
            {
                return new ValidationResult(false,
                    ex.Message);
            }
            // Both bounds are inclusive: with Min 1 and Max 10, "10" passes and "11" fails with
            // the message ending in "1 - 10.".
            if ((wert < Min) || (wert > Max))
            {
                return new ValidationResult(false,
                "Bitte geben Sie einen Wert innerhalb des Bereichs ein: " + Min + " - " + Max + ".");
            }
            return new ValidationResult(true, null);
        }
    }
}
