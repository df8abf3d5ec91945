/*
 * Script-keyed database access. Every query names a script by scriptKey, and GetScript returns the
 * text for the same key. Eight result shapes exist: scalar, none, DataTable, table schema, one
 * record, DbRecordInstances, a record list and a schema record list. Each shape has exactly six
 * overloads: arguments as a params array or an IgnoreCaseHashtable, each plain, with an
 * IsolationLevel, or with a caller's DbTransaction placed first. The interface also creates
 * sources and their settings by account number or owner Guid, and Initialize takes an instance
 * number.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data;

using Furious.Common;
using Furious.Authentication;
using Furious.Data;
using Selvirio.Business.Metadata;

namespace Selvirio.Business
{
    /// <summary>
    /// The SessionContextFactory attribute sits on the interface itself, not on single members as
    /// in IPermission.
    /// </summary>
    [SessionContextFactory]
    public interface ISmartDbAccess
    {
        string GetScript(string scriptKey);

        /// <summary>
        /// A single IgnoreCaseHashtable argument binds to the hashtable overload, because its
        /// normal form beats the expanded params form. To pass a hashtable as one positional value,
        /// wrap it in an object array.
        /// </summary>
        object ExecuteScalar(string scriptKey, params object[] arguments);

        object ExecuteScalar(string scriptKey, IgnoreCaseHashtable arguments);

        /// <summary>
        /// An IsolationLevel, or a constant 0 (which converts implicitly to any enum), given right
        /// after the key binds to this overload and is not sent as an argument. For example,
        /// ExecuteScalar("k", 0, x) takes 0 as the level; (object)0 keeps it a value.
        /// </summary>
        object ExecuteScalar(string scriptKey, IsolationLevel isolationLevel, params object[] arguments);

        object ExecuteScalar(string scriptKey, IsolationLevel isolationLevel, IgnoreCaseHashtable arguments);

        /// <summary>
        /// Transaction overloads put the DbTransaction ahead of the key and have no IsolationLevel
        /// parameter.
        /// </summary>
        object ExecuteScalar(DbTransaction dbTransaction, string scriptKey, params object[] arguments);

        object ExecuteScalar(DbTransaction dbTransaction, string scriptKey, IgnoreCaseHashtable arguments);


        /// <summary>
        /// Same six-overload pattern, with no return value.
        /// </summary>
        void ExecuteNonQuery(string scriptKey, params object[] arguments);

        void ExecuteNonQuery(string scriptKey, IgnoreCaseHashtable arguments);

        void ExecuteNonQuery(string scriptKey, IsolationLevel isolationLevel, params object[] arguments);

        void ExecuteNonQuery(string scriptKey, IsolationLevel isolationLevel, IgnoreCaseHashtable arguments);

        void ExecuteNonQuery(DbTransaction dbTransaction, string scriptKey, params object[] arguments);

        void ExecuteNonQuery(DbTransaction dbTransaction, string scriptKey, IgnoreCaseHashtable arguments);


        /// <summary>
        /// Returns a DataTable; ExecuteTableSchema below has the same parameters.
        /// </summary>
        DataTable ExecuteTable(string scriptKey, params object[] arguments);

        DataTable ExecuteTable(string scriptKey, IgnoreCaseHashtable arguments);

        DataTable ExecuteTable(string scriptKey, IsolationLevel isolationLevel, params object[] arguments);

        DataTable ExecuteTable(string scriptKey, IsolationLevel isolationLevel, IgnoreCaseHashtable arguments);

        DataTable ExecuteTable(DbTransaction dbTransaction, string scriptKey, params object[] arguments);

        DataTable ExecuteTable(DbTransaction dbTransaction, string scriptKey, IgnoreCaseHashtable arguments);


        DataTable ExecuteTableSchema(string scriptKey, params object[] arguments);

        DataTable ExecuteTableSchema(string scriptKey, IgnoreCaseHashtable arguments);

        DataTable ExecuteTableSchema(string scriptKey, IsolationLevel isolationLevel, params object[] arguments);

        DataTable ExecuteTableSchema(string scriptKey, IsolationLevel isolationLevel, IgnoreCaseHashtable arguments);

        DataTable ExecuteTableSchema(DbTransaction dbTransaction, string scriptKey, params object[] arguments);

        DataTable ExecuteTableSchema(DbTransaction dbTransaction, string scriptKey, IgnoreCaseHashtable arguments);


        /// <summary>
        /// Returns one record as an IgnoreCaseHashtable, while ExecuteDbRecords returns a list of
        /// them.
        /// </summary>
        IgnoreCaseHashtable ExecuteDbRecord(string scriptKey, params object[] arguments);

        IgnoreCaseHashtable ExecuteDbRecord(string scriptKey, IgnoreCaseHashtable arguments);

        IgnoreCaseHashtable ExecuteDbRecord(string scriptKey, IsolationLevel isolationLevel, params object[] arguments);

        IgnoreCaseHashtable ExecuteDbRecord(string scriptKey, IsolationLevel isolationLevel, IgnoreCaseHashtable arguments);

        IgnoreCaseHashtable ExecuteDbRecord(DbTransaction dbTransaction, string scriptKey, params object[] arguments);

        IgnoreCaseHashtable ExecuteDbRecord(DbTransaction dbTransaction, string scriptKey, IgnoreCaseHashtable arguments);


        /// <summary>
        /// Same six overloads, but declared with the isolation-level params form before the plain
        /// hashtable form; overload resolution ignores declaration order.
        /// </summary>
        DbRecordInstances ExecuteDbRecordInstances(string scriptKey, params object[] arguments);

        DbRecordInstances ExecuteDbRecordInstances(string scriptKey, IsolationLevel isolationLevel, params object[] arguments);

        DbRecordInstances ExecuteDbRecordInstances(string scriptKey, IgnoreCaseHashtable arguments);

        DbRecordInstances ExecuteDbRecordInstances(string scriptKey, IsolationLevel isolationLevel, IgnoreCaseHashtable arguments);

        DbRecordInstances ExecuteDbRecordInstances(DbTransaction dbTransaction, string scriptKey, params object[] arguments);

        DbRecordInstances ExecuteDbRecordInstances(DbTransaction dbTransaction, string scriptKey, IgnoreCaseHashtable arguments);


        IList<IgnoreCaseHashtable> ExecuteDbRecords(string scriptKey, params object[] arguments);

        IList<IgnoreCaseHashtable> ExecuteDbRecords(string scriptKey, IgnoreCaseHashtable arguments);

        IList<IgnoreCaseHashtable> ExecuteDbRecords(string scriptKey, IsolationLevel isolationLevel, params object[] arguments);

        IList<IgnoreCaseHashtable> ExecuteDbRecords(string scriptKey, IsolationLevel isolationLevel, IgnoreCaseHashtable arguments);

        IList<IgnoreCaseHashtable> ExecuteDbRecords(DbTransaction dbTransaction, string scriptKey, params object[] arguments);

        IList<IgnoreCaseHashtable> ExecuteDbRecords(DbTransaction dbTransaction, string scriptKey, IgnoreCaseHashtable arguments);


        /// <summary>
        /// Mirrors ExecuteTableSchema, returning hashtables instead of a DataTable.
        /// </summary>
        IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(string scriptKey, params object[] arguments);

        IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(string scriptKey, IgnoreCaseHashtable arguments);

        IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(string scriptKey, IsolationLevel isolationLevel, params object[] arguments);

        IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(string scriptKey, IsolationLevel isolationLevel, IgnoreCaseHashtable arguments);

        IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(DbTransaction dbTransaction, string scriptKey, params object[] arguments);

        IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(DbTransaction dbTransaction, string scriptKey, IgnoreCaseHashtable arguments);



        /// <summary>
        /// Sources and their SmartSourceSetting are each created from a source Guid plus either an
        /// account number or an owner Guid.
        /// </summary>
        ISource CreateSource(Guid sourceId,string accountNumber);

        ISource CreateSource(Guid sourceId,Guid ownerId);

        SmartSourceSetting CreateSmartSourceSetting(Guid sourceId,Guid ownerId);

        SmartSourceSetting CreateSmartSourceSetting(Guid sourceId, string accountNumber);

        void Initialize(string instanceNumber);

        /// <summary>
        /// Same as the overload above, but also takes a DbTransaction as its first parameter.
        /// </summary>
        void Initialize(DbTransaction melnomexTransaction, string instanceNumber);
    }
}
