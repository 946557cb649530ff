using System;
using System.IO;
using BRAVEDOR.FenlaRex.SkillPro.Common.Data;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SkillPro.Tests
{
    /// <summary>
    /// Points the user's application data folder (Mono: XDG_CONFIG_HOME) at a new temporary
    /// folder, where the program's databases are created, and brings them up to date as the
    /// program's start does.
    /// </summary>
    public static class TestData
    {
        public static readonly string Folder = Path.Combine(Path.GetTempPath(), "skillpro-tests-" + Guid.NewGuid().ToString("N"));

        static TestData()
        {
            Directory.CreateDirectory(Folder);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Folder);
            BRAVEDOR.FenlaRex.SkillPro.Process.Utilities.UpdateSkillProDatabase();
        }

        public static string SkillProDatabase
        {
            get { return Path.Combine(Folder, "BRAVEDOR", "SkillPro", "Resources", "SkillPro.sdf"); }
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
    }
}
