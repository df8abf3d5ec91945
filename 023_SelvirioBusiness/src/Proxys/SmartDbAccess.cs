/*
 * Implements ISmartDbAccess as a set of script-keyed database calls. Each call takes a scriptKey
 * plus either positional params arguments or an IgnoreCaseHashtable, optionally with an
 * IsolationLevel or an existing DbTransaction. Methods marked with the PostSharp.Laos
 * ScriptorAspect attribute have bodies that return only default values or do nothing, so their
 * behaviour depends on what that aspect does around the call. The DataTable methods carry no
 * aspect; they call ExecuteDbRecordInstances and convert its result with ToDataTable. The class
 * has no fields, so calls share no state here.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using PostSharp.Laos;
using Furious.Common;
using Furious.Data;
using Furious.Data.SQLite;
using Selvirio.Business.Core;
using Selvirio.Business.Core.Extensions;
using Selvirio.Business.Helper;
using Selvirio.Business.Metadata;
using Selvirio.Business.Scriptor;

namespace Selvirio.Business.Proxys
{
    /// <summary>
    /// Has no constructor or fields. Each member is one of three kinds: an aspect-marked method
    /// whose body returns a default or is empty, a DataTable wrapper over ExecuteDbRecordInstances,
    /// or a DbTransaction overload that throws NotSupportedException.
    /// </summary>
    public class SmartDbAccess:ISmartDbAccess
    {
        /// <summary>
        /// The body returns null, so script text for scriptKey can only reach the caller through
        /// the ScriptorAspect attribute.
        /// </summary>
        [ScriptorAspect]
        public string GetScript(string scriptKey)
        {
        	return default(String);
        }

        /// <summary>
        /// The scalar overloads differ only in how arguments arrive: as a params array or as an
        /// IgnoreCaseHashtable, with or without an IsolationLevel. ExecuteScalar("key", 5, "x")
        /// gives an arguments array of length 2, and a call with no extra values gives an empty
        /// array rather than null.
        /// </summary>
        [ScriptorAspect]
        public Object ExecuteScalar(string scriptKey, params Object[] arguments)
        {
        	return default(Object);
        }

        [ScriptorAspect]
        public Object ExecuteScalar(string scriptKey, IgnoreCaseHashtable arguments)
        {
        	return default(Object);
        }

        /// <summary>
        /// ExecuteScalar("key", IsolationLevel.ReadCommitted, 1) binds here, not to the plain
        /// params overload, because IsolationLevel matches exactly where the other overload needs a
        /// conversion to Object. So an IsolationLevel passed first as a script value is taken as
        /// the isolation level.
        /// </summary>
        [ScriptorAspect]
        public Object ExecuteScalar(string scriptKey, IsolationLevel isolationLevel, params Object[] arguments)
        {
        	return default(Object);
        }

        [ScriptorAspect]
        public Object ExecuteScalar(string scriptKey, IsolationLevel isolationLevel, IgnoreCaseHashtable arguments)
        {
        	return default(Object);
        }

        /// <summary>
        /// This DbTransaction overload keeps the aspect. The DbTransaction overloads for tables,
        /// record instances and record schemas throw instead.
        /// </summary>
        [ScriptorAspect]
        public Object ExecuteScalar(DbTransaction dbTransaction, string scriptKey, 
            params Object[] arguments)
        {
        	return default(Object);
        }

        [ScriptorAspect]
        public Object ExecuteScalar(DbTransaction dbTransaction, string scriptKey, IgnoreCaseHashtable arguments)
        {
        	return default(Object);
        }

        /// <summary>
        /// The body is empty, so without the aspect a call runs nothing and reports nothing.
        /// </summary>
        [ScriptorAspect]
        public void ExecuteNonQuery(string scriptKey, params Object[] arguments)
        {
        }

        [ScriptorAspect]
        public void ExecuteNonQuery(string scriptKey, IgnoreCaseHashtable arguments)
        {
        }

        [ScriptorAspect]
        public void ExecuteNonQuery(string scriptKey, IsolationLevel isolationLevel, params Object[] arguments)
        {
        }

        [ScriptorAspect]
        public void ExecuteNonQuery(string scriptKey, IsolationLevel isolationLevel, IgnoreCaseHashtable arguments)
        {
        }

        [ScriptorAspect]
        public void ExecuteNonQuery(DbTransaction dbTransaction, string scriptKey, 
            params Object[] arguments)
        {
        }

        [ScriptorAspect]
        public void ExecuteNonQuery(DbTransaction dbTransaction, string scriptKey, 
            IgnoreCaseHashtable arguments)
        {
        }

        /// <summary>
        /// Runs ExecuteDbRecordInstances with the same key and arguments, then converts the result
        /// with ToDataTable. The query work happens in that aspect-marked overload, so changing it
        /// changes this result.
        /// </summary>
        public DataTable ExecuteTable(string scriptKey, params Object[] arguments)
        {
            return ExecuteDbRecordInstances(scriptKey,arguments).ToDataTable();
        }

        /// <summary>
        /// Follows the same route as the params overload but holds the instances in a local before
        /// converting them.
        /// </summary>
        public DataTable ExecuteTable(string scriptKey, IgnoreCaseHashtable arguments)
        {
            var dbRecordInstances = ExecuteDbRecordInstances(scriptKey, arguments);
            return dbRecordInstances.ToDataTable();
        }

        /// <summary>
        /// Passes the IsolationLevel unchanged to the matching ExecuteDbRecordInstances overload.
        /// </summary>
        public DataTable ExecuteTable(string scriptKey, IsolationLevel isolationLevel, params Object[] arguments)
        {
            return ExecuteDbRecordInstances(scriptKey, isolationLevel, arguments).ToDataTable();
        }

        public DataTable ExecuteTable(string scriptKey, IsolationLevel isolationLevel, IgnoreCaseHashtable arguments)
        {
            return ExecuteDbRecordInstances(scriptKey, isolationLevel, arguments).ToDataTable();
        }

        /// <summary>
        /// Throws NotSupportedException. Delegating would not help, because the DbTransaction
        /// overloads of ExecuteDbRecordInstances throw the same exception.
        /// </summary>
        public DataTable ExecuteTable(DbTransaction dbTransaction, string scriptKey, params Object[] arguments)
        {
            throw new NotSupportedException();
        }

        public DataTable ExecuteTable(DbTransaction dbTransaction, string scriptKey, IgnoreCaseHashtable arguments)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Makes the same ExecuteDbRecordInstances call and ToDataTable conversion as the matching
        /// ExecuteTable overload. For the same key and arguments, both methods build their tables
        /// the same way.
        /// </summary>
        public DataTable ExecuteTableSchema(string scriptKey, params Object[] arguments)
        {
            return ExecuteDbRecordInstances(scriptKey, arguments).ToDataTable();
            
        }

        public DataTable ExecuteTableSchema(string scriptKey, IgnoreCaseHashtable arguments)
        {
            return ExecuteDbRecordInstances(scriptKey, arguments).ToDataTable();
        }

        public DataTable ExecuteTableSchema(string scriptKey, IsolationLevel isolationLevel, params Object[] arguments)
        {
            return ExecuteDbRecordInstances(scriptKey,isolationLevel,arguments).ToDataTable();
        }

        public DataTable ExecuteTableSchema(string scriptKey, IsolationLevel isolationLevel, IgnoreCaseHashtable arguments)
        {
            return ExecuteDbRecordInstances(scriptKey,isolationLevel,arguments).ToDataTable();
        }

        /// <summary>
        /// Throws NotSupportedException, like the DbTransaction overloads of ExecuteTable.
        /// </summary>
        public DataTable ExecuteTableSchema(DbTransaction dbTransaction, string scriptKey, params Object[] arguments)
        {
            throw new NotSupportedException();
        }

        public DataTable ExecuteTableSchema(DbTransaction dbTransaction, string scriptKey, IgnoreCaseHashtable arguments)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The record overloads return a single IgnoreCaseHashtable. The body gives null, so any
        /// row content has to come from the aspect.
        /// </summary>
        [ScriptorAspect]
        public IgnoreCaseHashtable ExecuteDbRecord(string scriptKey, params Object[] arguments)
        {
        	return default(IgnoreCaseHashtable);
        }

        [ScriptorAspect]
        public IgnoreCaseHashtable ExecuteDbRecord(string scriptKey, IgnoreCaseHashtable arguments)
        {
        	return default(IgnoreCaseHashtable);
        }

        [ScriptorAspect]
        public IgnoreCaseHashtable ExecuteDbRecord(string scriptKey, IsolationLevel isolationLevel, params Object[] arguments)
        {
        	return default(IgnoreCaseHashtable);
        }

        [ScriptorAspect]
        public IgnoreCaseHashtable ExecuteDbRecord(string scriptKey, IsolationLevel isolationLevel, IgnoreCaseHashtable arguments)
        {
        	return default(IgnoreCaseHashtable);
        }

        [ScriptorAspect]
        public IgnoreCaseHashtable ExecuteDbRecord(DbTransaction dbTransaction, string scriptKey, 
            params Object[] arguments)
        {
        	return default(IgnoreCaseHashtable);
        }

        [ScriptorAspect]
        public IgnoreCaseHashtable ExecuteDbRecord(DbTransaction dbTransaction, string scriptKey, 
            IgnoreCaseHashtable arguments)
        {
        	return default(IgnoreCaseHashtable);
        }

        /// <summary>
        /// The ExecuteTable and ExecuteTableSchema methods call the four aspect-marked overloads of
        /// this method. That makes them the source of every DataTable this class returns.
        /// </summary>
        [ScriptorAspect]
        public DbRecordInstances ExecuteDbRecordInstances(string scriptKey, params Object[] arguments)
        {
        	return default(DbRecordInstances);
        }

        [ScriptorAspect]
        public DbRecordInstances ExecuteDbRecordInstances(string scriptKey, IsolationLevel isolationLevel, 
            params Object[] arguments)
        {
        	return default(DbRecordInstances);
        }

        [ScriptorAspect]
        public DbRecordInstances ExecuteDbRecordInstances(string scriptKey, IgnoreCaseHashtable arguments)
        {
        	return default(DbRecordInstances);
        }

        [ScriptorAspect]
        public DbRecordInstances ExecuteDbRecordInstances(string scriptKey, IsolationLevel isolationLevel, 
            IgnoreCaseHashtable arguments)
        {
        	return default(DbRecordInstances);
        }

        /// <summary>
        /// Throws NotSupportedException and has no aspect. A caller holding an open DbTransaction
        /// therefore cannot get record instances or tables from this class.
        /// </summary>
        public DbRecordInstances ExecuteDbRecordInstances(DbTransaction dbTransaction, string scriptKey, 
            params Object[] arguments)
        {
            throw new NotSupportedException();
        }

        public DbRecordInstances ExecuteDbRecordInstances(DbTransaction dbTransaction, string scriptKey, 
            IgnoreCaseHashtable arguments)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The multi-record overloads return a list of IgnoreCaseHashtable, and their bodies return
        /// null.
        /// </summary>
        [ScriptorAspect]
        public IList<IgnoreCaseHashtable> ExecuteDbRecords(string scriptKey, params Object[] arguments)
        {
        	return default(IList<IgnoreCaseHashtable>);
        }

        [ScriptorAspect]
        public IList<IgnoreCaseHashtable> ExecuteDbRecords(string scriptKey, IgnoreCaseHashtable arguments)
        {
        	return default(IList<IgnoreCaseHashtable>);
        }

        [ScriptorAspect]
        public IList<IgnoreCaseHashtable> ExecuteDbRecords(string scriptKey, IsolationLevel isolationLevel, 
            params Object[] arguments)
        {
        	return default(IList<IgnoreCaseHashtable>);
        }

        [ScriptorAspect]
        public IList<IgnoreCaseHashtable> ExecuteDbRecords(string scriptKey, IsolationLevel isolationLevel, 
            IgnoreCaseHashtable arguments)
        {
        	return default(IList<IgnoreCaseHashtable>);
        }

        [ScriptorAspect]
        public IList<IgnoreCaseHashtable> ExecuteDbRecords(DbTransaction dbTransaction, string scriptKey, 
            params Object[] arguments)
        {
        	return default(IList<IgnoreCaseHashtable>);
        }

        [ScriptorAspect]
        public IList<IgnoreCaseHashtable> ExecuteDbRecords(DbTransaction dbTransaction, string scriptKey, 
            IgnoreCaseHashtable arguments)
        {
        	return default(IList<IgnoreCaseHashtable>);
        }

        /// <summary>
        /// The schema overloads share the record-list return type. Unlike ExecuteDbRecords, their
        /// DbTransaction forms throw rather than being aspect-marked.
        /// </summary>
        [ScriptorAspect]
        public IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(string scriptKey, params Object[] arguments)
        {
        	return default(IList<IgnoreCaseHashtable>);
        }

        [ScriptorAspect]
        public IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(string scriptKey, IgnoreCaseHashtable arguments)
        {
        	return default(IList<IgnoreCaseHashtable>);
        }

        [ScriptorAspect]
        public IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(string scriptKey, IsolationLevel isolationLevel, 
            params Object[] arguments)
        {
        	return default(IList<IgnoreCaseHashtable>);
        }

        [ScriptorAspect]
        public IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(string scriptKey, IsolationLevel isolationLevel, 
            IgnoreCaseHashtable arguments)
        {
        	return default(IList<IgnoreCaseHashtable>);
        }

        /// <summary>
        /// Throws NotSupportedException, matching the other DbTransaction overloads that return
        /// tables or record instances.
        /// </summary>
        public IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(DbTransaction dbTransaction, string scriptKey, 
            params Object[] arguments)
        {
            throw new NotSupportedException();
        }

        public IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(DbTransaction dbTransaction, string scriptKey, 
            IgnoreCaseHashtable arguments)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Both CreateSource overloads take sourceId and differ in the second key: an account
        /// number string or an owner Guid. Each body returns null.
        /// </summary>
        [ScriptorAspect]
        public ISource CreateSource(Guid sourceId, String accountNumber)
        {
        	return default(ISource);
        }

        [ScriptorAspect]
        public ISource CreateSource(Guid sourceId, Guid ownerId)
        {
        	return default(ISource);
        }

        /// <summary>
        /// The body is empty, so any setup for instanceNumber depends on the aspect.
        /// </summary>
        [ScriptorAspect]
        public void Initialize(String instanceNumber)
        {
        }

        /// <summary>
        /// This DbTransaction form throws NotSupportedException and has no aspect, so only the
        /// string-only Initialize can be called without an exception.
        /// </summary>
        public void Initialize(DbTransaction melnomexTransaction, String instanceNumber)
        {
            throw new NotSupportedException();
        }
    }
}
