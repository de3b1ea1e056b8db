/*
 * Holds the rows of a design-rain table, identified by row number, and exposes their summed height
 * for binding.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace KostraSOLNEREX.Data
{
    public class ModellRegenTabelle : ObservableCollection<ModelRegenZeile>, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public ModellRegenTabelle() { }

        /// <summary>
        /// Acts as an upsert by Nummer: it changes the span of the first row with that number, or
        /// appends a new row when none exists.
        /// </summary>
        public void UpdateSpanne(int nummer, double start, double ende)
        {
            ModelRegenZeile mrz = this.FirstOrDefault(z => nummer == z.Nummer);
            if (mrz != null)
                mrz.UpdateSpanne(start, ende);
            else
                Add(new ModelRegenZeile(nummer, start, ende));
        }

        /// <summary>
        /// Unlike UpdateSpanne it never adds a row; it returns false when no row has the number.
        /// </summary>
        public bool UpdateWert(int nummer, double wert)
        {
            bool bRueckgabe = false;

            ModelRegenZeile mrz = this.FirstOrDefault(z => nummer == z.Nummer);
            if (mrz != null)
            {
                mrz.UpdateWert(wert);
                bRueckgabe = true;
            }

            return bRueckgabe;
        }

        /// <summary>
        /// Reads the height of the row with that number into wert; false when no row has it.
        /// </summary>
        public bool GetWert(int nummer, ref double wert)
        {
            ModelRegenZeile mrz = this.FirstOrDefault(z => nummer == z.Nummer);
            if (mrz == null)
                return false;

            wert = mrz.Hoehe;
            return true;
        }

        /// <summary>
        /// Summed on every read, and 0 for an empty table. Changing a row raises no notification
        /// for this sum, so callers must call Refresh after updating values.
        /// </summary>
        public double GesamtregenHoehe
        {
            get
            {
                return this.Select(z => z.Hoehe).Sum();
            }
        }

        public void Refresh()
        {
            OnPropertyChanged("GesamtregenHoehe");
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler eventHandler = PropertyChanged;
            if (eventHandler != null)
            {
                PropertyChangedEventArgs eventArgs = new PropertyChangedEventArgs(propertyName);
                eventHandler(this, eventArgs);
            }
        }
    }
}
