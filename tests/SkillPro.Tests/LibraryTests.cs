/*
 * Checks skill names and level texts from the Skills library, renders every report type to image
 * files through Program.Render and compares the page counts it returns, and checks that reading a
 * license file fails. Report data comes from ExampleDataSource; SummarySource narrows it to chosen
 * sessions and a chosen number of chart rows, so page counts can be compared.
 */
using System;
using System.IO;
using BRAVEDOR.FenlaRex.License.LicenseFileReader;
using BRAVEDOR.FenlaRex.SkillPro.Printing;
using BRAVEDOR.FenlaRex.SkillPro.Skills;
using PrintReports;
using Xunit;

namespace SkillPro.Tests
{
    /// <summary>
    /// The Skills, Printing and License libraries, called as their callers call them.
    /// </summary>
    public class LibraryTests : TestBase
    {
        [Fact]
        public void SkillNamesAndLevelDescriptions()
        {
            Assert.Equal("Applied Math", SkillLevelDescriptionManager.GetSkillName(4));
            // An id with no skill name gives the id itself as text.
            Assert.Equal("10", SkillLevelDescriptionManager.GetSkillName(10));
            SkillLevelDescriptionItem item = SkillLevelDescriptionManager.GetSkillLevelDescription(1, 4);
            Assert.Equal("Workplace Documents", item.Name);
            Assert.NotEqual("", item.Description);
            Assert.DoesNotContain("Description not defined.", item.Description);
            // There are two different fallbacks: type 1 at level 3 gives text starting with
            // "Description not defined.", while Graphic Literacy at level 4 gives an empty string.
            Assert.StartsWith("Description not defined.", SkillLevelDescriptionManager.GetSkillDescription(1, 3));
            Assert.Equal("", SkillLevelDescriptionManager.GetSkillDescription((int)ProfiledSkillType.GraphicLiteracy, 4));
        }

        [Fact]
        public void EveryReportTypeRendersItsPages()
        {
            string folder = Directory.CreateDirectory(Path.Combine(TestData.Folder, "reports")).FullName;
            // Every report type must give at least one page, and the type name is the failure
            // message, so a failure names the type.
            foreach (SkillProReportType type in Enum.GetValues(typeof(SkillProReportType)))
            {
                BaseReport report = ReportManager.GetReport(type, new ExampleDataSource(5));
                Assert.True(Program.Render(report, folder, type.ToString()) >= 1, type.ToString());
            }
            // Pages are written as name-page.png, numbered from 1.
            Assert.True(new FileInfo(Path.Combine(folder, "SkillRatingForm-1.png")).Length > 1000);

            // Five tasks fit on one page, while sixty must spill onto a second.
            int shortList = Program.Render(ReportManager.GetReport(SkillProReportType.TaskListUngroupedInitial, new ExampleDataSource(5)), folder, "short");
            int longList = Program.Render(ReportManager.GetReport(SkillProReportType.TaskListUngroupedInitial, new ExampleDataSource(60)), folder, "long");
            Assert.Equal(1, shortList);
            Assert.True(longList >= 2);
            // A value outside the enum gives null rather than throwing.
            Assert.Null(ReportManager.GetReport((SkillProReportType)99, new ExampleDataSource(5)));
        }

        [Fact]
        public void ProfileSummaryPrintsALongSkillChartAndNoSessions()
        {
            string folder = Directory.CreateDirectory(Path.Combine(TestData.Folder, "summary")).FullName;
            // The page counts are relative to this run. If the short chart gives 5 pages, the
            // 30-row chart must give 6 and the run without sessions must give 3.
            int pages = Program.Render(ReportManager.GetReport(SkillProReportType.ProfileSummmary, new SummarySource(new[] { 1, 2 }, 3)), folder, "short-chart");

            Assert.Equal(pages + 1, Program.Render(ReportManager.GetReport(SkillProReportType.ProfileSummmary, new SummarySource(new[] { 1, 2 }, 30)), folder, "long-chart"));
            Assert.Equal(pages - 2, Program.Render(ReportManager.GetReport(SkillProReportType.ProfileSummmary, new SummarySource(new int[0], 3)), folder, "no-sessions"));
        }

        /// <summary>
        /// The example's data source with the sessions and the number of skill chart rows given.
        /// </summary>
        private class SummarySource : ExampleDataSource, ISkillProReportDataSource
        {
            private readonly int[] sessions;
            private readonly int chartRows;

            public SummarySource(int[] sessions, int chartRows) : base(5)
            {
                this.sessions = sessions;
                this.chartRows = chartRows;
            }

            /// <summary>
            /// These members hide the base ones with new. Because the class names
            /// ISkillProReportDataSource again, calls made through that interface reach these
            /// members, while calls typed as ExampleDataSource still reach the base.
            /// </summary>
            public new int[] GetSessionIdsToReport() => sessions;

            public new ISkillRatingsSummaryChartItem GetSkillRatingsSummaryChartItem(int itemNumber)
            {
                // With chartRows 3, item numbers below 3 give a row, and 3 and above give null.
                return itemNumber < chartRows ? new SkillRatingsSummaryChartItem("Skill " + itemNumber, "4", "5", "4-5") : null;
            }
        }

        [Fact]
        public void ReadingALicenseFileIsRefused()
        {
            string file = Path.Combine(TestData.Folder, "analyst.lic");
            File.WriteAllBytes(file, new byte[64]);
            // Writes a 64-byte file of zeros. ThrowsAny accepts any exception type the reader
            // raises.
            Assert.ThrowsAny<Exception>(() => new FenlaRexLicenseFileReader().ReadFromLicenseFile(file));
        }
    }
}
