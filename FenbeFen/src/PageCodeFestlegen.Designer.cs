namespace FenbeFen
{
    partial class PageCodeFestlegen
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PageCodeFestlegen));
            this.lblNetzwerklizenz = new System.Windows.Forms.Label();
            this.txtNetzwerklizenz = new System.Windows.Forms.TextBox();
            this.btnNetzwerklizenz = new System.Windows.Forms.Button();
            this.rbStandardCode = new System.Windows.Forms.RadioButton();
            this.rbAlternativCode = new System.Windows.Forms.RadioButton();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.lblVorhanden = new System.Windows.Forms.Label();
            this.cmdTTdef2 = new System.Windows.Forms.Button();
            this.c1SuperTooltip1 = new C1.Win.C1SuperTooltip.C1SuperTooltip(this.components);
            this.lblHeader = new System.Windows.Forms.Label();
            this.panelCodes = new System.Windows.Forms.Panel();
            this.panelCodes.SuspendLayout();
            base.SuspendLayout();
            resources.ApplyResources(this.lblNetzwerklizenz, "lblNetzwerklizenz");
            this.lblNetzwerklizenz.Name = "lblNetzwerklizenz";
            resources.ApplyResources(this.txtNetzwerklizenz, "txtNetzwerklizenz");
            this.txtNetzwerklizenz.AllowDrop = true;
            this.txtNetzwerklizenz.Name = "txtNetzwerklizenz";
            this.txtNetzwerklizenz.TextChanged += new System.EventHandler(this.txtNetzwerklizenz_TextChanged);
            this.txtNetzwerklizenz.DragOver += new System.Windows.Forms.DragEventHandler(this.txtNetzwerklizenz_DragOver);
            this.txtNetzwerklizenz.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtNetzwerklizenz_DragDrop);
            resources.ApplyResources(this.btnNetzwerklizenz, "btnNetzwerklizenz");
            this.btnNetzwerklizenz.Name = "btnNetzwerklizenz";
            this.btnNetzwerklizenz.UseVisualStyleBackColor = true;
            this.btnNetzwerklizenz.Click += new System.EventHandler(this.btnNetzwerklizenz_Click);
            resources.ApplyResources(this.rbStandardCode, "rbStandardCode");
            this.rbStandardCode.Checked = true;
            this.rbStandardCode.Name = "rbStandardCode";
            this.rbStandardCode.TabStop = true;
            this.rbStandardCode.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.rbAlternativCode, "rbAlternativCode");
            this.rbAlternativCode.Name = "rbAlternativCode";
            this.rbAlternativCode.TabStop = true;
            this.rbAlternativCode.UseVisualStyleBackColor = true;
            this.folderBrowserDialog1.ShowNewFolderButton = false;
            resources.ApplyResources(this.lblVorhanden, "lblVorhanden");
            this.lblVorhanden.Name = "lblVorhanden";
            this.cmdTTdef2.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.cmdTTdef2, "cmdTTdef2");
            this.cmdTTdef2.Name = "cmdTTdef2";
            this.cmdTTdef2.UseVisualStyleBackColor = true;
            this.cmdTTdef2.MouseHover += new System.EventHandler(this.cmdTTdef2_MouseHover);
            this.c1SuperTooltip1.Font = new System.Drawing.Font("Tahoma", 8f);
            this.c1SuperTooltip1.RightToLeft = System.Windows.Forms.RightToLeft.Inherit;
            resources.ApplyResources(this.lblHeader, "lblHeader");
            this.lblHeader.Name = "lblHeader";
            this.panelCodes.Controls.Add(this.rbStandardCode);
            this.panelCodes.Controls.Add(this.cmdTTdef2);
            this.panelCodes.Controls.Add(this.rbAlternativCode);
            resources.ApplyResources(this.panelCodes, "panelCodes");
            this.panelCodes.Name = "panelCodes";
            resources.ApplyResources(this, "$this");
            base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            base.Controls.Add(this.panelCodes);
            base.Controls.Add(this.lblHeader);
            base.Controls.Add(this.lblVorhanden);
            base.Controls.Add(this.btnNetzwerklizenz);
            base.Controls.Add(this.txtNetzwerklizenz);
            base.Controls.Add(this.lblNetzwerklizenz);
            this.HelpId = 1012;
            base.Name = "PageCodeFestlegen";
            this.panelCodes.ResumeLayout(false);
            this.panelCodes.PerformLayout();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        #endregion
    }
}
