/*
 * Stores application data in the local database through DbManager: remembered login credentials,
 * links between remote document ids and local file paths, and one registered contact. Each method
 * opens its own DBConnection in a using block, so no connection stays open between calls. Most
 * methods catch every exception and only log it, which can leave the passed object partly updated.
 * LookForContact and AddRegisterContact log the exception and then rethrow it. Each write to the
 * Credentials and RegisteredContact tables first deletes all rows, so each table keeps at most one
 * row after a write.
 */
using System;
using System.Data.OleDb;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Google.GData.Client;

namespace Utilities
{
    public class DbOperations
    {
        DbManager m_db;
        public DbOperations(DbManager db)
        {
            m_db = db;
        }

        public void DoSaveCredentials(DataType.Credentials cred)
        {
            try
            {
                using (DbManager.DBConnection conn = m_db.CreateConnection())
                {
                    // remove credentials
                    String command = "DELETE FROM Credentials";
                    // The delete runs whatever m_remember is, so saving with m_remember false
                    // clears any stored credentials.
                    conn.ExecuteNonQuery(command, null);

                    if (cred.m_remember == true)
                    {
                        // add credentials
                        command = "INSERT INTO Credentials (Email, [Password]) VALUES " +
                                  "(@Email, @Password)";
                        // The password is encrypted with DPAPI under CurrentUser scope and stored
                        // as Base64, so only the same Windows user can decrypt it. The username is
                        // taken from m_Cred, while the password comes from m_password.
                        OleDbParameter[] dbCollection = {
                            new OleDbParameter("@Email", cred.m_Cred.Username),
                            new OleDbParameter("@Password", Convert.ToBase64String(ProtectedData.Protect(
                                Encoding.UTF8.GetBytes(cred.m_password), null, DataProtectionScope.CurrentUser)))};
                        conn.ExecuteNonQuery(command, dbCollection);
                    }
                }
            }
            catch (Exception e)
            {
                TraceWrapper.LogException("DoSaveCredentials error: " + e.Message, e);
            }
        }

        /// <summary>
        /// Fills cred from the first row only. On an empty table, Read returns false and the column
        /// access throws, so the error is logged and cred keeps its previous values.
        /// </summary>
        public void DoLoadCredentials(DataType.Credentials cred)
        {
            try
            {
                using (DbManager.DBConnection conn = m_db.CreateConnection())
                {
                    // read saved credentials
                    String command = "SELECT Email, [Password] FROM Credentials";
                    OleDbDataReader reader = conn.ExecuteQuery(command, null);
                    reader.Read();

                    cred.m_Cred.Username = (String)reader["Email"];
                    // Reverses the save: Base64 decode, DPAPI unprotect for the current user, then
                    // UTF-8 decode. If this throws, Username has already been set but m_password
                    // and m_remember are left unchanged.
                    cred.m_password = Encoding.UTF8.GetString(ProtectedData.Unprotect(
                        Convert.FromBase64String((String)reader["Password"]), null, DataProtectionScope.CurrentUser));
                    cred.m_remember = true;
                }
            }
            catch (Exception e)
            {
                TraceWrapper.LogException("DoLoadCredentials error: " + e.Message, e);
            }
        }

        /// <summary>
        /// Looks up the link by local full path and takes the first match. When there is no match,
        /// the error is logged and m_RemoteId is left unchanged.
        /// </summary>
        public void DoLookupRemoteCopy(DataType.DocumentInfo info)
        {
            try
            {
                using (DbManager.DBConnection conn = m_db.CreateConnection())
                {
                    // find remote document
                    String command = "SELECT ID, GoogleDocID, LocalFileName FROM FileLinks WHERE LocalFileName = @ID";
                    OleDbParameter[] dbCollection = {
							new OleDbParameter("@ID", info.m_FullName) };
                    OleDbDataReader reader = conn.ExecuteQuery(command, dbCollection);
                    reader.Read();
                    info.m_RemoteId = (String)reader["GoogleDocID"];
                }
            }
            catch (Exception e)
            {
                TraceWrapper.LogException("DoLookupRemoteCopy error: " + e.Message, e);
            }
        }

