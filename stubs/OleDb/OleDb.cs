// Stand-in for System.Data.OleDb with the Jet provider, compiled into Utilities off Windows:
// Mono's OleDb throws NotImplementedException and its finalizer ends the process. Only the
// members that DbManager and DbOperations call, handing the work on to Mono.Data.Sqlite, so
// Info.mdb is an SQLite file here.
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbConnection : IDisposable
    {
        internal SqliteConnection m_connection = new SqliteConnection();

        /// <summary>
        /// Keeps only the Jet string's "Data source", whose backslashes SQLite would take as part
        /// of a new file's name.
        /// </summary>
        public string ConnectionString
        {
            set
            {
                foreach (string part in value.Split(';'))
                {
                    if (part.StartsWith("Data source=", StringComparison.OrdinalIgnoreCase))
                    {
                        m_connection.ConnectionString = "Data Source=" + part.Substring(12).Replace('\\', '/');
                    }
                }
            }
        }

        public ConnectionState State
        {
            get { return m_connection.State; }
        }

        public void Open()
        {
            m_connection.Open();
        }

        public void Dispose()
        {
            m_connection.Dispose();
        }
    }

    public class OleDbParameter
    {
        internal SqliteParameter m_parameter;

        public OleDbParameter(string name, object value)
        {
            m_parameter = new SqliteParameter(name, value);
        }
    }

    public class OleDbParameterCollection
    {
        private SqliteCommand m_command;

        internal OleDbParameterCollection(SqliteCommand command)
        {
            m_command = command;
        }

        public void Add(OleDbParameter parameter)
        {
            m_command.Parameters.Add(parameter.m_parameter);
        }
    }

    public class OleDbCommand
    {
        private SqliteCommand m_command;

        public OleDbCommand(string cmdText, OleDbConnection connection)
        {
            m_command = new SqliteCommand(cmdText, connection.m_connection);
            Parameters = new OleDbParameterCollection(m_command);
        }

        public OleDbParameterCollection Parameters { get; private set; }

        public int ExecuteNonQuery()
        {
            return m_command.ExecuteNonQuery();
        }

        public OleDbDataReader ExecuteReader()
        {
            return new OleDbDataReader(m_command.ExecuteReader());
        }
    }

    public class OleDbDataReader : IDisposable
    {
        private SqliteDataReader m_reader;

        internal OleDbDataReader(SqliteDataReader reader)
        {
            m_reader = reader;
        }

        public bool Read()
        {
            return m_reader.Read();
        }

        public object this[string name]
        {
            get { return m_reader[name]; }
        }

        public void Close()
        {
            m_reader.Close();
        }

        public void Dispose()
        {
            m_reader.Dispose();
        }
    }
}
