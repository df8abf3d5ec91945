/*
 * Declares the data-access contract: running commands that return a scalar, nothing, a DataTable,
 * hashtable records or DbRecordInstances, saving DataTable changes back, and reading or altering
 * table and field structure. Most operations come in overloads that differ only in how the
 * transaction is supplied: none given, an explicit IsolationLevel, or a DbTransaction passed in by
 * the caller. Command arguments are given either as a positional params array or as an
 * IgnoreCaseHashtable. CreateConnection is the only member that hands a raw connection to the
 * caller.
 */
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using log4net;
using Furious.Common;

namespace Furious.Data
{
    /// <summary>
    /// 定义了可自动管理一个连接和一个事务的数据访问协议
    /// </summary>
    [Furious.Authentication.SessionContextFactory]
    public interface ISingleDbAccess
    {
        /// <summary>
        /// Returns a DbConnection to the caller. One way to get a DbTransaction for the overloads
        /// that accept one is to open this connection and call BeginTransaction on it. The
        /// interface has no commit or rollback member, so those calls stay with whoever began the
        /// transaction.
        /// </summary>
        DbConnection CreateConnection();

        /// <summary>
        /// 执行数据库命令并返回第一行第一列数据
        /// </summary>
        /// <param name="commandText">命令文本</param>
        /// <param name="arguments">参数</param>
        /// <returns></returns>
        object ExecuteScalar(string commandText, params object[] arguments);
        /// <summary>
        /// Same call, but the arguments come as an IgnoreCaseHashtable instead of a positional
        /// params array; the params form lets values be listed inline, e.g. ExecuteScalar(sql, id,
        /// name).
        /// </summary>
        object ExecuteScalar(string commandText, IgnoreCaseHashtable arguments);
        /// <summary>
        /// Lets the caller choose the IsolationLevel for this one call instead of the one the plain
        /// overloads use.
        /// </summary>
        object ExecuteScalar(string commandText, IsolationLevel isolationLevel, params object[] arguments);
        object ExecuteScalar(string commandText, IsolationLevel isolationLevel, IgnoreCaseHashtable arguments);
        /// <summary>
        /// Runs inside a DbTransaction supplied by the caller, so several calls across these
        /// methods can belong to one unit of work that the caller commits or rolls back as a whole.
        /// </summary>
        object ExecuteScalar(DbTransaction dbTransaction, string commandText, params object[] arguments);
        object ExecuteScalar(DbTransaction dbTransaction, string commandText, IgnoreCaseHashtable arguments);

        /// <summary>
        /// 执行数据库命令(无返回数据)
        /// </summary>
        /// <param name="commandText">命令文本</param>
        /// <param name="arguments">参数</param>
        void ExecuteNonQuery(string commandText, params object[] arguments);
        void ExecuteNonQuery(string commandText, IgnoreCaseHashtable arguments);
        /// <summary>
        /// Has the same isolation-level and transaction variants as ExecuteScalar; the return type
        /// is void, so no affected-row count reaches the caller.
        /// </summary>
        void ExecuteNonQuery(string commandText, IsolationLevel isolationLevel, params object[] arguments);
        void ExecuteNonQuery(string commandText, IsolationLevel isolationLevel, IgnoreCaseHashtable arguments);
        /// <summary>
        /// 以事务形式执行命令(无返回数据)
        /// </summary>
        /// <param name="dbTransaction">数据库事务</param>
        /// <param name="commandText">命令文本</param>
        /// <param name="arguments">参数</param>
        void ExecuteNonQuery(DbTransaction dbTransaction, string commandText, params object[] arguments);
        void ExecuteNonQuery(DbTransaction dbTransaction, string commandText, IgnoreCaseHashtable arguments);

        /// <summary>
        /// 执行命令返回数据表
        /// </summary>
        /// <param name="commandText">命令文本</param>
        /// <param name="arguments">参数</param>
        /// <returns>由命令检索的查询数据</returns>
        DataTable ExecuteTable(string commandText, params object[] arguments);
        DataTable ExecuteTable(string commandText, IgnoreCaseHashtable arguments);
        DataTable ExecuteTable(string commandText, IsolationLevel isolationLevel, params object[] arguments);
        DataTable ExecuteTable(string commandText, IsolationLevel isolationLevel, IgnoreCaseHashtable arguments);
        /// <summary>
        /// In the transaction overloads, reads run in the same transaction as earlier writes, so
        /// they can see changes that are not yet committed.
        /// </summary>
        DataTable ExecuteTable(DbTransaction dbTransaction, string commandText, params object[] arguments);
        DataTable ExecuteTable(DbTransaction dbTransaction, string commandText, IgnoreCaseHashtable arguments);

