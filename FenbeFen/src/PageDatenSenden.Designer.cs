namespace FenbeFen
{
	partial class PageDatenSenden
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
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PageDatenSenden));
			this.rbInternet = new System.Windows.Forms.RadioButton();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.rbZwischenablage = new System.Windows.Forms.RadioButton();
			this.rbDatei = new System.Windows.Forms.RadioButton();
			this.rbDrucken = new System.Windows.Forms.RadioButton();
			this.label1 = new System.Windows.Forms.Label();
			this.txtZusammenfassung = new System.Windows.Forms.TextBox();
			this.printPreviewDialog1 = new System.Windows.Forms.PrintPreviewDialog();
			this.printDocument1 = new System.Drawing.Printing.PrintDocument();
			this.lblHeader = new System.Windows.Forms.Label();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.printDialog1 = new System.Windows.Forms.PrintDialog();
			this.SuspendLayout();
			// 
			// rbInternet
			// 
			resources.ApplyResources(this.rbInternet, "rbInternet");
			this.rbInternet.Checked = true;
			this.rbInternet.Name = "rbInternet";
			this.rbInternet.TabStop = true;
			this.toolTip1.SetToolTip(this.rbInternet, resources.GetString("rbInternet.ToolTip"));
			this.rbInternet.UseVisualStyleBackColor = true;
			this.rbInternet.CheckedChanged += new System.EventHandler(this.rbInternet_CheckedChanged);
			// 
			// rbZwischenablage
			// 
			resources.ApplyResources(this.rbZwischenablage, "rbZwischenablage");
			this.rbZwischenablage.Name = "rbZwischenablage";
			this.rbZwischenablage.TabStop = true;
			this.toolTip1.SetToolTip(this.rbZwischenablage, resources.GetString("rbZwischenablage.ToolTip"));
			this.rbZwischenablage.UseVisualStyleBackColor = true;
			this.rbZwischenablage.CheckedChanged += new System.EventHandler(this.rbZwischenablage_CheckedChanged);
			// 
			// rbDatei
			// 
			resources.ApplyResources(this.rbDatei, "rbDatei");
			this.rbDatei.Name = "rbDatei";
			this.rbDatei.TabStop = true;
			this.toolTip1.SetToolTip(this.rbDatei, resources.GetString("rbDatei.ToolTip"));
			this.rbDatei.UseVisualStyleBackColor = true;
			this.rbDatei.CheckedChanged += new System.EventHandler(this.rbDatei_CheckedChanged);
			// 
			// rbDrucken
			// 
			resources.ApplyResources(this.rbDrucken, "rbDrucken");
			this.rbDrucken.Name = "rbDrucken";
			this.rbDrucken.TabStop = true;
			this.toolTip1.SetToolTip(this.rbDrucken, resources.GetString("rbDrucken.ToolTip"));
			this.rbDrucken.UseVisualStyleBackColor = true;
			this.rbDrucken.CheckedChanged += new System.EventHandler(this.rbDrucken_CheckedChanged);
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// txtZusammenfassung
			// 
			resources.ApplyResources(this.txtZusammenfassung, "txtZusammenfassung");
			this.txtZusammenfassung.Name = "txtZusammenfassung";
			this.txtZusammenfassung.ReadOnly = true;
			// 
			// printPreviewDialog1
			// 
			resources.ApplyResources(this.printPreviewDialog1, "printPreviewDialog1");
			this.printPreviewDialog1.Document = this.printDocument1;
			this.printPreviewDialog1.Name = "printPreviewDialog1";
			// 
			// printDocument1
			// 
			this.printDocument1.DocumentName = "Lizenzanforderung";
			this.printDocument1.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument1_PrintPage);
			// 
			// lblHeader
			// 
			resources.ApplyResources(this.lblHeader, "lblHeader");
			this.lblHeader.Name = "lblHeader";
			// 
			// saveFileDialog1
			// 
			this.saveFileDialog1.DefaultExt = "txt";
			resources.ApplyResources(this.saveFileDialog1, "saveFileDialog1");
			// 
			// printDialog1
			// 
			this.printDialog1.AllowCurrentPage = true;
			this.printDialog1.Document = this.printDocument1;
			this.printDialog1.UseEXDialog = true;
			// 
			// PageDatenSenden
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.lblHeader);
			this.Controls.Add(this.txtZusammenfassung);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.rbDrucken);
			this.Controls.Add(this.rbDatei);
			this.Controls.Add(this.rbZwischenablage);
			this.Controls.Add(this.rbInternet);
			this.HelpId = 1016;
			this.Name = "PageDatenSenden";
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.RadioButton rbInternet;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.RadioButton rbZwischenablage;
		private System.Windows.Forms.RadioButton rbDatei;
		private System.Windows.Forms.RadioButton rbDrucken;
		private System.Windows.Forms.Label label1;
		internal System.Windows.Forms.TextBox txtZusammenfassung;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		private System.Windows.Forms.PrintDialog printDialog1;
		private System.Drawing.Printing.PrintDocument printDocument1;
		private System.Windows.Forms.PrintPreviewDialog printPreviewDialog1;
		private System.Windows.Forms.Label lblHeader;
	}
}
