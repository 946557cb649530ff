/*
 * Each test saves its own analyst (541 to 543) and a linked profile through TestData, drives one
 * Process class, and reads the results back through the profile process. Lookup lists are checked
 * by their leading blank entry and by known keys or values. Each invalid id or null argument must
 * raise a plain Exception.
 */
using System;
using System.Linq;
using BRAVEDOR.FenlaRex.SkillPro.Common.Data;
using Xunit;
using ProfileProcess = BRAVEDOR.FenlaRex.SkillPro.Process.Profile;
using SessionProcess = BRAVEDOR.FenlaRex.SkillPro.Process.Session;
using SMEProcess = BRAVEDOR.FenlaRex.SkillPro.Process.SME;
using TaskProcess = BRAVEDOR.FenlaRex.SkillPro.Process.Task;
using Utilities = BRAVEDOR.FenlaRex.SkillPro.Process.Utilities;

namespace SkillPro.Tests
{
    /// <summary>
    /// The Session, SME, Task and Utilities calls of the Process layer.
    /// </summary>
    public class LayerTests : TestBase
    {
        [Fact]
        public void SessionListsRatingsAndDeleteDisablesTheSession()
        {
            SessionProcess process = new SessionProcess();
            // The empty string comes first, ahead of the stored statuses.
            Assert.Equal(new[] { "", "Full-time", "Part-time", "Temporary", "Seasonal" }, process.RetrieveJobStatuses().Select(s => s.Value));
            Assert.Contains(process.RetrieveRaceEthnicities(), r => r.Key == "2" && r.Value == "Asian");
            // Skill type 4 gives keys 43 to 47 after the blank one, and type 12 must give the same
            // count of six entries.
            Assert.Equal(new[] { "", "43", "44", "45", "46", "47" }, process.SkillTypeRatings(4).Select(r => r.Key));
            Assert.Equal(6, process.SkillTypeRatings(12).Count);

            TestData.SaveAnalyst(541);
            Profile profile = TestData.SaveLinkedProfile(541);
            // After deleting the first session, the reloaded profile lists only the second, so a
            // deleted session drops out of the profile's sessions.
            process.Delete(profile.Sessions[0].SessionId);
            Profile reloaded = new ProfileProcess().RetrieveProfile(profile.ProfileId);
            Assert.Equal(new[] { profile.Sessions[1].SessionId }, reloaded.Sessions.Select(s => s.SessionId));

            Assert.Throws<Exception>(() => process.Delete(0));
            Assert.Throws<Exception>(() => process.SkillTypeRatings(0));
        }

        [Fact]
        public void SMEsAreValidatedSavedRetrievedAndDeleted()
        {
            SMEProcess process = new SMEProcess();
            TestData.SaveAnalyst(542);
            Profile profile = TestData.SaveLinkedProfile(542);
            int sessionId = profile.Sessions[0].SessionId;

            // The messages show the order of the checks: session id first, then the SME object,
            // then Name, then JobTitle.
            Assert.Equal("Invalid session id.", Assert.Throws<Exception>(() => process.SaveSME(0, new SME())).Message);
            Assert.Equal("Invalid SME.", Assert.Throws<Exception>(() => process.SaveSME(sessionId, null)).Message);
            Assert.Equal("Invalid SME Name.", Assert.Throws<Exception>(() => process.SaveSME(sessionId, new SME())).Message);
            Assert.Equal("Invalid SME Job Title.", Assert.Throws<Exception>(() => process.SaveSME(sessionId, new SME() { Name = "Kim" })).Message);

            // A new SME returns its new id, and saving the retrieved SME again returns that same
            // id, so a save with a known id updates the row.
            int id = process.SaveSME(sessionId, new SME() { Name = "Kim", JobTitle = "Operator", JobStatus = 2, GL = 1, TotalJobYears = "7" });
            SME kim = process.RetrieveSME(id);
            Assert.Equal("Operator", kim.JobTitle);
            Assert.Equal((byte)1, kim.GL);
            Assert.Equal("7", kim.TotalJobYears);
            kim.JobTitle = "Lead Operator";
            Assert.Equal(id, process.SaveSME(sessionId, kim));
            Assert.Equal(new[] { "Sam 1", "Kim" }, process.RetrieveSMEs(sessionId).Select(s => s.Name));
            Assert.Equal("Lead Operator", process.RetrieveSME(id).JobTitle);
            // The profile list spans both sessions with a blank entry first, and comes back in
            // name order: Kim is ahead of "Sam 1" although it was saved after it.
            Assert.Equal(new[] { "", "Kim", "Sam 1", "Sam 2" }, process.RetrieveProfileSMEs(profile.ProfileId).Select(s => s.Value));

            process.DeleteSME(id);
            Assert.Null(process.RetrieveSME(id));
        }

        [Fact]
        public void SkillTaskLinksAreSavedAndDeleted()
        {
            TaskProcess process = new TaskProcess();
            TestData.SaveAnalyst(543);
            Profile profile = TestData.SaveLinkedProfile(543);
            Session session = profile.Sessions[0];
            // Links skill type 4 to the session's fourth task at level 45.
            LinkedTask link = new LinkedTask(4, session.Tasks[3].Id.Value) { SkillLevelId = 45, SkillLevelReason = "Measures parts" };

            process.SaveSkillTaskRelationship(link, session.SessionId);
            process.SaveSkillTaskRelationship(link, session.SessionId);
            // Single needs the linked profile to hold exactly one type-4 link in the in-memory
            // session before the saves, and that link is the one deleted.
            process.DeleteSkillTaskRelationship(session.LinkedTasks.Single(l => l.SkillTypeId == 4), session.SessionId);

            LinkedTasks links = new ProfileProcess().RetrieveProfile(profile.ProfileId).Sessions[0].LinkedTasks;
            LinkedTask stored = links.Single(l => l.SkillTypeId == 4);
            Assert.Equal(session.Tasks[3].Id, stored.TaskId);
            // The level text is read back from the stored level id, since only SkillLevelId and
            // the reason were set on the link.
            Assert.Equal("Level 5", stored.SkillLevelDesc);
            Assert.Equal("Measures parts", stored.SkillLevelReason);
            Assert.Equal(3, links.Count);

            Assert.Throws<Exception>(() => process.SaveSkillTaskRelationship(null, session.SessionId));
            // The save refuses a negative session id as well as zero.
            Assert.Throws<Exception>(() => process.SaveSkillTaskRelationship(link, -1));
            Assert.Throws<Exception>(() => process.DeleteSkillTaskRelationship(null, session.SessionId));
            Assert.Throws<Exception>(() => process.DeleteSkillTaskRelationship(link, 0));
        }

        [Fact]
        public void StatesAndSkillTypesAreListed()
        {
            // States begin with a blank key and include an "Other" entry besides the named states.
            var states = Utilities.RetrieveStates();
            Assert.Equal("", states[0].Key);
            Assert.Contains(states, s => s.Key == "OH" && s.Value == "Ohio");
            Assert.Contains(states, s => s.Value == "Other");
            // Skill types come back in name order with a blank first, not in id order (Workplace
            // Documents is type 1 but comes near the end).
            Assert.Equal(new[] { "", "Applied Math", "Applied Technology", "Business Writing", "Graphic Literacy", "Listening",
                "Locating Information", "Observation", "Teamwork", "Workplace Documents", "Writing" }, Utilities.RetrieveSkillTypes().Select(s => s.Value));
        }
    }
}
