/*
 * Fills a RegenwerteTabelle from the class bounds in Grunddaten, with one pass per value of
 * EWiederkehrzeit. Return periods longer than five years use the 100-year classes, and the others
 * use the 1-year classes. Each class hands its duration and its lower and upper bound to
 * SetRegenwerte.
 */
using System;
using System.Collections.Generic;
using KostraSOLNEREX.Data;
using Evdania.Kostra.Common;

namespace KostraSOLNEREX.Calculation
{
    public class RegenWertCalculator : Calculator
    {
        #region Private Fields
        private RegenwerteTabelle tabelle;
        #endregion

        #region Konstruktor
        public RegenWertCalculator (RegenwerteTabelle tabelle)
        {
            this.tabelle = tabelle;
        }
        #endregion

        #region Public Methods
        public override void Calculate(Grunddaten grunddaten)
        {
            // A null input leaves the table unchanged.
            if (grunddaten == null)
                return;

            foreach (EWiederkehrzeit eWZ in Enum.GetValues(typeof(EWiederkehrzeit)))
            {
                // The comparison is strictly greater, so a period equal to the value of
                // AlleFuenfJahre falls to the 1-year classes.
                if (Wiederkehrzeiten.GetWiederkehrzeit(eWZ) > (int)EWiederkehrzeit.AlleFuenfJahre)
                {
                    CalculateRW(eWZ, grunddaten.Klassen100a);                  
                }
                else
                {
                    CalculateRW(eWZ, grunddaten.Klassen1a);
                } 
            }
        }

        private void CalculateRW(EWiederkehrzeit wiederkehrzeit, List<Klasse> lstKlasse)
        {
            foreach (Klasse klasse in lstKlasse)
            {
                tabelle.SetRegenwerte(klasse.Dauer, KostraSOLNEREX.Data.Wiederkehrzeiten.GetWiederkehrzeit(wiederkehrzeit), klasse.GrenzeUnten, klasse.GrenzeOben);
            }
        } 
        #endregion
    }
}
