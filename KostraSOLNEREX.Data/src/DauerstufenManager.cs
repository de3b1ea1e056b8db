using System;
using System.Collections.Generic;
using System.Linq;

namespace KostraSOLNEREX.Data
{
    public class DauerstufenManager
    {
        public static double[] DefaultStufen = new[]
                                                   {
                                                        5.0, 10.0,
                                                       15.0, 20.0,
                                                       30.0, 45.0,
                                                       60.0, 90.0,
                                                       120.0, 180.0,
                                                       240.0, 360.0,
                                                       540.0, 720.0,
                                                       1080.0, 1440.0,
                                                       2880.0, 4320.0
                                                   };

        /// <summary>
        /// Standardwert aus XLS-Datei 'Berechnung der Katastergrößen" für die Regendauer t in Minuten.
        /// </summary>
        public static double DefaultRegendauer
        {
            get
            {
                return 60.0;
            }
        }

        /// <summary>
        /// Für die Berechnung werden Regendauern von kleiner als 5 min nicht zugelassen. Solche
        /// Dauerstufen haben nur bei Eingabe von Grundwerten eine Bedeutung.
        /// </summary>
        public static double MinimaleRegendauer
        {
            get
            {
                return 5.0;
            }
        }

        /// <summary>
        /// Aus technischen Gründen (Wiedergewinnungszeit) kann die Regendauer von 720 Minuten
        /// nach oben nicht überschritten werden. 
        /// </summary>
        public static double MaximaleRegendauer
        {
            get
            {
                return 720.0;
            }
        }

        /// <summary>
        /// Methode zum Prüfen, ob die Dauerstufe Grundwert ist.
        /// </summary>
        /// <param name="berechnung">Berechnungsansatz.</param>
        /// <param name="dauerstufe">Dauerstufe.</param>
        /// <returns>True, wenn die Dauerstufe Grundwert ist.</returns>
        /// <remarks>Obwohl die Dauerstufe 15 Minuten und die Dauerstufe 60 Minuten Grundwert sind,
        /// können zu diesen Dauerstufen keine Raster abgerufen werden, da in der Geodatabase die
        /// Regenhöhen (und der Index) nicht gespeichert werden.</remarks>
        public static bool IstGrundwert(Berechnung berechnung, double dauerstufe)
        {
            bool ret = false;
            if (dauerstufe == 15.0 || dauerstufe == 60.0)
            {
                //Grundwert
                ret = true;
            }
            else if (dauerstufe == 24 * 60)
            {
                //Grundwert ohne Umrechnung verwendet
                ret = berechnung != Berechnung.RegenwerteDIN1986;
            }
            else if (dauerstufe == 72 * 60)
            {
                //Grundwert ohne Umrechnung verwendet
                ret = berechnung == Berechnung.Regenwerte;
            }

            return ret;
        }

        /// <summary>
        /// Zeit- und Beschriftungsmapping.
        /// </summary>
        /// <param name="dauerInMinuten">Dauerstufe in Minuten.</param>
        /// <param name="dauer">Dauerstufe.</param>
        /// <param name="einheit">Beschriftung Einheit.</param>
        public static void GetDauerUndBeschreibung(double dauerInMinuten, out double dauer, out string einheit)
        {
            if (IsVordefiniert(dauerInMinuten))
            {
                if (dauerInMinuten < 120.0)
                {
                    einheit = minute;
                    dauer = dauerInMinuten;
                }
                else
                {
                    einheit = stunde;
                    dauer = dauerInMinuten / 60.0;
                }
            }
            else
            {
                dauer = dauerInMinuten;
                einheit = minute;
            }
        }

        /// <summary>
        /// Zeit- und Beschriftungsmapping.
        /// </summary>
        /// <param name="dauerInMinuten">Dauerstufe in Minuten.</param>
        /// <returns>Beschreibung der Dauerstufe.</returns>
        public static string GetBeschreibung(double dauerInMinuten)
        {
            if (IsVordefiniert(dauerInMinuten))
            {
                double dstufe;
                string einheit;
                GetDauerUndBeschreibung(dauerInMinuten, out dstufe, out einheit);
                return string.Format("{0} {1}", dstufe, einheit);
            }
            else if (dauerInMinuten % 60 == 0 && dauerInMinuten >= 120)
            {
                return string.Format("{0} {1}", dauerInMinuten / 60.0, stunde);
            }
            else
            {
                return string.Format("{0} {1}", dauerInMinuten, minute);
            }
        }

