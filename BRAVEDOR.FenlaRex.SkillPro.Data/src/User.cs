/*
 * Manages licensed analysts in the SkillPro database: saving one, loading one by id and password,
 * loading all of them, and deleting one together with the data stored under their id. Loading goes
 * through ExecuteUserQuery, which maps reader rows to Analyst objects. SaveLicensedUser calls
 * RetrieveLicensedUser first to choose between the insert and update queries. DeleteLicensedUser
 * runs a fixed series of delete queries inside one TransactionScope, so they are committed
 * together or not at all.
 */
using BRAVEDOR.FenlaRex.SkillPro.Common;
using BRAVEDOR.FenlaRex.SkillPro.Common.Data;
using BRAVEDOR.FenlaRex.SkillPro.Data.SQLQueries;
using Microsoft.Practices.EnterpriseLibrary.Data.SqlCe;
using System;
using System.Data;
using System.Data.SqlServerCe;
using System.Transactions;

namespace BRAVEDOR.FenlaRex.SkillPro.Data
{
    public class User
    {
        public User()
        {
        }

        public void DeleteLicensedUser(Int32 analystId)
        {
            System.Data.Common.DbCommand dbCommand;
            SqlCeDatabase dataBase;
            dataBase = AssemblyFramework.SkillProDatabase();
            // Complete is reached only after all nine statements succeed; if one throws, the scope
            // is disposed without Complete and the ambient transaction is not committed.
            using (TransactionScope trans = new TransactionScope())
            {

                using (dbCommand = dataBase.GetSqlStringCommand(
                    Queries.DeleteTaskLinksByAnalyst))
                {
                    dataBase.AddInParameter(dbCommand, "@AnalystId",
                            DbType.Int32, analystId);
                    dataBase.ExecuteNonQuery(dbCommand);
                }

                using (dbCommand = dataBase.GetSqlStringCommand(
                    Queries.DeleteTasksByAnalyst))
                {
                    dataBase.AddInParameter(dbCommand, "@AnalystId",
                            DbType.Int32, analystId);
                    dataBase.ExecuteNonQuery(dbCommand);
                }

                using (dbCommand = dataBase.GetSqlStringCommand(
                    Queries.DeleteSMEsByAnalyst))
                {
                    dataBase.AddInParameter(dbCommand, "@AnalystId",
                            DbType.Int32, analystId);
                    dataBase.ExecuteNonQuery(dbCommand);
                }

                using (dbCommand = dataBase.GetSqlStringCommand(
                    Queries.DeleteSkillsByAnalyst))
                {
                    dataBase.AddInParameter(dbCommand, "@AnalystId",
                            DbType.Int32, analystId);
                    dataBase.ExecuteNonQuery(dbCommand);
                }

                //Delete partners
                using (dbCommand = dataBase.GetSqlStringCommand(Queries.DeletePartnersByAnalyst))
                {
                    dataBase.AddInParameter(dbCommand, "@AnalystId",
                            DbType.Int32, analystId);
                    dataBase.ExecuteNonQuery(dbCommand);
                }

                using (dbCommand = dataBase.GetSqlStringCommand(
                    Queries.DeleteSessionsByAnalyst))
                {
                    dataBase.AddInParameter(dbCommand, "@AnalystId",
                            DbType.Int32, analystId);
                    dataBase.ExecuteNonQuery(dbCommand);
                }

                using (dbCommand = dataBase.GetSqlStringCommand(
                    Queries.DeleteProfileSkillTypesByAnalyst))
                {
                    dataBase.AddInParameter(dbCommand, "@AnalystId",
                            DbType.Int32, analystId);
                    dataBase.ExecuteNonQuery(dbCommand);
                }

                using (dbCommand = dataBase.GetSqlStringCommand(
                    Queries.DeleteProfileByAnalyst))
                {
                    dataBase.AddInParameter(dbCommand, "@AnalystId",
                            DbType.Int32, analystId);
                    dataBase.ExecuteNonQuery(dbCommand);
                }

                using (dbCommand = dataBase.GetSqlStringCommand(
                    Queries.DeleteAnalyst))
                {
                    dataBase.AddInParameter(dbCommand, "@AnalystId",
                            DbType.Int32, analystId);
                    dataBase.ExecuteNonQuery(dbCommand);
                }

                // Must stay the last statement in the scope; a delete added after it would run
                // after the transaction is marked complete.
                trans.Complete();
            }
        }

