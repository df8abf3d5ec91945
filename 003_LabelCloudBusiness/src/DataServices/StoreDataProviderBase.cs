/*
 * Stores, queries and edits label records and label folders for one account and function key.
 * Subclasses supply two accessors: a SQL configuration database holding function and code-rule
 * data, and a document store holding the LabelDocs, LabelFolders, LabelFolderEntity and
 * log_labelcreate collections. Saving new labels fills system columns, replaces rule ids in mapped
 * columns with generated barcodes inside one config-database transaction, writes the rows, raises
 * usage counters in t_domains and writes log entries. Folders move between FSTATE 0, 1 and 2, and
 * each label's __LabelFolderNumber__ is kept in step with the folder's entity rows. The caller's
 * identity comes from the session passport.
 */
using Selvirio.Common;
using Selvirio.Data;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text;
using Microsoft.Practices.Unity;
using Selvirio.Communication;
using Selvirio.Business;
using Selvirio.Business.CodeRule;

namespace LabelCloud.Business.DataServices
{
    /// <summary>
    /// 条码数据处理基类
    /// </summary>
    public abstract class StoreDataProviderBase:IStoreDataProvider
    {
        /// <summary>
        /// 获取客户的配置数据库
        /// </summary>
        /// <returns></returns>
        protected abstract ISingleDbAccess GetTargetConfigDbAccess(string domainNumber, string funcKey);

        /// <summary>
        /// 获取客户的名称数据库
        /// </summary>
        /// <param name="domainNumber"></param>
        /// <returns></returns>
        protected abstract IMongoAccess GetTargetDbAccess(string domainNumber, string funcKey);

        /// <summary>
        /// Read from the global parameter DefaultRecordLimitCount on every access, with 2000 given
        /// to ConvertTo. It caps record limits and page sizes below and bounds the folder header
        /// queries.
        /// </summary>
        protected int MaxRecordCount { get { return GlobalSetting.GetParamValue("DefaultRecordLimitCount").ConvertTo<int>(2000); } }

        /// <summary>
        /// 获取当前会话身份
        /// </summary>
        protected Selvirio.Authentication.Passport CallerPassport
        {
            // Looked up again on every access, so a method that reads several passport properties
            // repeats the whole session lookup each time.
            get
            {
                // ContextInfo must hold a Guid under SessionId; a missing or non-Guid value makes
                // the cast throw.
                var sessionId = (Guid)Selvirio.Communication.ServicePortal.GetCurrentThreadRequest().ContextInfo["SessionId"];
                // The session manager is the one registered under the name ServerObj in the global
                // Unity container.
                return Microsoft.Practices.Unity.UnityContainerExtensions.Resolve<Selvirio.Authentication.ISessionManager>(Selvirio.Common.Global.Instance.Container, "ServerObj", new Microsoft.Practices.Unity.ResolverOverride[0]).GetPassport(sessionId);
            }
        }
        
        /// <summary>
        /// 获取条码规则对照表
        /// </summary>
        /// <returns></returns>
        public virtual IgnoreCaseHashtable GetLabelRule(string domainNumber, string funcKey)
        {
            // Rules are filed under the function's setting key rather than funcKey itself, so
            // functions that share a setting key share one rule list.
            var dbSelvirio = GetTargetConfigDbAccess(domainNumber, funcKey);
            var settingKey = GetFuncSettingKey(dbSelvirio, funcKey);
            // The LEFT JOIN keeps mappings that have no T_Code_Rule row, with DBNull in FNumber
            // and FName. FOrder fixes the order of rules within each column's list.
            string sql = 
            @"SELECT t0.FRowID,
	            FStoreColumn,
	            t1.FNumber,
	            t1.FName,
                t0.FIsDefaultUse
            FROM T_Code_Rule_Mapping t0
            LEFT JOIN T_Code_Rule t1 ON (t0.FCodeRuleID=t1.FRowID)
            WHERE t0.FFuncationalID=@settingKey
            ORDER BY t0.FOrder";
            var ps = new IgnoreCaseHashtable();
            ps.Add("@settingKey", settingKey);
            var tbRule = dbSelvirio.ExecuteTable(sql, ps);

            // Builds a map from store column to its list of rules. Rows for the same FStoreColumn
            // keep their FOrder sequence within that column's list.
            IgnoreCaseHashtable ret = new IgnoreCaseHashtable();
            // Holds the previous row's column, so the map is only consulted when the column
            // changes.
            string colName = string.Empty;
            foreach (DataRowView r in tbRule.DefaultView)
            {
                // A new list starts only for a column not seen before. For
                // example, rows A, A, B become A with two rules and B with one.
                if (!string.Equals(r["FStoreColumn"].ToString(), colName))
                {
                    colName = r["FStoreColumn"].ToString();
                    // Rows are ordered by FOrder, not by column, so a column can come back after
                    // others. The check reuses its existing list instead of adding the key a
                    // second time.
                    if (!ret.ContainsKey(colName)) ret.Add(colName, new List<IgnoreCaseHashtable>());
                }
                List<IgnoreCaseHashtable> rules = (List<IgnoreCaseHashtable>)ret[colName];
                IgnoreCaseHashtable rule = new IgnoreCaseHashtable();
                // ruleId is the mapping row's FRowID, not the rule's own id. BuildRecordBarcodes
                // expects this same id in the store column and replaces it with a barcode.
                rule.Add("ruleId", r["FRowID"]);
                rule.Add("ruleName", r["FName"]);
                rule.Add("isDefaultUse", r["FIsDefaultUse"]);
                rules.Add(rule);
            }
            // Values are List<IgnoreCaseHashtable>; a function with no mappings yields an empty
            // table.
            return ret;
        }

        /// <summary>
        /// 获取条码记录表
        /// </summary>
        /// <param name="funcKey"></param>
        /// <param name="storeSchema"></param>
        /// <param name="queryParams"></param>
        /// <param name="limitCount"></param>
        /// <returns></returns>
        public virtual DataTable GetLabelTable(string domainNumber, string funcKey,DataTable storeSchema, IgnoreCaseHashtable queryParams, int limitCount)
        {
            // The caller's table is changed in place. FFuncKey is set, overwriting any value it
            // held, so results stay within this function.
            if (queryParams == null) queryParams = new IgnoreCaseHashtable();
            queryParams["FFuncKey"] = funcKey;
            // The limit is clamped to MaxRecordCount. For example, asking for 5000 rows against a
            // cap of 2000 returns at most 2000 rows.
            return GetTargetDbAccess(domainNumber,funcKey).GetTableBySchema("LabelDocs", storeSchema, queryParams, limitCount > MaxRecordCount ? MaxRecordCount : limitCount);
        }

