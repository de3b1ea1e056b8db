/*
 * Converts between enum values and German display texts for comboboxes. One switch per enum
 * produces a member's text. The generic helpers walk every member through Enum.GetValues, either
 * to list all texts or to map a selected text back to the member whose text equals it. A text that
 * matches nothing gives default(T), the value 0, and the generic helpers swallow exceptions.
 * GetHilfeTyp works differently and compares against raw member names.
 */
using System;
using System.Collections.Generic;
using Evdania.Kostra.Common;

namespace KostraSOLNEREX.Data
{
    /// <summary>
    /// EnumConversion.
    /// </summary>
    public class EnumConversion
    {
        /// <summary>
        /// Gives spaced texts for three members, and any other member falls back to its own name.
        /// Since enum names cannot contain spaces, every member still gets a distinct text for
        /// GetModelRegenTyp to match.
        /// </summary>
        public static string GetModelRegenTypBeschreibung(ModelRegenTyp modelRegenTyp)
        {
            switch (modelRegenTyp)
            {
                case ModelRegenTyp.EulerTyp1:
                    return "Euler Typ 1";
                
                case ModelRegenTyp.EulerTyp2:
                    return "Euler Typ 2";

                case ModelRegenTyp.Sonderform:
                    return "Sonderform";

                default:
                    return modelRegenTyp.ToString();
            }
        }

        /// <summary>
        /// Reverse of GetModelRegenTypBeschreibung. A text that matches no member, such as "Euler
        /// 1", returns default(ModelRegenTyp).
        /// </summary>
        public static ModelRegenTyp GetModelRegenTyp(string beschreibung)
        {
            return GetEnumeration<ModelRegenTyp>(GetModelRegenTypBeschreibung, beschreibung);
        }

        public static List<string> GetAlleModelRegenTypenBeschreibungen()
        {
            return GetAlleBeschreibungen<ModelRegenTyp>(GetModelRegenTypBeschreibung);
        }

        public static List<string> GetAlleZeitspannenBeschreibungen()
        {
            return GetAlleBeschreibungen<EJahresabschnitt>(GetZeitspanneBeschreibung);
        }

        public static string GetHelpTypBeschreibung(EHelptype helptyp)
        {
            switch (helptyp)
            {
                case EHelptype.CHM:
                    return "Lokale Hilfe";
                
                case EHelptype.HTML5Online:
                    return "Online Hilfe";

                default:
                    return helptyp.ToString();
            }
        }

        public static string GetVerfahrenBeschreibung(EKOSTRABerechnungsverfahren verfahren)
        {
            switch (verfahren)
            {
                case EKOSTRABerechnungsverfahren.AusgleichNachDWAA531:
                    return "Ausgleich nach DWA-A 531";

                case EKOSTRABerechnungsverfahren.SOLNEREXKlassenwerte:
                    return "SOLNEREX-Klassenwerte";

                default:
                    return verfahren.ToString();
            }
        }

        /// <summary>
        /// These texts are what GetZeitspanne and the Zeitspannen list compare against, so changing
        /// one here also changes which combobox entry maps back to which member.
        /// </summary>
        public static string GetZeitspanneBeschreibung(EJahresabschnitt jahresabschnitt)
        {
            switch (jahresabschnitt)
            {
                //Die XLS-Datei bezeichnet den Abschnitt mit "das ganze Jahr" während das SOLNEREX-Ingenieurhandbuch Heft 1
                //als Bezeichnung "für das Jahr" verwendet
				case EJahresabschnitt.JanuarBisDezember:
                    return "Januar - Dezember";

                case EJahresabschnitt.MaiBisSeptember:
                    return "Mai - September";

                case EJahresabschnitt.OktoberBisApril:
                    return "Oktober - April";

                default:
                    return jahresabschnitt.ToString();
            }
        }

        /// <summary>
        /// Ermittlung des Hilfeaufrufs.
        /// </summary>
        /// <param name="beschreibung">Beschreibung.</param>
        /// <returns>Id.</returns>
        public static EHelptype GetHilfeTyp(string beschreibung)
        {
            // CHM stays the result when no member name equals beschreibung, including when
            // beschreibung is null.
            EHelptype ret = EHelptype.CHM;
            foreach (EHelptype type in Enum.GetValues(typeof (EHelptype)))
            {
                // Matches the raw member name rather than the GetHelpTypBeschreibung label.
                // "HTML5Online" returns HTML5Online, while "Online Hilfe" matches nothing and
                // keeps CHM.
                if (type.ToString() == beschreibung)
                {
                    ret = type;
                }
            }

            return ret;
        }

