/*
 * Builds a design-storm series for one cell and writes it into a table of time intervals.
 * Calculate first publishes the cell's class-factor description. It then reads rain depths for the
 * cumulative durations Intervallbreite, 2·Intervallbreite, … at a single return period with the
 * rain-value computation (RegenstatistikSOLNEREXKostra over RegenSpendenFactory). Depending on the
 * storm type, the series is rearranged with the Euler or the free-peak procedure. The per-interval
 * amounts fill table rows 1 through AnzahlIntervalle, and the table is refreshed once at the end.
 * When the parameters are invalid, the table is cleared and stays empty.
 */
using Evdania.Kostra.Common;
using Evdania.Regen;
using KostraSOLNEREX.Calculation;
using KostraSOLNEREX.Data;

namespace KostraSOLNEREX.Calculation
{
    using System.ComponentModel;

    /// <summary>
    /// Interface für den Regenstatistik Berechnungsmechanismus.
    /// </summary>
    public class ModelRegenCalculator : Calculator
    {
        #region Properties

        private readonly ModellRegenTabelle _tabelle;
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
        public ModelRegenCalculator(ModellRegenTabelle tabelle, ModelRegenCalculationParams pars)
        {
            _tabelle = tabelle;
            _params = pars;
        }

        #endregion
        
        #region Berechnung

        public void Calculate()
        {
            Calculate(_params.Grunddaten);
        }

        public override void Calculate(Grunddaten grunddaten)
        {

            // Set before the calculation starts, so the description is already updated if the
            // calculation throws.
            KlassenfaktorAsString = grunddaten.KlassenfaktorDescription;

            // Invalid parameters (see the validation rules of ModelRegenCalculationParams) leave
            // the table empty.
            if (!_params.IsValid())
            {
                this._tabelle.Clear();
                this._tabelle.Refresh();
                return;
            }

            this.UpdateTabelle(CalculateModelregen(grunddaten));
        }

        private void InitTabelle()
        {
            this._tabelle.Clear();

            // Example: Dauer 60 and AnzahlIntervalle 12 give a width of 5 and the spans 0–5, 5–10,
            // …, 55–60; Dauer 105 in 10 intervals gives 10.5.
            var intervallBreite = _params.Intervallbreite;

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
                case ModelRegenTyp.EulerTyp2:
                    regenstatistik.UmkehrungEuler2();
                    break;
                case ModelRegenTyp.Sonderform:
                    regenstatistik.UmkehrungSonderform(_params.Spitze);
                    break;
            }

            return regenstatistik.NiederschlagPerIntervall;
        }

        private Regenstatistik CreateRegenstatistik(Grunddaten grunddaten)
        {
            // Only this one return period is computed: hN for the cumulative durations
            // Intervallbreite, 2·Intervallbreite, … (RegenSpendenFactory.GetHoehe), then the height
            // of each interval.
            var wz = Wiederkehrzeiten.GetWiederkehrzeit(_params.Wiederkehrzeit);

            var regenstatistik = new RegenstatistikSOLNEREXKostra(_params.Dauer, wz, _params.Intervallbreite, _params.AnzahlIntervalle,
                grunddaten.GetGrundwerteWiederkehrzeit(EWiederkehrzeit.Jaehrlich),
                grunddaten.GetGrundwerteWiederkehrzeit(EWiederkehrzeit.AlleHundertJahre));
            regenstatistik.Create();
            regenstatistik.DifferenzHnGesamt();
            return regenstatistik;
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