        /// <summary>
        /// 分页获取条码表
        /// </summary>
        /// <param name="dataSchema"></param>
        /// <param name="queryParams"></param>
        /// <param name="pageIndex"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        public DataTable GetLabelTable(string domainNumber, string funcKey, DataTable dataSchema, IgnoreCaseHashtable queryParams, int pageIndex, int pageSize)
        {
            // Unlike the limit overload, an oversized page is rejected rather than clamped. For
            // example, pageSize 2500 against a cap of 2000 throws.
            if (pageSize > MaxRecordCount)
            {
                throw new SelvirioException(string.Format("分页大小超出系统允许最大值({0})", MaxRecordCount));
            }
            if (queryParams == null) queryParams = new IgnoreCaseHashtable();
            queryParams["FFuncKey"] = funcKey;

            // pageIndex is passed straight to the store without any range check here.
            var dbAccess = GetTargetDbAccess(domainNumber, funcKey);
            // Without a schema, the plain GetTable query is used instead of the schema-shaped one.
            if (dataSchema != null)
                return dbAccess.GetTableBySchema("LabelDocs", dataSchema, queryParams, pageIndex, pageSize);
            else return dbAccess.GetTable("LabelDocs", queryParams, pageIndex, pageSize);
        }

        /// <summary>
        /// 根据查询条件获取满足条件的条码记录总数（用于分页时，获取总记录数）
        /// </summary>
        /// <param name="queryParams"></param>
        /// <returns></returns>
        public long GetLabelRecordCount(string domainNumber, string funcKey, IgnoreCaseHashtable queryParams)
        {
            var dbAccess = GetTargetDbAccess(domainNumber, funcKey);
            // Works on a copy, so the caller's conditions are left as they were, unlike the two
            // GetLabelTable overloads.
            IgnoreCaseHashtable queryCondition = new IgnoreCaseHashtable();
            queryCondition.CopyFrom(queryParams);
            // Here an FFuncKey already in the conditions is kept, whereas the table queries
            // overwrite it with funcKey.
            if(!queryCondition.ContainsKey("FFuncKey"))
                queryCondition["FFuncKey"] = funcKey;
            return dbAccess.GetDocumentCount("LabelDocs", queryCondition);
        }

        /// <summary>
        /// Writes one timing entry per call to log_labelcreate in the target account's store.
        /// SaveLabelTable calls it after each phase; records must not be null, because its row
        /// count is logged.
        /// </summary>
        void AppendDbLog(string domainNumber, string funcKey , DataTable records,string message)
        {
            var dbAccess = GetTargetDbAccess(domainNumber, funcKey);
            string table = "log_labelcreate";
            IgnoreCaseHashtable ps = new IgnoreCaseHashtable();
            ps.Add("logTime", DateTime.Now);
            ps.Add("domainNumber", domainNumber);
            ps.Add("funcKey", funcKey);
            ps.Add("recordCount", records.Rows.Count);
            ps.Add("message", message);
            dbAccess.SaveDocument( table, ps);
        }

