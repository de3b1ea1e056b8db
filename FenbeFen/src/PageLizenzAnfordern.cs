using System.Windows.Forms;

namespace FenbeFen
{
    /// <summary>
    /// Auswahl der Lizenzart. 
    /// 
    /// </summary>
    public partial class PageLizenzAnfordern : BasisSeite
    {
        #region private variables
        /// <summary>
        /// Zeigt an, ob bereits der Speicherort für Netzwerklizenzen festgelegt ist.
        /// </summary>
        private bool hasLicLocation = false;
        #endregion private variables

        #region Constructor
        /// <summary>
        /// Konstruktor
        /// </summary>
        public PageLizenzAnfordern()
            : base()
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
            // War bisher schon eine Netzlizenzanforderung vorhanden. Dann diese default auswählen
            hasLicLocation = Program.State.ReadNetzwerkDirectory().Length > 0;
            if (hasLicLocation) {
                this.rbNetzwerk.Checked = true;
            }
        }

        /// <summary>
        /// Zur nächsten Seite wechseln
        /// </summary>
        /// <returns></returns>
        public override bool Next()
        {
            // Irgendwas muss ausgewählt sein
            if (!this.rbEinzelplatz.Checked && !this.rbNetzwerk.Checked)
            {
                MessageBox.Show(Properties.Resources.LizenzartAuswaehlen, Properties.Resources.UeberschriftMeldungen);
                return false;
            }

            // Wenn bisher Lizienzart Netzwerk gespeichert war ... aber jetzt EP ausgewählt wird:
            // Rückfrage: Wirklich wechseln ?
            // Anforderungsname löschen.
            if (hasLicLocation && this.rbEinzelplatz.Checked)
            {
                if (MessageBox.Show(Properties.Resources.Wechsel2Einzelplatz, Properties.Resources.UeberschriftMeldungen, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    Program.State.DeleteLicLocation();
                }
                else
                {
                    this.rbNetzwerk.Checked = true;
                    return false;
                }
            }

            ShowPage(form.pageCodeFestlegen);
            return true;
        }

        /// <summary>
        /// Zur vorhergehenden Seite wechseln
        /// </summary>
        /// <returns></returns>
        public override bool Previous()
        {
            ShowPage(form.pageStart);
            return true;
        }
        #endregion Methods
    }
}
