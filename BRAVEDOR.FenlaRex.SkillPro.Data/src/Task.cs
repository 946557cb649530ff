/*
 * Reads and writes the task data of a skill-analysis session in two local SQL Server Compact
 * databases through the Enterprise Library SqlCe wrapper. Occupational tasks come from the
 * occupation database, while session tasks and skill-task links go to and from the SkillPro
 * database. Each public method gets its database from AssemblyFramework, builds a command from a
 * named query in Queries, binds parameters and runs it. The private Execute…Query helpers turn
 * reader rows into Common.Data.Task objects. Save and ExecuteTaskQuery agree on one rule: a task
 * with no real id is written with a temporary non-positive id and comes back with Id null.
 */
using BRAVEDOR.FenlaRex.SkillPro.Common;
using BRAVEDOR.FenlaRex.SkillPro.Common.Data;
using BRAVEDOR.FenlaRex.SkillPro.Data.SQLQueries;
using Microsoft.Practices.EnterpriseLibrary.Data.SqlCe;
using System;
using System.Data;
using System.Data.SqlServerCe;

namespace BRAVEDOR.FenlaRex.SkillPro.Data
{
    /// <summary>
    /// Holds no instance state, so a new instance can be made for each call; every method opens its
    /// own database and command.
    /// </summary>
    public class Task
    {
        /// <summary>
        /// Static, so one list is shared by all Task instances in the process instead of being kept
        /// per object.
        /// </summary>
        public static BRAVEDOR.FenlaRex.SkillPro.Common.Data.Tasks TaskList { get; set; }
        public static BRAVEDOR.FenlaRex.SkillPro.Common.Data.Tasks JobList { get; set; }

        /// <summary>
        /// Binds the link's SkillTypeId and TaskId plus the session to the
        /// DeleteSkillTaskRelationship query and runs it without reading any result.
        /// </summary>
        public void DeleteSkillTaskRelationship
            (LinkedTask linkedTask, int sessionId)
        {
            System.Data.Common.DbCommand dbCommand;
            SqlCeDatabase dataBase;
            dataBase = AssemblyFramework.SkillProDatabase();
            using (dbCommand = dataBase.GetSqlStringCommand
                (BRAVEDOR.FenlaRex.SkillPro.Data.SQLQueries.Queries.DeleteSkillTaskRelationship))
            {
                dataBase.AddInParameter(dbCommand, "@SkillTypeId", DbType.Int32,
                    linkedTask.SkillTypeId);
                dataBase.AddInParameter(dbCommand, "@TaskId", DbType.Int32,
                    linkedTask.TaskId);
                dataBase.AddInParameter(dbCommand, "@SessionId", DbType.Int32, sessionId);
                dataBase.ExecuteNonQuery(dbCommand);
            }
        }

        public void SaveSkillTaskRelationship
            (LinkedTask linkedTask, int sessionId)
        {
            System.Data.Common.DbCommand dbCommand;
            SqlCeDatabase dataBase;
            dataBase = AssemblyFramework.SkillProDatabase();
            // The delete query runs first with the same link and session, so saving a pair again
            // replaces its row instead of adding another, as long as that query matches on these
            // parameters. The delete and the insert are two separate commands.
            DeleteSkillTaskRelationship(linkedTask, sessionId);
            using (dbCommand = dataBase.GetSqlStringCommand
                (BRAVEDOR.FenlaRex.SkillPro.Data.SQLQueries.Queries.InsertSkillTaskRelationship))
            {
                dataBase.AddInParameter(dbCommand, "@SessionId", DbType.Int32, sessionId);
                dataBase.AddInParameter(dbCommand, "@SkillTypeId", DbType.String,
                    linkedTask.SkillTypeId);
                dataBase.AddInParameter(dbCommand, "@TaskId", DbType.String,
                    linkedTask.TaskId);
                dataBase.AddInParameter(dbCommand, "@SkillReason", DbType.String,
                    linkedTask.SkillReason);
                dataBase.AddInParameter(dbCommand, "@SkillLevelId", DbType.Int32,
                    linkedTask.SkillLevelId);
                dataBase.AddInParameter(dbCommand, "@SkillLevelReason", DbType.String,
                    linkedTask.SkillLevelReason);
                dataBase.ExecuteNonQuery(dbCommand);
            }
        }

        /// <summary>
        /// Reads from the occupation database, not the SkillPro one, and takes no session, so it
        /// returns the same catalogue for every session.
        /// </summary>
        public BRAVEDOR.FenlaRex.SkillPro.Common.Data.Tasks RetrieveOccupationalTaskLists()
        {
            BRAVEDOR.FenlaRex.SkillPro.Common.Data.Tasks tasks =
                new BRAVEDOR.FenlaRex.SkillPro.Common.Data.Tasks();
            System.Data.Common.DbCommand dbCommand;
            SqlCeDatabase dataBase;
            dataBase = AssemblyFramework.OccupationDatabase();
            using (dbCommand = dataBase.GetSqlStringCommand(
                BRAVEDOR.FenlaRex.SkillPro.Data.SQLQueries.Queries.RetrieveOccupationalTaskList))
            {
                tasks = ExecuteOccupationalTaskQuery(dataBase, dbCommand);
            }
            return tasks;
        }

