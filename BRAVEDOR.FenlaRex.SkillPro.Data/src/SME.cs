/*
 * Reads and writes subject-matter-expert rows for a session through the SQL CE database returned
 * by AssemblyFramework.SkillProDatabase. SaveSME picks the insert or update query by whether the
 * entity's Id is zero, and binds the same parameter set to either one. RetrieveSMEs and
 * RetrieveSME each bind one id to a command and hand it to ExecuteSMEQuery. That method turns each
 * reader row into an SME, in the order the query returns them. RetrieveProfileSMEs instead yields
 * id/name pairs through Utilities.RetrieveList.
 */
using System;
using System.Collections.Generic;

using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.SqlCe;
using BRAVEDOR.FenlaRex.SkillPro.Common;
using BRAVEDOR.FenlaRex.SkillPro.Common.Data;
using BRAVEDOR.FenlaRex.SkillPro.Data.SQLQueries;

namespace BRAVEDOR.FenlaRex.SkillPro.Data
{
    public class SME
    {
        #region DataMethods

        /// <param name="sessionId"></param>
        /// <param name="sme"></param>
        /// <returns>In case of Insert returns the sme id</returns>
        public Int32 SaveSME(Int32 sessionId, BRAVEDOR.FenlaRex.SkillPro.Common.Data.SME sme)
        {
            String sql = string.Empty;
            Int32 last_ID = 0;
            SqlCeDatabase dataBase = AssemblyFramework.SkillProDatabase();

            // An Id of 0 marks an entity not yet stored, and any other value is treated as an
            // existing row to update, so an entity carrying a nonzero Id is never inserted.
            if (sme.Id == 0)
                sql = Queries.InsertSME;
            else
                sql = Queries.UpdateSME;

            // Both queries receive the full parameter list, whichever of @SMEId or @SessionId they
            // use. The sizes cap the text fields at 100 characters and the age, year and month
            // strings at 3. The @OB parameter is filled from the WO property, matching the OB
            // column that ExecuteSMEQuery reads back into WO.
            DbParameter[] parms = new DbParameter[] { 
                        dataBase.CreateParameter("@SessionId", DbType.Int32, 4, sessionId),
                        dataBase.CreateParameter("@SMEId", DbType.Int32, 4, sme.Id),
                        dataBase.CreateParameter("@Name", DbType.String, 100, sme.Name),
                        dataBase.CreateParameter("@JobTitle", DbType.String, 100, sme.JobTitle),
                        dataBase.CreateParameter("@CompanyName", DbType.String, 100, sme.CompanyName),
                        dataBase.CreateParameter("@Gender", DbType.String, 1, sme.Gender),
                        dataBase.CreateParameter("@RaceId", DbType.Int32, 4, sme.RaceId),
                        dataBase.CreateParameter("@Age", DbType.String, 3, sme.Age),
                        dataBase.CreateParameter("@JobStatusId", DbType.Int32, 4, sme.JobStatus),
                        dataBase.CreateParameter("@EmployedYears", DbType.String, 3, sme.EmployedYears),
                        dataBase.CreateParameter("@EmployedMonths", DbType.String, 3, sme.EmployedMonths),
                        dataBase.CreateParameter("@ProfiledJobYears", DbType.String, 3, sme.ProfiledJobYears),
                        dataBase.CreateParameter("@ProfiledJobMonths", DbType.String, 3, sme.ProfiledJobMonths),
                        dataBase.CreateParameter("@TotalJobYears", DbType.String, 3, sme.TotalJobYears),
                        dataBase.CreateParameter("@TotalJobMonths", DbType.String, 3, sme.TotalJobMonths),
                        dataBase.CreateParameter("@RFI", DbType.Byte, 1, sme.RFI),
                        dataBase.CreateParameter("@AM", DbType.Byte, 1, sme.AM),
                        dataBase.CreateParameter("@AT", DbType.Byte, 1, sme.AT),
                        dataBase.CreateParameter("@OB", DbType.Byte, 1, sme.WO),
                        dataBase.CreateParameter("@BW", DbType.Byte, 1, sme.BW),
                        dataBase.CreateParameter("@GL", DbType.Byte, 1, sme.GL) };

            // The out value becomes the result only for inserts; for updates it is overwritten
            // just below.
            dataBase.ExecuteNonQuerySql(sql, out last_ID, parms);

            // Example: updating SME 12 returns 12 whatever the out value held, while inserting (Id
            // 0) returns the value reported by ExecuteNonQuerySql. The entity's own Id is not
            // changed here, so a caller that needs the new id must use the return value.
            if (sme.Id > 0)
                last_ID = sme.Id;

            return last_ID;
        }

