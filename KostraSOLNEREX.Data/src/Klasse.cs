/*
 * Holds a duration with a lower and an upper bound, interpolates linearly between them, and clones
 * itself by copying all three values.
 */
using System;

namespace KostraSOLNEREX.Data
{
    public class Klasse : ICloneable
    {
        public double GrenzeOben { get; }

        public double GrenzeUnten { get; }

        public int Dauer { get; }

        public Klasse(int dauer, double grenzeUnten, double grenzeOben)
        {
            Dauer = dauer;
            GrenzeUnten = grenzeUnten;
            GrenzeOben = grenzeOben;
        }

        /// <summary>
        /// A factor of 0 yields GrenzeUnten and 1 yields GrenzeOben; bounds 10 and 20 with factor
        /// 0.25 give 10 + 0.25*10 = 12.5. Values outside 0..1 are not clamped and extrapolate.
        /// </summary>
        public double CalculateWert(double klassenfaktor)
        {
            var delta = GrenzeOben - GrenzeUnten;
            return GrenzeUnten + klassenfaktor*delta;
        }

        public object Clone()
        {
            return new Klasse(Dauer, GrenzeUnten, GrenzeOben);
        }
    }
}