        /// <summary>
        /// Saves the licensed user to the database
        /// </summary>
        /// <param name="user">Licensed user</param>
        public void SaveLicensedUser(Analyst user, String password)
        {
            System.Data.Common.DbCommand dbCommand;
            SqlCeDatabase dataBase;
            String QueryString = String.Empty;
            dataBase = AssemblyFramework.SkillProDatabase();
            // The choice depends on both id and password: if the stored password differs from the
            // one given, the lookup returns null and the insert query runs, not the update.
            if (RetrieveLicensedUser(user.AnalystId, password) is null)
            {
                QueryString = Queries.InsertAnalyst;
            }
            else
            {
                QueryString = Queries.UpdateAnalyst;
            }
            // The same parameter set is bound for both queries, so InsertAnalyst and UpdateAnalyst
            // must both accept every one of these names.
            using (dbCommand = dataBase.GetSqlStringCommand(QueryString))
            {
                dataBase.AddInParameter(dbCommand, "@AnalystId",
                        DbType.String, user.AnalystId);
                dataBase.AddInParameter(dbCommand, "@FirstName",
                        DbType.String, user.FirstName);
                dataBase.AddInParameter(dbCommand, "@LastName",
                        DbType.String, user.LastName);
                dataBase.AddInParameter(dbCommand, "@Email",
                        DbType.String, user.Email);
                dataBase.AddInParameter(dbCommand, "@CertificationDate",
                        DbType.DateTime, user.CertificationDate);
                dataBase.AddInParameter(dbCommand, "@CertificationExpirationDate",
                        DbType.DateTime, user.CertificationExpirationDate);
                dataBase.AddInParameter(dbCommand, "@LicenseCreationDate",
                        DbType.DateTime, user.LicenseCreationDate);
                dataBase.AddInParameter(dbCommand, "@LicenseExpirationDate",
                        DbType.DateTime, user.LicenseExpirationDate);
                dataBase.AddInParameter(dbCommand, "@Organization",
                        DbType.String, user.Organization);
                dataBase.AddInParameter(dbCommand, "@InternalId",
                        DbType.Guid, user.InternalId);
                dataBase.AddInParameter(dbCommand, "@Password",
                        DbType.String, password);
                dataBase.AddInParameter(dbCommand, "@Expired",
                        DbType.Byte, user.Expired);
                dataBase.ExecuteNonQuery(dbCommand);
            }
        }

        /// <summary>
        /// Retrieves the list of licensed users from the resource
        /// data base.
        /// </summary>
        /// <returns>A generic list of licensed users</returns>
        public Analysts RetrieveLicensedUsers()
        {
            Analysts users = new Analysts();
            System.Data.Common.DbCommand dbCommand;
            SqlCeDatabase dataBase;
            dataBase = AssemblyFramework.SkillProDatabase();
            using (dbCommand = dataBase.GetSqlStringCommand
                (Queries.RetrieveAnalysts))
            {
                // Runs the RetrieveAnalysts query with no parameters; the returned list is empty
                // when no analyst is stored.
                users = ExecuteUserQuery(dataBase, dbCommand);
            }
            return users;
        }

