/*
 * Base for rain statistics that split a duration into equal intervals and keep one depth value per
 * interval in m_alHn. A derived class such as RegenstatistikSOLNEREXKostra fills the list, and the
 * public methods transform it in place. DifferenzHnGesamt turns cumulative depths into increments
 * per interval. UmkehrungEuler2 and UmkehrungSonderform reverse a leading block of intervals to
 * move the peak.
 */
using System;
using System.Collections;
using System.Linq;

namespace KostraSOLNEREX.Calculation
{
    /// <summary>
    /// Summary description for Regenstatistik.
    /// </summary>
    public abstract class Regenstatistik
    {
        #region Protected Fields
        protected double m_fN;
        protected double m_fT;
        protected long m_lRegendauer;
        protected double m_fDeltaT;
        protected double[] m_werte1a;
        protected double[] m_werte100a;
        protected int m_iIntervalle;
        protected ArrayList m_alHn;
        #endregion

        #region Konstruktor
        /// <summary>
        /// Init runs inside the base constructor, so the list already has its full size, filled
        /// with zeros, before a derived constructor body runs.
        /// </summary>
        public Regenstatistik(long lRegendauer, double fT, double fDeltaT)
        {
            m_lRegendauer = lRegendauer;
            m_fT = fT;
            m_fDeltaT = fDeltaT;

            Init();
        }
        #endregion

        #region Public Properties
        public ArrayList ArrListHn
        {
            get { return m_alHn; }
        } 

        public double[] NiederschlagPerIntervall
        {
            // Every element must be a boxed double, because Cast<double> throws on any other type.
            get { return m_alHn.Cast<double>().ToArray(); }
        }
        #endregion

        #region Private Methods
        private void Init()
        {
            // Holds the reciprocal of T, or 0 when T is 0.
            m_fN = (m_fT != 0) ? (1 / m_fT) : 0;
            // For example, 60 min with a step of 5 min gives 12 intervals. The guard checks the
            // truncated step, so a step below 1, such as 0.5, gives 0 intervals.
            m_iIntervalle = ((int)m_fDeltaT != 0) ? (int)Math.Round(m_lRegendauer / m_fDeltaT) : 0;
            m_alHn = new ArrayList(m_iIntervalle);

            for (int i = 0; i < m_iIntervalle; i++)
                m_alHn.Add(0.0);
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Replaces the list with the increments between neighbouring entries, and the first entry
        /// is kept as it is. For example, the cumulative values [2, 5, 9] become [2, 3, 4].
        /// </summary>
        public virtual void DifferenzHnGesamt()
        {
            // Berechnung der Differenzen der Blockwerte
            int i = 0;
            double fH = 0.0;
            ArrayList alD = new ArrayList(m_iIntervalle);

            // Init
            for (i = 0; i < m_iIntervalle; i++)
                alD.Add(0.0F);

            for (i = 0; i < alD.Count; i++)
            {
                if (i == 0)
                {
                    fH = (double)m_alHn[i];
                    alD[i] = fH;
                }
                else
                {
                    fH = (double)m_alHn[i] - (double)(m_alHn[i - 1]);
                    alD[i] = fH;
                }
            }
            // Ergebnisliste wird im Memeber kopiert
            m_alHn = alD;
        }

        public void UmkehrungEuler2()
        {
            int i = 0;
            int iAnzUmkehrung = 0;
            double fH = 0.0;

            #region Anzahl der Intervalle, die Invertiert werden soll ermitteln
            // With 3 or 4 intervals, the first 2 are reversed. With 1 or 2 intervals, none are
            // reversed. Otherwise a third is reversed, rounded down, so 12 intervals reverse 4.
            // Zero intervals also end at 0.
            switch (m_iIntervalle)
            {
                case 3:
                case 4:
                    iAnzUmkehrung = 2;
                    break;
                case 1:
                case 2:
                    break;
                default:
                    iAnzUmkehrung = m_iIntervalle / 3;
                    break;
            }
            #endregion

            // Invertierung ==================================

            for (i = 0; i < iAnzUmkehrung / 2; i++)
            {
                // The loop swaps from both ends of the leading block, so with 4 entries, [a, b, c,
                // d, e] becomes [d, c, b, a, e].
                fH = (double)m_alHn[i];
                m_alHn[i] = m_alHn[iAnzUmkehrung - 1 - i];
                m_alHn[iAnzUmkehrung - 1 - i] = fH;
            }
        }

        /// <summary>
        /// Reverses the first spitzeBei entries, which moves the former first value to position
        /// spitzeBei counting from 1. For example, spitzeBei 3 turns [a, b, c, d] into [c, b, a,
        /// d].
        /// </summary>
        public void UmkehrungSonderform(int spitzeBei)
        {
            //Intervall bisher immer bei 1. Position
            //ist keins eingestellt, Intervall bleibt also bei 1. Position
            if (spitzeBei == 0 || spitzeBei == 1 || spitzeBei > m_alHn.Count)
                return;

            // The reversed block is built in a separate array, because writing in place would
            // overwrite entries before they are read.
            double[] temp = new double[spitzeBei];

            for (int i = 0; i < spitzeBei; i++)
                temp[i] = (double)m_alHn[spitzeBei - i - 1];

            for (int i = 0; i < spitzeBei; i++)
                m_alHn[i] = temp[i];
        } 
        #endregion
    }
}
