using System;
using BRAVEDOR.FenlaRex.SkillPro.Data;
using BRAVEDOR.FenlaRex.SkillPro.Common.Data;

namespace BRAVEDOR.FenlaRex.SkillPro.Process
{
    /// <summary>
    /// Validates skill-task link requests before handing them to Data.Task.
    /// </summary>
    public class Task
    {
        /// <summary>
        /// Deletes specified skill task linked relationship
        /// </summary>
        /// <param name="linkedTask">Information about the linked task to be deleted</param>
        public void DeleteSkillTaskRelationship(LinkedTask linkedTask, int sessionId)
        {
            if (linkedTask == null)
                throw new Exception("Invalid Linked Task");

            // Unlike Session and SME, negative session ids are rejected here as well as zero.
            if (sessionId <= 0)
                throw new Exception("Invalid session id");

            BRAVEDOR.FenlaRex.SkillPro.Data.Task task = new BRAVEDOR.FenlaRex.SkillPro.Data.Task();

            task.DeleteSkillTaskRelationship(linkedTask, sessionId);
        }

        /// <summary>
        /// Saves specified skill task linked relationship
        /// </summary>
        /// <param name="linkedTask">Information about the linked task to be saved</param>
        public void SaveSkillTaskRelationship(LinkedTask linkedTask, int sessionId)
        {
            if (linkedTask == null)
                throw new Exception("Invalid Linked Task");

            // Same guards as the delete path, so both operations accept identical inputs.
            if (sessionId <= 0)
                throw new Exception("Invalid session id");

            BRAVEDOR.FenlaRex.SkillPro.Data.Task task = new BRAVEDOR.FenlaRex.SkillPro.Data.Task();

            task.SaveSkillTaskRelationship(linkedTask, sessionId);
        }
    }
}
