namespace FenbeFen
{
    partial class PageLizenzAnfordern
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PageLizenzAnfordern));
            this.rbEinzelplatz = new System.Windows.Forms.RadioButton();
            this.rbNetzwerk = new System.Windows.Forms.RadioButton();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.lblHeader = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // rbEinzelplatz
            // 
            resources.ApplyResources(this.rbEinzelplatz, "rbEinzelplatz");
            this.rbEinzelplatz.Checked = true;
            this.rbEinzelplatz.Name = "rbEinzelplatz";
            this.rbEinzelplatz.TabStop = true;
            this.toolTip1.SetToolTip(this.rbEinzelplatz, resources.GetString("rbEinzelplatz.ToolTip"));
            this.rbEinzelplatz.UseVisualStyleBackColor = true;
            // 
            // rbNetzwerk
            // 
            resources.ApplyResources(this.rbNetzwerk, "rbNetzwerk");
            this.rbNetzwerk.Name = "rbNetzwerk";
            this.rbNetzwerk.TabStop = true;
            this.toolTip1.SetToolTip(this.rbNetzwerk, resources.GetString("rbNetzwerk.ToolTip"));
            this.rbNetzwerk.UseVisualStyleBackColor = true;
            // 
            // lblHeader
            // 
            resources.ApplyResources(this.lblHeader, "lblHeader");
            this.lblHeader.Name = "lblHeader";
            // 
            // PageLizenzAnfordern
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblHeader);
            this.Controls.Add(this.rbNetzwerk);
            this.Controls.Add(this.rbEinzelplatz);
            this.HelpId = 1009;
            this.Name = "PageLizenzAnfordern";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        internal System.Windows.Forms.RadioButton rbEinzelplatz;
        internal System.Windows.Forms.RadioButton rbNetzwerk;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label lblHeader;

    }
}
