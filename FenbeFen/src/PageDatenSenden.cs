/*
 * Wizard page that assembles a licence request and sends it by one of four channels. Init builds a
 * summary from fields on the product-type, code and contact pages; this text is what gets posted,
 * copied, saved or printed. Next branches on the checked radio button. The web post ends on the
 * final page with the server's response. The clipboard, file and print paths fall through to
 * record the request and show a completion message. SetButton relabels the Next button to match
 * the chosen channel.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;
using FenbeFen.Properties;

namespace FenbeFen
{
	public partial class PageDatenSenden : BasisSeite
	{
		public PageDatenSenden()
		{
			InitializeComponent();
		}

		public override void Init()
		{
			base.Init();
			SetButton();

			StringBuilder sb = new StringBuilder();
			// Rebuilt on every Init, so it reflects any changes made on earlier pages.
			sb.AppendLine(string.Format(Resources.MeldungProgramm, Program.configreader.ProgrammBezeichnung));
			sb.AppendLine(string.Format(Resources.MeldungVersion, Program.configreader.ProgrammVersion));
			sb.AppendLine(string.Format(Resources.MeldungLizenzart, (form.pageLizenzAnfordern.rbEinzelplatz.Checked)?form.pageLizenzAnfordern.rbEinzelplatz.Text:form.pageLizenzAnfordern.rbNetzwerk.Text));
			sb.AppendLine(string.Format(Resources.MeldungLizenzcode, form.pageCodeFestlegen.CodeArt, form.pageCodeFestlegen.Code));
			sb.AppendLine(string.Format(Resources.MeldungKunde, form.pageKontaktangaben.txtKundennummer.Text));
			sb.AppendLine(string.Format(Resources.MeldungLizenznummer, form.pageKontaktangaben.txtLizenz.Text));
			sb.AppendLine(string.Format(Resources.MeldungTelefon, form.pageKontaktangaben.txtTelefon.Text));
			sb.AppendLine(string.Format(Resources.MeldungEmail, form.pageKontaktangaben.txtEmail.Text));
			
			txtZusammenfassung.Text = sb.ToString();
		}

		public override bool Next()
		{
			if (rbInternet.Checked)
			{
				// Answering No keeps the user on this page.
				if (MessageBox.Show(Resources.InternetSenden + "\n" + txtZusammenfassung.Text, Resources.UeberschriftMeldungen, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					PostSubmitter post = new PostSubmitter(Program.configreader.LizenzURL);
					post.Add("I_mailto", "lizenz@vendor.example");
					post.Add("I_redirectURL", "../private/confirm-lizenz.htm");
					post.Add("I_subject", "Lizenzanforderung");
					post.Add("VTI-GROUP", "0");
					post.Add("Produktwahl", Program.configreader.ProgrammBezeichnung + Program.configreader.ProgrammVersion);
					post.Add("Lizenznummer", form.pageKontaktangaben.txtLizenz.Text);
					post.Add("Installationscode", form.pageCodeFestlegen.Code);
					post.Add("TypDesCodes", "Code" + form.pageCodeFestlegen.CodeArt);
					post.Add("Name", form.pageKontaktangaben.txtKundennummer.Text);
					post.Add("E_Mail", form.pageKontaktangaben.txtEmail.Text);
					post.Add("Telefon", form.pageKontaktangaben.txtTelefon.Text);
					post.Add("I_submit", "E-Mail abschicken");
                    
					// Post reports success through the ref flag. The response is shown on the
					// final page on success, or in a message box on failure.
					bool success = false;
					string response = post.Post(ref success);
					if (success)
					{
						ShowEnde(response, true);
						return true;
					}
					else
					{
						MessageBox.Show(response, Resources.UeberschriftMeldungen);
						return false;
					}
				}
				else
					return false;
			}

			if (rbZwischenablage.Checked)
			{
				try
				{
					if (MessageBox.Show(Resources.ZwischenablageSpeichern + "\n" + txtZusammenfassung.Text, Resources.UeberschriftMeldungen, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
					{
						// Any clipboard exception is caught below and shown, and the page stays
						// open.
						Clipboard.Clear();
						Clipboard.SetText(txtZusammenfassung.Text, TextDataFormat.Text);
					}
					else
						return false;
				}
				catch (Exception err)
				{
					MessageBox.Show(err.Message, Resources.UeberschriftMeldungen);
					return false;
				}
			}
            
			if (rbDatei.Checked)
			{
                saveFileDialog1.Title = m_Header;
				if (saveFileDialog1.ShowDialog() == DialogResult.OK)
				{
					// WriteLine adds one more line break after the summary's own trailing line
					// break.
					using (StreamWriter sw = new StreamWriter(saveFileDialog1.OpenFile()))
					{
						sw.WriteLine(txtZusammenfassung.Text);
						sw.Close();
					}
				}
				else
					return false;
			}

			if (rbDrucken.Checked)
			{
                printDialog1.Document = printDocument1;
                if (printDialog1.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        printDocument1.Print();
                    }
                    catch (Exception err)
                    {
                        MessageBox.Show(err.Message, Resources.UeberschriftMeldungen);
                        return false;
                    }
                }
                else
                    return false;
			}

            // Reached only by the clipboard, file and print paths; the web path has already
            // returned above.
            Program.State.WriteAnforderung();
			
            // btnNext.Text holds the label that SetButton set for the chosen channel.
            ShowEnde(string.Format(Resources.AktionErledigt, form.btnNext.Text));
			
            return true;
		}

		public override bool Previous()
		{
			ResetButtonNext();
			ShowPage(form.pageKontaktangaben);
			return true;
		}

		/// <summary>
		/// Setze Buttontext entsprechend der Auswahl
		/// </summary>
		private void SetButton()
		{
			// Only one radio button is checked at a time, so exactly one label applies. A switch
			// fires CheckedChanged on both buttons, so this runs twice with the same result.
			if (rbInternet.Checked)
			{
				SetButtonNext(Resources.Senden, Resources.TooltipSenden);
			}
			if (rbZwischenablage.Checked)
			{
				SetButtonNext(Resources.Kopieren, Resources.TooltipKopieren);
			}
			if (rbDatei.Checked)
			{
				SetButtonNext(Resources.Speichern, Resources.TooltipSpeichern);
			}
			if (rbDrucken.Checked)
			{
				SetButtonNext(Resources.Drucken, Resources.TooltipDrucken);
			}
		}

        private void rbInternet_CheckedChanged(object sender, EventArgs e)
        {
			SetButton();
		}

		private void rbZwischenablage_CheckedChanged(object sender, EventArgs e)
		{
			SetButton();
		}

        private void rbDatei_CheckedChanged(object sender, EventArgs e)
        {
			SetButton();
		}

        private void rbDrucken_CheckedChanged(object sender, EventArgs e)
        {
			SetButton();
		}

        private void printDocument1_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            string text = txtZusammenfassung.Text;
            // Draws a single page: a title at (60,60) in 16 pt, a contact line at y 90 in 10 pt,
            // and the summary from y 120 onward, 25 units per line. The summary's eight lines end
            // in a line break, so splitting on '\n' gives nine tokens, and the last, empty one
            // lands at y 320.
            string[] tokens = text.Split('\n');
            Font fontZeile = new System.Drawing.Font("Arial", 12, FontStyle.Regular);
            Font fontUeberschrift = new System.Drawing.Font("Arial", 16, FontStyle.Regular);
            Font fontKontakt = new System.Drawing.Font("Arial", 10, FontStyle.Regular);
            e.Graphics.DrawString(Resources.DruckenUeberschrift, fontUeberschrift, Brushes.Black, 60, 60);
            e.Graphics.DrawString(string.Format(Resources.DruckenEvdania, Settings.Default.EvdaniaTelefon, Settings.Default.EvdaniaFax), fontKontakt, Brushes.Black, 60,90);
            float y = 120;
            foreach (string s in tokens)
            {
                e.Graphics.DrawString(s, fontZeile, Brushes.Black, 60, y);
                y += 25;
            }
        }

    }
}
