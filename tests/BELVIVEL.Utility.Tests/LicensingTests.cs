using System;
using System.Data;
using System.IO;
using System.Linq;
using Imaging.Utility.Licensing;
using Xunit;

namespace BELVIVEL.Utility.Tests
{
    public class LicensingTests
    {
        /// <summary>
        /// Settings written and a licence file where the library looks for it, so that the
        /// licensing stand-in is handed one to refuse.
        /// </summary>
        private static void LicenceFile()
        {
            Settings.Write();
            Directory.CreateDirectory(Path.Combine(Settings.Working, "DPDAT"));
            File.WriteAllText(Path.Combine(Settings.Working, "DPDAT", ".lic"), "AQ_Main=1\r\nAQ_SurgeryOnly=1\r\nDI_View=5\r\n");
        }

        [Fact]
        public void NoModuleIsLicensedThroughTheRefusingStandIn()
        {
            LicenceFile();
            // Get builds the single shared LicenseManager on its first call. IsEnabled turns the
            // code into a point through LicensePointFromString before asking the licence.
            Assert.False(LicenseManager.Get().IsEnabled("AQ_SurgeryOnly"));
            Assert.False(LicenseManager.Get().IsEnabled("AQ_Main"));

            MisarioLicensing licensing = new MisarioLicensing();
            Assert.False(licensing.IsEnabled(MisarioLicensePoint.DM_Aquarium));
            // With the licence refused, DI_View still yields an item that is not licensed, and the
            // count is 0. DM_Zuelke yields no item at all.
            Assert.Equal(0, licensing.GetLicenseCount(MisarioLicensePoint.DI_View));
            Assert.False(licensing.GetLicensedItem(MisarioLicensePoint.DI_View).IsLicensed);
            Assert.Null(licensing.GetLicensedItem(MisarioLicensePoint.DM_Zuelke));
            Assert.Equal("", licensing.LicenseeName);
            Assert.Null(licensing.GetLicenseID());
            Assert.Equal(DateTime.MinValue.ToShortDateString() + " " + DateTime.MinValue.ToLongTimeString(), licensing.LastRefresh);

            licensing.RefreshLicense();
            Assert.False(licensing.IsEnabled(MisarioLicensePoint.AQ_SurgeryOnly));
            Assert.Equal("", MisarioLicensing.GetCustomerID());
        }

        [Fact]
        public void PointNamesMapToPointsAndDescriptions()
        {
            MisarioLicensing licensing = new MisarioLicensing();
            // Module codes map to fixed points numbered 6 to 9. The lookup is case-sensitive:
            // "aq_main" gives None.
            Assert.Equal(new[] { "DM_Zuelke", "DM_Roncone", "DM_Aquarium", "DM_CharleneWhite" },
                new[] { "DMZFE_Main", "DMROI_Main", "AQ_Main", "DMSOS_Main" }.Select(m => licensing.LicensePointFromString(m).ToString()));
            Assert.Equal(new[] { 6, 7, 8, 9 }, new[] { "DMZFE_Main", "DMROI_Main", "AQ_Main", "DMSOS_Main" }.Select(m => (int)licensing.LicensePointFromString(m)));
            Assert.Equal(MisarioLicensePoint.None, licensing.LicensePointFromString("aq_main"));
            Assert.Equal("Brennan Financial Expert", MisarioLicensing.GetLicensePointDescription(MisarioLicensePoint.DM_Zuelke));
            Assert.Equal("Misario Aquarium", MisarioLicensing.GetLicensePointDescription(MisarioLicensePoint.DI_Aquarium));
            Assert.Equal("", MisarioLicensing.GetLicensePointDescription(MisarioLicensePoint.None));
        }

        [Fact]
        public void UsedLicencesListEachModuleWithItsDistinctComputers()
        {
            // Only these two tables are emptied, because GetUsedLicenses reads nothing else.
            Settings.Reset("Sessions", "Computers");
            Guid pc1 = Guid.NewGuid(), pc2 = Guid.NewGuid();
            Settings.Exec("INSERT INTO Computers (compID, compName) VALUES (@p0, 'PC1'), (@p1, 'PC2')", pc1, pc2);
            string insert = "INSERT INTO Sessions (sessID, sessModule, compID) VALUES (@p0, @p1, @p2)";
            Settings.Exec(insert, Guid.NewGuid(), "AQ_Main", pc1);
            Settings.Exec(insert, Guid.NewGuid(), "AQ_Main", pc2);
            Settings.Exec(insert, Guid.NewGuid(), "AQ_Main", pc1);
            Settings.Exec(insert, Guid.NewGuid(), "DI_View", Guid.NewGuid());
            Settings.Exec(insert, Guid.NewGuid(), "Unknown", pc1);

            var used = new MisarioLicensing().GetUsedLicenses();
            // The Unknown session maps to no point and is left out. PC1 holds two AQ_Main sessions
            // but is listed once.
            Assert.Equal(2, used.Count);
            Assert.Equal(new[] { "PC1", "PC2" }, used[MisarioLicensePoint.DM_Aquarium].Split(',').OrderBy(c => c));
            // This session's computer has no row in Computers, and the local machine name is
            // expected in its place.
            Assert.Equal(Environment.MachineName, used[MisarioLicensePoint.DI_View]);
        }

        [Fact]
        public void ASessionIsSavedRenewedAndReleased()
        {
            Settings.Reset("Sessions");
            License license = new License("AQ_View");
            // Saving with no MisarioLicensing writes a session row for AQ_View that expires 30 to
            // 70 seconds ahead.
            Assert.True(license.Save(null));
            Assert.False(license.IsExpired);
            DataTableReader row = Settings.Query("SELECT sessModule, sessExpires FROM Sessions WHERE sessID = @p0", license.ID);
            Assert.True(row.Read());
            Assert.Equal("AQ_View", row.GetString(0));
            DateTime expires = row.GetDateTime(1);
            Assert.InRange(expires, DateTime.Now.AddSeconds(30), DateTime.Now.AddSeconds(70));

            // The expiry is moved into the past before Refresh. Refresh must renew that same row,
            // so the count stays 1 and the latest expiry is in the future again.
            Settings.Exec("UPDATE Sessions SET sessExpires = @p0", DateTime.Now.AddMinutes(-5));
            Assert.True(license.Refresh(null));
            Assert.False(license.IsExpired);
            row = Settings.Query("SELECT COUNT(*), MAX(sessExpires) FROM Sessions");
            Assert.True(row.Read());
            Assert.Equal(1, row.GetInt32(0));
            Assert.True(row.GetDateTime(1) > DateTime.Now);

            // With a MisarioLicensing whose licence is refused, Save fails. Release then removes
            // the session row.
            Assert.False(license.Save(new MisarioLicensing()));
            license.Release();
            row = Settings.Query("SELECT COUNT(*) FROM Sessions");
            Assert.True(row.Read());
            Assert.Equal(0, row.GetInt32(0));
        }
    }
}
