using System;
using System.Linq;
using BRAVEDOR.FenlaRex.SkillPro.Process.Security;
using Xunit;
using AnalystProcess = BRAVEDOR.FenlaRex.SkillPro.Process.Analyst;

namespace SkillPro.Tests
{
    public class AnalystTests
    {
        [Fact]
        public void SavedAnalystIsListedRetrievedAndAuthenticated()
        {
            var saved = TestData.SaveAnalyst(501);
            var process = new AnalystProcess();

            Assert.Contains(process.RetrieveLicensedUsers(), a => a.AnalystId == 501 && a.FirstName == "Ann501");
            var retrieved = process.RetrieveLicensedUser(501);
            Assert.Equal(saved.InternalId, retrieved.InternalId);
            Assert.Equal(saved.LicenseExpirationDate, retrieved.LicenseExpirationDate);
            Assert.False(retrieved.Expired);

            Assert.NotNull(AnalystSecurity.AuthenticateAnalyst(501, "DEFAULT_PASSWORD_PLACEHOLDER"));
            Assert.Null(AnalystSecurity.AuthenticateAnalyst(501, "wrong"));
        }
    }
}
