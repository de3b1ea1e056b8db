/*
 * Validates whole-number input against an optional lower bound and an optional upper bound, each
 * either inclusive or exclusive. The public constructors choose which bounds apply and all pass
 * through to the private full constructor. Validation converts the value to an int and checks the
 * minimum first, then the maximum only if the minimum passed. It returns the first failure's
 * German message.
 */
using System;
using System.Globalization;
using System.Windows.Controls;

namespace Evdania.Kostra.Common
{
    public class IntegerValidationRule : ValidationRule
    {
        #region Fields
        private string description;

        private bool checkMinimum;

        private int minimum;

        private bool includeMinimum;

        private bool checkMaximum;

        private int maximum;

        private bool includeMaximum;
        #endregion

        /// <summary>
        /// No bounds are checked, so any convertible value passes.
        /// </summary>
        public IntegerValidationRule(string description) : this(description, false, 0, false, false, 0, false)
        {
        }

        /// <summary>
        /// Both bounds are checked; for example, (1, true, 10, false) accepts 1 through 9.
        /// </summary>
        public IntegerValidationRule(string description, int minimum, bool includeMinimum, int maximum, bool includeMaximum)
            : this(description, true, minimum, includeMinimum, true, maximum, includeMaximum)
        {
        }

        /// <summary>
        /// Sets a single bound. With checkMinimum true, the value is a minimum; otherwise the same
        /// value is used as a maximum. In both cases includeValue decides whether the bound is
        /// inclusive.
        /// </summary>
        public IntegerValidationRule(string description, bool checkMinimum, int value, bool includeValue)
            : this(description, checkMinimum, value, includeValue, !checkMinimum, value, includeValue)
        {
        }

        private IntegerValidationRule(
            string description,
            bool checkMinimum,
            int minimum,
            bool includeMinimum,
            bool checkMaximum,
            int maximum,
            bool includeMaximum)
        {
            this.description = description;
            this.checkMinimum = checkMinimum;
            this.minimum = minimum;
            this.includeMinimum = includeMinimum;

            this.checkMaximum = checkMaximum;
            this.maximum = maximum;
            this.includeMaximum = includeMaximum;
        }

        /// <param name="value"> The value.</param>
        /// <param name="cultureInfo">The culture information.</param>
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            bool result = false;
            string message = null; // self defined error message

            try
            {
                // Non-int values are converted as strings, so null or a non-string becomes a null
                // string, which Convert turns into 0. Text that is not a whole number, or that
                // exceeds the int range, throws and is reported through the catch below.
                int intValue = value is int ? Convert.ToInt32(value) : Convert.ToInt32(value as string);
                result = CheckRange(intValue, ref message);
            }
            catch (Exception ex)
            {
                result = false;
                message = "Fehlerhafte Eingabe " + ex.Message;
            }

            return new ValidationResult(result, message);
        }

        private bool CheckRange(int input, ref string message)
        {
            // The check short-circuits: when the minimum fails, the maximum is not checked, and
            // the message names the minimum.
            return CheckMinimum(input, ref message) && CheckMaximum(input, ref message);
        }

        private bool CheckMinimum(int value, ref string message)
        {
            bool result = true;
            if (this.checkMinimum)
            {
                if (this.includeMinimum)
                {
                    if (value < this.minimum)
                    {
                        message = string.Format("{0} darf nicht kleiner als {1} sein.", this.description, this.minimum);
                        result = false;
                    }
                }
                else if (value <= this.minimum)
                {
                    message = string.Format("{0} muss größer als {1} sein.", this.description, this.minimum);
                    result = false;
                }
            }

            return result;
        }

        private bool CheckMaximum(int value, ref string message)
        {
            bool result = true;
            if (this.checkMaximum)
            {
                if (this.includeMaximum)
                {
                    if (value > this.maximum)
                    {
                        message = string.Format("{0} darf nicht größer als {1} sein.", this.description, this.maximum);
                        result = false;
                    }
                }
                else if (value >= this.maximum)
                {
                    message = string.Format("{0} muss kleiner als {1} sein.", this.description, this.maximum);
                    result = false;
                }
            }

            return result;
        }
    }
}
