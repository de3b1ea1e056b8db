/*
 * Wizard page that explains why the license has to be reset and carries out the reset once the
 * user confirms. Init turns the checked status into a message and decides whether the license
 * location entry or the license file gets reset. Next switches to deleting the location when the
 * license file lies on a network path. It then asks for confirmation, runs the chosen reset,
 * clears the pending request and shows the end message.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace FenbeFen
{
	public partial class PageReset : BasisSeite
	{
		/// <summary>
		/// Init sets this for a missing license file or a faulty location, and Next sets it for
		/// network paths. When true, DeleteLicLocation runs instead of ResetLizenzdatei.
		/// </summary>
		private bool deleteLicLocation;

		private TextBox txtMeldung;

		private Label lblHeader;

		public PageReset()
		{
			InitializeComponent();
		}

        public override void Init()
		{
			base.Init();
			deleteLicLocation = false;
			SetButtonNext(global::FenbeFen.Properties.Resources.Zuruecksetzen, global::FenbeFen.Properties.Resources.TooltipReset);
			string lizenzdatei = Program.State.Lizenzdatei;
			txtMeldung.Text = "";
			CheckStatus.EStatus status = Program.State.Status;
			if (status == CheckStatus.EStatus.LizenzFehlerhaft)
			{
				if (!File.Exists(lizenzdatei))
				{
					txtMeldung.Text = string.Format(global::FenbeFen.Properties.Resources.LizenzdateiNichtGefunden, lizenzdatei);
					txtMeldung.Text += global::FenbeFen.Properties.Resources.LicLocationReset;
					deleteLicLocation = true;
				}
				else
				{
					txtMeldung.Text = string.Format(global::FenbeFen.Properties.Resources.LizenzdateiUngueltig, lizenzdatei);
				}
			}
			else if (status == CheckStatus.EStatus.LicLocationFehlerhaft)
			{
				// The file name is appended straight to Lizenzpfad with no separator added.
				txtMeldung.Text = string.Format(global::FenbeFen.Properties.Resources.LicLocationFehler, Program.State.Lizenzpfad + "liclocation");
				txtMeldung.Text += global::FenbeFen.Properties.Resources.LicLocationReset;
				deleteLicLocation = true;
			}
			else if (status == CheckStatus.EStatus.SystemdatumManipuliert)
			{
				txtMeldung.Text = string.Format(global::FenbeFen.Properties.Resources.SystemdatumManipuliert);
			}
			else
			{
				txtMeldung.Text = string.Format(global::FenbeFen.Properties.Resources.MeldungLizenzdatei, lizenzdatei);
			}
		}

		public override bool Previous()
		{
			ResetButtonNext();
			ShowPage(form.pageStart);
			return true;
		}

		public bool IsNetworkPath(string path)
		{
			// A leading slash or backslash covers UNC paths such as \\server\share. Other paths
			// are judged by the drive type of their root, so a mapped drive letter counts as
			// network.
			if (path.StartsWith("/") || path.StartsWith("\\"))
			{
				return true;
			}
			string pathRoot = Path.GetPathRoot(path);
			DriveInfo driveInfo = new DriveInfo(pathRoot);
			return driveInfo.DriveType == DriveType.Network;
		}
	

		public override bool Next()
		{
			if (!deleteLicLocation && IsNetworkPath(Program.State.Lizenzdatei))
			{
				deleteLicLocation = true;
			}
			// Answering No returns false and changes nothing.
			if (MessageBox.Show(global::FenbeFen.Properties.Resources.NachfrageReset, global::FenbeFen.Properties.Resources.UeberschriftMeldungen, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				if (deleteLicLocation)
				{
					string fehler = Program.State.DeleteLicLocation();
					if (fehler.Length > 0)
					{
						MessageBox.Show(fehler, global::FenbeFen.Properties.Resources.UeberschriftMeldungen, MessageBoxButtons.OK);
						return false;
					}
				}
				else
				{
					string fehler = Program.State.ResetLizenzdatei();
					if (fehler.Length > 0)
					{
						MessageBox.Show(fehler, global::FenbeFen.Properties.Resources.UeberschriftMeldungen, MessageBoxButtons.OK);
						return false;
					}
				}
				Program.State.ClearAnforderung();
				ShowEnde(string.Format(global::FenbeFen.Properties.Resources.AktionErledigt, form.btnNext.Text));
				// Next returns false on every path. After a successful reset the wizard goes on
				// through ShowEnde instead.
				return false;
			}
			return false;
		}
	}
}
