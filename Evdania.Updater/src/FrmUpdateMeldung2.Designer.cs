using System;
using System.Windows.Forms;

namespace Evdania.Updater
{
    public partial class FrmUpdateMeldung2 : Form
    {

        System.ComponentModel.IContainer components;
        private Label lblVerfgbUpdates;
        private Button cmdOk;
        private Button cmdDownload;
        private ListView lstUpdates;
        private ColumnHeader colVersion;
        private ColumnHeader colFrei;
        private ColumnHeader colId;
        private LinkLabel linkWeb;
        private GroupBox gpInfos;
        private Label lblUpdateArt;
        private TextBox txtInfos;
        private ProgressBar pbDownload;
        private Button cmdDownloadAbbr;
        private Label label1;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmUpdateMeldung2));
            this.lblVerfgbUpdates = new System.Windows.Forms.Label();
            this.cmdOk = new System.Windows.Forms.Button();
            this.cmdDownload = new System.Windows.Forms.Button();
            this.lstUpdates = new System.Windows.Forms.ListView();
            this.colVersion = new System.Windows.Forms.ColumnHeader();
            this.colFrei = new System.Windows.Forms.ColumnHeader();
            this.colId = new System.Windows.Forms.ColumnHeader();
            this.linkWeb = new System.Windows.Forms.LinkLabel();
            this.gpInfos = new System.Windows.Forms.GroupBox();
            this.lblUpdateArt = new System.Windows.Forms.Label();
            this.txtInfos = new System.Windows.Forms.TextBox();
            this.pbDownload = new System.Windows.Forms.ProgressBar();
            this.cmdDownloadAbbr = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.gpInfos.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblVerfgbUpdates
            // 
            resources.ApplyResources(this.lblVerfgbUpdates, "lblVerfgbUpdates");
            this.lblVerfgbUpdates.BackColor = System.Drawing.SystemColors.Control;
            this.lblVerfgbUpdates.Name = "lblVerfgbUpdates";
            // 
            // cmdOk
            // 
            resources.ApplyResources(this.cmdOk, "cmdOk");
            this.cmdOk.Name = "cmdOk";
            this.cmdOk.UseVisualStyleBackColor = true;
            this.cmdOk.Click += new System.EventHandler(this.cmdOk_Click);
            // 
            // cmdDownload
            // 
            resources.ApplyResources(this.cmdDownload, "cmdDownload");
            this.cmdDownload.Name = "cmdDownload";
            this.cmdDownload.UseVisualStyleBackColor = true;
            this.cmdDownload.Click += new System.EventHandler(this.cmdDownload_Click);
            // 
            // lstUpdates
            // 
            resources.ApplyResources(this.lstUpdates, "lstUpdates");
            this.lstUpdates.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colVersion,
            this.colFrei,
            this.colId});
            this.lstUpdates.MultiSelect = false;
            this.lstUpdates.Name = "lstUpdates";
            this.lstUpdates.UseCompatibleStateImageBehavior = false;
            this.lstUpdates.View = System.Windows.Forms.View.List;
            this.lstUpdates.SelectedIndexChanged += new System.EventHandler(this.lstUpdates_SelectedIndexChanged);
            // 
            // colVersion
            // 
            resources.ApplyResources(this.colVersion, "colVersion");
            // 
            // colFrei
            // 
            resources.ApplyResources(this.colFrei, "colFrei");
            // 
            // colId
            // 
            resources.ApplyResources(this.colId, "colId");
            // 
            // linkWeb
            // 
            resources.ApplyResources(this.linkWeb, "linkWeb");
            this.linkWeb.Name = "linkWeb";
            this.linkWeb.TabStop = true;
            this.linkWeb.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkWeb_LinkClicked);
            // 
            // gpInfos
            // 
            resources.ApplyResources(this.gpInfos, "gpInfos");
            this.gpInfos.BackColor = System.Drawing.SystemColors.Control;
            this.gpInfos.Controls.Add(this.lblUpdateArt);
            this.gpInfos.Controls.Add(this.txtInfos);
            this.gpInfos.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.gpInfos.Name = "gpInfos";
            this.gpInfos.TabStop = false;
            // 
            // lblUpdateArt
            // 
            resources.ApplyResources(this.lblUpdateArt, "lblUpdateArt");
            this.lblUpdateArt.Name = "lblUpdateArt";
            // 
            // txtInfos
            // 
            resources.ApplyResources(this.txtInfos, "txtInfos");
            this.txtInfos.BackColor = System.Drawing.SystemColors.Control;
            this.txtInfos.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtInfos.Name = "txtInfos";
            // 
            // pbDownload
            // 
            resources.ApplyResources(this.pbDownload, "pbDownload");
            this.pbDownload.Name = "pbDownload";
            // 
            // cmdDownloadAbbr
            // 
            resources.ApplyResources(this.cmdDownloadAbbr, "cmdDownloadAbbr");
            this.cmdDownloadAbbr.Name = "cmdDownloadAbbr";
            this.cmdDownloadAbbr.UseVisualStyleBackColor = true;
            this.cmdDownloadAbbr.Click += new System.EventHandler(this.cmdDownloadAbbr_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // FrmUpdateMeldung2
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cmdDownloadAbbr);
            this.Controls.Add(this.pbDownload);
            this.Controls.Add(this.gpInfos);
            this.Controls.Add(this.linkWeb);
            this.Controls.Add(this.lstUpdates);
            this.Controls.Add(this.cmdDownload);
            this.Controls.Add(this.cmdOk);
            this.Controls.Add(this.lblVerfgbUpdates);
            this.MinimizeBox = false;
            this.Name = "FrmUpdateMeldung2";
            this.ShowIcon = false;
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmUpdateMeldung2_FormClosing);
            this.Shown += new System.EventHandler(this.FrmUpdateMeldung2_Shown);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.FrmUpdateMeldung2_Paint);
            this.gpInfos.ResumeLayout(false);
            this.gpInfos.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
