/*
 * Checks the analyst Process calls against the test database. Analysts are saved through TestData
 * and then listed, retrieved and authenticated, deleted along with everything hanging off them,
 * and refused when their id is zero. Each test uses its own analyst ids (501 to 503), so counts
 * filtered by AnalystId only see that test's rows.
 */
using System;
using BRAVEDOR.FenlaRex.SkillPro.Process.Security;
using Xunit;
using AnalystProcess = BRAVEDOR.FenlaRex.SkillPro.Process.Analyst;

namespace SkillPro.Tests
{
    public class AnalystTests : TestBase
    {
        [Fact]
        public void SavedAnalystIsListedRetrievedAndAuthenticated()
        {
            var saved = TestData.SaveAnalyst(501);
            var process = new AnalystProcess();

            // Passes if any listed analyst has id 501 and the first name "Ann501", so the test
            // relies on TestData naming analysts after their id.
            Assert.Contains(process.RetrieveLicensedUsers(), a => a.AnalystId == 501 && a.FirstName == "Ann501");
            var retrieved = process.RetrieveLicensedUser(501);
            Assert.Equal(saved.InternalId, retrieved.InternalId);
            Assert.Equal(saved.LicenseExpirationDate, retrieved.LicenseExpirationDate);
            Assert.False(retrieved.Expired);

            // A wrong password must give null rather than throw, while the right one gives a
            // non-null result.
            Assert.NotNull(AnalystSecurity.AuthenticateAnalyst(501, "DEFAULT_PASSWORD_PLACEHOLDER"));
            Assert.Null(AnalystSecurity.AuthenticateAnalyst(501, "wrong"));
        }

        [Fact]
        public void DeletingAnAnalystRemovesAllTheirData()
        {
            TestData.SaveAnalyst(502);
            TestData.SaveLinkedProfile(502);
            TestData.SaveAnalyst(503);
            TestData.SaveLinkedProfile(503);

            new AnalystProcess().DeleteLicensedUser(502);

            Assert.Null(new AnalystProcess().RetrieveLicensedUser(502));
            // The orphan checks below run over whole tables, so they also fail on rows left behind
            // by any earlier delete, not just analyst 502's.
            Assert.Equal(0L, TestData.Scalar("SELECT COUNT(*) FROM Profile WHERE AnalystId = 502"));
            Assert.Equal(0L, TestData.Scalar("SELECT COUNT(*) FROM Session WHERE ProfileId NOT IN (SELECT ProfileId FROM Profile)"));
            foreach (string table in new[] { "Task", "SME", "Skill", "SkillTaskRelationship" })
            {
                Assert.Equal(0L, TestData.Scalar("SELECT COUNT(*) FROM " + table + " WHERE SessionId NOT IN (SELECT SessionId FROM Session)"));
            }
            Assert.Equal(0L, TestData.Scalar("SELECT COUNT(*) FROM ProfileSkillType WHERE ProfileId NOT IN (SELECT ProfileId FROM Profile)"));
            // Analyst 503 must keep its profile and all six skill-task links (three per session
            // across the linked profile's two sessions), so the delete must reach only the id
            // given.
            Assert.Equal(1L, TestData.Scalar("SELECT COUNT(*) FROM Profile WHERE AnalystId = 503"));
            Assert.Equal(6L, TestData.Scalar("SELECT COUNT(*) FROM SkillTaskRelationship r JOIN Session s ON s.SessionId = r.SessionId JOIN Profile p ON p.ProfileId = s.ProfileId WHERE p.AnalystId = 503"));
        }

        [Fact]
        public void AnAnalystIdOfZeroIsRefused()
        {
            var process = new AnalystProcess();
            // Assert.Throws needs exactly System.Exception, not a subclass, and a default Analyst
            // stands here for an id of zero.
            Assert.Throws<Exception>(() => process.SaveLicensedUser(new BRAVEDOR.FenlaRex.SkillPro.Common.Data.Analyst()));
            Assert.Throws<Exception>(() => process.SaveLicensedUser(null));
            Assert.Throws<Exception>(() => process.RetrieveLicensedUser(0));
            Assert.Throws<Exception>(() => process.DeleteLicensedUser(0));
        }
    }
}
