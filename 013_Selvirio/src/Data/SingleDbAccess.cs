/*
 * Binds one connection string to an IDbAccess instance so callers can run queries, commands and
 * table saves without passing the connection string each time. Each method is a one-line forward.
 * Overloads without a DbTransaction hand the ConnectionString property to dbAccess, and overloads
 * taking a DbTransaction pass that transaction instead and never read ConnectionString. Both
 * fields are set only in the constructors, and the property is read afresh on every call.
 * Execution, parameter binding and result shaping all happen inside the IDbAccess implementation.
 */
using System;
using System.Data;
using Selvirio.Common;
using System.Data.Common;
using System.Collections.Generic;

namespace Selvirio.Data
{
    /// <summary>
    /// Serializing an instance with the binary formatter also serializes the dbAccess object, so
    /// the runtime type behind IDbAccess must be serializable as well or serialization throws.
    /// </summary>
    [Serializable]
    public class SingleDbAccess : ISingleDbAccess
    {
        /// <summary>
        /// Stays null when the single-argument constructor is used and is never assigned
        /// afterwards. In that case the connection-string overloads pass null to dbAccess unless a
        /// derived class overrides ConnectionString.
        /// </summary>
        private string _connectionString;
        /// <summary>
        /// Never replaced after construction, so every overload of one instance reaches the same
        /// IDbAccess object.
        /// </summary>
        private readonly IDbAccess dbAccess;

        /// <summary>
        /// Virtual and read on each call rather than cached, so an override can choose the target
        /// database per call; the base version just returns _connectionString.
        /// </summary>
        protected virtual string ConnectionString
        {
            get { return _connectionString; }
        }

        public SingleDbAccess(IDbAccess dbAccess)
        {
            this.dbAccess = dbAccess;
        }

        /// <summary>
        /// Neither argument is checked, so a null dbAccess shows up only later, as a
        /// NullReferenceException on the first forwarded call.
        /// </summary>
        public SingleDbAccess(string connectionString, IDbAccess dbAccess)
        {
            _connectionString = connectionString;
            this.dbAccess = dbAccess;
        }

        /// <summary>
        /// Built by dbAccess for the current ConnectionString. This class keeps no reference to the
        /// returned connection, so closing and disposing it is up to the caller.
        /// </summary>
        public DbConnection CreateConnection()
        {
            return dbAccess.CreateConnection(ConnectionString);
        }

        /// <summary>
        /// C# overload rules decide which variant runs. An IsolationLevel written right after the
        /// command text binds to the isolation-level overload, because an exact enum match beats
        /// boxing into this params array. ExecuteScalar(sql, IsolationLevel.Serializable) therefore
        /// runs with Serializable and no arguments, while ExecuteScalar(sql,
        /// (object)IsolationLevel.Serializable) sends the value as a query argument.
        /// </summary>
        public object ExecuteScalar(string commandText, params object[] arguments)
        {
            return dbAccess.ExecuteScalar(ConnectionString, commandText, arguments);
        }

        /// <summary>
        /// Runs inside the caller's transaction and ignores ConnectionString. Nothing here commits
        /// or rolls back, so that stays with whoever owns dbTransaction.
        /// </summary>
        public object ExecuteScalar(DbTransaction dbTransaction, string commandText, params object[] arguments)
        {
            return dbAccess.ExecuteScalar(dbTransaction, commandText, arguments);
        }

        /// <summary>
        /// A single IgnoreCaseHashtable argument binds here rather than to the params overload,
        /// because the identity conversion beats the expanded params form that would wrap it in an
        /// object array.
        /// </summary>
        public object ExecuteScalar(string commandText, IgnoreCaseHashtable arguments)
        {
            return dbAccess.ExecuteScalar(ConnectionString, commandText, arguments);
        }

        public object ExecuteScalar(DbTransaction dbTransaction, string commandText, IgnoreCaseHashtable arguments)
        {
            return dbAccess.ExecuteScalar(dbTransaction, commandText, arguments);
        }

        /// <summary>
        /// The level goes to dbAccess together with the connection string; this class starts no
        /// transaction itself. No overload takes both a DbTransaction and an IsolationLevel, since
        /// a DbTransaction already carries its own IsolationLevel.
        /// </summary>
        public object ExecuteScalar(string commandText, IsolationLevel isolationLevel, params object[] arguments)
        {
            return dbAccess.ExecuteScalar(ConnectionString, commandText, isolationLevel, arguments);
        }

