/*
 * One colour class of the KOSTRA map: values above IntervalStart up to IntervalEnd get Farbe.
 * KOSTRAKlassenListe holds the classes of one duration and return period in ascending order.
 */
using System.Collections.Generic;
using System.Drawing;

namespace KostraSOLNEREX.Data
{
    public class KOSTRAKlasse
    {
        public KOSTRAKlasse(Color farbe, double intervalStart, double intervalEnd)
        {
            Farbe = farbe;
            IntervalStart = intervalStart;
            IntervalEnd = intervalEnd;
        }

        public Color Farbe { get; }

        public double IntervalStart { get; }

        public double IntervalEnd { get; }
    }

    public class KOSTRAKlassenListe : List<KOSTRAKlasse>
    {
        /// <summary>
        /// Dauerstufe in Minuten.
        /// </summary>
        public string Dauerstufe { get; set; }

        /// <summary>
        /// Wiederkehrzeit in Jahren.
        /// </summary>
        public string Wiederkehrzeit { get; set; }

        /// <summary>
        /// Farbe der ersten Klasse, deren Ende den Wert erreicht; Werte unter der ersten Klasse
        /// erhalten deren Farbe, Werte über der letzten die Farbe der letzten.
        /// </summary>
        public Color GetColorForValue(double value)
        {
            foreach (KOSTRAKlasse klasse in this)
            {
                if (value <= klasse.IntervalEnd)
                    return klasse.Farbe;
            }
            return Count > 0 ? this[Count - 1].Farbe : Color.Empty;
        }
    }
}