        /// <summary>
        /// Abschnittszeitraum aus der Beschreibung ermitteln.
        /// </summary>
        /// <param name="beschreibung">Zeichenkette.</param>
        /// <returns>Zugehöriger Abschnittszeitraum.</returns>
        public static EJahresabschnitt GetZeitspanne(string beschreibung)
        {
            return GetEnumeration<EJahresabschnitt>(GetZeitspanneBeschreibung, beschreibung);
        }

        public static Gruppe GetGruppe(string beschreibung)
        {
            return GetEnumeration<Gruppe>(GetGruppenBeschreibung, beschreibung);
        }

        /// <summary>
        /// This singular overload is the Func that GetGruppe passes to GetEnumeration, so only
        /// singular texts map back. The plural "Beschreibungen" matches no member and yields
        /// default(Gruppe).
        /// </summary>
        private static string GetGruppenBeschreibung(Gruppe gruppe)
        {
            return GetGruppenBeschreibung(gruppe, true);
        }

        /// <summary>
        /// Gruppenbeschreibung.
        /// </summary>
        /// <param name="gruppe">Gruppe.</param>
        /// <param name="singular">Singular oder Plural.</param>
        /// <returns>Beschreibung.</returns>
        public static string GetGruppenBeschreibung(Gruppe gruppe, bool singular)
        {
            switch (gruppe)
            {
                case Gruppe.Hoehe:
                    // Hoehe and Spende give the same text in both forms; only Beschreibung differs
                    // between singular and plural.
                    return singular ? "hN" : "hN";
                
                case Gruppe.Spende:
                    return singular ? "rN" : "rN";

                case Gruppe.Beschreibung:
                    return singular ? "Beschreibung" : "Beschreibungen";

                default:
                    return gruppe.ToString();
            }
        }
        
        /// <summary>
        /// Collects one text per member in the order Enum.GetValues returns them. If T is a struct
        /// that is not an enum, or func throws, the exception is swallowed and the list holds only
        /// the texts gathered up to that point.
        /// </summary>
        public static List<string> GetAlleBeschreibungen<T>(Func<T, string> func) where T : struct
        {
            List<string> list = new List<string>();
            try
            {
                foreach (T wert in Enum.GetValues(typeof(T)))
                {
                    list.Add(func(wert));
                }
            }
            catch(Exception)
            { }

            return list;
        }

        /// <summary>
        /// Vergleicht die speziellen Beschreibungen von Enumerations mit dem Parameter und ermittelt
        /// über diesen Vergleich das Ergebnis.
        /// </summary>
        /// <typeparam name="T">T muss eine Enumeration sein.</typeparam>
        /// <param name="func">Methode zum Ermitteln der Beschreibungen.</param>
        /// <param name="beschreibung">Vergleichszeichenkette.</param>
        /// <returns>Enumerationswert.</returns>
        /// <remarks>Wird bei Combobox-Auswahlen verwendet (z.B. Zeitspanne).</remarks>
        public static T GetEnumeration<T>(Func<T, string> func, string beschreibung) where T : struct
        {
            // Holds the value 0 of T until a text matches, which is also the result when an
            // exception stops the search.
            T ret = default(T);
            try
            {
                foreach (T wert in Enum.GetValues(typeof(T)))
                {
                    // The loop does not stop at the first match, so if two members produce the
                    // same text, the later one in Enum.GetValues order wins.
                    if (func(wert) == beschreibung)
                    {
                        ret = wert;
                    }
                }
            }
            catch (Exception)
            {
            }
            
            return ret;
        }

        /// <summary>
        /// Gibt ein Element der angegebenen Enumeration aus einem Integer-Wert zurück.
        /// </summary>
        /// <typeparam name="T">Typ der Enumeration.</typeparam>
        /// <param name="value">Wert des abgefragten Elements.</param>
        /// <returns>Liefert den Default-Wert 0, falls der Wert nicht existiert.</returns>
        public static T GetEnumeration<T>(int value) where T : struct
        {
            T type = default(T);

            // The cast only happens for a declared value, so GetEnumeration<T>(99) on an enum
            // without 99 returns default(T). Enum.IsDefined throws if the enum's underlying type
            // is not int, for example byte.
            if (Enum.IsDefined(typeof(T), value))
            {
                type = (T) Enum.ToObject(typeof(T), value);
            }

            return type;
        }
    }
}
