/*
 * Saves and loads sessions along with their tasks, skills, skill-task links and SMEs, handing
 * tasks to Task and SMEs to the SME data class. Save writes the session row first, so a new
 * session has its id before dependent rows are written under it. It then saves the parts whose
 * dirty flags are set, saves every SME, clears the flags and reloads the session. Both retrievals
 * go through ExecuteSessionQuery, which reads session rows and optionally fills each session's
 * details. The other methods supply lookup lists, disable a session, or delete it with its
 * dependent rows.
 */
using System;
using System.Collections.Generic;

using BRAVEDOR.FenlaRex.SkillPro.Common;
using BRAVEDOR.FenlaRex.SkillPro.Common.Data;
using BRAVEDOR.FenlaRex.SkillPro.Data.SQLQueries;

using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.SqlCe;

namespace BRAVEDOR.FenlaRex.SkillPro.Data
{
    public class Session
    {

        #region DataMethods

        /// <summary>
        /// Returns a freshly loaded Session rather than the argument, so callers must replace their
        /// reference. The argument itself only has its dirty flags cleared and, after an insert,
        /// its SessionId set. profileId is used only by the insert/update query.
        /// </summary>
        public BRAVEDOR.FenlaRex.SkillPro.Common.Data.Session Save(BRAVEDOR.FenlaRex.SkillPro.Common.Data.Session session, Int32 profileId)
        {
            Int32 returnValue;
            string sql = string.Empty;

            // A SessionId of 0 selects the insert query. The query is chosen even when
            // SessionInfoIsDirty is false, in which case it is never run.
            if (session.SessionId == 0)
                sql = Queries.InsertSession;
            else
                sql = Queries.UpdateSession;

            SqlCeDatabase dataBase = AssemblyFramework.SkillProDatabase();

            if (session.SessionInfoIsDirty)
            {
                DbParameter[] parms = new DbParameter[] { 
                    dataBase.CreateParameter("@ProfileId", DbType.Int32, 4, profileId),
                    dataBase.CreateParameter("@SessionId", DbType.Int32, 4, session.SessionId),
                    dataBase.CreateParameter("@SessionName", DbType.String, 100, session.SessionName),
                    dataBase.CreateParameter("@SessionDate", DbType.DateTime, 8, session.SessionDate),
                    dataBase.CreateParameter("@City", DbType.String, 100, session.City),
                    dataBase.CreateParameter("@State", DbType.String, 2, session.State),
                    dataBase.CreateParameter("@Type", DbType.String, 2, session.Type)
                     };
                dataBase.ExecuteNonQuerySql(sql, out returnValue, parms);

                // After an insert, the out value becomes the new SessionId, which every later step
                // here uses to key tasks, skills, links and SMEs.
                if (session.SessionId == 0)
                    session.SessionId = returnValue;

            }

            if (session.TasksIsDirty)
            {
                // Tasks are handed to Task.Save as a whole collection, together with the session
                // id.
                Task task = new Task();
                task.Save(session.Tasks, session.SessionId);
            }

            if (session.SessionSkillsIsDirty)
            {
                // Skills are saved by replacement: all of the session's skill rows are deleted,
                // then each SessionSkill in memory is inserted again. A skill removed from the
                // collection therefore disappears, and the table ends up matching the list.
                using (DbCommand dbCommand = dataBase.GetSqlStringCommand(Queries.DeleteSkills))
                {
                    dataBase.AddInParameter(dbCommand, "@SessionId", DbType.Int32, session.SessionId);
                    dataBase.ExecuteNonQuery(dbCommand);
                }

                foreach (SessionSkill sessionSkill in session.SessionSkills)
                {
                    using (DbCommand dbCommand = dataBase.GetSqlStringCommand(Queries.InsertSkill))
                    {
                        //The database wants a Null, not 0 for entryid and effectiveid
                        string entryId = null;
                        // Example: an EntryId of 0 passes null, while an EntryId of 7 passes the
                        // string "7" to the Int32 parameter; EffectiveLevelId is handled the same
                        // way.
                        if (sessionSkill.EntryId > 0)
                            entryId = sessionSkill.EntryId.ToString();
                        string effectiveId = null;
                        if (sessionSkill.EffectiveLevelId > 0)
                            effectiveId = sessionSkill.EffectiveLevelId.ToString();

                        dataBase.AddInParameter(dbCommand, "@SessionId", DbType.Int32, session.SessionId);
                        dataBase.AddInParameter(dbCommand, "@EntryId", DbType.Int32, entryId);
                        dataBase.AddInParameter(dbCommand, "@EffectiveLevelId", DbType.Int32, effectiveId);
                        dataBase.AddInParameter(dbCommand, "@SkillTypeId", DbType.Int32, sessionSkill.SkillTypeId);
                        dataBase.ExecuteNonQuery(dbCommand);
                    }
                }
            }

            if (session.LinkedTasksIsDirty)
            {
                // Unlike skills, linked tasks are saved one at a time, and only those whose own
                // IsDirty is true. Nothing here deletes links that are missing from the
                // collection.
                foreach (LinkedTask linkedTask in session.LinkedTasks)
                {
                    if (linkedTask.IsDirty == true)
                    {
                        Task task = new Task();
                        task.SaveSkillTaskRelationship(linkedTask, session.SessionId);
                    }
                }
            }

            // SMEs are saved on every call, whatever the dirty flags say. Each one goes through
            // SaveSME, which inserts or updates by its Id. The returned ids are not copied back,
            // because the reload below rebuilds the SME collection from the database.
            SME sme = new SME();
            foreach (BRAVEDOR.FenlaRex.SkillPro.Common.Data.SME s in session.SMEs)
            {
                sme.SaveSME(session.SessionId, s);
            }

            // The flags are cleared on the caller's object before the reload, which then replaces
            // the returned instance entirely.
            session.SessionInfoIsDirty = false;
            session.TasksIsDirty = false;
            session.SessionSkillsIsDirty = false;
            session.LinkedTasksIsDirty = false;

            //refresh the session from the database to reflect changes
            session = RetrieveSession(session.SessionId);

            return session;
        }

