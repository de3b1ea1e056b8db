/*
 * Stores eight factors, one for each pair of return period (yearly or every hundred years) and
 * duration (15, 60, 1440 or 4320). Instances come from GlobalFromValue, which sets all eight
 * fields to one value, or from IndividualFromArray, which reads them from an array and sets
 * IsIndividual. Callers read a factor with GetKlassenfaktorValue, or change one through the ref
 * returned by GetKlassenfaktor. Any other pair makes these lookups throw. For display,
 * IsIndividual decides whether the per-pair value is formatted or F15m100 alone stands for the
 * whole set.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Evdania.Kostra.Common;

namespace KostraSOLNEREX.Data
{
    public class MultiKlassenFaktor : ICloneable
    {
        /// <summary>
        /// N2 combined with the German culture gives two decimals with a decimal comma, so 1234.5
        /// is shown as "1.234,50".
        /// </summary>
        private const string _numberformatN2 = "N2";
        private readonly CultureInfo _numberCulture = CultureInfo.CreateSpecificCulture("de-de");

        /// <summary>
        /// Only the two description members read this flag; GetKlassenfaktor and
        /// GetKlassenfaktorValue look up the field regardless of it.
        /// </summary>
        public bool IsIndividual { get; set; }

        /// <summary>
        /// These are public fields rather than properties so that GetKlassenfaktor can return them
        /// by reference.
        /// </summary>
        public double F15m001;
        public double F15m100;

        public double F60m001;
        public double F60m100;

        public double F24h001;
        public double F24h100;

        public double F72h001;
        public double F72h100;

        /// <summary>
        /// Gibt einen Verweis auf den gewünschten Klassenfaktor zurück.
        /// Über den Rückgabewert des Methodenaufrufes kann auch der Wert gesetzt
        /// werden ohne eine spezielle Methode zu verwenden.
        /// </summary>
        public ref double GetKlassenfaktor(EWiederkehrzeit wiederkehrzeit, int dauerstufe)
        {
            // Returns a reference to the field itself, so
            // GetKlassenfaktor(EWiederkehrzeit.Jaehrlich, 60) = 0.5 writes 0.5 into F60m001. A
            // pair matched by neither switch reaches the plain Exception at the end rather than a
            // KeyNotFoundException.
            if (wiederkehrzeit == EWiederkehrzeit.Jaehrlich)
            {
                switch (dauerstufe)
                {
                    case 15:
                        return ref F15m001;
                    case 60:
                        return ref F60m001;
                    case 1440:
                        return ref F24h001;
                    case 4320:
                        return ref F72h001;
                    default:
                        break;
                }
            }
            else if (wiederkehrzeit == EWiederkehrzeit.AlleHundertJahre)
            {
                switch (dauerstufe)
                {
                    case 15:
                        return ref F15m100;
                    case 60:
                        return ref F60m100;
                    case 1440:
                        return ref F24h100;
                    case 4320:
                        return ref F72h100;
                    default:
                        break;
                }
            }

            // Hier nimmer angelangen!
            throw new Exception();
        }

        public string Description
        {
            get
            {
                // A non-individual set shows only F15m100, because GlobalFromValue gives all eight
                // fields that same value.
                if (IsIndividual)
                    return "Individuelle Benutzervorgabe";
                else
                    return "Allgm. Klassenfaktor " + F15m100.ToString(_numberformatN2, _numberCulture);
            }
        }

        public string GetValueDescription(EWiederkehrzeit wiederkehrzeit, int dauer)
        {
            // For individual factors the field for the requested pair is formatted, and an unknown
            // pair throws KeyNotFoundException. Otherwise both arguments are ignored and F15m100
            // is returned, so an unknown pair does not throw here.
            if (IsIndividual)
            {
                if (wiederkehrzeit == EWiederkehrzeit.Jaehrlich)
                {
                    switch (dauer)
                    {
                        case 15:
                            return F15m001.ToString(_numberformatN2, _numberCulture);

                        case 60:
                            return F60m001.ToString(_numberformatN2, _numberCulture);

                        case 1440:
                            return F24h001.ToString(_numberformatN2, _numberCulture);

                        case 4320:
                            return F72h001.ToString(_numberformatN2, _numberCulture);

                    }
                }
                if (wiederkehrzeit == EWiederkehrzeit.AlleHundertJahre)
                {
                    switch (dauer)
                    {
                        case 15:
                            return F15m100.ToString(_numberformatN2, _numberCulture);

                        case 60:
                            return F60m100.ToString(_numberformatN2, _numberCulture);

                        case 1440:
                            return F24h100.ToString(_numberformatN2, _numberCulture);

                        case 4320:
                            return F72h100.ToString(_numberformatN2, _numberCulture);

                    }
                }

                throw new KeyNotFoundException(string.Format("Klassenfaktor T = {0} / D = {1} nicht vorhanden.", wiederkehrzeit, dauer));
            }
            else
                return F15m100.ToString(_numberformatN2, _numberCulture);
        }

        public double GetKlassenfaktorValue(EWiederkehrzeit wiederkehrzeit, int dauer)
        {
            // Uses the same mapping as GetKlassenfaktor but returns a copy of the value. For an
            // unknown pair the exception message names T and D, e.g. "Klassenfaktor T = Jaehrlich
            // / D = 30 nicht vorhanden."
            if (wiederkehrzeit == EWiederkehrzeit.Jaehrlich)
            {
                switch (dauer)
                {
                    case 15:
                        return F15m001;

                    case 60:
                        return F60m001;

                    case 1440:
                        return F24h001;

                    case 4320:
                        return F72h001;

                }
            }
            if (wiederkehrzeit == EWiederkehrzeit.AlleHundertJahre)
            {
                switch (dauer)
                {
                    case 15:
                        return F15m100;

                    case 60:
                        return F60m100;

                    case 1440:
                        return F24h100;

                    case 4320:
                        return F72h100;

                }
            }

            throw new KeyNotFoundException(string.Format("Klassenfaktor T = {0} / D = {1} nicht vorhanden.", wiederkehrzeit, dauer));
        }

        /// <summary>
        /// Sets all eight fields to the given value and marks the set as not individual.
        /// </summary>
        public static MultiKlassenFaktor GlobalFromValue(double klassenfaktor)
        {
            var result = new MultiKlassenFaktor()
                {
                    IsIndividual = false,
                    F15m001 = klassenfaktor,
                    F15m100 = klassenfaktor,
                    F60m001 = klassenfaktor,
                    F60m100 = klassenfaktor,
                    F24h001 = klassenfaktor,
                    F24h100 = klassenfaktor,
                    F72h001 = klassenfaktor,
                    F72h100 = klassenfaktor
                };
            return result;
        }

        /// <summary>
        /// Array order alternates the return periods within each duration: [0] 15 yearly, [1] 15
        /// hundred-year, [2] 60 yearly, and so on up to [7] 4320 hundred-year. Fewer than eight
        /// entries raise IndexOutOfRangeException, and entries beyond index 7 are ignored.
        /// </summary>
        public static MultiKlassenFaktor IndividualFromArray(double[] klassenfaktoren)
        {
            var result = new MultiKlassenFaktor()
            {
                IsIndividual = true,
                F15m001 = klassenfaktoren[0],
                F15m100 = klassenfaktoren[1],
                F60m001 = klassenfaktoren[2],
                F60m100 = klassenfaktoren[3],
                F24h001 = klassenfaktoren[4],
                F24h100 = klassenfaktoren[5],
                F72h001 = klassenfaktoren[6],
                F72h100 = klassenfaktoren[7]
            };
            return result;
        }

        public object Clone()
        {
            // All copied members are value types, so changing a factor on the clone leaves the
            // original unchanged. The clone builds its own culture object through the field
            // initializer.
            var result = new MultiKlassenFaktor()
            {
                IsIndividual = IsIndividual,
                F15m001 = F15m001,
                F15m100 = F15m100,
                F60m001 = F60m001,
                F60m100 = F60m100,
                F24h001 = F24h001,
                F24h100 = F24h100,
                F72h001 = F72h001,
                F72h100 = F72h100
            };
            return result;
        }
    }
}
