/*
 * Lets the user pick either a license file to apply or, with the network option, a location for
 * network licenses, and carries out that choice when Next is pressed. The path comes from typing,
 * the browse dialog or drag and drop; with the network option, paths from the dialog and from a
 * drop are converted to UNC form. Next first requires an existing, non-empty file, then either
 * stores the network location or checks the license file, asks for confirmations and hands it to
 * Program.State. Both branches end by clearing the pending request and showing the end page.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Security.Cryptography;
using C1.Win.C1SuperTooltip;
using FenbeFen.Properties;

namespace FenbeFen
{
    /// <summary>
    /// Lizenz verwenden.
    /// </summary>
    public partial class PageLizenzVerwenden : BasisSeite
    {

        #region Constructor
        /// <summary>
        /// Konstruktor
        /// </summary>
        public PageLizenzVerwenden()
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
            // The Next button is relabeled for this page; Previous calls ResetButtonNext before
            // leaving so the other pages get their normal button back.
            SetButtonNext(Properties.Resources.Verwenden, Properties.Resources.TooltipLizenzdateiVerwenden);
            // With a single-workstation-only configuration the network option is disabled.
            if (Program.configreader.NurEinzelplatz)
            {
                rbNetzlizenz.Enabled = false;
            }
            else
            {
                rbNetzlizenz.Enabled = true;
            }
            // The label must match the current radio state each time the page is shown.
            InitLabel();
        }

        /// <summary>
        /// Anzeige der Überschrift zum Eingabefeld.
        /// 
        /// </summary>
        private void InitLabel()
        {
            // This text is shown above the field, and is also used as the empty-path warning in
            // Next and as the file dialog title.
            if (rbNetzlizenz.Checked)
            {
                lblArt.Text = Properties.Resources.AuswahlNetzdatei;
            }
            else
            {
                lblArt.Text = Properties.Resources.AuswahlLizenzdatei;
            }
        }

        
        /// <summary>
        /// Zur vorhergehenden Seite wechseln
        /// </summary>
        /// <returns></returns>
        public override bool Previous()
        {
            ResetButtonNext();
            ShowPage(form.pageStart);
            return true;
        }

        /// <summary>
        /// Neue Lizenzdatei verwenden oder bestehende Lizenzdatei überschreiben bzw. Lizenzanforderung erstellen.
        /// </summary>
        /// <returns></returns>
        public override bool Next()
        {

            if (txtDatei.Text.Length == 0)
            {
                // The prompt text is reused as the warning, telling the user what to enter.
                MessageBox.Show(lblArt.Text, Properties.Resources.UeberschriftMeldungen);
                return false;
            }
            FileInfo fi = new FileInfo(txtDatei.Text);
            // A zero-length file is rejected the same way as a missing one.
            if (!fi.Exists || fi.Length == 0)
            {
                MessageBox.Show(String.Format(Properties.Resources.DateiExistiertNicht,txtDatei.Text), Properties.Resources.UeberschriftMeldungen);
                return false;
            }
            

            if (rbNetzlizenz.Checked)
            {
                // Verzeichnis für Netzwerklizenzen eingegeben.
                string uncPath = string.Empty;
                try
                {
                    uncPath = CheckStatus.GetUniversalName(txtDatei.Text, false);
                }catch(Win32Exception exn)
                {
                    // A Win32Exception is tolerated only when its native code is 1200 and the text
                    // already starts with two backslashes, so an entered UNC path is accepted as
                    // it is; any other Win32 failure stops the page.
                    if (exn.NativeErrorCode != 1200 || !txtDatei.Text.StartsWith("\\\\"))
                    {
                        MessageBox.Show(String.Format(Properties.Resources.KeinNetzwerk, txtDatei.Text), Properties.Resources.UeberschriftMeldungen);
                        return false;
                    }
                }
                // Fallback for the tolerated case above: the entered text is stored unchanged.
                if (uncPath.Length == 0) uncPath = txtDatei.Text;
                Program.State.WriteLicLocation(uncPath, false);
            }
            else
            {
                form.Cursor = Cursors.WaitCursor;
                // The Ok, Demo and Netzwerk flags of the returned status drive all checks below.
                LizenzStatus status = Program.Lizenz.CheckLizenzstatus(txtDatei.Text);
                form.Cursor = Cursors.Default;

                // Prüfungsergebnis auswerten

                // Die Datei ist keine gültige Lizenzdatei für diesen Rechner
                if (!status.Ok)
                {
                    MessageBox.Show(String.Format(Properties.Resources.LizenzdateiUngueltig, txtDatei.Text), Properties.Resources.UeberschriftMeldungen);
                    return false;
                }
                // Es soll wirklich eine Demoversion eingespielt werden?
                if (status.Demo)
                {
                    // Answering No keeps the user on the page; any other answer continues.
                    if (MessageBox.Show(String.Format(Properties.Resources.LizenzIstDemo,txtDatei.Text), Properties.Resources.UeberschriftMeldungen, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        return false;
                }
                // Es wurde auf eine Einzelplatzlizenz gewartet --> Netzwerklizenz-Dir löschen
                if (!status.Netzwerk)
                {
                    // For a single-workstation license any stored network location is deleted
                    // here, before the overwrite questions below are asked.
                    if (Program.State.ExistLicLocation()) Program.State.DeleteLicLocation();
                }
                // Die falsche Lizenzdatei ausgewählt?
                if (Program.State.Status == CheckStatus.EStatus.EinzelLizenzVorhanden
                    && MessageBox.Show(String.Format(Properties.Resources.LizenzUeberschreiben, Program.State.Lizenzdatei), Properties.Resources.UeberschriftMeldungen, MessageBoxButtons.YesNo) == DialogResult.No)
                    return false;
                // soll die Netzwerklizenz überschreiben werden ?
                if (Program.State.Status == CheckStatus.EStatus.NetzLizenzvorhanden 
                    && status.Netzwerk
                    && MessageBox.Show(String.Format(Properties.Resources.Netzlizenzueberschreiben, Program.State.Lizenzdatei), Properties.Resources.UeberschriftMeldungen, MessageBoxButtons.YesNo) == DialogResult.No)
                    return false;
               
                // Statt einem lokalen Pfad den übergeordneten Netzwerkpfad verwenden.
                if (status.Netzwerk)
                {
                    try
                    {
                        // For a network license the field text is replaced by the UNC form when
                        // possible, and any failure silently keeps the entered path; the duplicate
                        // check below compares fi.FullName, the path as entered.
                        txtDatei.Text = CheckStatus.GetUniversalName(fi.FullName, false);
                    }catch(Exception)
                    { }
                }

                // Darf nicht die gleiche Datei sein wie wir schon benutzen
                if (fi.FullName == Program.State.Lizenzdatei)
                {
                    MessageBox.Show(String.Format(Properties.Resources.LIzenzdateiBereitsBenutzt, fi.FullName), Properties.Resources.UeberschriftMeldungen);
                    return false;
                }

                // Eine Netzwerklizenz bekommen, aber noch nicht den Speicherort angegeben
                if (status.Netzwerk && !Program.State.ExistLicLocation())
                {
                    // A network license needs a stored location first, which the network option of
                    // this page writes through WriteLicLocation.
                    MessageBox.Show(Properties.Resources.NoLicLocation, Properties.Resources.UeberschriftMeldungen);
                    return false;
                }

                // Lizenzdatei verwenden
                form.Cursor = Cursors.WaitCursor;
                string result = string.Empty;
                try
                {
                    // A non-empty result string is an error message; an exception is shown by its
                    // message instead.
                    result = Program.State.LizenzdateiVerwenden(txtDatei.Text);
                }catch(Exception exn)
                {
                    // The finally block resets the cursor too, including after this return.
                    form.Cursor = Cursors.Default;
                    MessageBox.Show(exn.Message, Properties.Resources.UeberschriftMeldungen);
                    return false;
                }
                finally
                {
                    form.Cursor = Cursors.Default;
                }
                if (result.Length > 0)
                {
                    MessageBox.Show(result, Properties.Resources.UeberschriftMeldungen);
                    return false;
                }

            }

            form.Cursor = Cursors.WaitCursor;
            // Both branches reach this point only when no check above returned false.
            Program.State.ClearAnforderung();

            form.Cursor = Cursors.Default;
            ShowEnde(Properties.Resources.FertigVerwenden);
            return true;
        }

        /// <summary>
        /// Die Lizenz soll im LAW eingetragen werden.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rbNeueLizenz_CheckedChanged(object sender, EventArgs e)
        {
            // Both radio handlers only refresh the label; switching fires both, one of them for
            // the button that turns off.
            InitLabel();
        }

        /// <summary>
        /// Die Lizenz soll im Netzwerk verwendet werden
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rbNetzlizenz_CheckedChanged(object sender, EventArgs e)
        {
            InitLabel();
        }

        private void btnDatei_Click(object sender, EventArgs e)
        {
            // The title comes from the label, so it follows the chosen option.
            openFileDialog1.Title = lblArt.Text;
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                if (rbNetzlizenz.Checked)
                {
                    try
                    {
                        // If the chosen file cannot be given a UNC name, a warning is shown and
                        // the field keeps its previous text.
                        txtDatei.Text = CheckStatus.GetUniversalName(openFileDialog1.FileName, false);
                    }
                    catch (Exception)
                    {
                        MessageBox.Show(String.Format(Properties.Resources.KeinNetzwerk, openFileDialog1.FileName), Properties.Resources.UeberschriftMeldungen);
                    }
                }
                else
                {
                    txtDatei.Text = openFileDialog1.FileName;
                }
            }
        }

        private void txtDatei_DragOver(object sender, DragEventArgs e)
        {
            // The drag is shown as a move only when file data is present and the source allows
            // moving.
            if (e.Data.GetDataPresent(DataFormats.FileDrop) &&
                (e.AllowedEffect & DragDropEffects.Move) != 0)
            {
                e.Effect = DragDropEffects.Move;
            }
        }

        private void txtDatei_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                // Only the first dropped file is used; any others are ignored.
                string[] files = (string[])
                    e.Data.GetData(DataFormats.FileDrop);
                if (rbNetzlizenz.Checked)
                {
                    try
                    {
                        // Same UNC conversion and warning as in btnDatei_Click.
                        txtDatei.Text = CheckStatus.GetUniversalName(files[0],false);
                    }
                    catch (Exception)
                    {
                        MessageBox.Show(String.Format(Properties.Resources.KeinNetzwerk, files[0]), Properties.Resources.UeberschriftMeldungen);
                    }
                }
                else
                {
                    txtDatei.Text = files[0];
                }
            }
        }

        private void cmdTTneu_MouseHover(object sender, EventArgs e)
        {
            // The hover buttons show fixed help texts through ShowToolTip.
            ShowToolTip(Properties.Resources.PageLizVerwendenNetzUndEP, cmdTTneu);
        }

        private void cmdTTvorh_MouseHover(object sender, EventArgs e)
        {
            ShowToolTip(Properties.Resources.PageLizVerwendenNeueEP, cmdTTvorh);
        }
        #endregion Methods

    }
}