        /// <summary>
        /// With retrieveSessionDetails false, only the session row fields are filled, and tasks,
        /// skills, links and SMEs stay as constructed. With true, several further queries run for
        /// each session.
        /// </summary>
        public BRAVEDOR.FenlaRex.SkillPro.Common.Data.Sessions RetrieveSessions(Int32 profileId, Boolean retrieveSessionDetails)
        {
            BRAVEDOR.FenlaRex.SkillPro.Common.Data.Sessions sessions = null;

            SqlCeDatabase dataBase = AssemblyFramework.SkillProDatabase();

            //get sessions
            using (DbCommand dbCommand = dataBase.GetSqlStringCommand(Queries.RetrieveSessions))
            {
                dataBase.AddInParameter(dbCommand, "@ProfileId", DbType.Int32, profileId);
                sessions = ExecuteSessionQuery(dataBase, dbCommand, retrieveSessionDetails);
            }

            return sessions;
        }

        /// <summary>
        /// Always loads details. When no row matches, a newly constructed Session is returned
        /// instead of null, unlike SME.RetrieveSME.
        /// </summary>
        public BRAVEDOR.FenlaRex.SkillPro.Common.Data.Session RetrieveSession(Int32 sessionId)
        {
            BRAVEDOR.FenlaRex.SkillPro.Common.Data.Sessions sessions = new BRAVEDOR.FenlaRex.SkillPro.Common.Data.Sessions();
            BRAVEDOR.FenlaRex.SkillPro.Common.Data.Session session = new BRAVEDOR.FenlaRex.SkillPro.Common.Data.Session();

            SqlCeDatabase dataBase = AssemblyFramework.SkillProDatabase();

            //get sessions
            using (DbCommand dbCommand = dataBase.GetSqlStringCommand(Queries.RetrieveSession))
            {
                dataBase.AddInParameter(dbCommand, "@SessionId", DbType.Int32, sessionId);
                sessions = ExecuteSessionQuery(dataBase, dbCommand, true);

                //grab the first session, there can be one only
                if (sessions.Count > 0)
                    session = sessions[0];
            } 

            return session;      
        }

