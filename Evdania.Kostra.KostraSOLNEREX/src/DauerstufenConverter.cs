/*
 * Converts duration steps between their numeric value and their display text for WPF bindings,
 * using DauerstufenManager in both directions. Values it cannot handle are passed back unchanged
 * instead of raising an error.
 */
namespace Evdania.Kostra.KostraSOLNEREX
{
    using System;
    using System.Globalization;
    using System.Windows.Data;
    using global::KostraSOLNEREX.Data;

    /// <summary>
    /// converts Dauerstufen
    /// </summary>
    public class DauerstufenConverter : IValueConverter
    {
        /// <summary>
        /// Formatframe
        /// </summary>
        /// <param name="value">the value</param>
        /// <param name="targetType">the targettype</param>
        /// <param name="parameter">the paramter</param>
        /// <param name="culture">the culture</param>
        /// <returns>the formatted object</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only a double bound to a string or object target becomes a description; an int, or a
            // double bound to a numeric target, passes through unchanged.
            if (value is double)
            {
                if (targetType == typeof(string) || targetType == typeof(object))
                {
                    return DauerstufenManager.GetBeschreibung(System.Convert.ToDouble(value));
                }
            }

            return value;
        }

        /// <summary>
        /// The convertback from object to type
        /// </summary>
        /// <param name="value">the value</param>
        /// <param name="targetType">the targettype</param>
        /// <param name="parameter">the paramter</param>
        /// <param name="culture">the culture</param>
        /// <returns>the converted object</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null is returned as null before any lookup.
            if (value == null)
            {
                return null;
            }

            if (value is string)
            {
                var stringValue = value as string;

                if (targetType == typeof(double))
                {
                    var dbVal = DauerstufenManager.GetDauer(stringValue);
                    // Only a positive result from GetDauer counts as a match; zero or less returns
                    // the typed string unchanged.
                    return dbVal > 0 ? (object)dbVal : value;
                }
            }

            return value;
        }
    }
}
