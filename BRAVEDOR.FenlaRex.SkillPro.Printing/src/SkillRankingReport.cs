/*
 * Prints a Skill Ranking Form on one page. BaseReport.OnPrintPage draws the shared header on page
 * 1 and then calls OnPrintContents with the y position below it. The form is laid out top to
 * bottom by adding heights to yPos: a centred title, a rule, a name blank, three instruction
 * paragraphs and six skill lines with blank rank fields. Nothing here sets HasMorePages, so the
 * job ends after this page. Any element that would reach the bottom margin throws
 * PageOverflowException, which nothing here catches.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;

namespace BRAVEDOR.FenlaRex.SkillPro.Printing
{
    /// <summary>
    /// Base report for printing a Skill Ranking Form.
    /// </summary>
    public class SkillRankingReport : BaseReport
    {

        #region Constructors

        /// <summary>
        /// Constructor for specifying the data source.
        /// </summary>
        /// <param name="reportDataSource">The data source for the report.</param>
        public SkillRankingReport(ISkillProReportDataSource reportDataSource)
            : base(reportDataSource)
        {
        }

        #endregion

        #region Protected Methods
        /// <summary>
        /// Override this routine to supply the printing of the body/contents of
        /// a skill ranking report.
        /// </summary>
        /// <param name="pageNumToPrint">The current page to print.</param>
        /// <param name="e">The page drawing information.</param>
        /// <param name="topPosition">The printing position y index.</param>
        /// <returns>The next printing position y index.</returns>
        protected override int OnPrintContents(int pageNumToPrint, int topPosition, PrintPageEventArgs e)
        {
            // On page 1 this is the position returned by OnPrintHeader, just below the header's
            // third line.
            int yPos = topPosition;

            // Print title and page number.
            yPos += this.PrintPageNumberAndTitle(-1, "Skill Ranking Form", "", yPos, e);

            // The title call above returns the height it used, so that height is added to yPos.
            // Its pageNum of -1 suppresses the "Page n" text, which prints only for values above
            // zero.
            yPos += this._normalFontHeight*2;

            HorizontalLine(yPos, e);

            yPos += this._normalFontHeight*2;

            // Print readers name line...
            this.DrawString(
                "Your Name:  _________________________________________",
                yPos, e.MarginBounds.Left+100,
                StringAlignment.Near, this._normalFont, Brushes.Black, e);

            // The name line's returned height is ignored, and spacing comes only from fixed
            // multiples of _normalFontHeight.
            yPos += this._normalFontHeight*3;

            // Print each item
            String text = "Please rank the following skills in terms of the criticality "
                + "of the skills to the performance of the job profiled. Think about how "
                + "critical each skill is to performing the job profiled.";

            // DrawParagraph wraps the text between the margins and returns its measured height. It
            // throws PageOverflowException if the paragraph would reach MarginBounds.Bottom.
            yPos += DrawParagraph(text, yPos, e);

            yPos += this._normalFontHeight * 2;

            text = "A ranking of #1 indicates that the skill is the most critical skill for the "
                + "performance of the job.  For the skills that have not been included in the profile, "
                + "please assign a \"N/A\" for the not applicable. Only rank the skills that have been included in the profiling session.";

            yPos += DrawParagraph(text, yPos, e);

            yPos += this._normalFontHeight * 2;

            text = "If you assign ties, the next rank you should use is two ranks lower. For example, "
                + "if you consider two skills to be the same rank of #1, the next rank you should assign is #3, "
                + "skipping #2. By having two skills ranked as #1, you are indicating that these two skills are "
                + "both the most critical skills for the performance of the job.";

            yPos += DrawParagraph(text, yPos, e);
            yPos += this._normalFontHeight * 3;

            // Each skill line sits three font heights below the previous one. For example, with a
            // 16-pixel font height the six lines take 6 × 48 = 288 pixels.
            DrawSkillRatingLine("Applied Math", yPos, e);
            yPos += this._normalFontHeight * 3;
            DrawSkillRatingLine("Applied Technology", yPos, e);
            yPos += this._normalFontHeight * 3;
            DrawSkillRatingLine("Business Writing", yPos, e);
            yPos += this._normalFontHeight * 3;
            DrawSkillRatingLine("Graphic Literacy", yPos, e);
            yPos += this._normalFontHeight * 3;
            DrawSkillRatingLine("Workplace Documents", yPos, e);
            yPos += this._normalFontHeight * 3;
            DrawSkillRatingLine("Workplace Observation", yPos, e);
            yPos += this._normalFontHeight * 3;

            // BaseReport.OnPrintPage discards this returned position.
            return yPos;
        }

        #endregion

        /// <summary>
        /// Draws one row: the skill name at left margin +175 and a blank rank field at +410, both
        /// in the normal font. The heights returned by DrawString are ignored, so the caller
        /// advances yPos itself.
        /// </summary>
        private void DrawSkillRatingLine(string description, int yPos, PrintPageEventArgs e)
        {
            this.DrawString(
                description,
                yPos, e.MarginBounds.Left + 175,
                StringAlignment.Near, this._normalFont, Brushes.Black, e);
            this.DrawString(
                "___________________",
                yPos, e.MarginBounds.Left + 410,
                StringAlignment.Near, this._normalFont, Brushes.Black, e);
        }
    }
}