        /// <summary>
        /// Method used by RetrieveSessions and RetrieveSession methods to create a session object used to populate methods and collections contained within.
        /// </summary>
        /// <param name="dataBase"></param>
        /// <param name="dbCommand"></param>
        /// <param name="retrieveSessionDetails"></param>
        /// <returns></returns>
        private BRAVEDOR.FenlaRex.SkillPro.Common.Data.Sessions ExecuteSessionQuery(SqlCeDatabase dataBase, DbCommand dbCommand, Boolean retrieveSessionDetails)
        {
            BRAVEDOR.FenlaRex.SkillPro.Common.Data.Sessions sessions = new BRAVEDOR.FenlaRex.SkillPro.Common.Data.Sessions();
            using (IDataReader dataReader = dataBase.ExecuteReader(dbCommand))
            {
                BRAVEDOR.FenlaRex.SkillPro.Common.Data.Session session = null;
                if (dataReader != null)
                {

                    // Only the row's scalar columns are read here. SessionDate keeps its
                    // constructed value when the column is null, because DBNull would read as an
                    // empty string that Convert.ToDateTime rejects.
                    while (dataReader.Read())
                    {
                        session = new BRAVEDOR.FenlaRex.SkillPro.Common.Data.Session();

                        session.SessionId = Convert.ToInt32(dataReader["SessionId"].ToString());
                        session.SessionName = dataReader["SessionName"].ToString();
                        session.City = dataReader["City"].ToString();
                        session.State = dataReader["State"].ToString();
                        session.Type = dataReader["Type"].ToString();
                        if (dataReader["SessionDate"] != DBNull.Value)
                            session.SessionDate = Convert.ToDateTime(dataReader["SessionDate"].ToString());

                        sessions.Add(session);
                    }

                    dataReader.Close();
                }
            }

            // Details are loaded only after the first reader has been closed and disposed, so at
            // most one reader is open at a time. Each session then runs its own queries in turn.
            if (retrieveSessionDetails)
            {
                foreach (BRAVEDOR.FenlaRex.SkillPro.Common.Data.Session session in sessions)
                {
                    Task task = new Task();
                    session.Tasks = task.RetrieveTasks(session.SessionId);

                    //Get Skills for each session
                    session.SessionSkills.Clear();
                    // This using reassigns and disposes the dbCommand parameter. The caller's
                    // variable still refers to its own command, which the caller's using disposes.
                    using (dbCommand = dataBase.GetSqlStringCommand(Queries.RetrieveSkills))
                    {
                        dataBase.AddInParameter(dbCommand, "@SessionId", DbType.Int32, session.SessionId);

                        using (IDataReader dataReader = dataBase.ExecuteReader(dbCommand))
                        {
                            if (dataReader != null)
                            {
                                while (dataReader.Read())
                                {
                                    Int32 entryId = 0;
                                    Int32 effectiveLevelId = 0;

                                    Int32 skillTypeId = Convert.ToInt32(dataReader["SkillTypeId"].ToString());
                                    String skillTypeDesc = dataReader["SkillTypeDesc"].ToString();
                                    // A null EntryId or EffectiveLevelId reads as 0 through the
                                    // IsNumeric guard. That is the same value Save turns back into
                                    // a database null, so these skills keep their values through a
                                    // save and a reload.
                                    if (BRAVEDOR.FenlaRex.SkillPro.Common.AssemblyFramework.IsNumeric(dataReader["EntryId"].ToString()))
                                        entryId = Convert.ToInt32(dataReader["EntryId"].ToString());
                                    if (BRAVEDOR.FenlaRex.SkillPro.Common.AssemblyFramework.IsNumeric(dataReader["EffectiveLevelId"].ToString()))
                                        effectiveLevelId = Convert.ToInt32(dataReader["EffectiveLevelId"].ToString());
                                    String entryDesc = dataReader["EntryDesc"].ToString();
                                    String effectiveLevelDesc = dataReader["EffectiveLevelDesc"].ToString();
                                    SessionSkill sessionSkill = new SessionSkill(skillTypeId, skillTypeDesc, entryId, entryDesc, effectiveLevelId, effectiveLevelDesc);

                                    session.SessionSkills.Add(sessionSkill);
                                }
                                // Sorting by SkillDescription happens after the reader closes, and
                                // only when a reader was returned. String.CompareTo orders the
                                // descriptions by the current culture.
                                dataReader.Close();

                                //sort skill descriptions
                                session.SessionSkills.Sort(delegate(SessionSkill skill1, SessionSkill skill2) { return skill1.SkillDescription.CompareTo(skill2.SkillDescription); });
                            }
                        }
                    }

                    // Linked tasks are rebuilt from this session's skill-task relationship rows,
                    // replacing whatever the collection held.
                    session.LinkedTasks.Clear();
                    using (dbCommand = dataBase.GetSqlStringCommand(Queries.RetrieveSkillTaskRelationship))
                    {
                        dataBase.AddInParameter(dbCommand, "@SessionId", DbType.Int32, session.SessionId);

                        using (IDataReader dataReader = dataBase.ExecuteReader(dbCommand))
                        {
                            if (dataReader != null)
                            {
                                while (dataReader.Read())
                                {
                                    Int32 skillTypeId = Convert.ToInt32(dataReader["SkillTypeId"].ToString());
                                    String skillTypeDesc = dataReader["SkillTypeDesc"].ToString();
                                    Int32 taskId = Convert.ToInt32(dataReader["TaskId"].ToString());
                                    String skillReason = dataReader["SkillReason"].ToString();
                                    String skillLevelReason = dataReader["SkillLevelReason"].ToString();

                                    // SkillTypeRatingDesc is read only when a level is set. A null
                                    // SkillLevelId gives 0 and an empty description, while a
                                    // SkillLevelId of 3 takes the row's rating description.
                                    Int32 skillLevelId = 0;
                                    if (BRAVEDOR.FenlaRex.SkillPro.Common.AssemblyFramework.IsNumeric(dataReader["SkillLevelId"].ToString()))
                                        skillLevelId = Convert.ToInt32(dataReader["SkillLevelId"].ToString());
                                    String skillLevelDesc = String.Empty;
                                    if (skillLevelId > 0)
                                        skillLevelDesc = dataReader["SkillTypeRatingDesc"].ToString();

                                    LinkedTask linkedTask = new LinkedTask(skillTypeId, skillTypeDesc, taskId, skillReason, skillLevelId, skillLevelReason, skillLevelDesc);
                                    session.LinkedTasks.Add(linkedTask);
                                }
                                dataReader.Close();
                            }

                        }
                    }

                    // SMEs come from SME.RetrieveSMEs, which yields an empty collection rather
                    // than null when the session has none.
                    SME sme = new SME();
                    session.SMEs = sme.RetrieveSMEs(session.SessionId);
                }
            }

            return sessions;
        }
        #endregion

