namespace FenbeFen
{
	partial class PageEnde
	{
		/// <summary> 
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Verwendete Ressourcen bereinigen.
		/// </summary>
		/// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PageEnde));
			this.txtSummary = new System.Windows.Forms.TextBox();
			this.browser = new System.Windows.Forms.WebBrowser();
			this.SuspendLayout();
			// 
			// txtSummary
			// 
			this.txtSummary.AccessibleDescription = null;
			this.txtSummary.AccessibleName = null;
			resources.ApplyResources(this.txtSummary, "txtSummary");
			this.txtSummary.BackgroundImage = null;
			this.txtSummary.Name = "txtSummary";
			this.txtSummary.ReadOnly = true;
			// 
			// browser
			// 
			this.browser.AccessibleDescription = null;
			this.browser.AccessibleName = null;
			resources.ApplyResources(this.browser, "browser");
			this.browser.MinimumSize = new System.Drawing.Size(20, 20);
			this.browser.Name = "browser";
			this.browser.ScriptErrorsSuppressed = true;
			// 
			// PageEnde
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackgroundImage = null;
			this.Controls.Add(this.browser);
			this.Controls.Add(this.txtSummary);
			this.Font = null;
			this.HelpId = 1038;
			this.Name = "PageEnde";
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		internal System.Windows.Forms.TextBox txtSummary;
		internal System.Windows.Forms.WebBrowser browser;
	}
}