        /// <summary>
        /// Mirrors ExecuteTable overload for overload and also returns a DataTable.
        /// </summary>
        DataTable ExecuteTableSchema(string commandText, params object[] arguments);
        DataTable ExecuteTableSchema(string commandText, IgnoreCaseHashtable arguments);
        DataTable ExecuteTableSchema(string commandText, IsolationLevel isolationLevel, params object[] arguments);
        DataTable ExecuteTableSchema(string commandText, IsolationLevel isolationLevel, IgnoreCaseHashtable arguments);
        DataTable ExecuteTableSchema(DbTransaction dbTransaction, string commandText, params object[] arguments);
        DataTable ExecuteTableSchema(DbTransaction dbTransaction, string commandText, IgnoreCaseHashtable arguments);

        /// <summary>
        /// Returns one record as an IgnoreCaseHashtable rather than a table; it is the
        /// single-record counterpart of ExecuteDbRecords.
        /// </summary>
        IgnoreCaseHashtable ExecuteDbRecord(string commandText, params object[] arguments);
        IgnoreCaseHashtable ExecuteDbRecord(string commandText, IgnoreCaseHashtable arguments);
        IgnoreCaseHashtable ExecuteDbRecord(string commandText, IsolationLevel isolationLevel, params object[] arguments);
        IgnoreCaseHashtable ExecuteDbRecord(string commandText, IsolationLevel isolationLevel, IgnoreCaseHashtable arguments);
        IgnoreCaseHashtable ExecuteDbRecord(DbTransaction dbTransaction, string commandText, params object[] arguments);
        IgnoreCaseHashtable ExecuteDbRecord(DbTransaction dbTransaction, string commandText, IgnoreCaseHashtable arguments);

        /// <summary>
        /// Returns one IgnoreCaseHashtable per record in an IList, so callers pick rows by position
        /// and fields by key.
        /// </summary>
        IList<IgnoreCaseHashtable> ExecuteDbRecords(string commandText, params object[] arguments);
        IList<IgnoreCaseHashtable> ExecuteDbRecords(string commandText, IgnoreCaseHashtable arguments);
        IList<IgnoreCaseHashtable> ExecuteDbRecords(string commandText, IsolationLevel isolationLevel, params object[] arguments);
        IList<IgnoreCaseHashtable> ExecuteDbRecords(string commandText, IsolationLevel isolationLevel, IgnoreCaseHashtable arguments);
        IList<IgnoreCaseHashtable> ExecuteDbRecords(DbTransaction dbTransaction, string commandText, params object[] arguments);
        IList<IgnoreCaseHashtable> ExecuteDbRecords(DbTransaction dbTransaction, string commandText, IgnoreCaseHashtable arguments);

        /// <summary>
        /// Has the same signature shape and return type as ExecuteDbRecords.
        /// </summary>
        IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(string commandText, params object[] arguments);
        IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(string commandText, IgnoreCaseHashtable arguments);
        IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(string commandText, IsolationLevel isolationLevel, params object[] arguments);
        IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(string commandText, IsolationLevel isolaitonLevel,IgnoreCaseHashtable arguments);
        IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(DbTransaction dbTransaction, string commandText, params object[] arguments);
        IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(DbTransaction dbTransaction, string commandText, IgnoreCaseHashtable arguments);
        
        /// <summary>
        /// Returns a DbRecordInstances and has the same six overloads as the other families, listed
        /// in a different order.
        /// </summary>
        DbRecordInstances ExecuteDbRecordInstances(string commandText, params object[] arguments);
        DbRecordInstances ExecuteDbRecordInstances(string commandText, IsolationLevel isolationLevel, params object[] arguments);

        DbRecordInstances ExecuteDbRecordInstances(string commandText, IgnoreCaseHashtable arguments);
        DbRecordInstances ExecuteDbRecordInstances(string commandText, IsolationLevel isolationLevel, IgnoreCaseHashtable arguments);

        DbRecordInstances ExecuteDbRecordInstances(DbTransaction dbTransaction, string commandText, params object[] arguments);
        DbRecordInstances ExecuteDbRecordInstances(DbTransaction dbTransaction, string commandText, IgnoreCaseHashtable arguments);

