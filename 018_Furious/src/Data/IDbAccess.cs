/*
 * Declares database access in two parts: query and save calls, then schema upkeep on tables and
 * fields. Each query kind has eight overloads, crossing four ways to reach the database
 * (connection string, connection string with IsolationLevel, DbTransaction, DbConnection) with two
 * ways to pass arguments (a params object array or an IgnoreCaseHashtable). SaveAndUpdate and the
 * schema calls each use a narrower set of three. The schema members, with GetDatabaseTables,
 * repeat IDbFactory's signatures one for one, so keeping the two interfaces alike means editing
 * both.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Furious.Authentication;
using Furious.Common;

namespace Furious.Data
{
    /// <summary>
    /// The attribute sits on the interface itself, whereas ISessionManager places it on individual
    /// methods.
    /// </summary>
    [SessionContextFactory()]
    public interface IDbAccess
    {
        /// <summary>
        /// Its DbConnection result can feed the connection overloads below, or BeginTransaction for
        /// the DbTransaction ones.
        /// </summary>
        DbConnection CreateConnection(string connectionString);

        /// <summary>
        /// ExecuteScalar starts the eight-overload pattern that every query kind below repeats in
        /// the same order: connection string, connection string plus IsolationLevel, DbTransaction,
        /// DbConnection, first with params object[] and then again with IgnoreCaseHashtable.
        /// IsolationLevel appears only beside a connection string; a DbTransaction carries its own
        /// IsolationLevel property. The result is a single object.
        /// </summary>
        object ExecuteScalar(string connectionString, string commandText, params object[] arguments);

        /// <summary>
        /// If the first value after commandText is an IsolationLevel, or the literal 0, which
        /// converts implicitly to any enum, the call binds here rather than to the params form, so
        /// that value is taken as the isolation level and not sent as a query argument; cast it to
        /// object or wrap the values in an object array to send it. The same holds in every group
        /// below.
        /// </summary>
        object ExecuteScalar(string connectionString, string commandText, IsolationLevel isolationLevel, params object[] arguments);

        object ExecuteScalar(DbTransaction dbTransaction, string commandText, params object[] arguments);

        object ExecuteScalar(DbConnection dbConnection, string commandText, params object[] arguments);

        /// <summary>
        /// An IgnoreCaseHashtable passed alone binds here, since an exact type match beats
        /// conversion to object; a value whose static type is object binds to the params form
        /// instead, as one positional argument.
        /// </summary>
        object ExecuteScalar(
            string connectionString, string commandText, IgnoreCaseHashtable arguments);

        object ExecuteScalar(
            string connectionString, string commandText, IsolationLevel isolationLevel, IgnoreCaseHashtable arguments);

        object ExecuteScalar(DbTransaction dbTransaction, string commandText, IgnoreCaseHashtable arguments);

        object ExecuteScalar(DbConnection dbConnection, string commandText, IgnoreCaseHashtable arguments);

        /// <summary>
        /// Same eight shapes as ExecuteScalar, but void, so callers get no affected-row count back.
        /// </summary>
        void ExecuteNonQuery(string connectionString, string commandText, params object[] arguments);

        void ExecuteNonQuery(string connectionString, string commandText, IsolationLevel isolationLevel, params object[] arguments);

        void ExecuteNonQuery(DbTransaction dbTransaction, string commandText, params object[] arguments);

        void ExecuteNonQuery(DbConnection dbConnection, string commandText, params object[] arguments);

        void ExecuteNonQuery(
            string connectionString, string commandText, IgnoreCaseHashtable arguments);

        void ExecuteNonQuery(
            string connectionString, string commandText, IsolationLevel isolationLevel, IgnoreCaseHashtable arguments);

        void ExecuteNonQuery(DbTransaction dbTransaction, string commandText, IgnoreCaseHashtable arguments);

        void ExecuteNonQuery(DbConnection dbConnection, string commandText, IgnoreCaseHashtable arguments);

        /// <summary>
        /// Same eight shapes, returning a DataTable.
        /// </summary>
        DataTable ExecuteTable(
            string connectionString, string commandText, params object[] arguments);

        DataTable ExecuteTable(
            string connectionString, string commandText, IsolationLevel isolationLevel, params object[] arguments);

        DataTable ExecuteTable(DbTransaction dbTransaction, string commandText, params object[] arguments);

        DataTable ExecuteTable(DbConnection dbConnection, string commandText, params object[] arguments);

        DataTable ExecuteTable(
            string connectionString, string commandText, IgnoreCaseHashtable arguments);

        DataTable ExecuteTable(
            string connectionString, string commandText, IsolationLevel isolationLevel, IgnoreCaseHashtable arguments);

        DataTable ExecuteTable(DbTransaction dbTransaction, string commandText, IgnoreCaseHashtable arguments);

        DataTable ExecuteTable(DbConnection dbConnection, string commandText, IgnoreCaseHashtable arguments);

        /// <summary>
        /// Repeats ExecuteTable's eight parameter lists exactly and differs only in name, so the
        /// compiler cannot choose between the two by arguments.
        /// </summary>
        DataTable ExecuteTableSchema(string connectionString, string commandText, params object[] arguments);

        DataTable ExecuteTableSchema(string connectionString, string commandText, IsolationLevel isolationLevel, params object[] arguments);

        DataTable ExecuteTableSchema(DbTransaction dbTransaction, string commandText, params object[] arguments);

        DataTable ExecuteTableSchema(DbConnection dbConnection, string commandText, params object[] arguments);

        DataTable ExecuteTableSchema(
            string connectionString, string commandText, IgnoreCaseHashtable arguments);

        DataTable ExecuteTableSchema(
            string connectionString, string commandText, IsolationLevel isolationLevel, IgnoreCaseHashtable arguments);

        DataTable ExecuteTableSchema(DbTransaction dbTransaction, string commandText, IgnoreCaseHashtable arguments);

        DataTable ExecuteTableSchema(
            DbConnection dbConnection, string commandText, IgnoreCaseHashtable arguments);

        /// <summary>
        /// Returns one IgnoreCaseHashtable, the same type used for keyed arguments, so a returned
        /// record can be passed as the arguments of a later call.
        /// </summary>
        IgnoreCaseHashtable ExecuteDbRecord(string connectionString, string commandText, params object[] arguments);

        IgnoreCaseHashtable ExecuteDbRecord(string connectionString, string commandText, IsolationLevel isolationLevel, params object[] arguments);

        IgnoreCaseHashtable ExecuteDbRecord(DbTransaction dbTransaction, string commandText, params object[] arguments);

        IgnoreCaseHashtable ExecuteDbRecord(DbConnection dbConnection, string commandText, params object[] arguments);

        IgnoreCaseHashtable ExecuteDbRecord(
            string connectionString, string commandText, IgnoreCaseHashtable arguments);

        IgnoreCaseHashtable ExecuteDbRecord(
            string connectionString, string commandText, IsolationLevel isolationLevel, IgnoreCaseHashtable arguments);

        IgnoreCaseHashtable ExecuteDbRecord(DbTransaction dbTransaction, string commandText, IgnoreCaseHashtable arguments);

        IgnoreCaseHashtable ExecuteDbRecord(DbConnection dbConnection, string commandText, IgnoreCaseHashtable arguments);

        /// <summary>
        /// Same eight shapes, returning an IList of that record type.
        /// </summary>
        IList<IgnoreCaseHashtable> ExecuteDbRecords(string connectionString, string commandText, params object[] arguments);

        IList<IgnoreCaseHashtable> ExecuteDbRecords(string connectionString, string commandText, IsolationLevel isolationLevel, params object[] arguments);

        IList<IgnoreCaseHashtable> ExecuteDbRecords(DbTransaction dbTransaction, string commandText, params object[] arguments);

        IList<IgnoreCaseHashtable> ExecuteDbRecords(DbConnection dbConnection, string commandText, params object[] arguments);

        IList<IgnoreCaseHashtable> ExecuteDbRecords(
            string connectionString, string commandText, IgnoreCaseHashtable arguments);

        IList<IgnoreCaseHashtable> ExecuteDbRecords(
            string connectionString, string commandText, IsolationLevel isolationLevel, IgnoreCaseHashtable arguments);

        IList<IgnoreCaseHashtable> ExecuteDbRecords(DbTransaction dbTransaction, string commandText, IgnoreCaseHashtable arguments);

        IList<IgnoreCaseHashtable> ExecuteDbRecords(DbConnection dbConnection, string commandText, IgnoreCaseHashtable arguments);

        /// <summary>
        /// Same parameter lists and return type as ExecuteDbRecords; only the name differs.
        /// </summary>
        IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(
            string connectionString, string commandText, params object[] arguments);

        IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(
            string connectionString, string commandText, IsolationLevel isolationLevel, params object[] arguments);

        IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(DbTransaction dbTransaction, string commandText, params object[] arguments);

        IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(DbConnection dbConnection, string commandText, params object[] arguments);

        IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(
            string connectionString, string commandText, IgnoreCaseHashtable arguments);

        IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(
            string connectionString, string commandText, IsolationLevel isolationLevel, IgnoreCaseHashtable arguments);

        IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(DbTransaction dbTransaction, string commandText, IgnoreCaseHashtable arguments);

        IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(DbConnection dbConnection, string commandText, IgnoreCaseHashtable arguments);

        /// <summary>
        /// Same eight shapes, returning DbRecordInstances instead of a list.
        /// </summary>
        DbRecordInstances ExecuteDbRecordInstances(
            string connectionString, string commandText, params object[] arguments);

        DbRecordInstances ExecuteDbRecordInstances(string connectionString, string commandText, IsolationLevel isolationLevel, params object[] arguments);

        DbRecordInstances ExecuteDbRecordInstances(DbTransaction dbTransaction, string commandText, params object[] arguments);

        DbRecordInstances ExecuteDbRecordInstances(DbConnection dbConnection, string commandText, params object[] arguments);

        DbRecordInstances ExecuteDbRecordInstances(
            string connectionString, string commandText, IgnoreCaseHashtable arguments);

        DbRecordInstances ExecuteDbRecordInstances(
            string connectionString, string commandText, IsolationLevel isolationLevel, IgnoreCaseHashtable arguments);

        DbRecordInstances ExecuteDbRecordInstances(DbTransaction dbTransaction, string commandText, IgnoreCaseHashtable arguments);

        DbRecordInstances ExecuteDbRecordInstances(DbConnection dbConnection, string commandText, IgnoreCaseHashtable arguments);

        /// <summary>
        /// Nine overloads: three payloads (one DataTable with a table name, a list of name and
        /// DataTable pairs, an UpdateCollection), each with a connection string, a DbTransaction,
        /// or a connection string plus IsolationLevel. There is no DbConnection form, and
        /// IsolationLevel comes last here instead of before the arguments.
        /// </summary>
        void SaveAndUpdate(string connectionString, DataTable dataTable, string tableName);

        void SaveAndUpdate(DbTransaction dbTransaction, DataTable dataTable, string tableName);

        void SaveAndUpdate(string connectionString, DataTable dataTable, string tableName, IsolationLevel isolationLevel);

        /// <summary>
        /// The pairs are a list, not a dictionary, so their order is kept and the same table name
        /// may appear more than once.
        /// </summary>
        void SaveAndUpdate(string connectionString, IList<KeyValuePair<string, DataTable>> tableInfos);

        void SaveAndUpdate(DbTransaction dbTransaction, IList<KeyValuePair<string, DataTable>> tableInfos);

        void SaveAndUpdate(string connectionString, IList<KeyValuePair<string, DataTable>> tableInfos, IsolationLevel isolationLevel);

        void SaveAndUpdate(string connectionString, UpdateCollection updates);

        void SaveAndUpdate(DbTransaction dbTransaction, UpdateCollection updates);

        void SaveAndUpdate(string connectionString, UpdateCollection updates, IsolationLevel isolationLevel);

        /// <summary>
        /// Returns plain name strings and has only a connection-string form; ReadTables returns
        /// TableInfo objects instead.
        /// </summary>
        IList<string> GetDatabaseTables(string connectionString, string tableNameFilter);

        /// <summary>
        /// From here on each schema call comes in threes, DbConnection, DbTransaction, connection
        /// string, with no IsolationLevel option; deleteField appears only on Initialize and
        /// UpdateTable.
        /// </summary>
        void Initialize(DbConnection connection, TableInfo tableInfo, bool deleteField);

        void Initialize(DbTransaction transaction, TableInfo tableInfo, bool deleteField);

        void Initialize(string connectionString, TableInfo tableInfo, bool deleteField);

        void CreateField(DbConnection connection, FieldInfo fieldInfo);

        void CreateField(DbTransaction transaction, FieldInfo fieldInfo);

        void CreateField(string connectionString, FieldInfo fieldInfo);

        void CreateTable(DbConnection connection, TableInfo tableInfo);

        void CreateTable(DbTransaction transaction, TableInfo tableInfo);

        void CreateTable(string connectionString, TableInfo tableInfo);

        void DeleteField(DbConnection connection, FieldInfo fieldInfo);

        void DeleteField(DbTransaction transaction, FieldInfo fieldInfo);

        void DeleteField(string connectionString, FieldInfo fieldInfo);

        void DeleteTable(DbConnection connection, TableInfo tableInfo);

        void DeleteTable(DbTransaction transaction, TableInfo tableInfo);

        void DeleteTable(string connectionString, TableInfo tableInfo);

        /// <summary>
        /// UpdateTable and UpdateField take the current description and the new one as separate
        /// arguments, while the rename calls take only the new name as a string.
        /// </summary>
        void UpdateTable(DbConnection connection, TableInfo tableInfo, TableInfo newTable, bool deleteField);

        void UpdateTable(DbTransaction transaction, TableInfo tableInfo, TableInfo newTable, bool deleteField);

        void UpdateTable(string connectionString, TableInfo tableInfo, TableInfo newTable, bool deleteField);

        void UpdateField(DbConnection connection, FieldInfo fieldInfo, FieldInfo newField);

        void UpdateField(DbTransaction transaction, FieldInfo fieldInfo, FieldInfo newField);

        void UpdateField(string connectionString, FieldInfo fieldInfo, FieldInfo newField);

        void RenameTable(DbConnection connection, TableInfo tableInfo, string newName);

        void RenameTable(DbTransaction transaction, TableInfo tableInfo, string newName);

        void RenameTable(string connectionString, TableInfo tableInfo, string newName);

        void RenameField(DbConnection connection, FieldInfo fieldInfo, string newName);

        void RenameField(DbTransaction transaction, FieldInfo fieldInfo, string newName);

        void RenameField(string connectionString, FieldInfo fieldInfo, string newName);

        /// <summary>
        /// readFields is a flag on ReadTables; ReadFields returns a FieldCollection for a single
        /// TableInfo.
        /// </summary>
        IList<TableInfo> ReadTables(DbConnection connection, bool readFields);

        IList<TableInfo> ReadTables(DbTransaction transaction, bool readFields);

        IList<TableInfo> ReadTables(string connectionString, bool readFields);

        FieldCollection ReadFields(DbConnection connection, TableInfo tableInfo);

        FieldCollection ReadFields(DbTransaction transaction, TableInfo tableInfo);

        FieldCollection ReadFields(string connectionString, TableInfo tableInfo);
    }
}
