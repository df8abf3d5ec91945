/*
 * Implements ISmartDbAccess over the one ISingleDbAccess passed to the constructor. Each
 * script-key method resolves its key with GetScript, which reads the SQL text from T_Sql_Script
 * through a separately resolved ISingleDbAccess. It then forwards that text, the arguments and any
 * isolation level or transaction to DbAccess. The metadata methods hand their work to
 * SourceBuilder or SmartSourceBuilder. Initialize builds an instance's account database:
 * IMiddleAdapter prepares access for that instance, the method finds the instance's owner in the
 * V_Erp tree along with every owner below it, reads the T_TableInfo and T_FieldInfo rows for those
 * owners, and has the instance's ISingleDbAccess create each table inside one account transaction.
 */
using System;
using Furious;
using System.Data;
using Furious.Data;
using System.Data.Common;
using System.Collections.Generic;
using Furious.Common;
using Furious.Authentication;

using Selvirio.Business.Metadata;

namespace Selvirio.Business
{
    /// <summary>
    /// Holds only DbAccess, set once in the constructor, and the lazily filled helper field; it
    /// keeps no connection or transaction open between calls.
    /// </summary>
    public class SmartDbAccess : ISmartDbAccess
    {
        #region Property

        /// <summary>
        /// Backing field for Helper; it stays null until the first read or an explicit set.
        /// </summary>
        private IHelper helper;

        /// <summary>
        /// Private setter, so only the constructor assigns it. Every forwarding method and the
        /// metadata reads in Initialize use it, but GetScript does not.
        /// </summary>
        public ISingleDbAccess DbAccess { get; private set; }

