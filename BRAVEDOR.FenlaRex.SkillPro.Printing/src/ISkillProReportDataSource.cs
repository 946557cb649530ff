/*
 * Contract the reports read from: profile facts, and item getters the reports call with rising
 * item numbers until one returns null, which ends the list.
 */
using System;
using BRAVEDOR.FenlaRex.SkillPro.Skills;

namespace BRAVEDOR.FenlaRex.SkillPro.Printing
{
    public interface ISkillProReportDataSource
    {
        string AnalystName { get; }
        string CompanyName { get; }
        string LocalJobTitle { get; }
        DateTime ProfileDate { get; }
        int TotalNumberofSMEs { get; }
        int NumberOfCompanies { get; }

        ITaskListReportItem GetTaskListItem(int sessionId, int itemNumber);
        ISMEInformationListReportItem GetSmeInformationListItem(int itemNumber);
        ISkillRatingsSummaryChartItem GetSkillRatingsSummaryChartItem(int itemNumber);
        ISkillLevelDescriptionItem GetSkillLevelDescriptionItem(int itemNumber);

        /// <summary>
        /// TaskListReport reads only the first id; an empty array leaves its session id unchanged.
        /// </summary>
        int[] GetSessionIdsToReport();
    }
}
