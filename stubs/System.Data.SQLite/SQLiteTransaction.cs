// Stand-in for System.Data.SQLite's SQLiteTransaction: hands on to Mono.Data.Sqlite.SqliteTransaction.
using System.Data;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.SQLite
{
    public sealed class SQLiteTransaction : DbTransaction
    {
        private readonly SQLiteConnection connection;
        internal readonly SqliteTransaction Inner;

        internal SQLiteTransaction(SQLiteConnection connection, SqliteTransaction inner)
        {
            this.connection = connection;
            Inner = inner;
        }

        /// <summary>
        /// This still gives the connection after Commit or Rollback, whereas System.Data.SQLite's
        /// transaction gives null from then on.
        /// </summary>
        protected override DbConnection DbConnection { get { return connection; } }

        public override IsolationLevel IsolationLevel { get { return Inner.IsolationLevel; } }

        public override void Commit()
        {
            Inner.Commit();
        }

        public override void Rollback()
        {
            Inner.Rollback();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Inner.Dispose();
            base.Dispose(disposing);
        }
    }
}
