/*
 * Declares the script-key half of ISmartDbAccess. Callers name a stored script by key instead of
 * passing SQL text, and each member returns one result shape: a scalar, nothing, a DataTable, a
 * table schema, a single record, DbRecordInstances, a record list or a record schema. Every shape
 * comes in three call forms (plain, with an IsolationLevel, or on the caller's DbTransaction), and
 * each form takes either a positional params array or a named IgnoreCaseHashtable. In
 * SmartDbAccess every member first resolves the key through GetScript and then forwards to the
 * ISingleDbAccess method of the same name.
 */
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using Furious.Authentication;
using Furious.Common;
using Furious.Data;

namespace Selvirio.Business
{
    public partial interface ISmartDbAccess
    {
        #region Script

        /// <summary>
        /// In SmartDbAccess this reads FScript from T_Sql_Script for the key. It throws
        /// FuriousException when no row or a NULL script comes back, so every member below can fail
        /// on an unknown key before any of its own SQL runs.
        /// </summary>
        [SessionInspect]
        string GetScript(string scriptKey);

        #endregion

        #region SqlDbAccess

        [SessionInspect]
        object ExecuteScalar(string scriptKey, params object[] arguments);

        [SessionInspect]
        object ExecuteScalar(string scriptKey, IgnoreCaseHashtable arguments);


        /// <summary>
        /// IsolationLevel overloads hand the level unchanged to ISingleDbAccess together with the
        /// resolved script; the script lookup in GetScript does not use it.
        /// </summary>
        [SessionInspect]
        object ExecuteScalar(string scriptKey, IsolationLevel isolationLevel, params object[] arguments);

        [SessionInspect]
        object ExecuteScalar(string scriptKey, IsolationLevel isolationLevel, IgnoreCaseHashtable arguments);


        /// <summary>
        /// Transaction overloads run the script on dbTransaction. The key lookup in GetScript is a
        /// separate call that is not given that transaction.
        /// </summary>
        [SessionInspect]
        object ExecuteScalar(DbTransaction dbTransaction, string scriptKey, params object[] arguments);

        [SessionInspect]
        object ExecuteScalar(DbTransaction dbTransaction, string scriptKey, IgnoreCaseHashtable arguments);


        /// <summary>
        /// Declared void, so callers get no row count through this interface.
        /// </summary>
        [SessionInspect]
        void ExecuteNonQuery(string scriptKey, params object[] arguments);

        [SessionInspect]
        void ExecuteNonQuery(string scriptKey, IgnoreCaseHashtable arguments);



        [SessionInspect]
        void ExecuteNonQuery(string scriptKey, IsolationLevel isolationLevel, params object[] arguments);

        [SessionInspect]
        void ExecuteNonQuery(string scriptKey, IsolationLevel isolationLevel, IgnoreCaseHashtable arguments);


        [SessionInspect]
        void ExecuteNonQuery(DbTransaction dbTransaction, string scriptKey, params object[] arguments);

        [SessionInspect]
        void ExecuteNonQuery(DbTransaction dbTransaction, string scriptKey, IgnoreCaseHashtable arguments);


        /// <summary>
        /// Returns the DataTable from ISingleDbAccess.ExecuteTable; the only work added on this
        /// side is the key lookup.
        /// </summary>
        [SessionInspect]
        DataTable ExecuteTable(string scriptKey, params object[] arguments);

        [SessionInspect]
        DataTable ExecuteTable(string scriptKey, IgnoreCaseHashtable arguments);


        [SessionInspect]
        DataTable ExecuteTable(string scriptKey, IsolationLevel isolationLevel, params object[] arguments);

        [SessionInspect]
        DataTable ExecuteTable(string scriptKey, IsolationLevel isolationLevel, IgnoreCaseHashtable arguments);


        [SessionInspect]
        DataTable ExecuteTable(DbTransaction dbTransaction, string scriptKey, params object[] arguments);

        [SessionInspect]
        DataTable ExecuteTable(DbTransaction dbTransaction, string scriptKey, IgnoreCaseHashtable arguments);


        /// <summary>
        /// Same six call forms as ExecuteTable, forwarded to ISingleDbAccess.ExecuteTableSchema.
        /// </summary>
        [SessionInspect]
        DataTable ExecuteTableSchema(string scriptKey, params object[] arguments);

        [SessionInspect]
        DataTable ExecuteTableSchema(string scriptKey, IgnoreCaseHashtable arguments);


        [SessionInspect]
        DataTable ExecuteTableSchema(string scriptKey, IsolationLevel isolationLevel, params object[] arguments);

        [SessionInspect]
        DataTable ExecuteTableSchema(string scriptKey, IsolationLevel isolationLevel, IgnoreCaseHashtable arguments);


