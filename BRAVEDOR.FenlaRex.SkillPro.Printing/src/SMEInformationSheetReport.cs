/*
 * Prints the blank SME information form on one page: fixed labels each followed by underscores to
 * fill in by hand. It reads no data source values and never sets HasMorePages; every line is
 * placed at a fixed offset from the previous one.
 */
using System.Drawing;
using System.Drawing.Printing;
using BRAVEDOR.FenlaRex.SkillPro;
using BRAVEDOR.FenlaRex.SkillPro.Printing;

namespace BRAVEDOR.FenlaRex.SkillPro.Printing
{
    public class SMEInformationSheetReport : BaseReport
    {
        public SMEInformationSheetReport(ISkillProReportDataSource reportDataSource)
            : base(reportDataSource)
        { }

        protected override int OnPrintContents(int pageNumToPrint, int topPosition, PrintPageEventArgs e)
        {
            int yPos = topPosition;

            // Passes -1 instead of pageNumToPrint and an empty subtitle.
            yPos += PrintPageNumberAndTitle(-1, "SME Information Form", "", yPos, e);
            // Two blank lines above and below the rule separate the title from the questions.
            yPos += _normalFontHeight * 2;
            HorizontalLine(yPos, e);
            yPos += _normalFontHeight * 2;
            // Each answer blank starts 125 units right of the left margin so the blanks line up
            // under one another.
            DrawString("Your Name:", yPos, e.MarginBounds.Left, StringAlignment.Near, e);
            DrawString("_______________________________", yPos, e.MarginBounds.Left + 125, StringAlignment.Near, e);
            // Three font heights between questions leaves room to write on the blank.
            yPos += _normalFontHeight * 3;
            DrawString("Your Job Title:", yPos, e.MarginBounds.Left, StringAlignment.Near, e);
            DrawString("_______________________________", yPos, e.MarginBounds.Left + 125, StringAlignment.Near, e);
            yPos += _normalFontHeight * 3;
            DrawString("Gender:", yPos, e.MarginBounds.Left, StringAlignment.Near, e);
            DrawString("_______ Male  _______ Female", yPos, e.MarginBounds.Left + 125, StringAlignment.Near, e);
            yPos += _normalFontHeight * 3;
            DrawString("Age:", yPos, e.MarginBounds.Left, StringAlignment.Near, e);
            DrawString("_______", yPos, e.MarginBounds.Left + 125, StringAlignment.Near, e);
            yPos += _normalFontHeight * 3;
            // The check-box options follow in two columns at +50 and +400 from the margin, two
            // font heights apart.
            DrawString("Race/Ethnic Group (check one):", yPos, e.MarginBounds.Left, StringAlignment.Near, e);
            yPos += _normalFontHeight * 2;
            DrawString("_______ African-American/Black, Non-Hispanic", yPos, e.MarginBounds.Left + 50, StringAlignment.Near, e);
            DrawString("_______ Puerto Rican", yPos, e.MarginBounds.Left + 400, StringAlignment.Near, e);
            yPos += _normalFontHeight * 2;
            DrawString("_______ American Indian/Alaskan Native", yPos, e.MarginBounds.Left + 50, StringAlignment.Near, e);
            DrawString("_______ Cuban", yPos, e.MarginBounds.Left + 400, StringAlignment.Near, e);
            yPos += _normalFontHeight * 2;
            DrawString("_______ Asian-American or Pacific Islander", yPos, e.MarginBounds.Left + 50, StringAlignment.Near, e);
            DrawString("_______ Other Hispanic/Latino", yPos, e.MarginBounds.Left + 400, StringAlignment.Near, e);
            yPos += _normalFontHeight * 2;
            DrawString("_______ Caucasian/White, Non-Hispanic", yPos, e.MarginBounds.Left + 50, StringAlignment.Near, e);
            DrawString("_______ Other", yPos, e.MarginBounds.Left + 400, StringAlignment.Near, e);
            yPos += _normalFontHeight * 2;
            // The ninth option has no right-hand partner, so only the left column is drawn on this
            // row.
            DrawString("_______ Mexican-American/Chicano", yPos, e.MarginBounds.Left + 50, StringAlignment.Near, e);
            // Four font heights set the tenure questions apart from the options.
            yPos += _normalFontHeight * 4;
            // Tenure answers sit at +400, the same x as the right option column.
            DrawString("How long have you been employed by this company?", yPos, e.MarginBounds.Left, StringAlignment.Near, e);
            DrawString("_______ Years  _______ Months", yPos, e.MarginBounds.Left + 400, StringAlignment.Near, e);
            yPos += _normalFontHeight * 3;
            // Long questions are split over two rows by hand, with the blank on the second row
            // only.
            DrawString("How long have you worked in the profiled job", yPos, e.MarginBounds.Left, StringAlignment.Near, e);
            yPos += _normalFontHeight;
            DrawString("at this company?", yPos, e.MarginBounds.Left, StringAlignment.Near, e);
            DrawString("_______ Years  _______ Months", yPos, e.MarginBounds.Left + 400, StringAlignment.Near, e);
            yPos += _normalFontHeight * 4;
            DrawString("How long have you worked in this job/occupation", yPos, e.MarginBounds.Left, StringAlignment.Near, e);
            yPos += _normalFontHeight;
            DrawString("across all jobs/employers?", yPos, e.MarginBounds.Left, StringAlignment.Near, e);
            DrawString("_______ Years  _______ Months", yPos, e.MarginBounds.Left + 400, StringAlignment.Near, e);
            yPos += _normalFontHeight * 3;
            DrawString("If you supervise employees in the profiled job,", yPos, e.MarginBounds.Left, StringAlignment.Near, e);
            yPos += _normalFontHeight;
            DrawString("how long have you been doing this?", yPos, e.MarginBounds.Left, StringAlignment.Near, e);
            DrawString("_______ Years  _______ Months", yPos, e.MarginBounds.Left + 400, StringAlignment.Near, e);

            // Returns the top of the last row rather than its bottom; the steps add up to 43 font
            // heights below the title, 688 units at a font height of 16.
            return yPos;
        }
    }
}