        /// <summary>
        /// Dauerstufe aus der Beschreibung ermitteln.
        /// </summary>
        /// <param name="beschreibung">Zeichenkette.</param>
        /// <returns>Zugehörige Dauerstufe.</returns>
        public static int GetDauer(string beschreibung)
        {
            int dauer = -1;
            string einheit = null;

            GetDauerUndEinheit(beschreibung, true, ref dauer, ref einheit);

            return dauer;
        }

        /// <summary>
        /// Dauerstufe und Einheit aus der Beschreibung ermitteln.
        /// </summary>
        /// <param name="beschreibung">Zeichenkette, kann aus Dauerstufe und Einheit oder nur aus Dauerstufe bestehen.
        /// Der Parameter wird als Auswahlwert der Combobox verwendet. Die Einheit Stunden kann gesondert in Minuten ausgegeben
        /// werden.</param>
        /// <param name="toMinutes">Wenn true, dann erfolgt Rückgabe der Dauer in Minuten, andernfalls in Stunden.</param>
        /// <param name="dauer">Dauerstufenwert.</param>
        /// <param name="einheit">Einheit "min" oder "h".</param>
        /// <returns>false, wenn keine Konvertierung möglich.</returns>
        public static bool GetDauerUndEinheit(string beschreibung, bool toMinutes, ref int dauer, ref string einheit)
        {
            bool ret = false;

            string[] splt = beschreibung.Split(' ');
            int anz = splt.Count();

            if (anz == 2 || anz == 1)
            {
                try
                {
                    int zahl = Convert.ToInt32(splt[0]);

                    if (anz == 2)
                    {
                        if (splt[1] == stunde)
                        {
                            ret = true;
                            if (toMinutes)
                            {
                                dauer = zahl * 60;
                                einheit = minute;
                            }
                            else
                            {
                                dauer = zahl;
                                einheit = stunde;
                            }
                        }
                        else if (splt[1] == minute)
                        {
                            ret = true;
                            dauer = zahl;
                            einheit = minute;
                        }
                    }
                    else
                    {
                        ret = true;
                        dauer = zahl;
                        einheit = minute;
                    }
                }
                catch (Exception)
                {
                }
            }

            return ret;
        }

        /// <summary>
        /// Liefert alle Beschreibungen von vordefinierten Dauerstufen in Abhängigkeit von einem Prädikat.
        /// </summary>
        /// <param name="praed">Prädikat.</param>
        /// <returns>Liste aller Dauerstufenbeschreibungen, die das Prädikat erfüllen.</returns>
        public static List<string> GetBeschreibungen(Func<int, bool> praed)
        {
            List<string> list = new List<string>();
            foreach (double dauer in DefaultStufen)
            {
                int wert = (int)dauer;
                if (praed == null || praed(wert))
                {
                    list.Add(DauerstufenManager.GetBeschreibung(wert));
                }
            }

            return list;
        }

        /// <summary>
        /// Liefert alle Beschreibungen von vordefinierten Dauerstufen.
        /// </summary>
        /// <returns>Liste aller Dauerstufenbeschreibungen.</returns>
        public static List<string> GetAlleBeschreibungen()
        {
            return GetBeschreibungen(null);
        }

        /// <summary>
        /// Liefert alle Grundwert-Dauerstufen.
        /// </summary>
        /// <param name="berechnung">Berechnung.</param>
        /// <returns>Liste von Dauerstufen.</returns>
        public static IEnumerable<double> GetGrundwertStufen(Berechnung berechnung)
        {
            return DefaultStufen.Where(i => IstGrundwert(berechnung, i));
        }

        /// <summary>
        /// Test, ob die Regendauer vordefiniert ist.
        /// </summary>
        /// <param name="dauer">Regendauer in Minuten.</param>
        /// <returns>True, wenn sie vordefiniert ist.</returns>
        public static bool IsVordefiniert(double dauer)
        {
            return DefaultStufen.Count(d => Math.Abs(d - dauer) < 1e-8) > 0;
        }

        private static readonly string stunde = "h";
        private static readonly string minute = "min";
    }
}
