/*
 * Wizard page that collects the license number, customer number, e-mail and phone, checks the
 * first three in that order, and on success writes them to two text files before moving on to the
 * data-send page. The first failed check shows its message, puts focus back on that field and
 * returns false, so no file is written unless all checks pass. The phone number is never checked
 * and may be empty.
 */
using System.Windows.Forms;
using System.IO;
using System.Xml.Serialization;
using System.Text.RegularExpressions;

namespace FenbeFen
{
    /// <summary>
    /// Eingabe der Lizenznummer sowie der zusätzlichen Kundenangaben.
    /// </summary>
    public partial class PageKontaktdaten : BasisSeite
    {

        #region Constructor

        /// <summary>
        /// Konstruktor
        /// </summary>
        public PageKontaktdaten() : base()
        {
            InitializeComponent();
        }
        #endregion Constructor

        #region Methods

        /// <summary>
        /// Seite vorbereiten
        /// </summary>
        public override void Init()
        {
            base.Init();
            // Focus goes to the license field as the first input of the page.
            this.txtLizenz.Focus();
        }

        /// <summary>
        /// Erforderliche Datei erzeugen und gleichzeitig die Eingaben kontrollieren
        /// </summary>
        /// <returns></returns>
        public override bool Next()
        {
            #region Kontrolle der Eingaben
            // Lizenznummer kontrollieren
            Regex names = new Regex("^[a-zA-Z]{2,2}.[0-9]{4,4}$");
            // The pattern needs exactly two letters, any single character, then four digits:
            // "AB-1234" and "AB.1234" pass, while "AB1234" fails because it is one character
            // short.
            if (!names.IsMatch(txtLizenz.Text))
            {
                MessageBox.Show(Properties.Resources.IllegaleLizenznummer, Properties.Resources.UeberschriftMeldungen);
                txtLizenz.Focus();
                return false;
            }

            // Kundennummer
            if (txtKundennummer.Text.Length == 0)
            {
                MessageBox.Show(Properties.Resources.KundennummerFehlt, Properties.Resources.UeberschriftMeldungen);
                txtKundennummer.Focus();
                return false;
            }

            // EMail
            Regex EmailPattern = new Regex(@"^(?(\"")(\"".+?\""@)|(([0-9a-zA-Z]((\.(?!\.))|[-!#\$%&'\*\+/=\?\^`\{\}\|~\w])*)(?<=[0-9a-zA-Z])@))(?(\[)(\[(\d{1,3}\.){3}\d{1,3}\])|(([0-9a-zA-Z][-\w]*[0-9a-zA-Z]\.)+[a-zA-Z]{2,16}))$");
            // An empty e-mail does not match the pattern, so the address is required, while the
            // customer number above is only tested for being non-empty.
            if (!EmailPattern.IsMatch(txtEmail.Text))
            {
                MessageBox.Show(Properties.Resources.IllegaleEmail, Properties.Resources.UeberschriftMeldungen);
                txtEmail.Focus();
                return false;
            }
            #endregion Kontrolle der Eingaben

            #region Dateien erzeugen
            // Lizenznummer
            using (StreamWriter w = new StreamWriter(Program.State.Lizenzpfad + "Lizenznummer.txt"))
            {
                // Each file starts with a fixed header line followed by the values, one per line;
                // an existing file is overwritten.
                w.WriteLine("EVDANIA Lizenznummer");
                w.WriteLine(txtLizenz.Text);
            }

            // Kundeninforation
            using (StreamWriter w = new StreamWriter(Application.UserAppDataPath + "\\KundenInfo.txt"))
            {
                // This file goes to the per-user application data folder, not to the license path
                // used above.
                w.WriteLine("EVDANIA Kundeninformation");
                w.WriteLine(txtKundennummer.Text);
                w.WriteLine(txtEmail.Text);
                w.WriteLine(txtTelefon.Text);
            }
            #endregion Dateien erzeugen

            // Reached only after both files have been closed by their using blocks.
            ShowPage(form.pageDatenSenden);
            return true;
        }

        /// <summary>
        /// Zur vorhergehenden Seite wechseln
        /// </summary>
        /// <returns></returns>
        public override bool Previous()
        {
            ShowPage(form.pageCodeFestlegen);
            return true;
        }
        #endregion Methods
    }
}
