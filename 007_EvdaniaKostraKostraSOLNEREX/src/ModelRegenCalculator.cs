/*
 * Builds a design-storm series for one cell and writes it into a table of time intervals.
 * Calculate first publishes the cell's class-factor description. It then reads rain depths for the
 * cumulative durations Intervallbreite, 2·Intervallbreite, … at a single return period from the
 * main view model and passes them to Regenstatistik. Depending on the storm type, the series is
 * rearranged with the Euler or the free-peak procedure. The per-interval amounts fill table rows 1
 * through AnzahlIntervalle, and the table is refreshed once at the end.
 */
using System.Linq;
using Evdania.Kostra.Common;
using KostraSOLNEREX.Calculation;
using KostraSOLNEREX.Data;
using Evdania.Kostra.KostraSOLNEREX.ViewModels;

namespace Evdania.Kostra.KostraSOLNEREX
{
    using System.ComponentModel;

    /// <summary>
    /// Interface für den Regenstatistik Berechnungsmechanismus.
    /// </summary>
    public class ModelRegenCalculator
    {
        #region Properties

        private readonly ModellRegenTabelle _tabelle;
        private readonly MainWindowViewModel _mwvm;
        private readonly ModelRegenCalculationParams _params;

        private string m_KlassenFaktorAsString;

        /// <summary>
        /// The setter is private and raises PropertyChanged on every assignment, even when the text
        /// is unchanged.
        /// </summary>
        public string KlassenfaktorAsString {
            get { return m_KlassenFaktorAsString; }
            private set
            {
                m_KlassenFaktorAsString = value;
                NotifyPropertyChanged("KlassenfaktorAsString");
            }
        }


        #endregion


        #region Konstruktor
        public ModelRegenCalculator(MainWindowViewModel mwvm, ModellRegenTabelle tabelle, ModelRegenCalculationParams pars)
        {
            _mwvm = mwvm;
            _tabelle = tabelle;
            _params = pars;
        }

        #endregion
        
        #region Berechnung

        public void Calculate()
        {

            // Set before the calculation starts, so the description is already updated if the
            // calculation throws.
            KlassenfaktorAsString = _params.Grunddaten.KlassenfaktorDescription;

            this.UpdateTabelle(CalculateModelregen(_params.Grunddaten));
        }

        private void InitTabelle()
        {
            this._tabelle.Clear();

            // Example: Dauer 60 and AnzahlIntervalle 12 give a width of 5 and the spans 0–5, 5–10,
            // …, 55–60.
            var intervallBreite = _params.Dauer / _params.AnzahlIntervalle;

            var intervallStart = 0.0;
            // Table rows are numbered from 1. Each interval starts where the previous one ended,
            // so the spans leave no gaps.
            for (int i = 1; i <= _params.AnzahlIntervalle; i++)
            {
                var intervallEnde = intervallStart + intervallBreite;

                _tabelle.UpdateSpanne(i, intervallStart, intervallEnde);

                intervallStart = intervallEnde;
            }
        }

        private void UpdateTabelle(double[] reihe)
        {
            // Clears the table and rebuilds the spans before the values are written, so no rows
            // from an earlier run remain.
            InitTabelle();

            for (int i = 1; i <= _params.AnzahlIntervalle; i++)
            {
                // The series is indexed from 0 and the rows from 1. reihe must have at least
                // AnzahlIntervalle entries.
                _tabelle.UpdateWert(i, reihe[i-1]);
            }

            _tabelle.Refresh();
        }

        private double[] CalculateModelregen(Grunddaten grunddaten)
        {
            var regenstatistik = CreateRegenstatistik(grunddaten);
   
            // For any other storm type the series is returned in the order Regenstatistik
            // produced.
            switch (_params.ModelRegenTyp)
            {
                case ModelRegenTyp.Euler:
                    regenstatistik.UmkehrungEuler2();
                    break;
                case ModelRegenTyp.SpitzeFrei:
                    regenstatistik.UmkehrungSonderform(_params.SpitzeBei);
                    break;
            }

            return regenstatistik.NiederschlagPerIntervall;
        }

        private Regenstatistik CreateRegenstatistik(Grunddaten grunddaten)
        {
            // Only this one return period is requested and read back.
            var wz = Wiederkehrzeiten.GetWiederkehrzeit(_params.Wiederkehrzeit);

            var dauerstufenZumLesen = CreateNotwendigeRegenhoehenDauerstufen();
            var regenwerte = _mwvm.GetZelleRegendaten(grunddaten, dauerstufenZumLesen, new[] { wz });
            // Takes Hoehe2 from each rain value, one per requested duration, in the order the list
            // returns them.
            var hoehen = regenwerte.GetRegenwertListe(wz).Select(rw => rw.Hoehe2).ToArray();

            return new Regenstatistik(hoehen, _params.Dauer, _params.Intervallbreite);
        }

        private double[] CreateNotwendigeRegenhoehenDauerstufen()
        {
            var dauerstufenZumLesen = new System.Collections.Generic.List<double>();
            for (int i = 1; i <= _params.AnzahlIntervalle; i++)
            {
                // Example: Intervallbreite 5 and AnzahlIntervalle 12 give the durations 5, 10, …,
                // 60.
                dauerstufenZumLesen.Add(i * _params.Intervallbreite);
            }
            return dauerstufenZumLesen.ToArray();
        }

        #endregion


        #region Change Notification

        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(string info)
        {
            // With no subscribers nothing is raised.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
        #endregion


    }
}
