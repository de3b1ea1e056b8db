/*
 * Fills a design-rain table from heavy-precipitation base data. Recalculate copies duration,
 * return period, interval count, rain type and peak position from a parameter object into fields,
 * and clears the table when the interval count changes or the parameters are invalid. Calculate
 * then rebuilds the time spans if the table is empty, runs the rain statistic over those fields,
 * reorders the result for Euler type II or a custom peak, and writes one value per interval.
 * Calculate relies on the fields set by Recalculate, so it must be called after Recalculate.
 */
using KostraSOLNEREX.Data;
using System;
using System.ComponentModel;
using Evdania.Regen;
using Evdania.Kostra.Common;

namespace KostraSOLNEREX.Calculation
{
    public class ModelRegenCalculator : Calculator
    {

        private ModellRegenTabelle tabelle;
        private int steps;
        private int dauer;
        private double wiederkehrzeit;
        /// <summary>
        /// Holds the class factor formatted to two decimals until the first Calculate replaces it
        /// with the base data's description.
        /// </summary>
        private string m_KlassenFaktorAsString = Grunddaten.KLASSENFAKTOR.ToString("0.00");
        private bool valid;
        private ModelRegenTyp regentyp;
        private int spitzeBei;

        public ModelRegenCalculator(ModellRegenTabelle tabelle)
        {
            this.dauer = 0;
            this.wiederkehrzeit = 0;
            // Starting at 1 means a first Recalculate with any other interval count clears the
            // table.
            this.steps = 1;
            this.tabelle = tabelle;
            this.regentyp = ModelRegenTyp.Blockregen;
            this.valid = false;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(info));
            }
        }
        public string KlassenfaktorAsString
        {
            get { return m_KlassenFaktorAsString; }

            private set
            {
                m_KlassenFaktorAsString = value;
                NotifyPropertyChanged("KlassenfaktorAsString");
            }
        }

        public void Recalculate(ModelRegenCalculationParams parameter)
        {
            dauer = parameter.Dauer;
            wiederkehrzeit = Wiederkehrzeiten.GetWiederkehrzeit(parameter.Wiederkehrzeit);
            valid = parameter.IsValid();
            regentyp = parameter.ModelRegenTyp;
            spitzeBei = parameter.Spitze;
            int steps = parameter.AnzahlIntervalle;

            // Clearing forces Calculate to rebuild the spans for the new interval count; when the
            // parameters are invalid, Calculate returns early and the table stays empty.
            if (this.steps != steps || !valid)
            {
                tabelle.Clear();
                this.steps = steps;
            }

            Calculate(parameter.Grunddaten);

            tabelle.Refresh();


        }

        public override void Calculate(Grunddaten grunddaten)
        {
            if (!valid) return;

            if (tabelle.Count == 0)
            {
                this.InitTabelle();
            }

            KlassenfaktorAsString = grunddaten.KlassenFaktorBeschreibung;
            // The series starts at zero, so every interval keeps 0 if the statistic's result is
            // not copied in.
            double[] reihe = GetInitializedArray(steps, 0D);

            CalculateModelregen1(grunddaten, reihe);

            UpdateTabelle(reihe);
        }

        private void InitTabelle()
        {
            // Splits the duration into equal spans with 1-based rows, for example duration 60 with
            // 12 steps gives 5, so the spans are 0–5, 5–10, up to 55–60.
            double quantum = dauer / ((double)steps);
            double start = 0;
            double end;
            for (int i = 1; i <= steps; i++)
            {
                end = start + quantum;
                tabelle.UpdateSpanne(i, start, end);
                start = end;
            }
        }

        private void UpdateTabelle(double[] reihe)
        {
            for (int i = 1; i <= steps; i++)
            {
                tabelle.UpdateWert(i, reihe[i - 1]);
            }
        }

        private void CalculateModelregen1(Grunddaten grunddaten, double[] reihe)
        {
            // The interval length is computed in floating point to avoid integer division, so
            // duration 60 with 7 steps gives about 8.57 rather than 8.
            var regenstatistikDWDKOSTRA = new Evdania.Regen.RegenstatistikSOLNEREXKostra(dauer,
                wiederkehrzeit,
                ((double)dauer) / ((double)steps),
                steps,
                grunddaten.GetFields(true),
                grunddaten.GetFields(false));

            regenstatistikDWDKOSTRA.Create();
            regenstatistikDWDKOSTRA.DifferenzHnGesamt();

            // Block rain matches neither branch and keeps the order produced by Create.
            if (this.regentyp == ModelRegenTyp.NormierterEulerRegen) // Euler type II
            {
                regenstatistikDWDKOSTRA.UmkehrungEuler2();
            }
            else if (this.regentyp == ModelRegenTyp.ModifizierteSpitzeBei)
            {
                regenstatistikDWDKOSTRA.UmkehrungSonderform(spitzeBei);
            }

            // Values are copied only when the list's capacity equals the interval count; otherwise
            // the series stays all zeros. Entries that are not doubles become 0.
            if (regenstatistikDWDKOSTRA.ArrListHn.Capacity == steps)
            {
                int i = 0;
                foreach (object hi in regenstatistikDWDKOSTRA.ArrListHn)
                {
                    if (hi is double)
                    {
                        reihe[i] = Convert.ToDouble(hi);
                    }
                    else
                    {
                        reihe[i] = 0;
                    }
                    i++;
                }
            }
        }

        /// <summary>
        /// Returns a new array of the given width with every element set to the given value.
        /// </summary>
        private static T[] GetInitializedArray<T>(int width, T value)
        {
            T[] r = new T[width];
            for (int i = 0; i < width; i++)
            {
                r[i] = value;
            }
            return r;
        }
    }
}
