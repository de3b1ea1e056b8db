/*
 * Shows a fixed tool-window dialog with a title and read-only, borderless message text. Both are
 * set by the constructor and can be changed later through Titel and Message; OK only closes the
 * form.
 */
using System;
using System.Windows.Forms;

namespace Evdania.Updater
{
    public partial class FrmMessage : Form
    {
        public FrmMessage(string strTitel, string strMessage)
        {
            // Must run first, because txtMessage is created inside InitializeComponent.
            InitializeComponent();

            this.Text = strTitel;
            this.txtMessage.Text = strMessage;
        }

        public string Titel
        {
            get { return this.Text; }
            set { this.Text = value; }
        }

        public string Message
        {
            get { return this.txtMessage.Text; }
            set { this.txtMessage.Text = value; }
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
