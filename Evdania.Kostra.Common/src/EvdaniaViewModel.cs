/*
 * Base view model that raises change notifications, tracks a changed flag, and validates
 * properties through per-property WPF validation rules. Subclasses register one rule per property
 * name. The data-error indexer and IsValid both read the property's value by reflection and run
 * its rule with German culture. A property without a registered rule counts as valid in the
 * indexer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Windows.Controls;

namespace Evdania.Kostra.Common
{
    public class EvdaniaViewModel : INotifyPropertyChanged, IDataErrorInfo
    {
        private bool changed;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Maps property names to their rules; registering the same name again replaces the earlier
        /// rule.
        /// </summary>
        private Dictionary<string, ValidationRule> dictValidations = new Dictionary<string, ValidationRule>();

        public EvdaniaViewModel()
        {
        }

        public virtual bool IsValid()
        {
            return ValidateAllFields();
        }



        protected void OnPropertyChanged(string propertyName)
        {
            // Every notification marks the model as changed, even when it is raised for an
            // unchanged value; callers reset Changed themselves.
            Changed = true;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public bool Changed { get { return changed;} set {changed = value;}}

        protected void AddValidation(string fieldName, ValidationRule validationRule)
        {
            dictValidations[fieldName] = validationRule;
        }

        private bool ValidateAllFields()
        {
            bool result = true;
            string message = null;
            // Stops at the first failing property, so later rules are not run.
            foreach (var c in dictValidations)
                if (!ValidateField(c.Key, c.Value, ref message))
                {
                    result = false;
                    break;
                }

            return result;
        }

        bool ValidateField(string fieldName, ValidationRule validationRule, ref string message)
        {
            bool result = false;
            try
            {
                // The property must be public and named exactly as registered; otherwise the
                // lookup returns null, the miss is logged, and the field counts as invalid.
                PropertyInfo p = this.GetType().GetProperty(fieldName);
                if (p != null)
                {
                    ValidationResult vr = validationRule.Validate(p.GetValue(this, null), CultureInfo.GetCultureInfo("de-DE"));
                    if (!vr.IsValid)
                    {
                        message = vr.ErrorContent.ToString();
                    }
                    else
                    {
                        result = true;
                    }
                }
                else
                {
                    Logger.Log.Error("ValidateField: " + fieldName + " not found !!!");
                }

            }
            catch (Exception ex)
            {
                Logger.Log.Fatal("ValidateField", ex);
            }

            return result;
        }

        bool ValidateField(string fieldName, ref string message)
        {
            bool result = true;
            ValidationRule validationRule;
            // Unlike a missing property, a missing rule is logged but treated as valid.
            if (dictValidations.TryGetValue(fieldName, out validationRule))
            {
                result = ValidateField(fieldName, validationRule, ref message);
            }
            else
            {
                Logger.Log.Error("ValidateField: Validation for " + fieldName + " not found !!!");
            }
            return result;
        }

        #region IDataErrorInfo

        // nicht benutzt
        public string Error
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// WPF calls this for each bound property; an empty string means no error, and otherwise
        /// the rule's message is shown.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                string message = "";
                if (ValidateField(columnName, ref message))
                {
                    return string.Empty;
                }
                return message;
            }
        }
        #endregion IDataErrorInfo
    }
}
