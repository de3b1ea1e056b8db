/*
 * One row of a design-rain table: interval number, its span in minutes (Start to Ende) and the
 * rain height of the interval. Changes are announced for the bound grid and chart.
 */
using System.ComponentModel;

namespace KostraSOLNEREX.Data
{
    public class ModelRegenZeile : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public ModelRegenZeile(int nummer, double start, double ende)
        {
            Nummer = nummer;
            Start = start;
            Ende = ende;
        }

        public int Nummer { get; }

        public double Start { get; private set; }

        public double Ende { get; private set; }

        public double Hoehe { get; private set; }

        public void UpdateSpanne(double start, double ende)
        {
            Start = start;
            Ende = ende;
            OnPropertyChanged("Start");
            OnPropertyChanged("Ende");
        }

        public void UpdateWert(double wert)
        {
            Hoehe = wert;
            OnPropertyChanged("Hoehe");
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
