/*
 * Database access contract in which no call takes a connection string; CreateConnection gives a
 * connection to the fixed target. Each query operation comes in a default form, a form with an
 * IsolationLevel after commandText, and a DbTransaction form, each with positional params object[]
 * or named IgnoreCaseHashtable arguments. ExecuteTable, ExecuteDbRecords and ExecuteDbRecordSchema
 * add topCount forms with the count placed before commandText. SaveAndUpdate writes DataTables or
 * an UpdateCollection back.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Selvirio.Common;

namespace Selvirio.Data
{
    public interface ISingleDbAccess
    {
        /// <summary>
        /// The query overloads here accept a DbTransaction but no DbConnection, so work on this
        /// connection goes through a transaction begun on it with BeginTransaction.
        /// </summary>
        DbConnection CreateConnection();

        /// <summary>
        /// Passing no values after commandText gives an empty arguments array, not null.
        /// </summary>
        object ExecuteScalar(string commandText, params object[] arguments);
        /// <summary>
        /// Given a lone IgnoreCaseHashtable, C# picks this overload over params object[] because
        /// its identity conversion is better; wrap it in an object[] to pass it positionally.
        /// </summary>
        object ExecuteScalar(string commandText, IgnoreCaseHashtable arguments);

        /// <summary>
        /// ExecuteScalar(sql, IsolationLevel.ReadCommitted) binds here rather than to the params
        /// form, since the identity conversion to IsolationLevel beats boxing to object.
        /// </summary>
        object ExecuteScalar(string commandText, IsolationLevel isolationLevel, params object[] arguments);
        object ExecuteScalar(string commandText, IsolationLevel isolationLevel, IgnoreCaseHashtable arguments);

        /// <summary>
        /// Transaction forms take no IsolationLevel; the DbTransaction's level was fixed when it
        /// began.
        /// </summary>
        object ExecuteScalar(DbTransaction dbTransaction, string commandText, params object[] arguments);
        object ExecuteScalar(DbTransaction dbTransaction, string commandText, IgnoreCaseHashtable arguments);

        /// <summary>
        /// ExecuteNonQuery returns void and mirrors ExecuteScalar's six forms.
        /// </summary>
        void ExecuteNonQuery(string commandText, params object[] arguments);
        void ExecuteNonQuery(string commandText, IgnoreCaseHashtable arguments);

        void ExecuteNonQuery(string commandText, IsolationLevel isolationLevel, params object[] arguments);
        void ExecuteNonQuery(string commandText, IsolationLevel isolationLevel, IgnoreCaseHashtable arguments);
        
        void ExecuteNonQuery(DbTransaction dbTransaction, string commandText, params object[] arguments);
        void ExecuteNonQuery(DbTransaction dbTransaction, string commandText, IgnoreCaseHashtable arguments);

        /// <summary>
        /// ExecuteTable's first six forms mirror ExecuteScalar; the topCount forms follow them.
        /// </summary>
        DataTable ExecuteTable(string commandText, params object[] arguments);
        DataTable ExecuteTable(string commandText, IgnoreCaseHashtable arguments);

        DataTable ExecuteTable(string commandText, IsolationLevel isolationLevel, params object[] arguments);
        DataTable ExecuteTable(string commandText, IsolationLevel isolationLevel, IgnoreCaseHashtable arguments);

        DataTable ExecuteTable(DbTransaction dbTransaction, string commandText, params object[] arguments);
        DataTable ExecuteTable(DbTransaction dbTransaction, string commandText, IgnoreCaseHashtable arguments);

        /// <summary>
        /// topCount leads, so ExecuteTable(10, sql) sends a count while ExecuteTable(sql, 10) binds
        /// 10 as a query argument through the first form.
        /// </summary>
        DataTable ExecuteTable(int topCount, string commandText, params object[] arguments);
        DataTable ExecuteTable(int topCount, string commandText, IgnoreCaseHashtable arguments);

        /// <summary>
        /// The isolation level still follows commandText, after the leading count.
        /// </summary>
        DataTable ExecuteTable(int topCount, string commandText, IsolationLevel isolationLevel, params object[] arguments);
        DataTable ExecuteTable(int topCount, string commandText, IsolationLevel isolationLevel, IgnoreCaseHashtable arguments);

        /// <summary>
        /// With a transaction the order is transaction, count, then commandText.
        /// </summary>
        DataTable ExecuteTable(DbTransaction dbTransaction, int topCount, string commandText, params object[] arguments);
        DataTable ExecuteTable(DbTransaction dbTransaction, int topCount, string commandText, IgnoreCaseHashtable arguments);

        /// <summary>
        /// ExecuteTableSchema has the six forms of ExecuteTable that take no topCount.
        /// </summary>
        DataTable ExecuteTableSchema(string commandText, params object[] arguments);
        DataTable ExecuteTableSchema(string commandText, IgnoreCaseHashtable arguments);

        DataTable ExecuteTableSchema(string commandText, IsolationLevel isolationLevel, params object[] arguments);
        DataTable ExecuteTableSchema(string commandText, IsolationLevel isolationLevel, IgnoreCaseHashtable arguments);

        DataTable ExecuteTableSchema(DbTransaction dbTransaction, string commandText, params object[] arguments);
        DataTable ExecuteTableSchema(DbTransaction dbTransaction, string commandText, IgnoreCaseHashtable arguments);

        /// <summary>
        /// ExecuteDbRecord returns a single IgnoreCaseHashtable record in the same six forms.
        /// </summary>
        IgnoreCaseHashtable ExecuteDbRecord(string commandText, params object[] arguments);
        IgnoreCaseHashtable ExecuteDbRecord(string commandText, IgnoreCaseHashtable arguments);

        IgnoreCaseHashtable ExecuteDbRecord(string commandText, IsolationLevel isolationLevel, params object[] arguments);
        IgnoreCaseHashtable ExecuteDbRecord(string commandText, IsolationLevel isolationLevel, IgnoreCaseHashtable arguments);

        IgnoreCaseHashtable ExecuteDbRecord(DbTransaction dbTransaction, string commandText, params object[] arguments);
        IgnoreCaseHashtable ExecuteDbRecord(DbTransaction dbTransaction, string commandText, IgnoreCaseHashtable arguments);

        /// <summary>
        /// ExecuteDbRecords returns a list of records; its six plain forms sit here and its
        /// topCount forms further down.
        /// </summary>
        IList<IgnoreCaseHashtable> ExecuteDbRecords(string commandText, params object[] arguments);
        IList<IgnoreCaseHashtable> ExecuteDbRecords(string commandText, IgnoreCaseHashtable arguments);

        IList<IgnoreCaseHashtable> ExecuteDbRecords(string commandText, IsolationLevel isolationLevel, params object[] arguments);
        IList<IgnoreCaseHashtable> ExecuteDbRecords(string commandText, IsolationLevel isolationLevel, IgnoreCaseHashtable arguments);

        IList<IgnoreCaseHashtable> ExecuteDbRecords(DbTransaction dbTransaction, string commandText, params object[] arguments);
        IList<IgnoreCaseHashtable> ExecuteDbRecords(DbTransaction dbTransaction, string commandText, IgnoreCaseHashtable arguments);

        /// <summary>
        /// ExecuteDbRecordSchema's plain forms are here; unlike in IDbAccess, it also has topCount
        /// forms below.
        /// </summary>
        IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(string commandText, params object[] arguments);
        IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(string commandText, IgnoreCaseHashtable arguments);

        IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(string commandText, IsolationLevel isolationLevel, params object[] arguments);
        /// <summary>
        /// Callers using named arguments must write isolaitonLevel: for this parameter, unlike the
        /// isolationLevel of its positional-argument twin.
        /// </summary>
        IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(string commandText, IsolationLevel isolaitonLevel, IgnoreCaseHashtable arguments);
        
        IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(DbTransaction dbTransaction, string commandText, params object[] arguments);
        IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(DbTransaction dbTransaction, string commandText, IgnoreCaseHashtable arguments);

        /// <summary>
        /// Same leading-count rule as ExecuteTable: ExecuteDbRecords(5, sql) passes a count,
        /// ExecuteDbRecords(sql, 5) a query argument.
        /// </summary>
        IList<IgnoreCaseHashtable> ExecuteDbRecords(int topCount, string commandText, params object[] arguments);
        IList<IgnoreCaseHashtable> ExecuteDbRecords(int topCount, string commandText, IgnoreCaseHashtable arguments);

        IList<IgnoreCaseHashtable> ExecuteDbRecords(int topCount, string commandText, IsolationLevel isolationLevel, params object[] arguments);
        IList<IgnoreCaseHashtable> ExecuteDbRecords(int topCount, string commandText, IsolationLevel isolationLevel, IgnoreCaseHashtable arguments);

        IList<IgnoreCaseHashtable> ExecuteDbRecords(DbTransaction dbTransaction, int topCount, string commandText, params object[] arguments);
        IList<IgnoreCaseHashtable> ExecuteDbRecords(DbTransaction dbTransaction, int topCount, string commandText, IgnoreCaseHashtable arguments);

        IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(int topCount, string commandText, params object[] arguments);
        IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(int topCount, string commandText, IgnoreCaseHashtable arguments);

        IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(int topCount, string commandText, IsolationLevel isolationLevel, params object[] arguments);
        /// <summary>
        /// This parameter is also spelled isolaitonLevel for named arguments.
        /// </summary>
        IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(int topCount, string commandText, IsolationLevel isolaitonLevel, IgnoreCaseHashtable arguments);

        IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(DbTransaction dbTransaction, int topCount, string commandText, params object[] arguments);
        IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(DbTransaction dbTransaction, int topCount, string commandText, IgnoreCaseHashtable arguments);

        /// <summary>
        /// SaveAndUpdate takes the DataTable first and the table name second, and its
        /// IsolationLevel comes last rather than after commandText as in the queries.
        /// </summary>
        void SaveAndUpdate(DataTable dataTable, string tableName);
        void SaveAndUpdate(DataTable dataTable, string tableName, IsolationLevel isolationLevel);
        /// <summary>
        /// The list of name-table pairs keeps the caller's order and may hold the same key more
        /// than once, which a dictionary would not allow.
        /// </summary>
        void SaveAndUpdate(IList<KeyValuePair<string, DataTable>> tableInfos);
        void SaveAndUpdate(IList<KeyValuePair<string, DataTable>> tableInfos, IsolationLevel isolationLevel);
        /// <summary>
        /// Transaction forms put the DbTransaction first, matching the query overloads.
        /// </summary>
        void SaveAndUpdate(DbTransaction dbTransaction, DataTable dataTable, string tableName);
        void SaveAndUpdate(DbTransaction dbTransaction, IList<KeyValuePair<string, DataTable>> tableInfos);

        /// <summary>
        /// UpdateCollection forms come in default, transaction and trailing-IsolationLevel
        /// variants.
        /// </summary>
        void SaveAndUpdate(UpdateCollection updates);
        void SaveAndUpdate(DbTransaction dbTransaction, UpdateCollection updates);
        void SaveAndUpdate(UpdateCollection updates, IsolationLevel isolationLevel);
    }

    /// <summary>
    /// 列值验证处理方法定义.
    /// </summary>
    public delegate void ValidationHandler(DataColumn column, object value);

    /// <summary>
    /// 数据表更新事件.
    /// </summary>
    public delegate void SourceEventHandler(object sender, SourceEventArgs e);
    /// <summary>
    /// 数据表行处理事件.
    /// </summary>
    public delegate void SourceRowEventHandler(object sender, SourceRowEventArgs e);
    /// <summary>
    /// 数据表单单元格处理事件.
    /// </summary>
    public delegate void SourceCellEventHandler(object sender, SourceCellEventArges e);
    /// <summary>
    /// 数据表保存事件.
    /// </summary>
    public delegate void SourceCommitEventHandler(object sender, SourceCommitEventArgs e);
    /// <summary>
    /// 查找表事件.
    /// </summary>
    public delegate void LookupResultEventHandler(object sender, LookupEventArges e);
}
