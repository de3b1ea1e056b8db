/*
 * Exercises the updater against its update list and against a real download. UpdateChecker keeps
 * only the entries newer than the version it is given. The dialog's private CheckFile and
 * Completed methods are reached by reflection. While they run, a WinForms timer counts and closes
 * every other open form as a shown message.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using Evdania.Updater;
using Xunit;

namespace Kostra.Tests
{
    [Collection("WinForms")]
    public class UpdaterTests
    {
        [Fact]
        public void UpdateChecker_KeepsOnlyNewerEntriesOfTheLocalList_AndNoneWhenNothingIsNewer()
        {
            UpdateChecker uc = new UpdateChecker(new Version(1, 0, 0, 0));
            Assert.True(uc.UpdateVerfuegbar);
            Assert.Equal(new[] { "2.0.0.0", "1.1.0.0" }, uc.ListUpdateInfos.Select(ui => ui.Version));

            UpdateChecker keins = new UpdateChecker(new Version(2, 0, 0, 0));
            Assert.False(keins.UpdateVerfuegbar);
            Assert.Empty(keins.ListUpdateInfos);
        }

        [Fact]
        public void Download_ShippedFilePassesTheMd5Check_AndAMismatchingFileIsReportedAsBroken_AndANetworkErrorAsFailed()
        {
            // Single throws unless exactly one entry of the list is downloadable.
            UpdateInfo ui = new UpdateChecker(new Version(1, 0, 0, 0)).ListUpdateInfos.Single(u => u.Downloadabel);
            string ziel = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + Path.GetFileName(ui.DownloadURL));
            // Needs network access; the target name is prefixed with a Guid to avoid collisions in
            // the temp folder.
            new WebClient().DownloadFile(ui.DownloadURL, ziel);

            using (FrmUpdateMeldung2 frm = new FrmUpdateMeldung2(new UpdateChecker(new Version(1, 0, 0, 0))))
            {
                MethodInfo checkFile = typeof(FrmUpdateMeldung2).GetMethod("CheckFile", BindingFlags.NonPublic | BindingFlags.Instance);
                // The unchanged download must match the hash from the list.
                Assert.True((bool)checkFile.Invoke(frm, new object[] { ziel, ui.Hash }));

                // A damaged download: the dialog reports it in a message box (closed here) and deletes the file
                File.AppendAllText(ziel, "defekt");
                int meldungen = 0;
                // A System.Windows.Forms timer ticks on the UI thread, so it still fires while a
                // message box runs its modal loop inside the invoked method.
                Timer timer = new Timer { Interval = 200 };
                timer.Tick += (s, e) =>
                {
                    // ToList copies first, because closing a form changes OpenForms during the
                    // iteration.
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != frm).ToList()) { meldungen++; f.Close(); }
                };
                timer.Start();
                bool ok = (bool)checkFile.Invoke(frm, new object[] { ziel, ui.Hash });
                // A download ended by a network error: the dialog says so and checks no file
                typeof(FrmUpdateMeldung2).GetField("m_strFileName2Save", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(frm, ziel);
                typeof(FrmUpdateMeldung2).GetMethod("Completed", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(frm, new object[] { null, new AsyncCompletedEventArgs(new WebException(), false, null) });
                timer.Stop();

                Assert.False(ok);
                // One message for the hash mismatch, one for the network error.
                Assert.Equal(2, meldungen);
                Assert.False(File.Exists(ziel));
            }
        }
    }
}
