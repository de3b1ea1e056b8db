/*
 * Holds the model-rain file path and start date for the model-rain dialog, and raises
 * property-change notices so bound controls refresh. The constructor registers validation rules
 * with the base view model under the property names "FileName" and "LeereIntervalle".
 */
using System;
using System.Windows.Controls;
using Evdania.Kostra.Common;

namespace Evdania.Kostra.KostraSOLNEREX.Windows
{
    internal class CreateModelRegenViewModel : EvdaniaViewModel {
        private DateTime startDate;
        private string filename;

        public CreateModelRegenViewModel(string fileName) {
            DateTime today = DateTime.Today;
            // Starts at today's midnight, so the time part is always 00:00 until a caller sets it.
            startDate = new DateTime(today.Year, today.Month, today.Day, 0, 0, 0);
            filename = fileName;

            AddValidation("FileName", new StringValidationRule("Modellregendatei"));
            AddValidation("LeereIntervalle", new IntegerValidationRule("Leere Intervalle", true, 0, true));
        }
        public DateTime StartDate {
            get {
                return startDate;
            }
            // Also raises a change notice for "LeereIntervalle", so anything bound to that name
            // refreshes whenever the start date changes.
            set {
                startDate = value;
                OnPropertyChanged("StartDate");
                OnPropertyChanged("LeereIntervalle");
            }
        }
        public string FileName {
            get {
                return filename;
            }
            set {
                filename = value;
                OnPropertyChanged("FileName");
            }
        }
    }
}
