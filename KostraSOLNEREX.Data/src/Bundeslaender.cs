using System.Collections.Generic;

namespace KostraSOLNEREX.Data
{
    /// <summary>
    /// Klasse zum Mapping der Bundesländernamen auf Enumerations und Kürzel.
    /// </summary>
        /// <remarks>Ist ein Singleton.</remarks>
    internal class Bundeslaender
    {
        /// <summary>
        /// Dictionary, das die Abkürzung enthält.
        /// </summary>
        private Dictionary<string, Bundesland> dictLaender = new Dictionary<string, Bundesland>();
        /// <summary>
        /// Dictionary als Gegenstück zu dictLaender.
        /// </summary>
        private Dictionary<Bundesland, string> dictKuerzel = new Dictionary<Bundesland, string>();

        /// <summary>
        /// Die einzige Instanz.
        /// </summary>
        private static Bundeslaender bundeslaender = new Bundeslaender();

        /// <summary>
        /// Privater Konstruktor, initialisiert die Dictionary-Objekte.
        /// </summary>
        private Bundeslaender()
        {
            this.Init();
        }

        /// <summary>
        /// Liefert das Bundesländerobjekt.
        /// </summary>
        /// <returns>Die Bundesländerinstanz.</returns>
        public static Bundeslaender Instance()
        {
            return bundeslaender;
        }

        /// <summary>
        /// Liefert das Bundesland.
        /// </summary>
        /// <param name="kuerzel">Kürzel aus dem SOLNEREX-Rasterkataster.</param>
        /// <param name="bundesland">Bundesland</param>
        /// <returns>True, wenn das Bundesland ermittelt werden konnte.</returns>
        public bool GetBundesland(string kuerzel, out Bundesland bundesland)
        {
            var ret = false;
            if (!string.IsNullOrEmpty(kuerzel))
            {
                if (this.dictLaender.TryGetValue(kuerzel, out bundesland))
                {
                    ret = true;
                }
            }
            else
            {
                bundesland = Bundesland.NichtDefiniert;
            }

            return ret;
        }

        /// <summary>
        /// Liefert das Kürzel des Bundeslands.
        /// </summary>
        /// <param name="bl">Bundesland</param>
        /// <returns>Das Kürzel des Landes.</returns>
        public string GetKuerzel(Bundesland bl)
        {
            return this.dictKuerzel[bl];
        }

        /// <summary>
        /// Prozedur zum Initialisieren der Dictionary-Objekte.
        /// </summary>
        private void Init()
        {
            this.dictLaender.Add("Bayern", Bundesland.Bayern);
            this.dictLaender.Add("Baden-Württemberg", Bundesland.BadenWuerttemberg);
            this.dictLaender.Add("Berlin", Bundesland.Berlin);
            this.dictLaender.Add("Brandenburg", Bundesland.Brandenburg);
            this.dictLaender.Add("Bremen", Bundesland.Bremen);
            this.dictLaender.Add("Hamburg", Bundesland.Hamburg);
            this.dictLaender.Add("Hessen", Bundesland.Hessen);
            this.dictLaender.Add("Mecklenburg-Vorpommern", Bundesland.MecklenburgVorpommern);
            this.dictLaender.Add("Niedersachsen", Bundesland.Niedersachsen);
            this.dictLaender.Add("Nordrhein-Westfalen", Bundesland.NordrheinWestfalen);
            this.dictLaender.Add("Rheinland-Pfalz", Bundesland.RheinlandPfalz);
            this.dictLaender.Add("Sachsen-Anhalt", Bundesland.SachsenAnhalt);
            this.dictLaender.Add("Sachsen", Bundesland.Sachsen);
            this.dictLaender.Add("Saarland", Bundesland.Saarland);
            this.dictLaender.Add("Schleswig-Holstein", Bundesland.SchleswigHolstein);
            this.dictLaender.Add("Thüringen", Bundesland.Thueringen);

            this.dictKuerzel.Add(Bundesland.Bayern, "BY");
            this.dictKuerzel.Add(Bundesland.BadenWuerttemberg, "BW");
            this.dictKuerzel.Add(Bundesland.Berlin, "BE");
            this.dictKuerzel.Add(Bundesland.Brandenburg, "BB");
            this.dictKuerzel.Add(Bundesland.Bremen, "HB");
            this.dictKuerzel.Add(Bundesland.Hamburg, "HH");
            this.dictKuerzel.Add(Bundesland.Hessen, "HE");
            this.dictKuerzel.Add(Bundesland.MecklenburgVorpommern, "MV");
            this.dictKuerzel.Add(Bundesland.Niedersachsen, "NI");
            this.dictKuerzel.Add(Bundesland.NordrheinWestfalen, "NW");
            this.dictKuerzel.Add(Bundesland.RheinlandPfalz, "RP");
            this.dictKuerzel.Add(Bundesland.SachsenAnhalt, "ST");
            this.dictKuerzel.Add(Bundesland.Sachsen, "SN");
            this.dictKuerzel.Add(Bundesland.Saarland, "SL");
            this.dictKuerzel.Add(Bundesland.SchleswigHolstein, "SH");
            this.dictKuerzel.Add(Bundesland.Thueringen, "TH");
        }
    }
}
