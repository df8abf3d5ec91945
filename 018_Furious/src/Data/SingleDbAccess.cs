/*
 * Binds one connection string to an IDbAccess instance, so callers can run commands, fill tables,
 * save table changes and change the database schema without repeating the string on each call.
 * Each method forwards its arguments unchanged to the IDbAccess method of the same name. Overloads
 * without a DbTransaction put the stored connection string in front of the other arguments.
 * Overloads that take a DbTransaction pass that transaction instead and never touch the stored
 * string. No state is kept beyond the two fields set in the constructor, so calls are independent
 * and their order does not matter to this class.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Furious.Authentication;
using Furious.Common;

namespace Furious.Data
{
    /// <summary>
    /// Marked serializable, so serializing an instance also serializes both fields; the runtime
    /// type behind dbAccess must be serializable as well or serialization fails when it reaches
    /// that field.
    /// </summary>
    [Serializable]
    public sealed class SingleDbAccess : ISingleDbAccess
    {
        /// <summary>
        /// Used by every call that takes no transaction; it is set once in the constructor and
        /// never changed, so one instance always addresses the same target.
        /// </summary>
        private readonly string connectionString;
        /// <summary>
        /// Does all the actual work; each method here returns exactly what this object returns and
        /// adds nothing to the result.
        /// </summary>
        private readonly IDbAccess dbAccess;

        /// <summary>
        /// Neither argument is checked. A null dbAccess only shows up as a NullReferenceException
        /// on the first forwarded call, and the connection string is passed along as given.
        /// </summary>
        public SingleDbAccess(string connectionString, IDbAccess dbAccess)
        {
            this.connectionString = connectionString;
            this.dbAccess = dbAccess;
        }

        #region ISingleDbAccess 成员

        /// <summary>
        /// The only member without the SessionInspect attribute. The connection comes from dbAccess
        /// for the stored string, and this class neither opens, closes nor disposes it, so the
        /// caller owns it. A transaction begun on it can then be passed to the DbTransaction
        /// overloads below.
        /// </summary>
        public DbConnection CreateConnection()
        {
            return dbAccess.CreateConnection(connectionString);
        }

        /// <summary>
        /// Arguments after commandText are collected into the params array and handed over
        /// untouched. For example, ExecuteScalar(sql, 5, "a") passes an array of two elements, and
        /// a call with no extra arguments passes an empty array. How they bind to the command is
        /// left to dbAccess.
        /// </summary>
        [SessionInspect]
        public object ExecuteScalar(string commandText, params object[] arguments)
        {
            return dbAccess.ExecuteScalar(connectionString, commandText, arguments);
        }

        /// <summary>
        /// The stored connection string plays no part here. The command runs on whatever
        /// transaction is passed, and committing, rolling back and disposing that transaction stay
        /// with the caller.
        /// </summary>
        [SessionInspect]
        public object ExecuteScalar(DbTransaction dbTransaction, string commandText, params object[] arguments)
        {
            return dbAccess.ExecuteScalar(dbTransaction, commandText, arguments);
        }

        /// <summary>
        /// A single IgnoreCaseHashtable argument binds to this overload rather than being wrapped
        /// into the params array, because C# prefers an overload applicable in normal form over one
        /// that needs params expansion.
        /// </summary>
        [SessionInspect]
        public object ExecuteScalar(string commandText, IgnoreCaseHashtable arguments)
        {
            return dbAccess.ExecuteScalar(connectionString, commandText, arguments);
        }

        [SessionInspect]
        public object ExecuteScalar(DbTransaction dbTransaction, string commandText, IgnoreCaseHashtable arguments)
        {
            return dbAccess.ExecuteScalar(dbTransaction, commandText, arguments);
        }

        /// <summary>
        /// Overload resolution picks this overload when the second argument is an IsolationLevel,
        /// since the identity conversion beats boxing to object. So ExecuteScalar(sql,
        /// IsolationLevel.Serializable) means that level with zero command arguments, and a literal
        /// 0 there also binds here because 0 converts implicitly to any enum. To send an
        /// IsolationLevel as a command argument instead, pass it inside an explicit object array.
        /// </summary>
        [SessionInspect]
        public object ExecuteScalar(string commandText, IsolationLevel isolationLevel, params object[] arguments)
        {
            return dbAccess.ExecuteScalar(connectionString, commandText, isolationLevel, arguments);
        }

        [SessionInspect]
        public object ExecuteScalar(string commandText, IsolationLevel isolationLevel, IgnoreCaseHashtable arguments)
        {
            return dbAccess.ExecuteScalar(connectionString, commandText, isolationLevel, arguments);
        }

        /// <summary>
        /// Nothing in this class catches exceptions, so a failing command or connection error from
        /// dbAccess reaches the caller of this wrapper directly.
        /// </summary>
        [SessionInspect]
        public void ExecuteNonQuery(string commandText, params object[] arguments)
        {
            dbAccess.ExecuteNonQuery(connectionString, commandText, arguments);
        }

        [SessionInspect]
        public void ExecuteNonQuery(string commandText, IgnoreCaseHashtable arguments)
        {
            dbAccess.ExecuteNonQuery(connectionString, commandText, arguments);
        }

        [SessionInspect]
        public void ExecuteNonQuery(string commandText, IsolationLevel isolationLevel, params object[] arguments)
        {
            dbAccess.ExecuteNonQuery(connectionString, commandText, isolationLevel, arguments);
        }

        [SessionInspect]
        public void ExecuteNonQuery(string commandText, IsolationLevel isolationLevel, IgnoreCaseHashtable arguments)
        {
            dbAccess.ExecuteNonQuery(connectionString, commandText, isolationLevel, arguments);
        }

        /// <summary>
        /// The write runs inside the caller's transaction. This wrapper neither commits nor rolls
        /// it back; whether dbAccess does so is decided there.
        /// </summary>
        [SessionInspect]
        public void ExecuteNonQuery(DbTransaction dbTransaction, string commandText, params object[] arguments)
        {
            dbAccess.ExecuteNonQuery(dbTransaction, commandText, arguments);
        }

        [SessionInspect]
        public void ExecuteNonQuery(DbTransaction dbTransaction, string commandText, IgnoreCaseHashtable arguments)
        {
            dbAccess.ExecuteNonQuery(dbTransaction, commandText, arguments);
        }

        /// <summary>
        /// Returns the DataTable produced by dbAccess as is, without copying or caching it here, so
        /// each call yields the object dbAccess created for that call.
        /// </summary>
        [SessionInspect]
        public DataTable ExecuteTable(string commandText, params object[] arguments)
        {
            return dbAccess.ExecuteTable(connectionString, commandText, arguments);
        }

        [SessionInspect]
        public DataTable ExecuteTable(string commandText, IgnoreCaseHashtable arguments)
        {
            return dbAccess.ExecuteTable(connectionString, commandText, arguments);
        }

        [SessionInspect]
        public DataTable ExecuteTable(string commandText, IsolationLevel isolationLevel, params object[] arguments)
        {
            return dbAccess.ExecuteTable(connectionString, commandText, isolationLevel, arguments);
        }

        [SessionInspect]
        public DataTable ExecuteTable(string commandText, IsolationLevel isolationLevel, IgnoreCaseHashtable arguments)
        {
            return dbAccess.ExecuteTable(connectionString, commandText, isolationLevel, arguments);
        }

        [SessionInspect]
        public DataTable ExecuteTable(DbTransaction dbTransaction, string commandText, params object[] arguments)
        {
            return dbAccess.ExecuteTable(dbTransaction, commandText, arguments);
        }

        [SessionInspect]
        public DataTable ExecuteTable(DbTransaction dbTransaction, string commandText, IgnoreCaseHashtable arguments)
        {
            return dbAccess.ExecuteTable(dbTransaction, commandText, arguments);
        }

        /// <summary>
        /// Same six overloads as ExecuteTable: the stored string or a transaction, a params array
        /// or a hashtable. Only the connection-string forms take an isolation level, since a
        /// DbTransaction already exposes its own IsolationLevel.
        /// </summary>
        [SessionInspect]
        public DataTable ExecuteTableSchema(string commandText, params object[] arguments)
        {
            return dbAccess.ExecuteTableSchema(connectionString, commandText, arguments);
        }

        [SessionInspect]
        public DataTable ExecuteTableSchema(string commandText, IgnoreCaseHashtable arguments)
        {
            return dbAccess.ExecuteTableSchema(connectionString, commandText, arguments);
        }

        [SessionInspect]
        public DataTable ExecuteTableSchema(string commandText, IsolationLevel isolationLevel, params object[] arguments)
        {
            return dbAccess.ExecuteTableSchema(connectionString, commandText, isolationLevel, arguments);
        }

        [SessionInspect]
        public DataTable ExecuteTableSchema(string commandText, IsolationLevel isolationLevel,
                                            IgnoreCaseHashtable arguments)
        {
            return dbAccess.ExecuteTableSchema(connectionString, commandText, isolationLevel, arguments);
        }

        [SessionInspect]
        public DataTable ExecuteTableSchema(DbTransaction dbTransaction, string commandText, params object[] arguments)
        {
            return dbAccess.ExecuteTableSchema(dbTransaction, commandText, arguments);
        }

        [SessionInspect]
        public DataTable ExecuteTableSchema(DbTransaction dbTransaction, string commandText, IgnoreCaseHashtable arguments)
        {
            return dbAccess.ExecuteTableSchema(dbTransaction, commandText, arguments);
        }

        /// <summary>
        /// Returns one IgnoreCaseHashtable exactly as dbAccess builds it. What it holds when the
        /// command yields no row, or several rows, is decided there and not here.
        /// </summary>
        [SessionInspect]
        public IgnoreCaseHashtable ExecuteDbRecord(string commandText, params object[] arguments)
        {
            return dbAccess.ExecuteDbRecord(connectionString, commandText, arguments);
        }

        [SessionInspect]
        public IgnoreCaseHashtable ExecuteDbRecord(string commandText, IgnoreCaseHashtable arguments)
        {
            return dbAccess.ExecuteDbRecord(connectionString, commandText, arguments);
        }

        [SessionInspect]
        public IgnoreCaseHashtable ExecuteDbRecord(string commandText, IsolationLevel isolationLevel, params object[] arguments)
        {
            return dbAccess.ExecuteDbRecord(connectionString, commandText, isolationLevel, arguments);
        }

        [SessionInspect]
        public IgnoreCaseHashtable ExecuteDbRecord(string commandText, IsolationLevel isolationLevel, IgnoreCaseHashtable arguments)
        {
            return dbAccess.ExecuteDbRecord(connectionString, commandText, isolationLevel, arguments);
        }

        [SessionInspect]
        public IgnoreCaseHashtable ExecuteDbRecord(DbTransaction dbTransaction, string commandText, params object[] arguments)
        {
            return dbAccess.ExecuteDbRecord(dbTransaction, commandText, arguments);
        }

        [SessionInspect]
        public IgnoreCaseHashtable ExecuteDbRecord(DbTransaction dbTransaction, string commandText, IgnoreCaseHashtable arguments)
        {
            return dbAccess.ExecuteDbRecord(dbTransaction, commandText, arguments);
        }

        /// <summary>
        /// The list is returned as dbAccess gives it, so changes a caller makes to the list or to
        /// its hashtables act on that same object.
        /// </summary>
        [SessionInspect]
        public IList<IgnoreCaseHashtable> ExecuteDbRecords(string commandText, params object[] arguments)
        {
            return dbAccess.ExecuteDbRecords(connectionString, commandText, arguments);
        }

        [SessionInspect]
        public IList<IgnoreCaseHashtable> ExecuteDbRecords(string commandText, IgnoreCaseHashtable arguments)
        {
            return dbAccess.ExecuteDbRecords(connectionString, commandText, arguments);
        }

        [SessionInspect]
        public IList<IgnoreCaseHashtable> ExecuteDbRecords(string commandText, IsolationLevel isolationLevel, params object[] arguments)
        {
            return dbAccess.ExecuteDbRecords(connectionString, commandText, isolationLevel, arguments);
        }

        [SessionInspect]
        public IList<IgnoreCaseHashtable> ExecuteDbRecords(string commandText, IsolationLevel isolationLevel, IgnoreCaseHashtable arguments)
        {
            return dbAccess.ExecuteDbRecords(connectionString, commandText, isolationLevel, arguments);
        }

        [SessionInspect]
        public IList<IgnoreCaseHashtable> ExecuteDbRecords(DbTransaction dbTransaction, string commandText, params object[] arguments)
        {
            return dbAccess.ExecuteDbRecords(dbTransaction, commandText, arguments);
        }

        [SessionInspect]
        public IList<IgnoreCaseHashtable> ExecuteDbRecords(DbTransaction dbTransaction, string commandText, IgnoreCaseHashtable arguments)
        {
            return dbAccess.ExecuteDbRecords(dbTransaction, commandText, arguments);
        }

        /// <summary>
        /// Mirrors ExecuteDbRecords overload for overload, with identical argument forwarding; only
        /// the dbAccess method called differs.
        /// </summary>
        [SessionInspect]
        public IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(string commandText, params object[] arguments)
        {
            return dbAccess.ExecuteDbRecordSchema(connectionString, commandText, arguments);
        }

        [SessionInspect]
        public IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(string commandText, IgnoreCaseHashtable arguments)
        {
            return dbAccess.ExecuteDbRecordSchema(connectionString, commandText, arguments);
        }

        [SessionInspect]
        public IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(string commandText, IsolationLevel isolationLevel, params object[] arguments)
        {
            return dbAccess.ExecuteDbRecordSchema(connectionString, commandText, isolationLevel, arguments);
        }

        [SessionInspect]
        public IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(string commandText, IsolationLevel isolationLevel,
                                                                IgnoreCaseHashtable arguments)
        {
            return dbAccess.ExecuteDbRecordSchema(connectionString, commandText, isolationLevel, arguments);
        }

        [SessionInspect]
        public IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(DbTransaction dbTransaction, string commandText, params object[] arguments)
        {
            return dbAccess.ExecuteDbRecordSchema(dbTransaction, commandText, arguments);
        }

        [SessionInspect]
        public IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(DbTransaction dbTransaction, string commandText, IgnoreCaseHashtable arguments)
        {
            return dbAccess.ExecuteDbRecordSchema(dbTransaction, commandText, arguments);
        }

        /// <summary>
        /// These overloads are listed in a different order from the other groups, but the set is
        /// the same: a params array or a hashtable, each with the stored string, the stored string
        /// plus an isolation level, or a transaction.
        /// </summary>
        [SessionInspect]
        public DbRecordInstances ExecuteDbRecordInstances(string commandText, params object[] arguments)
        {
            return dbAccess.ExecuteDbRecordInstances(connectionString, commandText, arguments);
        }

        [SessionInspect]
        public DbRecordInstances ExecuteDbRecordInstances(string commandText, IsolationLevel isolationLevel,
                                                                params object[] arguments)
        {
            return dbAccess.ExecuteDbRecordInstances(connectionString, commandText, isolationLevel, arguments);
        }

        [SessionInspect]
        public DbRecordInstances ExecuteDbRecordInstances(DbTransaction dbTransaction, string commandText,
                                                                params object[] arguments)
        {
            return dbAccess.ExecuteDbRecordInstances(dbTransaction, commandText, arguments);
        }

        [SessionInspect]
        public DbRecordInstances ExecuteDbRecordInstances(string commandText, IgnoreCaseHashtable arguments)
        {
            return dbAccess.ExecuteDbRecordInstances(connectionString, commandText, arguments);
        }

        [SessionInspect]
        public DbRecordInstances ExecuteDbRecordInstances(string commandText, IsolationLevel isolationLevel,
                                                                IgnoreCaseHashtable arguments)
        {
            return dbAccess.ExecuteDbRecordInstances(connectionString, commandText, isolationLevel, arguments);
        }

        [SessionInspect]
        public DbRecordInstances ExecuteDbRecordInstances(DbTransaction dbTransaction, string commandText,
                                                                IgnoreCaseHashtable arguments)
        {
            return dbAccess.ExecuteDbRecordInstances(dbTransaction, commandText, arguments);
        }

        /// <summary>
        /// Mind the parameter order. The single-table forms take the DataTable first and its table
        /// name second, while the list forms take pairs whose Key is the name and whose Value is
        /// the table.
        /// </summary>
        [SessionInspect]
        public void SaveAndUpdate(DataTable dataTable, string tableName)
        {
            dbAccess.SaveAndUpdate(connectionString, dataTable, tableName);
        }

        [SessionInspect]
        public void SaveAndUpdate(DataTable dataTable, string tableName, IsolationLevel isolationLevel)
        {
            dbAccess.SaveAndUpdate(connectionString, dataTable, tableName, isolationLevel);
        }

        /// <summary>
        /// The whole list goes over in one call; this wrapper does not loop over it. Whether the
        /// tables are written in list order and within one transaction is up to dbAccess.
        /// </summary>
        [SessionInspect]
        public void SaveAndUpdate(IList<KeyValuePair<string, DataTable>> tableInfos)
        {
            dbAccess.SaveAndUpdate(connectionString, tableInfos);
        }

        [SessionInspect]
        public void SaveAndUpdate(IList<KeyValuePair<string, DataTable>> tableInfos, IsolationLevel isolationLevel)
        {
            dbAccess.SaveAndUpdate(connectionString, tableInfos, isolationLevel);
        }

        [SessionInspect]
        public void SaveAndUpdate(DbTransaction dbTransaction, DataTable dataTable, string tableName)
        {
            dbAccess.SaveAndUpdate(dbTransaction, dataTable, tableName);
        }

        [SessionInspect]
        public void SaveAndUpdate(DbTransaction dbTransaction, IList<KeyValuePair<string, DataTable>> tableInfos)
        {
            dbAccess.SaveAndUpdate(dbTransaction, tableInfos);
        }

        /// <summary>
        /// UpdateCollection comes in three forms only: the stored string, a transaction, or the
        /// stored string with an isolation level.
        /// </summary>
        [SessionInspect]
        public void SaveAndUpdate(UpdateCollection updates)
        {
            dbAccess.SaveAndUpdate(connectionString, updates);
        }

        [SessionInspect]
        public void SaveAndUpdate(DbTransaction dbTransaction, UpdateCollection updates)
        {
            dbAccess.SaveAndUpdate(dbTransaction, updates);
        }

        [SessionInspect]
        public void SaveAndUpdate(UpdateCollection updates, IsolationLevel isolationLevel)
        {
            dbAccess.SaveAndUpdate(connectionString, updates, isolationLevel);
        }

        /// <summary>
        /// tableNameFilter is handed over unchanged; its pattern syntax and what a null or empty
        /// filter returns are defined by dbAccess.
        /// </summary>
        [SessionInspect]
        public IList<string> GetDatabaseTables(string tableNameFilter)
        {
            return dbAccess.GetDatabaseTables(connectionString, tableNameFilter);
        }

        /// <summary>
        /// Here the transaction form comes before the connection-string form. In both, deleteField
        /// passes through unchanged.
        /// </summary>
        [SessionInspect]
        public void Initialize(DbTransaction transaction, TableInfo tableInfo, bool deleteField)
        {
            dbAccess.Initialize(transaction, tableInfo, deleteField);
        }

        [SessionInspect]
        public void Initialize(TableInfo tableInfo, bool deleteField)
        {
            dbAccess.Initialize(connectionString, tableInfo, deleteField);
        }

        /// <summary>
        /// Schema changes follow the same pairing as the queries. From CreateField through
        /// RenameField, each operation has one form on the stored connection string and one on a
        /// caller-supplied transaction. The transaction form lets several schema steps share that
        /// transaction.
        /// </summary>
        [SessionInspect]
        public void CreateField(FieldInfo fieldInfo)
        {
            dbAccess.CreateField(connectionString, fieldInfo);
        }

        [SessionInspect]
        public void CreateField(DbTransaction transaction, FieldInfo fieldInfo)
        {
            dbAccess.CreateField(transaction, fieldInfo);
        }

        [SessionInspect]
        public void CreateTable(TableInfo tableInfo)
        {
            dbAccess.CreateTable(connectionString, tableInfo);
        }

        [SessionInspect]
        public void CreateTable(DbTransaction transaction, TableInfo tableInfo)
        {
            dbAccess.CreateTable(transaction, tableInfo);
        }

        [SessionInspect]
        public void DeleteField(FieldInfo fieldInfo)
        {
            dbAccess.DeleteField(connectionString, fieldInfo);
        }

        [SessionInspect]
        public void DeleteField(DbTransaction transaction, FieldInfo fieldInfo)
        {
            dbAccess.DeleteField(transaction, fieldInfo);
        }

        [SessionInspect]
        public void DeleteTable(TableInfo tableInfo)
        {
            dbAccess.DeleteTable(connectionString, tableInfo);
        }

        [SessionInspect]
        public void DeleteTable(DbTransaction transaction, TableInfo tableInfo)
        {
            dbAccess.DeleteTable(transaction, tableInfo);
        }

        /// <summary>
        /// tableInfo is the existing table and newTable the wanted one. Swapping the two arguments
        /// would hand dbAccess the target in place of the source.
        /// </summary>
        [SessionInspect]
        public void UpdateTable(TableInfo tableInfo, TableInfo newTable, bool deleteField)
        {
            dbAccess.UpdateTable(connectionString, tableInfo, newTable, deleteField);
        }

        [SessionInspect]
        public void UpdateTable(DbTransaction transaction, TableInfo tableInfo, TableInfo newTable, bool deleteField)
        {
            dbAccess.UpdateTable(transaction, tableInfo, newTable, deleteField);
        }

        /// <summary>
        /// The same order holds for fields: the existing fieldInfo first, then newField.
        /// </summary>
        [SessionInspect]
        public void UpdateField(FieldInfo fieldInfo, FieldInfo newField)
        {
            dbAccess.UpdateField(connectionString, fieldInfo, newField);
        }

        [SessionInspect]
        public void UpdateField(DbTransaction transaction, FieldInfo fieldInfo, FieldInfo newField)
        {
            dbAccess.UpdateField(transaction, fieldInfo, newField);
        }

        /// <summary>
        /// newName goes over as a plain string; nothing here checks whether it is empty or already
        /// taken.
        /// </summary>
        [SessionInspect]
        public void RenameTable(TableInfo tableInfo, string newName)
        {
            dbAccess.RenameTable(connectionString, tableInfo, newName);
        }

        [SessionInspect]
        public void RenameTable(DbTransaction transaction, TableInfo tableInfo, string newName)
        {
            dbAccess.RenameTable(transaction, tableInfo, newName);
        }

        [SessionInspect]
        public void RenameField(FieldInfo fieldInfo, string newName)
        {
            dbAccess.RenameField(connectionString, fieldInfo, newName);
        }

        [SessionInspect]
        public void RenameField(DbTransaction transaction, FieldInfo fieldInfo, string newName)
        {
            dbAccess.RenameField(transaction, fieldInfo, newName);
        }

        /// <summary>
        /// readFields is forwarded unchanged; whether the field lists of each TableInfo get filled
        /// depends on how dbAccess handles the flag.
        /// </summary>
        [SessionInspect]
        public IList<TableInfo> ReadTables(bool readFields)
        {
            return dbAccess.ReadTables(connectionString, readFields);
        }

        [SessionInspect]
        public IList<TableInfo> ReadTables(DbTransaction transaction, bool readFields)
        {
            return dbAccess.ReadTables(transaction, readFields);
        }

        /// <summary>
        /// Reads the fields of one table through the stored connection string. The overload below
        /// reads them through the caller's transaction instead.
        /// </summary>
        [SessionInspect]
        public FieldCollection ReadFields(TableInfo tableInfo)
        {
            return dbAccess.ReadFields(connectionString, tableInfo);
        }

        [SessionInspect]
        public FieldCollection ReadFields(DbTransaction transaction, TableInfo tableInfo)
        {
            return dbAccess.ReadFields(transaction, tableInfo);
        }

        #endregion
    }
}
