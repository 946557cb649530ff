/*
 * Checks that the database the tests start from already has the current schema and seed rows, and
 * that running the update again changes nothing.
 */
using System;
using System.Linq;
using Xunit;
using Utilities = BRAVEDOR.FenlaRex.SkillPro.Process.Utilities;

namespace SkillPro.Tests
{
    public class DatabaseTests : TestBase
    {
        /// <summary>
        /// Joins into one "|"-separated string every sqlite_master definition sorted by name, each
        /// SkillType id followed by its Asm code, the count of rating rows and the sorted
        /// organization names, so one equality compares all four.
        /// </summary>
        private static string Schema()
        {
            return TestData.Scalar("SELECT group_concat(sql, ';') FROM (SELECT sql FROM sqlite_master ORDER BY name)") + "|"
                + TestData.Scalar("SELECT group_concat(SkillTypeId || Asm, ',') FROM (SELECT * FROM SkillType ORDER BY SkillTypeId)") + "|"
                + TestData.Scalar("SELECT COUNT(*) FROM SkillType_SkillTypeRating") + "|"
                + TestData.Scalar("SELECT group_concat(OrganizationName, ',') FROM (SELECT OrganizationName FROM Organization ORDER BY 1)");
        }

        [Fact]
        public void NewDatabaseIsCreatedAndBroughtToTheCurrentSchemaOnce()
        {
            string schema = Schema();
            foreach (string column in new[] { "ONETVersion int", "Email nvarchar(50)", "ProfileTypeId nchar(1)", "ShortCompanyName", "ShortJobTitle", "TourDate", "ShortProfileName", "PreviousStatusCode",
                "SMECount int", "TotalRatings int", "TotalJobYears", "TotalJobMonths", "LU bit", "GL bit", "SkillReason ntext", "SkillLevelReason ntext", "CREATE TABLE SkillTaskReasons" })
            {
                Assert.Contains(column, schema);
            }
            // Pins skill types 1 to 9 and 12 in id order with their codes, followed by exactly 50
            // rating rows.
            Assert.Contains("|1ST_SK_RFI_01,2ST_SK_LI_01,3ST_SK_TW_01,4ST_SK_EAA_01M,5ST_SK_AT_01,6ST_SK_LS_01,7ST_SK_BS_01W,8ST_SK_OB_01,9ST_SK_BW_01,12ST_SK_GL_01|50|", schema);
            Assert.Contains("Your Company", schema);

            // The database is already current, so any step the update reapplies would show up as a
            // difference in the final equality.
            Utilities.UpdateSkillProDatabase();

            Assert.Equal(schema, Schema());
        }
    }
}