        /// <summary>
        /// 保存条码记录表
        /// </summary>
        /// <param name="funcKey"></param>
        /// <param name="records"></param>
        /// <returns></returns>
        public virtual DataTable SaveLabelTable(string domainNumber, string funcKey, DataTable records)
        {
            //增加系统保留字段
            DateTime dt = DateTime.Now;
            // Rows in any state other than Added are only counted as blank-outs, and that count
            // feeds the log message below. Deleted rows are not in the default view and are not
            // counted.
            int newRecordCount = 0;
            int blankoutCount = 0;
            // The logged-in account may differ from domainNumber, the account being written to;
            // its number and name are stamped on each new row.
            string callDomainNumber = CallerPassport.Properties.GetString("DomainNumber");
            string callDomainName = CallerPassport.Properties.GetString("DomainName");
            foreach (DataRowView r in records.DefaultView)
            {
                if (r.Row.RowState != DataRowState.Added)
                {
                    ++blankoutCount;
                    continue;
                }
                // An id the caller already set is kept; only empty ones get a new Guid. Every
                // system column assigned here must exist in records, or the indexer throws.
                if (r["__ROWID__"] == DBNull.Value) r["__ROWID__"] = Guid.NewGuid();
                r["__BlankOut__"] = false;
                r["FFuncKey"] = funcKey;
                // Every new row in one call gets the same timestamp here and in __CreateTime__,
                // taken before any work began.
                r["_LC_DateMark_"] = dt; //关联数据源
                r["__CreateTime__"] = dt;
                r["__CreateDomainNumber__"] = callDomainNumber;
                r["__CreateDomainName__"] = callDomainName;
                // Ends the edit so the row stays Added with its new values before barcodes are
                // built.
                r.EndEdit();
                ++newRecordCount;
            }

            // Each AppendDbLog call measures the time since dt, and dt is then reset. The four or
            // five entries therefore time the phases separately.
            AppendDbLog(domainNumber, funcKey, records, string.Format("SaveLabelTable.FillSystemColumns {0}ms", (DateTime.Now - dt).TotalMilliseconds));
            dt = DateTime.Now;
            // Must run after the system columns are filled, because the FillLabelRecord hook and
            // the barcode calculator both receive the whole row.
            BuildRecordBarcodes(domainNumber, funcKey, records);
            AppendDbLog(domainNumber, funcKey, records, string.Format("SaveLabelTable.BuildRecordBarcodes {0}ms", (DateTime.Now - dt).TotalMilliseconds));
            dt = DateTime.Now;
            // Written only after barcodes are in place, so stored documents hold barcodes rather
            // than rule ids in the mapped columns.
            GetTargetDbAccess(domainNumber,funcKey).SaveTable("LabelDocs", records);

            AppendDbLog(domainNumber, funcKey, records, string.Format("SaveLabelTable.SaveMongo {0}ms", (DateTime.Now - dt).TotalMilliseconds)); 
            dt = DateTime.Now;

            // 标签计数统计添加： 2019/7/25

            int labelCount = records.Rows.Count;
            // 用于统计的账套账户信息数据访问对象。
            ISingleDbAccess accountListUtil_ = GlobalExtensions.GetAcountListDbAccess(Global.Instance);

            // 要操作的数据表
            DataTable tableDomains_ = accountListUtil_.ExecuteTable("select * from t_domains where fnumber like @domain", new IgnoreCaseHashtable() { { "@domain", domainNumber } });

            // 查询统计的标签数量。
            Int32 beforeLabelCount_ = tableDomains_.Rows[0].GetValue<int>("FLabelUseCount");

            // 修改统计的标签数量。
            tableDomains_.Rows[0]["FLabelUseCount"] = beforeLabelCount_ + labelCount;
            // Adds labelCount, the row count of records, to the target account's FLabelUseCount in
            // t_domains. Only the first row matched by the LIKE lookup is changed, and with no
            // match Rows[0] throws.
            tableDomains_.Rows[0].EndEdit();

            // 将数据保存到数据库中。
            accountListUtil_.SaveAndUpdate(tableDomains_, "t_domains");

            AppendDbLog(domainNumber, funcKey, records, string.Format("SaveLabelTable.标签使用量统计 {0}ms", (DateTime.Now - dt).TotalMilliseconds));
            dt = DateTime.Now;

            // 判断当前是否是协同账户，如果是协同账户的话，需要两边进行统计， 需要获取主账户的账套账户信息数据
            string domainNumberNow_ = CallerPassport.Properties.GetString("DomainNumber");
            // 是否是账户账户的协同账户，如果不是，也就是当前登录账户与被操作账户不一致进优先统计协同主账户的
            if (!domainNumberNow_.Equals(domainNumber))
            {
                // 要操作的数据表，操作的是当前登录账户的。
                DataTable tableDomains_Now_ = accountListUtil_.ExecuteTable("select * from t_domains where fnumber like @domain", new IgnoreCaseHashtable() { { "@domain", domainNumberNow_ } });

                // 查询统计的标签数量。
                Int32 beforeLabelCount_Now_ = tableDomains_Now_.Rows[0].GetValue<int>("FLabelUseCount");

                // 修改统计的标签数量。
                tableDomains_Now_.Rows[0]["FLabelUseCount"] = beforeLabelCount_Now_ + labelCount;
                // When the logged-in account differs from the target, its own counter also rises
                // by the same labelCount, so both accounts record the usage. The comparison is
                // case-sensitive.
                tableDomains_Now_.Rows[0].EndEdit();

                // 将数据保存到数据库中。
                accountListUtil_.SaveAndUpdate(tableDomains_Now_, "t_domains");

                // This entry is timed separately and written only when a second account was
                // counted.
                AppendDbLog(domainNumber, funcKey, records, string.Format("SaveLabelTable.协同标签使用量统计 {0}ms", (DateTime.Now - dt).TotalMilliseconds));
                dt = DateTime.Now;
            }



            // 标签计数统计结束： 2019/7/25


            var userName = CallerPassport.Properties.GetString("UserName");                        

            // Both log messages below share one message id from GetMsgId and the user name read
            // above.
            var serviceClient = DomainLogExtendGlobal.GetLoger(Global.Instance);
              
            //正确提示信息ID
            int msgId = Selvirio.Business.DataModel.DomainLogDoc.GetMsgId();

            // DomainNumberMain holds the logged-in account and DomainNumberClient the target
            // account, whichever branch runs, so entries from shared accounts can be told apart.
            if (blankoutCount > 0)
            {
                if (domainNumberNow_ == domainNumber)
                {
                    serviceClient.Info(msgId,
                       string.Format("成功作废{0}个标签",  blankoutCount),
                       new IgnoreCaseHashtable
                       {
                        {"DomainNumberMain", domainNumberNow_ },
                        {"DomainNumberClient",domainNumber },
                        {"User",userName},
                        {"FunctionPoint",funcKey},
                        {"Type","BlankOut"},
                        {"Count",blankoutCount },
                        { "DateTime",DateTime.Now}
                       });
                }
                else
                {
                    //有连信账户日志
                    serviceClient.Info(
                        msgId,
                        string.Format("成功作废{0}个标签", blankoutCount),
                        new IgnoreCaseHashtable
                       {
                        {"DomainNumberMain", domainNumberNow_ },
                        {"DomainNumberClient",domainNumber },
                        {"User",userName},
                        {"FunctionPoint",funcKey},
                        {"Type","BlankOut"},
                        {"Count",blankoutCount },
                        { "DateTime",DateTime.Now}
                        });
                }

            }

            // Only written when rows were added.
            if (newRecordCount > 0)
            {
                // Same entry layout with Type set to Add and Count set to the added rows. For
                // example, three Added rows give the message 成功新增3个标签.
                if (domainNumberNow_ == domainNumber)
                {
                    serviceClient.Info(msgId,
                       string.Format("成功新增{0}个标签", newRecordCount),
                       new IgnoreCaseHashtable
                       {
                         {"DomainNumberMain", domainNumberNow_ },
                        {"DomainNumberClient",domainNumber },
                        {"FunctionPoint",funcKey},
                        {"Type","Add"},
                        {"User",userName},
                        {"Count",newRecordCount },
                        { "DateTime",DateTime.Now}
                       });
                }
                else
                {
                    //有连信账户日志
                    serviceClient.Info(
                        msgId,
                        string.Format("成功新增{0}个标签", newRecordCount),
                        new IgnoreCaseHashtable
                           {
                             {"DomainNumberMain", domainNumberNow_ },
                        {"DomainNumberClient",domainNumber },
                        {"FunctionPoint",funcKey},
                        {"Type","Add"},
                        {"User",userName},
                        {"Count",newRecordCount },
                        { "DateTime",DateTime.Now}
                           });

                }

            }
            // Returns the same DataTable instance, now carrying system columns and generated
            // barcodes.
            return records;
        }

