/*
 * Accepts a binding value only when it is a string naming a directory that exists at the moment of
 * validation.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows.Controls;

namespace Evdania.Kostra.KostraSOLNEREX.ValidationRules
{
    /// <summary>
    /// Prüft ob der übergenen Wert ein gültiger physikalischer Ordner ist
    /// </summary>
    internal class FolderExistsValidationRule : ValidationRule
    {
        /// <summary>
        /// Validiert den Wert
        /// </summary>
        /// <param name="value">der zu prüfende wert</param>
        /// <param name="cultureInfo">CultureInfo</param>
        /// <returns>Ergebnis</returns>
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            try
            {
                string strPath = value as string;
                // Null and non-string values both end here, and every failure goes through the
                // single catch, so the user always sees the same message.
                if (strPath == null) throw new Exception();
                // Directory.Exists returns false instead of throwing for empty, malformed or
                // inaccessible paths; a relative path is resolved against the current working
                // directory.
                if (Directory.Exists(strPath) == false)
                    throw new Exception();
            }
            catch (Exception)
            {
                return new ValidationResult(false, "Eingabe muss ein gültiger Ordnerpfad sein.");
            }
            return new ValidationResult(true, null);
        }
    }
}
