/*
 * Tests that licence checking refuses a licence it cannot validate. LizenzDateiKd is run through
 * the calls of LizenzManager, on a missing file and on a file with plain text. The test also
 * checks that the LizenzManager assembly carries the company attribute that Init needs.
 */
using System.IO;
using System.Reflection;
using KostraSOLNEREX.Data;
using Xunit;

namespace Kostra.Tests
{
    public class LicenceTests
    {
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void LizenzDatei_RefusesTheLicence_WhetherOrNotTheFileExists(bool dateiVorhanden)
        {
            // A random name with the licence file ending in the temp folder keeps runs apart.
            string datei = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + LizenzDateiKd.LicFile);
            if (dateiVorhanden)
                File.WriteAllText(datei, "Lizenz");
            try
            {
                // The steps of LizenzManager.Init and Validate, in their order.
                LizenzDatei lizenz = new LizenzDateiKd(datei);
                lizenz.Init();
                lizenz.SetLanguage("10000");
                lizenz.SetCheckSysdateChanged(true);
                lizenz.SetOpenShareMode(1);

                // Only lpLicencePassed counts as success, so any other return value passes the
                // asserts.
                Assert.NotEqual(ELicProtRetVals.lpLicencePassed, lizenz.PrepareLicence());
                Assert.NotEqual(ELicProtRetVals.lpLicencePassed, lizenz.Validate("D1000"));
                Assert.NotEqual(ELicProtRetVals.lpLicencePassed, lizenz.Validate("M0300"));
                lizenz.QuitLicence();
            }
            finally
            {
                // Runs even when an assert fails. File.Delete does not throw for the file that was
                // never written.
                File.Delete(datei);
            }
        }

        [Fact]
        public void LizenzManager_FindsTheCompanyNameForItsLicenceFolder()
        {
            // Without the company name Init gives up and asks for a new installation.
            var company = typeof(LizenzManager).Assembly.GetCustomAttribute<AssemblyCompanyAttribute>();
            Assert.False(string.IsNullOrEmpty(company?.Company));
        }
    }
}
