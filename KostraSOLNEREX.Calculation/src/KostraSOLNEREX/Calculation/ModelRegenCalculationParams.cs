/*
 * Holds the settings of a model rain calculation and keeps the interval count consistent with the
 * duration. Setting the duration recomputes the maximum interval count from it and resets the
 * current count to that maximum. The count setter only accepts values from 1 up to that maximum.
 * Setters announce their changes through OnPropertyChanged from the base class, and a type change
 * also announces CustomSpitzeAllowed. The constructor registers validation rules for Dauer and
 * AnzahlIntervalle.
 */
using Evdania.Kostra.Common;
using KostraSOLNEREX.Data;

namespace KostraSOLNEREX.Calculation
{
    public class ModelRegenCalculationParams : CalculationParams
    {
        #region Private Fields
        private int _maxAnzahlIntervalle;

        private int _anzahlIntervalle;

        private int spitze;

        private EWiederkehrzeit wiederkehrzeit;

        private int dauer;

        private ModelRegenTyp regentyp;
        #endregion

        #region Konstruktor
        /// <summary>
        /// Sets the defaults of a 100-year return period, Euler type 1, the default duration and a
        /// peak at position 1. The fields are written directly, so no change notification is raised
        /// here.
        /// </summary>
        public ModelRegenCalculationParams(Grunddaten grunddaten)
            : base(null, grunddaten)
        {
            this.wiederkehrzeit = EWiederkehrzeit.AlleHundertJahre;
            this.regentyp = ModelRegenTyp.EulerTyp1;
            this.dauer = KostraSOLNEREX.Data.Dauerstufen.DefaultRegendauer;
            this.spitze = 1;

            this._anzahlIntervalle = CalcAnzahl(dauer);
            // The count starts at its maximum, so the setter can only lower it until the duration
            // changes.
            this._maxAnzahlIntervalle = this._anzahlIntervalle;

            this.AddValidation("Dauer", new DauerstufenValidationRule());
            this.AddValidation("AnzahlIntervalle", new IntervallValidationRule());
        } 
        #endregion

        #region Public Properties
        public int MaxAnzahlIntervalle
        {
            get { return _maxAnzahlIntervalle; }
        }

        public int AnzahlIntervalle
        {
            get { return _anzahlIntervalle; }
            // Values above the current maximum or below 1 are dropped silently, with no
            // notification, and the old count stays.
            set
            {
                if (value > this._maxAnzahlIntervalle)
                    return;

                if (value < 1)
                    return;


                UpdateAnzahl(value);
            }
        }

        public int Spitze
        {
            get { return spitze; }
            set
            {
                spitze = value;
                OnPropertyChanged("Spitze");
            }
        }

        /// <summary>
        /// Only the two Euler types have a fixed peak position, so every other type allows a custom
        /// one.
        /// </summary>
        public bool CustomSpitzeAllowed
        {
            get
            {
                if (this.ModelRegenTyp == ModelRegenTyp.EulerTyp1 || this.ModelRegenTyp == ModelRegenTyp.EulerTyp2)
                    return false;
                else
                    return true;
            }
        }

        public string WiederkehrzeitAsString
        {
            get { return Wiederkehrzeiten.GetBeschreibung(this.wiederkehrzeit); }
            set
            {
                this.wiederkehrzeit = Wiederkehrzeiten.GetWiederkehrzeit(value);
                OnPropertyChanged("WiederkehrzeitAsString");
            }
        }

        public EWiederkehrzeit Wiederkehrzeit
        {
            get { return wiederkehrzeit; }
        }


        public string DauerAsString
        {
            get { return Dauerstufen.GetBeschreibung(dauer); }
            // The description is converted to minutes and then follows the same path as the Dauer
            // setter.
            set { UpdateDauer(Dauerstufen.GetDauer(value)); }
        }

        public int Dauer
        {
            get { return dauer; }
            set
            {
                UpdateDauer(value);
            }
        }

        public string ModelRegenTypAsString
        {
            get { return EnumConversion.GetModelRegenTypBeschreibung(regentyp); }
            set
            {
                this.regentyp = EnumConversion.GetModelRegenTyp(value);
                OnPropertyChanged("ModelRegenTypAsString");
                OnPropertyChanged("CustomSpitzeAllowed");
            }
        }

        public ModelRegenTyp ModelRegenTyp 
        {
            get { return regentyp; } 
        }

        /// <summary> Breite eines Intervalls in Minuten, z. B. 105 min in 10 Intervallen: 10,5. </summary>
        public double Intervallbreite
        {
            get { return (double)dauer / _anzahlIntervalle; }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// If the duration is unchanged, the method returns early and raises no notification at
        /// all.
        /// </summary>
        private void UpdateDauer(int dauer)
        {
            if (this.dauer == dauer)
                return;

            // Duration and maximum are set before UpdateAnzahl sets the count and raises the first
            // notification, so that each recalculation sees a duration and a count that belong together.
            this.dauer = dauer;
            int anzahl = CalcAnzahl(dauer);
            this._maxAnzahlIntervalle = anzahl;
            // UpdateAnzahl only announces AnzahlIntervalle if the count actually differs from the
            // old one.
            UpdateAnzahl(anzahl);

            // Dauer and MaxAnzahlIntervalle are announced on every real duration change, even when
            // the maximum stays the same.
            OnPropertyChanged("Dauer");
            OnPropertyChanged("MaxAnzahlIntervalle");
        }

        private void UpdateAnzahl(int anzahl)
        {
            if (_anzahlIntervalle == anzahl)
                return;

            this._anzahlIntervalle = anzahl;
            OnPropertyChanged("AnzahlIntervalle");
        }

        /// <summary>
        /// Integer division truncates the count. For example, if the minimal step were 5 min, 107
        /// min would give 21 intervals, and 3 min would give 1 because it is shorter than the step.
        /// </summary>
        private static int CalcAnzahl(int dauer)
        {
            int anzahl;

            if (dauer < Dauerstufen.MinimaleRegendauer)
                anzahl = 1;
            else
                anzahl = dauer / Dauerstufen.MinimaleRegendauer;

            return anzahl;
        }
        #endregion

    }
}
