namespace FenbeFen
{
    partial class PageLizenzinformation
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PageLizenzinformation));
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.treeview = new System.Windows.Forms.TreeView();
            this.SuspendLayout();
            // 
            // treeview
            // 
            this.treeview.AccessibleDescription = null;
            this.treeview.AccessibleName = null;
            resources.ApplyResources(this.treeview, "treeview");
            this.treeview.BackgroundImage = null;
            this.treeview.Font = null;
            this.treeview.Name = "treeview";
            this.treeview.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            ((System.Windows.Forms.TreeNode)(resources.GetObject("treeview.Nodes"))),
            ((System.Windows.Forms.TreeNode)(resources.GetObject("treeview.Nodes1"))),
            ((System.Windows.Forms.TreeNode)(resources.GetObject("treeview.Nodes2")))});
            this.toolTip1.SetToolTip(this.treeview, resources.GetString("treeview.ToolTip"));
            this.treeview.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeview_AfterSelect);
            // 
            // PageLizenzinformation
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.treeview);
            this.Font = null;
            this.HelpId = 1025;
            this.Name = "PageLizenzinformation";
            this.toolTip1.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ToolTip toolTip1;
        internal System.Windows.Forms.TreeView treeview;


    }
}
