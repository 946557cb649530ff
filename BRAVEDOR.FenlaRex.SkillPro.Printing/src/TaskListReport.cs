using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;

namespace BRAVEDOR.FenlaRex.SkillPro.Printing
{
	public class TaskListReport : BaseReport
	{
		#region Private Fields

		/// <summary>
		/// Index of the next task item; it carries across pages of one print job.
		/// </summary>
		private int _currentLine;
		private int _sessionId;
        /// <summary>
        /// Last group heading printed; it is reset on every page, so the first item on a page
        /// always prints its heading in grouped layouts.
        /// </summary>
        private string _currentGroupName;

		/// <summary>
		/// Column offsets from the left margin and their widths, set per page by
		/// SetupReportColumns.
		/// </summary>
		private int _IdLeftMarginOffset;
		private int _IdWidth;

		private int _ValueLeftMarginOffset;
		private int _ValueWidth;

		private int _TextLeftMarginOffset;
		private int _TextWidth;

		/// <summary>
		/// In the importance layouts, an ItemValue below this is drawn in gray italics; 2.9 is
		/// gray, 3.0 is black.
		/// </summary>
		private const int LowCriticalityValue = 3;
		private const string ImportanceNote = "Note:  Tasks that are in gray italics are of low importance and should not influence the skill levels set for the profile.";

		private SkillProReportType _reportType;

		#endregion Private Fields

		#region Public Constructors

		public TaskListReport(ISkillProReportDataSource reportDataSource, SkillProReportType reportType)
			: base(reportDataSource)
		{
			_reportType = reportType;
		}

		#endregion Public Constructors

		#region Protected Methods

		protected override void OnBeginPrint(object sender, PrintEventArgs e)
		{
			base.OnBeginPrint(sender, e);

			_currentLine = 0;

            _currentGroupName = string.Empty;

			// first, we need to determine the sessionIds to report
			int[] sessions = _reportDataSource.GetSessionIdsToReport();
			// With no sessions the previous _sessionId stays, which is 0 on a new instance.
			if (sessions.Length > 0)
			{
				_sessionId = sessions[0];
			}
		}

		protected override int OnPrintHeaderLine2(int topPosition, PrintPageEventArgs e)
		{
			// Adds a right-aligned blank and returns the base result, so the header spacing is
			// unchanged.
			if (_reportType == SkillProReportType.TaskListSkillAnalysis)
			{
				DrawString("Skill Name : _________________________", topPosition, e.MarginBounds.Right, StringAlignment.Far, _normalFont, Brushes.Black, e);
			}

			return base.OnPrintHeaderLine2(topPosition, e);
		}

		protected override int OnPrintHeaderLine3(int topPosition, PrintPageEventArgs e)
		{
			if (_reportType == SkillProReportType.TaskListSkillAnalysis)
			{
				DrawString("Your Name : _________________________", topPosition, e.MarginBounds.Right, StringAlignment.Far, _normalFont, Brushes.Black, e);
			}

			return base.OnPrintHeaderLine3(topPosition, e);
		}

