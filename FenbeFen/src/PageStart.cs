/*
 * Start page of the license wizard: the user picks one of five actions with radio buttons, and
 * Next hands control to the matching page through ShowPage, which swaps the panel content and
 * calls that page's Init. Init adapts the choices to Program.State.Status and to stand-alone mode,
 * and it fills the form's status label. AnzahlBestimmen keeps form.AnzahlSchritte in line with the
 * selected action. Each page reaches the main form through the static form reference it inherits.
 */
using System;
using System.Text;
using System.Windows.Forms;

namespace FenbeFen
{
	public class PageStart : BasisSeite
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ToolTip toolTip1;
		internal System.Windows.Forms.RadioButton rbLizenzinformation;
		internal System.Windows.Forms.RadioButton rbVerwenden;
		internal System.Windows.Forms.RadioButton rbAnfordern;
		internal System.Windows.Forms.RadioButton rbReset;
		internal System.Windows.Forms.RadioButton rbActivation;
		private System.Windows.Forms.Label lblHeader;
		private System.Windows.Forms.Button cmdTTAnfordern;
		private System.Windows.Forms.Button cmdTTverwenden;
		private System.Windows.Forms.Button cmdTTanzeigen;
		private System.Windows.Forms.Button cmdTTreset;

		public PageStart() : base()
		{
			// This call is required by the designer.
			InitializeComponent();

			// Add any initialization after the InitializeComponent() call.
			Header = Properties.Resources.HeaderStart;
		}

		/// <summary>
		/// Returns false and stays on this page when no action is selected. Otherwise it opens the
		/// page for the first checked button and returns true.
		/// </summary>
		public override bool Next()
		{
			if (!rbLizenzinformation.Checked && !rbVerwenden.Checked && !rbAnfordern.Checked && !rbReset.Checked && !rbActivation.Checked)
			{
				MessageBox.Show(Properties.Resources.AktionAuswaehlen, Properties.Resources.UeberschriftMeldungen);
				return (false);
			}

			// Leaving the start page makes a way back possible, while Init disables Previous again
			// when this page is shown.
			form.btnPrevious.Enabled = true;

			if (rbAnfordern.Checked)
			{
				// The request path depends on configuration: without the single-seat restriction
				// it starts with the license request page, and with it it starts with the code
				// page. AnzahlBestimmen counts the steps to match, 5 against 4.
				if (!Program.configreader.NurEinzelplatz)
				{
					this.ShowPage(form.pageLizenzAnfordern);
				}
				else
				{
					this.ShowPage(form.pageCodeFestlegen);
				}
			}
			else if (rbVerwenden.Checked)
			{
				this.ShowPage(form.pageLizenzVerwenden);
			}
			else if (rbLizenzinformation.Checked)
			{
				this.ShowPage(form.pageLizenzinformation);
			}
			else if (rbReset.Checked)
			{
				this.ShowPage(form.pageReset);
			}
			else if (rbActivation.Checked)
			{
				this.ShowPage(form.pageAktivierung);
			}

			return (true);
		}

		/// <summary>
		/// Decides which choices are offered and which are preselected, based on the stored license
		/// state.
		/// </summary>
		public override void Init()
		{
			// The header has to be replaced before base.Init, because base.Init copies m_Header
			// into the form's header label.
			if (Program.StandAlone)
			{
				Header = Properties.Resources.StartDirekt;
			}

			base.Init();

			// Runs before the switch, so it counts the steps for the default selection. When the
			// switch then checks rbReset or rbVerwenden, their CheckedChanged handlers run
			// AnzahlBestimmen again.
			AnzahlBestimmen();

			form.btnPrevious.Enabled = false;
			switch (Program.State.Status)
			{
				// A faulty license leads to Reset by default. In stand-alone mode, requesting and
				// using a license are not offered.
				case (CheckStatus.EStatus.LizenzFehlerhaft):
					rbActivation.Enabled = false;
					rbAnfordern.Enabled = !Program.StandAlone;
					rbLizenzinformation.Enabled = true;
					rbVerwenden.Enabled = !Program.StandAlone;
					rbReset.Checked = true;
					form.btnNext.Enabled = true;
					form.lblStatus.Text = Properties.Resources.StatusLizenzUngueltig;
					break;

				// Every choice except Reset is disabled and Next is off, so the user cannot move
				// on from this page.
				case (CheckStatus.EStatus.SystemdatumManipuliert):
					rbActivation.Enabled = false;
					rbAnfordern.Enabled = false;
					rbLizenzinformation.Enabled = false;
					rbVerwenden.Enabled = false;
					form.btnNext.Enabled = false;
					form.lblStatus.Text =Properties.Resources.SystemdatumManipuliert;
					break;

				default:
					// When a license has already been requested, the likely next step, using it,
					// is preselected.
					if (Program.State.Status == CheckStatus.EStatus.EinzelLizenzAngefordert || Program.State.Status == CheckStatus.EStatus.NetzLizenzAngefordert)
					{
						rbVerwenden.Checked = true;
					}
					rbActivation.Enabled = true;
					rbAnfordern.Enabled = true;
					rbLizenzinformation.Enabled = true;
					rbVerwenden.Enabled = true;
					form.btnNext.Enabled = true;
					switch (Program.State.Status)
					{
						case (CheckStatus.EStatus.EinzelLizenzAngefordert):
							form.lblStatus.Text = Properties.Resources.StatusEinzellizenzAngefordert;
							break;

						case (CheckStatus.EStatus.NetzLizenzAngefordert):
							form.lblStatus.Text = Properties.Resources.StatusNetzlizenzAngefordert;
							break;

						case (CheckStatus.EStatus.EinzelLizenzVorhanden):
							form.lblStatus.Text = Properties.Resources.StatusEinzellizenz;
							break;

						case (CheckStatus.EStatus.NetzLizenzvorhanden):
							form.lblStatus.Text = Properties.Resources.StatusNetzlizenz;
							break;

						case (CheckStatus.EStatus.DemoLizenz):
							form.lblStatus.Text = Properties.Resources.StatusDemoLizenz;
							break;

						default:
							form.lblStatus.Text = String.Empty;
							break;
					}
					break;
			}
		}