        /// <summary>
        /// Copies edited properties from the given rows onto stored label documents matched by
        /// FBarcode within funcKey. Identity, sharing and sync columns in the exclusion list are
        /// never overwritten.
        /// </summary>
        public virtual void UpdateLabelProperties(string domainNumber, string funcKey, DataTable records)
        {
            // FBarcode is the only match key, so a null table or one without that column is
            // rejected.
            if (records == null || !records.Columns.Contains("FBarcode"))
                throw new SelvirioException("非法标签结构！");
            var barCodes = new List<IgnoreCaseHashtable>();
            foreach (DataRow r in records.Rows)
                barCodes.Add(new IgnoreCaseHashtable { { "FBarcode", r["FBarcode"] } });
            // One $or clause per barcode, all within funcKey. The fetch limit below equals the
            // number of given rows.
            var queryCondition = new IgnoreCaseHashtable() { 
                {"FFuncKey",funcKey},
                {"$or",barCodes.ToArray()}
            };
            var dbAccess = GetTargetDbAccess(domainNumber, funcKey);
            var tb = dbAccess.GetTable("LabelDocs", queryCondition, records.Rows.Count);
            var exceptFieldNames = new List<string>() 
            {
                     "_id",
                        "__ROWID__",
                        "FFuncKey",
                        "FBarcode",
                        "_CLOUDKEY_",
                        "__PARENTID__",
                        "__ShareDomainNumber__",
                        "__ShareDomainName__",
                        "__ShareUnreadFlag__",
                        "__ShareTime__",
                        "__asynKey__"
            };
            foreach (DataRow dr in records.Rows)
            {
                // Single quotes are doubled for DataTable filter syntax, so A'1 becomes 'A''1'.
                DataRow[] original = tb.Select(string.Format("{0}='{1}'", "FBarcode", dr["FBarcode"].ToString().Replace("'", "''")));
                // Rows with no stored counterpart are skipped without error.
                if (original.Length == 0) continue;
                foreach (var row in original)
                {
                    foreach (DataColumn dc in records.Columns)
                    {
                        // Only columns present in both tables and absent from the exclusion list
                        // are copied, so a stored document keeps any fields the caller's table
                        // lacks.
                        if (exceptFieldNames.Contains(dc.ColumnName)) continue;
                        if (!tb.Columns.Contains(dc.ColumnName)) continue;
                        row[dc.ColumnName] = dr[dc.ColumnName];
                    }
                    row.EndEdit();
                }
            }
            // The whole fetched table is passed to SaveTable, including documents whose values did
            // not change.
            dbAccess.SaveTable("LabelDocs", tb);
        }
        /// <summary>
        /// 上报打印状态
        /// </summary>
        public void ReportPrintState(string domainNumber,string funcKey, string printDomainNumber, string printDomainName, string printUser, string printLoginMail, IList<Guid> recordKeys)
        {
            //支持大于default limit count
            var dbAccess = Microsoft.Practices.Unity.UnityContainerExtensions.Resolve<Selvirio.Data.MongoAccessBase>(Selvirio.Common.Global.Instance.Container, new Microsoft.Practices.Unity.ResolverOverride[0]);
            // Uses the container's MongoAccessBase with domainNumber passed per call, not
            // GetTargetDbAccess. The limit is recordKeys.Count, so the number of updated records
            // is not capped by MaxRecordCount.
            DataTable tb = dbAccess.GetTable(domainNumber, "LabelDocs", new IgnoreCaseHashtable {
                    {"__ROWID__",new IgnoreCaseHashtable{{"$in",recordKeys}}}
                }, recordKeys.Count);
            // A null result means there is nothing to update, so nothing is saved.
            if (tb == null) return;
            tb.AddColumn("__lastPrintDomain__", typeof(string), "");
            tb.AddColumn("__lastPrintDomainName__", typeof(string), "");
            tb.AddColumn("__lastPrintUser__", typeof(string), "");
            tb.AddColumn("__lastPrintLoginMail__", typeof(string), "");
            tb.AddColumn("__lastPrintTime__", typeof(DateTime), "");
            tb.AddColumn("__lastPrintCount__", typeof(int), "");
            // One server time from IGlobalEnvironment is used for every row, so all records in one
            // report share __lastPrintTime__.
            DateTime dt = Microsoft.Practices.Unity.UnityContainerExtensions.Resolve<Selvirio.Business.IGlobalEnvironment>(Selvirio.Common.Global.Instance.Container, "ServerObj", new Microsoft.Practices.Unity.ResolverOverride[0]).GetCurrentTime();
            foreach (DataRow dr in tb.Rows)
            {
                dr["__lastPrintDomain__"] = printDomainNumber;
                dr["__lastPrintDomainName__"] = printDomainName;
                dr["__lastPrintUser__"] = printUser;
                dr["__lastPrintLoginMail__"] = printLoginMail;
                dr["__lastPrintTime__"] = dt;
                // Increments the stored count; for example, a record printed 3 times before now
                // holds 4.
                int printCount = dr.GetValue<int>("__lastPrintCount__");
                dr["__lastPrintCount__"] = printCount + 1;
                dr.EndEdit();
            }
            dbAccess.SaveTable(domainNumber, "LabelDocs", tb);
        }

        /// <summary>
        /// Before the call, each mapped store column holds a mapping FRowID (the ruleId from
        /// GetLabelRule). Afterwards it holds the barcode the calculator built for that rule and
        /// row.
        /// </summary>
        protected virtual void BuildRecordBarcodes(string domainNumber,string funcKey, DataTable records)
        {
            var dbConfig = GetTargetConfigDbAccess(domainNumber, funcKey);

            var settingKey = GetFuncSettingKey(dbConfig, funcKey);
            var calculator = new Calculator(dbConfig);
            // Reads the mappings for the function's setting key: the same rows GetLabelRule lists,
            // without the rule join.
            var tv = dbConfig.ExecuteTable("SELECT FRowID,FStoreColumn FROM T_Code_Rule_Mapping WHERE FFuncationalID = @func",new IgnoreCaseHashtable(){
				{"@func",settingKey}
			});
            IgnoreCaseHashtable rules = new IgnoreCaseHashtable();
            IgnoreCaseHashtable barcodeColumns = new IgnoreCaseHashtable();
            foreach (DataRow row in tv.Rows)
            {
                // rules is keyed by the mapping id as a string, the form in which store cells are
                // compared below.
                rules[row["FRowID"].ToString()] = row;
                string colname = row["FStoreColumn"].ToString();
                // Only mapped columns that records actually has are processed. If two mappings
                // share a column, the later row replaces the earlier one in barcodeColumns.
                if (records.Columns.Contains(colname))
                    barcodeColumns[colname] = row;
            }
            // All barcodes of one call are built in a single config-database transaction,
            // committed only after every row has been processed.
            using (var conn = dbConfig.CreateConnection())
            using (var trans = conn.BeginTransaction())
            {
                // The default view covers Added, modified and unchanged rows, so rows that were
                // not Added also go through the hook and the barcode step. Deleted rows are left
                // out.
                foreach (DataRowView r in records.DefaultView)
                {
                    // The hook runs first, so values it sets can take part in building the
                    // barcode.
                    FillLabelRecord(domainNumber,funcKey, r.Row);
                    foreach (var colp in barcodeColumns)
                    {
                        var rid = r[colp.Key].ToString();

                        // A cell whose text is not a known mapping id, such as an already built
                        // barcode or an empty value, is left as it is. This check also keeps
                        // non-Guid text away from new Guid.
                        if (!rules.ContainsKey(rid)) continue;

                        // The calculator receives the transaction, the mapping id and the row as
                        // converted by Global.ConvertRecord.
                        var barcode = calculator.BuildBarcode(trans, new Guid(rid), Global.ConvertRecord(r.Row));
                        r.Row[colp.Key] = barcode;
                    }
                    r.EndEdit();
                }
                trans.Commit();
            }
        }

        /// <summary>
        /// Resolves funcKey to the Guid that rule mappings are filed under: the settingKey parsed
        /// from FFullTypeName when present, otherwise the T_Functional row's own FRowID.
        /// </summary>
        static Guid GetFuncSettingKey(ISingleDbAccess dbSelvirio, string funcKey)
        {
            var resultRecord = dbSelvirio.ExecuteDbRecord("SELECT FRowID,FFullTypeName FROM T_Functional WHERE FNumber like @funcKey", new IgnoreCaseHashtable { { "@funcKey", funcKey } });
            // An unknown function stops the operation with an error that names funcKey.
            if (resultRecord == null || resultRecord.Count == 0) throw new SelvirioException("系统不存在" + funcKey + "功能");
            IgnoreCaseHashtable extraInfo = Global.ConvertClassType(resultRecord.GetString("FFullTypeName"));
            // Without a settingKey, the function uses its own mappings. With one, several
            // functions pointing to the same key share a single mapping set.
            if (!extraInfo.ContainsKey("settingKey")) return (Guid)resultRecord["FRowID"];
            return new Guid(extraInfo.GetString("settingKey"));
        }

        /// <summary>
        /// 其他补充
        /// </summary>
        /// <param name="funcKey"></param>
        /// <param name="labelRecord"></param>
        protected virtual void FillLabelRecord(string domainNumber,string funcKey, DataRow labelRecord)
        {
        }

