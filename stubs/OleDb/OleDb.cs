// A stand-in for the System.Data.OleDb classes that ScriptingObject uses, because under Mono every
// OleDbConnection constructor throws (and the half-built connection's finalizer then ends the process).
// It hands on to SQLite through Mono's own Mono.Data.Sqlite: the connection string's Data Source names
// the database file, which must exist; its other keys (Provider, Connect Timeout, ...) are ignored.
// Parameters are positional, as OleDb's ? parameters are. These files are compiled into FenreVan
// itself, where the source types win over System.Data's (warning CS0436, suppressed there).
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    internal class OleDbConnection
    {
        internal readonly SqliteConnection Connection;

        public OleDbConnection(string connectionString)
        {
            var builder = new DbConnectionStringBuilder { ConnectionString = connectionString };
            Connection = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = (string)builder["Data Source"], FailIfMissing = true }.ConnectionString);
        }

        public void Open() => Connection.Open();

        public void Close() => Connection.Close();
    }

    internal class OleDbCommand
    {
        private readonly SqliteCommand command;

        public OleDbCommand(string commandText, OleDbConnection connection)
        {
            command = new SqliteCommand(commandText, connection.Connection);
            Parameters = new OleDbParameterCollection(command.Parameters);
        }

        public int CommandTimeout
        {
            get => command.CommandTimeout;
            set => command.CommandTimeout = value;
        }

        /// <summary>
        /// SQLite has no stored procedures: setting StoredProcedure throws NotSupportedException.
        /// </summary>
        public CommandType CommandType
        {
            get => command.CommandType;
            set => command.CommandType = value;
        }

        public OleDbParameterCollection Parameters { get; }

        public int ExecuteNonQuery() => command.ExecuteNonQuery();

        public OleDbDataReader ExecuteReader() => new OleDbDataReader(command.ExecuteReader());
    }

    internal class OleDbParameterCollection
    {
        private readonly SqliteParameterCollection parameters;

        internal OleDbParameterCollection(SqliteParameterCollection parameters)
        {
            this.parameters = parameters;
        }

        /// <summary>
        /// The name is not used for binding: the parameters fill the query's ? marks in the order added.
        /// </summary>
        public void AddWithValue(string parameterName, object value)
        {
            parameters.Add(new SqliteParameter { Value = value });
        }
    }

    internal class OleDbDataReader
    {
        private readonly SqliteDataReader reader;

        internal OleDbDataReader(SqliteDataReader reader)
        {
            this.reader = reader;
        }

        public bool HasRows => reader.HasRows;

        public int FieldCount => reader.FieldCount;

        public bool Read() => reader.Read();

        public int GetValues(object[] values) => reader.GetValues(values);

        public void Close() => reader.Close();
    }
}
