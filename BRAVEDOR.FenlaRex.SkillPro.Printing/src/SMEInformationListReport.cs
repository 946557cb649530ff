/*
 * Prints the SME report: a titled page with the SME total, then one block of labelled fields per
 * SME, adding pages when the next block would not fit. OnBeginPrint must run first; it fetches
 * items by index from the data source until one is null and caches them, so the list's Count fixes
 * both the title total and the loop bound. _currentSmeRecordNum is shared state across pages: each
 * OnPrintContents call resumes from it and leaves it on the first SME not yet printed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using BRAVEDOR.Common;
using System.Diagnostics;

namespace BRAVEDOR.FenlaRex.SkillPro.Printing
{
	public class SMEInformationListReport : BaseReport
	{
		#region Private Fields

		/// <summary>
		/// Multiplier on every drawn row height, used both in DrawLabelValue and in the fit
		/// estimate below.
		/// </summary>
		private const float LineSpacing = 1.4f;
		/// <summary>
		/// Index of the next SME to print; it survives between pages so a new page resumes where
		/// the last one stopped.
		/// </summary>
		private int _currentSmeRecordNum;
		/// <summary>
		/// Rebuilt for each print job; stays empty until OnBeginPrint runs.
		/// </summary>
		private List<ISMEInformationListReportItem> _smeList;

		#endregion Private Fields

		#region Public Constructors

		public SMEInformationListReport(ISkillProReportDataSource reportDataSource)
			: base(reportDataSource)
		{
		}

		#endregion Public Constructors

		#region Protected Methods

		protected override void OnBeginPrint(object sender, PrintEventArgs e)
		{
			base.OnBeginPrint(sender, e);

			// Used as the fetch index while copying, starting at the first item.
			_currentSmeRecordNum = 0;

			_smeList = new List<ISMEInformationListReportItem>();

			// make a local copy of the SME list from the data source
			ISMEInformationListReportItem taskItem = _reportDataSource.GetSmeInformationListItem(_currentSmeRecordNum);
			// The first null ends the copy, so any items after a null index are never counted or
			// printed.
			while (taskItem != null)
			{
				_smeList.Add(taskItem);
				taskItem = _reportDataSource.GetSmeInformationListItem(++_currentSmeRecordNum);
			}

			// The copy loop left the index at the count, so it is rewound for the first page.
			_currentSmeRecordNum = 0;
		}

		protected override int OnPrintContents(int pageNumToPrint, int topPosition, PrintPageEventArgs e)
		{
			int yPos = topPosition;

			yPos += PrintPageNumberAndTitle(pageNumToPrint, "SME Report", string.Format("Total SMEs: {0}", _smeList.Count), yPos, e);

			yPos += _normalFontHeight;

			yPos += DrawParagraph("For Profiler’s Records Only", yPos, e.MarginBounds.Left, e.MarginBounds.Right, _normalBoldFont, Brushes.Black, e);

			yPos += _normalFontHeight;

			HorizontalLine(yPos, e);

			yPos += _normalFontHeight;

			// Thirteen rows per SME block, matching the label rows drawn below.
			const int fourLinesPerItem = 13;

            // determine if the next 13 lines will fit on the page
			int itemHeight = (int)(_normalFontHeight * LineSpacing) * fourLinesPerItem;

			try
			{
				int field1XPos = 350;
				int field2XPos = 750;
				while (_currentSmeRecordNum < _smeList.Count)
				{
					// The index is not advanced here, so the SME that did not fit starts the next
					// page after its header is reprinted.
					if (yPos + itemHeight > e.MarginBounds.Bottom)
					{
						e.HasMorePages = true;
						break;
					}

					ISMEInformationListReportItem item = _reportDataSource.GetSmeInformationListItem(_currentSmeRecordNum);

					// A null item is skipped, but the index still moves on so the loop cannot
					// stall.
					if (item != null)
					{
						yPos += DrawParagraph("", yPos, e);

						// Null strings print as empty values; the label stays.
						yPos += DrawLabelValue(yPos, field1XPos, "SME Name:", item.Name != null ? item.Name.ToString() : "", e);
						yPos += DrawLabelValue(yPos, field1XPos, "SME Job Title:", item.JobTitle != null ? item.JobTitle.ToString() : "", e);
						// Long labels are split over two rows, the first with an empty value.
						yPos += DrawLabelValue(yPos, field1XPos, "Time in profiled job at this", "", e);
						yPos += DrawLabelValue(yPos, field1XPos, "company (Years/Months):", string.Format("{0} / {1}", item.TimeInProfiledJobYears != null ? item.TimeInProfiledJobYears.ToString() : "", item.TimeInProfiledJobMonths != null ? item.TimeInProfiledJobMonths.ToString() : ""), e);
						yPos += DrawLabelValue(yPos, field1XPos, "Time with company (Years/Months):", string.Format("{0} / {1}", item.TimeWithCompanyYears != null ? item.TimeWithCompanyYears.ToString() : "", item.TimeWithCompanyMonths != null ? item.TimeWithCompanyMonths.ToString() : ""), e);
						yPos += DrawLabelValue(yPos, field1XPos, "Time in job/occupation across all", "", e);
						yPos += DrawLabelValue(yPos, field1XPos, "jobs/employers (Years/Months):", string.Format("{0} / {1}", item.TotalTimeYears != null ? item.TotalTimeYears.ToString() : "", item.TotalTimeMonths != null ? item.TotalTimeMonths.ToString() : ""), e);
						// The left field of a pair does not advance yPos; the right field at
						// field2XPos does, so both land on the same line.
						DrawLabelValue(yPos, field1XPos, "Race/Ethnic Group:", item.RaceEthnicGroup != null ? item.RaceEthnicGroup.ToString() : "", e);
						// Gender is a char, so it has no null check.
						yPos += DrawLabelValue(yPos, field2XPos, "Gender:", item.Gender.ToString(), e);
						DrawLabelValue(yPos, field1XPos, "Status:", item.Status != null ? item.Status.ToString() : "", e);
						yPos += DrawLabelValue(yPos, field2XPos, "Age:", item.Age != null ? item.Age.ToString() : "", e);
						DrawLabelValue(yPos, field1XPos, "Applied Math:", item.AppliedMathematics.ToYesNoChar(), e);
						yPos += DrawLabelValue(yPos, field2XPos, "Graphic Literacy:", item.GraphicLiteracy.ToYesNoChar(), e);
						DrawLabelValue(yPos, field1XPos, "Applied Technology:", item.AppliedTechnology.ToYesNoChar(), e);
						yPos += DrawLabelValue(yPos, field2XPos, "Workplace Documents:", item.ReadingForInformation.ToYesNoChar(), e);
						DrawLabelValue(yPos, field1XPos, "Business Writing:", item.BusinessWriting.ToYesNoChar(), e);
						yPos += DrawLabelValue(yPos, field2XPos, "Workplace Observation:", item.Observation.ToYesNoChar(), e);
						// One blank line separates SME blocks.
						yPos += _normalFontHeight;
					}

					_currentSmeRecordNum++;
				}
			}
			catch (PageOverflowException ex)
			{
				// A drawing helper ran out of page; the current SME was not counted, so it is
				// drawn again from its start on the next page.
				Trace.WriteLine(ex.Message);
				e.HasMorePages = true;
			}

			return yPos;
		}

		#endregion Protected Methods

		#region Private Methods

		/// <summary>
		/// Draws the label right-aligned so it ends at xPos and the value left-aligned 10 units to
		/// its right, returning the value's height times LineSpacing, truncated (16 becomes 22).
		/// </summary>
		private int DrawLabelValue(int yPos, int xPos, string label, string value, PrintPageEventArgs e)
		{
			DrawString(label, yPos, xPos, StringAlignment.Far, e);
			return (int)(DrawString(value, yPos, xPos + 10, StringAlignment.Near, e) * LineSpacing);
		}

		#endregion Private Methods
	}
}