        /// <summary>
        /// Looks up the link by the document entry's id URI and takes the first match. If the
        /// linked file no longer exists on disk, the link is deleted and m_FullName becomes null,
        /// which callers can read as "no local copy".
        /// </summary>
        public void DoLookupLocalCopy(DataType.DocumentInfo info)
        {
            try
            {
                using (DbManager.DBConnection conn = m_db.CreateConnection())
                {
                    // find local document
                    String command = "SELECT ID, GoogleDocID, LocalFileName FROM FileLinks WHERE GoogleDocID = @ID";
                    OleDbParameter[] dbCollection = {
							new OleDbParameter("@ID", info.m_DocEntry.Id.AbsoluteUri) };
                    OleDbDataReader reader = conn.ExecuteQuery(command, dbCollection);
                    reader.Read();

                    info.m_FullName = (String)reader["LocalFileName"];
                    reader.Close();
                    // check the file to exist
                    FileInfo fi = new FileInfo(info.m_FullName);
                    // The existence check runs only after a row was found, because a missing row
                    // throws before this point.
                    if (!fi.Exists)
                    {
                        // remove the link
                        command = "DELETE FROM FileLinks WHERE LocalFileName = @LOCAL";
                        OleDbParameter[] dbParams = {
							new OleDbParameter("@LOCAL", info.m_FullName) };
                        conn.ExecuteNonQuery(command, dbParams);
                        info.m_FullName = null;
                    }
                }
            }
            catch (Exception e)
            {
                TraceWrapper.LogException("DoLookupLocalCopy error: " + e.Message, e);
            }
        }

        /// <summary>
        /// Replaces any link for this local path, so one path maps to one remote id. Links are not
        /// removed by remote id, though, so one remote id can be linked from several paths.
        /// </summary>
        public void DoRegisterLocalCopy(DataType.DocumentInfo info)
        {
            try
            {
                using (DbManager.DBConnection conn = m_db.CreateConnection())
                {
                    // remove old info
                    String command = "DELETE FROM FileLinks WHERE LocalFileName = @LOCAL";
                    OleDbParameter[] dbParams = {
							new OleDbParameter("@LOCAL", info.m_FullName) };
                    conn.ExecuteNonQuery(command, dbParams);

                    // add new info
                    command = "INSERT INTO FileLinks (GoogleDocID, LocalFileName) VALUES " +
                              "(@ID, @LOCAL)";
                    // ID comes before LOCAL to match the column order in the INSERT, as positional
                    // binding requires.
                    dbParams = new OleDbParameter[] {
							new OleDbParameter("@ID", info.m_DocEntry.Id.AbsoluteUri) ,
							new OleDbParameter("@LOCAL", info.m_FullName) };
                    conn.ExecuteNonQuery(command, dbParams);
                }
            }
            catch (Exception e)
            {
                TraceWrapper.LogException("DoRegisterLocalCopy error: " + e.Message, e);
            }
        }

        /// <summary>
        /// Returns the Email of the first row. Unlike most methods here, any failure, including an
        /// empty table, is rethrown to the caller.
        /// </summary>
        public String LookForContact()
        {
            try
            {
                using (DbManager.DBConnection conn = m_db.CreateConnection())
                {
                    // find registered contact
                    String command = "SELECT Email FROM RegisteredContact";
                    OleDbDataReader reader = conn.ExecuteQuery(command, null);
                    reader.Read();

                    return (String)reader["Email"];
                }
            }
            catch (Exception e)
            {
                TraceWrapper.LogException("RegisteredContactBlocked error: " + e.Message, e);
                throw e;
            }
        }

        /// <summary>
        /// The delete and the insert are separate commands, so if the insert fails after the
        /// delete, the table is left empty before the exception is rethrown.
        /// </summary>
        public void AddRegisterContact(String fname, String lname, String email)
        {
            try
            {
                using (DbManager.DBConnection conn = m_db.CreateConnection())
                {
                    String command = "DELETE FROM RegisteredContact";
                    conn.ExecuteNonQuery(command, null);

                    command = "INSERT INTO RegisteredContact (FirstName, LastName, Email) " +
                              "VALUES (@FirstName, @LastName, @Email)";
                    OleDbParameter[] dbCollection = {
							new OleDbParameter("@FirstName", fname) ,
							new OleDbParameter("@LastName", lname) ,
							new OleDbParameter("@Email", email) };
                    conn.ExecuteNonQuery(command, dbCollection);
                }
            }
            catch (Exception e)
            {
                TraceWrapper.LogException("AddRegisterContact error: " + e.Message, e);
                throw e;
            }
        }
    }
}
