using System.Windows;

namespace KostraSOLNEREX.Data
{
    /// <summary>
    /// Ein Ort oder Ortsteil aus der Ortsliste mit seiner Lage in der LCC-Ebene der Karte.
    /// </summary>
    public class Ort : Location
    {
        public string Name { get; set; }
        public string Gemeinde { get; set; }
        public string Kreis { get; set; }
        public string Land { get; set; }
        public int Einwohner { get; set; }
        public bool Stadtrecht { get; set; }

        /// <summary>
        /// True for a part of a municipality (Ortslage).
        /// </summary>
        public bool Ortsteil { get; set; }

        public Point LCCKoordinate { get; set; }

        public double LCCRechtswert
        {
            get { return LCCKoordinate.X; }
        }

        public double LCCHochwert
        {
            get { return LCCKoordinate.Y; }
        }

        #region Kontrakt Location

        public override string Text1
        {
            get { return Name; }
        }

        public override string Text2
        {
            get { return Gemeinde; }
        }

        public override string Text3
        {
            get { return Kreis; }
        }

        public override string Text4
        {
            get { return Land; }
        }

        /// <summary>
        /// A part of a municipality is named together with it: "Warnemünde (Rostock)".
        /// </summary>
        public override string BerichtsName
        {
            get { return Ortsteil ? string.Format("{0} ({1})", Name, Gemeinde) : Name; }
        }

        #endregion

        public override string ToString()
        {
            return BerichtsName;
        }
    }
}
