/*
 * Report kinds. TaskListReport handles the seven TaskList members; any other value gives it an
 * empty title and leaves its column layout unchanged.
 */
namespace BRAVEDOR.FenlaRex.SkillPro.Printing
{
    public enum SkillProReportType
    {
        TaskListUngroupedInitial,
        TaskListGroupedInitial,
        TaskListGroupedOrdered,
        TaskListImportanceRatingForm,
        TaskListTimeSpentRatingForm,
        TaskListOrderOfImportance,
        TaskListSkillAnalysis,

        SMEInformationForm,
        SMEReport,
        SkillRatingForm,
        SkillRankingForm,
        ProfileSummmary
    }
}
