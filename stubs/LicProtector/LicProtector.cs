/*
 * Stand-in for the LicProtector licence COM library (LicProtectorEXE500), used by the licence
 * wizard (001 Lizenz.cs) and the main program (004 LizenzDatei). Only the members these call.
 * It never passes a licence: Prepare, PrepareForce and Validate answer a failing status whatever
 * key, file, setting or date they get, and ApplyActivationKey refuses every key. Without an opened
 * licence all licence data read back empty.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

namespace LicProtector
{
    /// <summary>Status codes of the licence library.</summary>
    public enum LPStatusEXE500
    {
        lpLicencePassed = 0,
        lpLicenceDemoMode,
        lpLicenceExpired,
        lpTooManyModuleUser,
        lpLicTampered,
        lpInvalidLicFile,
        lpLicFileNotRegistered,
        lpSysdateChanged,
        lpInvalidVolumeId,
        lpKeyAlreadyUsed,
        lpKeyNotReadable,
        lpUnhandledError
    }

    /// <summary>Kinds of copy protection; the callers pass the other codes (1, 2, 5, 6) as numbers.</summary>
    public enum LPCopyProtectEXE500
    {
        cpNone = 0
    }

    public class LicProtectorEXE500
    {
        private string licFile;

        public int SecurityLevel { get; set; }

        public string Projectname { get { return string.Empty; } }

        public void SetLanguage(string languageCode) { }

        public void SetOpenShareMode(int mode) { }

        public void SetCheckSysdateChanged(bool check) { }

        /// <summary>Opens no licence: a missing file is not registered, any other file is invalid.</summary>
        public LPStatusEXE500 Prepare(string licenceFile, string key)
        {
            licFile = licenceFile;
            if (string.IsNullOrEmpty(licenceFile) || !File.Exists(licenceFile))
                return LPStatusEXE500.lpLicFileNotRegistered;
            return LPStatusEXE500.lpInvalidLicFile;
        }

        public LPStatusEXE500 PrepareForce(string licenceFile, string key)
        {
            return Prepare(licenceFile, key);
        }

        public LPStatusEXE500 Validate(string module, string entry, bool addEntry)
        {
            return LPStatusEXE500.lpInvalidLicFile;
        }

        public LPStatusEXE500 Quit()
        {
            licFile = null;
            return LPStatusEXE500.lpLicencePassed;
        }

        public LPStatusEXE500 ApplyActivationKey(string key)
        {
            return LPStatusEXE500.lpKeyNotReadable;
        }

        public LPStatusEXE500 DeactivateEntry(string module, string entry)
        {
            return LPStatusEXE500.lpInvalidLicFile;
        }

        public LPStatusEXE500 RemoveDeactivated(string module)
        {
            return LPStatusEXE500.lpInvalidLicFile;
        }

        public string GetCustomer() { return string.Empty; }

        public string GetManufacturer() { return string.Empty; }

        public int GetCopyProtection() { return (int)LPCopyProtectEXE500.cpNone; }

        /// <summary>
        /// Installation code of this machine for a kind of copy protection: a digest of the kind,
        /// the machine name and the user domain, in groups of four; empty for cpNone.
        /// </summary>
        public string GetInstCode(LPCopyProtectEXE500 copyProtection)
        {
            if (copyProtection == LPCopyProtectEXE500.cpNone)
                return string.Empty;
            byte[] hash;
            using (SHA1 sha = SHA1.Create())
                hash = sha.ComputeHash(Encoding.UTF8.GetBytes((int)copyProtection + "|" + Environment.MachineName + "|" + Environment.UserDomainName));
            string hex = BitConverter.ToString(hash, 0, 8).Replace("-", "");
            return hex.Substring(0, 4) + "-" + hex.Substring(4, 4) + "-" + hex.Substring(8, 4) + "-" + hex.Substring(12, 4);
        }

        public int GetLicFileID() { return 0; }

        public int GetLicFileVersion() { return 0; }

        public DateTime GetLicFileDate() { return DateTime.MinValue; }

        public void BeginReadCache() { }

        public void EndCache() { }

        /// <summary>No licence is open, so there are no modules.</summary>
        public string GetModuleList(bool withDemo, bool withExpired) { return null; }

        public string GetVal(string module, string key) { return string.Empty; }

        public string GetTagValue(string module) { return string.Empty; }

        public string GetEntriesOfModule(string module, bool activeOnly, string separator) { return null; }

        public int RemainingLicences(string module) { return 0; }

        public int RemainingDays(string module) { return 0; }

        /// <summary>The library's licence viewer: tells that no licence is open.</summary>
        public void ShowLicViewer()
        {
            MessageBox.Show("Keine gültige Lizenz geöffnet." + Environment.NewLine + "Lizenzdatei: " + licFile, "Lizenzinformation");
        }
    }
}