        /// <summary>
        /// 作废标签
        /// </summary>
        /// <param name="funcKey">功能键</param>
        /// <param name="dataSchema">表头结构</param>
        /// <param name="labelBarcodes">标签条码</param>
        public virtual void BlankOutLabels(string domainNumber, string funcKey, DataTable dataSchema, string[] labelBarcodes)
        {
            // Only labels in this function that are not yet blanked out are fetched, so repeating
            // a barcode or a whole call changes nothing more.
            var queryParams = new IgnoreCaseHashtable(){
                {"__BlankOut__",false},
                {"FFuncKey",funcKey},
                {"FBarcode",new IgnoreCaseHashtable{
                    {"$in",labelBarcodes}
                }
                }
            };
            // The three blank-out columns are added to the caller's schema in place when missing,
            // so the fetched table can carry them.
            if (!dataSchema.Columns.Contains("__BlankOut__")) dataSchema.Columns.Add("__BlankOut__", typeof(bool));
            if (!dataSchema.Columns.Contains("__BlankOutTime__")) dataSchema.Columns.Add("__BlankOutTime__", typeof(DateTime));
            if (!dataSchema.Columns.Contains("__BlankOutUser__")) dataSchema.Columns.Add("__BlankOutUser__", typeof(string));

            // The login mail, not the user name, is recorded as the blank-out user.
            string loginMail = CallerPassport.Properties.GetString("LoginMail");
            //按记录进行装夹处理
            var dbAccess = GetTargetDbAccess(domainNumber,funcKey);
            // No row limit applies here, unlike GetLabelTable.
            var records = dbAccess.GetTableBySchema("LabelDocs", dataSchema, queryParams, int.MaxValue);
            //设置作废属性
            foreach (DataRow r in records.Rows)
            {
                r["__BlankOut__"] = true;
                r["__BlankOutUser__"] = loginMail;
                r["__BlankOutTime__"] = DateTime.Now;
                r.EndEdit();
                //判断是否是开装夹的记录，如果是，那么需要从装夹记录中删除相应的记录【增加于2015-10-15】
                string lfn = r.GetValue<string>("__LabelFolderNumber__");
                // A label inside a folder is taken out of that folder first, one barcode per call.
                // RemoveLabelForFolder throws for an audited or cancelled folder, which stops this
                // method before it saves its own changes.
                if (!string.IsNullOrEmpty(lfn))
                {
                    this.RemoveLabelForFolder(domainNumber, funcKey, lfn, new List<string>() { r.GetValue<string>("FBarcode") });
                }
            }
            // GetChanges returns only the modified rows, or null when no label matched; in that
            // case nothing is saved.
            var savedRecords = records.GetChanges();
            if (savedRecords != null)
                dbAccess.SaveTable("LabelDocs", savedRecords);
        }




        #region 装夹处理
        /// <summary>
        /// Builds a fresh empty table on each call. It serves as the read schema for LabelFolders
        /// and as the empty result of GetLabelFolders; __ROWID__ is its primary key.
        /// </summary>
        protected DataTable GetLabelFolderScheam()
        {
            var tb = new DataTable("LabelFolders");
            tb.Columns.Add("FFOLDERNUMBER", typeof(string));
            tb.Columns.Add("FFuncKey", typeof(string));
            tb.Columns.Add("FSTATE", typeof(int));
            tb.Columns.Add("__ROWID__", typeof(Guid));
            tb.Columns.Add("FCREATETIME", typeof(DateTime));
            tb.Columns.Add("FCREATOR", typeof(string));
            tb.Columns.Add("FMODIFYTIME", typeof(DateTime));
            tb.Columns.Add("FMODIFIER", typeof(string));
            tb.Columns.Add("FFOLDERCAPTION", typeof(string));
            tb.Columns.Add("FMEMO", typeof(string));
            tb.Columns.Add("FCREATEDOMAIN", typeof(string));
            tb.Columns.Add("FCREATEDOMAINName", typeof(string));
            tb.Columns.Add("FOwner", typeof(string));
            tb.PrimaryKey = new DataColumn[] { tb.Columns["__ROWID__"] };
            return tb;
        }

        /// <summary>
        /// 创建装夹
        /// </summary>
        /// <param name="folderPropery"></param>
        /// <returns></returns>
        public string CreateLabelFolder(string domainNumber,string funcKey,IgnoreCaseHashtable folderPropery)
        {
            // The folder number comes from GetLabelFolderSequence, using the LabelFolders sequence
            // of the configuration database.
            var number = this.GetLabelFolderSequence(domainNumber,funcKey, "LabelFolders");
            var dbMongo = GetTargetDbAccess(domainNumber,funcKey);
            IgnoreCaseHashtable wrtiteInfo = new IgnoreCaseHashtable();
            wrtiteInfo["FFOLDERNUMBER"] = number;
            wrtiteInfo["FFuncKey"] = funcKey;
            // New folders start in state 0, the only state CheckLabelFolderCanModifly accepts for
            // edits.
            wrtiteInfo["FSTATE"] = 0;
            wrtiteInfo["__ROWID__"] = Guid.NewGuid();
            wrtiteInfo["FCREATETIME"] = DateTime.Now;
            wrtiteInfo["FCREATOR"] = CallerPassport.Properties.GetString("UserName");
            // FCREATEDOMAIN is the logged-in account, while FOwner is the target account.
            // GetLabelFolders filters on FCREATEDOMAIN for callers from other accounts.
            wrtiteInfo["FCREATEDOMAIN"] = CallerPassport.Properties.GetString("DomainNumber");
            wrtiteInfo["FCREATEDOMAINName"] = CallerPassport.Properties.GetString("DomainName");
            wrtiteInfo["FOwner"] = domainNumber;
            wrtiteInfo["FMODIFYTIME"] = DateTime.Now;
            wrtiteInfo["FMODIFIER"] = CallerPassport.Properties.GetString("UserName");
            wrtiteInfo["FFOLDERCAPTION"] = folderPropery.GetString("FFOLDERCAPTION");
            wrtiteInfo["FMEMO"] = folderPropery.GetString("FMEMO");

            // Saved as a single header document; it has no entity rows until AddLabelToFolder
            // runs.
            dbMongo.SaveDocument("LabelFolders", wrtiteInfo);

            return number;
        }

        /// <summary>
        /// 修改装夹属性
        /// </summary>
        /// <param name="folderPropery"></param>
        public void ModiflyLabelFolder(string domainNumber, string funcKey, string folderNumber, IgnoreCaseHashtable folderPropery)
        {
            var dbMongo = GetTargetDbAccess(domainNumber,funcKey);
            IgnoreCaseHashtable condition = new IgnoreCaseHashtable() { 
                {"FFOLDERNUMBER",folderNumber},
                {"FFuncKey",funcKey}
            };
            // After the state check, only the first matching header is edited and saved.
            var loadingBillDt = dbMongo.GetTableBySchema("LabelFolders", GetLabelFolderScheam(), condition, MaxRecordCount);
            CheckLabelFolderCanModifly(folderNumber,loadingBillDt);
            loadingBillDt.Rows[0]["FFOLDERCAPTION"] = folderPropery.GetString("FFOLDERCAPTION");
            loadingBillDt.Rows[0]["FMEMO"] = folderPropery.GetString("FMEMO");
            loadingBillDt.Rows[0]["FMODIFYTIME"] = DateTime.Now;
            loadingBillDt.Rows[0]["FMODIFIER"] = CallerPassport.Properties.GetString("UserName");
            loadingBillDt.Rows[0].EndEdit();

            dbMongo.SaveTable("LabelFolders", loadingBillDt);
        }

