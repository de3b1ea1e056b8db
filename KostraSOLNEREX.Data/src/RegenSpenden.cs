using System;
using System.Collections.Generic;
using System.Linq;

namespace KostraSOLNEREX.Data
{
    /// <summary>
    /// Regenhöhen und -spenden eines Rasterfeldes: eine RegenWertListe je Wiederkehrzeit, jede über
    /// dieselben Dauerstufen.
    /// </summary>
    public class RegenSpenden
    {
        public RegenSpenden(IEnumerable<double> dauern)
        {
            Dauern = new List<double>(dauern);
            Regenwerte = new List<RegenWertListe>();
        }

        public List<double> Dauern { get; }

        public List<RegenWertListe> Regenwerte { get; }

        /// <summary>
        /// Liste zur Jährlichkeit oder null, wenn sie nicht berechnet wurde.
        /// </summary>
        public RegenWertListe GetRegenwertListe(double jaehrlichkeit)
        {
            return Regenwerte.FirstOrDefault(l => Math.Abs(l.Jaehrlichkeit - jaehrlichkeit) < 1e-8);
        }
    }
}
