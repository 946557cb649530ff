/*
 * Reads and updates analyst credentials in the SQL Server Compact database returned by
 * AssemblyFramework.SkillProDatabase. AuthenticateAnalyst runs the RetrieveAnalyst query with the
 * id and password and returns the first matching analyst, or null. ChangePassword runs
 * UpdateUserPassword and returns the affected-row count. Each call gets its own database and
 * disposes its command.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlServerCe;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.SqlCe  ;
using BRAVEDOR.FenlaRex.SkillPro.Common.Data;
using BRAVEDOR.FenlaRex.SkillPro.Data.SQLQueries;

namespace BRAVEDOR.FenlaRex.SkillPro.Data.Security
{
    public class AnalystSecurity
    {
        public static Analyst AuthenticateAnalyst(Int32 analystId, string password)
        {
            // Stays null unless the query yields at least one row, so a null return means
            // authentication failed.
            Analyst analyst = null;

            SqlCeDatabase database = AssemblyFramework.SkillProDatabase();

            using (DbCommand databaseCommand =
                database.GetSqlStringCommand(Queries.RetrieveAnalyst))
            {
                // Values go in as named parameters, not spliced into the SQL text.
                database.AddInParameter(databaseCommand, "@AnalystId", DbType.Int32, analystId);
                database.AddInParameter(databaseCommand, "@Password", DbType.String, password);

                User user = new User();
                Analysts analysts = user.ExecuteUserQuery(database, databaseCommand);

                if (analysts.Count > 0)
                {
                    // If several rows match, only the first is returned.
                    analyst = analysts[0];
                }
            }

            return analyst;
        }

        public static Int32 ChangePassword(Int32 analystId, string password)
        {
            try
            {
                Int32 result = 0;

                SqlCeDatabase database = AssemblyFramework.SkillProDatabase();

                using (DbCommand databaseCommand =
                    database.GetSqlStringCommand(Queries.UpdateUserPassword))
                {
                    database.AddInParameter(databaseCommand, "@Password", DbType.String, password);
                    database.AddInParameter(databaseCommand, "@AnalystId", DbType.Int32, analystId);

                    // ExecuteNonQuery returns the affected-row count, e.g. 1 for one updated row
                    // and 0 when nothing was updated.
                    result = database.ExecuteNonQuery(databaseCommand);
                }

                return result;
            }
            catch (Exception e) { throw e; }
        }
    }
}
