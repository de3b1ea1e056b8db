namespace FenbeFen
{
    partial class FrmMain
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmMain));
            this.panelLinks = new System.Windows.Forms.Panel();
            this.pictureEvdania = new System.Windows.Forms.PictureBox();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.btnRemove = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.btnAbort = new System.Windows.Forms.Button();
            this.btnNext = new System.Windows.Forms.Button();
            this.btnPrevious = new System.Windows.Forms.Button();
            this.panelTop = new System.Windows.Forms.Panel();
            this.lblStatus = new System.Windows.Forms.Label();
            this.lblVersion = new System.Windows.Forms.Label();
            this.lblHeader = new System.Windows.Forms.Label();
            this.panelInhalt = new System.Windows.Forms.Panel();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.panelLinks.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEvdania)).BeginInit();
            this.panelButtons.SuspendLayout();
            this.panelTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelLinks
            // 
            this.panelLinks.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.panelLinks, "panelLinks");
            this.panelLinks.Controls.Add(this.pictureEvdania);
            this.panelLinks.Name = "panelLinks";
            this.panelLinks.Paint += new System.Windows.Forms.PaintEventHandler(this.panelLinks_Paint);
            // 
            // pictureEvdania
            // 
            this.pictureEvdania.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.pictureEvdania, "pictureEvdania");
            this.pictureEvdania.Image = global::FenbeFen.Properties.Resources.logo_50_86_transp;
            this.pictureEvdania.Name = "pictureEvdania";
            this.pictureEvdania.TabStop = false;
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.btnRemove);
            this.panelButtons.Controls.Add(this.btnHelp);
            this.panelButtons.Controls.Add(this.btnAbort);
            this.panelButtons.Controls.Add(this.btnNext);
            this.panelButtons.Controls.Add(this.btnPrevious);
            resources.ApplyResources(this.panelButtons, "panelButtons");
            this.panelButtons.Name = "panelButtons";
            // 
            // btnRemove
            // 
            resources.ApplyResources(this.btnRemove, "btnRemove");
            this.btnRemove.Name = "btnRemove";
            this.toolTip1.SetToolTip(this.btnRemove, resources.GetString("btnRemove.ToolTip"));
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // btnHelp
            // 
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.Name = "btnHelp";
            this.toolTip1.SetToolTip(this.btnHelp, resources.GetString("btnHelp.ToolTip"));
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // btnAbort
            // 
            resources.ApplyResources(this.btnAbort, "btnAbort");
            this.btnAbort.Name = "btnAbort";
            this.toolTip1.SetToolTip(this.btnAbort, resources.GetString("btnAbort.ToolTip"));
            this.btnAbort.UseVisualStyleBackColor = true;
            this.btnAbort.Click += new System.EventHandler(this.btnAbort_Click);
            // 
            // btnNext
            // 
            resources.ApplyResources(this.btnNext, "btnNext");
            this.btnNext.Name = "btnNext";
            this.toolTip1.SetToolTip(this.btnNext, resources.GetString("btnNext.ToolTip"));
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnPrevious
            // 
            resources.ApplyResources(this.btnPrevious, "btnPrevious");
            this.btnPrevious.Name = "btnPrevious";
            this.toolTip1.SetToolTip(this.btnPrevious, resources.GetString("btnPrevious.ToolTip"));
            this.btnPrevious.UseVisualStyleBackColor = true;
            this.btnPrevious.Click += new System.EventHandler(this.btnPrevious_Click);
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.lblStatus);
            this.panelTop.Controls.Add(this.lblVersion);
            this.panelTop.Controls.Add(this.lblHeader);
            resources.ApplyResources(this.panelTop, "panelTop");
            this.panelTop.Name = "panelTop";
            this.panelTop.Paint += new System.Windows.Forms.PaintEventHandler(this.panelTop_Paint);
            // 
            // lblStatus
            // 
            resources.ApplyResources(this.lblStatus, "lblStatus");
            this.lblStatus.Name = "lblStatus";
            // 
            // lblVersion
            // 
            resources.ApplyResources(this.lblVersion, "lblVersion");
            this.lblVersion.Name = "lblVersion";
            // 
            // lblHeader
            // 
            resources.ApplyResources(this.lblHeader, "lblHeader");
            this.lblHeader.Name = "lblHeader";
            // 
            // panelInhalt
            // 
            resources.ApplyResources(this.panelInhalt, "panelInhalt");
            this.panelInhalt.Name = "panelInhalt";
            // 
            // FrmMain
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelInhalt);
            this.Controls.Add(this.panelTop);
            this.Controls.Add(this.panelButtons);
            this.Controls.Add(this.panelLinks);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Name = "FrmMain";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmMain_FormClosing);
            this.Shown += new System.EventHandler(this.FrmMain_Shown);
            this.panelLinks.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureEvdania)).EndInit();
            this.panelButtons.ResumeLayout(false);
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panelLinks;
        private System.Windows.Forms.Panel panelButtons;
        private System.Windows.Forms.Button btnHelp;
        internal System.Windows.Forms.Button btnNext;
        internal System.Windows.Forms.Button btnPrevious;
        private System.Windows.Forms.Panel panelTop;
        internal System.Windows.Forms.Label lblHeader;
        internal System.Windows.Forms.Panel panelInhalt;
        private System.Windows.Forms.PictureBox pictureEvdania;
        private System.Windows.Forms.Label lblVersion;
        internal System.Windows.Forms.ToolTip toolTip1;
        internal System.Windows.Forms.Button btnAbort;
        internal System.Windows.Forms.Button btnRemove;
        internal System.Windows.Forms.Label lblStatus;
    }
}
