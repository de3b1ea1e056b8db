/*
 * Pairs a duration with a WKZ number as a lookup key. Equality compares both integer fields, and
 * the hash XORs them, so equal keys always hash alike: Dauer 60 and WKZ 5 give 60 ^ 5 = 57.
 */
using System;

namespace KostraSOLNEREX.Data
{
    /// <summary>
    /// KostraKartenMittelWerteKey.
    /// </summary>
    public class KostraKartenMittelWerteKey : IEquatable<KostraKartenMittelWerteKey>
    {
        public int Dauer;
        public int WKZ;

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="KostraKartenMittelWerteKey"/> Klasse.
        /// </summary>
        public KostraKartenMittelWerteKey(int dauer, int wkz)
        {
            Dauer = dauer;
            WKZ = wkz;
        }

        public bool Equals(KostraKartenMittelWerteKey other)
        {
            return Dauer == other.Dauer && WKZ == other.WKZ;
        }

        public override int GetHashCode()
        {
            return Dauer.GetHashCode() ^ WKZ.GetHashCode();
        }
    }
}
