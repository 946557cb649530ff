/*
 * Maps a report type to a new report object bound to a data source. Every case returns a
 * BaseReport-derived instance whose BeginPrint, PrintPage and EndPrint methods match the
 * System.Drawing.Printing event-handler signatures. Several types can share one class, which then
 * receives the type to tell them apart.
 */
namespace BRAVEDOR.FenlaRex.SkillPro.Printing
{
    /// <summary>
    /// A factory for producing instances of reports.
    /// </summary>
    public class ReportManager
    {
        #region Public
        #region Static Helpers
        /// <summary>
        /// Given a report type and the desired data source, returns
        /// the report of the provided type.
        /// </summary>
        /// <param name="reportType">Identifies report to return.</param>
        /// <param name="dataSource">A data source of ISkillProReportDataSource.</param>
        /// <returns>The desired report or null if not defined.</returns>
        public static BaseReport GetReport(SkillProReportType reportType, object dataSource)
        {
            // This stays null for any type the switch does not list, so callers must check the
            // result for null.
            BaseReport report = null;

            // The data source arrives as object and is cast to ISkillProReportDataSource in each
            // case. A non-null object that does not implement it raises InvalidCastException,
            // while null passes the cast and reaches the report constructor as null.
            switch (reportType)
            {
                // Seven task-list types all build a TaskListReport. They differ only by the
                // reportType passed along, so one class serves all of them.
                case SkillProReportType.TaskListUngroupedInitial:
                    report = new TaskListReport(
                        (ISkillProReportDataSource)dataSource, reportType);
                    break;

                case SkillProReportType.TaskListGroupedInitial:
                    report = new TaskListReport(
                        (ISkillProReportDataSource)dataSource, reportType);
                    break;

                case SkillProReportType.TaskListGroupedOrdered:
                    report = new TaskListReport(
                        (ISkillProReportDataSource)dataSource, reportType);
                    break;

                case SkillProReportType.TaskListOrderOfImportance:
                    report = new TaskListReport(
                        (ISkillProReportDataSource)dataSource, reportType);
                    break;

                case SkillProReportType.TaskListImportanceRatingForm:
                    report = new TaskListReport(
                        (ISkillProReportDataSource)dataSource, reportType);
                    break;

                case SkillProReportType.TaskListTimeSpentRatingForm:
                    report = new TaskListReport(
                        (ISkillProReportDataSource)dataSource, reportType);
                    break;

                case SkillProReportType.TaskListSkillAnalysis:
                    report = new TaskListReport(
                        (ISkillProReportDataSource)dataSource, reportType);
                    break;

                // Each remaining type maps to its own report class, constructed with the data
                // source alone.
                case SkillProReportType.SMEInformationForm:
                    report = new SMEInformationSheetReport(
                        (ISkillProReportDataSource)dataSource);
                    break;

                case SkillProReportType.SMEReport:
                    report = new SMEInformationListReport(
                        (ISkillProReportDataSource)dataSource);
                    break;

                case SkillProReportType.SkillRatingForm:
                    report = new SkillRatingReport(
                        (ISkillProReportDataSource)dataSource);
                    break;

                case SkillProReportType.SkillRankingForm:
                    report = new SkillRankingReport(
                        (ISkillProReportDataSource)dataSource);
                    break;

                // ProfileSummaryReport's constructor only fills its section order. It reads
                // session IDs from the data source when printing begins, in OnBeginPrint, not
                // here.
                case SkillProReportType.ProfileSummmary:
                    report = new ProfileSummaryReport(
                        (ISkillProReportDataSource)dataSource);
                    break;

                // An unlisted type falls through here and leaves report null.
                default:
                    break;
            }

            return report;
        }
        #endregion
        #endregion
    }
}
