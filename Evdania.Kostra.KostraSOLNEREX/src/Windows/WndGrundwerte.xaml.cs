/*
 * Shows the base values of a grid cell (hN for 15 min, 60 min, 24 h and 72 h at T = 1 a and
 * 100 a) for editing. OK (KostraCommands.Apply) writes the edited values into the Grunddaten,
 * which marks them as individual values, Reset loads the SOLNEREX defaults; both close with
 * DialogResult true, so the calling dialog recomputes its rain values. Cancel changes nothing.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Evdania.Kostra.KostraSOLNEREX.Common;
using KostraSOLNEREX.Data;

namespace Evdania.Kostra.KostraSOLNEREX.Windows
{
    /// <summary>
    /// Interaktionslogik für WndGrundwerte.xaml
    /// </summary>
    public partial class WndGrundwerte : Window
    {
        private readonly Grunddaten m_grunddaten;

        public WndGrundwerte(Grunddaten grunddaten, GrundSchluessel schluessel)
        {
            m_grunddaten = grunddaten;
            InitializeComponent();
            lblTitel.Content = string.Format(lblTitel.Content.ToString(), schluessel.GetBeschreibung(false));
            DataContext = grunddaten;

            CommandBindings.Add(new CommandBinding(KostraCommands.Apply, ExecuteApply));
            CommandBindings.Add(new CommandBinding(KostraCommands.Reset, ExecuteReset));
        }

        /// <summary>
        /// Lädt die SOLNEREX-Vorgaben und schließt, damit der Dialog neu rechnet.
        /// </summary>
        private void ExecuteReset(object sender, ExecutedRoutedEventArgs e)
        {
            m_grunddaten.ResetToSOLNEREXVorgaben();
            DialogResult = true;
        }

        /// <summary>
        /// Übernimmt die Eingaben; bei einer ungültigen Zahl bleibt das Fenster offen.
        /// </summary>
        private void ExecuteApply(object sender, ExecutedRoutedEventArgs e)
        {
            bool fehler = false;
            foreach (TextBox txt in gridGrundwerte.Children.OfType<TextBox>())
            {
                BindingExpression binding = txt.GetBindingExpression(TextBox.TextProperty);
                if (binding.IsDirty)
                    binding.UpdateSource();
                fehler |= Validation.GetHasError(txt);
            }
            if (!fehler)
            {
                DialogResult = true;
            }
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.F1)
                Help.Instance.ShowHelp(HelpIds.GrundwerteDialog);
        }
    }
}
