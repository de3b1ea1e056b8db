/*
 * Draws the colour legend for one duration and return period: when a new KOSTRAKlassenListe is
 * assigned, the header labels show duration and return period, all 18 legend rows are hidden, and
 * one row is filled and shown per inner class of the list. KostraRaster is stored, but its changes
 * redraw nothing.
 */
using Evdania.Kostra.Common;
using KostraSOLNEREX.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Evdania.Kostra.KostraSOLNEREX.Controls
{
    /// <summary>
    /// Anzeige der Legende für eine Spalte der Ergebnisausgabe
    /// </summary>
    public partial class CtlLegende : UserControl
    {
        /// <summary>
        /// Assigning this property is the only trigger that rebuilds the legend.
        /// </summary>
        public static readonly DependencyProperty KOSTRAKartenIntervalsProperty = DependencyProperty.Register
           ("KOSTRAKartenIntervals", typeof(KOSTRAKlassenListe), typeof(CtlLegende), new PropertyMetadata(new KOSTRAKlassenListe(), PropertyChangedDep));

        public static readonly DependencyProperty KostraRasterProperty = DependencyProperty.Register
          ("KostraRaster", typeof(KostraRasterShape), typeof(CtlLegende), new PropertyMetadata(new KostraRasterShape(), PropertyChangedDep));

        public CtlLegende()
        {
            InitializeComponent();
        }

        protected virtual void PropertyChanged(DependencyPropertyChangedEventArgs args)
        {
            if (args.Property.Name == "KOSTRAKartenIntervals")
            {
                if (KOSTRAKartenIntervals == null)
                {
                    return;
                }
                // Dauerstufe is a string of minutes and must parse as an integer. Durations above
                // 60 are shown in whole hours by integer division, e.g. 120 gives "2 h" and 90
                // gives "1 h", while 60 stays "60 min".
                var dauerstufeMin = int.Parse(KOSTRAKartenIntervals.Dauerstufe);

                var vh = dauerstufeMin > 60 ? dauerstufeMin / 60 : dauerstufeMin;
                lblDauerstufe.Content = vh + " " + (dauerstufeMin > 60 ? "h" : "min");
                lblWKZ.Content = KOSTRAKartenIntervals.Wiederkehrzeit + " a";
                // Hiding every row first makes rows left over from a longer previous list
                // disappear.
                var zeilen = TreeHelper.FindChildren<CtlZelleLegende>(grid);
                foreach (CtlZelleLegende zeile in zeilen)
                {
                    zeile.Visibility = Visibility.Hidden;
                }
                var lab = zeilen.ToList();

                // Farben für abwechselnde Klassen-Zeilen
                SolidColorBrush alternateBrush = new SolidColorBrush(Colors.WhiteSmoke);

                // The first and last entries of the list are skipped and entry i fills row i-1, so
                // the 18 rows hold a list of up to 20 entries.
                for (int i = 1; i < KOSTRAKartenIntervals.Count - 1; i++)
                {
                    var colIt = KOSTRAKartenIntervals[i];

                    // Text: > 0 - <= 20 mm
                    lab[i - 1].LegendenText = string.Format("> {0}" + " bis ≤ {1} " + "mm", colIt.IntervalStart, colIt.IntervalEnd);

                    lab[i - 1].Visibility = System.Windows.Visibility.Visible;

                    // The tooltip names the same colour via ColorHelpers.
                    lab[i - 1].RectangleColor = new SolidColorBrush(
                        Color.FromRgb(colIt.Farbe.R, colIt.Farbe.G, colIt.Farbe.B));
                    lab[i - 1].ToolTipText = ColorHelpers.GetKnownColorName(Color.FromRgb(colIt.Farbe.R, colIt.Farbe.G, colIt.Farbe.B));
                    lab[i - 1].Background = i % 2 == 0 ? alternateBrush : Brushes.White;
                }
            }
        }

        protected static void PropertyChangedDep(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            (obj as CtlLegende).PropertyChanged(args);
        }

        public KOSTRAKlassenListe KOSTRAKartenIntervals
        {
            get
            {
                return (KOSTRAKlassenListe)GetValue(KOSTRAKartenIntervalsProperty);
            }
            set
            {
                SetValue(KOSTRAKartenIntervalsProperty, value);
            }
        }

        public KostraRasterShape KostraRaster
        {
            get
            {
                return (KostraRasterShape)GetValue(KostraRasterProperty);
            }
            set
            {
                SetValue(KostraRasterProperty, value);
            }
        }
    }
}
