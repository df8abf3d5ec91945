/*
 * Each instance owns one fresh temp folder. Create makes a SQLite file in it and runs schema
 * scripts on it, and CreateConfig does the same with the Selvirio schema run first. Insert writes
 * one row from a hashtable, and Dispose removes the folder.
 */
using System;
using System.IO;
using Furious.Common;
using Furious.Data;

namespace Selvirio.Business.Tests
{
    /// <summary>
    /// SQLite databases in a temp folder, made from the schemas 023 ships (Schema/*.sqlite.sql).
    /// </summary>
    internal sealed class ConfigDb : IDisposable
    {
        /// <summary>
        /// A per-instance folder keeps tests from sharing database files.
        /// </summary>
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "sb-tests-" + Guid.NewGuid().ToString("N"));

        public ConfigDb()
        {
            Directory.CreateDirectory(Folder);
        }

        public static string SchemaFile(string name)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Schema", name);
        }

        /// <summary>A new database file with the given schema scripts run on it.</summary>
        public ISingleDbAccess Create(string name, params string[] scripts)
        {
            // BinaryGUID=False makes SQLite keep GUIDs as text, which matches Insert passing Guid
            // values as strings.
            var connstr = string.Format("Data Source={0};BinaryGUID=False;", Path.Combine(Folder, name + ".db3"));
            var db = new SingleDbAccess(connstr, new DbAccess(new SqliteDbFactory()));
            foreach (var script in scripts)
            {
                db.ExecuteNonQuery(script);
            }
            return db;
        }

        public ISingleDbAccess CreateConfig(params string[] scripts)
        {
            var all = new string[scripts.Length + 1];
            // The Selvirio schema runs first so that any extra scripts can build on its tables.
            all[0] = File.ReadAllText(SchemaFile("Selvirio.sqlite.sql"));
            scripts.CopyTo(all, 1);
            return Create("selvirio", all);
        }

        public static void Insert(ISingleDbAccess db, string table, IgnoreCaseHashtable row)
        {
            // Column names and parameter names both come from enumerating the same unchanged
            // hashtable, so they line up; for example, keys FRowID and FName give "FRowID,FName"
            // and "@FRowID,@FName".
            var names = string.Join(",", row.Keys);
            var values = "@" + string.Join(",@", row.Keys);
            var args = new IgnoreCaseHashtable();
            foreach (var pair in row)
            {
                // A Guid is passed as its string form and a null as DBNull.Value; other values
                // pass through unchanged.
                args["@" + pair.Key] = pair.Value is Guid ? pair.Value.ToString() : pair.Value ?? DBNull.Value;
            }
            db.ExecuteNonQuery(string.Format("Insert Into {0} ({1}) Values ({2})", table, names, values), args);
        }

        public void Dispose()
        {
            // Collecting and waiting for finalizers lets connections that were never closed
            // release the database files before the folder is deleted. A delete that still fails
            // with IOException is ignored.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            try
            {
                Directory.Delete(Folder, true);
            }
            catch (IOException)
            {
            }
        }
    }
}
