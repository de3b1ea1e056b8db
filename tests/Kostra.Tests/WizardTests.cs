/*
 * Drives the licence wizard from the outside. Starten invokes the private Program.Main by
 * reflection and returns its exit code. A Bediener created before that call answers message boxes
 * and feeds queued steps into the running wizard. Tests that need no message loop build the form
 * with Assistent, which sets the same statics Main would, then call a page's Init and Next
 * directly. Program's statics (State, Lizenz, configreader, retCode) outlive each test, so every
 * test sets them again before use.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using FenbeFen;
using FenbeFen.Properties;
using Xunit;

namespace Kostra.Tests
{
    /// <summary>
    /// The licence wizard (001) as a user runs it, under Mono: message boxes are answered with Yes/OK
    /// and their texts kept. The licence check stays in force: no start, file or key passes it.
    /// </summary>
    [Collection("WinForms")]
    public class WizardTests
    {
        /// <summary>
        /// The configuration file is expected next to the test assembly.
        /// </summary>
        private static readonly string Konfig = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FenbeFen.KOSTRA-DWD.xml");

        [Fact]
        public void Start_MitSchluesselKonfigUndSprache_ZeigtStartseiteMitUngueltigerLizenz()
        {
            string header = null, status = null;
            bool aktivierung = true, reset = false;
            int rc;
            // The first step records the start page's state while the wizard is showing; the
            // second aborts. Aborting this way ends Main with 10 in every test here that does so.
            using (Bediener b = new Bediener(
                () => { header = Wizard.lblHeader.Text; status = Wizard.lblStatus.Text; aktivierung = Wizard.pageStart.rbActivation.Enabled; reset = Wizard.pageStart.rbReset.Checked; },
                () => Wizard.btnAbort.PerformClick()))
            {
                rc = Starten("KOSTRA-DWD", Konfig, "de");
                // The first box names the licence file, and the second is the abort confirmation
                // that Bediener answers with Yes.
                Assert.Contains("KOSTRA-DWD.lic", b.Meldungen[0]);
                Assert.Equal(Resources.Abbruch, b.Meldungen[1]);
            }
            Assert.Equal(10, rc);
            Assert.Equal(Resources.HeaderStart, header);
            Assert.Equal(Resources.StatusLizenzUngueltig, status);
            Assert.False(aktivierung);
            Assert.True(reset);
        }

        [Fact]
        public void Start_MitChinesischerSprachdatei_LaeuftInChinesischerKultur()
        {
            // An empty file is enough: its presence alone switches the culture, and the file name
            // "zh-CHN" leads to the culture name "zh-CN".
            string sprachdatei = Path.Combine(Application.StartupPath, "zh-CHN.helng");
            File.WriteAllText(sprachdatei, "");
            string kultur = null;
            try
            {
                // The culture is read inside the running wizard, because Starten restores the
                // thread's culture once Main returns.
                using (new Bediener(() => { kultur = Thread.CurrentThread.CurrentUICulture.Name; Wizard.btnAbort.PerformClick(); }))
                    Assert.Equal(10, Starten("KOSTRA-DWD", Konfig));
            }
            finally
            {
                File.Delete(sprachdatei);
            }
            Assert.Equal("zh-CN", kultur);
        }

        [Fact]
        public void Start_OhneArgumente_BietetNurInformationUndReset()
        {
            string header = null;
            bool anfordern = true, info = false;
            using (new Bediener(
                () => { header = Wizard.lblHeader.Text; anfordern = Wizard.pageStart.rbAnfordern.Enabled; info = Wizard.pageStart.rbLizenzinformation.Enabled; },
                () => Wizard.btnAbort.PerformClick()))
                Assert.Equal(10, Starten());
            Assert.Equal(Resources.StartDirekt, header);
            Assert.False(anfordern);
            Assert.True(info);
        }

        [Fact]
        public void Anfordern_PerInternet_LizenzserverLehntAb()
        {
            // A local licence server is started before the wizard and stopped in finally, even
            // when an assert fails.
            var server = LizenzServer.Server.Starten(LizenzServer.Server.Prefix);
            try
            {
                List<Action> schritte = BisDatenSenden();
                BasisSeite seite = null;
                // Next on the send page triggers the internet request; after the rejection the
                // wizard must still be on PageDatenSenden.
                schritte.Add(() => { Wizard.btnNext.PerformClick(); seite = Wizard.currentPage; });
                schritte.Add(() => Wizard.btnAbort.PerformClick());
                using (Bediener b = new Bediener(schritte.ToArray()))
                {
                    Assert.Equal(10, Starten("KOSTRA-DWD", Konfig, "de"));
                    // The second box announces the send, and the third joins the generic error
                    // text and the server's reason on a new line.
                    Assert.StartsWith(Resources.InternetSenden, b.Meldungen[1]);
                    Assert.Equal(Resources.PostSubmitterGenericErrorMessage + "\nLizenzanforderung abgelehnt", b.Meldungen[2]);
                }
                Assert.IsType<PageDatenSenden>(seite);
            }
            finally
            {
                server.Stop();
            }
        }

        [Fact]
        public void Anfordern_PerDatei_SchreibtDenAnforderungstext()
        {
            string ziel = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
            List<Action> schritte = BisDatenSenden();
            // Find searches recursively; Single throws unless exactly one such radio button
            // exists.
            schritte.Add(() => { Wizard.Controls.Find("rbDatei", true).OfType<RadioButton>().Single().Checked = true; Wizard.btnNext.PerformClick(); });
            // the save dialog: file name and Save
            schritte.Add(() =>
            {
                // Takes the most recently opened form as the save dialog; the file name goes into
                // the editable combo box, and the dialog is confirmed through the button whose
                // text contains "Save".
                Form dialog = Application.OpenForms.Cast<Form>().Last();
                Alle(dialog).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = ziel;
                Alle(dialog).OfType<Button>().First(k => k.Text.Contains("Save")).PerformClick();
            });
            // The last Next finishes the wizard, and Main returns 0.
            schritte.Add(() => Wizard.btnNext.PerformClick());
            try
            {
                using (new Bediener(schritte.ToArray()))
                    Assert.Equal(0, Starten("KOSTRA-DWD", Konfig, "de"));
                string[] zeilen = File.ReadAllLines(ziel);
                Assert.Equal("Programm: KOSTRA-DWD", zeilen[0]);
                Assert.StartsWith("Installationscode (Code 2): ", zeilen[3]);
                Assert.Equal(new[] { "Kunde: Muster GmbH", "Lizenznummer: KD-1234", "Telefon: 0123 45678", "E-Mail: info@muster.example" }, zeilen.Skip(4).Take(4));
                // A request marker is left in the licence folder; ClearAnforderung in finally
                // removes it so later tests see no pending request.
                Assert.True(File.Exists(Program.State.Lizenzpfad + "lizenzanforderung"));
            }
            finally
            {
                Program.State.ClearAnforderung();
                File.Delete(ziel);
            }
        }

        [Fact]
        public void Kontaktdaten_FalscheLizenznummerFehlenderNameOderLeereEmail_WerdenMitMeldungAbgelehnt()
        {
            PageKontaktdaten seite = new PageKontaktdaten();
            // Without steps, Bediener only answers and records message boxes.
            using (Bediener b = new Bediener())
            {
                // Trace: "K-1234" gives IllegaleLizenznummer; "KD-1234" with an empty name gives
                // KundennummerFehlt; an empty e-mail and "info@muster" each give IllegaleEmail.
                // Each rejection must make Next return false.
                seite.txtLizenz.Text = "K-1234";
                Assert.False(seite.Next());
                seite.txtLizenz.Text = "KD-1234";
                Assert.False(seite.Next());
                seite.txtKundennummer.Text = "Muster GmbH";
                seite.txtEmail.Text = "";
                Assert.False(seite.Next());
                seite.txtEmail.Text = "info@muster";
                Assert.False(seite.Next());
                Assert.Equal(new[] { Resources.IllegaleLizenznummer, Resources.KundennummerFehlt, Resources.IllegaleEmail, Resources.IllegaleEmail }, b.Meldungen);
            }
        }

        [Fact]
        public void Aktivierung_FalschesFormatUndWohlgeformterSchluessel_WerdenAbgelehnt()
        {
            // The trailing separator matters, because file names are appended directly to the
            // licence path.
            FrmMain frm = Assistent(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + "/"));
            TextBox txt = (TextBox)frm.pageAktivierung.Controls["txtActivation"];
            using (Bediener b = new Bediener())
            {
                // The short key fails the format check (IllegalerActivationKey); the six-group key
                // passes the format but fails verification (KeyFalsch); the text box keeps what
                // was typed.
                txt.Text = "ABCDE-12345";
                Assert.False(frm.pageAktivierung.Next());
                txt.Text = "ABCDE-FGHIJ-KLMNO-PQRST-UVWXY-Z1234";
                Assert.False(frm.pageAktivierung.Next());
                Assert.Equal(new[] { Resources.IllegalerActivationKey, Resources.KeyFalsch }, b.Meldungen);
            }
            Assert.Equal("ABCDE-FGHIJ-KLMNO-PQRST-UVWXY-Z1234", txt.Text);
        }

        [Fact]
        public void LizenzdateiVerwenden_FehlendeOderFremdeDatei_WirdAbgelehnt()
        {
            string pfad = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + "/");
            FrmMain frm = Assistent(pfad);
            string fremd = pfad + "fremd.lic";
            File.WriteAllText(fremd, "keine Lizenz");
            frm.pageLizenzVerwenden.Init();
            using (Bediener b = new Bediener())
            {
                // A missing path gives DateiExistiertNicht and a file with foreign content gives
                // LizenzdateiUngueltig; neither may create the licence file.
                frm.pageLizenzVerwenden.Controls["txtDatei"].Text = pfad + "fehlt.lic";
                Assert.False(frm.pageLizenzVerwenden.Next());
                frm.pageLizenzVerwenden.Controls["txtDatei"].Text = fremd;
                Assert.False(frm.pageLizenzVerwenden.Next());
                Assert.Equal(new[] { string.Format(Resources.DateiExistiertNicht, pfad + "fehlt.lic"), string.Format(Resources.LizenzdateiUngueltig, fremd) }, b.Meldungen);
            }
            Assert.False(File.Exists(Program.State.Lizenzdatei));
        }

        [Fact]
        public void Lizenzinformation_ZeigtKundeModuleSystem_UndEntfernenEinesBenutzersWirdAbgelehnt()
        {
            FrmMain frm = Assistent(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + "/"));
            // Without a licence file there are three customer nodes and no module nodes, and the
            // system node shows the licence file path.
            frm.pageLizenzinformation.Init();
            TreeNodeCollection knoten = frm.pageLizenzinformation.treeview.Nodes;
            Assert.Equal(3, knoten["NodeKunde"].Nodes.Count);
            Assert.Empty(knoten["NodeModule"].Nodes);
            Assert.Contains(string.Format(Resources.MeldungLizenzdatei, Program.State.Lizenzdatei), knoten["NodeSystem"].Nodes.Cast<TreeNode>().Select(n => n.Text));

            // Remove reports failure as a returned message, here the not-found text with the
            // licence file path.
            Assert.Equal(string.Format(Resources.LizenzdateiNichtGefunden, Program.State.Lizenzdatei), Program.Lizenz.Remove("D1000", "Benutzer"));
        }

        [Fact]
        public void Reset_MitFehlerhafterLiclocation_EntferntSieUndSetztAufDieDemolizenzZurueck()
        {
            string pfad = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + "/");
            FrmMain frm = Assistent(pfad);
            // A demo licence, an empty liclocation and a request marker are prepared. The status
            // and the empty Lizenzdatei describe a faulty location, which Init reports in
            // txtMeldung.
            File.WriteAllText(pfad + "KOSTRA-DWD.lic.demo", "Demo");
            File.WriteAllText(pfad + "liclocation", "");
            File.WriteAllText(pfad + "lizenzanforderung", "");
            Program.State.Status = CheckStatus.EStatus.LicLocationFehlerhaft;
            Program.State.Lizenzdatei = "";
            frm.pageReset.Init();
            Assert.StartsWith(string.Format(Resources.LicLocationFehler, pfad + "liclocation"), frm.pageReset.Controls["txtMeldung"].Text);

            using (Bediener b = new Bediener())
            {
                // Next asks NachfrageReset, which is answered Yes. The reset then deletes
                // liclocation and the request, copies the demo content to KOSTRA-DWD.lic and moves
                // to the end page.
                frm.pageReset.Next();
                Assert.Equal(new[] { Resources.NachfrageReset }, b.Meldungen);
            }
            Assert.False(File.Exists(pfad + "liclocation"));
            Assert.False(File.Exists(pfad + "lizenzanforderung"));
            Assert.Equal("Demo", File.ReadAllText(pfad + "KOSTRA-DWD.lic"));
            Assert.Same(frm.pageEnde, frm.currentPage);
        }

        /// <summary>The wizard's form and statics as Program.Main sets them, with the licence folder in a temp dir.</summary>
        private static FrmMain Assistent(string lizenzpfad)
        {
            // Created first, so that files the tests write under this path can be written.
            Directory.CreateDirectory(lizenzpfad);
            Program.configreader = new ConfigReader(Konfig);
            // Lizenzdatei is the path plus the file name, which relies on the path ending in a
            // separator.
            Program.State = new CheckStatus { NameLizenzdatei = "KOSTRA-DWD.lic", Lizenzpfad = lizenzpfad, Lizenzdatei = lizenzpfad + "KOSTRA-DWD.lic" };
            Program.Lizenz = new Lizenz();
            Program.Lizenz.SetKey("KOSTRA-DWD");
            Program.Lizenz.Init("de");
            // Lizenz gets the same CheckStatus instance, so later changes made through
            // Program.State reach it too.
            Program.Lizenz.Status = Program.State;
            return new FrmMain();
        }

        /// <summary>Runs Program.Main as the main program or a user starts it.</summary>
        private static int Starten(params string[] args)
        {
            // Main may change the UI culture through a language argument or file; restoring it
            // keeps that culture out of later tests.
            CultureInfo kultur = Thread.CurrentThread.CurrentUICulture;
            // Reset before each run because Program's statics survive from earlier tests.
            Program.retCode = -1;
            Program.StandAlone = false;
            try
            {
                // Main is non-public; an exception inside it arrives wrapped in
                // TargetInvocationException.
                return (int)typeof(Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { args });
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = kultur;
            }
        }

        private static FrmMain Wizard
        {
            // Single throws when no wizard form or several are open, so this is only usable while
            // Main runs.
            get { return Application.OpenForms.OfType<FrmMain>().Single(); }
        }

        /// <summary>Start page, single-seat licence, standard code, contact data: on to the send page.</summary>
        private static List<Action> BisDatenSenden()
        {
            // Each step runs only when the wizard shows a page and no message box is open. The
            // first selects requesting and goes on, the next two accept the defaults, and the last
            // enters contact data that pass validation.
            return new List<Action>
            {
                () => { Wizard.pageStart.rbAnfordern.Checked = true; Wizard.btnNext.PerformClick(); },
                () => Wizard.btnNext.PerformClick(),
                () => Wizard.btnNext.PerformClick(),
                () =>
                {
                    PageKontaktdaten k = Wizard.pageKontaktangaben;
                    k.txtLizenz.Text = "KD-1234";
                    k.txtKundennummer.Text = "Muster GmbH";
                    k.txtEmail.Text = "info@muster.example";
                    k.txtTelefon.Text = "0123 45678";
                    Wizard.btnNext.PerformClick();
                },
            };
        }

        private static IEnumerable<Control> Alle(Control c)
        {
            // Depth first: each child is followed by all of its descendants.
            return c.Controls.Cast<Control>().SelectMany(k => new[] { k }.Concat(Alle(k)));
        }

        /// <summary>
        /// Answers each message box with Yes/OK and keeps its text; between them runs the next step
        /// once the wizard shows a page.
        /// </summary>
        private sealed class Bediener : IDisposable
        {
            /// <summary>
            /// The texts in the order the boxes appeared.
            /// </summary>
            public readonly List<string> Meldungen = new List<string>();
            private readonly Queue<Action> schritte;
            /// <summary>
            /// Ticks arrive on the UI thread and keep arriving during the modal loops of message
            /// boxes and of Main.
            /// </summary>
            private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };

            public Bediener(params Action[] schritte)
            {
                this.schritte = new Queue<Action>(schritte);
                timer.Tick += Tick;
                timer.Start();
            }

            private void Tick(object sender, EventArgs e)
            {
                // The box is found by type name, and its text is read from a private field by
                // reflection.
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                if (box != null)
                {
                    // The DialogResult check keeps a box that is answered but not yet closed from
                    // being recorded twice.
                    if (box.DialogResult == DialogResult.None)
                    {
                        Meldungen.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                        box.DialogResult = DialogResult.Yes;
                    }
                }
                else if (schritte.Count > 0 && Application.OpenForms.OfType<FrmMain>().Any(f => f.currentPage != null))
                {
                    // posted, so that a step's own dialog does not block the next ticks
                    Wizard.BeginInvoke(schritte.Dequeue());
                }
            }

            public void Dispose()
            {
                // Disposing stops the timer; steps still queued are dropped.
                timer.Dispose();
            }
        }
    }
}
