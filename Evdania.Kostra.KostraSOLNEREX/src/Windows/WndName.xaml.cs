/*
 * Asks for one text, such as the name of a table schema or a new duration or return period. The
 * validator gets the text and answers an error message, or null when the text is accepted; OK stays
 * off while it answers a message. Value holds the accepted text.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Evdania.Kostra.KostraSOLNEREX.Windows
{
    /// <summary>
    /// Eingabe eines Namens oder Wertes
    /// </summary>
    public partial class WndName
    {
        private readonly Func<string, object> m_validator;

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="text">Vorbelegung des Eingabefeldes</param>
        /// <param name="title">Fenstertitel</param>
        /// <param name="validator">liefert eine Fehlermeldung oder null</param>
        public WndName(string text, string title, Func<string, object> validator)
        {
            m_validator = validator;
            InitializeComponent();
            Title = title;
            txtName.Text = text;
            txtName.SelectAll();
            txtName.Focus();
        }

        /// <summary>
        /// Der bestätigte Text
        /// </summary>
        public object Value { get; private set; }

        private object Pruefe()
        {
            return m_validator == null ? null : m_validator(txtName.Text);
        }

        private void txtName_TextChanged(object sender, TextChangedEventArgs e)
        {
            object fehler = Pruefe();
            tbFehler.Text = fehler == null ? string.Empty : fehler.ToString();
            btOK.IsEnabled = fehler == null;
        }

        private void btOK_Click(object sender, RoutedEventArgs e)
        {
            if (Pruefe() != null)
                return;
            Value = txtName.Text;
            DialogResult = true;
        }
    }
}