        /// <summary>
        /// 添加标签到装夹
        /// </summary>
        /// <param name="labelBarcodes"></param>
        public void AddLabelToFolder(string domainNumber, string funcKey, string labelFolderNumber, IList<string> labelBarcodes)
        {
            // An empty barcode list returns before the folder is even checked.
            if (labelBarcodes.Count == 0) return;
            var dbMongo = GetTargetDbAccess(domainNumber,funcKey);
            var condition = new IgnoreCaseHashtable()
            {
                {"FFOLDERNUMBER",labelFolderNumber},
                {"FFuncKey",funcKey}
            };
            DataTable tbHeader = dbMongo.GetTableBySchema("LabelFolders", GetLabelFolderScheam(), condition, MaxRecordCount);
            // Throws when the folder is missing, audited (1) or cancelled (2).
            CheckLabelFolderCanModifly(labelFolderNumber, tbHeader);
            DataRow rowHeader = tbHeader.Rows[0];

            // Entity rows link each barcode to the header through __PARENTID__, which is set to
            // the header's __ROWID__.
            DataTable tbBody = new DataTable("LabelFolderEntity");
            tbBody.Columns.Add(new DataColumn("__ROWID__", typeof(Guid)));
            tbBody.Columns.Add(new DataColumn("FFuncKey", typeof(string)));
            tbBody.Columns.Add(new DataColumn("__PARENTID__", typeof(Guid)));
            tbBody.Columns.Add(new DataColumn("FBarcode", typeof(string)));



            var bodyCondition = new IgnoreCaseHashtable();
            var labelsQueryCondition = new List<IgnoreCaseHashtable>();
            foreach (string s in labelBarcodes)
            {
                labelsQueryCondition.Add(new IgnoreCaseHashtable { { "FBarcode", s } });
            }
            bodyCondition["$or"] = labelsQueryCondition;
            bodyCondition["FFuncKey"] = funcKey;
            // Looks up the labels first. Any label already carrying a folder number, even this
            // same folder, aborts the call before anything is written; for example, filed barcodes
            // A1 and B2 give a message ending in A1, B2.
            DataTable bodytb = dbMongo.GetTable("LabelDocs", bodyCondition, labelBarcodes.Count);
            if (bodytb != null && bodytb.Rows.Count > 0)
            {
                StringBuilder sbError = new StringBuilder("以下标签已加入标签夹，不允许重复装夹：\r\n");
                bool bFirst = true;
                bool errFlag = false;
                foreach (DataRow row in bodytb.Rows)
                {
                    if (!string.IsNullOrEmpty(row.GetValue<string>("__LabelFolderNumber__")))
                    {
                        sbError.Append(bFirst ? row.GetValue<string>("FBarcode") : ", " + row.GetValue<string>("FBarcode"));
                        bFirst = false;
                        errFlag = true;
                    }
                }
                if (errFlag)
                {
                    throw new SelvirioException(sbError.ToString());
                }
            }

            foreach (string s in labelBarcodes)
            {
                var r = tbBody.NewRow();
                r["__ROWID__"] = Guid.NewGuid();
                r["__PARENTID__"] = rowHeader["__ROWID__"];
                r["FBarcode"] = s;
                r["FFuncKey"] = funcKey;
                tbBody.Rows.Add(r);
                r.EndEdit();
            }

            // Writes happen in this order: entity rows, then the header's modify stamp, then the
            // labels' __LabelFolderNumber__, which GetLabelFolderDetails reads to list an open or
            // audited folder.
            dbMongo.SaveTable("LabelFolderEntity", tbBody);
            rowHeader["FMODIFYTIME"] = DateTime.Now;
            rowHeader["FMODIFIER"] = CallerPassport.Properties.GetString("UserName");
            rowHeader.EndEdit();
            dbMongo.SaveTable("LabelFolders", tbHeader);

            //更新装夹单号
            var labelCondition = new IgnoreCaseHashtable();
            var nosCondition = new IgnoreCaseHashtable();
            nosCondition["$in"] = labelBarcodes.ToArray();
            labelCondition["FBarcode"] = nosCondition;
            labelCondition["FFuncKey"] = funcKey;
            var labels = dbMongo.GetTable("LabelDocs", labelCondition, labelBarcodes.Count);
            // Adds the column when the fetched table lacks it, so the assignment below has a
            // column to write to.
            if (!labels.Columns.Contains("__LabelFolderNumber__"))
                labels.Columns.Add(new DataColumn("__LabelFolderNumber__", typeof(string)));
            foreach (DataRow dr in labels.Rows)
            {
                dr["__LabelFolderNumber__"] = labelFolderNumber;
                dr.EndEdit();
            }
            dbMongo.SaveTable("LabelDocs", labels);
        }

