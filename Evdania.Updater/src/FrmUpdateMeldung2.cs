/*
 * Lists the updates an UpdateChecker found and shows the selected update's info lines, web link
 * and whether it can be downloaded. A download goes through cmdDownload_Click, which stores the
 * URL, target path and hash, and then DownloadFile, which starts an asynchronous WebClient
 * transfer. ProgressChanged and Completed report back from that transfer, and Completed verifies
 * the file through CheckFile. m_wc is the shared state: CanClose, the cancel button and
 * FormClosing read it to tell whether a transfer is running.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Net;
using System.Security.Cryptography;
using static Evdania.Kostra.Common.Logger;

namespace Evdania.Updater
{
    partial class FrmUpdateMeldung2
    {
        /// <summary>
        /// Source of UpdateVerfuegbar and ListUpdateInfos; the constructor sets it once.
        /// </summary>
        UpdateChecker m_uc;
        /// <summary>
        /// Set by DownloadFile and cleared by Completed; while it is non-null and IsBusy, a
        /// transfer counts as running.
        /// </summary>
        WebClient m_wc;
        /// <summary>
        /// These three are filled together from the selected UpdateInfo before DownloadFile runs;
        /// Completed and CheckFile later read the path and hash.
        /// </summary>
        string m_strDownloadUrl;
        string m_strFileName2Save;
        string m_strFileHash;

        public FrmUpdateMeldung2(UpdateChecker uc)
        {
            m_uc = uc;

            InitializeComponent();
        }

        /// <summary>
        /// The list is filled only when an update is available; otherwise the dialog stays empty
        /// and the download button keeps its designer state.
        /// </summary>
        private void FrmUpdateMeldung2_Shown(object sender, EventArgs e)
        {
            cmdDownloadAbbr.Visible = false;
            pbDownload.Visible = false;

            if (m_uc.UpdateVerfuegbar)
            {
                this.lstUpdates.CheckBoxes = false;
                this.lstUpdates.FullRowSelect = true;
                this.lstUpdates.GridLines = true;
                this.lstUpdates.LabelEdit = false;
                this.lstUpdates.MultiSelect = false;
                this.lstUpdates.BeginUpdate();
                this.lstUpdates.Items.Clear();
                this.lstUpdates.HideSelection = false;
                this.lstUpdates.Items.Clear();
                // Stays disabled until EnableDownloadCtls finds a selected update that can be
                // downloaded.
                this.cmdDownload.Enabled = false;
                ListViewItem item;

                foreach (UpdateInfo ui in m_uc.ListUpdateInfos)
                {
                    item =
                        new ListViewItem(new string[]
                                            {
                                                ui.Version, ui.Version
                                            }
                            );
                    // Every later handler reads the update data back from Tag, not from the item
                    // text.
                    item.Tag = ui;
                    lstUpdates.Items.Add(item);
                }

                lstUpdates.EndUpdate();

                try
                {
                    // Selecting raises SelectedIndexChanged, which fills the info panel; an empty
                    // list makes Items[0] throw, and the catch leaves the panel blank.
                    lstUpdates.Items[0].Selected = true;
                }
                catch { }

                ResizeDialog();
            }
        }

        private void ResizeDialog()
        {
            try
            {
                // The MinValue sentinel survives when there are no items or no info lines, and
                // then no resize happens.
                double newDlgWdth = double.MinValue;
                Graphics g = this.CreateGraphics();

                foreach (ListViewItem item in lstUpdates.Items)
                {
                    SizeF res;
                    UpdateInfo ui = item.Tag as UpdateInfo;

                    foreach (string info in ui.Infos)
                    {
                        res = g.MeasureString(info, this.txtInfos.Font);
                        newDlgWdth = Math.Max(res.Width, newDlgWdth);
                    }
                }
                g.Dispose();

                if (newDlgWdth > double.MinValue)
                {
                    if (this.txtInfos.Size.Width < newDlgWdth)
                    {
                        newDlgWdth = Math.Min(800, newDlgWdth);
                        int iDiff = this.Size.Width - this.txtInfos.Size.Width;
                        this.Width = iDiff + (int)newDlgWdth;
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Because MultiSelect is off, at most one item is selected; with none, nothing happens.
        /// The file name is the URL's last path segment, so ".../setup.exe" saved into C:\Temp
        /// becomes C:\Temp\setup.exe.
        /// </summary>
        private void cmdDownload_Click(object sender, EventArgs e)
        {
            UpdateInfo ui = null;

            foreach (ListViewItem item in lstUpdates.SelectedItems)
            {
                ui = item.Tag as UpdateInfo;
            }

            if (ui == null) return;

            FolderBrowserDialog folderDlg = new FolderBrowserDialog();
            if (folderDlg.ShowDialog() == DialogResult.OK)
            {
                m_strDownloadUrl = ui.DownloadURL;
                m_strFileName2Save = Path.Combine(folderDlg.SelectedPath, Path.GetFileName(ui.DownloadURL));
                m_strFileHash = ui.Hash;

                DownloadFile();
            }
        }

        /// <summary>
        /// Swaps OK for the progress bar and cancel button while the transfer runs, and restores
        /// them if the user declines to overwrite an existing file. Exceptions raised before the
        /// transfer starts, such as a malformed URL in new Uri, are shown as a message.
        /// </summary>
        private void DownloadFile()
        {
            try
            {
                this.cmdDownloadAbbr.Visible =
                this.pbDownload.Visible = true;
                this.cmdOk.Visible = false;

                if (File.Exists(m_strFileName2Save))
                {
                    if (MessageBox.Show(this, Properties.Resources.DateiExistiertSchon, "", MessageBoxButtons.YesNo) == DialogResult.No)
                    {
                        this.cmdDownloadAbbr.Visible =
                        this.pbDownload.Visible = false;
                        this.cmdOk.Visible = true;
                        return;
                    }

                    File.Delete(m_strFileName2Save);
                }

                // Handlers are attached before DownloadFileAsync, so no progress or completion
                // event is missed.
                m_wc = Einstellungen.Instance.CreateWebClient();

                pbDownload.Minimum = 0;
                pbDownload.Maximum = 100;
                pbDownload.Value = 0;

                m_wc.DownloadFileCompleted += new AsyncCompletedEventHandler(Completed);
                m_wc.DownloadProgressChanged += new DownloadProgressChangedEventHandler(ProgressChanged);
                m_wc.DownloadFileAsync(new Uri(m_strDownloadUrl), m_strFileName2Save);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, string.Empty);
            }
        }

        void ProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // ProgressPercentage runs 0 to 100, which matches the Minimum and Maximum set in
            // DownloadFile.
            this.pbDownload.Value = e.ProgressPercentage;

            if (!this.cmdDownloadAbbr.Visible) this.cmdDownloadAbbr.Visible = true;
        }

        /// <summary>
        /// Restores the buttons in every case. An error shows a message, a cancellation shows
        /// nothing, and success goes through CheckFile. Clearing m_wc last tells CanClose that
        /// nothing is running.
        /// </summary>
        void Completed(object sender, AsyncCompletedEventArgs e)
        {
            this.pbDownload.Visible =
            this.cmdDownloadAbbr.Visible = false;
            this.cmdOk.Visible = true;

            if (e.Error != null)
            {
                MessageBox.Show(Properties.Resources.DownloadNichtMoeglich);
            }
            else if (!e.Cancelled)
            {
                if (CheckFile(m_strFileName2Save, m_strFileHash))
                {
                    MessageBox.Show(Properties.Resources.DownloadFertig);
                }
            }
            m_wc = null;
        }

        /// <summary>
        /// Files under 10 bytes count as a failed download. Otherwise the MD5 of the whole file is
        /// compared with the expected hash, with both sides lowercased.
        /// </summary>
        private bool CheckFile(string strDateipfad, string strChecksumme)
        {
            FileStream f = File.OpenRead(strDateipfad);

            if (f.Length < 10)
            {
                f.Close();
                MessageBox.Show(Properties.Resources.DownloadNichtMoeglich);
                return false;
            }

            System.Security.Cryptography.MD5CryptoServiceProvider md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
            byte[] bytes = md5.ComputeHash(f);
            f.Close();

            // BitConverter gives "0A-FF"; dropping the dashes and lowercasing gives "0aff", the
            // form the comparison uses.
            string strHash = BitConverter.ToString(bytes).Replace("-", "").ToLower();
           
            if (strHash == strChecksumme.ToLower())
            {
                return true;
            }
            else
            {
                Log.Info("Checksummen stimmen nicht überein, Datei -> " + strHash +
                  " Downloadinfos -> " + strChecksumme.ToLower());

                FileInfo  fi = new FileInfo(strDateipfad);
                Log.Info("Dateigröße : " + fi.Length);

                MessageBox.Show(Properties.Resources.DownloadDefekt);
                File.Delete(strDateipfad);
                return false;

            }
        }

        private void lstUpdates_SelectedIndexChanged(object sender, EventArgs e)
        {
            EnableDownloadCtls();
        }

        /// <summary>
        /// The info lines are each prefixed with character code 7 and a space. Download is enabled
        /// only when Downloadabel is true and DownloadURL is non-empty. With no selection the loop
        /// is skipped, so the previous text and button state remain.
        /// </summary>
        private void EnableDownloadCtls()
        {
            foreach (ListViewItem item in lstUpdates.SelectedItems)
            {
                UpdateInfo ui = item.Tag as UpdateInfo;

                StringBuilder strInfos = new StringBuilder();

                UpdateLink(ui);

                foreach (string info in ui.Infos)
                {
                    strInfos.AppendLine(Convert.ToChar(7) + " " + info);
                }
                txtInfos.Text = strInfos.ToString();

                if (ui.Downloadabel && !string.IsNullOrEmpty(ui.DownloadURL))
                {
                    this.lblUpdateArt.Text = Properties.Resources.KostenlosesUpgrade;
                    this.cmdDownload.Enabled = true;
                }
                else
                {
                    this.lblUpdateArt.Text = Properties.Resources.KostenpflichtigesUpgrade;
                    this.cmdDownload.Enabled = false;
                }
            }
        }

        private void UpdateLink(UpdateInfo ui)
        {
            if (ui.UpdateUrl == string.Empty)
            {
                this.linkWeb.Visible = false;
                return;
            }

            this.linkWeb.Visible = true;
            this.linkWeb.Links.Clear();

            this.linkWeb.Text = ui.Downloadabel ? Properties.Resources.GeheZuDownloadseite : Properties.Resources.GeheZuInfoSeite;
            // A single link spans the whole text and carries the URL as LinkData, which
            // linkWeb_LinkClicked reads.
            this.linkWeb.Links.Add(0, this.linkWeb.Text.Length, ui.UpdateUrl);
        }

        /// <summary>
        /// Opens the target only if it is an absolute http or https URL; anything else is ignored,
        /// and exceptions are only logged.
        /// </summary>
        private void linkWeb_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                linkWeb.Links[linkWeb.Links.IndexOf(e.Link)].Visited = true;

                string target = e.Link.LinkData as string;
                Uri targetUri;
                if (target != null &&
                    Uri.TryCreate(target, UriKind.Absolute, out targetUri) &&
                    (targetUri.Scheme == Uri.UriSchemeHttp || targetUri.Scheme == Uri.UriSchemeHttps))
                {
                    System.Diagnostics.Process.Start(targetUri.AbsoluteUri);
                }
            }
            catch (Exception ex)
            {
                Log.Info("linkWeb_LinkClicked : " + ex.Message);
            }
        }

        private void FrmUpdateMeldung2_Paint(object sender, PaintEventArgs e)
        {
           
        }

        /// <summary>
        /// CancelAsync makes Completed run with Cancelled set, so no message appears.
        /// </summary>
        private void cmdDownloadAbbr_Click(object sender, EventArgs e)
        {
            if (m_wc != null && m_wc.IsBusy) 
            {
                m_wc.CancelAsync();
                this.pbDownload.Value = 0;
            }
        }

        /// <summary>
        /// Windows shutdown and Application.Exit close without asking; every other close, including
        /// Close from cmdOk_Click, goes through CanClose.
        /// </summary>
        private void FrmUpdateMeldung2_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason != CloseReason.WindowsShutDown &&
                e.CloseReason != CloseReason.ApplicationExitCall && !CanClose())
            {
                e.Cancel = true;
            }
        }

        private void cmdOk_Click(object sender, EventArgs e)
        {
            if (CanClose())
            {
                this.Close();
            }
        }

        /// <summary>
        /// Returns true when no transfer is running. Otherwise it asks the user: Yes cancels the
        /// transfer and allows closing, No keeps the form open.
        /// </summary>
        private bool CanClose()
        {
            if (m_wc != null && m_wc.IsBusy)
            {
                if (MessageBox.Show(this, Properties.Resources.DownloadAbbrechen, "", MessageBoxButtons.YesNo) == DialogResult.Yes) 
                {
                    m_wc.CancelAsync();
                }
                else
                {
                    return false;
                }
            }
            return true;
        }
    }
}
