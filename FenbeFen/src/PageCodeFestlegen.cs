/*
 * Wizard page where the user chooses the kind of installation code and, for a network license, the
 * shared directory that holds the license file. Init reads the network choice from the license
 * request page, then relabels and repositions the controls to match. The path box handlers convert
 * the path and show whether a non-demo license already exists there. Next validates the input and
 * records the license location. It asks before replacing an existing license, then gets the code
 * between Prepare and Quit and moves on to the contact page.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace FenbeFen
{
	public partial class PageCodeFestlegen : BasisSeite
	{
		/// <summary>
		/// Copied from the request page's network radio button in Init. Next and the tooltip
		/// handler read it, so Init has to run before the page is used.
		/// </summary>
		private bool netzwerklizenz;

		/// <summary>
		/// Code type passed to GetInstallationCode. Next sets it to 1, 2, 5 or 6 from the radio
		/// buttons and netzwerklizenz.
		/// </summary>
		internal int CodeArt;

		/// <summary>
		/// Installation code from the last successful Next. An empty result keeps the wizard on
		/// this page.
		/// </summary>
		internal string Code;

		private Label lblNetzwerklizenz;

		internal TextBox txtNetzwerklizenz;

		private Button btnNetzwerklizenz;

		internal RadioButton rbStandardCode;

		internal RadioButton rbAlternativCode;

		private FolderBrowserDialog folderBrowserDialog1;

		private Label lblVorhanden;

		private Button cmdTTdef2;

		private C1.Win.C1SuperTooltip.C1SuperTooltip c1SuperTooltip1;

		private Label lblHeader;

		private Panel panelCodes;

		public PageCodeFestlegen()
		{
			InitializeComponent();
		}


        public override bool Next()
        {
            // For a network license the directory must be non-empty and must exist before anything
            // is written.
            if (netzwerklizenz)
            {
                if (txtNetzwerklizenz.Text.Length == 0)
                {
                    MessageBox.Show(global::FenbeFen.Properties.Resources.NetzwerkpfadEingeben, global::FenbeFen.Properties.Resources.UeberschriftMeldungen);
                    return false;
                }
                if (!new DirectoryInfo(txtNetzwerklizenz.Text).Exists)
                {
                    MessageBox.Show(string.Format(global::FenbeFen.Properties.Resources.VerzeichnisExistiertNicht, txtNetzwerklizenz.Text), global::FenbeFen.Properties.Resources.UeberschriftMeldungen);
                    return false;
                }
            }
            // Four cases: standard single-user gives 2, standard network 5, alternative
            // single-user 1 and alternative network 6.
            if (rbStandardCode.Checked)
            {
                CodeArt = 2;
                if (netzwerklizenz)
                {
                    CodeArt = 5;
                }
            }
            else
            {
                CodeArt = 1;
                if (netzwerklizenz)
                {
                    CodeArt = 6;
                }
            }
            // Built from the text box even for a single-user license, where it only feeds the
            // replacement prompt below.
            string lizenzdatei = Path.Combine(txtNetzwerklizenz.Text, Program.configreader.NameLizenzdatei);
            if (netzwerklizenz)
            {
                try
                {
                    // The license location is stored before the code is generated. A failure shows
                    // the exception message and keeps the user on this page.
                    Program.State.WriteLicLocation(lizenzdatei, true);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(string.Format(global::FenbeFen.Properties.Resources.FehlerLicLocation, ex.Message), global::FenbeFen.Properties.Resources.UeberschriftMeldungen);
                    return false;
                }
            }
            // Only txtNetzwerklizenz_TextChanged makes lblVorhanden visible, when a non-demo
            // license file exists. Answering No keeps the current license and stays on this page.
            if (lblVorhanden.Visible && MessageBox.Show(string.Format(Properties.Resources.Lizenzwechsel, lizenzdatei), global::FenbeFen.Properties.Resources.UeberschriftMeldungen, MessageBoxButtons.YesNo) == DialogResult.No)
            {
                return false;
            }
            // Prepare runs before GetInstallationCode, and Quit runs only after a non-empty code.
            // An empty code is reported together with the CodeArt value and Next returns false.
            Program.Lizenz.Prepare();
            Code = Program.Lizenz.GetInstallationCode(CodeArt);
            if (Code.Length == 0)
            {
                MessageBox.Show(string.Format(global::FenbeFen.Properties.Resources.CodeBestimmungFehlerhaft, CodeArt), global::FenbeFen.Properties.Resources.UeberschriftMeldungen);
                return false;
            }
            Program.Lizenz.Quit();
            ShowPage(form.pageKontaktangaben);
            return true;
        }

		public override bool Previous()
		{
			// Back goes to the license request page unless the configuration allows single-user
			// only, in which case it returns to the start page.
			if (!Program.configreader.NurEinzelplatz)
			{
				ShowPage(form.pageLizenzAnfordern);
			}
			else
			{
				ShowPage(form.pageStart);
			}
			return true;
		}

        public override void Init()
		{
			base.Init();
			// Read again on each Init, so a change between network and single-user on the previous
			// page also updates this page.
			netzwerklizenz = form.pageLizenzAnfordern.rbNetzwerk.Checked;
			lblNetzwerklizenz.Visible = netzwerklizenz;
			txtNetzwerklizenz.Visible = netzwerklizenz;
			btnNetzwerklizenz.Visible = netzwerklizenz;
			// The code choices are re-enabled on each Init. The text handler also enables them
			// whenever it sees an existing directory.
			rbStandardCode.Enabled = true;
			rbAlternativCode.Enabled = true;
			cmdTTdef2.Enabled = true;
			if (netzwerklizenz)
			{
				rbStandardCode.Text = global::FenbeFen.Properties.Resources.CodeNetzwerkStandard;
				rbAlternativCode.Text = global::FenbeFen.Properties.Resources.CodeNetzwerkAlternativ;
				lblHeader.Text = global::FenbeFen.Properties.Resources.HeaderCodeFestlegenNetz;
				// When the network path fields are visible, the code panel moves 60 pixels below
				// the path label. Otherwise it takes the label's place.
				panelCodes.Location = new Point(lblNetzwerklizenz.Location.X, lblNetzwerklizenz.Location.Y + 60);
			}
			else
			{
				rbStandardCode.Text = global::FenbeFen.Properties.Resources.CodeEinzelplatzStandard;
				rbAlternativCode.Text = global::FenbeFen.Properties.Resources.CodeEinzelplatzAlternativ;
				lblHeader.Text = global::FenbeFen.Properties.Resources.HeaderCodeFestlegenEinzel;
				panelCodes.Location = lblNetzwerklizenz.Location;
			}
			if (netzwerklizenz)
			{
				txtNetzwerklizenz.Text = Program.State.ReadNetzwerkDirectory();
				// Called directly so the existence and license check also runs when the loaded
				// path equals the current text and no TextChanged fires.
				txtNetzwerklizenz_TextChanged(this, null);
			}
		}

		private void txtNetzwerklizenz_TextChanged(object sender, EventArgs e)
		{
			// Only an existing directory is converted and checked. An empty or missing path hides
			// the existing-license label.
			if (txtNetzwerklizenz.Text.Length > 0 && Directory.Exists(txtNetzwerklizenz.Text))
			{
				rbAlternativCode.Enabled = true;
				rbStandardCode.Enabled = true;
				try
				{
					// Assigning Text here raises TextChanged again whenever the universal name
					// differs, so the check repeats on the converted path. A conversion error only
					// shows a message, and the check continues with the typed path.
					txtNetzwerklizenz.Text = CheckStatus.GetUniversalName(txtNetzwerklizenz.Text, true);
				}
				catch (Exception)
				{
					MessageBox.Show(string.Format(global::FenbeFen.Properties.Resources.KeinNetzwerk, txtNetzwerklizenz.Text), global::FenbeFen.Properties.Resources.UeberschriftMeldungen);
				}
				string lizenzdatei = txtNetzwerklizenz.Text + "\\" + Program.configreader.NameLizenzdatei;
				if (File.Exists(lizenzdatei))
				{
					// A license file that checks as demo does not count as an existing license.
					LizenzStatus checkLizenz = Program.Lizenz.CheckLizenzstatus(lizenzdatei);
					if (!checkLizenz.Demo)
					{
						lblVorhanden.Visible = true;
					}
					else
					{
						lblVorhanden.Visible = false;
					}
				}
				else
				{
					lblVorhanden.Visible = false;
				}
			}
			else
			{
				lblVorhanden.Visible = false;
			}
		}

		private void btnNetzwerklizenz_Click(object sender, EventArgs e)
		{
			// Cancelling the dialog leaves the text unchanged. An accepted folder goes through the
			// same universal-name conversion as typed text.
			if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
			{
				try
				{
					txtNetzwerklizenz.Text = CheckStatus.GetUniversalName(folderBrowserDialog1.SelectedPath, true);
				}
				catch (Exception)
				{
					MessageBox.Show(string.Format(global::FenbeFen.Properties.Resources.KeinNetzwerk, folderBrowserDialog1.SelectedPath), global::FenbeFen.Properties.Resources.UeberschriftMeldungen);
				}
			}
		}

		private void txtNetzwerklizenz_DragOver(object sender, DragEventArgs e)
		{
			// Move is offered only for file drops onto an enabled box that allows moving.
			// Otherwise the effect is left as it is.
			if (e.Data.GetDataPresent(DataFormats.FileDrop) && txtNetzwerklizenz.Enabled && (e.AllowedEffect & DragDropEffects.Move) != 0)
			{
				e.Effect = DragDropEffects.Move;
			}
		}

		private void txtNetzwerklizenz_DragDrop(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
				try
				{
					// Only the first dropped item is used, and only if it is a directory. Dropped
					// files are ignored.
					string path = files[0];
					if (Directory.Exists(path))
					{
						txtNetzwerklizenz.Text = CheckStatus.GetUniversalName(path, true);
					}
				}
				catch (Exception)
				{
					MessageBox.Show(string.Format(global::FenbeFen.Properties.Resources.KeinNetzwerk, files[0]), global::FenbeFen.Properties.Resources.UeberschriftMeldungen);
				}
			}
		}

		private void cmdTTdef2_MouseHover(object sender, EventArgs e)
		{
			// The tooltip text follows the license kind read in Init.
			if (!netzwerklizenz)
			{
				ShowToolTip(Properties.Resources.PageCodeFestlegenTTNotebook, cmdTTdef2);
			}
			else
			{
				ShowToolTip(Properties.Resources.PageCodeFestlegenTTNetz, cmdTTdef2);
			}
		}
	}
}