        /// <summary>
        /// Removes one SME by its id, unlike the session-wide DeleteSMEs query that
        /// Session.DeleteaSession runs.
        /// </summary>
        public void DeleteSME(Int32 smeId)
        {
            SqlCeDatabase dataBase = AssemblyFramework.SkillProDatabase();

            using (DbCommand dbCommand = dataBase.GetSqlStringCommand(Queries.DeleteSME))
            {
                dataBase.AddInParameter(dbCommand, "@SMEId", DbType.Int32, smeId);
                dataBase.ExecuteNonQuery(dbCommand);
            }
        }

        /// <summary>
        /// Returns every SME of a session. The collection is empty, not null, when the session has
        /// none, because ExecuteSMEQuery always creates it before reading.
        /// </summary>
        public BRAVEDOR.FenlaRex.SkillPro.Common.Data.SMEs RetrieveSMEs(Int32 sessionId)
        {
            BRAVEDOR.FenlaRex.SkillPro.Common.Data.SMEs smes = null;

            SqlCeDatabase dataBase = AssemblyFramework.SkillProDatabase();

            using (DbCommand dbCommand = dataBase.GetSqlStringCommand(Queries.RetrieveSMEs))
            {
                dataBase.AddInParameter(dbCommand, "@SessionId", DbType.Int32, sessionId);
                smes = ExecuteSMEQuery(dataBase, dbCommand);
            }

            return smes;
        }

        /// <summary>
        /// This retrieval keys on a profile rather than a session and returns only SMEId/Name
        /// pairs, not full SME entities.
        /// </summary>
        public List<KeyValueEntity> RetrieveProfileSMEs(Int32 profileId)
        {
            List<KeyValueEntity> profileSMEs = new List<KeyValueEntity>();

            SqlCeDatabase dataBase = AssemblyFramework.SkillProDatabase();

            using (DbCommand dbCommand = dataBase.GetSqlStringCommand(Queries.RetrieveProfileSMEs))
            {
                dataBase.AddInParameter(dbCommand, "@ProfileId", DbType.Int32, profileId);
                profileSMEs = Utilities.RetrieveList(dataBase, dbCommand, "SMEId", "Name");
            }

            return profileSMEs;
        }

        /// <summary>
        /// Returns the first matching row as an SME, or null when no row matches the id.
        /// </summary>
        public BRAVEDOR.FenlaRex.SkillPro.Common.Data.SME RetrieveSME(Int32 smeId)
        {
            BRAVEDOR.FenlaRex.SkillPro.Common.Data.SME sme = null;

            SqlCeDatabase dataBase = AssemblyFramework.SkillProDatabase();

            using (DbCommand dbCommand = dataBase.GetSqlStringCommand(Queries.RetrieveSME))
            {
                dataBase.AddInParameter(dbCommand, "@SMEId", DbType.Int32, smeId);
                BRAVEDOR.FenlaRex.SkillPro.Common.Data.SMEs smes = ExecuteSMEQuery(dataBase, dbCommand);
                if (smes.Count > 0)
                    sme = smes[0];
            }

            return sme;
        }

