using System;
using System.Linq;
using Evdania.Kostra.Common;

namespace KostraSOLNEREX.Data
{
    /// <summary>
    /// Berechnet Niederschlagshöhen hN und -spenden rN für beliebige Dauerstufen und Wiederkehrzeiten
    /// aus den Grundwerten eines Rasterfeldes (T = 1 a und T = 100 a je Grundwert-Dauerstufe).
    /// </summary>
    public class RegenSpendenFactory
    {
        /// <summary>
        /// Ohne Dauerstufen gelten DauerstufenManager.DefaultStufen, ohne Wiederkehrzeiten die
        /// Wiederkehrzeiten.StandardWiederkehrzeiten.
        /// </summary>
        public static RegenSpenden GetRegenSpenden(Grunddaten grunddaten, double[] wiederkehrzeiten, double[] dauern)
        {
            RegenSpenden regenSpenden = new RegenSpenden(dauern ?? DauerstufenManager.DefaultStufen);
            double[] werte1a = grunddaten.GetGrundwerteWiederkehrzeit(EWiederkehrzeit.Jaehrlich);
            double[] werte100a = grunddaten.GetGrundwerteWiederkehrzeit(EWiederkehrzeit.AlleHundertJahre);

            foreach (double wiederkehrzeit in wiederkehrzeiten ?? Wiederkehrzeiten.StandardWiederkehrzeiten)
            {
                RegenWertListe liste = new RegenWertListe(wiederkehrzeit);
                foreach (double dauer in regenSpenden.Dauern)
                {
                    liste.Add(new RegenWert(dauer, GetHoehe(werte1a, werte100a, dauer, wiederkehrzeit)));
                }
                regenSpenden.Regenwerte.Add(liste);
            }
            return regenSpenden;
        }

        /// <summary>
        /// Niederschlagshöhe hN = u + w * ln T in mm. Die Grundwerte stehen in der Reihenfolge der
        /// Grundwert-Dauerstufen des DauerstufenManagers (15, 60, 1440, 4320 min). Von 5 bis 60 min
        /// verläuft u hyperbolisch, w doppelt-logarithmisch; darüber u und w doppelt-logarithmisch
        /// zwischen den benachbarten Grundwert-Dauerstufen. Unter der minimalen Regendauer und über
        /// der letzten Grundwert-Dauerstufe bleibt hN 0.
        /// </summary>
        public static double GetHoehe(double[] werte1a, double[] werte100a, double fDauerMittelIntervall, double fT)
        {
            double[] stufen = DauerstufenManager.GetGrundwertStufen(Berechnung.Regenwerte).ToArray();
            double fLogT = Math.Log(fT);
            double fH1a = 0;
            double fH100a = 0;

            if( fDauerMittelIntervall >= DauerstufenManager.MinimaleRegendauer && fDauerMittelIntervall <= 60 )
            {
                double D = fDauerMittelIntervall;
                // Parameter Regression
                double H01 = werte1a[0];
                double H15 = werte1a[1];
                double M = (werte100a[0] - H01) / (Math.Log(100));
                double N1 = Math.Log((werte100a[1] - H15) / (Math.Log(100)));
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
            }

            for (int i = 1; i < stufen.Length - 1; i++)
            {
                if( fDauerMittelIntervall > stufen[i] && fDauerMittelIntervall <= stufen[i + 1])
                {
                    // Parameter Regression zwischen stufen[i] und stufen[i + 1]
                    double H15 = werte1a[i];
                    double H120 = werte1a[i + 1];
                    double H15100 = werte100a[i];
                    double H120100 = werte100a[i + 1];
                    double M = (H15100 - H15) / (Math.Log(100));
                    double M1 = (H120100 - H120) / (Math.Log(100));
                    double N = (Math.Log(H120) - Math.Log(H15)) / (Math.Log(stufen[i + 1]) - Math.Log(stufen[i]));
                    double LN_O = Math.Log(H15) - (N * Math.Log(stufen[i]));
                    double NN = (Math.Log(M1) - Math.Log(M)) / (Math.Log(stufen[i + 1]) - Math.Log(stufen[i]));
                    double LN_O1 = Math.Log(M) - (NN * Math.Log(stufen[i]));
                    double H_E = Math.Exp(LN_O +( N * Math.Log(fDauerMittelIntervall)));
                    double H_E1 = Math.Exp(LN_O1 + (NN * Math.Log(fDauerMittelIntervall)));

                    fH1a = H_E;
                    fH100a = H_E1;
                }
            }
            return fH1a + (fH100a * fLogT);
        }
    }
}