        #region SkillTypeRatings

        /// <summary>
        /// Returns the rating id/description pairs for one skill type, taken from the
        /// SkillTypeRatingId and SkillTypeRatingDesc columns.
        /// </summary>
        public List<KeyValueEntity> SkillTypeRatings(Int32 skillTypeId)
        {
            List<KeyValueEntity> skillTypeRatingsList = new List<KeyValueEntity>();

            SqlCeDatabase dataBase = AssemblyFramework.SkillProDatabase();

            using (DbCommand dbCommand = dataBase.GetSqlStringCommand(Queries.RetrieveSkillTypeRatings))
            {
                dataBase.AddInParameter(dbCommand, "@SkillTypeId", DbType.Int32, skillTypeId);

                skillTypeRatingsList = Utilities.RetrieveList(dataBase, dbCommand, "SkillTypeRatingId", "SkillTypeRatingDesc");
            }

            return skillTypeRatingsList;
        }


        #endregion

        #region Session Demographic List Methods

        /// <summary>
        /// For the Session add/edit form drop down lists
        /// </summary>
        /// <returns>JobStatusId/Desc List</returns>
        public List<KeyValueEntity> RetrieveJobStatuses()
        {
            // This RetrieveList overload takes only the query text, so the lookup binds no
            // parameters.
            return Utilities.RetrieveList(Queries.RetrieveJobStatus, "JobStatusId", "JobStatusDesc");
        }