        /// <summary>
        /// Retrieves the licensed user from the resource 
        /// data base.
        /// </summary>
        /// <param name="analystId">Id of the licensed user</param>
        /// <param name="password">Password of the licensed user</param>
        /// <returns>The licensed user</returns>
        public Analyst RetrieveLicensedUser(Int32 analystId,
            String password)
        {
            Analyst user = null;
            System.Data.Common.DbCommand dbCommand;
            SqlCeDatabase dataBase;
            dataBase = AssemblyFramework.SkillProDatabase();
            using (dbCommand = dataBase.GetSqlStringCommand
                (Queries.RetrieveAnalyst))
            {
                dataBase.AddInParameter(dbCommand, "@AnalystId",
                    DbType.Int32, analystId);
                dataBase.AddInParameter(dbCommand, "@Password",
                    DbType.String, password);
                Analysts users = ExecuteUserQuery(dataBase, dbCommand);
                // Only the first matching row is used; null is returned when no row has both this
                // id and this password.
                if (users.Count > 0)
                {
                    user = users[0];
                }
            }
            return user;
        }

        /// <summary>
        /// Executes a user query
        /// </summary>
        /// <param name="dataBase">The database to run the query on</param>
        /// <param name="dbCommand">The DbCommand object that contains
        /// the query to run.</param>
        /// <returns>The list of user objects returned from the query</returns>
        internal Analysts ExecuteUserQuery(SqlCeDatabase dataBase,
            System.Data.Common.DbCommand dbCommand)
        {
            // Shared by both retrieve methods: each row becomes a new Analyst that is added to the
            // returned list, and the list is empty for no rows or a null reader.
            Analyst user = null;
            Analysts users = new Analysts();
            using (IDataReader reader = dataBase.ExecuteReader(dbCommand))
            {
                if (!(reader is null))
                {
                    while (reader.Read())
                    {
                        user = new Analyst();
                        // AnalystId must hold an integer string; any other value makes
                        // Convert.ToInt32 throw and stops the whole read.
                        user.AnalystId =
                            Convert.ToInt32(reader["AnalystId"].ToString());
                        user.FirstName = reader["FirstName"].ToString();
                        user.LastName = reader["LastName"].ToString();
                        user.Email = reader["Email"].ToString();
                        user.Password = reader["Password"].ToString();
                        // InternalId, the four dates and Expired are set only when the matching
                        // IsGuid, IsDate or IsBoolean check accepts the value; otherwise they keep
                        // the defaults of a new Analyst.
                        if (BRAVEDOR.FenlaRex.SkillPro.Common.AssemblyFramework.IsGuid
                            (reader["InternalId"]))
                        {
                            user.InternalId = (Guid)reader["InternalId"];
                        }
                        if (BRAVEDOR.FenlaRex.SkillPro.Common.AssemblyFramework.IsDate
                            (reader["CertificationDate"]))
                        {
                            // The dates go through ToString and are parsed again by
                            // Convert.ToDateTime, so the text is read with the current culture.
                            user.CertificationDate =
                            Convert.ToDateTime(
                            reader["CertificationDate"].ToString());
                        }
                        if (BRAVEDOR.FenlaRex.SkillPro.Common.AssemblyFramework.IsDate
                            (reader["CertificationExpirationDate"]))
                        {
                            user.CertificationExpirationDate =
                            Convert.ToDateTime(
                            reader["CertificationExpirationDate"].ToString());
                        }
                        if (BRAVEDOR.FenlaRex.SkillPro.Common.AssemblyFramework.IsDate
                            (reader["LicenseCreationDate"]))
                        {
                            user.LicenseCreationDate =
                            Convert.ToDateTime(reader["LicenseCreationDate"].ToString());
                        }
                        if (BRAVEDOR.FenlaRex.SkillPro.Common.AssemblyFramework.IsDate
                            (reader["LicenseExpirationDate"]))
                        {
                            user.LicenseExpirationDate =
                            Convert.ToDateTime(reader["LicenseExpirationDate"].ToString());
                        }
                        if (BRAVEDOR.FenlaRex.SkillPro.Common.AssemblyFramework.IsBoolean
                            (reader["Expired"]))
                        {
                            // Expired is turned into text and then parsed, so Convert.ToBoolean
                            // needs a text form it accepts, such as "True" or "False".
                            user.Expired = Convert.ToBoolean(reader["Expired"].ToString());
                        }
                        users.Add(user);
                    }
                    reader.Close();
                }
            }
            return users;
        }

    }
}
