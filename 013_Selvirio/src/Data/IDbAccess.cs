/*
 * Database access contract in which most operations can be addressed four ways: by connection
 * string, by connection string plus an IsolationLevel, by an open DbTransaction, or by a caller's
 * DbConnection. Each form then takes query arguments either positionally as params object[] or by
 * name in an IgnoreCaseHashtable. ExecuteTable and ExecuteDbRecords add variants with a topCount
 * placed before commandText. Results come back as a scalar, nothing, a DataTable, one
 * IgnoreCaseHashtable record or a list of them, while SaveAndUpdate writes DataTables back.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Selvirio.Common;

namespace Selvirio.Data
{
    public interface IDbAccess
    {
        /// <summary>
        /// DbConnection is IDisposable, so whoever holds the returned connection should dispose it;
        /// it can be passed to the DbConnection overloads below.
        /// </summary>
        DbConnection CreateConnection(string connectionString);
        /// <summary>
        /// With params, a call lists values directly, as ExecuteScalar(cs, sql, 5, "x"), and a call
        /// with no values after commandText gets an empty array, not null.
        /// </summary>
        object ExecuteScalar(string connectionString, string commandText, params object[] arguments);
        /// <summary>
        /// ExecuteScalar(cs, sql, IsolationLevel.Serializable) binds here rather than to the form
        /// above, because the identity conversion to IsolationLevel beats boxing it to object; a
        /// level right after commandText is never taken as a query argument.
        /// </summary>
        object ExecuteScalar(string connectionString, string commandText, IsolationLevel isolationLevel, params object[] arguments);
        /// <summary>
        /// Transaction forms take no IsolationLevel; a DbTransaction's level is fixed when it is
        /// begun, and its Connection property names the connection it belongs to.
        /// </summary>
        object ExecuteScalar(DbTransaction dbTransaction, string commandText, params object[] arguments);
        object ExecuteScalar(DbConnection dbConnection, string commandText, params object[] arguments);
        /// <summary>
        /// When the only value after commandText is an IgnoreCaseHashtable, C# picks this overload
        /// over the params one, since identity conversion beats conversion to object; wrap the
        /// hashtable in an explicit object[] to send it positionally.
        /// </summary>
        object ExecuteScalar(string connectionString, string commandText, IgnoreCaseHashtable arguments);
        object ExecuteScalar(string connectionString, string commandText, IsolationLevel isolationLevel, IgnoreCaseHashtable arguments);
        object ExecuteScalar(DbTransaction dbTransaction, string commandText, IgnoreCaseHashtable arguments);
        object ExecuteScalar(DbConnection dbConnection, string commandText, IgnoreCaseHashtable arguments);

        /// <summary>
        /// ExecuteNonQuery returns void, so no row count reaches the caller; its eight overloads
        /// mirror ExecuteScalar's addressing and argument forms one for one.
        /// </summary>
        void ExecuteNonQuery(string connectionString, string commandText, params object[] arguments);
        void ExecuteNonQuery(string connectionString, string commandText, IsolationLevel isolationLevel, params object[] arguments);
        void ExecuteNonQuery(DbTransaction dbTransaction, string commandText, params object[] arguments);
        void ExecuteNonQuery(DbConnection dbConnection, string commandText, params object[] arguments);
        void ExecuteNonQuery(string connectionString, string commandText, IgnoreCaseHashtable arguments);
        void ExecuteNonQuery(string connectionString, string commandText, IsolationLevel isolationLevel, IgnoreCaseHashtable arguments);
        void ExecuteNonQuery(DbTransaction dbTransaction, string commandText, IgnoreCaseHashtable arguments);
        void ExecuteNonQuery(DbConnection dbConnection, string commandText, IgnoreCaseHashtable arguments);

        DataTable ExecuteTable(string connectionString, string commandText, params object[] arguments);
        /// <summary>
        /// topCount comes before commandText, so ExecuteTable(cs, 10, sql) passes a count while
        /// ExecuteTable(cs, sql, 10) binds 10 as a query argument through the form above;
        /// IDbFactory.BuildSelectCommandWithTopLimit takes the same text and count pair.
        /// </summary>
        DataTable ExecuteTable(string connectionString, int topCount, string commandText, params object[] arguments);
        DataTable ExecuteTable(string connectionString, string commandText, IsolationLevel isolationLevel, params object[] arguments);
        DataTable ExecuteTable(string connectionString, int topCount, string commandText, IsolationLevel isolationLevel, params object[] arguments);

        /// <summary>
        /// Transaction and connection forms of ExecuteTable each come with and without topCount,
        /// and none of them takes an IsolationLevel.
        /// </summary>
        DataTable ExecuteTable(DbTransaction dbTransaction, string commandText, params object[] arguments);
        DataTable ExecuteTable(DbTransaction dbTransaction, int topCount, string commandText, params object[] arguments);

        DataTable ExecuteTable(DbConnection dbConnection, string commandText, params object[] arguments);
        DataTable ExecuteTable(DbConnection dbConnection, int topCount, string commandText, params object[] arguments);

        /// <summary>
        /// The IgnoreCaseHashtable forms repeat the same eight addressing and topCount shapes as
        /// the positional ones above.
        /// </summary>
        DataTable ExecuteTable(string connectionString, string commandText, IgnoreCaseHashtable arguments);
        DataTable ExecuteTable(string connectionString, int topCount, string commandText, IgnoreCaseHashtable arguments);
        DataTable ExecuteTable(string connectionString, string commandText, IsolationLevel isolationLevel, IgnoreCaseHashtable arguments);
        DataTable ExecuteTable(string connectionString, int topCount, string commandText, IsolationLevel isolationLevel, IgnoreCaseHashtable arguments);

        DataTable ExecuteTable(DbTransaction dbTransaction, string commandText, IgnoreCaseHashtable arguments);
        DataTable ExecuteTable(DbTransaction dbTransaction, int topCount, string commandText, IgnoreCaseHashtable arguments);

        DataTable ExecuteTable(DbConnection dbConnection, string commandText, IgnoreCaseHashtable arguments);
        DataTable ExecuteTable(DbConnection dbConnection, int topCount, string commandText, IgnoreCaseHashtable arguments);

        /// <summary>
        /// ExecuteTableSchema has the same eight addressing and argument forms as ExecuteTable but
        /// no topCount variants.
        /// </summary>
        DataTable ExecuteTableSchema(string connectionString, string commandText, params object[] arguments);
        DataTable ExecuteTableSchema(string connectionString, string commandText, IsolationLevel isolationLevel, params object[] arguments);

        DataTable ExecuteTableSchema(DbTransaction dbTransaction, string commandText, params object[] arguments);
        DataTable ExecuteTableSchema(DbConnection dbConnection, string commandText, params object[] arguments);

        DataTable ExecuteTableSchema(string connectionString, string commandText, IgnoreCaseHashtable arguments);
        DataTable ExecuteTableSchema(string connectionString, string commandText, IsolationLevel isolationLevel, IgnoreCaseHashtable arguments);

        DataTable ExecuteTableSchema(DbTransaction dbTransaction, string commandText, IgnoreCaseHashtable arguments);
        DataTable ExecuteTableSchema(DbConnection dbConnection, string commandText, IgnoreCaseHashtable arguments);

        /// <summary>
        /// ExecuteDbRecord returns one IgnoreCaseHashtable instead of a table, in the same eight
        /// forms and with no topCount.
        /// </summary>
        IgnoreCaseHashtable ExecuteDbRecord(string connectionString, string commandText, params object[] arguments);
        IgnoreCaseHashtable ExecuteDbRecord(string connectionString, string commandText, IsolationLevel isolationLevel, params object[] arguments);
        IgnoreCaseHashtable ExecuteDbRecord(DbTransaction dbTransaction, string commandText, params object[] arguments);
        IgnoreCaseHashtable ExecuteDbRecord(DbConnection dbConnection, string commandText, params object[] arguments);

        IgnoreCaseHashtable ExecuteDbRecord(string connectionString, string commandText, IgnoreCaseHashtable arguments);
        IgnoreCaseHashtable ExecuteDbRecord(string connectionString, string commandText, IsolationLevel isolationLevel, IgnoreCaseHashtable arguments);
        IgnoreCaseHashtable ExecuteDbRecord(DbTransaction dbTransaction, string commandText, IgnoreCaseHashtable arguments);
        IgnoreCaseHashtable ExecuteDbRecord(DbConnection dbConnection, string commandText, IgnoreCaseHashtable arguments);

        /// <summary>
        /// ExecuteDbRecords returns a list of IgnoreCaseHashtable records and, like ExecuteTable,
        /// has topCount variants for the connection-string, transaction and connection forms.
        /// </summary>
        IList<IgnoreCaseHashtable> ExecuteDbRecords(string connectionString, string commandText, params object[] arguments);
        IList<IgnoreCaseHashtable> ExecuteDbRecords(string connectionString, int topCount, string commandText, params object[] arguments);
        /// <summary>
        /// Among positional ExecuteDbRecords forms, only this one pairs a connection string with an
        /// IsolationLevel, and it requires topCount; ExecuteDbRecords(cs, sql,
        /// IsolationLevel.Serializable) therefore binds the level as a query argument through the
        /// first form.
        /// </summary>
        IList<IgnoreCaseHashtable> ExecuteDbRecords(string connectionString, int topCount, string commandText, IsolationLevel isolationLevel, params object[] arguments);
        IList<IgnoreCaseHashtable> ExecuteDbRecords(DbTransaction dbTransaction, string commandText, params object[] arguments);
        IList<IgnoreCaseHashtable> ExecuteDbRecords(DbTransaction dbTransaction, int topCount, string commandText, params object[] arguments);
        IList<IgnoreCaseHashtable> ExecuteDbRecords(DbConnection dbConnection, string commandText, params object[] arguments);
        IList<IgnoreCaseHashtable> ExecuteDbRecords(DbConnection dbConnection, int topCount, string commandText, params object[] arguments);

        IList<IgnoreCaseHashtable> ExecuteDbRecords(string connectionString, string commandText, IgnoreCaseHashtable arguments);
        IList<IgnoreCaseHashtable> ExecuteDbRecords(string connectionString, int topCount, string commandText, IgnoreCaseHashtable arguments);
        IList<IgnoreCaseHashtable> ExecuteDbRecords(string connectionString, string commandText, IsolationLevel isolationLevel, IgnoreCaseHashtable arguments);
        IList<IgnoreCaseHashtable> ExecuteDbRecords(string connectionString, int topCount, string commandText, IsolationLevel isolationLevel, IgnoreCaseHashtable arguments);
        IList<IgnoreCaseHashtable> ExecuteDbRecords(DbTransaction dbTransaction, string commandText, IgnoreCaseHashtable arguments);
        IList<IgnoreCaseHashtable> ExecuteDbRecords(DbTransaction dbTransaction, int topCount, string commandText, IgnoreCaseHashtable arguments);
        IList<IgnoreCaseHashtable> ExecuteDbRecords(DbConnection dbConnection, string commandText, IgnoreCaseHashtable arguments);
        IList<IgnoreCaseHashtable> ExecuteDbRecords(DbConnection dbConnection, int topCount, string commandText, IgnoreCaseHashtable arguments);

        /// <summary>
        /// ExecuteDbRecordSchema returns a list of records in the same eight forms as
        /// ExecuteDbRecord, with no topCount.
        /// </summary>
        IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(string connectionString, string commandText, params object[] arguments);
        IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(string connectionString, string commandText, IsolationLevel isolationLevel, params object[] arguments);
        IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(DbTransaction dbTransaction, string commandText, params object[] arguments);
        IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(DbConnection dbConnection, string commandText, params object[] arguments);

        IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(string connectionString, string commandText, IgnoreCaseHashtable arguments);
        IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(string connectionString, string commandText, IsolationLevel isolationLevel, IgnoreCaseHashtable arguments);
        IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(DbTransaction dbTransaction, string commandText, IgnoreCaseHashtable arguments);
        IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(DbConnection dbConnection, string commandText, IgnoreCaseHashtable arguments);

        /// <summary>
        /// SaveAndUpdate has no DbConnection form, and its IsolationLevel goes last, after
        /// tableName, rather than after commandText as in the reads.
        /// </summary>
        void SaveAndUpdate(string connectionString, DataTable dataTable, string tableName);
        void SaveAndUpdate(DbTransaction dbTransaction, DataTable dataTable, string tableName);
        void SaveAndUpdate(string connectionString, DataTable dataTable, string tableName, IsolationLevel isolationLevel);
        /// <summary>
        /// A list of name-table pairs keeps the caller's order and, unlike a dictionary, allows the
        /// same string key more than once.
        /// </summary>
        void SaveAndUpdate(string connectionString, IList<KeyValuePair<string, DataTable>> tableInfos);
        void SaveAndUpdate(DbTransaction dbTransaction, IList<KeyValuePair<string, DataTable>> tableInfos);
        void SaveAndUpdate(string connectionString, IList<KeyValuePair<string, DataTable>> tableInfos, IsolationLevel isolationLevel);
        /// <summary>
        /// UpdateCollection forms offer the same three choices: connection string, connection
        /// string with a trailing IsolationLevel, or a DbTransaction.
        /// </summary>
        void SaveAndUpdate(string connectionString, UpdateCollection updates);
        void SaveAndUpdate(DbTransaction dbTransaction, UpdateCollection updates);
        void SaveAndUpdate(string connectionString, UpdateCollection updates, IsolationLevel isolationLevel);
    }
}
