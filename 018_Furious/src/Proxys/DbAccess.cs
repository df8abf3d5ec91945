/*
 * Implements IDbAccess with a class whose members mostly end by throwing an exception. Each
 * operation family (scalar, non-query, table, table schema, single record, record list, record
 * schema, record instances, save-and-update) is overloaded by target and by argument style. The
 * targets are a connection string, a connection string with an IsolationLevel, an open
 * DbTransaction, or a DbConnection. The argument styles are a params object array for positional
 * values or an IgnoreCaseHashtable. Only the connection-string overloads of ExecuteTable and
 * ExecuteTableSchema do work of their own: they call the ExecuteDbRecordInstances overload with
 * the same parameters and convert its result with ToDataTable. The class has no fields, so calls
 * share no state and need no particular order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

using Furious.Data;
using Furious.Logging;
using Furious.Common;

using PostSharp.Laos;

namespace Furious.Proxys
{
    /// <summary>
    /// Marked Serializable and carries the LogException and ExecutionTime attributes. Because it
    /// declares no fields and derives only from object, a serialized instance holds no data.
    /// </summary>
    [Serializable]
    [LogException]
    [ExecutionTime]
    public class DbAccess : IDbAccess
    {
        #region IDbAccess 成员

        #region CreateConnection

        /// <summary>
        /// Throws NotSupportedException for any connection string. Callers therefore cannot get a
        /// DbConnection from this class to pass to the DbConnection overloads below.
        /// </summary>
        public DbConnection CreateConnection(string connectionString)
        {
            throw new NotSupportedException();
        }

        #endregion

        #region ExecuteScalar

        /// <summary>
        /// Throws NotSupportedException for every input. Positional query values arrive through
        /// params, so a call with no extra values passes an empty array rather than null.
        /// </summary>
        public object ExecuteScalar(string connectionString, string commandText, params object[] arguments)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// A value typed as IsolationLevel in the third position binds to this overload rather than
        /// to the plain params form. To send an isolation level as a query value instead, the
        /// caller must cast it to object first. Throws NotSupportedException.
        /// </summary>
        public object ExecuteScalar(string connectionString, string commandText, IsolationLevel isolationLevel, params object[] arguments)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Throws for every input, so no scalar can be read inside a caller's transaction through
        /// this class.
        /// </summary>
        public object ExecuteScalar(DbTransaction dbTransaction, string commandText, params object[] arguments)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Throws before using the connection, so a connection the caller owns is neither opened
        /// nor closed here.
        /// </summary>
        public object ExecuteScalar(DbConnection dbConnection, string commandText, params object[] arguments)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// A single IgnoreCaseHashtable argument binds here, not to the params object[] overload.
        /// An identity conversion to IgnoreCaseHashtable beats the conversion to object that the
        /// expanded params form would need. Throws NotSupportedException.
        /// </summary>
        public object ExecuteScalar(string connectionString, string commandText, IgnoreCaseHashtable arguments)
        {
            throw new NotSupportedException();
        }

        public object ExecuteScalar(string connectionString, string commandText, IsolationLevel isolationLevel, IgnoreCaseHashtable arguments)
        {
            throw new NotSupportedException();
        }

        public object ExecuteScalar(DbTransaction dbTransaction, string commandText, IgnoreCaseHashtable arguments)
        {
            throw new NotSupportedException();
        }

        public object ExecuteScalar(DbConnection dbConnection, string commandText, IgnoreCaseHashtable arguments)
        {
            throw new NotSupportedException();
        }

        #endregion

        #region ExecuteNonQuery

        /// <summary>
        /// ExecuteNonQuery mirrors the ExecuteScalar overload set without a return value, and every
        /// overload in this region throws NotSupportedException.
        /// </summary>
        public void ExecuteNonQuery(string connectionString, string commandText, params object[] arguments)
        {
            throw new NotSupportedException();
        }

        public void ExecuteNonQuery(string connectionString, string commandText, IsolationLevel isolationLevel, params object[] arguments)
        {
            throw new NotSupportedException();
        }

        public void ExecuteNonQuery(DbTransaction dbTransaction, string commandText, params object[] arguments)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Throws before touching dbConnection, so the caller keeps full ownership of its state.
        /// </summary>
        public void ExecuteNonQuery(DbConnection dbConnection, string commandText, params object[] arguments)
        {
            throw new NotSupportedException();
        }

        public void ExecuteNonQuery(string connectionString, string commandText, IgnoreCaseHashtable arguments)
        {
            throw new NotSupportedException();
        }

        public void ExecuteNonQuery(string connectionString, string commandText, IsolationLevel isolationLevel, IgnoreCaseHashtable arguments)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Throws before touching dbTransaction, so the transaction is neither committed nor rolled
        /// back here.
        /// </summary>
        public void ExecuteNonQuery(DbTransaction dbTransaction, string commandText, IgnoreCaseHashtable arguments)
        {
            throw new NotSupportedException();
        }

        public void ExecuteNonQuery(DbConnection dbConnection, string commandText, IgnoreCaseHashtable arguments)
        {
            throw new NotSupportedException();
        }

        #endregion

        #region ExecuteTable

        /// <summary>
        /// Builds its result in two steps: fetch the matching ExecuteDbRecordInstances result, then
        /// convert it with ToDataTable. The arguments array is forwarded as the same object[]
        /// reference, because an array passed to a params parameter in normal form is not wrapped
        /// again.
        /// </summary>
        public DataTable ExecuteTable(string connectionString, string commandText, params object[] arguments)
        {
            return ExecuteDbRecordInstances(connectionString, commandText, arguments).ToDataTable();
        }

        /// <summary>
        /// Follows the same two-step path and passes isolationLevel unchanged to the
        /// isolation-level overload of ExecuteDbRecordInstances.
        /// </summary>
        public DataTable ExecuteTable(string connectionString, string commandText, IsolationLevel isolationLevel, params object[] arguments)
        {
            return ExecuteDbRecordInstances(connectionString, commandText, isolationLevel, arguments).ToDataTable();
        }

        /// <summary>
        /// Unlike the connection-string forms, the transaction and connection forms of ExecuteTable
        /// are not routed through ExecuteDbRecordInstances and throw NotSupportedException
        /// directly.
        /// </summary>
        public DataTable ExecuteTable(DbTransaction dbTransaction, string commandText, params object[] arguments)
        {
            throw new NotSupportedException();
        }

        public DataTable ExecuteTable(DbConnection dbConnection, string commandText, params object[] arguments)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Hashtable variant of the same path. The IgnoreCaseHashtable reference is handed on as
        /// received, with nothing added or removed at this level.
        /// </summary>
        public DataTable ExecuteTable(string connectionString, string commandText, IgnoreCaseHashtable arguments)
        {
            return ExecuteDbRecordInstances(connectionString, commandText, arguments).ToDataTable();
        }

        /// <summary>
        /// Combines the hashtable path with an isolation level. Both values go to the matching
        /// ExecuteDbRecordInstances overload, and ToDataTable builds the returned table.
        /// </summary>
        public DataTable ExecuteTable(string connectionString, string commandText, IsolationLevel isolationLevel, IgnoreCaseHashtable arguments)
        {
            return ExecuteDbRecordInstances(connectionString, commandText, isolationLevel, arguments).ToDataTable();
        }

        public DataTable ExecuteTable(DbTransaction dbTransaction, string commandText, IgnoreCaseHashtable arguments)
        {
            throw new NotSupportedException();
        }

        public DataTable ExecuteTable(DbConnection dbConnection, string commandText, IgnoreCaseHashtable arguments)
        {
            throw new NotSupportedException();
        }

        #endregion

        #region ExecuteTableSchema

        /// <summary>
        /// Returns exactly what ExecuteTable with the same parameters returns, because both call
        /// the same ExecuteDbRecordInstances overload and then ToDataTable. Any schema-only shaping
        /// would have to come from those two calls.
        /// </summary>
        public DataTable ExecuteTableSchema(string connectionString, string commandText, params object[] arguments)
        {
            return ExecuteDbRecordInstances(connectionString, commandText, arguments).ToDataTable();
        }

        /// <summary>
        /// Isolation-level variant using the same delegation as the matching ExecuteTable overload.
        /// </summary>
        public DataTable ExecuteTableSchema(string connectionString, string commandText, IsolationLevel isolationLevel, params object[] arguments)
        {
            return ExecuteDbRecordInstances(connectionString, commandText, isolationLevel, arguments).ToDataTable();
        }

        /// <summary>
        /// The transaction and connection forms of ExecuteTableSchema throw NotSupportedException,
        /// matching ExecuteTable.
        /// </summary>
        public DataTable ExecuteTableSchema(DbTransaction dbTransaction, string commandText, params object[] arguments)
        {
            throw new NotSupportedException();
        }

        public DataTable ExecuteTableSchema(DbConnection dbConnection, string commandText, params object[] arguments)
        {
            throw new NotSupportedException();
        }

        public DataTable ExecuteTableSchema(string connectionString, string commandText, IgnoreCaseHashtable arguments)
        {
            throw new NotImplementedException();
        }

        public DataTable ExecuteTableSchema(string connectionString, string commandText, IsolationLevel isolationLevel, IgnoreCaseHashtable arguments)
        {
            throw new NotImplementedException();
        }

        public DataTable ExecuteTableSchema(DbTransaction dbTransaction, string commandText, IgnoreCaseHashtable arguments)
        {
            throw new NotSupportedException();
        }

        public DataTable ExecuteTableSchema(DbConnection dbConnection, string commandText, IgnoreCaseHashtable arguments)
        {
            throw new NotSupportedException();
        }
        #endregion

        #region ExecuteDbRecord

        /// <summary>
        /// Single-record reads throw NotSupportedException for every target and argument style.
        /// IgnoreCaseHashtable serves here as the returned record type, while elsewhere it is the
        /// named-argument type.
        /// </summary>
        public IgnoreCaseHashtable ExecuteDbRecord(string connectionString, string commandText, params object[] arguments)
        {
            throw new NotSupportedException();
        }

        public IgnoreCaseHashtable ExecuteDbRecord(string connectionString, string commandText, IsolationLevel isolationLevel, params object[] arguments)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Throws before touching dbTransaction, so a caller's transaction is left exactly as it
        /// was.
        /// </summary>
        public IgnoreCaseHashtable ExecuteDbRecord(DbTransaction dbTransaction, string commandText, params object[] arguments)
        {
            throw new NotSupportedException();
        }

        public IgnoreCaseHashtable ExecuteDbRecord(DbConnection dbConnection, string commandText, params object[] arguments)
        {
            throw new NotSupportedException();
        }

        public IgnoreCaseHashtable ExecuteDbRecord(string connectionString, string commandText, IgnoreCaseHashtable arguments)
        {
            throw new NotSupportedException();
        }

        public IgnoreCaseHashtable ExecuteDbRecord(string connectionString, string commandText, IsolationLevel isolationLevel, IgnoreCaseHashtable arguments)
        {
            throw new NotSupportedException();
        }

        public IgnoreCaseHashtable ExecuteDbRecord(DbTransaction dbTransaction, string commandText, IgnoreCaseHashtable arguments)
        {
            throw new NotSupportedException();
        }

        public IgnoreCaseHashtable ExecuteDbRecord(DbConnection dbConnection, string commandText, IgnoreCaseHashtable arguments)
        {
            throw new NotSupportedException();
        }

        #endregion

        #region ExecuteDbRecords

        /// <summary>
        /// All eight record-list overloads throw NotSupportedException, so no list of
        /// IgnoreCaseHashtable rows is ever produced by this class.
        /// </summary>
        public IList<IgnoreCaseHashtable> ExecuteDbRecords(string connectionString, string commandText, params object[] arguments)
        {
            throw new NotSupportedException();
        }

        public IList<IgnoreCaseHashtable> ExecuteDbRecords(string connectionString, string commandText, IsolationLevel isolationLevel, params object[] arguments)
        {
            throw new NotSupportedException();
        }

        public IList<IgnoreCaseHashtable> ExecuteDbRecords(DbTransaction dbTransaction, string commandText, params object[] arguments)
        {
            throw new NotSupportedException();
        }

        public IList<IgnoreCaseHashtable> ExecuteDbRecords(DbConnection dbConnection, string commandText, params object[] arguments)
        {
            throw new NotSupportedException();
        }

        public IList<IgnoreCaseHashtable> ExecuteDbRecords(string connectionString, string commandText, IgnoreCaseHashtable arguments)
        {
            throw new NotSupportedException();
        }

        public IList<IgnoreCaseHashtable> ExecuteDbRecords(string connectionString, string commandText, IsolationLevel isolationLevel, IgnoreCaseHashtable arguments)
        {
            throw new NotSupportedException();
        }

        public IList<IgnoreCaseHashtable> ExecuteDbRecords(DbTransaction dbTransaction, string commandText, IgnoreCaseHashtable arguments)
        {
            throw new NotSupportedException();
        }

        public IList<IgnoreCaseHashtable> ExecuteDbRecords(DbConnection dbConnection, string commandText, IgnoreCaseHashtable arguments)
        {
            throw new NotSupportedException();
        }

        #endregion

        #region ExecuteDbRecordSchema
        /// <summary>
        /// All eight record-schema overloads likewise throw NotSupportedException.
        /// </summary>
        public IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(string connectionString, string commandText, params object[] arguments)
        {
            throw new NotSupportedException();
        }

        public IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(string connectionString, string commandText, IsolationLevel isolationLevel, params object[] arguments)
        {
            throw new NotSupportedException();
        }

        public IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(DbTransaction dbTransaction, string commandText, params object[] arguments)
        {
            throw new NotSupportedException();
        }

        public IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(DbConnection dbConnection, string commandText, params object[] arguments)
        {
            throw new NotSupportedException();
        }

        public IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(string connectionString, string commandText, IgnoreCaseHashtable arguments)
        {
            throw new NotSupportedException();
        }

        public IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(string connectionString, string commandText, IsolationLevel isolationLevel, IgnoreCaseHashtable arguments)
        {
            throw new NotSupportedException();
        }

        public IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(DbTransaction dbTransaction, string commandText, IgnoreCaseHashtable arguments)
        {
            throw new NotSupportedException();
        }

        public IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(DbConnection dbConnection, string commandText, IgnoreCaseHashtable arguments)
        {
            throw new NotSupportedException();
        }
        #endregion

        #region ExecuteDbRecordInstances

        /// <summary>
        /// ExecuteTable and ExecuteTableSchema call the connection-string overloads in this region,
        /// both params and hashtable, with and without an isolation level. Whatever these return is
        /// what those DataTable methods convert. The body shown here throws NotSupportedException.
        /// </summary>
        public DbRecordInstances ExecuteDbRecordInstances(string connectionString, string commandText, params object[] arguments)
        {
            throw new NotSupportedException();
        }

        public DbRecordInstances ExecuteDbRecordInstances(string connectionString, string commandText, IsolationLevel isolationLevel, params object[] arguments)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Throws NotSupportedException. The transaction and connection overloads of ExecuteTable
        /// throw on their own rather than reach this method.
        /// </summary>
        public DbRecordInstances ExecuteDbRecordInstances(DbTransaction dbTransaction, string commandText, params object[] arguments)
        {
            throw new NotSupportedException();
        }

        public DbRecordInstances ExecuteDbRecordInstances(DbConnection dbConnection, string commandText, params object[] arguments)
        {
            throw new NotSupportedException();
        }

        public DbRecordInstances ExecuteDbRecordInstances(string connectionString, string commandText, IgnoreCaseHashtable arguments)
        {
            throw new NotSupportedException();
        }

        public DbRecordInstances ExecuteDbRecordInstances(string connectionString, string commandText, IsolationLevel isolationLevel, IgnoreCaseHashtable arguments)
        {
            throw new NotSupportedException();
        }

        public DbRecordInstances ExecuteDbRecordInstances(DbTransaction dbTransaction, string commandText, IgnoreCaseHashtable arguments)
        {
            throw new NotSupportedException();
        }

        public DbRecordInstances ExecuteDbRecordInstances(DbConnection dbConnection, string commandText, IgnoreCaseHashtable arguments)
        {
            throw new NotSupportedException();
        }
        #endregion

        #region SaveAndUpdate
        public void SaveAndUpdate(string connectionString, DataTable dataTable, string tableName)
        {
            throw new NotImplementedException();
        }

        public void SaveAndUpdate(DbTransaction dbTransaction, DataTable dataTable, string tableName)
        {
            throw new NotImplementedException();
        }

        public void SaveAndUpdate(string connectionString, DataTable dataTable, string tableName, IsolationLevel isolationLevel)
        {
            throw new NotImplementedException();
        }

        public void SaveAndUpdate(string connectionString, IList<KeyValuePair<string, DataTable>> tableInfos)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Saving a batch of named tables inside a caller's transaction throws
        /// NotSupportedException, so the transaction is left untouched.
        /// </summary>
        public void SaveAndUpdate(DbTransaction dbTransaction, IList<KeyValuePair<string, DataTable>> tableInfos)
        {
            throw new NotSupportedException();
        }

        public void SaveAndUpdate(string connectionString, IList<KeyValuePair<string, DataTable>> tableInfos, IsolationLevel isolationLevel)
        {
            throw new NotImplementedException();
        }

        public void SaveAndUpdate(string connectionString, UpdateCollection updates)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The UpdateCollection form within a caller's transaction also throws
        /// NotSupportedException before reading updates.
        /// </summary>
        public void SaveAndUpdate(DbTransaction dbTransaction, UpdateCollection updates)
        {
            throw new NotSupportedException();
        }

        public void SaveAndUpdate(string connectionString, UpdateCollection updates, IsolationLevel isolationLevel)
        {
            throw new NotImplementedException();
        }
        #endregion

        #endregion
    }
}
