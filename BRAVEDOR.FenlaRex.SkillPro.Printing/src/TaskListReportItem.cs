/*
 * One task list row: group, description, item number and a numeric value that TaskListReport
 * prints or uses for shading.
 */
namespace BRAVEDOR.FenlaRex.SkillPro.Printing
{
    public interface ITaskListReportItem
    {
        string Group { get; }
        string Description { get; }
        int ItemNumber { get; }
        double ItemValue { get; }
    }

    public class TaskListReportItem : ITaskListReportItem
    {
        public TaskListReportItem()
        {
        }

        /// <summary>
        /// Leaves Group null; in grouped layouts a null group still differs from the empty reset
        /// value, so a heading is printed for it.
        /// </summary>
        public TaskListReportItem(int itemNumber, string description, double itemValue)
        {
            this.ItemNumber = itemNumber;
            this.Description = description;
            this.ItemValue = itemValue;
        }

        /// <summary>
        /// Chains to the three-argument constructor, then sets the group.
        /// </summary>
        public TaskListReportItem(int itemNumber, string description, double itemValue, string group)
            : this(itemNumber, description, itemValue)
        {
            Group = group;
        }

        public int ItemNumber { get; set; }
        public string Description { get; set; }
        public double ItemValue { get; set; }
        public string Group { get; set; }
    }
}
