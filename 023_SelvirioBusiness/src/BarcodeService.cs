/*
 * Serves barcode setting objects and builds rule-based codes for records in an account's tables.
 * The setting getters each hand off to a builder, and SaveBarcodeSetting stores a setting's query
 * and store sources in one transaction. Every CreateCodeByRule and UpdateCodeByRule overload
 * funnels into CreateOrUpdateCodeByRule, which runs a Calculator over the container's unnamed
 * database and the account's database; the create path also inserts one row per record into the
 * named table, while the update path only computes. Overloads without a transaction parameter open
 * one on the account database and commit it, while those taking one leave the commit to the
 * caller. GetMappings loads a code instance's rule mappings, grouped by store column and ordered.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;
using Furious;
using Furious.Authentication;
using Furious.Common;
using Furious.Data;
using log4net;
using Microsoft.Practices.Unity;
using Selvirio.Business.Metadata;
using Selvirio.Business.CodeRule;
using Selvirio.Business.Properties;
namespace Selvirio.Business {
     
    /// <summary>
    /// 条码服务
    /// </summary>
    public class BarcodeService : IBarcodeService {

        /// <summary>
        /// Resolves ISingleDbAccess in two ways: unnamed for the database holding
        /// T_Code_Rule_Mapping and saved settings, and named by account number for that account's
        /// business tables.
        /// </summary>
        private readonly IUnityContainer container;
        private readonly ILog logger = LogManager.GetLogger(typeof(BarcodeService));

        public BarcodeService(IUnityContainer container) {
            this.container = container;
        }

        #region Appearance

        /// <summary>
        /// 获取基本设置
        /// </summary>
        /// <param name="functionalId">类别ID</param>
        /// <param name="accountNumber">账套号 </param>
        /// <returns>基本设置</returns>
        [SessionInspect]
        public BarcodeSetting GetBarcodeSetting(Guid functionalId, string accountNumber) {
            // Each setting getter builds a fresh builder per call and returns its result directly;
            // none of them uses this service's container.
            return new BarcodeSettingBuilder().CreateSetting(functionalId, accountNumber);
        }

        [SessionInspect]
        public void SaveBarcodeSetting(Guid functionalId, BarcodeSetting setting) {
            // Both sources go to one helper and are saved under a single transaction, so they are
            // stored together; if Save throws, Commit is skipped and disposing the transaction
            // leaves nothing written.
            ISingleDbAccess biDbAccess = container.Resolve<ISingleDbAccess>();
            using (DbConnection conn = biDbAccess.CreateConnection()) {
                using (DbTransaction trans = conn.BeginTransaction()) {
                    SourceHelper helper = new SourceHelper(biDbAccess);
                    helper.Append(setting.QuerySource);
                    helper.Append(setting.StoreSource);
                    helper.Save(trans);
                    trans.Commit();
                }
            }
        }

        /// <summary>
        /// 获取动态设置
        /// </summary>
        /// <param name="functionalId">类别ID</param>
        /// <param name="accountNumber">账套号</param>
        /// <returns>动态设置</returns>
        [SessionInspect]
        public DynamicSetting GetDynamicSetting(Guid functionalId, string accountNumber) {
            return new DynamicSettingBuilder().CreateSetting(functionalId, accountNumber);
        }

        /// <summary>
        /// 获取动态流水号设置
        /// </summary>
        /// <param name="functionalId">操作ID</param>
        /// <param name="accountNumber">账套号</param>
        /// <returns>动态序列设置</returns>
        [SessionInspect]
        public DynamicSerialSetting GetDynamicSerialSetting(Guid functionalId, string accountNumber) {
            return new DynamicSerialSettingBuilder().CreateSetting(functionalId, accountNumber);
        }

        /// <summary>
        /// 获取动态报表设置
        /// </summary>
        /// <param name="functionalId">类别ID</param>
        /// <param name="accountNumber">账套号</param>
        /// <returns>动态报表设置</returns>
        [SessionInspect]
        public DynamicReportSetting GetDynamicReportSetting(Guid functionalId, string accountNumber) {
            return new DynamicReportSettingBuilder().CreateSetting(functionalId, accountNumber);
        }

        /// <summary>
        /// 获取逻辑设置
        /// </summary>
        /// <param name="logicalId">逻辑ID</param>
        /// <returns>逻辑设置</returns>
        [SessionInspect]
        public LogicalSetting GetLogicalSetting(Guid logicalId) {
            return new LogicalSettingBuilder().CreateSetting(logicalId);
        }
        #endregion

        #region CodeRule
        /// <summary>
        /// 获取规则映射
        /// </summary>
        /// <param name="codeInstanceId">编码实例ID</param>
        /// <returns>按存储列分组的规则映射</returns>
        public IgnoreCaseDictionary<IList<Mapping>> GetMappings(Guid codeInstanceId) {
            ISingleDbAccess biDbAccess = container.Resolve<ISingleDbAccess>();
            // The Calculator is built with only the default database, and only GetMapping is
            // called on it here.
            Calculator calculator = new Calculator(biDbAccess, null);
            IgnoreCaseDictionary<IList<Mapping>> mappings = new IgnoreCaseDictionary<IList<Mapping>>();
            using (DbConnection conn = biDbAccess.CreateConnection()) {
                // The transaction is read-uncommitted and never committed: it only scopes the
                // reads and ends when disposed.
                using (DbTransaction trans = conn.BeginTransaction(IsolationLevel.ReadUncommitted)) {
                    IList<IgnoreCaseHashtable> result = biDbAccess.ExecuteDbRecords(trans,
                                                                                    "Select * From T_Code_Rule_Mapping Where FCodeInstanceID = '{0}'",
                                                                                    new object[] { codeInstanceId });
                    // An instance with no mapping rows is treated as an error rather than an empty
                    // result: it is logged and raised as FuriousException.
                    if(result.Count <= 0) {
                        logger.ErrorFormat("rule mapping not exists, codeInstance:{0}", codeInstanceId);
                        throw new FuriousException(Properties.Resources.BarcodeService_NoFoundRuleMapping);
                    }

                    foreach(IgnoreCaseHashtable record in result) {
                        // Rows are grouped by FStoreColumn, and the dictionary ignores case, so
                        // 'FCode' and 'fcode' share one list.
                        var storeColumn = record["FStoreColumn"].ToString();
                        // FRowID must hold a Guid; each id is loaded into a full Mapping through
                        // the calculator inside the same transaction.
                        var mappingId = (Guid)record["FRowID"];
                        if(!mappings.ContainsKey(storeColumn)) {
                            mappings.Add(storeColumn, new List<Mapping>());
                        }
                        mappings[storeColumn].Add(calculator.GetMapping(trans, mappingId));
                    }
                    // Sorts each group ascending by Order, so orders 3,1,2 become 1,2,3. The cast
                    // holds because every list was created as List<Mapping> above. Equal orders
                    // keep no guaranteed relative position, since List.Sort is unstable.
                    foreach(KeyValuePair<string, IList<Mapping>> mapping in mappings) {
                        ((List<Mapping>)mapping.Value).Sort((x,y)=>{
                                            if(x.Order == y.Order) {
                                                return 0;
                                            }
                                       return x.Order > y.Order ? 1 : -1;
                                      });
                    }
                }
            }
            return mappings;
        }


        /// <summary>
        /// 创建条码流水规则
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="record">记录</param>
        public IgnoreCaseHashtable CreateCodeByRule(string accountNumber, string userName, string tableName, IgnoreCaseHashtable record, string[] primaryKeys) {
            // Opens a connection and transaction on the account's database, runs the transaction
            // overload and commits only if it returns normally; the result is the single built
            // record or null.
            ISingleDbAccess biDbAccess = container.Resolve<ISingleDbAccess>(accountNumber);
            using (DbConnection conn = biDbAccess.CreateConnection()) {
                using (DbTransaction trans = conn.BeginTransaction()) {
                    IgnoreCaseHashtable result = this.CreateCodeByRule(accountNumber, userName, tableName, trans,
                                                                 record, primaryKeys);
                    trans.Commit();
                    return result;
                }
            }
        }

        /// <summary>
        /// Shared core of every CreateCodeByRule and UpdateCodeByRule overload, run inside the
        /// caller's transaction. The Calculator is given both the default and the account database,
        /// and the returned list holds one BuildRecord result per input record, in input order.
        /// </summary>
        private List<IgnoreCaseHashtable> CreateOrUpdateCodeByRule(string accountNumber, string userName, string tableName, DbTransaction trans, List<IgnoreCaseHashtable> records, string[] primaryKeys,bool isCreate) {
            ISingleDbAccess materialDbAccess = this.container.Resolve<ISingleDbAccess>(accountNumber);
            ISingleDbAccess biDbAccess = this.container.Resolve<ISingleDbAccess>();
            Calculator calculator = new Calculator(biDbAccess, materialDbAccess);

            List<IgnoreCaseHashtable> updatedRecords =new List<IgnoreCaseHashtable>();
            if (isCreate) {
                // 'Where 1=0' returns no rows, giving an empty table with the target's columns in
                // which to collect the new rows.
                DataTable table = materialDbAccess.ExecuteTable(trans, "Select * From {0} Where 1=0",new object[]{tableName});
                // Constraints are cleared before rows are added, so the DataTable itself raises no
                // constraint errors while the rows are collected.
                table.Constraints.Clear();
                //在表中创建一条新记录
                foreach(IgnoreCaseHashtable record in records) {
                    // BuildRecord's result is what the caller receives; the inserted row is filled
                    // by UpdateBarcodeRecord from the incoming record instead.
                    IgnoreCaseHashtable updatedRecord = calculator.BuildRecord(trans, tableName, record);
                    UpdateBarcodeRecord(record, table, userName);
                    // Copies each primary-key value from the input into the built record, so the
                    // caller can match each result to its input.
                    foreach(String primaryKey in primaryKeys) {
                        updatedRecord[primaryKey] = record[primaryKey];
                    }
                    updatedRecords.Add(updatedRecord);
                }
                // A single SaveAndUpdate call writes every row added in the loop; with an empty
                // list it is still called, with no new rows.
                materialDbAccess.SaveAndUpdate(trans, table, tableName);
            } else {
                // The update path only computes records: no table is read and no row is written
                // here.
                foreach(IgnoreCaseHashtable record in records) {
                    IgnoreCaseHashtable updateRecord = calculator.BuildRecord(trans, tableName, record);
                    updatedRecords.Add(updateRecord);
                }
                
            }
            return updatedRecords;
        }

       

        /// <summary>
        /// 创建条码流水规则
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="record">记录</param>
        /// <param name="primaryKeys">主键Key数组</param>
        public IgnoreCaseHashtable CreateCodeByRule(string accountNumber, string userName, string tableName, DbTransaction trans, IgnoreCaseHashtable record, String[] primaryKeys) {
            // Wraps the single record in a list for the shared core; the Count check turns an
            // empty result into null.
            List<IgnoreCaseHashtable> records = new List<IgnoreCaseHashtable>();
            records.Add(record);
            List<IgnoreCaseHashtable> updatedRecords = CreateOrUpdateCodeByRule(accountNumber, userName, tableName, trans, records, primaryKeys,true);
            if(updatedRecords.Count <= 0) {
                return null;
            }
            return updatedRecords[0];
        }

        /// <summary>
        /// 根据贴身条码信息更新FBarcodeRuleId列
        /// </summary>
        private static void UpdateBarcodeRecord(IgnoreCaseHashtable record, DataTable table, string userName) {
            // AddNew creates a pending row through the default view; EndEdit at the end adds it to
            // the table, so SaveAndUpdate sees it.
            DataRowView row = table.DefaultView.AddNew();
            foreach(DataColumn column in table.Columns) {
                // Only columns present in the table are copied, matched through the record's
                // case-ignoring lookup; record keys with no matching column are dropped.
                if(record.ContainsKey(column.ColumnName)) {
                    row[column.ColumnName] = record[column.ColumnName];
                }
            }
            // The audit columns are filled only if the table has them, because the column indexer
            // returns null for a missing name; FCreateDate takes local time.
            if(table.Columns["FCreateUserName"] !=null) {
                row["FCreateUserName"] = userName;
            }
            if(table.Columns["FCreateDate"] != null) {
                row["FCreateDate"] = DateTime.Now;
            }
            if(table.Columns["FBarcodeRuleID"] != null) {
                StringBuilder barcodeRuleString = new StringBuilder();
                // Collects every entry whose key starts with "__", strips the prefix and joins the
                // entries as 'key = value' separated by '|'. For example, __Batch=B01 and __Line=7
                // give 'Batch = B01|Line = 7', in the record's enumeration order. Each such value
                // must be non-null, because ToString is called on it.
                foreach(KeyValuePair<string, object> pair in record) {
                    if(pair.Key.StartsWith("__")) {
                        string key = pair.Key.Substring(2);
                        string value = pair.Value.ToString();
                        barcodeRuleString.AppendFormat((barcodeRuleString.Length <= 0) ? "{0} = {1}" : "|{0} = {1}", key, value);
                    }
                }
                row["FBarcodeRuleID"] = barcodeRuleString.ToString();
            }
            row.EndEdit();
        }

        /// <summary>
        /// 根据贴身条码规则批量创建多个流水号
        /// </summary>
        /// <param name="trans">事务</param>
        /// <param name="tableName">表名</param>
        /// <param name="records">记录集合</param>
        public List<IgnoreCaseHashtable> CreateCodeByRule(string accountNumber, string userName, string tableName, DbTransaction trans, List<IgnoreCaseHashtable> records, String[] primaryKeys) {
            // Batch create in the caller's transaction; committing or rolling back is left to the
            // caller.
            return CreateOrUpdateCodeByRule(accountNumber, userName, tableName, trans, records, primaryKeys,true);
        }

        /// <summary>
        /// 根据贴身条码规则批量创建多个流水号
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="records">记录集合</param>
        public List<IgnoreCaseHashtable> CreateCodeByRule(string accountNumber, string userName, string tableName, List<IgnoreCaseHashtable> records, String[] primaryKeys) {
            // Opens its own transaction on the account database and commits once every record has
            // been processed, so a failure on any record commits none of them.
            ISingleDbAccess materialDbAccess = this.container.Resolve<ISingleDbAccess>(accountNumber);

            using(DbConnection conn = materialDbAccess.CreateConnection()) {
                using(DbTransaction trans = conn.BeginTransaction()) {
                    List<IgnoreCaseHashtable> updateRecords = CreateCodeByRule(accountNumber, userName, tableName, trans, records, primaryKeys);
                    trans.Commit();
                    return updateRecords;
                }
            }
            
        }
        /// <summary>
        /// 根据贴身条码规则修改流水号
        /// </summary>
        /// <param name="accountNumber">账套</param>
        /// <param name="tableName">表名</param>
        /// <param name="record">记录</param>
        /// <param name="primaryKeys">主键列表</param>
        public IgnoreCaseHashtable UpdateCodeByRule(string accountNumber, string userName, string tableName, IgnoreCaseHashtable record, string[] primaryKeys) {
            // Same connection and commit pattern as the create overloads, but it takes the update
            // path, so nothing is inserted; it returns the first built record or null.
            ISingleDbAccess materialDbAccess = container.Resolve<ISingleDbAccess>(accountNumber);
            using(DbConnection conn = materialDbAccess.CreateConnection()) {
                using(DbTransaction trans = conn.BeginTransaction()) {
                    List<IgnoreCaseHashtable> records = new List<IgnoreCaseHashtable>();
                    records.Add(record);
                    List<IgnoreCaseHashtable> updatedRecords = CreateOrUpdateCodeByRule(accountNumber, userName, tableName, trans, records, primaryKeys, false);
                    trans.Commit();
                    return updatedRecords.Count > 0 ? updatedRecords[0]:null;
                }
            }
        }
        /// <summary>
        /// 根据贴身条码规则修改流水号
        /// </summary>
        /// <param name="accountNumber">账套</param>
        /// <param name="tableName">表名</param>
        /// <param name="records">记录列表</param>
        /// <param name="primaryKeys">主键</param>
        public List<IgnoreCaseHashtable> UpdateCodeByRule(string accountNumber, string userName, string tableName, List<IgnoreCaseHashtable> records, String[] primaryKeys) {
            // Batch update in one account-database transaction, returning the built records in
            // input order.
            ISingleDbAccess materialDbAccess = container.Resolve<ISingleDbAccess>(accountNumber);
            using(DbConnection conn = materialDbAccess.CreateConnection()) {
                using(DbTransaction trans = conn.BeginTransaction()) {
                    List<IgnoreCaseHashtable> updatedRecords = CreateOrUpdateCodeByRule(accountNumber, userName, tableName, trans, records, primaryKeys, false);
                    trans.Commit();
                    return updatedRecords;
                }
            }
        }
        /// <summary>
        /// 根据贴身条码规则修改流水号
        /// </summary>
        /// <param name="accountNumber">账套</param>
        /// <param name="tableName">表名</param>
        /// <param name="record">记录</param>
        /// <param name="primaryKeys">主键列表</param>
        public IgnoreCaseHashtable UpdateCodeByRule(string accountNumber, string userName, string tableName, DbTransaction trans, IgnoreCaseHashtable record, string[] primaryKeys) {
            // Update in the caller's transaction; the caller owns the commit.
            List<IgnoreCaseHashtable> records = new List<IgnoreCaseHashtable>();
            records.Add(record);
            List<IgnoreCaseHashtable> updatedRecords = CreateOrUpdateCodeByRule(accountNumber, userName, tableName, trans, records, primaryKeys, false);
            if(updatedRecords.Count <= 0) {
                return null;
            }
            return updatedRecords[0];
        }

        /// <summary>
        /// 根据贴身条码规则修改流水号
        /// </summary>
        /// <param name="accountNumber">账套</param>
        /// <param name="tableName">表名</param>
        /// <param name="records">记录列表</param>
        /// <param name="primaryKeys">主键</param>
        public List<IgnoreCaseHashtable> UpdateCodeByRule(string accountNumber, string userName, string tableName, DbTransaction trans, List<IgnoreCaseHashtable> records, String[] primaryKeys) {
            // Passes the batch straight to the update path within the caller's transaction.
            return CreateOrUpdateCodeByRule(accountNumber, userName, tableName, trans, records, primaryKeys, false);
        }

        #endregion
    }

    /// <summary>
    /// 条码类别
    /// </summary>
    public class BarcodeType {
        /// <summary>
        /// Barcode, StockPlace and User form one group of codes, while Container and Deducted reuse
        /// 1 and 2 for another, so compare each value only against its own group.
        /// </summary>
        public const int Barcode = 0;
        public const int StockPlace = 1;
        public const int User = 2;

        // FBarcodeType of a barcode row (T_MELNOMEX_BARCODE) as the handheld screens read it:
        // 0 an ordinary barcode, 1 a container barcode, 2 a deducted one (see 030
        // BarcodeViewController.IsBarcodeContainer).
        public const int Container = 1;
        public const int Deducted = 2;
    }
}
