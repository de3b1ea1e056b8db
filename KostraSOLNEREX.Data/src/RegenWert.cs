namespace KostraSOLNEREX.Data
{
    /// <summary>
    /// Regenwert einer Dauerstufe: Niederschlagshöhe hN und daraus die Niederschlagsspende rN.
    /// </summary>
    public class RegenWert
    {
        public RegenWert(double dauer, double hoehe)
        {
            Dauer = dauer;
            Hoehe = hoehe;
        }

        /// <summary>
        /// Dauerstufe in Minuten.
        /// </summary>
        public double Dauer { get; }

        /// <summary>
        /// Niederschlagshöhe hN in mm.
        /// </summary>
        public double Hoehe { get; }

        /// <summary>
        /// Niederschlagsspende rN in l/(s*ha): rN = hN * 166.67 / D.
        /// </summary>
        public double Spende
        {
            get { return Dauer > 0 ? Hoehe * 166.67 / Dauer : 0; }
        }
    }
}
