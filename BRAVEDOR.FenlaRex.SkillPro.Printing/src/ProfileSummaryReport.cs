using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Text;

namespace
    BRAVEDOR.FenlaRex.SkillPro.Printing
{
    /// <summary>
    /// A summary report for all profiling sessions.
    /// </summary>
    public class ProfileSummaryReport : BaseReport
    {
        #region Private enum

        /// <summary>
        /// Identifiers for areas of the Profile Summary Report.
        /// </summary>
        private enum ProfileSummaryReportSection
        {
            /// <summary>Discard page area.</summary>
            DiscardPage,
            /// <summary>First section.</summary>
            Header,
            /// <summary>The final task list area.</summary>
            SessionTaskLists,
            /// <summary>The skill level descriptions.</summary>
            SessionSkillsDescriptions
        }

        #endregion

        #region Fields

        /// <summary>The current section on which drawing may be performed.</summary>
        private int _currentSectionNumber = 0;

        /// <summary>
        /// Sections of the final report.  These identify areas that can span
        /// multiple pages.  Yikes.
        /// </summary>
        private List<ProfileSummaryReportSection> _sectionList
            = new List<ProfileSummaryReportSection>();

        /// <summary>Offset to the current skill level item being printed.</summary>
        private int _currentSkillLevelItemNumDescription = 0;

        /// <summary>Session Ids used in the list of sessions.</summary>
        private List<int> _sessions;

        /// <summary>Current offset into the list of sessions.</summary>
        private int _currentSessionOffset;

        /// <summary>Current offset into the list of task list items.</summary>
        private int _currentSessionTaskNumber;

        /// <summary>The profiling process text did not fit below the chart.</summary>
        private bool _profilingProcessOnNextPage;

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor supporting data binding re-direction.
        /// </summary>
        /// <param name="reportDataSource">The skill pro data source.</param>
        public ProfileSummaryReport(ISkillProReportDataSource reportDataSource)
            : base(reportDataSource)
        {
            // Initialize order of report sorting.

            this._sectionList.Add(ProfileSummaryReportSection.DiscardPage);
            // The list order is the print order, starting with the discard page.
            // _currentSectionNumber indexes into this list.
            this._sectionList.Add(ProfileSummaryReportSection.Header);
            this._sectionList.Add(ProfileSummaryReportSection.SessionTaskLists);
            this._sectionList.Add(ProfileSummaryReportSection.SessionSkillsDescriptions);
        }

        #endregion

        #region BaseReport methods
        #region Printing

        /// <summary>
        /// Called at the beginning of the print spool request.
        /// </summary>
        /// <param name="sender">The paginator requesting spooling startup.</param>
        /// <param name="e">Paginator _reportDataSource information.</param>
        protected override void OnBeginPrint(object sender, PrintEventArgs e)
        {
            // Everything is reset so the same instance can print again. The session ids are copied
            // once, at the start of the job.
            _currentSectionNumber = 0;
            _currentSkillLevelItemNumDescription = 0;
            _sessions = new List<int>(
                this._reportDataSource.GetSessionIdsToReport());
            _currentSessionOffset = 0;
            _currentSessionTaskNumber = 0;
            _profilingProcessOnNextPage = false;

            base.OnBeginPrint(sender, e);
        }

        /// <summary>
        /// Override this routine to insert code into the print page coordinator.
        /// This routine delegates drawing the header and also the contents of
        /// the report.  You must override this routine, override OnPrintHeader and
        /// OnPrintContents, or you must use some combination of OnPrintPage, OnPrintHeader
        /// and OnPrintContents.
        /// </summary>
        /// <param name="pageNumToPrint">The current page to print.</param>
        /// <param name="e">The page drawing information.</param>
        protected override void OnPrintPage(int pageNumToPrint, PrintPageEventArgs e)
        {
            int top = e.MarginBounds.Top;
            // With no sessions to report, the task list section is passed over.
            if (this._sectionList[this._currentSectionNumber] == ProfileSummaryReportSection.SessionTaskLists && this._sessions.Count == 0)
                this._currentSectionNumber++;
            // Each call prints exactly one page of the current section; the section handler
            // decides whether it needs another page.
            OnPrintSectionPage(this._sectionList[this._currentSectionNumber],
                pageNumToPrint, e);
        }

        #endregion
        #endregion

        #region Private Helpers
        /// <summary>
        /// Prints the next section of the profile summary report.
        /// </summary>
        /// <param name="sectionToPrint">Identifier for the section.</param>
        /// <param name="pageNumToPrint">The page being printed.</param>
        /// <param name="e">The print page arguments.</param>
        private void OnPrintSectionPage(ProfileSummaryReportSection sectionToPrint,
            int pageNumToPrint, PrintPageEventArgs e
        )
        {
            // Each section reports for itself whether it needs another page.
            e.HasMorePages = false;

            // A handler that sets HasMorePages to true keeps the report in the same section for
            // the next page.
            switch (sectionToPrint)
            {
                case ProfileSummaryReportSection.DiscardPage:
                    OnPrintDiscardSectionPage(pageNumToPrint, e);
                    break;

                case ProfileSummaryReportSection.Header:
                    OnPrintHeaderSectionPage(pageNumToPrint, e);
                    break;

                case ProfileSummaryReportSection.SessionTaskLists:
                    OnPrintSessionTaskListSectionPage(pageNumToPrint, e);
                    break;

                case ProfileSummaryReportSection.SessionSkillsDescriptions:
                    OnPrintSessionSkillsDescriptionSectionPage(pageNumToPrint, e);
                    break;

                default:
                    break;
            }

            // If the section did not ask for more pages...
            if (!e.HasMorePages)
            {
                // ...move to the next section.
                this._currentSectionNumber++;
            }

            // If there are more sections to be printed...
            e.HasMorePages =
                (this._currentSectionNumber < this._sectionList.Count);
        }

        /// <summary>
        /// Prints the discard section page.
        /// </summary>
        /// <param name="pageNumToPrint">The page being printed.</param>
        /// <param name="e">The print page arguments.</param>
        private void OnPrintDiscardSectionPage(int pageNumToPrint,
            PrintPageEventArgs e)
        {
            using (Font normalFont = new Font("Arial", 12))
            {
                using (Font instructionFont = new Font("Arial", 12,
                    FontStyle.Bold | FontStyle.Underline))
                {
                    // The notice starts 200 units below the top margin.
                    int yPos = e.MarginBounds.Top + 200;

                    // Place in the middle of the page
                    int xPos = e.MarginBounds.Left + (e.MarginBounds.Width / 2);

                    // Top four lines
                    yPos += DrawString("Please note you need to write your report",
                        yPos, xPos, StringAlignment.Center, normalFont, e);

                    yPos += DrawString("comments (i.e., Executive Summary, Results",
                        yPos, xPos, StringAlignment.Center, normalFont, e);

                    yPos += DrawString("and Recommendations, and Skill Information)",
                        yPos, xPos, StringAlignment.Center, normalFont, e);

                    yPos += DrawString("using your word processing software.",
                        yPos, xPos, StringAlignment.Center, normalFont, e);

                    // Skip a line
                    yPos += (int)Math.Round(normalFont.GetHeight(), 0);

                    // Print the directions line
                    yPos += DrawString("Profiler: Discard This Page",
                        yPos, xPos, StringAlignment.Center, instructionFont, e);
                }
            }
        }

        /// <summary>
        /// Prints the summary report header page.
        /// </summary>
        /// <param name="pageNumToPrint">The page being printed.</param>
        /// <param name="e">The print page arguments.</param>
        private void OnPrintHeaderSectionPage(int pageNumToPrint,
            PrintPageEventArgs e)
        {
            // Tracking the position at which to draw.
            int yPos = e.MarginBounds.Top;

            // Pre-set x position in middle
            int xPos = e.MarginBounds.Left + (e.MarginBounds.Width / 2);

            // A process text that did not fit below the chart gets this page to itself.
            if (this._profilingProcessOnNextPage)
            {
                OnPrintProfilingProcessSectionPage(yPos, pageNumToPrint, e);
                return;
            }

            // **********
            // Header
            // **********
            DateTime now = DateTime.Now;

            // Same time and date format as the BaseReport header.
            string nowStr = String.Format("{0}, {1}",
                now.ToString("T"), now.ToString("D"));

            // Stamp in upper-right corner
            DrawString(nowStr, yPos, e.MarginBounds.Right, StringAlignment.Far, e);

            // Label on its own line
            DrawString("Prepared by:",
                yPos, e.MarginBounds.Left, StringAlignment.Near, e);

            // Value following label
            yPos += DrawString(this._reportDataSource.AnalystName,
                yPos, e.MarginBounds.Left + 125, StringAlignment.Near, e);

            // Half-line space
            yPos += this._normalFontHeight / 2;

            // Line
            HorizontalLine(yPos, e);

            // Half-line space
            yPos += this._normalFontHeight / 2;

            // **********
            // Title
            // **********

            // Print Title
            yPos += DrawString("Profile Summary",
                yPos, xPos, StringAlignment.Center, _titleFont, e);

            // Print company name
            yPos += DrawString(this._reportDataSource.CompanyName,
                yPos, xPos, StringAlignment.Center, this._titleFont, e);

            // Half-line space
            yPos += this._normalFontHeight / 2;

            // **********
            // Body
            // **********
            DrawString("Local Job Title:",
                yPos, e.MarginBounds.Left, StringAlignment.Near, e);

            // The label and its value share a row; only the value's DrawString advances yPos.
            yPos += DrawString(this._reportDataSource.LocalJobTitle,
                yPos, e.MarginBounds.Left + 125, StringAlignment.Near,
                this._normalBoldFont, e);

            // Half-line space
            yPos += this._normalFontHeight / 2;

            DrawString("Profile Date:",
                yPos, e.MarginBounds.Left, StringAlignment.Near, e);

            yPos += DrawString(
                this._reportDataSource.ProfileDate.ToShortDateString(),
                yPos, e.MarginBounds.Left + 125, StringAlignment.Near,
                this._normalBoldFont, e);

            // Half-line space
            yPos += this._normalFontHeight / 2;

            DrawString("Total Number of Companies Represented:",
                yPos, e.MarginBounds.Left, StringAlignment.Near, e);

            // The value starts 275 units in because this label is longer than the others.
            yPos += DrawString(this._reportDataSource.NumberOfCompanies.ToString(),
                yPos, e.MarginBounds.Left + 275, StringAlignment.Near,
                this._normalBoldFont, e);

            // Half-line space
            yPos += this._normalFontHeight / 2;

            DrawString("Number of SME Groups:",
                yPos, e.MarginBounds.Left, StringAlignment.Near, e);

            // The number of session ids copied in OnBeginPrint.
            DrawString(this._sessions.Count.ToString(),
                yPos, e.MarginBounds.Left + 175, StringAlignment.Near,
                this._normalBoldFont, e);

            // A second label and value pair on the same row, at 300 and 630 units from the left
            // margin.
            DrawString("Total Number of Subject Matter Experts (SMEs):",
                yPos, e.MarginBounds.Left + 300, StringAlignment.Near, e);

            yPos += DrawString(this._reportDataSource.TotalNumberofSMEs.ToString(),
                yPos, e.MarginBounds.Left + 630, StringAlignment.Near,
                this._normalBoldFont, e);

            // Half a line of space before the rule.
            yPos += this._normalFontHeight / 2;

            // Line
            HorizontalLine(yPos, e);

            // One line space
            yPos += this._normalFontHeight;

            // The chart returns the height it used, including one trailing line.
            yPos += OnPrintSkillRatingsChartSectionPage(yPos, pageNumToPrint, e);

            // One line space
            yPos += this._normalFontHeight;

            // If the process text does not fit, it sets HasMorePages, and the header section
            // prints the text alone at the top of the next page.
            OnPrintProfilingProcessSectionPage(yPos, pageNumToPrint, e);
         }

        /// <summary>
        /// Draws the header line for the skill ratings chart.
        /// </summary>
        /// <param name="topPos">The current print position.</param>
        /// <param name="pageNumToPrint">The page being printed.</param>
        /// <param name="e">The print page arguments.</param>
        private int OnPrintSkillRatingsChartSectionPage(int topPos,
            int pageNumToPrint, PrintPageEventArgs e)
        {
            int yPos = topPos;

            // Column widths are 200, 100, 150 and 100, which is 550 units in total. Each cell is
            // one normal line tall and starts at the right edge of the cell before it.
            Rectangle skillsRect = new Rectangle(
                e.MarginBounds.Left, yPos,
                200, this._normalFontHeight);

            Rectangle entryLevelRect = new Rectangle(
                skillsRect.Left + skillsRect.Width, yPos,
                100, this._normalFontHeight);

            Rectangle performanceLevelRect = new Rectangle(
                entryLevelRect.Left + entryLevelRect.Width, yPos,
                150, this._normalFontHeight);

            Rectangle rangeRect = new Rectangle(
                performanceLevelRect.Left + performanceLevelRect.Width, yPos,
                100, this._normalFontHeight);

            DrawRectangle(skillsRect, 1, e);
            DrawRectangle(entryLevelRect, 1, e);
            DrawRectangle(performanceLevelRect, 1, e);
            DrawRectangle(rangeRect, 1, e);

            // Column headings are centred in their cells in bold.
            DrawString("Skills", skillsRect.Top, skillsRect.Left + (skillsRect.Width / 2),
                StringAlignment.Center, this._normalBoldFont, e);
            DrawString("Entry Level", entryLevelRect.Top, entryLevelRect.Left + (entryLevelRect.Width / 2),
                StringAlignment.Center, this._normalBoldFont, e);
            DrawString("Performance Level", performanceLevelRect.Top, performanceLevelRect.Left + (performanceLevelRect.Width / 2),
                StringAlignment.Center, this._normalBoldFont, e);
            DrawString("Range", rangeRect.Top, rangeRect.Left + (rangeRect.Width / 2),
                StringAlignment.Center, this._normalBoldFont, e);

            // Move the rectangles down one line.
            skillsRect.Offset(0, this._normalFontHeight);
            entryLevelRect.Offset(0, this._normalFontHeight);
            performanceLevelRect.Offset(0, this._normalFontHeight);
            rangeRect.Offset(0, this._normalFontHeight);

            // Rows are fetched by zero-based offset until the data source returns null.
            int skillOffset = 0;
            ISkillRatingsSummaryChartItem item
                = this._reportDataSource.GetSkillRatingsSummaryChartItem(skillOffset);

            while (item != null)
            {
                DrawRectangle(skillsRect, 1, e);
                DrawRectangle(entryLevelRect, 1, e);
                DrawRectangle(performanceLevelRect, 1, e);
                DrawRectangle(rangeRect, 1, e);

                DrawString(item.SkillName,
                    skillsRect.Top, skillsRect.Left + (skillsRect.Width / 2),
                    StringAlignment.Center,
                    e);

                DrawString(item.EntryLevelValue,
                    entryLevelRect.Top, entryLevelRect.Left + (entryLevelRect.Width / 2),
                    StringAlignment.Center,
                    e);

                DrawString(item.PerformanceLevelValue,
                    performanceLevelRect.Top,
                    performanceLevelRect.Left + (performanceLevelRect.Width / 2),
                    StringAlignment.Center,
                    e);

                DrawString(item.RangeValue,
                    rangeRect.Top, rangeRect.Left + (rangeRect.Width / 2),
                    StringAlignment.Center,
                    e);

                // Move the rectangles down one line.
                skillsRect.Offset(0, this._normalFontHeight);
                entryLevelRect.Offset(0, this._normalFontHeight);
                performanceLevelRect.Offset(0, this._normalFontHeight);
                rangeRect.Offset(0, this._normalFontHeight);

                yPos += this._normalFontHeight;

                item = this._reportDataSource.GetSkillRatingsSummaryChartItem(++skillOffset);
            }

            // Rows times line height plus one line. For example, 6 items with a 16-unit height
            // give 96 + 16 = 112.
            return yPos - topPos + this._normalFontHeight;
        }

        /// <summary>
        /// Prints the profiling process content.
        /// </summary>
        /// <param name="topPos">The current print position.</param>
        /// <param name="pageNumToPrint">The page being printed.</param>
        /// <param name="e">The print page arguments.</param>
        private int OnPrintProfilingProcessSectionPage(int topPos,
            int pageNumToPrint, PrintPageEventArgs e)
        {
            int yPos = topPos;

            try
            {
                StringBuilder text = new StringBuilder();

                text.AppendLine("Briefly, profiling a job involved the following steps:");
                text.AppendLine("    1. Developing a list of the most critical tasks to the job;");
                text.AppendLine("    2. Identifying the tasks associated with each FenlaRex skill;");
                text.AppendLine("    3. Identifying on-the-job behaviors associated with each skill as it is used on the job; and");
                text.AppendLine("    4. Determining the FenlaRex skill levels of the job.");

                text.AppendLine();

                text.AppendLine("As the initial step, subject matter experts (SMEs), consisting of employees identified by your organization as having firsthand knowledge of the requirements of the job, reviewed a task list taken from the Dictionary of Occupation Titles for relevance and comprehensiveness. They deleted any tasks they considered unimportant to the job. The SMEs rated each task on both IMPORTANCE (i.e., the significance of the task to overall job performace) and RELATIVE TIME SPENT (i.e., the amount of time spent performing this task compared to that spent on the other tasks). The CRITICALITY of each task to the job (the multiplication of IMPORTANCE and RELATIVE TIME SPENT) was then calculated. The SMEs reviewed the list of tasks and their CRITICALITY rating and revised the list so that only the most critical tasks remained.");

                text.AppendLine();

                text.AppendLine("Using the list of the most critical tasks, the SMEs discussed how the FenlaRex skills (i.e., Applied Math, Workplace Documents, etc.) were required for performance of each task, and then identified the tasks associated with each skill (tasks could be associated with more than one skill). Guided by these new lists, the SMEs identified on-the-job behaviors and activities that required a particular skill, such as reading manuals, calculating the sum of a list of numbers, etc. Finally, the SMEs reviewed the descriptions of the FenlaRex skills needed to perform the tasks of the job.");

                text.AppendLine();

                text.AppendLine("The resulting job profile as determined by the SMEs is presented in the table at the top of this page. The most critical tasks and a description of the FenlaRex skills levels for this job are presented on the following pages.");

                // The whole text is one paragraph, so it is either drawn completely or not at all.
                return DrawParagraph(text.ToString(), yPos, e);

            }
            catch (PageOverflowException)
            {
                // The text is printed on the next page.
                this._profilingProcessOnNextPage = true;
                e.HasMorePages = true;
            }

            // Nothing was drawn, so no height is used.
            return 0;
        }

        /// <summary>
        /// Prints a final task list section for a session.
        /// </summary>
        /// <param name="pageNumToPrint">The page being printed.</param>
        /// <param name="e">The print page arguments.</param>
        private void OnPrintSessionTaskListSectionPage(int pageNumToPrint,
            PrintPageEventArgs e)
        {
            // Page Top + Margins
            int yPos = e.MarginBounds.Top;

            // Center of available area.
            int xPos = e.MarginBounds.Left + (e.MarginBounds.Width / 2);

            // **********
            // Title on page
            // **********

            yPos += DrawString("Final Task List",
                yPos, xPos, StringAlignment.Center, _titleFont, e);

            // Shows the session id itself, not its position in the list.
            yPos += DrawString(String.Format("Session {0}", this._sessions[this._currentSessionOffset]),
                yPos, xPos, StringAlignment.Center, _normalFont, e);

            // Skip one line.
            yPos += this._normalFontHeight;

            try
            {
                // _currentSessionTaskNumber persists across pages, so a session continued on a new
                // page resumes at the first task that did not fit.
                ITaskListReportItem taskListItem = this._reportDataSource
                    .GetTaskListItem(this._sessions[this._currentSessionOffset], this._currentSessionTaskNumber);

                while (taskListItem != null)
                {
                    // The description is placed in the column from 50 units in to the right
                    // margin. If it overflows, the item number is not drawn and the counter does
                    // not advance.
                    int top = DrawParagraph(taskListItem.Description,
                        yPos, e.MarginBounds.Left + 50, e.MarginBounds.Right, e);

                    int desc = taskListItem.ItemNumber;

                    // The item number goes in the 50-unit left column on the same row as the
                    // description.
                    DrawParagraph(desc.ToString(),
                        yPos, e.MarginBounds.Left,
                        e.MarginBounds.Left + 50, e);

                    // Five units of space between the text and the rule below it.
                    yPos += (top + 5);

                    HorizontalLine(yPos, e.MarginBounds.Left, e.MarginBounds.Right, 1, e);

                    // Fudge space between rows
                    yPos += 4;

                    // Pre-increment moves the counter past the task just drawn before the next one
                    // is fetched.
                    taskListItem = this._reportDataSource.GetTaskListItem(
                        this._sessions[this._currentSessionOffset],
                        ++this._currentSessionTaskNumber
                    );
                }

                // Move to next session if we printed even one...
                if (this._currentSessionOffset < this._sessions.Count)
                {
                    // Each session starts on a fresh page with its own title, beginning at task 0.
                    this._currentSessionOffset++;
                    this._currentSessionTaskNumber = 0;
                }

                // The section continues on another page while sessions remain.
                e.HasMorePages = (this._currentSessionOffset < this._sessions.Count);
            }
            catch (PageOverflowException)
            {
                // The counter was not advanced, so the task that overflowed is the first one
                // printed on the next page.
                e.HasMorePages = true;
            }
        }

        /// <summary>
        /// Print the concatenated session skill descriptions.
        /// </summary>
        /// <param name="pageNumToPrint">The page being printed.</param>
        /// <param name="e">The print page arguments.</param>
        private void OnPrintSessionSkillsDescriptionSectionPage(int pageNumToPrint,
            PrintPageEventArgs e)
        {
            // Page Top + Margins
            int yPos = e.MarginBounds.Top;

            // Center of available area.
            int xPos = e.MarginBounds.Left + (e.MarginBounds.Width / 2);

            // By the way, the symption of this being set to anything but page
            // one is the failure condition for the next try clause.  Therefore,
            // you need to remove this at anytime you desire the page to break
            // between this and the next page.
            if (this._currentSkillLevelItemNumDescription == 0)
            {
                // **********
                // Title
                // **********
                yPos += DrawString("Skill Level Descriptions", yPos, xPos,
                    StringAlignment.Center, this._titleFont, e);

                // The title and the blank line after it appear only when the section starts at
                // item 0.
                yPos += this._normalFontHeight;
            }

            try
            {
                // The item index persists across pages, so a continued section resumes at the item
                // that did not fit.
                BRAVEDOR.FenlaRex.SkillPro.Skills.ISkillLevelDescriptionItem item =
                    this._reportDataSource.GetSkillLevelDescriptionItem(
                        this._currentSkillLevelItemNumDescription);

                while (item != null)
                {
                    yPos += PrintSkillLevelDescription(
                        item.Name, item.Level, item.Description, yPos, e);

                    // Leaves one blank line between descriptions.
                    yPos += this._normalFontHeight;

                    item = this._reportDataSource.GetSkillLevelDescriptionItem(
                        ++this._currentSkillLevelItemNumDescription);
                }
            }
            catch (PageOverflowException)
            {
                // The section continues on the next page from the item that overflowed.
                e.HasMorePages = true;
            }
        }

        /// <summary>
        /// Draws the skill name and level on one line, with the description wrapped to the margin
        /// width starting two lines below top. It returns the description height plus two lines;
        /// for example, a 48-unit description with a 16-unit line gives 80. It throws
        /// PageOverflowException if the block would reach the bottom margin.
        /// </summary>
        private int PrintSkillLevelDescription(string skillName, int level,
            string description, int top, PrintPageEventArgs e)
        {
            // determine the size the rectangle needs to be...
            SizeF sizeF = e.Graphics.MeasureString(
                description, this._normalFont, e.MarginBounds.Width);

            // ...and then fill out the bounding rectangle...
            RectangleF rectF = new RectangleF(
                new PointF(e.MarginBounds.Left, top+(2*this._normalFontHeight)),
                sizeF);

            // ...test to see if we are going to be off the page...
            if (
                (top + sizeF.Height + (2*this._normalFontHeight))
                    < e.MarginBounds.Bottom    // If this is true...
            )
            {
                // ...draw the string names
                e.Graphics.DrawString(skillName, this._normalBoldFont,
                    Brushes.Black, e.MarginBounds.Left, top);

                // The level is shown 250 units to the right of the name, on the same row.
                e.Graphics.DrawString(String.Format("Level: {0}", level),
                    this._normalBoldFont, Brushes.Black,
                    e.MarginBounds.Left + 250, top);

                top += this._normalFontHeight;

                // ...draw the string itself
                e.Graphics.DrawString(description, this._normalFont,
                    Brushes.Black, rectF);

                // The fractional part of the measured height is dropped.
                return (int)(sizeF.Height + (2 * this._normalFontHeight));
            }
            else
            {
                // oops, not enough room to draw the string, throw an exception
                throw new PageOverflowException(
                    "Not enough room to draw the paragraph.");
            }
        }
        #endregion
    }
}