		/// <summary>
		/// Translates the selected action into the wizard's step count. For example, Verwenden
		/// gives 2 and Activation gives 3. With no button checked, the previous value stays.
		/// </summary>
		private void AnzahlBestimmen()
		{
			if (rbAnfordern.Checked)
			{
				if (!Program.configreader.NurEinzelplatz)
				{
					form.AnzahlSchritte = 5;
				}
				else
				{
					form.AnzahlSchritte = 4;
				}
			}
			else if (rbVerwenden.Checked)
			{
				form.AnzahlSchritte = 2;
			}
			else if (rbLizenzinformation.Checked)
			{
				form.AnzahlSchritte = 2;
			}
			else if (rbReset.Checked)
			{
				form.AnzahlSchritte = 2;
			}
			else if (rbActivation.Checked)
			{
				form.AnzahlSchritte = 3;
			}
		}

		private void rbAnfordern_CheckedChanged(object sender, EventArgs e)
		{
			AnzahlBestimmen();
		}

		private void rbVerwenden_CheckedChanged(object sender, EventArgs e)
		{
			AnzahlBestimmen();
		}

		private void rbLizenzinformation_CheckedChanged(object sender, EventArgs e)
		{
			AnzahlBestimmen();
		}

		private void rbReset_CheckedChanged(object sender, EventArgs e)
		{
			AnzahlBestimmen();
		}

		/// <summary>
		/// Each info button shows its help text through the base class tooltip, using its default
		/// duration of 4000 ms.
		/// </summary>
		private void cmdTTAnfordern_MouseHover(object sender, EventArgs e)
		{
			ShowToolTip(Properties.Resources.PageStartTTanfordern, cmdTTAnfordern);
		}

		private void cmdTTreset_MouseHover(object sender, EventArgs e)
		{
			ShowToolTip(Properties.Resources.PageStartTTreset, cmdTTreset);
		}

		private void cmdTTanzeigen_MouseHover(object sender, EventArgs e)
		{
			ShowToolTip(Properties.Resources.PageStartTTanzeigen, cmdTTanzeigen);
		}

		private void cmdTTverwenden_MouseHover(object sender, EventArgs e)
		{
			ShowToolTip(Properties.Resources.PageStartTTverwenden, cmdTTverwenden);
		}

