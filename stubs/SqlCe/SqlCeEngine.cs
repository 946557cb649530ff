// Stand-in for SQL Server Compact's SqlCeEngine (System.Data.SqlServerCe), which no registry here
// serves and whose engine is Windows-only: the database file is a SQLite file, handled through
// Mono.Data.Sqlite.
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public class SqlCeEngine : IDisposable
    {
        private readonly string connectionString;

        public SqlCeEngine(string connectionString)
        {
            this.connectionString = connectionString;
        }

        /// <summary>
        /// Creates the (empty) database file named by the connection string, and its folder.
        /// </summary>
        public void CreateDatabase()
        {
            string file = new SqliteConnectionStringBuilder(connectionString).DataSource;
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
            using (SqliteConnection connection = new SqliteConnection(connectionString))
            {
                connection.Open();
            }
        }

        /// <summary>
        /// Reclaims the unused space of the database file.
        /// </summary>
        public void Shrink()
        {
            using (SqliteConnection connection = new SqliteConnection(connectionString))
            {
                connection.Open();
                using (SqliteCommand command = new SqliteCommand("VACUUM", connection))
                {
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Each call opens and closes its own connection, so nothing stays open to release.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
