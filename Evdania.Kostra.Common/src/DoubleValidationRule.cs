/*
 * Validates decimal input against an inclusive range. Conversion errors and range violations are
 * both reported with a German message.
 */
using System;
using System.Globalization;
using System.Windows.Controls;

namespace Evdania.Kostra.Common
{
    public class DoubleValidationRule : ValidationRule
    {
        #region Fields
        private string description;

        private double minimum;

        private double maximum;

        #endregion

        /// <summary>
        /// Both bounds are 0.0, so only the value zero passes; for example, 0.5 is rejected as
        /// greater than 0.
        /// </summary>
        public DoubleValidationRule(string description) : this(description, 0.0d, 0.0d)
        {
        }

        public DoubleValidationRule(string description, double minimum, double maximum)
        {
            this.description = description;
            this.minimum = minimum;
            this.maximum = maximum;
        }

        /// <param name="value"> The value.</param>
        /// <param name="cultureInfo">The culture information.</param>
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            bool result = false;
            string message = null; // self defined error message

            try
            {
                // Numbers of any type (such as an int Dauer) convert directly and null gives 0. Text is
                // parsed with the thread's current culture.
                double doubleValue = value is string ? Convert.ToDouble(value as string) : Convert.ToDouble(value);
                result = CheckRange(doubleValue, ref message);
            }
            catch (Exception ex)
            {
                result = false;
                message = "Fehlerhafte Eingabe " + ex.Message;
            }
            return new ValidationResult(result, message);
        }

        /// <summary>
        /// Both bounds are inclusive, and the maximum is tested first; with minimum 1 and maximum
        /// 5, the value 5 passes and 6 gets the maximum message.
        /// </summary>
        private bool CheckRange(double value, ref string message)
        {
            bool result = true;
            if (value > this.maximum)
            {
                message = string.Format("{0} darf nicht größer als {1} sein.", this.description, this.maximum);
                result = false;
            }
            else if (value < this.minimum)
            {
                message = string.Format("{0} darf nicht kleiner als {1} sein.", this.description, this.minimum);
                result = false;
            }
            return result;
        }
    }
}
