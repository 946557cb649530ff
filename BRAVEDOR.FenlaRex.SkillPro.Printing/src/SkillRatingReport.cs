/*
 * Prints the blank skill rating form: name blanks, a four-column table header, five rounds of
 * blanks and two fill-in conclusion sentences. OnPrintContents sets the column x positions first
 * from the page margins, then the helpers read them, so DrawRound and the headers must only run
 * after that setup. Headers and blanks share one centre per column (column x + 55), which keeps
 * them aligned.
 */
using System.Drawing;
using System.Drawing.Printing;

namespace BRAVEDOR.FenlaRex.SkillPro.Printing
{
	public class SkillRatingReport : BaseReport
	{
		#region Private Fields

		/// <summary>
		/// Column x positions shared with DrawRound, 150 units apart from col_1 on; they are set at
		/// the start of each OnPrintContents call.
		/// </summary>
		private int col_0;
		private int col_1;
		private int col_2;
		private int col_3;
		private int col_4;

		#endregion Private Fields

		#region Public Constructors

		public SkillRatingReport(ISkillProReportDataSource reportDataSource)
			: base(reportDataSource)
		{
		}

		#endregion Public Constructors

		#region Protected Methods

		protected override int OnPrintContents(int pageNumToPrint, int topPosition, PrintPageEventArgs e)
		{
			int yPos = topPosition;

			// Recomputed on every page from the current margins before anything reads them.
			col_0 = e.MarginBounds.Left + 25;
			col_1 = e.MarginBounds.Left + 150;
			col_2 = e.MarginBounds.Left + 300;
			col_3 = e.MarginBounds.Left + 450;
			col_4 = e.MarginBounds.Left + 600;

			yPos += PrintPageNumberAndTitle(-1, "Skill Rating Form", "", yPos, e);

            DrawString("Skill Name:", yPos, e.MarginBounds.Left, StringAlignment.Near, _normalFont, Brushes.Black, e);
            DrawString("_____________________", yPos, e.MarginBounds.Left + 90, StringAlignment.Near, _normalFont, Brushes.Black, e);
			yPos += _normalFontHeight * 2;
			DrawString("Your Name:", yPos, e.MarginBounds.Left, StringAlignment.Near, _normalFont, Brushes.Black, e);
			DrawString("_____________________", yPos, e.MarginBounds.Left + 90, StringAlignment.Near, _normalFont, Brushes.Black, e);
			yPos += _normalFontHeight * 2;
			HorizontalLine(yPos, e);
			yPos += _normalFontHeight * 2;

			// Shifted 10 units right and wrapped to 120 units wide; centred within that width.
			DrawColumnHeader(col_1 + 10, yPos, "We read the description for skill level:", e);
			Draw3RowColumnHeader(col_2, yPos, "The job requires", "higher", "skill level", e);
			Draw3RowColumnHeader(col_3, yPos, "The job requires", "about the same", "skill level", e);
			Draw3RowColumnHeader(col_4, yPos, "The job requires", "lower", "skill level", e);

			// Five font heights clear the three-row headers and the wrapped first header before
			// the first round.
			yPos += _normalFontHeight * 5;

			DrawRound(yPos, "Round - 1", e);

			yPos += _normalFontHeight * 3;

			DrawRound(yPos, "Round - 2", e);

			yPos += _normalFontHeight * 3;

			DrawRound(yPos, "Round - 3", e);

			yPos += _normalFontHeight * 3;

			DrawRound(yPos, "Round - 4", e);

			yPos += _normalFontHeight * 3;

			DrawRound(yPos, "Round - 5", e);

			// Two steps of three font heights leave six lines between round 5 and the conclusions.
			yPos += _normalFontHeight * 3;

			yPos += _normalFontHeight * 3;

			string conclusion = "Skill level _______ is necessary for effective performance of this job.";
			// Conclusions wrap between col_1 and the right margin, so they line up with the first
			// table column.
			yPos += DrawParagraph(conclusion, yPos, col_1, e.MarginBounds.Right, e);

			yPos += _normalFontHeight * 2;

			conclusion = "Skill level _______ is required for entry into this job. Employees should be expected to come into the job with this skill level; they are not expected to learn this skill level on the job.";
			yPos += DrawParagraph(conclusion, yPos, col_1, e.MarginBounds.Right, e);

			yPos += _normalFontHeight * 2;

			return yPos;
		}

		#endregion Protected Methods

		#region Private Methods

		/// <summary>
		/// Measures the text wrapped to 120 units, then draws it centred inside a rectangle of that
		/// measured size at (x, y), so long headers break over several lines.
		/// </summary>
		private void DrawColumnHeader(int x, int y, string description, PrintPageEventArgs e)
		{
			SizeF headerSize = e.Graphics.MeasureString(description, _normalFont, 120);
			RectangleF rect = new RectangleF(new PointF(x, y), headerSize);
			using StringFormat format = new StringFormat();
			format.Alignment = StringAlignment.Center;
			e.Graphics.DrawString(description, _normalFont, Brushes.Black, rect, format);
		}

		/// <summary>
		/// Draws three rows one font height apart, centred on x + 55 to match the blanks below; the
		/// middle row is bold.
		/// </summary>
		private void Draw3RowColumnHeader(int x, int y, string row1Text, string row2Text, string row3Text, PrintPageEventArgs e)
		{
			int yTmp = y;
			int center = x + 55;

            DrawString(row1Text, yTmp, center, StringAlignment.Center, e);
			yTmp += _normalFontHeight;
            
			DrawString(row2Text, yTmp, center, StringAlignment.Center, _normalBoldFont, Brushes.Black, e);
			yTmp += _normalFontHeight;
			DrawString(row3Text, yTmp, center, StringAlignment.Center, e);
		}

		/// <summary>
		/// The round label sits left-aligned at col_0; each blank is centred at the same x + 55 as
		/// its column header.
		/// </summary>
		private void DrawRound(int y, string description, PrintPageEventArgs e)
		{
            DrawString(description, y, col_0, StringAlignment.Near, _normalFont, Brushes.Black, e);
            DrawString("_____________", y, col_1 + 55, StringAlignment.Center, _normalFont, Brushes.Black, e);
            DrawString("_____________", y, col_2 + 55, StringAlignment.Center, _normalFont, Brushes.Black, e);
            DrawString("_____________", y, col_3 + 55, StringAlignment.Center, _normalFont, Brushes.Black, e);
            DrawString("_____________", y, col_4 + 55, StringAlignment.Center, _normalFont, Brushes.Black, e);
		}

		#endregion Private Methods
	}
}