        public object ExecuteScalar(string commandText, IsolationLevel isolationLevel, IgnoreCaseHashtable arguments)
        {
            return dbAccess.ExecuteScalar(ConnectionString, commandText, isolationLevel, arguments);
        }

        /// <summary>
        /// Returns void, so an affected-row count cannot be obtained through this class. Exceptions
        /// raised by dbAccess pass straight through because nothing here catches them.
        /// </summary>
        public void ExecuteNonQuery(string commandText, params object[] arguments)
        {
            dbAccess.ExecuteNonQuery(ConnectionString, commandText, arguments);
        }

        public void ExecuteNonQuery(string commandText, IgnoreCaseHashtable arguments)
        {
            dbAccess.ExecuteNonQuery(ConnectionString, commandText, arguments);
        }

        public void ExecuteNonQuery(string commandText, IsolationLevel isolationLevel, params object[] arguments)
        {
            dbAccess.ExecuteNonQuery(ConnectionString, commandText, isolationLevel, arguments);
        }

        public void ExecuteNonQuery(string commandText, IsolationLevel isolationLevel, IgnoreCaseHashtable arguments)
        {
            dbAccess.ExecuteNonQuery(ConnectionString, commandText, isolationLevel, arguments);
        }

        /// <summary>
        /// Lets several writes share one unit of work. Two calls with the same dbTransaction are
        /// committed or rolled back together by its owner, whereas each connection-string call
        /// reaches dbAccess on its own.
        /// </summary>
        public void ExecuteNonQuery(DbTransaction dbTransaction, string commandText, params object[] arguments)
        {
            dbAccess.ExecuteNonQuery(dbTransaction, commandText, arguments);
        }

        public void ExecuteNonQuery(DbTransaction dbTransaction, string commandText, IgnoreCaseHashtable arguments)
        {
            dbAccess.ExecuteNonQuery(dbTransaction, commandText, arguments);
        }

        /// <summary>
        /// The DataTable from dbAccess is returned as is, neither copied nor cached here. The
        /// caller owns it and may edit it and later hand it to SaveAndUpdate.
        /// </summary>
        public DataTable ExecuteTable(string commandText, params object[] arguments)
        {
            return dbAccess.ExecuteTable(ConnectionString, commandText, arguments);
        }

        public DataTable ExecuteTable(string commandText, IgnoreCaseHashtable arguments)
        {
            return dbAccess.ExecuteTable(ConnectionString, commandText, arguments);
        }

        public DataTable ExecuteTable(string commandText, IsolationLevel isolationLevel, params object[] arguments)
        {
            return dbAccess.ExecuteTable(ConnectionString, commandText, isolationLevel, arguments);
        }

        public DataTable ExecuteTable(string commandText, IsolationLevel isolationLevel, IgnoreCaseHashtable arguments)
        {
            return dbAccess.ExecuteTable(ConnectionString, commandText, isolationLevel, arguments);
        }

        public DataTable ExecuteTable(DbTransaction dbTransaction, string commandText, params object[] arguments)
        {
            return dbAccess.ExecuteTable(dbTransaction, commandText, arguments);
        }

        public DataTable ExecuteTable(DbTransaction dbTransaction, string commandText, IgnoreCaseHashtable arguments)
        {
            return dbAccess.ExecuteTable(dbTransaction, commandText, arguments);
        }

        /// <summary>
        /// topCount comes first so these overloads cannot be mistaken for the params ones.
        /// ExecuteTable(10, sql) picks this overload, while ExecuteTable(sql, 10) sends 10 as a
        /// query argument. How the limit is applied to the command text is left to dbAccess.
        /// </summary>
        public DataTable ExecuteTable(int topCount, string commandText, params object[] arguments)
        {
            return dbAccess.ExecuteTable(ConnectionString, topCount, commandText, arguments);
        }

        public DataTable ExecuteTable(int topCount, string commandText, IgnoreCaseHashtable arguments)
        {
            return dbAccess.ExecuteTable(ConnectionString, topCount, commandText, arguments);
        }

        public DataTable ExecuteTable(int topCount, string commandText, IsolationLevel isolationLevel, params object[] arguments)
        {
            return dbAccess.ExecuteTable(ConnectionString, topCount, commandText, isolationLevel, arguments);
        }

