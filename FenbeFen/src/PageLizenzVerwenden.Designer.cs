namespace FenbeFen
{
    partial class PageLizenzVerwenden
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PageLizenzVerwenden));
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.cmdTTneu = new System.Windows.Forms.Button();
            this.cmdTTvorh = new System.Windows.Forms.Button();
            this.btnDatei = new System.Windows.Forms.Button();
            this.txtDatei = new System.Windows.Forms.TextBox();
            this.lblArt = new System.Windows.Forms.Label();
            this.rbNeueLizenz = new System.Windows.Forms.RadioButton();
            this.rbNetzlizenz = new System.Windows.Forms.RadioButton();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.SuspendLayout();
            // 
            // cmdTTneu
            // 
            this.cmdTTneu.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.cmdTTneu, "cmdTTneu");
            this.cmdTTneu.Name = "cmdTTneu";
            this.cmdTTneu.UseVisualStyleBackColor = true;
            this.cmdTTneu.MouseHover += new System.EventHandler(this.cmdTTneu_MouseHover);
            // 
            // cmdTTvorh
            // 
            this.cmdTTvorh.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.cmdTTvorh, "cmdTTvorh");
            this.cmdTTvorh.Name = "cmdTTvorh";
            this.cmdTTvorh.UseVisualStyleBackColor = true;
            this.cmdTTvorh.MouseHover += new System.EventHandler(this.cmdTTvorh_MouseHover);
            // 
            // btnDatei
            // 
            resources.ApplyResources(this.btnDatei, "btnDatei");
            this.btnDatei.Name = "btnDatei";
            this.btnDatei.UseVisualStyleBackColor = true;
            this.btnDatei.Click += new System.EventHandler(this.btnDatei_Click);
            // 
            // txtDatei
            // 
            this.txtDatei.AllowDrop = true;
            resources.ApplyResources(this.txtDatei, "txtDatei");
            this.txtDatei.Name = "txtDatei";
            this.txtDatei.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtDatei_DragDrop);
            this.txtDatei.DragOver += new System.Windows.Forms.DragEventHandler(this.txtDatei_DragOver);
            // 
            // lblArt
            // 
            resources.ApplyResources(this.lblArt, "lblArt");
            this.lblArt.Name = "lblArt";
            // 
            // rbNeueLizenz
            // 
            resources.ApplyResources(this.rbNeueLizenz, "rbNeueLizenz");
            this.rbNeueLizenz.Checked = true;
            this.rbNeueLizenz.Name = "rbNeueLizenz";
            this.rbNeueLizenz.TabStop = true;
            this.rbNeueLizenz.UseVisualStyleBackColor = true;
            this.rbNeueLizenz.CheckedChanged += new System.EventHandler(this.rbNeueLizenz_CheckedChanged);
            // 
            // rbNetzlizenz
            // 
            resources.ApplyResources(this.rbNetzlizenz, "rbNetzlizenz");
            this.rbNetzlizenz.Name = "rbNetzlizenz";
            this.rbNetzlizenz.UseVisualStyleBackColor = true;
            this.rbNetzlizenz.CheckedChanged += new System.EventHandler(this.rbNetzlizenz_CheckedChanged);
            // 
            // openFileDialog1
            // 
            resources.ApplyResources(this.openFileDialog1, "openFileDialog1");
            // 
            // PageLizenzVerwenden
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cmdTTvorh);
            this.Controls.Add(this.cmdTTneu);
            this.Controls.Add(this.btnDatei);
            this.Controls.Add(this.txtDatei);
            this.Controls.Add(this.lblArt);
            this.Controls.Add(this.rbNeueLizenz);
            this.Controls.Add(this.rbNetzlizenz);
            this.HelpId = 1020;
            this.Name = "PageLizenzVerwenden";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.RadioButton rbNetzlizenz;
        private System.Windows.Forms.RadioButton rbNeueLizenz;
        private System.Windows.Forms.Label lblArt;
        private System.Windows.Forms.TextBox txtDatei;
        private System.Windows.Forms.Button btnDatei;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.Button cmdTTneu;
        private System.Windows.Forms.Button cmdTTvorh;
    }
}
