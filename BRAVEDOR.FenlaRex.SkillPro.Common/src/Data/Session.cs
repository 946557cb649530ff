/*
 * Describes one profiling session and what belongs to it: tasks, rated session skills,
 * task-to-skill links and SMEs. Every collection starts empty, and the four dirty flags start
 * false. Sessions gives a forgiving indexer read, and SessionSkill and LinkedTask are built
 * through constructors that set their key ids.
 */
using System;
using System.Collections.Generic;

namespace BRAVEDOR.FenlaRex.SkillPro.Common.Data
{
    /// <summary>
    /// One profiling session with its tasks, rated skills, task links and SMEs.
    /// </summary>
    public class Session
    {
        public int SessionId { get; set; }
        public string SessionName { get; set; } = "";
        /// <summary>
        /// Null when no date has been set.
        /// </summary>
        public DateTime? SessionDate { get; set; }
        public string City { get; set; } = "";
        public string State { get; set; } = "";
        /// <summary>
        /// Defaults to the regular session code; the reconciliation code is the other value
        /// defined.
        /// </summary>
        public string Type { get; set; } = AssemblyFramework.SessionTypes.Session;
        public Tasks Tasks { get; set; } = new Tasks();
        public List<SessionSkill> SessionSkills { get; set; } = new List<SessionSkill>();
        public LinkedTasks LinkedTasks { get; set; } = new LinkedTasks();
        public SMEs SMEs { get; set; } = new SMEs();
        /// <summary>
        /// These start false, unlike Profile.ProfileIsDirty, which starts true.
        /// </summary>
        public bool SessionInfoIsDirty { get; set; }
        public bool TasksIsDirty { get; set; }
        public bool SessionSkillsIsDirty { get; set; }
        public bool LinkedTasksIsDirty { get; set; }
    }

    /// <summary>
    /// Reading an index past the end gives null, so callers can test for a session that is not
    /// there yet.
    /// </summary>
    public class Sessions : List<Session>
    {
        /// <summary>
        /// This uses new and does not override, so code that holds the object as
        /// List&lt;Session&gt; or IList&lt;Session&gt; gets the base indexer and still throws. With
        /// two sessions, this[1] is the second session, while this[2] and this[-1] are null.
        /// </summary>
        public new Session this[int index]
        {
            get { return index >= 0 && index < Count ? base[index] : null; }
            // The setter uses the base indexer, so assigning at Count or beyond throws and cannot
            // append.
            set { base[index] = value; }
        }
    }

    public class SessionSkill
    {
        public int SkillTypeId { get; set; }
        public string SkillDescription { get; set; }
        public int EntryId { get; set; }
        public string EntryLevel { get; set; }
        public int EffectiveLevelId { get; set; }
        public string EffectiveLevel { get; set; }

        /// <summary>
        /// This is the only constructor, so all six values are required. The string properties have
        /// no defaults and stay null when null is passed.
        /// </summary>
        public SessionSkill(int skillTypeId, string skillDescription, int entryId, string entryLevel, int effectiveLevelId, string effectiveLevel)
        {
            SkillTypeId = skillTypeId;
            SkillDescription = skillDescription;
            EntryId = entryId;
            EntryLevel = entryLevel;
            EffectiveLevelId = effectiveLevelId;
            EffectiveLevel = effectiveLevel;
        }
    }

    public class LinkedTask
    {
        public int SkillTypeId { get; set; }
        public string SkillTypeDesc { get; set; } = "";
        public int TaskId { get; set; }
        public string SkillReason { get; set; } = "";
        public int SkillLevelId { get; set; }
        public string SkillLevelReason { get; set; } = "";
        public string SkillLevelDesc { get; set; } = "";
        /// <summary>
        /// Each link carries its own flag, separate from Session.LinkedTasksIsDirty.
        /// </summary>
        public bool IsDirty { get; set; }

        /// <summary>
        /// Leaves the reason and description strings empty and SkillLevelId at 0.
        /// </summary>
        public LinkedTask(int skillTypeId, int taskId)
        {
            SkillTypeId = skillTypeId;
            TaskId = taskId;
        }

        /// <summary>
        /// Chains to the two-id constructor so both ids are set in one place, then overwrites the
        /// empty-string defaults, including with null if null is passed.
        /// </summary>
        public LinkedTask(int skillTypeId, string skillTypeDesc, int taskId, string skillReason, int skillLevelId, string skillLevelReason, string skillLevelDesc)
            : this(skillTypeId, taskId)
        {
            SkillTypeDesc = skillTypeDesc;
            SkillReason = skillReason;
            SkillLevelId = skillLevelId;
            SkillLevelReason = skillLevelReason;
            SkillLevelDesc = skillLevelDesc;
        }
    }

    public class LinkedTasks : List<LinkedTask> { }
}
