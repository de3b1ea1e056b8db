using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;

namespace FenbeFen
{
	public class BasisSeite : UserControl
	{
		protected static FrmMain form;
		#region Internally Used Member Variables

		private string btnNextText = String.Empty;
		private string btnNextTooltip = String.Empty;
		private string btnPreviousText = String.Empty;
		private string btnPreviousTooltip = String.Empty;
		protected string m_Header = "";
		private int m_HelpId = -1;

		#endregion

		#region Internal member variables.

		C1.Win.C1SuperTooltip.C1SuperTooltip m_ToolTip;

		/// <summary> 
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		#endregion

		#region Constructors
		/// <summary>
		/// Default Constructor
		/// </summary>
		public BasisSeite() : base()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}
		#endregion

		public FrmMain Formular
		{
			set
			{
                form = value;
			}
		}

		public virtual bool Next()
		{
			return (false);
		}

		public virtual bool Previous()
		{
			return (false);
		}

		public virtual bool Entfernen()
		{
			return (false);
		}

		protected void SetButtonNext(string caption, string tooltip)
		{
			if (btnNextText.Length == 0)
			{
				btnNextText = form.btnNext.Text;
			}
			form.btnNext.Text = caption;

			if (btnNextTooltip.Length == 0)
			{
				btnNextTooltip = form.toolTip1.GetToolTip(form.btnNext);
			}
			form.toolTip1.SetToolTip(form.btnNext, tooltip);
		}

		protected void ResetButtonNext()
		{
			form.btnNext.Text = btnNextText;
			form.toolTip1.SetToolTip(form.btnNext, btnNextTooltip);
		}

		protected void SetButtonPrevious(string caption, string tooltip)
		{
			if (btnPreviousText.Length == 0)
			{
				btnPreviousText = form.btnPrevious.Text;
			}
			form.btnPrevious.Text = caption;

			if (btnPreviousTooltip.Length == 0)
			{
				btnPreviousTooltip = form.toolTip1.GetToolTip(form.btnPrevious);
			}
			form.toolTip1.SetToolTip(form.btnPrevious, tooltip);
		}

		protected void ResetButtonPrevious()
		{
			form.btnPrevious.Text = btnPreviousText;
			form.toolTip1.SetToolTip(form.btnPrevious, btnPreviousTooltip);
		}

		/// <summary>
		/// Diese Methode wird von der abgeleitete Klasse aufgerufen, übernimmt die Überschrift
		/// der Seite und merkt sich den Text des Weiter-Buttons.
		/// </summary>
		public virtual void Init()
		{
			form.lblHeader.Text = m_Header;
			form.currentPage = this;

			btnNextText = form.btnNext.Text;
		}

		protected void ShowPage(BasisSeite page)
		{
			form.SuspendLayout();
			form.panelInhalt.Controls.Remove(this);
			form.panelInhalt.Controls.Add(page);
			page.Init();
			form.ResumeLayout();
		}

		protected void ShowEnde(string text)
		{
			form.SuspendLayout();
			form.panelInhalt.Controls.Remove(this);
			form.panelInhalt.Controls.Add(form.pageEnde);
			form.pageEnde.Init();
			form.pageEnde.txtSummary.Text = text;
			form.ResumeLayout();
		}

		protected void ShowEnde(string text, bool mitBrowser)
		{
			form.SuspendLayout();
			form.panelInhalt.Controls.Remove(this);
			form.panelInhalt.Controls.Add(form.pageEnde);
			form.pageEnde.Init();
			if (mitBrowser)
			{
				form.pageEnde.txtSummary.Visible = false;
				form.pageEnde.browser.Visible = true;

				UTF8Encoding encoding = new UTF8Encoding();
				MemoryStream htmlStream = new MemoryStream(encoding.GetBytes(text));
				form.pageEnde.browser.DocumentStream = htmlStream;

				form.pageEnde.browser.AllowNavigation = false;
			}
			else
			{
				form.pageEnde.txtSummary.Visible = true;
				form.pageEnde.browser.Visible = false;
				
				form.pageEnde.txtSummary.Text = text;
			}

			form.ResumeLayout();
		}

		/// <summary>
		/// Diese Header-Property definiert die Überschrift der abgeleiteten Seite.
		/// Die Klasse "BasisSeite" stellt diese Überschrift dann im Assistenten
		/// dar bzw. nutzt sie für die Bild- oder Knopf-Navigation.
		/// ACHTUNG: Da die Klasse "BasisSeite" nur von "UserControl" abgeleitet ist,
		/// funktionieren die Designer der abgeleiteten Klassen nur mit deklarativen
		/// Handler aus "BasisSeite". Aus diesem Grund mußte Localizable und
		/// DesignerSerializationVisibility auf die Property "Header" in der Code-Datei
		/// angewendet werden.
		/// </summary>
		[Localizable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public virtual string Header
		{
			get
			{
				return m_Header;
			}
			set
			{
				m_Header = value;
			}
		}

		/// <summary>
		/// Diese Hilfe-Id identifiziert die Hilfe-Id der abgeleiten Seite.
		/// Die Klasse "BasisSeite" nutzt diese zur Hilfe-Funktion.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public virtual int HelpId
		{
			get
			{
				return m_HelpId;
			}
			set
			{
				m_HelpId = value;
			}
		}

		protected void ShowToolTip(string strText, Control ctl)
		{
			ShowToolTip(strText, ctl, 4000);
		}

		protected void ShowToolTip(string strText, Control ctl, int iDuration)
		{
			try
			{
				if (m_ToolTip == null)
				{
					m_ToolTip = new C1.Win.C1SuperTooltip.C1SuperTooltip();
					m_ToolTip.RoundedCorners = true;
					m_ToolTip.UseFading = true;
				}
				else
				{
					m_ToolTip.Hide();
				}

				m_ToolTip.Show(strText, ctl, iDuration);

			}
			catch (System.Exception)
			{

			}
		}

		public void Help()
		{
			try
			{
				if (m_HelpId != -1)
				{
					FenbeFen.Help.ShowHelp(this, System.Windows.Forms.HelpNavigator.TopicId, m_HelpId.ToString());
				}
				else
				{
					FenbeFen.Help.ShowHelp(this, System.Windows.Forms.HelpNavigator.Index);
				}
			}
			catch (System.Exception Ex)
			{
				MessageBox.Show(Ex.Message, Properties.Resources.UeberschriftMeldungen, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}

		/// <summary> 
		/// Verwendete Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Vom Komponenten-Designer generierter Code
		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// AbstrakteSeite
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "AbstrakteSeite";
			this.Size = new System.Drawing.Size(204, 77);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