        public DataTable ExecuteTable(int topCount, string commandText, IsolationLevel isolationLevel, IgnoreCaseHashtable arguments)
        {
            return dbAccess.ExecuteTable(ConnectionString, topCount, commandText, isolationLevel, arguments);
        }

        /// <summary>
        /// Combines a caller-owned transaction with a row limit; ConnectionString is not consulted.
        /// </summary>
        public DataTable ExecuteTable(DbTransaction dbTransaction, int topCount, string commandText, params object[] arguments)
        {
            return dbAccess.ExecuteTable(dbTransaction, topCount, commandText, arguments);
        }

        public DataTable ExecuteTable(DbTransaction dbTransaction, int topCount, string commandText, IgnoreCaseHashtable arguments)
        {
            return dbAccess.ExecuteTable(dbTransaction, topCount, commandText, arguments);
        }

        /// <summary>
        /// Takes the same argument shapes as ExecuteTable and differs only in the dbAccess member
        /// it calls, so any difference in the returned table comes from the IDbAccess
        /// implementation.
        /// </summary>
        public DataTable ExecuteTableSchema(string commandText, params object[] arguments)
        {
            return dbAccess.ExecuteTableSchema(ConnectionString, commandText, arguments);
        }

        public DataTable ExecuteTableSchema(string commandText, IgnoreCaseHashtable arguments)
        {
            return dbAccess.ExecuteTableSchema(ConnectionString, commandText, arguments);
        }

        public DataTable ExecuteTableSchema(string commandText, IsolationLevel isolationLevel, params object[] arguments)
        {
            return dbAccess.ExecuteTableSchema(ConnectionString, commandText, isolationLevel, arguments);
        }

        public DataTable ExecuteTableSchema(string commandText, IsolationLevel isolationLevel, IgnoreCaseHashtable arguments)
        {
            return dbAccess.ExecuteTableSchema(ConnectionString, commandText, isolationLevel, arguments);
        }

        public DataTable ExecuteTableSchema(DbTransaction dbTransaction, string commandText, params object[] arguments)
        {
            return dbAccess.ExecuteTableSchema(dbTransaction, commandText, arguments);
        }

        public DataTable ExecuteTableSchema(DbTransaction dbTransaction, string commandText, IgnoreCaseHashtable arguments)
        {
            return dbAccess.ExecuteTableSchema(dbTransaction, commandText, arguments);
        }

        /// <summary>
        /// Arguments and result both use IgnoreCaseHashtable, and the record comes back exactly as
        /// dbAccess returns it, with no null check here.
        /// </summary>
        public IgnoreCaseHashtable ExecuteDbRecord(string commandText, params object[] arguments)
        {
            return dbAccess.ExecuteDbRecord(ConnectionString, commandText, arguments);
        }

        public IgnoreCaseHashtable ExecuteDbRecord(string commandText, IgnoreCaseHashtable arguments)
        {
            return dbAccess.ExecuteDbRecord(ConnectionString, commandText, arguments);
        }

        /// <summary>
        /// A literal 0 after the command text converts implicitly to IsolationLevel.
        /// ExecuteDbRecord(sql, 0) therefore binds to this overload with level 0 rather than
        /// sending 0 as an argument; write ExecuteDbRecord(sql, (object)0) to pass zero as a
        /// parameter value.
        /// </summary>
        public IgnoreCaseHashtable ExecuteDbRecord(string commandText, IsolationLevel isolationLevel, params object[] arguments)
        {
            return dbAccess.ExecuteDbRecord(ConnectionString, commandText, isolationLevel, arguments);
        }

        public IgnoreCaseHashtable ExecuteDbRecord(string commandText, IsolationLevel isolationLevel, IgnoreCaseHashtable arguments)
        {
            return dbAccess.ExecuteDbRecord(ConnectionString, commandText, isolationLevel, arguments);
        }

        public IgnoreCaseHashtable ExecuteDbRecord(DbTransaction dbTransaction, string commandText, params object[] arguments)
        {
            return dbAccess.ExecuteDbRecord(dbTransaction, commandText, arguments);
        }

        public IgnoreCaseHashtable ExecuteDbRecord(DbTransaction dbTransaction, string commandText, IgnoreCaseHashtable arguments)
        {
            return dbAccess.ExecuteDbRecord(dbTransaction, commandText, arguments);
        }

