/*
 * Round-trips profiles through the profile Process. A linked profile saved by TestData is read
 * back field by field; profiles are then updated, listed, disabled, restored and deleted; a task
 * is inserted ahead of stored ones; and organization and lookup lists are read. Each test uses its
 * own analyst id (511 to 514).
 */
using System;
using System.Linq;
using BRAVEDOR.FenlaRex.SkillPro.Common.Data;
using Xunit;
using static BRAVEDOR.FenlaRex.SkillPro.Common.AssemblyFramework;
using ProfileProcess = BRAVEDOR.FenlaRex.SkillPro.Process.Profile;

namespace SkillPro.Tests
{
    public class ProfileTests : TestBase
    {
        [Fact]
        public void SavedProfileIsReadBackWhole()
        {
            TestData.SaveAnalyst(511);
            int id = TestData.SaveLinkedProfile(511).ProfileId;

            Profile profile = new ProfileProcess().RetrieveProfile(id);

            Assert.Equal("Machinist", profile.JobTitle);
            Assert.Equal(StatusCodes.InProgress, profile.StatusCode);
            Assert.Equal("Job", profile.ProfileType);
            Assert.Equal(14, profile.ProfileNumber.Length);
            // OrderBy makes the comparison independent of the order in which associated skills are
            // stored.
            Assert.Equal(new[] { 1, 4 }, profile.Skills.Where(s => s.IsAssociated).Select(s => s.SkillTypeId).OrderBy(i => i));
            Assert.Equal(2, profile.Sessions.Count);
            Session session = profile.Sessions[1];
            Assert.Equal("Session 2", session.SessionName);
            Assert.Equal(new DateTime(2026, 3, 2), session.SessionDate);
            Assert.Equal(new[] { "Task 2.1", "Task 2.2", "Task 2.3", "Task 2.4", "Task 2.5" }, session.Tasks.Select(t => t.Description));
            Assert.Equal("13301", session.Tasks[0].OccupationalTaskCode);
            SessionSkill math = session.SessionSkills.Single(s => s.SkillTypeId == 4);
            Assert.Equal(44, math.EntryId);
            Assert.Equal("Level 6", math.EffectiveLevel);
            Assert.Equal(3, session.LinkedTasks.Count);
            LinkedTask link = session.LinkedTasks.Single(l => l.SkillTypeId == 1 && l.TaskId == session.Tasks[0].Id);
            Assert.Equal("Level 4", link.SkillLevelDesc);
            Assert.Equal("Reads orders", link.SkillReason);
            SME sme = session.SMEs.Single();
            Assert.Equal("Sam 2", sme.Name);
            Assert.Equal("Asian", sme.RaceDesc);
            Assert.Equal((byte)1, sme.AM);
            Assert.Equal((byte)0, sme.GL);
            // Indexing one past the last session gives null rather than throwing.
            Assert.Null(profile.Sessions[2]);
        }

