/*
 * Locates and opens the application's two SQL Server Compact databases. Their connection strings
 * come from settings, with the |ApplicationData| token replaced by the user's roaming
 * application-data folder. SkillProDatabase and OccupationDatabase each pass the resolved string
 * to CreateDatabaseIfMissing, which builds the file from an embedded SQL script the first time,
 * and then return a new SqlCeDatabase on every call. ShrinkSkillProDatabaseEngine resolves the
 * same SkillPro string but opens only an engine to compact the file.
 */
using System;
using System.Configuration;
using System.Data.Common;
using System.IO;
using System.Transactions;
using Microsoft.Practices.EnterpriseLibrary.Data;
using BRAVEDOR.FenlaRex.SkillPro.Common;
using Microsoft.Practices.EnterpriseLibrary.Data.SqlCe;
using System.Data.SqlServerCe;
using BRAVEDOR.FenlaRex.SkillPro.Data.Properties;

namespace BRAVEDOR.FenlaRex.SkillPro.Data
{
    internal class AssemblyFramework
    {
        /// <summary>
        /// Returns ApplicationData\BRAVEDOR\SkillPro\Resources\&lt;databaseName&gt;; the file is not
        /// checked for existence.
        /// </summary>
        internal static string BuildDatabaseLocation(string databaseName)
        {
            return Path.Combine(Path.Combine(Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "BRAVEDOR"), "SkillPro"), "Resources"), databaseName);
        }

        /// <summary>
        /// Every data-access method calls this, so the existence check in CreateDatabaseIfMissing
        /// runs each time; once the file exists, a call only checks the path and constructs the
        /// wrapper.
        /// </summary>
        internal static SqlCeDatabase SkillProDatabase()
        {
            string applicationDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            string connectionString = Settings.Default.SkillProConnectionString;
            connectionString = connectionString.Replace("|ApplicationData|", applicationDataFolder);
            CreateDatabaseIfMissing(connectionString, "SkillPro.sql");
            SqlCeDatabase database = new SqlCeDatabase(connectionString);
            return database;
        }

        /// <summary>
        /// Nothing is created here, so the SkillPro file must already exist; the engine is disposed
        /// as soon as Shrink has compacted the file.
        /// </summary>
        internal static void ShrinkSkillProDatabaseEngine()
        {
            string applicationDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            string connectionString = Settings.Default.SkillProConnectionString;
            connectionString = connectionString.Replace("|ApplicationData|", applicationDataFolder);
            
            using (SqlCeEngine database = new SqlCeEngine(connectionString))
            {
                database.Shrink();
            }

        }

        /// <summary>
        /// Follows the same steps as SkillProDatabase with the Occupation setting and script,
        /// adding log entries around each step.
        /// </summary>
        internal static SqlCeDatabase OccupationDatabase()
        {
            Logger.LogEntry("Setting up OccupationalDatabase connection", true);

            string applicationDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            Logger.LogEntry(String.Format("ApplicationData Folder: {0}", applicationDataFolder), true);

            string connectionString = Settings.Default.OccupationConnectionString;
            connectionString = connectionString.Replace("|ApplicationData|", applicationDataFolder);
            // The logged location replaces its last 8 characters with *****, so the resolved
            // string needs at least 8 characters or Substring throws.
            Logger.LogEntry(String.Format("Database Location: {0}", connectionString.Substring(0, connectionString.Length - 8) + "*****"), true);

            Logger.LogEntry("Initializing occupational database", true);
            CreateDatabaseIfMissing(connectionString, "Occupation.sql");
            SqlCeDatabase database = new SqlCeDatabase(connectionString);
            Logger.LogEntry("Occupational database initializing Complate", true);
            return database;
        }

        /// <summary>
        /// A database file that does not exist yet is created and filled from its script, shipped
        /// in this assembly, in one transaction.
        /// </summary>
        private static void CreateDatabaseIfMissing(string connectionString, string scriptName)
        {
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder() { ConnectionString = connectionString };
            // The connection string must carry a Data Source key, whose value is treated as the
            // file path; if that file exists, nothing is created or run.
            if (File.Exists(builder["Data Source"].ToString()))
                return;

            new SqlCeEngine(connectionString).CreateDatabase();
            string script;
            // The script is an embedded resource named Scripts.<scriptName> under this assembly's
            // namespace; a missing resource yields a null stream, which StreamReader rejects.
            using (StreamReader reader = new StreamReader(typeof(AssemblyFramework).Assembly.GetManifestResourceStream("BRAVEDOR.FenlaRex.SkillPro.Data.Scripts." + scriptName)))
            {
                script = reader.ReadToEnd();
            }
            SqlCeDatabase database = new SqlCeDatabase(connectionString);
            using (TransactionScope scope = new TransactionScope())
            {
                // Statements are separated by semicolons, and whitespace-only pieces, such as the
                // text after the final semicolon, are skipped.
                foreach (string statement in script.Split(';'))
                {
                    if (statement.Trim().Length > 0)
                    {
                        using (DbCommand command = database.GetSqlStringCommand(statement))
                        {
                            database.ExecuteNonQuery(command);
                        }
                    }
                }
                // Reached only when every statement ran without throwing; leaving the scope
                // without it rolls back the ambient transaction.
                scope.Complete();
            }
        }
    }
}