        /// <summary>
        /// Executes a query against the database.  In some cases a unit of it is converted back into a SMEs collection or a single SME
        /// </summary>
        /// <param name="dataBase">SQLCEDatabase object</param>
        /// <param name="dbCommand">DBCommand object</param>
        /// <returns>SMEs collection</returns>
        private BRAVEDOR.FenlaRex.SkillPro.Common.Data.SMEs ExecuteSMEQuery(SqlCeDatabase dataBase, DbCommand dbCommand)
        {
            BRAVEDOR.FenlaRex.SkillPro.Common.Data.SMEs smes = new BRAVEDOR.FenlaRex.SkillPro.Common.Data.SMEs();

            using (IDataReader dataReader = dataBase.ExecuteReader(dbCommand))
            {
                BRAVEDOR.FenlaRex.SkillPro.Common.Data.SME sme = new BRAVEDOR.FenlaRex.SkillPro.Common.Data.SME();

                // When the reader is null, the empty collection is returned rather than an
                // exception being raised.
                if (dataReader != null)
                {
                    while (dataReader.Read())
                    {
                        sme = new BRAVEDOR.FenlaRex.SkillPro.Common.Data.SME();

                        // SMEId and JobStatusId are converted without a numeric check. A null in
                        // either column reads as an empty string, and Convert.ToInt32 throws
                        // FormatException on it.
                        sme.Id = Convert.ToInt32(dataReader["SMEId"].ToString());

                        sme.Name = dataReader["Name"].ToString();
                        sme.JobTitle = dataReader["JobTitle"].ToString();
                        sme.CompanyName = dataReader["CompanyName"].ToString();
                        sme.Gender = dataReader["Gender"].ToString();

                        // RaceId and Age are guarded by IsNumeric, so a null or non-numeric value
                        // leaves the property at the value the new SME starts with, instead of
                        // throwing.
                        if (BRAVEDOR.FenlaRex.SkillPro.Common.AssemblyFramework.IsNumeric(dataReader["RaceId"].ToString()))
                            sme.RaceId = Convert.ToInt32(dataReader["RaceId"].ToString());
                        sme.RaceDesc = dataReader["RaceDesc"].ToString();

                        sme.JobStatus = Convert.ToInt32(dataReader["JobStatusId"].ToString());

                        if (BRAVEDOR.FenlaRex.SkillPro.Common.AssemblyFramework.IsNumeric(dataReader["Age"].ToString()))
                            sme.Age = dataReader["Age"].ToString();

                        sme.EmployedYears = dataReader["EmployedYears"].ToString();
                        sme.EmployedMonths = dataReader["EmployedMonths"].ToString();
                        sme.ProfiledJobYears = dataReader["ProfiledJobYears"].ToString();
                        sme.ProfiledJobMonths = dataReader["ProfiledJobMonths"].ToString();
                        sme.TotalJobYears = dataReader["TotalJobYears"].ToString();
                        sme.TotalJobMonths = dataReader["TotalJobMonths"].ToString();

                        // Each flag column is read as text and parsed by Convert.ToBoolean, which
                        // accepts "True" or "False" in any letter case. The bool then becomes 1 or
                        // 0, so "True" gives 1. A null column reads as an empty string, which
                        // Convert.ToBoolean rejects with FormatException.
                        sme.RFI = Convert.ToByte(Convert.ToBoolean(dataReader["RFI"].ToString()));
                        sme.AM = Convert.ToByte(Convert.ToBoolean(dataReader["AM"].ToString()));
                        sme.AT = Convert.ToByte(Convert.ToBoolean(dataReader["AT"].ToString()));
                        sme.WO = Convert.ToByte(Convert.ToBoolean(dataReader["OB"].ToString()));
                        sme.BW = Convert.ToByte(Convert.ToBoolean(dataReader["BW"].ToString()));

                        sme.GL = Convert.ToByte(Convert.ToBoolean(dataReader["GL"].ToString()));

                        smes.Add(sme);
                    }
                    dataReader.Close();
                }
            }

            return smes;
        }
        #endregion

    }
}
