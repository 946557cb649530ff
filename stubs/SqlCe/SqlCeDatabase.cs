// Stand-in for Enterprise Library's SqlCeDatabase (Microsoft.Practices.EnterpriseLibrary.Data.SqlCe),
// which no registry here serves, and whose SQL Server Compact engine is Windows-only. It keeps the
// members the Data part calls and hands the work on to SQLite through Mono.Data.Sqlite.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Transactions;
using Mono.Data.Sqlite;

namespace Microsoft.Practices.EnterpriseLibrary.Data
{
    /// <summary>
    /// Opens one connection per call; inside a TransactionScope every call of the same database
    /// shares one connection and one SQLite transaction, which the scope commits or rolls back.
    /// </summary>
    public abstract class Database
    {
        private static readonly Dictionary<string, SqliteTransaction> enlisted = new Dictionary<string, SqliteTransaction>();
        private readonly string connectionString;

        protected Database(string connectionString)
        {
            // Mono.Data.Sqlite gets Enlist=N so no connection joins an ambient transaction by
            // itself; Open shares one connection per TransactionScope instead, where SQL Server
            // Compact connections would enlist on their own.
            this.connectionString = connectionString + ";Enlist=N";
        }

        public DbCommand GetSqlStringCommand(string query)
        {
            // The command has no connection until Open sets one, and its SQL runs on SQLite rather
            // than SQL Server Compact, so the text must suit SQLite.
            return new SqliteCommand(query);
        }

        public void AddInParameter(DbCommand command, string name, DbType dbType, object value)
        {
            command.Parameters.Add(CreateParameter(name, dbType, 0, value));
        }

        public DbParameter CreateParameter(string name, DbType dbType, int size, object value)
        {
            return new SqliteParameter(name, dbType) { Size = size, Value = value ?? DBNull.Value };
        }

        public int ExecuteNonQuery(DbCommand command)
        {
            SqliteTransaction transaction = Open(command);
            try
            {
                return command.ExecuteNonQuery();
            }
            finally
            {
                if (transaction == null) command.Connection.Dispose();
            }
        }

        public IDataReader ExecuteReader(DbCommand command)
        {
            SqliteTransaction transaction = Open(command);
            return command.ExecuteReader(transaction == null ? CommandBehavior.CloseConnection : CommandBehavior.Default);
        }

        /// <summary>
        /// Runs the statement with the given parameters; lastAddedId is the row id of the row it
        /// inserted, if any.
        /// </summary>
        public int ExecuteNonQuerySql(string sql, out int lastAddedId, params DbParameter[] parameters)
        {
            using (DbCommand command = GetSqlStringCommand(sql))
            {
                command.Parameters.AddRange(parameters);
                SqliteTransaction transaction = Open(command);
                try
                {
                    int rows = command.ExecuteNonQuery();
                    using (DbCommand identity = new SqliteCommand("SELECT last_insert_rowid()", (SqliteConnection)command.Connection, transaction))
                    {
                        lastAddedId = Convert.ToInt32(identity.ExecuteScalar());
                    }
                    return rows;
                }
                finally
                {
                    if (transaction == null) command.Connection.Dispose();
                }
            }
        }

        /// <summary>
        /// Gives the command its connection: a new one, or the ambient transaction's (returned).
        /// </summary>
        private SqliteTransaction Open(DbCommand command)
        {
            Transaction ambient = Transaction.Current;
            if (ambient == null)
            {
                SqliteConnection connection = new SqliteConnection(connectionString);
                connection.Open();
                command.Connection = connection;
                return null;
            }

            string key = ambient.TransactionInformation.LocalIdentifier + "|" + connectionString;
            SqliteTransaction transaction;
            lock (enlisted)
            {
                if (!enlisted.TryGetValue(key, out transaction))
                {
                    SqliteConnection connection = new SqliteConnection(connectionString);
                    connection.Open();
                    transaction = connection.BeginTransaction();
                    enlisted[key] = transaction;
                    ambient.EnlistVolatile(new Enlistment(key, transaction), EnlistmentOptions.None);
                }
            }
            command.Connection = transaction.Connection;
            command.Transaction = transaction;
            return transaction;
        }

        private class Enlistment : IEnlistmentNotification
        {
            private readonly string key;
            private readonly SqliteTransaction transaction;

            public Enlistment(string key, SqliteTransaction transaction)
            {
                this.key = key;
                this.transaction = transaction;
            }

            public void Prepare(PreparingEnlistment preparingEnlistment)
            {
                preparingEnlistment.Prepared();
            }

            public void Commit(System.Transactions.Enlistment enlistment)
            {
                End(true);
                enlistment.Done();
            }

            public void Rollback(System.Transactions.Enlistment enlistment)
            {
                End(false);
                enlistment.Done();
            }

            public void InDoubt(System.Transactions.Enlistment enlistment)
            {
                End(false);
                enlistment.Done();
            }

            private void End(bool commit)
            {
                lock (enlisted)
                {
                    enlisted.Remove(key);
                }
                SqliteConnection connection = transaction.Connection;
                if (commit) transaction.Commit(); else transaction.Rollback();
                connection.Dispose();
            }
        }
    }
}

namespace Microsoft.Practices.EnterpriseLibrary.Data.SqlCe
{
    public class SqlCeDatabase : Database
    {
        public SqlCeDatabase(string connectionString) : base(connectionString)
        {
        }
    }
}
