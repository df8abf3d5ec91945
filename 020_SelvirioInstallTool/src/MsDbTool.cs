// Written from its callers in Program (dbtest, getDir, createDB, runScript, updbconn, testAccount, initAccount):
// the installer's SQL Server helper. Authentication follows Program: the overloads without user and password
// use Windows authentication, the others a SQL login.
using System;
using System.Data.SqlClient;
using System.IO;
using System.Text.RegularExpressions;

namespace Selvirio.InstallTool
{
    public static class MsDbTool
    {
        public static string CreateConnectionString(string server, string dbName)
        {
            // Windows authentication, so no user or password goes into the string.
            var builder = new SqlConnectionStringBuilder { DataSource = server, IntegratedSecurity = true };
            // An empty or null dbName leaves Initial Catalog unset, so the connection opens the
            // login's default database.
            if (!string.IsNullOrEmpty(dbName)) builder.InitialCatalog = dbName;
            return builder.ToString();
        }

        /// <summary>
        /// A SQL-login connection string; Persist Security Info is set, which Program reads back as the
        /// SQL-login flag.
        /// </summary>
        public static string CreateConnectionString(string server, string dbName, string user, string pass)
        {
            var builder = new SqlConnectionStringBuilder
                              {
                                  DataSource = server,
                                  UserID = user,
                                  Password = pass,
                                  PersistSecurityInfo = true
                              };
            if (!string.IsNullOrEmpty(dbName)) builder.InitialCatalog = dbName;
            return builder.ToString();
        }

        public static bool IsDbInstanceExists(string server, string dbName)
        {
            // The check connects to master, so it works before the database itself exists.
            return IsDbInstanceExistsIn(CreateConnectionString(server, "master"), dbName);
        }

        public static bool IsDbInstanceExists(string server, string dbName, string user, string pass)
        {
            return IsDbInstanceExistsIn(CreateConnectionString(server, "master", user, pass), dbName);
        }

        /// <summary>Opens a connection; a failure throws.</summary>
        public static void TestConnection(string server, string dbName)
        {
            // The connection is opened only to prove that it can be, and it is disposed at once; a
            // login or network failure comes out as the exception thrown by Open.
            Open(CreateConnectionString(server, dbName)).Dispose();
        }

        public static void TestConnection(string server, string dbName, string user, string pass)
        {
            Open(CreateConnectionString(server, dbName, user, pass)).Dispose();
        }

        /// <summary>The folder of the server's master data file, written to the standard output for the installer.</summary>
        public static string GetDbStoreDir(string server)
        {
            return GetDbStoreDirOf(CreateConnectionString(server, "master"));
        }

        public static string GetDbStoreDir(string server, string user, string pass)
        {
            return GetDbStoreDirOf(CreateConnectionString(server, "master", user, pass));
        }

        /// <summary>Writes the connection string for the database into the attribute key of the node at xpath in file.</summary>
        public static void UpdateConnectionConfig(string server, string dbName, string authtype, string user, string pass,
                                                  string file, string xpath, string key)
        {
            // Only authtype "1" selects the SQL login. Any other value, null included, builds a
            // Windows-authentication string and ignores user and pass.
            var connectionString = Equals(authtype, "1")
                                       ? CreateConnectionString(server, dbName, user, pass)
                                       : CreateConnectionString(server, dbName);
            ConfigTool.ModifyConfig(file, xpath, key, connectionString);
        }

        public static void CreateDataBase(string server, string dbInstance, string mdbFolder, string logFolder)
        {
            // CREATE DATABASE is sent through master because the target database does not exist
            // yet.
            CreateDataBaseIn(CreateConnectionString(server, "master"), dbInstance, mdbFolder, logFolder);
        }

        public static void CreateDataBase(string server, string dbInstance, string user, string pass, string mdbFolder,
                                          string logFolder)
        {
            CreateDataBaseIn(CreateConnectionString(server, "master", user, pass), dbInstance, mdbFolder, logFolder);
        }

        /// <summary>Runs the script file against the database, batch by batch (batches end at GO lines).</summary>
        public static void RunSqlScript(string server, string dbName, string script)
        {
            RunSqlScriptIn(CreateConnectionString(server, dbName), script);
        }

        public static void RunSqlScript(string server, string dbName, string user, string pass, string script)
        {
            RunSqlScriptIn(CreateConnectionString(server, dbName, user, pass), script);
        }

        /// <summary>
        /// Returns an open connection that the caller must dispose. If Open throws, the connection
        /// is disposed here before the exception is rethrown, so a failed attempt leaves no
        /// connection behind.
        /// </summary>
        private static SqlConnection Open(string connectionString)
        {
            var conn = new SqlConnection(connectionString);
            try
            {
                conn.Open();
            }
            catch
            {
                conn.Dispose();
                throw;
            }
            return conn;
        }