		protected override int OnPrintContents(int pageNumToPrint, int topPosition, PrintPageEventArgs e)
		{
			int yPos = topPosition;
			yPos += PrintPageNumberAndTitle(pageNumToPrint, GetTitle(), "", yPos, e);

			yPos += _normalFontHeight;

            // calculate headers and column print positions
			SetupReportColumns(e);

            _currentGroupName = string.Empty;

            bool printGroupNames = (_reportType == SkillProReportType.TaskListGroupedInitial || _reportType == SkillProReportType.TaskListGroupedOrdered);

			try
			{
				HorizontalLine(yPos, e.MarginBounds.Left, e.MarginBounds.Right, 1, e);

				yPos += 4;

				Font font;
				Brush brush;

				ITaskListReportItem taskItem = _reportDataSource.GetTaskListItem(_sessionId, _currentLine);
				while (taskItem != null)
				{
					if (_reportType == SkillProReportType.TaskListOrderOfImportance || _reportType == SkillProReportType.TaskListSkillAnalysis)
					{
						// Gray italics apply only to the two importance layouts; every other
						// layout draws all items in black.
						if (taskItem.ItemValue < LowCriticalityValue)
						{
							font = _normalItalicFont;
							brush = Brushes.Gray;
						}
						else
						{
							font = _normalFont;
							brush = Brushes.Black;
						}
					}
					else
					{
						font = _normalFont;
						brush = Brushes.Black;
					}

					int textXPosLeft = e.MarginBounds.Left + _TextLeftMarginOffset;
					int textXPosRight = textXPosLeft + _TextWidth;
					
					// Check to see if we have a new group name, and write it in bold if we do
					if (printGroupNames && (_currentGroupName != taskItem.Group))
					{
						yPos += DrawParagraph(string.Format("Group - {0}", taskItem.Group), yPos, e.MarginBounds.Left, e.MarginBounds.Right, _normalBoldFont, Brushes.Black, e);
						yPos += 5;
						HorizontalLine(yPos, e.MarginBounds.Left, e.MarginBounds.Right, 1, e);
						yPos += 4;
						_currentGroupName = taskItem.Group;
					}
					// The description's height sets the row height; the number drawn beside it
					// does not add to it.
					int yAmountPrinted = DrawParagraph(taskItem.Description, yPos, textXPosLeft, textXPosRight, font, brush, e);

					int numXPosLeft = e.MarginBounds.Left + _IdLeftMarginOffset;
					int numXPosRight = numXPosLeft + _IdWidth;
					DrawParagraph(string.Format("{0}", taskItem.ItemNumber), yPos, numXPosLeft, numXPosRight, font, brush, e);

					// The initial and grouped layouts set the width to 0, so they draw no value
					// box.
					if (_ValueWidth > 0)
					{
						int valueXPosLeft = e.MarginBounds.Left + _ValueLeftMarginOffset;
						int valueXOffset = valueXPosLeft + _ValueWidth / 2;
						Rectangle valueRect = new Rectangle(valueXPosLeft, yPos, _ValueWidth, _normalFontHeight + 2);

						bool getValueDisplayValue = true;

						if (_reportType == SkillProReportType.TaskListSkillAnalysis)
						{
							// In skill analysis, items below 3 get no box, only empty space.
							getValueDisplayValue = taskItem.ItemValue >= LowCriticalityValue;
						}

						if (getValueDisplayValue)
						{
							DrawRectangle(valueRect, 2, brush, e);
						}

						// Only the order-of-importance layout writes the value inside its box; the
						// rating forms leave it blank to fill in.
						if (_reportType == SkillProReportType.TaskListOrderOfImportance)
						{
							DrawString(taskItem.ItemValue.ToString(), valueRect.Top, valueXOffset, StringAlignment.Center, font, brush, e);
						}
					}

					// Each row advances by the description height plus 5, then a rule, then 4
					// more.
					yPos += yAmountPrinted + 5;
					HorizontalLine(yPos, e.MarginBounds.Left, e.MarginBounds.Right, 1, e);

					yPos += 4;

					taskItem = _reportDataSource.GetTaskListItem(_sessionId, ++_currentLine);
				}

				// The note follows the last item; it is not reached if a page overflow is thrown
				// first.
				if (_reportType == SkillProReportType.TaskListOrderOfImportance ||
					_reportType == SkillProReportType.TaskListSkillAnalysis)
				{
					yPos += 10;
					DrawParagraph(ImportanceNote, yPos, e.MarginBounds.Left, e.MarginBounds.Right, _normalBoldFont, Brushes.Black, e);
				}
			}
			catch (PageOverflowException ex)
			{
				Trace.WriteLine(ex.Message);
				e.HasMorePages = true;
			}

			return yPos;
		}

		#endregion Protected Methods

		#region Private Methods

		/// <summary>
		/// Any report type outside the seven TaskList values gives an empty title.
		/// </summary>
		private string GetTitle()
		{
			string title = "";
			switch (_reportType)
			{
				case (SkillProReportType.TaskListUngroupedInitial):
					title = "Ungrouped Initial Task List";
					break;
				case (SkillProReportType.TaskListGroupedInitial):
					title = "Grouped Initial Task List";
					break;
				case (SkillProReportType.TaskListGroupedOrdered):
					title = "Grouped Ordered Task List";
					break;
				case (SkillProReportType.TaskListImportanceRatingForm):
					title = "Importance Rating Form";
					break;
				case (SkillProReportType.TaskListTimeSpentRatingForm):
					title = "Time Spent Rating Form";
					break;
				case (SkillProReportType.TaskListOrderOfImportance):
					title = "Task List in Order of Importance";
					break;
				case (SkillProReportType.TaskListSkillAnalysis):
					title = "Final Task List for Skill Analysis";
					break;
			}
			return title;
		}

		/// <summary>
		/// Offsets are relative to the left margin. For order of importance with a width of 650:
		/// box at 620–650, text from 40 with width 650 − 80 = 570, ending at 610. Other types have
		/// no case and keep the previous values.
		/// </summary>
		private void SetupReportColumns(PrintPageEventArgs e)
		{
			switch (_reportType)
			{
				case SkillProReportType.TaskListUngroupedInitial:
				case SkillProReportType.TaskListGroupedInitial:
				case SkillProReportType.TaskListGroupedOrdered:
					_IdLeftMarginOffset = 0;
					_IdWidth = 30;

					_ValueLeftMarginOffset = 0;
					_ValueWidth = 0;

					_TextLeftMarginOffset = 40;
					_TextWidth = e.MarginBounds.Width - _TextLeftMarginOffset;
					break;

				case SkillProReportType.TaskListImportanceRatingForm:
				case SkillProReportType.TaskListTimeSpentRatingForm:
				case SkillProReportType.TaskListSkillAnalysis:
					// Rating layouts: box at 0–30, number at 50–80, text from 90 to the right
					// margin.
					_IdLeftMarginOffset = 50;
					_IdWidth = 30;

					_ValueLeftMarginOffset = 0;
					_ValueWidth = 30;

					_TextLeftMarginOffset = 90;
					_TextWidth = e.MarginBounds.Width - _TextLeftMarginOffset;
					break;

				case SkillProReportType.TaskListOrderOfImportance:
					_IdLeftMarginOffset = 0;
					_IdWidth = 30;

					_ValueWidth = 30;
					_ValueLeftMarginOffset = e.MarginBounds.Width - _ValueWidth;

					_TextLeftMarginOffset = 40;
					_TextWidth = e.MarginBounds.Width - (_IdWidth + _ValueWidth + 20);
					break;
			}
		}

		#endregion Private Methods
	}
}
