/*
 * Shows the data of the current license in a tree with three root nodes for customer, modules and
 * system, and lets the user remove a user from a module. Init opens the license with
 * Prepare(true), rebuilds the children of each root from Program.Lizenz, then calls Quit. Module
 * nodes hold their users as children tagged with the module ID; selecting a user enables the
 * remove button, and Entfernen hands that ID and the user name to Program.Lizenz.Remove.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace FenbeFen
{
    /// <summary>
    /// Anzeige der Informationen zur Lizenz.
    /// 
    /// 
    /// </summary>
    public partial class PageLizenzinformation : BasisSeite
    {

        #region Constructor
        /// <summary>
        /// Konstruktor
        /// </summary>
        public PageLizenzinformation() : base()
        {
            // Init looks up the roots by these keys; without a name the lookup returns null and
            // the Clear call on it fails. The names follow the resource node order: customer,
            // modules, system.
            InitializeComponent();
            // Mono's TreeNode does not read the node name back from the resources.
            treeview.Nodes[0].Name = "NodeKunde";
            treeview.Nodes[1].Name = "NodeModule";
            treeview.Nodes[2].Name = "NodeSystem";
        }
        #endregion Constructor

        #region Methods
        /// <summary>
        /// Seite vorbereiten
        /// </summary>
        public override void Init()
        {
            form.Cursor = Cursors.WaitCursor;
            base.Init();
            // The remove button is shown here but stays disabled until a user node is selected;
            // Previous hides it again.
            form.btnRemove.Visible = true;
            form.btnRemove.Enabled = false;
            SetButtonNext(Properties.Resources.Schliessen, Properties.Resources.TooltipBeenden);
            Program.Lizenz.Prepare(true);


            //----- Kundeninformationen
            TreeNode tn = treeview.Nodes["NodeKunde"];
            // Clearing the children first keeps repeated visits from adding the same lines twice.
            tn.Nodes.Clear();
            tn.Nodes.Add(String.Format(Properties.Resources.MeldungHersteller,Program.Lizenz.Hersteller));
            tn.Nodes.Add(String.Format(Properties.Resources.MeldungProgramm,Program.Lizenz.Projekt));
            tn.Nodes.Add(String.Format(Properties.Resources.MeldungKunde,Program.Lizenz.Kunde));

            //------ Module
            System.Collections.Generic.List<ModulInfo> Module = Program.Lizenz.Module;
            tn = treeview.Nodes["NodeModule"];
            tn.Nodes.Clear();
            foreach (ModulInfo info in Module)
            {
                string ModulName = info.Name;
                // Total 0 marks a module as not present, and then demo and expiry are not shown.
                // Example: name "Basis", Total 3, Demo true, Days 30 gives "Basis  (3, " plus the
                // demo text and ")", followed by the GueltigBis text filled with 30; Days -1 adds
                // no expiry text.
                if (info.Total == 0)
                {
                    ModulName = ModulName + Properties.Resources.NichtVorhanden;
                }
                else
                {
                    ModulName = ModulName + "  (" + info.Total.ToString();
                    if (info.Demo)
                    {
                        ModulName = ModulName + ", " + Properties.Resources.DemoVersion;
                    }
                    ModulName = ModulName + ")";
                    if (info.Days != -1)
                    {
                        ModulName = ModulName + String.Format(Properties.Resources.GueltigBis,info.Days);
                    }
                }
                TreeNode tnModul = tn.Nodes.Add(ModulName);
                foreach (string user in info.Benutzer)
                {
                    // Each user node carries the module ID as its Tag, which Entfernen reads back.
                    tnModul.Nodes.Add(user).Tag = info.ID;
                }
            }

            //----- Infos zur bestehenden Lizenz
            tn = treeview.Nodes["NodeSystem"];
            tn.Nodes.Clear();
            // The installation code shown is derived from the copy protection code by
            // GetInstallationCode.
            tn.Nodes.Add(String.Format(Properties.Resources.MeldungLizenzcode,Program.Lizenz.CopyProtectionCode,Program.Lizenz.GetInstallationCode(Program.Lizenz.CopyProtectionCode)));
            tn.Nodes.Add(String.Format(Properties.Resources.MeldungLizenzdatei,Program.Lizenz.Lizenzdatei));
            tn.Nodes.Add(String.Format(Properties.Resources.MeldungLizenzdateiID,Program.Lizenz.LizenzdateiID));
            tn.Nodes.Add(String.Format(Properties.Resources.MeldungLizenzdateiVersion,Program.Lizenz.LizenzdateiVersion));
            tn.Nodes.Add(String.Format(Properties.Resources.MeldungLizenzdateiDatum,Program.Lizenz.LizenzdateiDatum.ToString()));
            // Quit closes the Prepare(true) above; all license data is read between the two calls.
            Program.Lizenz.Quit();
            treeview.Nodes["NodeModule"].Expand();
            form.Cursor = Cursors.Default;
            if (form.pageStart.rbActivation.Checked)
            {
                // Previous checks the same option and restores the Back button only in this case.
                SetButtonPrevious(Properties.Resources.NeuerSchluessel, Properties.Resources.TooltipNeuerSchluessel);
            }
        }

        /// <summary>
        /// Assistent beenden
        /// </summary>
        /// <returns></returns>
        public override bool Next()
        {
            // Sets the program's return code before the form closes; no page is shown after this.
            Program.retCode = -99;
            form.Close();
            return false;
        }

        /// <summary>
        /// Zur vorhergehenden Seite wechseln
        /// </summary>
        /// <returns></returns>
        public override bool Previous()
        {
            form.btnRemove.Visible = false;
            ResetButtonNext();
            if (form.pageStart.rbActivation.Checked)
            {
                ResetButtonPrevious();
                ShowPage(form.pageAktivierung);
            }
            else
            {                    
                ShowPage(form.pageStart);
            }
            return true;
        }

        private void treeview_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Expand and collapse actions are ignored. Roots are level 0, their direct children
            // level 1 and users level 2, so only users enable removal.
            if (e.Action != TreeViewAction.Expand && e.Action != TreeViewAction.Collapse)
            {
                if (e.Node.IsSelected)
                {
                    if (e.Node.Level == 2)
                    {
                        form.btnRemove.Enabled = true;
                    }
                    else
                    {
                        form.btnRemove.Enabled = false;
                    }
                }

            }
        }

        /// <summary>
        /// Benutzer aus der Lizenz entfernen.
        /// </summary>
        /// <returns></returns>
        public override bool Entfernen()
        {
            TreeNode tn = treeview.SelectedNode;
            // Nothing happens without a selection or when the user answers No.
            if (tn != null && MessageBox.Show(String.Format(Properties.Resources.BenutzerEntfernen,tn.Text), Properties.Resources.UeberschriftMeldungen, MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                // An empty string from Remove means success, and only then is the node removed
                // from the tree; otherwise the message is shown and the node stays.
                string err = Program.Lizenz.Remove(tn.Tag as string, tn.Text);
                if (err.Length > 0)
                {
                    MessageBox.Show(err, Properties.Resources.UeberschriftMeldungen);
                }
                else
                {
                    tn.Remove();
                }
            }
            return true;
        }
        #endregion Methods

    }
}