        private static bool IsDbInstanceExistsIn(string connectionString, string dbName)
        {
            using (var conn = Open(connectionString))
            using (var cmd = new SqlCommand("SELECT COUNT(1) FROM sys.databases WHERE name = @name", conn))
            {
                cmd.Parameters.AddWithValue("@name", dbName);
                // The parameter keeps dbName out of the SQL text. COUNT gives 0 or a positive
                // number, so any match returns true.
                return Convert.ToInt32(cmd.ExecuteScalar()) > 0;
            }
        }

        private static string GetDbStoreDirOf(string connectionString)
        {
            string file;
            using (var conn = Open(connectionString))
            using (var cmd = new SqlCommand("SELECT physical_name FROM sys.master_files WHERE database_id = 1 AND file_id = 1", conn))
            {
                // Database id 1 is master and file id 1 is its primary data file, so this reads
                // the full path of master's data file as the server sees it.
                file = (string)cmd.ExecuteScalar();
            }
            // The server's path is a Windows path whatever the machine running this tool.
            var dir = file.Substring(0, Math.Max(0, file.LastIndexOfAny(new[] { '\\', '/' })));
            // For example, a path ending in \DATA\master.mdf gives everything before that last
            // backslash. A path with no separator gives an empty string, because the -1 from
            // LastIndexOfAny is raised to 0.
            Console.WriteLine(dir);
            return dir;
        }

        /// <summary>
        /// QUOTENAME brackets the database name and wraps each file path in single quotes with
        /// embedded quotes doubled, so the values reach the statement as parameters and are quoted
        /// on the server side.
        /// </summary>
        private static void CreateDataBaseIn(string connectionString, string dbInstance, string mdbFolder, string logFolder)
        {
            // The files go to mdbFolder and logFolder when both are given, else to the server's default folders.
            const string sql =
                @"DECLARE @sql nvarchar(max) = N'CREATE DATABASE ' + QUOTENAME(@name);
IF (ISNULL(@mdf, N'') <> N'' AND ISNULL(@ldf, N'') <> N'')
    SET @sql = @sql + N' ON PRIMARY (NAME = ' + QUOTENAME(@name + N'_Data') + N', FILENAME = ' + QUOTENAME(@mdf, N'''') +
        N') LOG ON (NAME = ' + QUOTENAME(@name + N'_Log') + N', FILENAME = ' + QUOTENAME(@ldf, N'''') + N')';
EXEC (@sql);";
            using (var conn = Open(connectionString))
            using (var cmd = new SqlCommand(sql, conn))
            {
                cmd.Parameters.AddWithValue("@name", dbInstance);
                // With dbInstance Shop and mdbFolder D:\db\, @mdf becomes D:\db\Shop_Data.mdf. An
                // empty folder sends an empty string, which the script treats as not given.
                cmd.Parameters.AddWithValue("@mdf", string.IsNullOrEmpty(mdbFolder) ? "" : JoinServerPath(mdbFolder, dbInstance + "_Data.mdf"));
                cmd.Parameters.AddWithValue("@ldf", string.IsNullOrEmpty(logFolder) ? "" : JoinServerPath(logFolder, dbInstance + "_Log.ldf"));
                cmd.ExecuteNonQuery();
            }
        }

        private static string JoinServerPath(string folder, string file)
        {
            // Trailing backslashes or slashes are trimmed before a single backslash is added, so
            // D:\db and D:\db\ both give D:\db\file.
            return folder.TrimEnd('\\', '/') + "\\" + file;
        }

        private static void RunSqlScriptIn(string connectionString, string script)
        {
            var text = File.ReadAllText(script);
            // A separator is a line holding only GO, in any case, with optional spaces or tabs
            // around it. Multiline makes ^ and $ match at each line, and \r? lets CRLF files match
            // because $ stops before the \n. A GO inside other text does not split.
            var batches = Regex.Split(text, @"^[ \t]*GO[ \t]*\r?$", RegexOptions.Multiline | RegexOptions.IgnoreCase);
            using (var conn = Open(connectionString))
            {
                foreach (var batch in batches)
                {
                    // Blank pieces, such as the text after a final GO, are skipped so that no
                    // empty command is sent.
                    if (batch.Trim().Length == 0) continue;
                    using (var cmd = new SqlCommand(batch, conn))
                    {
                        // Batches run in file order on one connection with no transaction. A
                        // failing batch throws, the batches after it do not run, and the earlier
                        // ones stay applied.
                        cmd.ExecuteNonQuery();
                    }
                }
            }
        }
    }
}
