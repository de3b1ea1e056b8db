/*
 * Main wizard window: it hosts one page control at a time in panelInhalt and draws a column of up
 * to five step squares on the left panel. Next and Previous ask currentPage first and move
 * AktuellerSchritt only when the page returns true. When the window is first shown, it copies
 * configuration values into Program.State, initialises Program.Lizenz, refreshes the license state
 * and runs Prepare. It then decides whether a reset is offered, initialises the start page and
 * fills contact fields from two optional text files. Program.retCode records how the wizard ended,
 * and FormClosing asks for confirmation only while it is still -1.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Globalization;

namespace FenbeFen
{
    public partial class FrmMain : Form
    {
        /// <summary>
        /// The Next, Previous, Help and Remove handlers call it without a null check, so it must be
        /// set before any of these buttons is used.
        /// </summary>
        internal BasisSeite currentPage;

        /// <summary>
        /// Every page is created once with the form and reused, so what was typed in a page
        /// survives moving back and forth.
        /// </summary>
        internal PageStart pageStart = new PageStart();
        internal PageLizenzAnfordern pageLizenzAnfordern = new PageLizenzAnfordern();
        internal PageLizenzVerwenden pageLizenzVerwenden = new PageLizenzVerwenden();
        internal PageLizenzinformation pageLizenzinformation = new PageLizenzinformation();
        internal PageCodeFestlegen pageCodeFestlegen = new PageCodeFestlegen();
        internal PageKontaktdaten pageKontaktangaben = new PageKontaktdaten();
        internal PageDatenSenden pageDatenSenden = new PageDatenSenden();
        internal PageAktivierung pageAktivierung = new PageAktivierung();
        internal PageEnde pageEnde = new PageEnde();
        /// <summary>
        /// Set in FrmMain_Shown: always true when ResetImmerZulassen is set, otherwise only when
        /// the license status is LizenzFehlerhaft.
        /// </summary>
        internal Boolean resetMoeglich;
        internal PageReset pageReset = new PageReset();
        internal String pfadLizenzdatei = "";
        internal Boolean useLicLocation;

        private int anzahlSchritte;
        private int aktuellerSchritt;
        /// <summary>
        /// One entry per step square, drawn from top to bottom in list order.
        /// </summary>
        private List<Rect> rechteckListe;
        private Bitmap hintergrund;
        
        private class Rect
        {
            public Color Farbe;
            public bool Sichtbar;
            
            public Rect() { }
        }


        public FrmMain()
        {
            InitializeComponent();
            Text = String.Format("{0} - {1}  {2}", Text, Program.configreader.ProgrammBezeichnung, Program.configreader.ProgrammVersion);

            pageStart.Formular = this;
            bool erstes = true;
            hintergrund = new Bitmap(panelLinks.Width, panelLinks.Height - pictureEvdania.Height);
            lblVersion.Text = Help.Version();

            // Exactly five entries, so at most five steps can be shown; a larger AnzahlSchritte
            // still shows five.
            rechteckListe = new List<Rect>(5);
            rechteckListe.Add(new Rect());
            rechteckListe.Add(new Rect());
            rechteckListe.Add(new Rect());
            rechteckListe.Add(new Rect());
            rechteckListe.Add(new Rect());
            // Only the first square starts visible, in green; the rest stay hidden until
            // AnzahlSchritte is set.
            foreach (var re in rechteckListe)
            {
                if (erstes)
                {
                    re.Farbe = Color.Green;
                    erstes = false;
                    re.Sichtbar = true;

                }
                else
                {
                    re.Sichtbar = false;
                }
            }
            panelInhalt.Controls.Add(pageStart);
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            if (currentPage.Next())
                AktuellerSchritt += 1;
        }

        /// <summary>
        /// Setting retCode to 10 before Close means FormClosing sees a value other than -1 and does
        /// not ask a second time.
        /// </summary>
        private void btnAbort_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(Properties.Resources.Abbruch, Properties.Resources.UeberschriftMeldungen, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                Program.retCode = 10;
                Close();
            }
        }

        private void btnPrevious_Click(object sender, EventArgs e)
        {
            if (currentPage.Previous())
                AktuellerSchritt -= 1;
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            currentPage.Help();
        }

        /// <summary>
        /// Squares are counted from zero here: a value of 3 shows list entries 0, 1 and 2 and hides
        /// the other two. The panel is redrawn at once instead of waiting for the next Paint.
        /// </summary>
        internal int AnzahlSchritte
        {
            get
            {
                return anzahlSchritte;
            }
            set
            {
                anzahlSchritte = value;
                int nummer = 0;
                foreach (var re in rechteckListe)
                {
                    if (nummer < anzahlSchritte)
                    {
                        re.Sichtbar = true;
                    }
                    else
                    {
                        re.Sichtbar = false;
                    }
                    nummer++;
                }
                using (Graphics g = panelLinks.CreateGraphics())
                {
                    RedrawStep(g);
                }
            }
        }

        /// <summary>
        /// Steps are counted from one here. For example, a value of 3 colours squares 1 and 2
        /// green, square 3 yellow and squares 4 and 5 red. Visibility is not changed, and any
        /// exception while drawing is swallowed, so the value is stored even if drawing fails.
        /// </summary>
        internal int AktuellerSchritt
        {
            get
            {
                return aktuellerSchritt;
            }
            set
            {
                aktuellerSchritt = value;
                int nummer = 1;
                foreach (var re in rechteckListe)
                {
                    if (nummer < aktuellerSchritt)
                    {
                        re.Farbe = Color.Green;
                    }
                    else if (nummer == aktuellerSchritt)
                    {
                        re.Farbe = Color.Yellow;
                    }
                    else
                    {
                        re.Farbe = Color.Red;
                    }
                    nummer++;
                }
                try
                {
                    using (Graphics g = panelLinks.CreateGraphics())
                    {
                        RedrawStep(g);
                    }
                }
                catch (Exception) { }
            }
        }



        /// <summary>
        /// A retCode of -1 means the wizard has no result yet: the user is asked, "No" cancels the
        /// close, and "Yes" records 10, as the Abort button does. Any other code, including -99,
        /// closes without a prompt.
        /// </summary>
        private void FrmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (Program.retCode == -1)
            {
                if (MessageBox.Show(Properties.Resources.Abbruch, Properties.Resources.UeberschriftMeldungen, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                {
                    e.Cancel = true;
                    return;
                }
                Program.retCode = 10;
                return;
            }
            if (Program.retCode == -99)
            {
                e.Cancel = false;
                return;
            }


        }

        private void FrmMain_Shown(object sender, EventArgs e)
        {
			// Resetting both values first shows a single yellow square while the license state is
			// loaded.
			AnzahlSchritte = 1;
            AktuellerSchritt = 1;

            try
            {
                // Without a configuration, Refresh runs with whatever program name and version
                // Program.State already holds.
                if (Program.configreader != null)
                {
                    Program.State.NameLizenzdatei = Program.configreader.NameLizenzdatei;
                    Program.State.ProgrammBezeichnung = Program.configreader.ProgrammBezeichnung;
                    Program.State.ProgrammVersion = Program.configreader.ProgrammVersion;
                    Program.Lizenz.Init(CultureInfo.CurrentUICulture.TwoLetterISOLanguageName);
                    Program.Lizenz.Status = Program.State;
                }
                Program.State.Refresh();
            }
            catch (Exception ex)
            {
                Program.DebugMeldungen.Add("Lizenzpfad: " + Program.State.Lizenzpfad);
                Program.DebugMeldungen.Add("Lizenzdatei: " + Program.State.Lizenzdatei);
                Program.DebugMeldungen.Add(String.Format(Properties.Resources.FehlerLizenzDll, ex.Message));
                MessageBox.Show(String.Format(Properties.Resources.FehlerLizenzDll, ex.Message), Properties.Resources.UeberschriftMeldungen);
                // Code 12 marks a failed start, and because it is not -1 the following Close skips
                // the confirmation prompt.
                Program.retCode = 12;
                Close();
                return;
            }
            String meldungen = String.Empty;
            meldungen = Program.Lizenz.Prepare();
            // Messages from Prepare are shown and logged, but the wizard carries on.
            if (meldungen.Length > 0)
            {
                MessageBox.Show(meldungen, Properties.Resources.UeberschriftMeldungen);
                Program.DebugMeldungen.Add(meldungen);
            }            

            if (Program.configreader.ResetImmerZulassen)
            {
                resetMoeglich = true;
            }
            else
            {
                resetMoeglich = Program.State.Status == CheckStatus.EStatus.LizenzFehlerhaft;
            }
            pageStart.Init();
            

            System.IO.FileInfo kundenInfo;
            // Used only if the first line matches the header exactly; the second line becomes the
            // license number, and any other content is ignored.
            kundenInfo = new FileInfo(Program.State.Lizenzpfad + "Lizenznummer.txt");
            if (kundenInfo.Exists)
            {
                using (StreamReader reader = kundenInfo.OpenText())
                {
                    try
                    {
                        //Einlesen der Lizenznummer
                        if (reader.ReadLine() == @"EVDANIA Lizenznummer")
                        {
                            pageKontaktangaben.txtLizenz.Text = reader.ReadLine();
                        }
                    }
                    catch (Exception Ex)
                    {
                        Program.DebugMeldungen.Add("Lizenznummer.txt: " + Ex.Message);
                    }
                }
            }
            // Read from the per-user application data folder: a header line, then the customer
            // number, e-mail and phone, each on its own line. Missing lines give null from
            // ReadLine, which leaves the text boxes empty.
            kundenInfo = new FileInfo(Application.UserAppDataPath + "\\KundenInfo.txt");
            if (kundenInfo.Exists)
            {
                using (StreamReader reader = kundenInfo.OpenText())
                {
                    try
                    {
                        //Einlesen der Kundennummern
                        if (reader.ReadLine() == @"EVDANIA Kundeninformation")
                        {
                            pageKontaktangaben.txtKundennummer.Text = reader.ReadLine();
                            pageKontaktangaben.txtEmail.Text = reader.ReadLine();
                            pageKontaktangaben.txtTelefon.Text = reader.ReadLine();
                        }
                    }
                    catch (Exception Ex)
                    {
                        Program.DebugMeldungen.Add("KundenInfo.txt: " + Ex.Message);
                    }
                }
            }
        }


        /// <summary>
        /// Draws each square as a 10×10 block at x 39. The y values start at 68 and step by 50,
        /// giving 68, 118, 168, 218 and 268. Hidden squares are filled with the panel's background
        /// colour, so they erase whatever was drawn there before.
        /// </summary>
        private void RedrawStep(Graphics g)
        {
            var x = 39; 
            var y = 68; 
            var dy = 50; 
            var d = 10;
            Brush brush;

            foreach (var re in rechteckListe)
            {
                if (re.Sichtbar)
                {
                    brush = new SolidBrush(re.Farbe);
                }
                else
                {
                    brush = new SolidBrush(panelLinks.BackColor);
                }
                g.FillRectangle(brush, x, y, d, d);
                brush.Dispose();
                y = y + dy;
            }
        }


        private void panelLinks_Paint(object sender, PaintEventArgs e)
        {
            // Repainting here keeps the squares visible after the panel is covered or invalidated,
            // since drawing through CreateGraphics does not last.
            RedrawStep(e.Graphics);
            
        }

        private void panelTop_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            using (Pen p = new Pen(Color.DarkBlue))
            {
                // Separator line under the header text, from x 5 to 521 at y 32.
                g.DrawLine(p, 5, 32, 521, 32);
            }
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            // What "remove" means is left entirely to the current page.
            currentPage.Entfernen();
        }

    }
}
