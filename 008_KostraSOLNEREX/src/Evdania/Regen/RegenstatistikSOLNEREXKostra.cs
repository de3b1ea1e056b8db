using System;
using KostraSOLNEREX.Calculation;
using Evdania.Kostra.Common;

namespace Evdania.Regen
{
	/// Summary description for RegenstatistikSOLNEREXKostra.
	internal class RegenstatistikSOLNEREXKostra : Regenstatistik
	{
		public RegenstatistikSOLNEREXKostra( 	long		lRegendauer,
									double		fT,
									double		lDeltaT,
									int			lAnzInterv,
									double[]	werte1a,
									double[]	werte100a)
			:base(lRegendauer, fT, lDeltaT)
		{
			m_werte1a = werte1a;
			m_werte100a = werte100a;
		}


		#region Public methods
		public void Create ()
		{
			double			fDauerMittelIntervall = 0;
			double			fLogT = 0;
			double			fH1a;
			double			fH100a;

			int k = 0;
			fDauerMittelIntervall = m_iDeltaT;
			for (k = 0; k < m_iIntervalle; k++)
			{
				fLogT = Math.Log(m_fT);
				if( fDauerMittelIntervall >= 5 && fDauerMittelIntervall <= 60 )
				{
					double D = fDauerMittelIntervall;
					// Parameter Regression
					double H01 = m_werte1a[0];
					double H15 = m_werte1a[1];
					double M = (m_werte100a[0] - H01) / (Math.Log(100));
					double N1 = Math.Log((m_werte100a[1] - H15) / (Math.Log(100)));
					double N = (N1 - Math.Log(M)) / (Math.Log(60) - Math.Log(15));
					double LN_O = Math.Log(M) - (N * Math.Log(15));
					double O = Math.Exp(LN_O);
					double h15_0 = H15 - H01;
					double R = ((h15_0) / (4 * H01 - H15));
					double t = 60 * R;
					double H01_ = H01 * ((15 + t) / 15);
					double H_ = H01_ * (D / (D + t));

					// Exponentialfunktion symetrischer Bereich
					double lnO = Math.Log(O) +(N * Math.Log(D));
					double H_E = Math.Exp(lnO);

					fH1a = H_;
					fH100a = H_E;
					m_alHn[k] = (object)(( fH1a + (fH100a * fLogT)));
				}

				if( fDauerMittelIntervall > 60 && fDauerMittelIntervall <= 720)
				{
					// Parameter Regression
					double H15 = m_werte1a[1];
					double H120 = m_werte1a[2];
					double H15100 = m_werte100a[1];
					double H120100 = m_werte100a[2];
					double M = (H15100 - H15) / (Math.Log(100));
					double M1 = (H120100 - H120) / (Math.Log(100));
					double N = (Math.Log(H120) - Math.Log(H15)) / (Math.Log(720) - Math.Log(60));
					double LN_O = Math.Log(H15) - (N * Math.Log(60));
					double NN = (Math.Log(M1) - Math.Log(M)) / (Math.Log(720) - Math.Log(60));
					double LN_O1 = Math.Log(M) - (NN * Math.Log(60));
					double H_E = Math.Exp(LN_O +( N * Math.Log(fDauerMittelIntervall)));
					double H_E1 = Math.Exp(LN_O1 + (NN * Math.Log(fDauerMittelIntervall)));

					// Totalwert an der Stelle H1,5 bzw. 1,120
					fH1a = H_E;
					fH100a = H_E1;
					m_alHn[k] = (object)(((fH1a + (fH100a * fLogT))));
				}
				fDauerMittelIntervall +=m_iDeltaT;
			}
		}
		// Public methods ---------------------------------------------------------------
		#endregion

	}
}
