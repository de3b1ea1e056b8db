using System;
using System.Collections.Generic;

namespace KostraSOLNEREX.Data
{
    /// <summary>
    /// Regenwerte aller Dauerstufen zu einer Jährlichkeit.
    /// </summary>
    public class RegenWertListe : List<RegenWert>
    {
        public RegenWertListe(double jaehrlichkeit)
        {
            Jaehrlichkeit = jaehrlichkeit;
        }

        /// <summary>
        /// Wiederkehrzeit T in Jahren.
        /// </summary>
        public double Jaehrlichkeit { get; }

        /// <summary>
        /// Niederschlagshöhe hN in mm, 0 für eine Dauerstufe, die nicht berechnet wurde.
        /// </summary>
        public double GetHnForDauer(double dauer)
        {
            RegenWert wert = Find(w => Math.Abs(w.Dauer - dauer) < 1e-8);
            return wert != null ? wert.Hoehe : 0;
        }

        /// <summary>
        /// Niederschlagsspende rN in l/(s*ha), 0 für eine Dauerstufe, die nicht berechnet wurde.
        /// </summary>
        public double GetRnForDauer(double dauer)
        {
            RegenWert wert = Find(w => Math.Abs(w.Dauer - dauer) < 1e-8);
            return wert != null ? wert.Spende : 0;
        }
    }
}