        [Fact]
        public void ProfilesAreUpdatedListedDisabledRestoredAndDeleted()
        {
            Analyst analyst = TestData.SaveAnalyst(512);
            ProfileProcess process = new ProfileProcess();
            Profile profile = TestData.SaveLinkedProfile(512);
            profile.JobTitle = "Senior Machinist";
            // The session index and the dirty flag are set before Save so that removing the fifth
            // task reaches the database; the reload then holds four of the five.
            profile.CurrentSessionIndex = 0;
            profile.Sessions[0].Tasks.RemoveAt(4);
            profile.Sessions[0].TasksIsDirty = true;
            process.Save(profile);
            Profile second = process.Save(TestData.NewProfile(512));

            Profile updated = process.RetrieveProfile(profile.ProfileId);
            Assert.Equal("Senior Machinist", updated.JobTitle);
            Assert.Equal(4, updated.Sessions[0].Tasks.Count);
            Assert.Equal(new[] { profile.ProfileId, second.ProfileId }, process.RetrieveProfiles(analyst).Select(p => p.ProfileId));

            // A disabled profile leaves the normal list and shows up among the deleted ones with
            // status Deleted, its sessions intact.
            process.Disable(profile.ProfileId);
            Assert.Equal(new[] { second.ProfileId }, process.RetrieveProfiles(analyst).Select(p => p.ProfileId));
            Profile deleted = process.RetrieveDeletedProfiles(analyst).Single();
            Assert.Equal(StatusCodes.Deleted, deleted.StatusCode);
            Assert.Equal(2, deleted.Sessions.Count);

            process.Restore(profile.ProfileId);
            Assert.Empty(process.RetrieveDeletedProfiles(analyst));
            Assert.Equal(StatusCodes.InProgress, process.RetrieveProfile(profile.ProfileId).StatusCode);

            // The session id is taken before the delete, so the task count can show that the
            // delete reached that session's tasks.
            int sessionId = updated.Sessions[0].SessionId;
            process.Delete(profile.ProfileId);
            Assert.Equal(new[] { second.ProfileId }, process.RetrieveProfiles(analyst).Select(p => p.ProfileId));
            Assert.Equal(0L, TestData.Scalar("SELECT COUNT(*) FROM Task WHERE SessionId = " + sessionId));
            Assert.Throws<Exception>(() => process.Delete(0));
            Assert.Throws<Exception>(() => process.Disable(0));
            Assert.Throws<Exception>(() => process.Restore(0));
        }

        [Fact]
        public void NewTaskSavedBeforeStoredTasksKeepsEveryTaskInOrder()
        {
            TestData.SaveAnalyst(514);
            ProfileProcess process = new ProfileProcess();
            Profile profile = process.Save(TestData.NewProfile(514), true);
            // The new task's order id of 0.5 places it ahead of stored tasks 1 to 5, and the
            // reload must keep the order ids as given: 0.5, 1, 2, 3, 4, 5.
            profile.Sessions[1].Tasks.Insert(0, new Task("Machining", 0.5, "Task 2.0"));
            profile.Sessions[1].TasksIsDirty = true;
            profile.CurrentSessionIndex = 1;
            process.Save(profile);

            Tasks tasks = process.RetrieveProfile(profile.ProfileId).Sessions[1].Tasks;
            Assert.Equal(new[] { "Task 2.0", "Task 2.1", "Task 2.2", "Task 2.3", "Task 2.4", "Task 2.5" }, tasks.Select(t => t.Description));
            Assert.Equal(new[] { 0.5, 1, 2, 3, 4, 5 }, tasks.Select(t => t.OrderId));
        }

        [Fact]
        public void OrganizationsAndLookupListsAreRead()
        {
            ProfileProcess process = new ProfileProcess();
            TestData.SaveAnalyst(513);
            process.Save(TestData.NewProfile(513, "Harbor Foods"));
            Profile latest = TestData.NewProfile(513, "Harbor Foods");
            latest.Contact = "Lee Roe";
            // Both profiles name the same organization, and the lookup must give the contact from
            // the later save.
            process.Save(latest);

            var organizations = process.RetrieveProfileOrganizations();
            Assert.Equal("", organizations[0].Key);
            // "Your Company" comes right after the blank entry, ahead of organizations added by
            // profiles.
            Assert.Equal("Your Company", organizations[1].Key);
            Assert.Contains(organizations, o => o.Value == "Harbor Foods");
            Assert.Equal("Lee Roe", process.RetrieveProfileOrganization("Harbor Foods").Contact);
            Assert.Null(process.RetrieveProfileOrganization("Nobody Inc"));
            // An unknown name gives null, but an empty name throws.
            Assert.Throws<Exception>(() => process.RetrieveProfileOrganization(""));

            Assert.Contains(process.RetrieveInformationReleases(), r => r.Key == "1" && r.Value == "Release to the public");
            Assert.Contains(process.RetrieveProfilePurposes(), r => r.Key == "2" && r.Value == "Training");
            // Only checks that shrinking raises no exception.
            process.ShrinkDatabase();
        }
    }
}