		/// <summary> 
		/// Verwendete Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Komponenten-Designer-generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PageStart));
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.rbReset = new System.Windows.Forms.RadioButton();
			this.cmdTTreset = new System.Windows.Forms.Button();
			this.cmdTTanzeigen = new System.Windows.Forms.Button();
			this.cmdTTverwenden = new System.Windows.Forms.Button();
			this.cmdTTAnfordern = new System.Windows.Forms.Button();
			this.lblHeader = new System.Windows.Forms.Label();
			this.rbActivation = new System.Windows.Forms.RadioButton();
			this.rbLizenzinformation = new System.Windows.Forms.RadioButton();
			this.rbVerwenden = new System.Windows.Forms.RadioButton();
			this.rbAnfordern = new System.Windows.Forms.RadioButton();
			this.SuspendLayout();
			// 
			// rbReset
			// 
			resources.ApplyResources(this.rbReset, "rbReset");
			this.rbReset.Name = "rbReset";
			this.rbReset.TabStop = true;
			this.toolTip1.SetToolTip(this.rbReset, resources.GetString("rbReset.ToolTip"));
			this.rbReset.UseVisualStyleBackColor = true;
			this.rbReset.CheckedChanged += new System.EventHandler(this.rbReset_CheckedChanged);
			// 
			// cmdTTreset
			// 
			this.cmdTTreset.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
			resources.ApplyResources(this.cmdTTreset, "cmdTTreset");
			this.cmdTTreset.Name = "cmdTTreset";
			this.cmdTTreset.UseVisualStyleBackColor = true;
			this.cmdTTreset.MouseHover += new System.EventHandler(this.cmdTTreset_MouseHover);
			// 
			// cmdTTanzeigen
			// 
			this.cmdTTanzeigen.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
			resources.ApplyResources(this.cmdTTanzeigen, "cmdTTanzeigen");
			this.cmdTTanzeigen.Name = "cmdTTanzeigen";
			this.cmdTTanzeigen.UseVisualStyleBackColor = true;
			this.cmdTTanzeigen.MouseHover += new System.EventHandler(this.cmdTTanzeigen_MouseHover);
			// 
			// cmdTTverwenden
			// 
			this.cmdTTverwenden.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
			resources.ApplyResources(this.cmdTTverwenden, "cmdTTverwenden");
			this.cmdTTverwenden.Name = "cmdTTverwenden";
			this.cmdTTverwenden.UseVisualStyleBackColor = true;
			this.cmdTTverwenden.MouseHover += new System.EventHandler(this.cmdTTverwenden_MouseHover);
			// 
			// cmdTTAnfordern
			// 
			this.cmdTTAnfordern.FlatAppearance.BorderColor = System.Drawing.Color.White;
			this.cmdTTAnfordern.FlatAppearance.BorderSize = 0;
			resources.ApplyResources(this.cmdTTAnfordern, "cmdTTAnfordern");
			this.cmdTTAnfordern.Name = "cmdTTAnfordern";
			this.cmdTTAnfordern.UseVisualStyleBackColor = true;
			this.cmdTTAnfordern.MouseHover += new System.EventHandler(this.cmdTTAnfordern_MouseHover);
			// 
			// lblHeader
			// 
			resources.ApplyResources(this.lblHeader, "lblHeader");
			this.lblHeader.Name = "lblHeader";
			// 
			// rbActivation
			// 
			resources.ApplyResources(this.rbActivation, "rbActivation");
			this.rbActivation.Name = "rbActivation";
			this.rbActivation.TabStop = true;
			this.rbActivation.UseVisualStyleBackColor = true;
			// 
			// rbLizenzinformation
			// 
			resources.ApplyResources(this.rbLizenzinformation, "rbLizenzinformation");
			this.rbLizenzinformation.Name = "rbLizenzinformation";
			this.rbLizenzinformation.UseVisualStyleBackColor = true;
			this.rbLizenzinformation.CheckedChanged += new System.EventHandler(this.rbLizenzinformation_CheckedChanged);
			// 
			// rbVerwenden
			// 
			resources.ApplyResources(this.rbVerwenden, "rbVerwenden");
			this.rbVerwenden.Name = "rbVerwenden";
			this.rbVerwenden.UseVisualStyleBackColor = true;
			this.rbVerwenden.CheckedChanged += new System.EventHandler(this.rbVerwenden_CheckedChanged);
			// 
			// rbAnfordern
			// 
			resources.ApplyResources(this.rbAnfordern, "rbAnfordern");
			this.rbAnfordern.Checked = true;
			this.rbAnfordern.Name = "rbAnfordern";
			this.rbAnfordern.TabStop = true;
			this.rbAnfordern.UseVisualStyleBackColor = true;
			this.rbAnfordern.CheckedChanged += new System.EventHandler(this.rbAnfordern_CheckedChanged);
			// 
			// PageStart
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.cmdTTreset);
			this.Controls.Add(this.cmdTTanzeigen);
			this.Controls.Add(this.cmdTTverwenden);
			this.Controls.Add(this.cmdTTAnfordern);
			this.Controls.Add(this.lblHeader);
			this.Controls.Add(this.rbActivation);
			this.Controls.Add(this.rbReset);
			this.Controls.Add(this.rbLizenzinformation);
			this.Controls.Add(this.rbVerwenden);
			this.Controls.Add(this.rbAnfordern);
			this.HelpId = 1006;
			this.Name = "PageStart";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion Komponenten-Designer-generierter Code
	}
}
