/*
 * Wizard page for entering an activation key. Next checks the key's format, opens the licence,
 * applies the key, closes the licence, and then moves to the licence information page.
 */
using System.Windows.Forms;
using System.Text.RegularExpressions;
using FenbeFen.Properties;

namespace FenbeFen
{
	public partial class PageAktivierung : BasisSeite
	{
		public PageAktivierung()
		{
			InitializeComponent();
		}

		public override void Init()
		{
			base.Init();
			SetButtonNext(Resources.Aktivieren, Resources.TooltipAktivieren);
		}

		public override bool Previous()
		{
			ResetButtonNext();
			ShowPage(form.pageStart);
			return true;
		}

		public override bool Next()
		{
			// Requires six groups of exactly five word characters (letters, digits or underscore)
			// joined by hyphens, 35 characters in all.
			Regex reg = new Regex(@"^[\w]{5,5}-[\w]{5,5}-[\w]{5,5}-[\w]{5,5}-[\w]{5,5}-[\w]{5,5}$");
			if (!reg.Match(txtActivation.Text).Success)
			{
				MessageBox.Show(Resources.IllegalerActivationKey, Resources.UeberschriftMeldungen);
				return false;
			}

			Program.Lizenz.Prepare();
            string ret = Program.Lizenz.ApplyActivation(txtActivation.Text);
            // On failure the page stays open with the key still in the text box.
            if (ret.Length > 0)
            {
                MessageBox.Show(ret, Resources.UeberschriftMeldungen);
                return false;
            }
            Program.Lizenz.Quit();

            // The key is cleared only after a successful activation.
            txtActivation.Text = "";
			ResetButtonNext();
			ShowPage(form.pageLizenzinformation);
			return true;
		}
	}
}
