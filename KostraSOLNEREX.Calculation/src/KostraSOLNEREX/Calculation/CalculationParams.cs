/*
 * Keeps a grid-cell key together with the base data loaded for it. The data come from the
 * program's GrunddatenManager, which loads them for the key and the season, and are handed in.
 */
using Evdania.Kostra.Common;
using KostraSOLNEREX.Data;
using System;

namespace KostraSOLNEREX.Calculation
{
    public class CalculationParams : EvdaniaViewModel
    {

        private Grunddaten grunddaten;
        private GrundSchluessel schluessel;

        public CalculationParams(GrundSchluessel schluessel, Grunddaten grunddaten)
        {
            this.grunddaten = grunddaten;
            this.schluessel = schluessel;
        }

        public String ZeitspanneAsString
        {
            get { return EnumConversion.GetZeitspanneBeschreibung(schluessel.Jahresabschnitt); }
        }

        public EJahresabschnitt Jahresabschnitt { get { return schluessel.Jahresabschnitt; } }

        public Grunddaten Grunddaten
        {
            get { return grunddaten; }
        }


    }
}