        /// <summary>
        /// 将装夹标签从装夹中移除（如果可能）
        /// </summary>
        /// <param name="domainNumber"></param>
        /// <param name="funcKey">功能模块数字</param>
        /// <param name="labelFolderNumber">装夹编号</param>
        /// <param name="labelBarcodes">要移除的装夹标签</param>
        public void RemoveLabelForFolder(string domainNumber, string funcKey, string labelFolderNumber, IList<string> labelBarcodes)
        {
            // Both a folder number and at least one barcode are required. BlankOutLabels calls
            // this with one barcode at a time.
            if (string.IsNullOrEmpty(labelFolderNumber)) throw new SelvirioException(Global.GetLangAtServer("Global_PrintLabelController_LoadingBillLost"));
            if (labelBarcodes == null || labelBarcodes.Count == 0) throw new SelvirioException(Global.GetLangAtServer("Global_PrintLabelController_BarcodesLost"));
            IgnoreCaseHashtable queryCondition = new IgnoreCaseHashtable();
            queryCondition["FFOLDERNUMBER"] = labelFolderNumber;
            queryCondition["FFuncKey"] = funcKey;
            var dbMongo = GetTargetDbAccess(domainNumber,funcKey);
            DataTable folderDoc = dbMongo.GetTableBySchema("LabelFolders", GetLabelFolderScheam(), queryCondition, MaxRecordCount);
            // Removal is only allowed while the folder is in state 0.
            CheckLabelFolderCanModifly(labelFolderNumber, folderDoc);
            var rowHeader = folderDoc.Rows[0];
            IgnoreCaseHashtable conditionDetail = new IgnoreCaseHashtable();
            conditionDetail["__PARENTID__"] = rowHeader["__ROWID__"];
            var labelsQueryCondition = new List<IgnoreCaseHashtable>();
            foreach (string s in labelBarcodes)
            {
                labelsQueryCondition.Add(new IgnoreCaseHashtable { { "FBarcode", s } });
            }
            conditionDetail["$or"] = labelsQueryCondition;
            // Entries are matched by both parent folder and barcode, so barcodes filed in another
            // folder are not touched.
            DataTable labelDetailDt = dbMongo.GetTable("LabelFolderEntity", conditionDetail, int.MaxValue);


            // When no entry matches, nothing changes: the header stamp and the labels' folder
            // numbers are left as they are.
            if (labelDetailDt == null || labelDetailDt.Rows.Count == 0) return;
            foreach (DataRow dr in labelDetailDt.Rows)
            {
                // Rows are marked Deleted and the table is handed to SaveTable.
                dr.Delete();
            }
            dbMongo.SaveTable("LabelFolderEntity", labelDetailDt);
            rowHeader["FMODIFYTIME"] = DateTime.Now;
            rowHeader["FMODIFIER"] = CallerPassport.Properties.GetString("UserName");
            rowHeader.EndEdit();
            dbMongo.SaveTable("LabelFolders", folderDoc);
            //更新装夹单号
            var labelCondition = new IgnoreCaseHashtable();
            var nosCondition = new IgnoreCaseHashtable();
            nosCondition["$in"] = labelBarcodes.ToArray();
            labelCondition["FBarcode"] = nosCondition;
            labelCondition["FFuncKey"] = funcKey;
            // Clears the folder number on every label with these barcodes in this function, found
            // by barcode rather than by folder number.
            var labels = dbMongo.GetTable("LabelDocs", labelCondition, int.MaxValue);
            if (!labels.Columns.Contains("__LabelFolderNumber__"))
                labels.Columns.Add(new DataColumn("__LabelFolderNumber__", typeof(string)));
            foreach (DataRow dr in labels.Rows)
            {
                dr["__LabelFolderNumber__"] = string.Empty;
                dr.EndEdit();
            }
            dbMongo.SaveTable("LabelDocs", labels);
        }

        /// <summary>
        /// 获取装夹明细信息
        /// </summary>
        /// <param name="labelFolderNumber"></param>
        /// <returns></returns>
        public DataTable GetLabelFolderDetails(string domainNumber,string funcKey, string labelFolderNumber)
        {
            // Returns null for an unknown folder. Otherwise it returns the folder's labels that
            // are not blanked out, with __PARENTID__ set to the header's row id.
            var dbMongo = GetTargetDbAccess(domainNumber,funcKey);
            IgnoreCaseHashtable conditionHeader = new IgnoreCaseHashtable();
            conditionHeader["FFOLDERNUMBER"] = labelFolderNumber;
            conditionHeader["FFuncKey"] = funcKey;
            DataTable tbHeader = dbMongo.GetTableBySchema("LabelFolders", GetLabelFolderScheam(), conditionHeader, MaxRecordCount);
            if (tbHeader == null || tbHeader.Rows.Count == 0)
                return null;
            var parentID = tbHeader.Rows[0].GetValue<Guid>("__ROWID__");
            IgnoreCaseHashtable conditionDetails = new IgnoreCaseHashtable();
            conditionDetails["FFuncKey"] = funcKey;
            conditionDetails["__BlankOut__"] = false;
            // A cancelled folder (2) no longer marks its labels, because InvalidLabelFolder
            // cleared their __LabelFolderNumber__, so its barcodes are taken from the kept entity
            // rows instead.
            if (tbHeader.Rows[0].GetValue<int>("FSTATE") == 2)
            {
                //装夹记录已作废
                var bodyCondition = new IgnoreCaseHashtable();
                bodyCondition["__PARENTID__"] = parentID;
                DataTable folderEntity = dbMongo.GetTable("LabelFolderEntity", bodyCondition, int.MaxValue);
                // A cancelled folder without entity rows returns null rather than an empty table.
                if (folderEntity == null || folderEntity.Rows.Count == 0) return null;
                var labelsQueryCondition = new List<IgnoreCaseHashtable>();
                foreach (DataRow dr in folderEntity.Rows)
                {
                    labelsQueryCondition.Add(new IgnoreCaseHashtable { { "FBarcode", dr.GetValue<string>("FBarcode") } });
                }
                conditionDetails["$or"] = labelsQueryCondition;
            }
            else
            {
                // Open and audited folders find their labels through the folder number stored on
                // each label.
                conditionDetails["__LabelFolderNumber__"] = labelFolderNumber;
            }
            DataTable tbBody = dbMongo.GetTable("LabelDocs", conditionDetails, int.MaxValue);
            // A null or empty body is returned as it is, without the __PARENTID__ column.
            if (tbBody == null || tbBody.Rows.Count == 0) return tbBody;
            if (!tbBody.Columns.Contains("__PARENTID__"))
                tbBody.Columns.Add(new DataColumn("__PARENTID__", typeof(Guid)));
            foreach (DataRow row in tbBody.Rows)
            {
                row["__PARENTID__"] = parentID;
                row.EndEdit();
            }
            // Accepting changes leaves the rows Unchanged, so the __PARENTID__ values read as
            // loaded data rather than as edits.
            tbBody.AcceptChanges();
            return tbBody;
        }

        /// <summary>
        /// 审核标签
        /// </summary>
        /// <param name="labelFolderNumber"></param>
        public void AuditLabelFolder(string domainNumber,string funcKey, string labelFolderNumber)
        {
            // Moves an open folder (0) to audited (1); the check below rejects folders that are
            // already audited or cancelled.
            var dbMongo = GetTargetDbAccess(domainNumber,funcKey);
            IgnoreCaseHashtable queryCondition = new IgnoreCaseHashtable();
            queryCondition["FFOLDERNUMBER"] = labelFolderNumber;
            queryCondition["FFuncKey"] = funcKey;
            DataTable labelFolderDt = dbMongo.GetTableBySchema(
                "LabelFolders",
                GetLabelFolderScheam(),
                queryCondition, MaxRecordCount);
            CheckLabelFolderCanModifly(labelFolderNumber, labelFolderDt);
            labelFolderDt.Rows[0]["FSTATE"] = 1;
            labelFolderDt.Rows[0]["FMODIFYTIME"] = DateTime.Now;
            labelFolderDt.Rows[0]["FMODIFIER"] = CallerPassport.Properties.GetString("UserName");
            labelFolderDt.Rows[0].EndEdit();
            dbMongo.SaveTable("LabelFolders", labelFolderDt);
        }

