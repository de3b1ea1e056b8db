/*
 * Builds the report lines for the design rain intensity of one duration. A lower return period
 * gives the sizing line, and an upper one gives the century-rain or flood-check line depending on
 * the area. Each value is looked up in the rain table through GetSpende and printed in l/(s*ha).
 * GetFormattedResult pads label and parameter to a fixed width so the equals signs line up. All
 * inputs are fixed in the constructor, so every property is recomputed from the same state on each
 * read.
 */
using System;
using System.Linq;
using KostraSOLNEREX.Data;
using Evdania.Kostra.KostraSOLNEREX;

namespace Evdania.Kostra.KostraSOLNEREX
{
    /// <summary>
    /// Regenspend view model
    /// </summary>
    public class RegenspendenViewModel
    {
        /// <summary>
        /// The area
        /// </summary>
        private readonly Flaeche flaeche;

        /// <summary>
        /// The duration
        /// </summary>
        private readonly int dauer;

        /// <summary>
        /// The lower return time
        /// </summary>
        private readonly double untereWiederkehrzeit;

        /// <summary>
        /// The upper return time
        /// </summary>
        private readonly double obereWiederkehrzeit;

        /// <summary>
        /// The tabelle fur Regenspenden
        /// </summary>
        private readonly RegenwerteTabelle tabelle;

        /// <summary>
        /// Initializes a new instance of the <see cref="RegenspendenViewModel"/> class.
        /// </summary>
        /// <param name="tabelle">The Regenspenden tabelle.</param>
        /// <param name="flaeche">The area.</param>
        /// <param name="dauer">The duration.</param>
        /// <param name="untereWiederkehrzeit">The lower return time.</param>
        /// <param name="obereWiederkehrzeit">The upper return time.</param>
        public RegenspendenViewModel(RegenwerteTabelle tabelle, Flaeche flaeche, int dauer, double untereWiederkehrzeit, double obereWiederkehrzeit)
        {
            this.tabelle = tabelle;
            this.flaeche = flaeche;
            this.dauer = dauer;
            this.untereWiederkehrzeit = untereWiederkehrzeit;
            this.obereWiederkehrzeit = obereWiederkehrzeit;
        }

        /// <summary>
        /// Gets the title.
        /// </summary>
        /// <value>The title.</value>
        public string Title
        {
            get 
            {
                // Duration in minutes, e.g. 15 gives "Maßgebende Regendauer 15 Minuten".
                return string.Format("Maßgebende Regendauer {0} Minuten", this.dauer);
            }
        }

        /// <summary>
        /// Gets the description upper.
        /// </summary>
        /// <value>The description upper.</value>
        public string DescriptionOben
        {
            get
            {
                // Only Flaeche.Untersuchungsraum labels the upper line as century rain; every
                // other area gets the flood-check label.
                if (this.flaeche == Flaeche.Untersuchungsraum)
                {
                    return "Jahrhundertregen r";
                }

                return "Überflutungsprüfung r";
            }
        }

        /// <summary>
        /// Gets the description lower.
        /// </summary>
        /// <value>The description lower.</value>
        public string DescriptionUnten
        {
            get
            {
                // The lower line is always labelled for sizing, whatever the area.
                return "Bemessung r";
            }
        }

        /// <summary>
        /// Gets for line 1 the parameter.
        /// </summary>
        /// <value>The parameter lower.</value>
        public string ParameterUnten
        {
            get
            {
                return this.GetParameter(this.untereWiederkehrzeit);
            }
        }

        /// <summary>
        /// Gets the parameter for line 2.
        /// </summary>
        /// <value>The parameter upper.</value>
        public string ParameterOben
        {
            get
            {
                return this.GetParameter(this.obereWiederkehrzeit);
            }
        }

        /// <summary>
        /// Gets the paramter for line 3.
        /// </summary>
        /// <value>The paramter duration.</value>
        public string ParameterDauer
        {
            get
            {
                return this.dauer.ToString();
            }
        }

        /// <summary>
        /// Gets the value lower.
        /// </summary>
        /// <value>The value lower.</value>
        public string ValueUnten
        {
            get
            {
                return this.GetValue(this.untereWiederkehrzeit);
            }
        }

        /// <summary>
        /// Gets the value upper.
        /// </summary>
        /// <value>The value upper.</value>
        public string ValueOben
        {
            get
            {
                return this.GetValue(this.obereWiederkehrzeit);
            }
        }

        /// <summary>
        /// Gets the formatted result.
        /// </summary>
        /// <param name="oben">if set to <c>true</c> [oben].</param>
        /// <returns>The result formatted.</returns>
        public string GetFormattedResult(bool oben)
        {
            // true selects the upper return period and its label, false the lower one.
            return oben ? this.GetFormattedResult(this.DescriptionOben, this.ParameterOben, this.ValueOben) : this.GetFormattedResult(this.DescriptionUnten, this.ParameterUnten, this.ValueUnten);
        }

        /// <summary>
        /// Gets the parameter.
        /// </summary>
        /// <param name="wiederkehrzeit">The return time.</param>
        /// <returns>the parameter set for return-time and duration.</returns>
        private string GetParameter(double wiederkehrzeit)
        {
            // "0.##" shows at most two decimals and drops trailing zeros: duration 15 with return
            // period 2.0 gives "(15, 2)", and with 0.333 gives "(15, 0.33)".
            return string.Format("({0}, {1:0.##})", this.dauer, wiederkehrzeit);
        }

        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <param name="wiederkehrzeit">The return time.</param>
        /// <returns>the regen-spende value</returns>
        private string GetValue(double wiederkehrzeit)
        {
            // One decimal place, so an intensity of 123.456 gives "123.5 l/(s*ha)"; the decimal
            // separator follows the current culture.
            return string.Format("{0:0.0} l/(s*ha)", this.tabelle.GetSpende(this.dauer, wiederkehrzeit));
        }

        /// <summary>
        /// Gets the formatted result.
        /// </summary>
        /// <param name="description">The description.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="value">The value.</param>
        /// <returns>the formatted regen-spende report value</returns>
        public string GetFormattedResult(string description, string parameter, string value)
        {
            string formatName = "";

            // The pad width depends on which word the label contains, checked in this order:
            // sizing lines pad to 40 characters, flood-check and century-rain lines to 35.
            if (description.Contains("Bemessung"))
            {
                formatName = "{0,-40}= {1}";
            }
            else if (description.Contains("Überflutung"))
            {
                formatName = "{0,-35}= {1}";
            }
            else if (description.Contains("Jahrhundertregen"))
            {
                formatName = "{0,-35}= {1}";
            }

            // Label and parameter are joined before padding. "Bemessung r" plus "(15, 2)" is 18
            // characters, padded with spaces to 40 and followed by "= 123.5 l/(s*ha)"; longer text
            // is not cut.
            return string.Format(formatName, description + parameter, value);
        }
    }
}