        public IHelper Helper
        {
            get
            {
                // On the first read this resolves IHelper from the container and caches it, so
                // later reads return the same object. A value set through the setter is returned
                // as is, and setting null makes the next read resolve again.
                return helper ?? (helper = Global.Instance.ContainerAdapter.Resolve<IHelper>());
            }
            set
            {
                helper = value;
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// dbAccess is stored as given with no null check; a null would only surface when a method
        /// first uses DbAccess.
        /// </summary>
        public SmartDbAccess(ISingleDbAccess dbAccess)
        {
            DbAccess = dbAccess;
        }

        #endregion

        #region Script

        /// <summary>
        /// 根据ScriptKey获取Script
        /// </summary>
        /// <param name="scriptKey"></param>
        /// <returns></returns>
        [SessionInspect]
        public string GetScript(string scriptKey)
        {
            var arguments = new IgnoreCaseHashtable();
            // The key carries the @FKey name that the lookup query below binds.
            arguments["@FKey"] = scriptKey;

            // The lookup runs on a container-resolved ISingleDbAccess rather than on DbAccess, and
            // with no transaction, whatever overload called it.
            var single = Global.Instance.ContainerAdapter.Resolve<ISingleDbAccess>();
            var value = single.ExecuteScalar("Select FScript From T_Sql_Script Where FKey=@FKey", arguments);

            // A missing row (null) and a NULL FScript (DBNull) both end in a FuriousException
            // naming the key, so no forwarding method reaches DbAccess without text read from the
            // table.
            if (value == null || value == DBNull.Value)
            {
                throw new FuriousException("Invalid ScriptKey:'{0}'", scriptKey);
            }
            // ExecuteScalar returns object, so the script text is taken through ToString.
            return value.ToString();
        }

        #endregion

        #region Db Access

        [SessionInspect]
        public object ExecuteScalar(string scriptKey, params object[] arguments)
        {
            // This is the pattern for every method below. The key is resolved first, which can
            // throw before DbAccess is touched, and then the script and arguments are forwarded
            // unchanged.
            return DbAccess.ExecuteScalar(GetScript(scriptKey), arguments);
        }

        [SessionInspect]
        public object ExecuteScalar(string scriptKey, IgnoreCaseHashtable arguments)
        {
            return DbAccess.ExecuteScalar(GetScript(scriptKey), arguments);
        }

        [SessionInspect]
        public object ExecuteScalar(string scriptKey, IsolationLevel isolationLevel, params object[] arguments)
        {
            // The isolation level goes only to the execution call; the key lookup ignores it.
            return DbAccess.ExecuteScalar(GetScript(scriptKey), isolationLevel, arguments);
        }

        [SessionInspect]
        public object ExecuteScalar(string scriptKey, IsolationLevel isolationLevel, IgnoreCaseHashtable arguments)
        {
            return DbAccess.ExecuteScalar(GetScript(scriptKey), isolationLevel, arguments);
        }

        [SessionInspect]
        public object ExecuteScalar(DbTransaction dbTransaction, string scriptKey, params object[] arguments)
        {
            // Only the execution runs on dbTransaction; the GetScript lookup is a separate call on
            // its own access object.
            return DbAccess.ExecuteScalar(dbTransaction, GetScript(scriptKey), arguments);
        }

        [SessionInspect]
        public object ExecuteScalar(DbTransaction dbTransaction, string scriptKey, IgnoreCaseHashtable arguments)
        {
            return DbAccess.ExecuteScalar(dbTransaction, GetScript(scriptKey), arguments);
        }

        [SessionInspect]
        public void ExecuteNonQuery(string scriptKey, params object[] arguments)
        {
            DbAccess.ExecuteNonQuery(GetScript(scriptKey), arguments);
        }

        [SessionInspect]
        public void ExecuteNonQuery(string scriptKey, IgnoreCaseHashtable arguments)
        {
            DbAccess.ExecuteNonQuery(GetScript(scriptKey), arguments);
        }

        [SessionInspect]
        public void ExecuteNonQuery(string scriptKey, IsolationLevel isolationLevel, params object[] arguments)
        {
            DbAccess.ExecuteNonQuery(GetScript(scriptKey), isolationLevel, arguments);
        }

        [SessionInspect]
        public void ExecuteNonQuery(string scriptKey, IsolationLevel isolationLevel, IgnoreCaseHashtable arguments)
        {
            DbAccess.ExecuteNonQuery(GetScript(scriptKey), isolationLevel, arguments);
        }


        [SessionInspect]
        public void ExecuteNonQuery(DbTransaction dbTransaction, string scriptKey, params object[] arguments)
        {
            DbAccess.ExecuteNonQuery(dbTransaction, GetScript(scriptKey), arguments);
        }

        [SessionInspect]
        public void ExecuteNonQuery(DbTransaction dbTransaction, string scriptKey, IgnoreCaseHashtable arguments)
        {
            DbAccess.ExecuteNonQuery(dbTransaction, GetScript(scriptKey), arguments);
        }

        [SessionInspect]
        public DataTable ExecuteTable(string scriptKey, params object[] arguments)
        {
            // Same as the other overloads, with the resolved script held in a local before
            // forwarding.
            var script = GetScript(scriptKey);
            return DbAccess.ExecuteTable(script, arguments);
        }

        [SessionInspect]
        public DataTable ExecuteTable(string scriptKey, IgnoreCaseHashtable arguments)
        {
            var script = GetScript(scriptKey);
            return DbAccess.ExecuteTable(script, arguments);
        }


        [SessionInspect]
        public DataTable ExecuteTable(string scriptKey, IsolationLevel isolationLevel, params object[] arguments)
        {
            return DbAccess.ExecuteTable(GetScript(scriptKey), isolationLevel, arguments);
        }

        [SessionInspect]
        public DataTable ExecuteTable(string scriptKey, IsolationLevel isolationLevel, IgnoreCaseHashtable arguments)
        {
            return DbAccess.ExecuteTable(GetScript(scriptKey), isolationLevel, arguments);
        }


        [SessionInspect]
        public DataTable ExecuteTable(DbTransaction dbTransaction, string scriptKey, params object[] arguments)
        {
            return DbAccess.ExecuteTable(dbTransaction, GetScript(scriptKey), arguments);
        }

        [SessionInspect]
        public DataTable ExecuteTable(DbTransaction dbTransaction, string scriptKey, IgnoreCaseHashtable arguments)
        {
            return DbAccess.ExecuteTable(dbTransaction, GetScript(scriptKey), arguments);
        }

        [SessionInspect]
        public DataTable ExecuteTableSchema(string scriptKey, params object[] arguments)
        {
            // Schema overloads follow the same resolve-then-forward steps, calling
            // ExecuteTableSchema on DbAccess.
            return DbAccess.ExecuteTableSchema(GetScript(scriptKey), arguments);
        }

        [SessionInspect]
        public DataTable ExecuteTableSchema(string scriptKey, IgnoreCaseHashtable arguments)
        {
            return DbAccess.ExecuteTableSchema(GetScript(scriptKey), arguments);
        }


        [SessionInspect]
        public DataTable ExecuteTableSchema(string scriptKey, IsolationLevel isolationLevel, params object[] arguments)
        {
            return DbAccess.ExecuteTableSchema(GetScript(scriptKey), isolationLevel, arguments);
        }

        [SessionInspect]
        public DataTable ExecuteTableSchema(string scriptKey, IsolationLevel isolationLevel, IgnoreCaseHashtable arguments)
        {
            return DbAccess.ExecuteTableSchema(GetScript(scriptKey), isolationLevel, arguments);
        }


        [SessionInspect]
        public DataTable ExecuteTableSchema(DbTransaction dbTransaction, string scriptKey, params object[] arguments)
        {
            return DbAccess.ExecuteTableSchema(dbTransaction, GetScript(scriptKey), arguments);
        }

        [SessionInspect]
        public DataTable ExecuteTableSchema(DbTransaction dbTransaction, string scriptKey, IgnoreCaseHashtable arguments)
        {
            return DbAccess.ExecuteTableSchema(dbTransaction, GetScript(scriptKey), arguments);
        }


        /// <summary>
        /// Single-record overloads return whatever IgnoreCaseHashtable DbAccess.ExecuteDbRecord
        /// yields for the resolved script.
        /// </summary>
        [SessionInspect]
        public IgnoreCaseHashtable ExecuteDbRecord(string scriptKey, params object[] arguments)
        {
            return DbAccess.ExecuteDbRecord(GetScript(scriptKey), arguments);
        }

        [SessionInspect]
        public IgnoreCaseHashtable ExecuteDbRecord(string scriptKey, IgnoreCaseHashtable arguments)
        {
            return DbAccess.ExecuteDbRecord(GetScript(scriptKey), arguments);
        }

        [SessionInspect]
        public IgnoreCaseHashtable ExecuteDbRecord(string scriptKey, IsolationLevel isolationLevel, params object[] arguments)
        {
            return DbAccess.ExecuteDbRecord(GetScript(scriptKey), isolationLevel, arguments);
        }

        [SessionInspect]
        public IgnoreCaseHashtable ExecuteDbRecord(string scriptKey, IsolationLevel isolationLevel, IgnoreCaseHashtable arguments)
        {
            return DbAccess.ExecuteDbRecord(GetScript(scriptKey), isolationLevel, arguments);
        }


        [SessionInspect]
        public IgnoreCaseHashtable ExecuteDbRecord(DbTransaction dbTransaction, string scriptKey, params object[] arguments)
        {
            return DbAccess.ExecuteDbRecord(dbTransaction, GetScript(scriptKey), arguments);
        }

        [SessionInspect]
        public IgnoreCaseHashtable ExecuteDbRecord(DbTransaction dbTransaction, string scriptKey, IgnoreCaseHashtable arguments)
        {
            return DbAccess.ExecuteDbRecord(dbTransaction, GetScript(scriptKey), arguments);
        }

        [SessionInspect]
        public DbRecordInstances ExecuteDbRecordInstances(string scriptKey, params object[] arguments)
        {
            return DbAccess.ExecuteDbRecordInstances(GetScript(scriptKey), arguments);
        }

        [SessionInspect]
        public DbRecordInstances ExecuteDbRecordInstances(string scriptKey, IsolationLevel isolationLevel, params object[] arguments)
        {
            return DbAccess.ExecuteDbRecordInstances(GetScript(scriptKey), isolationLevel, arguments);
        }


        [SessionInspect]
        public DbRecordInstances ExecuteDbRecordInstances(string scriptKey, IgnoreCaseHashtable arguments)
        {
            return DbAccess.ExecuteDbRecordInstances(GetScript(scriptKey), arguments);
        }

        [SessionInspect]
        public DbRecordInstances ExecuteDbRecordInstances(string scriptKey, IsolationLevel isolationLevel, IgnoreCaseHashtable arguments)
        {
            return DbAccess.ExecuteDbRecordInstances(GetScript(scriptKey), isolationLevel, arguments);
        }

        [SessionInspect]
        public DbRecordInstances ExecuteDbRecordInstances(DbTransaction dbTransaction, string scriptKey, params object[] arguments)
        {
            return DbAccess.ExecuteDbRecordInstances(dbTransaction, GetScript(scriptKey), arguments);
        }

        [SessionInspect]
        public DbRecordInstances ExecuteDbRecordInstances(DbTransaction dbTransaction, string scriptKey, IgnoreCaseHashtable arguments)
        {
            return DbAccess.ExecuteDbRecordInstances(dbTransaction, GetScript(scriptKey), arguments);
        }


        /// <summary>
        /// List overloads forward to DbAccess.ExecuteDbRecords in the same three call forms.
        /// </summary>
        [SessionInspect]
        public IList<IgnoreCaseHashtable> ExecuteDbRecords(string scriptKey, params object[] arguments)
        {
            return DbAccess.ExecuteDbRecords(GetScript(scriptKey), arguments);
        }

        [SessionInspect]
        public IList<IgnoreCaseHashtable> ExecuteDbRecords(string scriptKey, IgnoreCaseHashtable arguments)
        {
            return DbAccess.ExecuteDbRecords(GetScript(scriptKey), arguments);
        }


        [SessionInspect]
        public IList<IgnoreCaseHashtable> ExecuteDbRecords(string scriptKey, IsolationLevel isolationLevel, params object[] arguments)
        {
            return DbAccess.ExecuteDbRecords(GetScript(scriptKey), isolationLevel, arguments);
        }

        [SessionInspect]
        public IList<IgnoreCaseHashtable> ExecuteDbRecords(string scriptKey, IsolationLevel isolationLevel, IgnoreCaseHashtable arguments)
        {
            return DbAccess.ExecuteDbRecords(GetScript(scriptKey), isolationLevel, arguments);
        }

        [SessionInspect]
        public IList<IgnoreCaseHashtable> ExecuteDbRecords(DbTransaction dbTransaction, string scriptKey, params object[] arguments)
        {
            return DbAccess.ExecuteDbRecords(dbTransaction, GetScript(scriptKey), arguments);
        }

        [SessionInspect]
        public IList<IgnoreCaseHashtable> ExecuteDbRecords(DbTransaction dbTransaction, string scriptKey, IgnoreCaseHashtable arguments)
        {
            return DbAccess.ExecuteDbRecords(dbTransaction, GetScript(scriptKey), arguments);
        }

        /// <summary>
        /// Record-schema overloads forward to DbAccess.ExecuteDbRecordSchema in the same three call
        /// forms.
        /// </summary>
        [SessionInspect]
        public IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(string scriptKey, params object[] arguments)
        {
            return DbAccess.ExecuteDbRecordSchema(GetScript(scriptKey), arguments);
        }

        [SessionInspect]
        public IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(string scriptKey, IgnoreCaseHashtable arguments)
        {
            return DbAccess.ExecuteDbRecordSchema(GetScript(scriptKey), arguments);
        }

        [SessionInspect]
        public IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(string scriptKey, IsolationLevel isolationLevel, params object[] arguments)
        {
            return DbAccess.ExecuteDbRecordSchema(GetScript(scriptKey), isolationLevel, arguments);
        }

        [SessionInspect]
        public IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(string scriptKey, IsolationLevel isolationLevel, IgnoreCaseHashtable arguments)
        {
            return DbAccess.ExecuteDbRecordSchema(GetScript(scriptKey), isolationLevel, arguments);
        }

        [SessionInspect]
        public IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(DbTransaction dbTransaction, string scriptKey, params object[] arguments)
        {
            return DbAccess.ExecuteDbRecordSchema(dbTransaction, GetScript(scriptKey), arguments);
        }

        [SessionInspect]
        public IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(DbTransaction dbTransaction, string scriptKey, IgnoreCaseHashtable arguments)
        {
            return DbAccess.ExecuteDbRecordSchema(dbTransaction, GetScript(scriptKey), arguments);
        }


        [SessionInspect]
        public ISource CreateSource(Guid sourceId, string accountNumber)
        {
            // The account-number path creates SourceBuilder with its default property values; the
            // owner-ID overload below fills in this object's DbAccess and Helper before building.
            var builder = new SourceBuilder();
            return builder.CreateSource(sourceId, accountNumber);
        }

        [SessionInspect]
        public ISource CreateSource(Guid sourceId, Guid ownerId)
        {
            // The builder receives this object's DbAccess and the Helper property; reading Helper
            // here resolves it from the container if it has not been resolved yet.
            var builder = new SourceBuilder
                              {
                                  DbAccess = DbAccess,
                                  Helper = Helper
                              };

            return builder.CreateSource(sourceId, ownerId);
        }

        [SessionInspect]
        public SmartSourceSetting CreateSmartSourceSetting(Guid sourceId, Guid ownerId)
        {
            // Both SmartSourceSetting overloads use a SmartSourceBuilder with default property
            // values and differ only in whether the owner is given by ID or by account number.
            var builder = new SmartSourceBuilder();
            return builder.CreateSetting(sourceId, ownerId);
        }

        [SessionInspect]
        public SmartSourceSetting CreateSmartSourceSetting(Guid sourceId, string accountNumber)
        {
            var builder = new SmartSourceBuilder();
            return builder.CreateSetting(sourceId, accountNumber);
        }

        /// <summary>
        /// 生成Account数据库结构
        /// </summary>
        /// <param name="instanceNumber"></param>
        [SessionInspect]
        public virtual void Initialize(string instanceNumber)
        {
            // Opens a connection from DbAccess and a transaction on it, and passes that
            // transaction to the overload below. Commit is reached only if that overload returns
            // normally; an exception skips it and the using blocks dispose the transaction and the
            // connection.
            using (var connection = DbAccess.CreateConnection())
            {
                using (var transaction = connection.BeginTransaction())
                {
                    //创建Account数据库
                    Initialize(transaction, instanceNumber);
                    transaction.Commit();
                }
            }
        }

        [SessionInspect]
        public virtual void Initialize(DbTransaction melnomexTransaction, string instanceNumber)
        {
            // IMiddleAdapter must be registered in the container. Its InitializeAccountDbAccess
            // call for the instance comes before the keyed Resolve of ISingleDbAccess below, so
            // the two steps must stay in this order.
            var adapter = Global.Instance.ContainerAdapter.Resolve<IMiddleAdapter>();

            //初始化数据库地址
            adapter.InitializeAccountDbAccess(instanceNumber);

            //创建Account数据库
            var singleDbAccess = Global.Instance.ContainerAdapter.Resolve<ISingleDbAccess>(instanceNumber);

            // A container that yields no ISingleDbAccess for the instance number stops the run
            // before any metadata is read.
            if (singleDbAccess == null) throw new Exception(string.Format("ISingleDbAccess For {0} Is Null!", instanceNumber));

            //读取动态增加表
            var ownerScript = string.Format(@"SELECT * FROM V_Erp");
            var instanceScript = @"SELECT FErpID FROM T_ErpInstance WHERE FNumber =@FNumber ";
            var instanceArguments = new IgnoreCaseHashtable();
            instanceArguments["@FNumber"] = instanceNumber;

            // The owner table is read on the caller's transaction, so it sees that transaction's
            // uncommitted changes.
            var owners = DbAccess.ExecuteTable(melnomexTransaction, ownerScript);
            // The instance lookup goes through DbAccess with the named @FNumber argument and no
            // transaction argument.
            var instaceValue = DbAccess.ExecuteScalar(instanceScript, instanceArguments);
            // A null result becomes Guid.Empty; any other value is cast straight to Guid, so
            // FErpID must come back as a Guid.
            var ownerId = instaceValue != null ? (Guid)instaceValue : Guid.Empty;

            // An unknown instance number and an FErpID equal to Guid.Empty both end here, before
            // any table is read.
            if (ownerId == Guid.Empty)
            {
                throw new Exception("Instance Number Invalid !");
            }

            // Builds an OR condition over FOwnerID covering the instance's own owner row and every
            // row below it. For owner A with children B and C it yields FOwnerID = 'A' Or FOwnerID
            // = 'B' Or FOwnerID = 'C'.
            var ownerFilter = GetAvailableOwnerFilter(owners, ownerId, "FOwnerID");
            var tableInfoScript = string.Format(@"SELECT * FROM T_TableInfo WHERE ({0})", ownerFilter);

            // Takes every T_TableInfo row belonging to those owners, read on the caller's
            // transaction.
            var tableInfos = DbAccess.ExecuteTable(melnomexTransaction, tableInfoScript);

            // The account tables are created on a connection and transaction of singleDbAccess,
            // while the field metadata is still read through melnomexTransaction, so both
            // transactions stay open together inside this block.
            using (var accountConnection = singleDbAccess.CreateConnection())
            using (var transaction = accountConnection.BeginTransaction())
            {
                foreach (DataRow tableInfoRow in tableInfos.Rows)
                {
                    // FTableName is cast to string, so a NULL table name throws here;
                    // ReadTableInfo trims the name and reads its fields in FOrder order.
                    var tableInfo = ReadTableInfo(melnomexTransaction, (string)tableInfoRow["FTableName"]);

                    // A T_TableInfo entry with no T_FieldInfo rows is skipped, so nothing is
                    // created for it.
                    if (tableInfo == null || tableInfo.Fields.Count <= 0)
                        continue;

                    // Each table is handed to the account's ISingleDbAccess on the same account
                    // transaction, one table at a time in T_TableInfo row order.
                    singleDbAccess.Initialize(transaction, tableInfo, false);
                }
                // Commit runs once, after every table, so an exception on any table leaves the
                // account transaction uncommitted. The caller's melnomexTransaction is not
                // committed here.
                transaction.Commit();
            }
        }

        /// <summary>
        /// Returns "1=0" when the owner is not in ownerTable, so the T_TableInfo query then matches
        /// no rows rather than all of them. Otherwise each owner's FRowID is wrapped in single
        /// quotes and joined with Or.
        /// </summary>
        public string GetAvailableOwnerFilter(DataTable ownerTable, Guid ownerId, string fieldName)
        {
            var ownerRows = GetAvailableOwners(ownerTable, ownerId);
            if (ownerRows.Count <= 0) return "1=0";

            var filter = string.Empty;
            foreach (var owner in ownerRows)
            {
                // The first owner starts the condition and each later one is appended with Or. The
                // order follows GetAvailableOwners: the owner itself first, then its descendants
                // depth-first.
                filter = string.IsNullOrEmpty(filter)
                    ? string.Format("{0} = '{1}'", fieldName, owner["FRowID"])
                    : string.Format("{0} Or {1} = '{2}'", filter, fieldName, owner["FRowID"]);
            }
            return filter;
        }

        /// <summary>
        /// Returns an empty list when no row has FRowID equal to ownerId. Otherwise the list holds
        /// that row first, followed by its descendants.
        /// </summary>
        public List<DataRow> GetAvailableOwners(DataTable ownerTable, Guid ownerId)
        {
            var list = new List<DataRow>();

            //获取自己的账套
            var ownerRows = ownerTable.Select(string.Format("FRowID = '{0}'", ownerId));
            if (ownerRows.Length <= 0)
                return list;

            list.Add(ownerRows[0]);

            //获取子账套
            GetAvailableChildOwners(list, ownerTable, ownerId);
            return list;
        }

        /// <summary>
        /// Appends each current row whose FParentErpID equals ownerId, then recurses into that row
        /// before moving to its next sibling, which gives depth-first order.
        /// </summary>
        private static void GetAvailableChildOwners(List<DataRow> list, DataTable ownerTable, Guid ownerId)
        {
            var filter = string.Format("FParentErpID='{0}'", ownerId);
            // An empty ownerId gives an empty filter. The view then holds every current row, all
            // of them are appended, and the check below stops any recursion.
            if (ownerId == Guid.Empty)
            {
                filter = string.Empty;
            }
            // CurrentRows leaves out deleted rows, and the empty sort string keeps the table's own
            // row order.
            var view = new DataView(ownerTable, filter, string.Empty, DataViewRowState.CurrentRows);

            foreach (DataRowView row in view)
            {
                list.Add(row.Row);

                if (!string.IsNullOrEmpty(filter))
                {
                    // FRowID is cast to Guid, so the V_Erp row ID column must hold Guid values for
                    // the recursion to continue.
                    GetAvailableChildOwners(list, ownerTable, (Guid)row["FRowID"]);
                }
            }
        }

        /// <summary>
        /// Performs the same field read as the transaction overload, but on a bare connection with
        /// no transaction set on the command.
        /// </summary>
        private TableInfo ReadTableInfo(DbConnection connection, string tableName)
        {

            // Trimming means the @FTableName parameter and the TableInfo name both carry the name
            // without surrounding spaces.
            tableName = tableName.Trim();

            var tableInfo = new TableInfo(tableName);
            // Joins field rows with their table and orders them by FOrder, so fields are added in
            // that order. Only some of the selected columns are read below.
            var script =
                @"SELECT F.FRowID,FFieldName,F.FTableID,F.FOwnerID,F.FChsName,F.FChtName,F.FEnName,FFieldType,FIsPrimary,FIsIdentity,FIsUnique,FIsNotNull,FMaxLength,FPrecisionLength,FScaleLength,T.FTableName FROM T_FieldInfo F LEFT JOIN T_TableInfo T ON F.FTableID=T.FRowID WHERE T.FTableName=@FTableName Order By F.FOrder";

            using (var command = connection.CreateCommand())
            {
                command.CommandText = script;
                var parameter = command.CreateParameter();
                parameter.ParameterName = "@FTableName";
                parameter.Value = tableName;
                command.Parameters.Add(parameter);
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var field = new FieldInfo();
                        field.FieldName = (string)reader["FFieldName"];
                        // A NULL FFieldType becomes FieldType.String. Any other value is unboxed
                        // to the enum, which needs the column to come back as the enum's
                        // underlying integer type.
                        field.FieldType = reader["FFieldType"] != DBNull.Value ? (FieldType)reader["FFieldType"] : FieldType.String;
                        // These four flags are cast to bool directly, so a NULL in any of them
                        // throws.
                        field.IsPrimary = (bool)reader["FIsPrimary"];
                        field.IsIdentity = (bool)reader["FIsIdentity"];
                        field.IsUnique = (bool)reader["FIsUnique"];
                        field.IsNotNull = (bool)reader["FIsNotNull"];
                        // NULL lengths, precisions and scales become 0.
                        field.MaxLength = reader["FMaxLength"] != DBNull.Value ? (int)reader["FMaxLength"] : 0;
                        field.PrecisionLength = reader["FPrecisionLength"] != DBNull.Value ? (int)reader["FPrecisionLength"] : 0;
                        field.ScaleLength = reader["FScaleLength"] != DBNull.Value ? (int)reader["FScaleLength"] : 0;
                        field.Table = tableInfo;

                        tableInfo.Fields.Add(field.FieldName, field);
                    }
                }
            }
            return tableInfo;
        }

