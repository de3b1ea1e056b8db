/*
 * Keeps a grid-cell key together with the base data loaded for it, and reloads that data whenever
 * the season is changed through the string property, so the key and the data always refer to the
 * same season.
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

        public CalculationParams(GrundSchluessel schluessel)
            : this(schluessel, null)
        {
        }

        public CalculationParams(GrundSchluessel schluessel, Grunddaten grunddaten)
        {
            // With no base data supplied, it is loaded from the key, so both constructors end with
            // data that matches the key.
            if (grunddaten == null)
            {
                this.grunddaten = Grunddaten.GetGrunddatenForCell(schluessel);
            }
            else
            {
                this.grunddaten = grunddaten;
            }
            this.schluessel = schluessel;
        }

        public String ZeitspanneAsString
        {
            get { return EnumConversion.GetZeitspanneBeschreibung(schluessel.Jahresabschnitt); }
            set
            {
                // The key must get the new season before the reload, or the reload would fetch
                // data for the old season.
                schluessel.Jahresabschnitt = EnumConversion.GetZeitspanne(value);
                grunddaten = Grunddaten.GetGrunddatenForCell(schluessel);
                OnPropertyChanged("ZeitspanneAsString");
            }
        }

        public EJahresabschnitt Jahresabschnitt { get { return schluessel.Jahresabschnitt; } }

        public Grunddaten Grunddaten
        {
            get { return grunddaten; }
        }


    }
}
