/*
 * Sets up per-user file locations that the rest of the code reads from the static Path struct. On
 * first run it copies a database file from the executable's Resources folder into place. It also
 * provides helpers for the default web proxy, the entry assembly's version and copying one stream
 * into another. initPaths must run before anything reads Path.dbPath, Path.logPath or
 * Path.documentPath, because those fields stay null until it does. DoSaveContent closes both of
 * its streams when it finishes, whether or not the copy succeeded.
 */
using System;
using System.IO;
using System.Net;

namespace Utilities
{
    public class CommonOperations
    {
        /// <summary>
        /// logPath and dbPath are joined to the ApplicationData folder by plain string
        /// concatenation, so they need a leading separator: "\App\Info.mdb" gives
        /// "&lt;AppData&gt;\App\Info.mdb". codeBase is parsed as a URI, and its local path locates
        /// the executable's folder.
        /// </summary>
        public static void initPaths(String logPath, String dbPath, String codeBase)
        {
            Path.logPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + logPath;

            // copy db file
            Path.dbPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + dbPath;
            // This is the directory part of the relative dbPath, for example "\App" for
            // "\App\Info.mdb", so the parent folder exists before the copy.
            String dbPathDir = System.IO.Path.GetDirectoryName(dbPath);
            if (!Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + dbPathDir))
            {
                Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + dbPathDir);
            }
            // The bundled database is copied only when no file exists yet, so an existing user
            // database and its saved rows are kept.
            if (!File.Exists(Path.dbPath))
            {
                String exec_path = System.IO.Path.GetDirectoryName(new Uri(codeBase).LocalPath);
                // The source is the Resources\Db folder beside the executable, found from
                // codeBase.
                File.Copy(exec_path + "\\Resources\\Db\\Info.mdb", Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + dbPath);
            }

            // create document folder
            String myDocumentPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\Office in Cloud";
            if (!Directory.Exists(myDocumentPath))
            {
                Directory.CreateDirectory(myDocumentPath);
            }
            // documentPath is set whether the folder was just created or already existed.
            Path.documentPath = myDocumentPath;
        }

        public static IWebProxy GetProxy()
        {
            return WebRequest.DefaultWebProxy;
        }

        #region AppUpdetesOperations
        /// <summary>
        /// Reads the version from the entry assembly's file on disk through its AssemblyName, not
        /// from the loaded assembly object.
        /// </summary>
        public static Version GetInstalledVersion()
        {
            System.Reflection.AssemblyName Name = System.Reflection.AssemblyName.GetAssemblyName(System.Reflection.Assembly.GetEntryAssembly().Location);
            return Name.Version;
        }

        /// <summary>
        /// FileMode.Create creates the file or truncates an existing one. The new stream is passed
        /// to the overload below, which closes it.
        /// </summary>
        public static void DoSaveContent(System.IO.Stream source, String fileName)
        {
            FileStream fStream = new FileStream(fileName, FileMode.Create);
            DoSaveContent(fStream, source);
        }

        public static void DoSaveContent(System.IO.Stream target, System.IO.Stream source)
        {
            try
            {
                if (target != null)
                {
                    // Copies in 2048-byte chunks until Read returns 0, and the last Write of 0
                    // bytes does nothing. For example, a 5000-byte source reads 2048, 2048, 904
                    // and then 0.
                    int bufferSize = 2048;
                    int bytesRead = 0;
                    byte[] buffer = new byte[bufferSize];
                    do
                    {
                        bytesRead = source.Read(buffer, 0, bufferSize);
                        target.Write(buffer, 0, bytesRead);
                    }
                    while (bytesRead > 0);
                    target.Flush();
                }
            }
            finally
            {
                // Both streams are closed even when Read or Write throws, and the exception still
                // reaches the caller. If target is null, nothing is copied but source is still
                // closed.
                if (target != null)
                {
                    target.Close();
                }
                if (source != null)
                {
                    source.Close();
                }

            }
        }
        #endregion
    }

    /// <summary>
    /// Holds the static paths filled by initPaths. Because it shadows System.IO.Path inside this
    /// namespace, the code writes System.IO.Path in full.
    /// </summary>
    public struct Path
    {
        public static String dbPath;
        public static String logPath;
        public static String documentPath;
    };
}