        /// <summary>
        /// The list from dbAccess is passed through unchanged. Whether it can be modified, and
        /// whether an empty result gives an empty list or null, depends on the implementation.
        /// </summary>
        public IList<IgnoreCaseHashtable> ExecuteDbRecords(string commandText, params object[] arguments)
        {
            return dbAccess.ExecuteDbRecords(ConnectionString, commandText, arguments);
        }

        public IList<IgnoreCaseHashtable> ExecuteDbRecords(string commandText, IgnoreCaseHashtable arguments)
        {
            return dbAccess.ExecuteDbRecords(ConnectionString, commandText, arguments);
        }

        public IList<IgnoreCaseHashtable> ExecuteDbRecords(string commandText, IsolationLevel isolationLevel, params object[] arguments)
        {
            return dbAccess.ExecuteDbRecords(ConnectionString, commandText, isolationLevel, arguments);
        }

        public IList<IgnoreCaseHashtable> ExecuteDbRecords(string commandText, IsolationLevel isolationLevel, IgnoreCaseHashtable arguments)
        {
            return dbAccess.ExecuteDbRecords(ConnectionString, commandText, isolationLevel, arguments);
        }

        public IList<IgnoreCaseHashtable> ExecuteDbRecords(DbTransaction dbTransaction, string commandText, params object[] arguments)
        {
            return dbAccess.ExecuteDbRecords(dbTransaction, commandText, arguments);
        }

        public IList<IgnoreCaseHashtable> ExecuteDbRecords(DbTransaction dbTransaction, string commandText, IgnoreCaseHashtable arguments)
        {
            return dbAccess.ExecuteDbRecords(dbTransaction, commandText, arguments);
        }

        /// <summary>
        /// Calls dbAccess.ExecuteDbRecordSchema with the same argument shapes as ExecuteDbRecords;
        /// what each returned record holds is decided there.
        /// </summary>
        public IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(string commandText, params object[] arguments)
        {
            return dbAccess.ExecuteDbRecordSchema(ConnectionString, commandText, arguments);
        }

        public IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(string commandText, IgnoreCaseHashtable arguments)
        {
            return dbAccess.ExecuteDbRecordSchema(ConnectionString, commandText, arguments);
        }

        public IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(string commandText, IsolationLevel isolationLevel, params object[] arguments)
        {
            return dbAccess.ExecuteDbRecordSchema(ConnectionString, commandText, isolationLevel, arguments);
        }

        public IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(string commandText, IsolationLevel isolationLevel, IgnoreCaseHashtable arguments)
        {
            return dbAccess.ExecuteDbRecordSchema(ConnectionString, commandText, isolationLevel, arguments);
        }

        public IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(DbTransaction dbTransaction, string commandText, params object[] arguments)
        {
            return dbAccess.ExecuteDbRecordSchema(dbTransaction, commandText, arguments);
        }

        public IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(DbTransaction dbTransaction, string commandText, IgnoreCaseHashtable arguments)
        {
            return dbAccess.ExecuteDbRecordSchema(dbTransaction, commandText, arguments);
        }

        /// <summary>
        /// With topCount in first position, a literal 0 stays a row count, so ExecuteDbRecords(0,
        /// sql) picks this overload. Only in the second slot, as in ExecuteDbRecords(sql, 0), does
        /// 0 turn into an IsolationLevel.
        /// </summary>
        public IList<IgnoreCaseHashtable> ExecuteDbRecords(int topCount, string commandText, params object[] arguments)
        {
            return dbAccess.ExecuteDbRecords(ConnectionString, topCount, commandText, arguments);
        }

        public IList<IgnoreCaseHashtable> ExecuteDbRecords(int topCount, string commandText, IgnoreCaseHashtable arguments)
        {
            return dbAccess.ExecuteDbRecords(ConnectionString, topCount, commandText, arguments);
        }

        public IList<IgnoreCaseHashtable> ExecuteDbRecords(int topCount, string commandText, IsolationLevel isolationLevel, params object[] arguments)
        {
            return dbAccess.ExecuteDbRecords(ConnectionString, topCount, commandText, isolationLevel, arguments);
        }

