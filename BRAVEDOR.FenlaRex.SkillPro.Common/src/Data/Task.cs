using System.Collections.Generic;

namespace BRAVEDOR.FenlaRex.SkillPro.Common.Data
{
    /// <summary>
    /// A task of a session, or of an occupation's task list. A negative importance marks a task
    /// that has not been rated.
    /// </summary>
    public class Task
    {
        public int? Id { get; set; }
        public string GroupName { get; set; } = "";
        public double OrderId { get; set; }
        public string Description { get; set; } = "";
        public string OccupationalJobCode { get; set; } = "";
        public string OccupationalJobTitle { get; set; } = "";
        public string OccupationalTaskCode { get; set; } = "";
        public string OriginalOccupationalJobCode { get; set; } = "";
        public string OriginalOccupationalTaskCode { get; set; } = "";
        public double Importance { get; set; }
        public double ImportanceRounded { get; set; }
        public int SMECount { get; set; }
        public int TotalRatings { get; set; }
        public int DatabaseVersion { get; set; }

        public Task() { }

        public Task(string groupName, double orderId, string description)
        {
            GroupName = groupName;
            OrderId = orderId;
            Description = description;
        }
    }

    public class Tasks : List<Task> { }
}
