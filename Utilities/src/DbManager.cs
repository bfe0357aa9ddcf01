/*
 * Wraps OLE DB access to a Jet database file. DbManager builds the connection string from a file
 * path, and CreateConnection returns a new DBConnection on each call. DBConnection opens its
 * connection lazily on the first command and keeps a reference only to the most recent data
 * reader. Callers dispose the DBConnection, here through using blocks, to release both the
 * connection and that reader.
 */
using System;
using System.Data;
using System.Data.OleDb;

namespace Utilities
{
    public class DbManager
    {
        public class DBConnection : IDisposable
        {
            private OleDbConnection m_Conn;
            private OleDbDataReader DataReader;

            /// <summary>
            /// Only stores the connection string; no connection is opened until a command runs.
            /// </summary>
            public DBConnection(String ConStr)
            {
                m_Conn = new OleDbConnection(); 
                m_Conn.ConnectionString = ConStr; 
            }

            /// <summary>
            /// Disposes the last reader before the connection, and any exception from either is
            /// swallowed.
            /// </summary>
            public void Dispose()
            {
                try
                {
                    if (DataReader != null) 
                        DataReader.Dispose(); 
                    if (m_Conn != null)
                        m_Conn.Dispose();
                }
                catch (Exception) { }
                finally
                {
                    if (DataReader != null) 
                        GC.SuppressFinalize(DataReader);
                    if (m_Conn != null)
                        GC.SuppressFinalize(m_Conn); 
                }
            }

            public void ExecuteNonQuery(String command, OleDbParameter[] dbCollection)
            {
                // The first command opens the connection, and later commands on the same
                // DBConnection reuse it.
                if (m_Conn.State != ConnectionState.Open)
                    m_Conn.Open();

                OleDbCommand Cmd = new OleDbCommand(command, m_Conn);

                // A null array runs the command without parameters. OLE DB binds parameters by
                // position, so the array order must match the order of the placeholders in the
                // SQL.
                if (dbCollection != null)
                {
                    foreach (OleDbParameter param in dbCollection)
                        Cmd.Parameters.Add(param);
                }

                Cmd.ExecuteNonQuery();
            }

            public OleDbDataReader ExecuteQuery(String command, OleDbParameter[] dbCollection)
            {
                if (m_Conn.State != ConnectionState.Open)
                    m_Conn.Open();

                OleDbCommand Cmd = new OleDbCommand(command, m_Conn);

                if (dbCollection != null)
                {
                    foreach (OleDbParameter param in dbCollection)
                        Cmd.Parameters.Add(param);
                }

                // Replaces the previous reader reference, so Dispose only disposes this latest
                // reader.
                DataReader = Cmd.ExecuteReader();

                return DataReader;
            }
        }

        public DBConnection Connection;

        private String m_connectionStr;

        public DbManager(String dbPath)
        {
            // dbPath is inserted into the Jet 4.0 connection string as given.
            m_connectionStr = "Provider=Microsoft.Jet.OLEDB.4.0;Data source=" + dbPath +
                    ";Persist Security Info=True";
        }

        public DbManager.DBConnection CreateConnection()
        {
            return new DbManager.DBConnection(m_connectionStr);
        }
    }
}
