/*
 * Panel with two rows of rain-intensity descriptions, parameters and values; SetBindSource makes a
 * given object the DataContext of the panel and its labels.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace Evdania.Kostra.KostraSOLNEREX.Controls
{
    /// <summary>
    /// Interaction logic for CtlRegenspendenBerechnung.xaml
    /// </summary>
    public partial class CtlRegenspendenBerechnung : UserControl
    {
        public CtlRegenspendenBerechnung()
        {
            InitializeComponent();
        }

        /// <summary>
        /// All labels are children of gbxRegenspende, so lblDPOben and lblDPUnten get the source
        /// only by inheriting the grid's DataContext.
        /// </summary>
        public void SetBindSource(object source)
        {
            this.gbxRegenspende.DataContext = source;
            this.lblDescriptionUnten.DataContext = source;
            this.lblDescriptionOben.DataContext = source;
            this.lblParameterUnten.DataContext = source;
            this.lblParameterOben.DataContext = source;
            this.lblSpendeUnten.DataContext = source;
            this.lblSpendeOben.DataContext = source;
        }
    }
}
