using System;
using KostraSOLNEREX.Calculation;
using KostraSOLNEREX.Data;
using Evdania.Kostra.Common;

namespace Evdania.Regen
{
	/// Summary description for RegenstatistikSOLNEREXKostra.
	public class RegenstatistikSOLNEREXKostra : Regenstatistik
	{
		public RegenstatistikSOLNEREXKostra( 	long		lRegendauer,
									double		fT,
									double		fDeltaT,
									int			lAnzInterv,
									double[]	werte1a,
									double[]	werte100a)
			:base(lRegendauer, fT, fDeltaT)
		{
			m_werte1a = werte1a;
			m_werte100a = werte100a;
		}


		#region Public methods
		public void Create ()
		{
			// Die Formel (u + w ln T) steht in RegenSpendenFactory.GetHoehe, über den Grundwert-
			// Dauerstufen 15, 60, 1440 und 4320 min. Die Dauer wird je Intervall berechnet statt
			// aufsummiert, damit sich kein Rundungsfehler anhäuft.
			for (int k = 0; k < m_iIntervalle; k++)
			{
				m_alHn[k] = RegenSpendenFactory.GetHoehe(m_werte1a, m_werte100a, m_fDeltaT * (k + 1), m_fT);
			}
		}
		// Public methods ---------------------------------------------------------------
		#endregion

	}
}