        private static TableInfo ReadTableInfo(DbTransaction transaction, string tableName)
        {
            tableName = tableName.Trim();

            var tableInfo = new TableInfo(tableName);
            var script =
                @"SELECT F.FRowID,FFieldName,F.FTableID,F.FOwnerID,F.FChsName,F.FChtName,F.FEnName,FFieldType,FIsPrimary,FIsIdentity,FIsUnique,FIsNotNull,FMaxLength,FPrecisionLength,FScaleLength,T.FTableName FROM T_FieldInfo F LEFT JOIN T_TableInfo T ON F.FTableID=T.FRowID WHERE T.FTableName=@FTableName Order By F.FOrder";

            using (var command = transaction.Connection.CreateCommand())
            {
                // A command created from the connection is not enlisted in the pending transaction
                // on its own, so it is bound to the transaction explicitly before it executes.
                command.Transaction = transaction;
                command.CommandText = script;
                var parameter = command.CreateParameter();
                parameter.ParameterName = "@FTableName";
                parameter.Value = tableName;
                command.Parameters.Add(parameter);
                using (var reader = command.ExecuteReader())
                {

                    while (reader.Read())
                    {
                        var field = new FieldInfo();
                        field.FieldName = (string)reader["FFieldName"];
                        // FFieldType is handled the same way as in the connection overload: a NULL
                        // becomes String, and any other value is unboxed to FieldType.
                        field.FieldType = reader["FFieldType"] != DBNull.Value ? (FieldType)reader["FFieldType"] : FieldType.String;
                        field.IsPrimary = (bool)reader["FIsPrimary"];
                        field.IsIdentity = (bool)reader["FIsIdentity"];
                        field.IsUnique = (bool)reader["FIsUnique"];
                        field.IsNotNull = (bool)reader["FIsNotNull"];
                        field.MaxLength = reader["FMaxLength"] != DBNull.Value ? (int)reader["FMaxLength"] : 0;
                        field.PrecisionLength = reader["FPrecisionLength"] != DBNull.Value ? (int)reader["FPrecisionLength"] : 0;
                        field.ScaleLength = reader["FScaleLength"] != DBNull.Value ? (int)reader["FScaleLength"] : 0;
                        field.Table = tableInfo;

                        // Fields are keyed by FieldName and added in FOrder order.
                        tableInfo.Fields.Add(field.FieldName, field);
                    }
                }
            }
            return tableInfo;
        }