        /// <summary>
        /// Maps each row of the occupational task query to a new Task; returns an empty list when
        /// there are no rows or the reader is null.
        /// </summary>
        private BRAVEDOR.FenlaRex.SkillPro.Common.Data.Tasks ExecuteOccupationalTaskQuery
            (SqlCeDatabase dataBase, System.Data.Common.DbCommand dbCommand)
        {
            BRAVEDOR.FenlaRex.SkillPro.Common.Data.Tasks tasks =
                new BRAVEDOR.FenlaRex.SkillPro.Common.Data.Tasks();
            using (IDataReader reader = dataBase.ExecuteReader(dbCommand))
            {
                BRAVEDOR.FenlaRex.SkillPro.Common.Data.Task task =
                    new BRAVEDOR.FenlaRex.SkillPro.Common.Data.Task();
                if (!(reader is null))
                {
                    while (reader.Read())
                    {
                        // A new object for each row keeps the list entries apart; reusing one
                        // object would fill the list with copies of the last row.
                        task = new BRAVEDOR.FenlaRex.SkillPro.Common.Data.Task();
                        task.OccupationalJobCode =
                            reader["OccupationalJobCd"].ToString();
                        task.OccupationalJobTitle =
                            reader["OccupationalJobTitle"].ToString();
                        task.OccupationalTaskCode =
                            reader["OccupationalTaskCd"].ToString();
                        // Version is set only when IsNumeric accepts it, so a row without a usable
                        // version leaves DatabaseVersion at its default.
                        if (BRAVEDOR.FenlaRex.SkillPro.Common.AssemblyFramework.IsNumeric(reader["Version"]))
                        { task.DatabaseVersion = (Int32)reader["Version"]; }
                        task.Description = reader["OccupationalTaskDesc"].ToString();
                        tasks.Add(task);
                    }
                    reader.Close();
                }
            }
            return tasks;
        }

        /// <summary>
        /// Loads all tasks stored for one session and returns the list built by ExecuteTaskQuery,
        /// empty when the session has none.
        /// </summary>
        public BRAVEDOR.FenlaRex.SkillPro.Common.Data.Tasks RetrieveTasks(Int32 sessionId)
        {
            BRAVEDOR.FenlaRex.SkillPro.Common.Data.Tasks tasks = null;
            System.Data.Common.DbCommand dbCommand;
            SqlCeDatabase dataBase;
            dataBase = AssemblyFramework.SkillProDatabase();
            using (dbCommand = dataBase.GetSqlStringCommand(
                BRAVEDOR.FenlaRex.SkillPro.Data.SQLQueries.Queries.RetrieveTasks))
            {
                dataBase.AddInParameter(dbCommand, "@SessionId", DbType.Int32, sessionId);
                tasks = ExecuteTaskQuery(dataBase, dbCommand);
            }
            return tasks;
        }

