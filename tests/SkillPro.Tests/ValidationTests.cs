/*
 * Tests ProfileProcess.ValidateProfile against analysts and profiles built by TestData, checking
 * which errors come back, their types, order and messages. Each test seeds TestData with its own
 * number. One test saves a profile and validates the copy read back through RetrieveProfile.
 * Another saves summarized profiles one at a time to find the point where validation starts to
 * refuse another.
 */
using System.Linq;
using BRAVEDOR.FenlaRex.SkillPro.Common.Data;
using Xunit;
using static BRAVEDOR.FenlaRex.SkillPro.Common.AssemblyFramework;
using ProfileProcess = BRAVEDOR.FenlaRex.SkillPro.Process.Profile;

namespace SkillPro.Tests
{
    public class ValidationTests : TestBase
    {
        [Fact]
        public void CompleteProfileHasNoErrors()
        {
            Analyst analyst = TestData.SaveAnalyst(521);
            Profile profile = TestData.SaveLinkedProfile(521);

            Assert.Empty(new ProfileProcess().ValidateProfile(profile, analyst));
        }

        [Fact]
        public void EachProfileRuleGivesItsError()
        {
            Analyst analyst = TestData.SaveAnalyst(522);

            // A blank Profile with a null JobTitle is enough to trip every profile-level rule at
            // once.
            var errors = new ProfileProcess().ValidateProfile(new Profile() { JobTitle = null }, analyst);

            // ErrorId must run 1, 2, … Count in list order, so with 13 errors the ids are exactly
            // 1 through 13 with no gaps or repeats.
            Assert.Equal(Enumerable.Range(1, errors.Count), errors.Select(e => e.ErrorId));
            Assert.Equal(3, errors.Count(e => e.ErrorType == ValidationTypes.Info));
            Assert.Equal(8, errors.Count(e => e.ErrorType == ValidationTypes.Organization));
            Assert.Contains(errors, e => e.ErrorMessage == "* Job Title is a required field.");
            Assert.Contains(errors, e => e.ErrorType == ValidationTypes.Session);
            Assert.Contains(errors, e => e.ErrorType == ValidationTypes.Skills);
        }

        [Fact]
        public void EachSessionRuleGivesItsErrorAndReconciliationSkipsItsChecks()
        {
            Analyst analyst = TestData.SaveAnalyst(523);
            Profile profile = TestData.NewProfile(523);
            Session session = profile.Sessions[0];
            session.SessionName = "";
            session.SessionDate = null;
            session.SessionSkills[1].EntryId = 0;
            session.SessionSkills[0].EffectiveLevelId = 0;
            session.Tasks[2].Importance = -1;
            session.SMEs.Clear();
            // The second session becomes a reconciliation session, and its ImportanceRounded of -1
            // adds nothing to the expected list below, showing that those checks are skipped for
            // it.
            profile.Sessions[1].Type = SessionTypes.Reconciliation;
            profile.Sessions[1].Tasks[0].ImportanceRounded = -1;

            var errors = new ProfileProcess().ValidateProfile(profile, analyst);

            // The six edits to the first session must yield exactly these six errors in this fixed
            // order.
            Assert.Equal(new[] { ValidationTypes.SessionDetail, ValidationTypes.SessionDetail, ValidationTypes.SessionSkills,
                ValidationTypes.LinkedTasks, ValidationTypes.TaskImportance, ValidationTypes.SME }, errors.Select(e => e.ErrorType).ToArray());
            // The empty session name is quoted inside the message as ''.
            Assert.Equal("* Session Date is a required field for session ''.", errors[1].ErrorMessage);
        }

        [Fact]
        public void StoredProfileIsValidatedAsReadBack()
        {
            Analyst analyst = TestData.SaveAnalyst(525);
            ProfileProcess process = new ProfileProcess();
            Profile profile = TestData.SaveLinkedProfile(525);
            Session session = profile.Sessions[0];
            // With the first two tasks removed, the dirty flag and CurrentSessionIndex 0 set, Save
            // writes the changed task list, and the errors then reflect what was stored.
            session.Tasks.RemoveRange(0, 2);
            session.Tasks[0].Importance = -1;
            session.TasksIsDirty = true;
            profile.CurrentSessionIndex = 0;
            process.Save(profile);

            var errors = process.ValidateProfile(process.RetrieveProfile(profile.ProfileId), analyst);

            Assert.Equal(new[] { ValidationTypes.LinkedTasks, ValidationTypes.TaskImportance }, errors.Select(e => e.ErrorType).ToArray());
        }

        [Fact]
        public void FourSummarizedProfilesBlockAnother()
        {
            Analyst analyst = TestData.SaveAnalyst(524);
            ProfileProcess process = new ProfileProcess();
            // On passes 0 to 2 there are one to three summarized profiles and no Information
            // error; on pass 3 the fourth exists and the new profile must be refused.
            for (int i = 0; i < 4; i++)
            {
                Profile summarized = TestData.NewProfile(524);
                summarized.StatusCode = StatusCodes.Summarized;
                process.Save(summarized);
                Assert.Equal(i == 3, process.ValidateProfile(TestData.SaveLinkedProfile(524), analyst).Any(e => e.ErrorType == ValidationTypes.Information));
            }
        }
    }
}