        /// <summary>
        /// For the Session add/edit form drop down lists
        /// </summary>
        /// <returns>RaceID/Desc List</returns>
        public List<KeyValueEntity> RetrieveRaceEthnicities()
        {
            return Utilities.RetrieveList(Queries.RetrieveRaceEthnicity, "RaceId", "RaceDesc");
        }

        #endregion

        /// <summary>
        /// Disables the session so that it does not appear in the UI.
        /// </summary>
        /// <param name="sessionId"></param>
        public void DisableSession(Int32 sessionId)
        {
            // Unlike DeleteaSession, this runs a single query and leaves the session's dependent
            // rows in place.
            SqlCeDatabase dataBase = AssemblyFramework.SkillProDatabase();

            using (DbCommand dbCommand = dataBase.GetSqlStringCommand(Queries.DisableSession))
            {
                dataBase.AddInParameter(dbCommand, "@SessionId", DbType.Int32, sessionId);
                dataBase.ExecuteNonQuery(dbCommand);
            }
        }

        /// <summary>
        /// Deletes a session.  The session needs to be completely removed from the database.
        /// </summary>
        /// <param name="sessionId"></param>
        public void DeleteaSession(Int32 sessionId)
        {
            // The five deletes run in this order: SMEs, skill-task links, skills, tasks, then the
            // session row. Every row keyed by the session is therefore gone before the session
            // itself. Each delete is a separate command with no transaction shown here, so a
            // failure partway leaves the earlier deletes applied.
            SqlCeDatabase dataBase = AssemblyFramework.SkillProDatabase();

            //Delete SMEs for this session
            using (DbCommand dbCommand = dataBase.GetSqlStringCommand(Queries.DeleteSMEs))
            {
                dataBase.AddInParameter(dbCommand, "@SessionId", DbType.Int32, sessionId);
                dataBase.ExecuteNonQuery(dbCommand);
            }

            //Delete skilltask relationships for this session
            using (DbCommand dbCommand = dataBase.GetSqlStringCommand(Queries.DeleteSkillTaskRelationships))
            {
                dataBase.AddInParameter(dbCommand, "@SessionId", DbType.Int32, sessionId);
                dataBase.ExecuteNonQuery(dbCommand);
            }

            //Delete Skills for this session
            using (DbCommand dbCommand = dataBase.GetSqlStringCommand(Queries.DeleteSkills))
            {
                dataBase.AddInParameter(dbCommand, "@SessionId", DbType.Int32, sessionId);
                dataBase.ExecuteNonQuery(dbCommand);
            }

            //Delete tasks for this session
            using (DbCommand dbCommand = dataBase.GetSqlStringCommand(Queries.DeleteTasks))
            {
                dataBase.AddInParameter(dbCommand, "@SessionId", DbType.Int32, sessionId);
                dataBase.ExecuteNonQuery(dbCommand);
            }

            //Delete the session
            using (DbCommand dbCommand = dataBase.GetSqlStringCommand(Queries.DeleteSession))
            {
                dataBase.AddInParameter(dbCommand, "@SessionId", DbType.Int32, sessionId);
                dataBase.ExecuteNonQuery(dbCommand);
            } 
        }

    }
}
