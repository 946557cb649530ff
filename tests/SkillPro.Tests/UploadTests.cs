/*
 * Tests the upload and the version check against the services process. It is started in the
 * constructor and stopped in Dispose, which xUnit runs around each test. The upload test reads the
 * summary that the services stored as the profile number plus ".xml" in UploadFolder, deserializes
 * it with DataContractSerializer and checks its fields. The failure test expects an answer with a
 * failure code to come back as an Exception whose message starts with that code.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using BRAVEDOR.FenlaRex.SkillPro.Common.Data;
using BRAVEDOR.FenlaRex.SkillPro.Process.ProfileUploadService;
using Xunit;
using static BRAVEDOR.FenlaRex.SkillPro.Common.AssemblyFramework;
using Profile = BRAVEDOR.FenlaRex.SkillPro.Common.Data.Profile;
using ProfileProcess = BRAVEDOR.FenlaRex.SkillPro.Process.Profile;
using Utilities = BRAVEDOR.FenlaRex.SkillPro.Process.Utilities;

namespace SkillPro.Tests
{
    public class UploadTests : TestBase, IDisposable
    {
        public UploadTests()
        {
            TestData.StartServices();
        }

        public void Dispose()
        {
            TestData.StopServices();
        }

        [Fact]
        public void UploadedSummaryIsTheOneComputedFromTheProfile()
        {
            Analyst analyst = TestData.SaveAnalyst(531);
            Profile profile = TestData.SaveLinkedProfile(531);
            Session session = profile.Sessions[0];
            foreach (var task in session.Tasks) task.ImportanceRounded = 3;
            session.Tasks[0].Importance = 2.45;
            session.TasksIsDirty = true;
            profile.CurrentSessionIndex = 0;
            profile = new ProfileProcess().Save(profile, true);
            // The partner is given as a string and is expected back as PartnerId 77.
            profile.Partners.Add("77");
            profile.SummarySessionId = profile.Sessions[1].SessionId;
            // Added without saving; it appears as the third summary session, the one with
            // ReconSession "Y".
            Session reconciliation = new Session() { SessionName = "Recon", Type = SessionTypes.Reconciliation };
            // An age of "n/a" is expected to be uploaded as 0, and the four role flags as role ids
            // 7, 9, 10 and 12.
            reconciliation.SMEs.Add(new SME() { Name = "Rita", JobTitle = "Welder", Age = "n/a", AT = 1, BW = 1, WO = 1, GL = 1 });
            profile.Sessions.Add(reconciliation);

            new ProfileProcess().UploadProfile(profile, analyst, "11.0.1");

            ProfileSummary summary;
            using (FileStream file = File.OpenRead(Path.Combine(TestData.UploadFolder, profile.ProfileNumber + ".xml")))
            {
                summary = (ProfileSummary)new DataContractSerializer(typeof(ProfileSummary)).ReadObject(file);
            }
            Assert.Equal(531, summary.AnalystId);
            Assert.Equal("11.0.1", summary.Version);
            Assert.Equal(77, summary.Partners.Single().PartnerId);
            Assert.Equal(3, summary.ProfileSessionCount);
            Assert.Equal(new[] { "1", "S", "S" }, summary.Sessions.Select(s => s.SessionType));
            Assert.Equal(new[] { "N", "N", "Y" }, summary.Sessions.Select(s => s.ReconSession));
            ProfileSession first = summary.Sessions[0];
            // The first task keeps its occupational code 13301; the second task has an empty code
            // and is expected to carry the profile number.
            Assert.Equal(new[] { "13301", profile.ProfileNumber }, first.Tasks.Take(2).Select(t => t.TaskCode));
            Assert.Equal(2.5, first.Tasks[0].Importance);
            AssociatedSkill associated = first.Tasks[0].AssociatedSkills.Single(a => a.AssociatedSkillId == 1);
            Assert.Equal("14", associated.SkillLevelId);
            Assert.Equal("Level 4", associated.SkillLevel);
            Assert.Equal("", first.Tasks[1].AssociatedSkills.Single().SkillLevelId);
            Skill documents = first.Skills.Single(s => s.SkillId == 1);
            // Skill 1 is linked to two of the five tasks in session 1, and each has a rounded
            // importance of 3: 2 / 5 = 40 percent and 3 + 3 = 6.
            Assert.Equal(40f, documents.SkillPercent);
            Assert.Equal(6f, documents.ImportanceSum);
            // In session 2 no importance was set, so skill 1 is expected at 0 percent.
            Assert.Equal(0f, summary.Sessions[1].Skills.Single(s => s.SkillId == 1).SkillPercent);
            Assert.Equal(new[] { "RFI", "AM" }, first.SubjectMatterExperts.Single().Roles.Select(r => r.RoleDescription));
            SubjectMatterExpert rita = summary.Sessions[2].SubjectMatterExperts.Single();
            Assert.Equal(new[] { 7, 9, 10, 12 }, rita.Roles.Select(r => r.RoleId));
            Assert.Equal(0, rita.Age);
        }

        [Fact]
        public void FailureAnswerBecomesAnExceptionWithEachFailedElement()
        {
            Analyst analyst = TestData.SaveAnalyst(532);
            // A profile with only its analyst id and no sessions.
            Profile profile = new ProfileProcess().Save(new Profile() { AnalystId = 532 });

            var missing = Assert.Throws<Exception>(() => new ProfileProcess().UploadProfile(profile, analyst, "11.0.1"));
            // The message is the code, a colon and the text, followed by each missing element on
            // its own line.
            Assert.Equal("MissingRequiredElements: Required elements are missing.\nSessions\n", missing.Message);

            // An analyst id that does not match the analyst passed with the upload (532).
            profile.AnalystId = 999;
            var credentials = Assert.Throws<Exception>(() => new ProfileProcess().UploadProfile(profile, analyst, "11.0.1"));
            Assert.StartsWith("InvalidCredentials: ", credentials.Message);
        }

        [Fact]
        public void VersionCheckTellsOfANewerVersionOnly()
        {
            Analyst analyst = TestData.SaveAnalyst(533);

            Assert.Contains("12.0.0.0", Utilities.CheckForNewVersion(analyst, new Version(11, 0, 0, 0)));
            Assert.Equal("", Utilities.CheckForNewVersion(analyst, new Version(12, 0, 0, 0)));

            // With the process stopped the check throws; the later StopServices call in Dispose
            // then finds no process and does nothing.
            TestData.StopServices();
            Assert.Throws<Exception>(() => Utilities.CheckForNewVersion(analyst, new Version(11, 0, 0, 0)));
        }
    }
}