        public IList<IgnoreCaseHashtable> ExecuteDbRecords(int topCount, string commandText, IsolationLevel isolationLevel, IgnoreCaseHashtable arguments)
        {
            return dbAccess.ExecuteDbRecords(ConnectionString, topCount, commandText, isolationLevel, arguments);
        }

        public IList<IgnoreCaseHashtable> ExecuteDbRecords(DbTransaction dbTransaction, int topCount, string commandText, params object[] arguments)
        {
            return dbAccess.ExecuteDbRecords(dbTransaction, topCount, commandText, arguments);
        }

        public IList<IgnoreCaseHashtable> ExecuteDbRecords(DbTransaction dbTransaction, int topCount, string commandText, IgnoreCaseHashtable arguments)
        {
            return dbAccess.ExecuteDbRecords(dbTransaction, topCount, commandText, arguments);
        }

        public IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(int topCount, string commandText, params object[] arguments)
        {
            return dbAccess.ExecuteDbRecords(ConnectionString, topCount, commandText, arguments);
        }

        public IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(int topCount, string commandText, IgnoreCaseHashtable arguments)
        {
            return dbAccess.ExecuteDbRecords(ConnectionString, topCount, commandText, arguments);
        }

        public IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(int topCount, string commandText, IsolationLevel isolationLevel, params object[] arguments)
        {
            return dbAccess.ExecuteDbRecords(ConnectionString, topCount, commandText, isolationLevel, arguments);
        }

        public IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(int topCount, string commandText, IsolationLevel isolaitonLevel, IgnoreCaseHashtable arguments)
        {
            return dbAccess.ExecuteDbRecords(ConnectionString, topCount, commandText, isolaitonLevel, arguments);
        }

        public IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(DbTransaction dbTransaction, int topCount, string commandText, params object[] arguments)
        {
            return dbAccess.ExecuteDbRecords(dbTransaction, topCount, commandText, arguments);
        }

        public IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(DbTransaction dbTransaction, int topCount, string commandText, IgnoreCaseHashtable arguments)
        {
            return dbAccess.ExecuteDbRecords(dbTransaction, topCount, commandText, arguments);
        }

        /// <summary>
        /// Forwards the DataTable and table name with the current ConnectionString. The
        /// single-table, table-list and UpdateCollection forms each come in connection-string,
        /// isolation-level and transaction variants, and none of the transaction variants takes an
        /// isolation level.
        /// </summary>
        public void SaveAndUpdate(DataTable dataTable, string tableName)
        {
            dbAccess.SaveAndUpdate(ConnectionString, dataTable, tableName);
        }

        public void SaveAndUpdate(DataTable dataTable, string tableName, IsolationLevel isolationLevel)
        {
            dbAccess.SaveAndUpdate(ConnectionString, dataTable, tableName, isolationLevel);
        }

        /// <summary>
        /// The whole list goes to dbAccess in one call, so whether all tables are saved together or
        /// one by one is decided there, not here.
        /// </summary>
        public void SaveAndUpdate(IList<KeyValuePair<string, DataTable>> tableInfos)
        {
            dbAccess.SaveAndUpdate(ConnectionString, tableInfos);
        }

        public void SaveAndUpdate(IList<KeyValuePair<string, DataTable>> tableInfos, IsolationLevel isolationLevel)
        {
            dbAccess.SaveAndUpdate(ConnectionString, tableInfos, isolationLevel);
        }

        public void SaveAndUpdate(DbTransaction dbTransaction, DataTable dataTable, string tableName)
        {
            dbAccess.SaveAndUpdate(dbTransaction, dataTable, tableName);
        }

        public void SaveAndUpdate(DbTransaction dbTransaction, IList<KeyValuePair<string, DataTable>> tableInfos)
        {
            dbAccess.SaveAndUpdate(dbTransaction, tableInfos);
        }

        public void SaveAndUpdate(UpdateCollection updates)
        {
            dbAccess.SaveAndUpdate(ConnectionString, updates);
        }

        public void SaveAndUpdate(DbTransaction dbTransaction, UpdateCollection updates)
        {
            dbAccess.SaveAndUpdate(dbTransaction, updates);
        }

        public void SaveAndUpdate(UpdateCollection updates, IsolationLevel isolationLevel)
        {
            dbAccess.SaveAndUpdate(ConnectionString, updates, isolationLevel);
        }
    }
}
