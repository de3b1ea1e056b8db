namespace FenbeFen
{
    partial class PageKontaktdaten
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PageKontaktdaten));
            this.label1 = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.txtLizenz = new System.Windows.Forms.TextBox();
            this.txtEmail = new System.Windows.Forms.TextBox();
            this.txtTelefon = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtKundennummer = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.lblHeader = new System.Windows.Forms.Label();
            this.lblPflichtfeld = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // txtLizenz
            // 
            resources.ApplyResources(this.txtLizenz, "txtLizenz");
            this.txtLizenz.Name = "txtLizenz";
            this.toolTip1.SetToolTip(this.txtLizenz, resources.GetString("txtLizenz.ToolTip"));
            // 
            // txtEmail
            // 
            resources.ApplyResources(this.txtEmail, "txtEmail");
            this.txtEmail.Name = "txtEmail";
            this.toolTip1.SetToolTip(this.txtEmail, resources.GetString("txtEmail.ToolTip"));
            // 
            // txtTelefon
            // 
            resources.ApplyResources(this.txtTelefon, "txtTelefon");
            this.txtTelefon.Name = "txtTelefon";
            this.toolTip1.SetToolTip(this.txtTelefon, resources.GetString("txtTelefon.ToolTip"));
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // txtKundennummer
            // 
            resources.ApplyResources(this.txtKundennummer, "txtKundennummer");
            this.txtKundennummer.Name = "txtKundennummer";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // lblHeader
            // 
            resources.ApplyResources(this.lblHeader, "lblHeader");
            this.lblHeader.Name = "lblHeader";
            // 
            // lblPflichtfeld
            // 
            resources.ApplyResources(this.lblPflichtfeld, "lblPflichtfeld");
            this.lblPflichtfeld.Name = "lblPflichtfeld";
            // 
            // PageKontaktdaten
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblPflichtfeld);
            this.Controls.Add(this.lblHeader);
            this.Controls.Add(this.txtTelefon);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.txtEmail);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtKundennummer);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtLizenz);
            this.Controls.Add(this.label1);
            this.HelpId = 1014;
            this.Name = "PageKontaktdaten";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ToolTip toolTip1;
        internal System.Windows.Forms.TextBox txtLizenz;
        internal System.Windows.Forms.TextBox txtEmail;
        internal System.Windows.Forms.TextBox txtTelefon;
        private System.Windows.Forms.Label label2;
        internal System.Windows.Forms.TextBox txtKundennummer;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label lblHeader;
        private System.Windows.Forms.Label lblPflichtfeld;
    }
}