        #region SaveAndUpdate
        /// <summary>
        /// Save changes in a single DataTable to the database. 
        /// </summary>
        /// <param name="dataTable">The DataTable containing the row changes</param>
        /// <param name="tableName">The Name of the table to inser or update</param>
        void SaveAndUpdate(DataTable dataTable, string tableName);
        /// <summary>
        /// Same save, with an explicit IsolationLevel.
        /// </summary>
        void SaveAndUpdate(DataTable dataTable, string tableName, IsolationLevel isolationLevel);

        /// <summary>
        /// Save changes in a collection of DataTables to the database, each paired with its database table name
        /// </summary>
        /// <param name="tableInfos">A collection of table names and DataTables containing the row changes</param>
        void SaveAndUpdate(IList<KeyValuePair<string,DataTable>> tableInfos);
        /// <summary>
        /// In each pair, Key is the database table name and Value is the DataTable holding the row
        /// changes. This is the reverse of the (dataTable, tableName) argument order in the
        /// single-table overload.
        /// </summary>
        void SaveAndUpdate(IList<KeyValuePair<string, DataTable>> tableInfos,IsolationLevel isolationLevel);
        /// <summary>
        /// The DbTransaction comes first, as elsewhere in this interface, so the save joins work
        /// the caller has already done in that transaction.
        /// </summary>
        void SaveAndUpdate(DbTransaction dbTransaction, DataTable dataTable, string tableName);
        void SaveAndUpdate(DbTransaction dbTransaction, IList<KeyValuePair<string, DataTable>> tableInfos);
        /// <summary>
        /// UpdateCollection is another way to pass the changes to save, with the same plain,
        /// transaction and isolation-level variants.
        /// </summary>
        void SaveAndUpdate(UpdateCollection updates);
        void SaveAndUpdate(DbTransaction dbTransaction, UpdateCollection updates);
        void SaveAndUpdate(UpdateCollection updates, IsolationLevel isolationLevel);
        #endregion

        /// <summary>
        /// Get the list of tables inside the database
        /// </summary>
        /// <param name="tableNameFilter">The name of the tables to be listed</param>
        IList<string> GetDatabaseTables(string tableNameFilter);
        
        /// <summary>
        /// Takes the same deleteField flag as UpdateTable. From here on, the structure members
        /// offer only a plain form and a DbTransaction form, with no IsolationLevel form.
        /// </summary>
        void Initialize(TableInfo tableInfo, bool deleteField);
        void Initialize(DbTransaction transaction, TableInfo tableInfo, bool deleteField);

        void CreateField(FieldInfo fieldInfo);
        void CreateField(DbTransaction transaction, FieldInfo fieldInfo);

        void CreateTable(TableInfo tableInfo);
        void CreateTable(DbTransaction transaction,TableInfo tableInfo);

        void DeleteField(FieldInfo fieldInfo);
        void DeleteField(DbTransaction transaction, FieldInfo fieldInfo);

        void DeleteTable(TableInfo tableInfo);
        void DeleteTable(DbTransaction transaction, TableInfo tableInfo);

        /// <summary>
        /// tableInfo -> newTable
        /// </summary>
        void UpdateTable(TableInfo tableInfo, TableInfo newTable, bool deleteField);
        /// <summary>
        /// Takes the same old and new TableInfo pair and deleteField flag as the plain form, with
        /// the DbTransaction first.
        /// </summary>
        void UpdateTable(DbTransaction transaction, TableInfo tableInfo, TableInfo newTable, bool deleteField);

        void UpdateField(FieldInfo fieldInfo, FieldInfo newField);
        void UpdateField(DbTransaction transaction, FieldInfo fieldInfo, FieldInfo newField);

        /// <summary>
        /// Renaming takes the existing description plus only the new name. UpdateTable and
        /// UpdateField instead take a whole new TableInfo or FieldInfo.
        /// </summary>
        void RenameTable(TableInfo tableInfo, string newName);
        void RenameTable(DbTransaction transaction,TableInfo tableInfo, string newName);

        void RenameField(FieldInfo fieldInfo, string newName);
        void RenameField(DbTransaction transaction, FieldInfo fieldInfo, string newName);

        /// <summary>
        /// The readFields flag is passed through to the implementation. ReadFields below returns
        /// one table's fields as a FieldCollection.
        /// </summary>
        IList<TableInfo> ReadTables(bool readFields);
        IList<TableInfo> ReadTables(DbTransaction transaction, bool readFields);

        FieldCollection ReadFields(TableInfo tableInfo);
        FieldCollection ReadFields(DbTransaction transaction,TableInfo tableInfo);
    }
}
