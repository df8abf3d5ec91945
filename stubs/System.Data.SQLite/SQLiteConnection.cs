// Stand-in for System.Data.SQLite's SQLiteConnection: hands on to Mono.Data.Sqlite.SqliteConnection.
using System.Data;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.SQLite
{
    public sealed class SQLiteConnection : DbConnection
    {
        internal readonly SqliteConnection Inner;

        public SQLiteConnection(string connectionString)
        {
            // The project's SQLite schemas hold GUIDs as text: where a string does not say, GUIDs bind as text
            // (the servers' connection strings are also read by 020's SqlConnectionStringBuilder, which refuses the keyword).
            if (!string.IsNullOrEmpty(connectionString) && connectionString.IndexOf("BinaryGUID", StringComparison.OrdinalIgnoreCase) < 0)
                connectionString = connectionString.TrimEnd(' ', ';') + ";BinaryGUID=False";
            Inner = new SqliteConnection(connectionString);
            Inner.StateChange += (sender, e) => OnStateChange(e);
        }

        public override string ConnectionString
        {
            get { return Inner.ConnectionString; }
            set { Inner.ConnectionString = value; }
        }

        public override string Database { get { return Inner.Database; } }

        public override string DataSource { get { return Inner.DataSource; } }

        public override string ServerVersion { get { return Inner.ServerVersion; } }

        public override ConnectionState State { get { return Inner.State; } }

        public override void Open()
        {
            Inner.Open();
        }

        public override void Close()
        {
            Inner.Close();
        }

        public override void ChangeDatabase(string databaseName)
        {
            Inner.ChangeDatabase(databaseName);
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            // SQLite knows two levels: the read levels run as ReadCommitted, the others as Serializable.
            bool readLevel = isolationLevel == IsolationLevel.ReadUncommitted || isolationLevel == IsolationLevel.ReadCommitted
                             || isolationLevel == IsolationLevel.Chaos || isolationLevel == IsolationLevel.Unspecified;
            return new SQLiteTransaction(this, Inner.BeginTransaction(readLevel ? IsolationLevel.ReadCommitted : IsolationLevel.Serializable));
        }

        protected override DbCommand CreateDbCommand()
        {
            return new SQLiteCommand(null, this);
        }

        public override DataTable GetSchema(string collectionName)
        {
            return Inner.GetSchema(collectionName);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Inner.Dispose();
            base.Dispose(disposing);
        }
    }
}
