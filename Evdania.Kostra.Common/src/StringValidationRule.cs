/*
 * WPF validation rule that accepts a string only when it holds at least one non-whitespace
 * character. Empty input and null both produce a German message that names the described field.
 */
using System;
using System.Globalization;
using System.Windows.Controls;

namespace Evdania.Kostra.Common
{
    public class StringValidationRule : ValidationRule
    {
        #region Fields

        private string description;

        #endregion

        /// <summary>
        /// The description is inserted into every error message, so it should read as the field's
        /// name.
        /// </summary>
        public StringValidationRule(string description)
        {
            this.description = description;
        }

        /// <param name="value"> The value.</param>
        /// <param name="cultureInfo">The culture information.</param>
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            bool result = false;
            string message = null; // self defined error message

            if (value != null)
            {
                if (value is string)
                {
                    try
                    {
                        // Whitespace-only text such as "   " is rejected like an empty string.
                        if (string.IsNullOrWhiteSpace(Convert.ToString(value)))
                        {
                            message = "Für " + description + " wurde kein Wert eingegeben.";
                        }
                        else
                        {
                            result = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        message = "Fehlerhafte Eingabe " + ex.Message;
                    }
                }
            }
            else
            {
                message = "Für " + description + " wurde kein Wert eingegeben.";
            }
            return new ValidationResult(result, message);
        }
    }
}
