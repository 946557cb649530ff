using System;
using System.IO;
using System.Linq;
using System.Diagnostics;
using System.ServiceModel.Configuration;
using System.Configuration;
using BRAVEDOR.FenlaRex.SkillPro.Common.Data;
using Mono.Data.Sqlite;
using Xunit;
using ProfileProcess = BRAVEDOR.FenlaRex.SkillPro.Process.Profile;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SkillPro.Tests
{
    /// <summary>
    /// Base of every test class: the tests run against the temporary application data folder.
    /// </summary>
    public abstract class TestBase
    {
        protected TestBase()
        {
            TestData.Initialize();
        }
    }

    /// <summary>
    /// Points the user's application data folder (Mono: XDG_CONFIG_HOME) at a new temporary
    /// folder, where the program's databases are created, and brings them up to date as the
    /// program's start does. Builds profiles as the screens do, and starts the services' stand-in.
    /// </summary>
    public static class TestData
    {
        public static readonly string Folder = Path.Combine(Path.GetTempPath(), "skillpro-tests-" + Guid.NewGuid().ToString("N"));
        private static Process services;

        static TestData()
        {
            Directory.CreateDirectory(Folder);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Folder);
            BRAVEDOR.FenlaRex.SkillPro.Process.Utilities.UpdateSkillProDatabase();
        }

        /// <summary>
        /// Runs the static constructor, if it has not run yet.
        /// </summary>
        public static void Initialize()
        {
        }

        public static string SkillProDatabase
        {
            get { return Path.Combine(Folder, "BRAVEDOR", "SkillPro", "Resources", "SkillPro.sdf"); }
        }

        public static string UploadFolder
        {
            get { return Path.Combine(Folder, "uploads"); }
        }

        /// <summary>
        /// Starts the services' stand-in, the upload service at the address of the clients'
        /// config, and waits until it answers.
        /// </summary>
        public static void StartServices()
        {
            StopServices();
            ClientSection clients = (ClientSection)ConfigurationManager.GetSection("system.serviceModel/client");
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SkillPro.Services.exe");
            services = Process.Start(new ProcessStartInfo("mono", string.Format("\"{0}\" --upload {1} --latest 12.0.0.0 --store \"{2}\"", exe, clients.Endpoints[0].Address, UploadFolder))
            {
                UseShellExecute = false, RedirectStandardOutput = true
            });
            services.StandardOutput.ReadLine();
        }

        public static void StopServices()
        {
            if (services != null && !services.HasExited)
            {
                services.Kill();
                services.WaitForExit();
            }
            services = null;
        }

        public static object Scalar(string sql)
        {
            using (SqliteConnection connection = new SqliteConnection("Data Source=" + SkillProDatabase))
            using (SqliteCommand command = new SqliteCommand(sql, connection))
            {
                connection.Open();
                return command.ExecuteScalar();
            }
        }

        public static Analyst SaveAnalyst(int id, DateTime? expires = null)
        {
            Analyst analyst = new Analyst()
            {
                AnalystId = id, FirstName = "Ann" + id, LastName = "Lyst", Email = "a@example.com",
                Organization = "Example Org", InternalId = Guid.NewGuid(),
                LicenseExpirationDate = expires ?? DateTime.Today.AddYears(1)
            };
            new BRAVEDOR.FenlaRex.SkillPro.Process.Analyst().SaveLicensedUser(analyst);
            return analyst;
        }

        /// <summary>
        /// A complete profile, not yet saved: skills 1 and 4 associated, and two sessions of five
        /// tasks, both skills rated, and one SME each.
        /// </summary>
        public static Profile NewProfile(int analystId, string organization = "Acme Manufacturing")
        {
            Profile profile = new Profile()
            {
                AnalystId = analystId, JobTitle = "Machinist", InformationReleaseId = 1, ProfilePurposeId = 2,
                OrganizationName = organization, Contact = "Pat Doe", Title = "HR Manager", Street1 = "1 Main St",
                Phone1 = "555-0100", City = "Dayton", State = "OH", ZipCode = "45402", ProfileTypeId = "J",
                ProfileSkillsIsDirty = true
            };
            foreach (KeyValueEntity skill in BRAVEDOR.FenlaRex.SkillPro.Process.Utilities.RetrieveSkillTypes().Skip(1))
            {
                int id = Convert.ToInt32(skill.Key);
                profile.Skills.Add(new ProfileSkill() { SkillTypeId = id, SkillDescription = skill.Value, IsAssociated = id == 1 || id == 4 });
            }
            for (int s = 1; s <= 2; s++)
            {
                Session session = new Session()
                {
                    SessionName = "Session " + s, SessionDate = new DateTime(2026, 3, s), City = "Dayton", State = "OH",
                    SessionInfoIsDirty = true, TasksIsDirty = true, SessionSkillsIsDirty = true
                };
                for (int t = 1; t <= 5; t++)
                {
                    session.Tasks.Add(new Task("Machining", t, "Task " + s + "." + t) { OccupationalTaskCode = t == 1 ? "13301" : "" });
                }
                session.SessionSkills.Add(new SessionSkill(1, "Workplace Documents", 13, "", 15, ""));
                session.SessionSkills.Add(new SessionSkill(4, "Applied Math", 44, "", 46, ""));
                session.SMEs.Add(new SME() { Name = "Sam " + s, JobTitle = "Lead Machinist", Gender = "F", Age = "41", RaceId = 2, JobStatus = 1, EmployedYears = "10", RFI = 1, AM = 1 });
                profile.Sessions.Add(session);
            }
            return profile;
        }

        /// <summary>
        /// Saves the new profile, then links the first two tasks of each session to skill 1 (at
        /// level 14) and the first to skill 4, as the link tab does, and reads it back.
        /// </summary>
        public static Profile SaveLinkedProfile(int analystId, string organization = "Acme Manufacturing")
        {
            ProfileProcess process = new ProfileProcess();
            Profile profile = process.Save(NewProfile(analystId, organization), true);
            for (int s = 0; s < profile.Sessions.Count; s++)
            {
                Session session = profile.Sessions[s];
                session.LinkedTasks.Add(new LinkedTask(1, session.Tasks[0].Id.Value) { IsDirty = true, SkillLevelId = 14, SkillReason = "Reads orders" });
                session.LinkedTasks.Add(new LinkedTask(1, session.Tasks[1].Id.Value) { IsDirty = true });
                session.LinkedTasks.Add(new LinkedTask(4, session.Tasks[0].Id.Value) { IsDirty = true });
                session.LinkedTasksIsDirty = true;
                profile.CurrentSessionIndex = s;
                profile = process.Save(profile, true);
            }
            return profile;
        }
    }
}
