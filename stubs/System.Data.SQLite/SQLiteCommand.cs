// Stand-in for System.Data.SQLite's SQLiteCommand: keeps its own connection, transaction and
// parameters and hands them on to a Mono.Data.Sqlite.SqliteCommand when it runs.
using System.Data;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.SQLite
{
    public class SQLiteCommand : DbCommand
    {
        private readonly SqliteCommand inner = new SqliteCommand();
        private readonly SQLiteParameterCollection parameters = new SQLiteParameterCollection();
        private SQLiteConnection connection;
        private SQLiteTransaction transaction;

        public SQLiteCommand(string commandText, SQLiteConnection connection)
        {
            inner.CommandText = commandText;
            this.connection = connection;
        }

        public override string CommandText
        {
            get { return inner.CommandText; }
            set { inner.CommandText = value; }
        }

        public override int CommandTimeout
        {
            get { return inner.CommandTimeout; }
            set { inner.CommandTimeout = value; }
        }

        public override CommandType CommandType
        {
            get { return inner.CommandType; }
            set { inner.CommandType = value; }
        }

        public override bool DesignTimeVisible { get; set; }

        public override UpdateRowSource UpdatedRowSource
        {
            get { return inner.UpdatedRowSource; }
            set { inner.UpdatedRowSource = value; }
        }

        protected override DbConnection DbConnection
        {
            get { return connection; }
            set { connection = (SQLiteConnection)value; }
        }

        protected override DbTransaction DbTransaction
        {
            get { return transaction; }
            set { transaction = (SQLiteTransaction)value; }
        }

        protected override DbParameterCollection DbParameterCollection { get { return parameters; } }

        public override void Cancel()
        {
            inner.Cancel();
        }

        public override void Prepare()
        {
        }

        protected override DbParameter CreateDbParameter()
        {
            return new SQLiteParameter();
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            return Bind().ExecuteReader(behavior);
        }

        public override int ExecuteNonQuery()
        {
            return Bind().ExecuteNonQuery();
        }

        public override object ExecuteScalar()
        {
            return Bind().ExecuteScalar();
        }

        // Copies the connection, transaction and parameters as they stand now onto the inner command.
        private SqliteCommand Bind()
        {
            inner.Connection = connection == null ? null : connection.Inner;
            inner.Transaction = transaction == null ? null : transaction.Inner;
            inner.Parameters.Clear();
            foreach (SQLiteParameter parameter in parameters)
                inner.Parameters.Add(parameter.ToInner());
            return inner;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                inner.Dispose();
            base.Dispose(disposing);
        }
    }
}
