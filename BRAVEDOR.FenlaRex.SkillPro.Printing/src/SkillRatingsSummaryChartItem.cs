/*
 * Row data for a skill ratings summary chart: a skill name with entry, performance and range
 * values, all kept as strings.
 */
namespace BRAVEDOR.FenlaRex.SkillPro.Printing
{
    public interface ISkillRatingsSummaryChartItem
    {
        string SkillName { get; }
        string EntryLevelValue { get; }
        string PerformanceLevelValue { get; }
        string RangeValue { get; }
    }

    public class SkillRatingsSummaryChartItem : ISkillRatingsSummaryChartItem
    {
        /// <summary>
        /// The empty constructor leaves all four values null; the second one sets all four at once.
        /// </summary>
        public SkillRatingsSummaryChartItem()
        {
        }

        public SkillRatingsSummaryChartItem(string skillName, string entryLevelValue, string performanceLevelValue, string rangeValue)
        {
            SkillName = skillName;
            EntryLevelValue = entryLevelValue;
            PerformanceLevelValue = performanceLevelValue;
            RangeValue = rangeValue;
        }

        public string SkillName { get; set; }
        public string EntryLevelValue { get; set; }
        public string PerformanceLevelValue { get; set; }
        public string RangeValue { get; set; }
    }
}