        private BRAVEDOR.FenlaRex.SkillPro.Common.Data.Tasks ExecuteTaskQuery
            (SqlCeDatabase dataBase, System.Data.Common.DbCommand dbCommand)
        {
            BRAVEDOR.FenlaRex.SkillPro.Common.Data.Tasks tasks =
                new BRAVEDOR.FenlaRex.SkillPro.Common.Data.Tasks();
            using (IDataReader reader = dataBase.ExecuteReader(dbCommand))
            {
                BRAVEDOR.FenlaRex.SkillPro.Common.Data.Task task =
                    new BRAVEDOR.FenlaRex.SkillPro.Common.Data.Task();
                if (!(reader is null))
                {
                    while (reader.Read())
                    {
                        task = new BRAVEDOR.FenlaRex.SkillPro.Common.Data.Task();
                        // Stored ids of zero or below are the temporary ids that Save writes for
                        // new tasks, so they come back as null; a TaskId of 5 stays 5, while -2
                        // becomes null. A value that is not an integer string makes
                        // Convert.ToInt32 throw.
                        if (System.Convert.ToInt32(reader["TaskId"].ToString()) > 0)
                        {
                            task.Id = Convert.ToInt32(reader["TaskId"].ToString());
                        }
                        else
                        {
                            task.Id = null;
                        }
                        task.GroupName = reader["GroupName"].ToString();
                        // OrderId, Importance and ImportanceRounded are set only when numeric and
                        // otherwise keep the default of a new Task; SMECount and TotalRatings are
                        // set to 0 when they are not numeric.
                        if (BRAVEDOR.FenlaRex.SkillPro.Common.AssemblyFramework.IsNumeric
                            (reader["OrderId"].ToString()))
                        {
                            task.OrderId =
                                Convert.ToDouble(reader["OrderId"].ToString());
                        }
                        task.Description = reader["Description"].ToString();
                        task.OccupationalJobCode =
                            reader["OccupationalJobCd"].ToString();
                        task.OccupationalTaskCode =
                            reader["OccupationalTaskCd"].ToString();
                        if (BRAVEDOR.FenlaRex.SkillPro.Common.AssemblyFramework.IsNumeric
                            (reader["Importance"].ToString()))
                        {
                            task.Importance =
                                System.Convert.ToDouble(reader["Importance"].ToString());
                        }
                        if (BRAVEDOR.FenlaRex.SkillPro.Common.AssemblyFramework.IsNumeric
                            (reader["ImportanceRounded"].ToString()))
                        {
                            task.ImportanceRounded =
                                System.Convert.ToDouble(reader["ImportanceRounded"].ToString());
                        }
                        if (BRAVEDOR.FenlaRex.SkillPro.Common.AssemblyFramework.IsNumeric
                            (reader["SMECount"].ToString()))
                        {
                            task.SMECount =
                                System.Convert.ToInt32(reader["SMECount"].ToString());
                        }
                        else
                        {
                            task.SMECount = 0;
                        }
                        if (BRAVEDOR.FenlaRex.SkillPro.Common.AssemblyFramework.IsNumeric
                            (reader["TotalRatings"].ToString()))
                        {
                            task.TotalRatings =
                                System.Convert.ToInt32(reader["TotalRatings"].ToString());
                        }
                        else
                        {
                            task.TotalRatings = 0;
                        }

                        tasks.Add(task);
                    }
                    reader.Close();
                }
            }
            return tasks;
        }

        /// <summary>
        /// Replaces the whole stored task set of a session: the DeleteTasks query runs once for the
        /// session, then each task goes through InsertTask. The tasks passed in are changed,
        /// because their Id is set and then cleared during the save.
        /// </summary>
        public void Save(Tasks tasks, Int32 sessionId)
        {
            Int32 taskId = 0;
            System.Data.Common.DbCommand dbCommand;
            SqlCeDatabase dataBase;
            dataBase = AssemblyFramework.SkillProDatabase();
            using (dbCommand = dataBase.GetSqlStringCommand(Queries.DeleteTasks))
            {
                dataBase.AddInParameter(dbCommand, "@SessionId", System.Data.DbType.Int32,
                    sessionId);
                dataBase.ExecuteNonQuery(dbCommand);
            }
            foreach (BRAVEDOR.FenlaRex.SkillPro.Common.Data.Task task in tasks)
            {
                // New tasks, those with an Id that is null or 0, get temporary ids -1, -2 and so
                // on in list order. For the list [Id 7, null, 0], this writes 7, -1 and -2, which
                // keeps new tasks apart from stored ids that are above zero.
                if (task.Id == 0 || task.Id is null)
                {
                    taskId = taskId - 1;
                    task.Id = taskId;
                }
                using (dbCommand = dataBase.GetSqlStringCommand(Queries.InsertTask))
                {
                    dataBase.AddInParameter(dbCommand, "@TaskId", System.Data.DbType.Int32,
                        task.Id is null ? 0 : task.Id);
                    dataBase.AddInParameter(dbCommand, "@SessionId", System.Data.DbType.Int32,
                     sessionId);
                    dataBase.AddInParameter(dbCommand, "@GroupName", System.Data.DbType.String,
                        task.GroupName);
                    dataBase.AddInParameter(dbCommand, "@OrderId", System.Data.DbType.Double,
                        task.OrderId);
                    dataBase.AddInParameter(dbCommand, "@OccupationalJobCd",
                        System.Data.DbType.String, task.OccupationalJobCode);
                    dataBase.AddInParameter(dbCommand, "@OccupationalTaskCd",
                        System.Data.DbType.String, task.OccupationalTaskCode);
                    dataBase.AddInParameter(dbCommand, "@Description",
                        System.Data.DbType.String, task.Description);
                    dataBase.AddInParameter(dbCommand, "@Importance",
                        System.Data.DbType.Double, task.Importance);
                    dataBase.AddInParameter(dbCommand, "@ImportanceRounded",
                        System.Data.DbType.Double, task.ImportanceRounded);
                    dataBase.AddInParameter(dbCommand, "@SMECount",
                        System.Data.DbType.Int32, task.SMECount);
                    dataBase.AddInParameter(dbCommand, "@TotalRatings",
                        System.Data.DbType.Int32, task.TotalRatings);
                    dataBase.ExecuteNonQuery(dbCommand);
                    // After its insert, a task with a temporary id gets Id null again, as
                    // ExecuteTaskQuery would give it on reload; tasks with real ids keep them.
                    if (task.Id <= 0) { task.Id = null; }
                }
            }
        }

    }
}
