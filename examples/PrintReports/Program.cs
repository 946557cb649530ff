/*
 * Renders every SkillProReportType into numbered PNG files, one per page, and prints a page count
 * for each. Render plays the print lifecycle against a bitmap per page. ExampleDataSource answers
 * indexed requests from the reports and returns null past the last item of each list.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using BRAVEDOR.FenlaRex.SkillPro.Printing;
using BRAVEDOR.FenlaRex.SkillPro.Skills;

namespace PrintReports
{
    /// <summary>
    /// Prints every report type of the Printing library from a small data source onto bitmaps,
    /// saving each page as a PNG: PrintReports.exe OUTPUT-FOLDER
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            // With no argument, the output goes to a "reports" folder under the working directory.
            string folder = args.Length > 0 ? args[0] : "reports";
            // CreateDirectory does nothing if the folder exists, so reruns overwrite the earlier
            // PNGs.
            Directory.CreateDirectory(folder);
            // Twelve tasks per session, over the two session ids the source reports.
            ExampleDataSource source = new ExampleDataSource(12);
            foreach (SkillProReportType type in Enum.GetValues(typeof(SkillProReportType)))
            {
                int pages = Render(ReportManager.GetReport(type, source), folder, type.ToString());
                Console.WriteLine("{0}: {1} page(s)", type, pages);
            }
        }

        /// <summary>
        /// Drives BeginPrint, PrintPage and EndPrint as a PrintDocument would, one letter-size
        /// bitmap a page; returns the number of pages.
        /// </summary>
        public static int Render(BaseReport report, string folder, string name)
        {
            // The page settings come from the default printer settings.
            PageSettings settings = new PageSettings(new PrinterSettings());
            // The page is 850 by 1100 pixels, which is 8.5 by 11 inches at 100 pixels per inch.
            Rectangle page = new Rectangle(0, 0, 850, 1100);
            report.BeginPrint(null, new PrintEventArgs());
            int count = 0;
            bool more = true;
            // Rendering stops after 50 pages even if the report still asks for more.
            while (more && count < 50)
            {
                using (Bitmap bitmap = new Bitmap(page.Width, page.Height))
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    graphics.Clear(Color.White);
                    // The margin bounds leave 50 pixels on each side: 850 minus 100 is 750 wide,
                    // and 1100 minus 100 is 1000 high.
                    PrintPageEventArgs e = new PrintPageEventArgs(graphics, new Rectangle(50, 50, 750, 1000), page, settings);
                    report.PrintPage(null, e);
                    // HasMorePages is read after PrintPage has set it, so the last page saved is
                    // the one that returned false.
                    more = e.HasMorePages;
                    // The pre-increment numbers pages from 1, as in "<type>-1.png".
                    bitmap.Save(Path.Combine(folder, string.Format("{0}-{1}.png", name, ++count)), ImageFormat.Png);
                }
            }
            report.EndPrint(null, new PrintEventArgs());
            return count;
        }
    }

    /// <summary>
    /// Two sessions of tasks in two groups, four SMEs, three rated skills and their level
    /// descriptions.
    /// </summary>
    public class ExampleDataSource : ISkillProReportDataSource
    {
        private readonly int tasksPerSession;
        /// <summary>
        /// The order here fixes the order of the summary chart items and description items.
        /// </summary>
        private readonly int[] skills = { (int)ProfiledSkillType.ReadingForInformation, (int)ProfiledSkillType.AppliedMathematics, (int)ProfiledSkillType.Listening };

        public ExampleDataSource(int tasksPerSession)
        {
            this.tasksPerSession = tasksPerSession;
        }

        public string AnalystName => "Ann Lyst";
        public string CompanyName => "Acme Manufacturing";
        public string LocalJobTitle => "Machinist";
        public DateTime ProfileDate => new DateTime(2026, 3, 2);
        public int TotalNumberofSMEs => 4;
        public int NumberOfCompanies => 1;

        public int[] GetSessionIdsToReport() => new[] { 1, 2 };

        public ITaskListReportItem GetTaskListItem(int sessionId, int itemNumber)
        {
            // A null return ends the list: with 12 tasks, item numbers 0 to 11 give tasks 1 to 12.
            if (itemNumber >= tasksPerSession) return null;
            // The third argument cycles 5, 4, 3, 2, 1, 5 and so on. With 12 tasks, items 0 to 5
            // fall in the first group and items 6 to 11 in the second.
            return new TaskListReportItem(itemNumber + 1, string.Format("Session {0} task {1}: set up, adjust and operate machine tools to machining specifications.", sessionId, itemNumber + 1),
                5 - itemNumber % 5, itemNumber < tasksPerSession / 2 ? "Machining" : "Inspection");
        }

        public ISMEInformationListReportItem GetSmeInformationListItem(int itemNumber)
        {
            if (itemNumber >= TotalNumberofSMEs) return null;
            // Gender alternates F and M, and age runs from 30. The even items also have
            // AppliedMathematics set.
            return new SMEInformationListReportItem()
            {
                Name = "Expert " + (itemNumber + 1), JobTitle = "Lead Machinist", Gender = itemNumber % 2 == 0 ? 'F' : 'M', Age = (30 + itemNumber).ToString(),
                RaceEthnicGroup = "Asian", Status = "Full-time", TimeInProfiledJobYears = "5", TimeInProfiledJobMonths = "2", TimeWithCompanyYears = "8",
                TimeWithCompanyMonths = "0", TotalTimeYears = "12", TotalTimeMonths = "6", ReadingForInformation = true, AppliedMathematics = itemNumber % 2 == 0
            };
        }

        public ISkillRatingsSummaryChartItem GetSkillRatingsSummaryChartItem(int itemNumber)
        {
            if (itemNumber >= skills.Length) return null;
            // One summary item per entry in skills, so three in all.
            return new SkillRatingsSummaryChartItem(SkillLevelDescriptionManager.GetSkillName(skills[itemNumber]), "4", "5", "4-5");
        }

        public ISkillLevelDescriptionItem GetSkillLevelDescriptionItem(int itemNumber)
        {
            // There are two descriptions per skill: itemNumber / 2 picks the skill and itemNumber
            // % 2 picks level 4 or 5. For example, item 3 gives the second skill at level 5, and
            // item 6 ends the list.
            if (itemNumber >= skills.Length * 2) return null;
            return SkillLevelDescriptionManager.GetSkillLevelDescription(skills[itemNumber / 2], 4 + itemNumber % 2);
        }
    }
}