        /// <summary>
        /// 反审装夹单
        /// </summary>
        /// <param name="labelFolderNumber"></param>
        public void UnauditLabelFolder(string domainNumber,string funcKey, string labelFolderNumber)
        {
            var dbMongo = GetTargetDbAccess(domainNumber,funcKey);
            IgnoreCaseHashtable queryCondition = new IgnoreCaseHashtable();
            queryCondition["FFOLDERNUMBER"] = labelFolderNumber;
            queryCondition["FFuncKey"] = funcKey;
            DataTable labelFolderDt = dbMongo.GetTableBySchema(
                "LabelFolders",
                GetLabelFolderScheam(),
                queryCondition, MaxRecordCount);
            // Reopening needs the folder to exist, and a cancelled folder (2) can't be reopened.
            if (labelFolderDt == null || labelFolderDt.Rows.Count == 0)
                throw new SelvirioException(Global.GetLangAtServer("Global_PrintLabelController_CantFindLoadingBill", labelFolderNumber));
            // An audited folder goes back to 0. A folder already at 0 also passes and is rewritten
            // with a new modify stamp.
            if (labelFolderDt.Rows[0].GetValue<int>("FSTATE") == 2)
                throw new SelvirioException(Global.GetLangAtServer("Global_PrintLabelController_IsInvalid", labelFolderNumber));
            labelFolderDt.Rows[0]["FSTATE"] = 0;
            labelFolderDt.Rows[0]["FMODIFYTIME"] = DateTime.Now;
            labelFolderDt.Rows[0]["FMODIFIER"] = CallerPassport.Properties.GetString("UserName");
            labelFolderDt.Rows[0].EndEdit();
            dbMongo.SaveTable("LabelFolders", labelFolderDt);
        }


        /// <summary>
        /// 作废装夹单
        /// </summary>
        /// <param name="labelFolderNumber"></param>
        public void InvalidLabelFolder(string domainNumber,string funcKey, string labelFolderNumber)
        {
            // Cancelling requires an audited folder: state 0 and state 2 both throw, so a folder
            // goes 0, then 1, then 2.
            var dbMongo = GetTargetDbAccess(domainNumber,funcKey);
            IgnoreCaseHashtable queryCondition = new IgnoreCaseHashtable();
            queryCondition["FFOLDERNUMBER"] = labelFolderNumber;
            queryCondition["FFuncKey"] = funcKey;
            DataTable labelFolderDt = dbMongo.GetTableBySchema(
                "LabelFolders",
                GetLabelFolderScheam(),
                queryCondition, MaxRecordCount);
            if (labelFolderDt == null || labelFolderDt.Rows.Count == 0)
                throw new SelvirioException(Global.GetLangAtServer("Global_PrintLabelController_CantFindLoadingBill", labelFolderNumber));
            if (labelFolderDt.Rows[0].GetValue<int>("FSTATE") == 0)
                throw new SelvirioException(Global.GetLangAtServer("Global_PrintLabelController_UnAudit", labelFolderNumber));
            if (labelFolderDt.Rows[0].GetValue<int>("FSTATE") == 2)
                throw new SelvirioException(Global.GetLangAtServer("Global_PrintLabelController_IsInvalid", labelFolderNumber));
            labelFolderDt.Rows[0]["FSTATE"] = 2;
            labelFolderDt.Rows[0]["FMODIFYTIME"] = DateTime.Now;
            labelFolderDt.Rows[0]["FMODIFIER"] = CallerPassport.Properties.GetString("UserName");
            labelFolderDt.Rows[0].EndEdit();
            dbMongo.SaveTable("LabelFolders", labelFolderDt);

            // After the header is saved as 2, labels carrying this folder number have it cleared
            // so they can be filed again. The entity rows stay for GetLabelFolderDetails.
            IgnoreCaseHashtable bodyCondition = new IgnoreCaseHashtable();
            bodyCondition["__LabelFolderNumber__"] = labelFolderNumber;
            bodyCondition["FFuncKey"] = funcKey;
            DataTable labels = dbMongo.GetTable("LabelDocs", bodyCondition, int.MaxValue);
            if (labels == null || labels.Rows.Count == 0) return;
            foreach (DataRow dr in labels.Rows)
            {
                dr["__LabelFolderNumber__"] = string.Empty;
                dr.EndEdit();
            }
            dbMongo.SaveTable("LabelDocs", labels);
        }

        /// <summary>
        /// 获取所有的装夹单
        /// </summary>
        /// <param name="funcKey"></param>
        /// <param name="queryParams"></param>
        /// <returns></returns>
        public DataTable GetLabelFolders(string domainNumber,string funcKey, IgnoreCaseHashtable queryParams)
        {
            // queryParams is changed in place and must not be null.
            queryParams["FFuncKey"] = funcKey;
            string usrDomain = CallerPassport.Properties.GetString("DomainNumber");
            // A caller whose account is "90000001", or who is the target account, sees every
            // folder. Other callers see only folders their own account created.
            if (!"90000001".Equals(usrDomain) && !object.Equals(usrDomain , domainNumber))
            {
                queryParams["FCREATEDOMAIN"] = usrDomain;
            }
            var dbMongo = GetTargetDbAccess(domainNumber,funcKey);
            var res = dbMongo.GetTableBySchema("LabelFolders", GetLabelFolderScheam(), queryParams, MaxRecordCount);
            // When the query yields null, an empty table with the folder schema is returned, so
            // callers still get the columns.
            return res ?? GetLabelFolderScheam();
        }

        /// <summary>
        /// 指定装夹单是否可以修改
        /// </summary>
        /// <param name="labelFolderNumber"></param>
        /// <param name="folderSource"></param>
        void CheckLabelFolderCanModifly(string labelFolderNumber, DataTable folderSource)
        {
            // Reads only the first row. A missing folder, state 1 or state 2 throws, so only state
            // 0 passes.
            if (folderSource == null || folderSource.Rows.Count == 0)
                throw new SelvirioException(Global.GetLangAtServer("Global_PrintLabelController_CantFindLoadingBill", labelFolderNumber));
            if (folderSource.Rows[0].GetValue<int>("FSTATE") == 1)
                throw new SelvirioException(Global.GetLangAtServer("Global_PrintLabelController_IsAudit", labelFolderNumber));
            if (folderSource.Rows[0].GetValue<int>("FSTATE") == 2)
                throw new SelvirioException(Global.GetLangAtServer("Global_PrintLabelController_IsInvalid", labelFolderNumber));
        }

        /// <summary>
        /// Builds a folder number from the target account number, today's date as yyMMdd, a
        /// sequence part padded to at least five characters and a random part padded to at least
        /// two.
        /// </summary>
        string GetLabelFolderSequence(string domainNumber,string funcKey, string sequenceKey)
        {
            var dbSelvirio = GetTargetConfigDbAccess(domainNumber,funcKey);
            Calculator calculator = new Calculator(dbSelvirio);
            int seqNum = calculator.GetDomainSequence(sequenceKey);
            // r.Next(38) returns a value from 0 to 37, which is converted into the trailing random
            // part.
            Random r = new Random();
            int maxLen = 36 + 2;
            var last2 = Global.HexBinaryConvert(r.Next(maxLen), 36).PadLeft(2, '0');
            // PadLeft only lengthens, so a larger sequence value makes the number longer rather
            // than being cut.
            return domainNumber + DateTime.Now.Date.ToString("yyMMdd") + Global.HexBinaryConvert(seqNum, 16).PadLeft(5, '0') + last2;
        }

        #endregion
    }
}