        [SessionInspect]
        DataTable ExecuteTableSchema(DbTransaction dbTransaction, string scriptKey, params object[] arguments);

        [SessionInspect]
        DataTable ExecuteTableSchema(DbTransaction dbTransaction, string scriptKey, IgnoreCaseHashtable arguments);


        /// <summary>
        /// Single-record forms return one IgnoreCaseHashtable from ISingleDbAccess.ExecuteDbRecord.
        /// </summary>
        [SessionInspect]
        IgnoreCaseHashtable ExecuteDbRecord(string scriptKey, params object[] arguments);

        [SessionInspect]
        IgnoreCaseHashtable ExecuteDbRecord(string scriptKey, IgnoreCaseHashtable arguments);


        [SessionInspect]
        IgnoreCaseHashtable ExecuteDbRecord(string scriptKey, IsolationLevel isolationLevel, params object[] arguments);

        [SessionInspect]
        IgnoreCaseHashtable ExecuteDbRecord(string scriptKey, IsolationLevel isolationLevel, IgnoreCaseHashtable arguments);


        [SessionInspect]
        IgnoreCaseHashtable ExecuteDbRecord(DbTransaction dbTransaction, string scriptKey, params object[] arguments);

        [SessionInspect]
        IgnoreCaseHashtable ExecuteDbRecord(DbTransaction dbTransaction, string scriptKey, IgnoreCaseHashtable arguments);

        /// <summary>
        /// Forwards to ISingleDbAccess.ExecuteDbRecordInstances; as in the other groups, the
        /// transaction forms take dbTransaction as their first parameter.
        /// </summary>
        [SessionInspect]
        DbRecordInstances ExecuteDbRecordInstances(string scriptKey, params object[] arguments);

        [SessionInspect]
        DbRecordInstances ExecuteDbRecordInstances(string scriptKey, IsolationLevel isolationLevel, params object[] arguments);

        [SessionInspect]
        DbRecordInstances ExecuteDbRecordInstances(string scriptKey, IgnoreCaseHashtable arguments);

        [SessionInspect]
        DbRecordInstances ExecuteDbRecordInstances(string scriptKey, IsolationLevel isolationLevel, IgnoreCaseHashtable arguments);

        [SessionInspect]
        DbRecordInstances ExecuteDbRecordInstances(DbTransaction dbTransaction, string scriptKey, params object[] arguments);

        [SessionInspect]
        DbRecordInstances ExecuteDbRecordInstances(DbTransaction dbTransaction, string scriptKey, IgnoreCaseHashtable arguments);


        /// <summary>
        /// List forms return the result of ISingleDbAccess.ExecuteDbRecords as an IList of
        /// IgnoreCaseHashtable.
        /// </summary>
        [SessionInspect]
        IList<IgnoreCaseHashtable> ExecuteDbRecords(string scriptKey, params object[] arguments);

        [SessionInspect]
        IList<IgnoreCaseHashtable> ExecuteDbRecords(string scriptKey, IgnoreCaseHashtable arguments);

        [SessionInspect]
        IList<IgnoreCaseHashtable> ExecuteDbRecords(string scriptKey, IsolationLevel isolationLevel, params object[] arguments);

        [SessionInspect]
        IList<IgnoreCaseHashtable> ExecuteDbRecords(string scriptKey, IsolationLevel isolationLevel, IgnoreCaseHashtable arguments);

        [SessionInspect]
        IList<IgnoreCaseHashtable> ExecuteDbRecords(DbTransaction dbTransaction, string scriptKey, params object[] arguments);

        [SessionInspect]
        IList<IgnoreCaseHashtable> ExecuteDbRecords(DbTransaction dbTransaction, string scriptKey, IgnoreCaseHashtable arguments);


        /// <summary>
        /// Schema forms return rows through ISingleDbAccess.ExecuteDbRecordSchema, with the same
        /// six call forms as the other groups.
        /// </summary>
        [SessionInspect]
        IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(string scriptKey, params object[] arguments);

        [SessionInspect]
        IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(string scriptKey, IgnoreCaseHashtable arguments);


        [SessionInspect]
        IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(string scriptKey,IsolationLevel isolationLevel, params object[] arguments);

        [SessionInspect]
        IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(string scriptKey, IsolationLevel isolationLevel, IgnoreCaseHashtable arguments);


        [SessionInspect]
        IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(DbTransaction dbTransaction, string scriptKey, params object[] arguments);

        [SessionInspect]
        IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(DbTransaction dbTransaction, string scriptKey, IgnoreCaseHashtable arguments);

        #endregion
    }
}