        /// <summary>
        /// Derives field metadata from the empty result of a select with 1 = 0, so only the column
        /// shape comes back and no rows. The query runs through DbAccess.ExecuteTable.
        /// </summary>
        public TableInfo ReadTableSchema(DbConnection connection, string tableName)
        {
            tableName = tableName.Trim();

            var tableInfo = new TableInfo(tableName);
            // The trimmed table name goes straight into the SQL text, so it must already be a
            // valid table reference.
            var script = string.Format("select * from {0} where 1 = 0", tableName);
            var result = DbAccess.ExecuteTable(script);

            foreach (DataColumn column in result.Columns)
            {
                // Only the properties listed here come from the DataColumn; IsPrimary, precision
                // and scale keep their defaults. DataColumn.MaxLength is -1 when no length is set,
                // and the field type is mapped from the column's CLR type through FieldTypeInfo.
                var field = new FieldInfo
                                {
                                    FieldName = column.ColumnName,
                                    IsNotNull = !column.AllowDBNull,
                                    IsIdentity = column.AutoIncrement,
                                    IsUnique = column.Unique,
                                    MaxLength = column.MaxLength,
                                    FieldType = new FieldTypeInfo(column.DataType).FieldType,
                                    Table = tableInfo
                                };
                tableInfo.Fields.Add(field.FieldName, field);
            }
            return tableInfo;
        }

        public TableInfo ReadTableSchema(DbTransaction transaction, string tableName)
        {
            tableName = tableName.Trim();

            var tableInfo = new TableInfo(tableName);
            var script = string.Format("select * from {0} where 1 = 0", tableName);
            // Same derivation as the connection overload, but the empty select runs on the given
            // transaction through DbAccess.
            var result = DbAccess.ExecuteTable(transaction, script);

            foreach (DataColumn column in result.Columns)
            {
                var field = new FieldInfo
                                {
                                    FieldName = column.ColumnName,
                                    IsNotNull = !column.AllowDBNull,
                                    IsIdentity = column.AutoIncrement,
                                    IsUnique = column.Unique,
                                    MaxLength = column.MaxLength,
                                    FieldType = new FieldTypeInfo(column.DataType).FieldType,
                                    Table = tableInfo
                                };
                tableInfo.Fields.Add(field.FieldName, field);
            }
            return tableInfo;
        }
        #endregion
    }
}
