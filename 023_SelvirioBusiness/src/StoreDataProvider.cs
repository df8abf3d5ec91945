/*
 * Manages label documents, label folders and code-rule lookups on two stores supplied by
 * subclasses. One is a relational configuration database, reached through GetTargetConfigDbAccess,
 * that holds functional settings and code-rule mappings. The other is a document store, reached
 * through GetTargetDbAccess, that holds the LabelDocs, LabelFolders and LabelFolderEntity
 * collections. Saving labels stamps new rows, swaps code-rule ids in mapped columns for generated
 * barcodes, writes the rows, then raises domain usage counters and logs the counts. The folder
 * methods share GetLabelFolderScheam as their read schema and CheckLabelFolderCanModifly as their
 * state check, and they keep each label's __LabelFolderNumber__ in step with the LabelFolderEntity
 * rows. Every query and write is scoped by funcKey through the FFuncKey field.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text;
using Selvirio.Business.CodeRule;
using Selvirio.Business.DataModel;
using Selvirio.Common;
using Selvirio.Data;

namespace Selvirio.Business
{
    /// <summary>
    /// The class declares no fields. Every method gets its stores per call through the two abstract
    /// hooks, so a subclass can route each domain and function to different databases.
    /// </summary>
    public abstract class StoreDataProvider : DataProviderBase
    {
        /// <summary>
        /// Returns the relational store that holds T_Functional, T_Code_Rule_Mapping and
        /// T_Code_Rule for the given domain and function. It is used for rule lookups, barcode
        /// generation and folder sequences.
        /// </summary>
        protected abstract ISingleDbAccess GetTargetConfigDbAccess(string domainNumber, string funcKey);

        /// <summary>
        /// Returns the document store that holds the label collections for the given domain and
        /// function.
        /// </summary>
        protected abstract IMongoAccess GetTargetDbAccess(string domainNumber, string funcKey);

        #region 自动编码处理

        /// <summary>
        /// 获取界面编码设置情况：系统字段名，编号信息
        /// </summary>
        public virtual IgnoreCaseHashtable GetLabelRule(string domainNumber, string funcKey)
        {
            // The function's setting key is resolved first because mappings are keyed by that
            // Guid, not by funcKey. The result maps each FStoreColumn name to a list of entries
            // (ruleId, ruleName, isDefaultUse), and each list keeps FOrder order.
            ISingleDbAccess dbSelvirio = GetTargetConfigDbAccess(domainNumber, funcKey);

            Guid settingKey = StoreDataProvider.GetFuncSettingKey(dbSelvirio, funcKey);

            // The LEFT JOIN keeps a mapping row even when its FCodeRuleID matches no T_Code_Rule
            // row; ruleName is then DBNull. ruleId is the mapping's own FRowID (t0), which is the
            // same id that BuildRecordBarcodes compares column values against.
            string sql = @"SELECT t0.FRowID,
	            FStoreColumn,
	            t1.FNumber,
	            t1.FName,
                t0.FIsDefaultUse
            FROM T_Code_Rule_Mapping t0
            LEFT JOIN T_Code_Rule t1 ON (t0.FCodeRuleID=t1.FRowID)
            WHERE t0.FFuncationalID=@settingKey
            ORDER BY t0.FOrder";

            IgnoreCaseHashtable pkv = new IgnoreCaseHashtable();
            pkv.Add("@settingKey", settingKey);
            DataTable result = dbSelvirio.ExecuteTable(sql, pkv);

            IgnoreCaseHashtable dictLabelCodeRule = new IgnoreCaseHashtable();
            String tempString = String.Empty;
            // Rows are read in FOrder order. A new list is started only the first time a column is
            // seen; later rows for that column are appended to its existing list.
            foreach (DataRowView item in result.DefaultView)
            {
                // Example: if the rows in FOrder order have the columns FCode, FCode, FLot, FCode,
                // the result holds FCode with three entries in that order and FLot with one entry.
                if (!String.Equals(item["FStoreColumn"].ToString(), tempString))
                {
                    tempString = item["FStoreColumn"].ToString();
                    if (!dictLabelCodeRule.ContainsKey(tempString))
                        dictLabelCodeRule.Add(tempString, new List<IgnoreCaseHashtable>());
                }

                List<IgnoreCaseHashtable> listRuleInfo = (List<IgnoreCaseHashtable>)dictLabelCodeRule[tempString];
                IgnoreCaseHashtable dictInfo = new IgnoreCaseHashtable();
                dictInfo.Add("ruleId", item["FRowID"]);
                dictInfo.Add("ruleName", item["FName"]);
                dictInfo.Add("isDefaultUse", item["FIsDefaultUse"]);
                listRuleInfo.Add(dictInfo);
            }
            return dictLabelCodeRule;
        }

        private static Guid GetFuncSettingKey(ISingleDbAccess dbSelvirio, string funcKey)
        {

            #region 提取功能交互界面的设置编码

            // FNumber is matched with LIKE, so any % or _ in funcKey acts as a SQL wildcard.
            // Underscores are common in keys such as the Partner_… keys handled in GetLabelTable,
            // and each one matches any single character.
            IgnoreCaseHashtable record = dbSelvirio.ExecuteDbRecord(
                        "SELECT FRowID,FFullTypeName FROM T_Functional WHERE FNumber like @funcKey",
                        new IgnoreCaseHashtable() { { "@funcKey", funcKey } });

            // An unknown function raises an exception instead of yielding an empty key, so callers
            // never go on with a missing setting key.
            if (record == null || record.Count == 0)
            {
                throw new SelvirioException("系统不存在" + funcKey + "功能");
            }

            // Global.ConvertClassType turns FFullTypeName into key/value settings. An explicit
            // settingKey there replaces the function's own FRowID as the mapping key, and new Guid
            // throws FormatException if that text is not a valid Guid.
            IgnoreCaseHashtable classType = Global.ConvertClassType(record.GetString("FFullTypeName"));
            if (!classType.ContainsKey("settingKey")) return (Guid)record["FRowID"];
            return new Guid(classType.GetString("settingKey"));

            #endregion
        }

        #endregion

        #region 标签信息
        /// <summary>
        /// 制单功能交互：在标签打印之前的数据准备工作 
        /// </summary>
        public virtual DataTable GetLabelTable(string domainNumber, string funcKey, IgnoreCaseHashtable queryParams, int limitCount)
        {
            // A null filter is replaced so the FFuncKey entry below always has a table to go into.
            // A filter passed in by the caller is changed in place.
            if (queryParams == null) queryParams = new IgnoreCaseHashtable();

            //HACK：对于收货单的特别处理
            IgnoreCaseHashtable dictRegex = new IgnoreCaseHashtable();
            // funcKey decides the FFuncKey filter: Partner and LabelPrinter keys get a
            // case-insensitive $regex built from one underscore-separated segment, and other keys
            // get an exact match. Example: Partner_Shop_Recv_01 splits into four parts, and the
            // second-to-last part gives .*Recv, which matches any stored FFuncKey that contains
            // Recv. A Partner key needs at least one underscore, or the index falls below zero and
            // throws.
            if (funcKey.StartsWith("Partner"))
            {
                string[] funcArray = funcKey.Split(char.Parse("_"));
                string regexKey = ".*" + funcArray[funcArray.Length - 2];
                //只取出收货单的信息
                dictRegex = new IgnoreCaseHashtable() { { "$regex", regexKey }, { "$options", "i" } };
                queryParams["FFuncKey"] = dictRegex;
            }
            else if (funcKey.StartsWith("LabelPrinter"))
            {
                // LabelPrinter keys use the last segment instead: LabelPrinter_P2 gives .*P2. A
                // key without an underscore uses the whole key.
                string[] funcArray = funcKey.Split(char.Parse("_"));
                string regexKey = ".*" + funcArray[funcArray.Length - 1];
                //只取出打印机的信息
                dictRegex = new IgnoreCaseHashtable() { { "$regex", regexKey }, { "$options", "i" } };
                queryParams["FFuncKey"] = dictRegex;
            }
            else
            {
                queryParams["FFuncKey"] = funcKey;
            }
            // The DataTable at dataSource.storeSource.storeTable in the function setting is passed
            // to GetTableBySchema as the read schema for LabelDocs.
            IgnoreCaseHashtable funcSetting = OwnerController.GetFunctionSetting(domainNumber, funcKey);
            IMongoAccess dbLabel = GetTargetDbAccess(domainNumber, funcKey);
            DataTable schema = funcSetting.GetValueByPath<DataTable>("dataSource.storeSource.storeTable");
            // limitCount is capped at Constants.RecordLimitCount, and smaller values pass through
            // unchanged. Example: a request for RecordLimitCount + 50 rows is sent as
            // RecordLimitCount.
            return dbLabel.GetTableBySchema("LabelDocs"
                , schema
                , queryParams
                , limitCount > Constants.RecordLimitCount ? Constants.RecordLimitCount : limitCount);
        }

        /// <summary>
        /// 制单功能交互：在标签打印时的保存 
        /// </summary>
        public virtual DataTable SaveLabelTable(string domainNumber, string funcKey, DataTable records)
        {
            // createCount counts rows in Added state, which get stamped. blankCount counts the
            // other visible rows and is used only for the BlankOut log entry. DefaultView's
            // default filter hides Deleted rows, so those rows count toward neither total.
            int createCount = 0;
            int blankCount = 0;

            #region 添加创建时间、创建域信息
            foreach (DataRowView item in records.DefaultView)
            {
                if (item.Row.RowState != DataRowState.Added) { blankCount++; continue; }

                // The table must already contain these columns, because assigning through
                // DataRowView to a missing column throws. The stamps are set before barcodes are
                // built, so they are part of the record that BuildBarcode receives.
                item["__BlankOut__"] = false;
                item["FFuncKey"] = funcKey;
                item["_LC_DateMark_"] = DateTime.Now;
                item["__CreateTime__"] = DateTime.Now;
                item["__CreateDomainNumber__"] = CallerPassport.Properties.GetString("DomainNumber");
                item["__CreateDomainName__"] = CallerPassport.Properties.GetString("DomainName");
                item.EndEdit();
                createCount++;
            }
            #endregion

            #region 构造标签的条码信息
            // Barcodes are built after stamping and before the save, so the stored documents carry
            // generated values in the mapped columns instead of code-rule ids.
            BuildRecordBarcodes(domainNumber, funcKey, records);
            #endregion

            GetTargetDbAccess(domainNumber, funcKey).SaveTable("LabelDocs", records);


            #region 更新标签使用量
            {
                // The increment is records.Rows.Count, the table's full row count regardless of
                // row state. Example: 3 new rows plus 2 unchanged rows add 5 to FLabelUseCount.
                int saveCount = records.Rows.Count;

                // FLabelUseCount is kept in t_domains of the account-list database, which is
                // separate from both abstract stores. It is updated by reading the row, adding the
                // count and saving it back. domainNumber must match a t_domains row through LIKE,
                // or Rows[0] throws.
                ISingleDbAccess acountDb = GlobalExtensions.GetAcountListDbAccess(Global.Instance);
                DataTable dataContent1 = acountDb.ExecuteTable(
                    "select * from t_domains where fnumber like @domain"
                    , new IgnoreCaseHashtable { { "@domain", domainNumber } });
                int origUseLabelCount = dataContent1.Rows[0].GetValue<int>("FLabelUseCount");
                dataContent1.Rows[0]["FLabelUseCount"] = origUseLabelCount + saveCount;
                dataContent1.Rows[0].EndEdit();
                acountDb.SaveAndUpdate(dataContent1, "t_domains");
                //如果是代登陆，则更新登陆域的明细用量
                string loginDomain = CallerPassport.Properties.GetString("DomainNumber");
                // When the caller's own domain differs from the target domain, the caller's
                // t_domains row is raised by the same saveCount, so both rows grow by the same
                // amount.
                if (!loginDomain.Equals(domainNumber))
                {
                    DataTable dataContent2 = acountDb.ExecuteTable(
                      "select * from t_domains where fnumber like @domain"
                      , new IgnoreCaseHashtable { { "@domain", loginDomain } });
                    int origUseLabelCount2 = dataContent2.Rows[0].GetValue<int>("FLabelUseCount");
                    dataContent2.Rows[0]["FLabelUseCount"] = origUseLabelCount2 + saveCount;
                    dataContent2.Rows[0].EndEdit();
                    acountDb.SaveAndUpdate(dataContent2, "t_domains");
                }
            }
            #endregion

            #region 记录操作记录
            //记录打印标签操作记录
            String DomainNumMain = CallerPassport.Properties.GetString("DomainNumber");
            String nameFunk = CallerPassport.Properties.GetString("UserName");

            IDomainLogService logDoc = DomainLogExtendGlobal.GetLoger(Global.Instance);
            // One message id is fetched and shared by every log entry of this call. At most two
            // entries are written: one with Type BlankOut when blankCount is above zero and one
            // with Type Add when createCount is above zero.
            int msgId = DomainLogDoc.GetMsgId();
            if (blankCount > 0)
            {
                if (DomainNumMain == domainNumber)
                {
                    logDoc.Info(msgId, string.Format("成功作废{0}个标签", blankCount),
                            new IgnoreCaseHashtable
                        {
                            {"DomainNumberMain", DomainNumMain},
                            {"DomainNumberClient", domainNumber},
                            {"User",nameFunk},
                            {"FunctionPoint", funcKey},
                            {"Type", "BlankOut"},
                            {"Count", blankCount},
                            {"DateTime", DateTime.Now }
                        }
                        );//只有标签作废
                }
                else
                {

                    logDoc.Info(msgId, string.Format("成功作废{0}个标签", blankCount),
                            new IgnoreCaseHashtable
                        {
                            {"DomainNumberMain", DomainNumMain},
                            {"DomainNumberClient", domainNumber},
                            {"User",nameFunk},
                            {"FunctionPoint", funcKey},
                            {"Type", "BlankOut"},
                            {"Count", blankCount},
                            {"DateTime", DateTime.Now }
                        }
                        );//只有标签作废

                }
            }
            if (createCount > 0)
            {
                // Both branches write the same fields; DomainNumberMain and DomainNumberClient
                // record the caller's domain and the target domain.
                if (DomainNumMain == domainNumber)
                {
                    logDoc.Info(msgId, string.Format("成功新增{0}个标签", createCount),
                            new IgnoreCaseHashtable
                        {
                            {"DomainNumberMain", DomainNumMain},
                            {"DomainNumberClient", domainNumber},
                            {"FunctionPoint", funcKey},
                            {"Type", "Add"},
                            {"User",nameFunk},
                            {"Count", createCount},
                            {"DateTime", DateTime.Now }
                        }
                        );//只有标签增加
                }
                else
                {

                    logDoc.Info(msgId, string.Format("成功新增{0}个标签", createCount),
                            new IgnoreCaseHashtable
                        {
                            {"DomainNumberMain", DomainNumMain},
                            {"DomainNumberClient", domainNumber},
                            {"FunctionPoint", funcKey},
                            {"Type", "Add"},
                            {"User",nameFunk},
                            {"Count", createCount},
                            {"DateTime", DateTime.Now }
                        }
                        );//只有标签增加
                }
            }
            #endregion
            // Returns the same table instance, which now carries the stamps and the generated
            // barcodes.
            return records;
        }

        /// <summary>
        /// 构造标签的条码值
        /// </summary>
        /// <param name="domainNumber"></param>
        /// <param name="funcKey"></param>
        /// <param name="records"></param>
        protected virtual void BuildRecordBarcodes(string domainNumber, string funcKey, DataTable records)
        {

            // Barcodes are generated cell by cell. For each record and each code-rule mapping of
            // the function, if the mapping's FStoreColumn exists and the record's cell holds that
            // mapping's FRowID as a Guid, the cell is replaced by the result of
            // Calculator.BuildBarcode.
            ISingleDbAccess dbSelvirio = GetTargetConfigDbAccess(domainNumber, funcKey);

            Guid settingKey = StoreDataProvider.GetFuncSettingKey(dbSelvirio, funcKey);

            //根据规则构造条码
            Calculator calculator = new Calculator(dbSelvirio);

            // All mappings of the setting key are loaded once and reused for every record; unlike
            // GetLabelRule, this query does not sort them.
            DataTable dtableCodeRules = dbSelvirio.ExecuteTable(
                "SELECT FRowID,FStoreColumn FROM T_Code_Rule_Mapping WHERE FFuncationalID = @func"
                , new IgnoreCaseHashtable() { { "@func", settingKey } });

            // Every BuildBarcode call runs inside one transaction on a new connection, and all
            // calls commit together after the loops. An exception leaves the using blocks before
            // Commit, and disposing an uncommitted DbTransaction rolls it back.
            using (var conn = dbSelvirio.CreateConnection())
            using (DbTransaction tran = conn.BeginTransaction())
            {
                // records.DefaultView hides Deleted rows, so those rows get no barcode. Existing
                // rows are also visited, and their cells are replaced only if they still hold a
                // mapping id.
                foreach (DataRowView record in records.DefaultView)
                    foreach (DataRowView r in dtableCodeRules.DefaultView)
                    {
                        string storeColumn = r["FStoreColumn"].ToString();

                        if (records.Columns.Contains(storeColumn))
                        {
                            Guid storeColumnValue;
                            // An empty cell, or one that is not a Guid, makes the constructor
                            // throw, and the catch skips that mapping for this record. This also
                            // leaves already generated barcodes as they are, unless one of them
                            // happens to parse as a Guid.
                            try
                            {
                                storeColumnValue = new Guid(record[storeColumn].ToString());
                            }
                            catch
                            {
                                continue;
                            }
                            // The boxed Guid equals the FRowID cell only when that cell also holds
                            // a Guid of the same value, so the column must name this exact
                            // mapping. A column mapped by several rules is filled by the mapping
                            // whose id it holds.
                            if (object.Equals(storeColumnValue, r["FRowID"]))
                            {
                                // BuildBarcode receives the shared transaction, the mapping id and
                                // the whole row converted by Global.ConvertRecord. Its return
                                // value overwrites the id in the cell.
                                record[storeColumn] = calculator.BuildBarcode(tran, storeColumnValue, Global.ConvertRecord(record.Row));
                                record.EndEdit();
                            }
                        }
                    }
                tran.Commit();
            }
        }

        #endregion

        /// <summary>
        /// 标签作废
        /// </summary>
        /// <param name="domainNumber"></param>
        /// <param name="funcKey"></param>
        /// <param name="labelBarcodes"></param>
        public virtual void BlankOutLabels(string domainNumber, string funcKey, string[] labelBarcodes)
        {
            // The filter selects this function's labels that are not yet blanked out and whose
            // FBarcode is in labelBarcodes, using $in. Unknown or already blanked-out barcodes are
            // left out without an error.
            IgnoreCaseHashtable dictWhere = new IgnoreCaseHashtable {
              { "__BlankOut__", false },
              {"FFuncKey",funcKey },
               { "FBarcode", new IgnoreCaseHashtable() {
                  { "$in", labelBarcodes }} } };

            // The function's store schema is extended with the system columns that the loop below
            // writes, so they are both read and written back. The Contains checks are there
            // because adding a column name that already exists throws DuplicateNameException.
            DataTable storeSource = OwnerController.GetFunctionSetting(domainNumber, funcKey)
                .GetValueByPath<DataTable>("dataSource.storeSource.storeTable");
            if (!storeSource.Columns.Contains("_id")) storeSource.Columns.Add("_id", typeof(String));

            //Mongo DB中标签作废所需要的信息
            if (!storeSource.Columns.Contains("__ROWID__"))
                storeSource.Columns.Add("__ROWID__", typeof(Guid));

            if (!storeSource.Columns.Contains("__BlankOut__"))
                storeSource.Columns.Add("__BlankOut__", typeof(Boolean));
            if (!storeSource.Columns.Contains("__BlankOutTime__"))
                storeSource.Columns.Add("__BlankOutTime__", typeof(DateTime));
            if (!storeSource.Columns.Contains("__BlankOutUser__"))
                storeSource.Columns.Add("__BlankOutUser__", typeof(string));

            // The caller's LoginMail is recorded as __BlankOutUser__ on every matched label.
            String loginMail = CallerPassport.Properties.GetString("LoginMail");

            IMongoAccess dbLabel = GetTargetDbAccess(domainNumber, funcKey);
            DataTable labelTableToBlankOut = dbLabel.GetTableBySchema("LabelDocs"
                , storeSource, dictWhere, Int32.MaxValue);//作废操作不该有数量限制

            // Each matched label is flagged. If it sits in a folder, it is first removed from that
            // folder through RemoveLabelForFolder, one barcode per call. That call throws for an
            // audited or invalid folder, which stops the loop: folder removals already done for
            // earlier labels stay saved, while no blank-out flags are saved.
            foreach (DataRow labelRow in labelTableToBlankOut.Rows)
            {
                labelRow["__BlankOut__"] = true;
                labelRow["__BlankOutUser__"] = loginMail;
                labelRow["__BlankOutTime__"] = DateTime.Now;
                labelRow.EndEdit();

                String funcNumberBlankOut = labelRow.GetValue<string>("__LabelFolderNumber__");
                if (!String.IsNullOrEmpty(funcNumberBlankOut))
                {
                    RemoveLabelForFolder(domainNumber, funcKey, funcNumberBlankOut,
                new List<string>() { labelRow.GetValue<string>("FBarcode") });
                }
            }

            // GetChanges returns null when no row changed, which happens here when nothing
            // matched, so the save is skipped.
            DataTable labelTableChanges = labelTableToBlankOut.GetChanges();
            if (labelTableChanges != null) dbLabel.SaveTable("LabelDocs", labelTableChanges);
        }

        #region 标签装夹处理

        /// <summary>
        /// 提取标签夹数据的结构信息
        /// </summary>
        /// <returns></returns>
        protected DataTable GetLabelFolderScheam()
        {
            // Fixed read schema for LabelFolders, built anew on each call, so callers can change
            // the returned table. __ROWID__ is the primary key, so two fetched folders with the
            // same row id cannot both be loaded.
            DataTable table = new DataTable("LabelFolders");
            table.Columns.Add("FFOLDERNUMBER", typeof(string));

            table.Columns.Add("FFuncKey", typeof(string));

            table.Columns.Add("FSTATE", typeof(int));
            table.Columns.Add("__ROWID__", typeof(Guid));
            table.Columns.Add("FCREATETIME", typeof(DateTime));
            table.Columns.Add("FCREATOR", typeof(string));
            table.Columns.Add("FMODIFYTIME", typeof(DateTime));
            table.Columns.Add("FMODIFIER", typeof(string));
            table.Columns.Add("FFOLDERCAPTION", typeof(string));
            table.Columns.Add("FMEMO", typeof(string));
            table.Columns.Add("FCREATEDOMAIN", typeof(string));
            table.Columns.Add("FCREATEDOMAINName", typeof(string));
            table.Columns.Add("FOwner", typeof(string));
            table.PrimaryKey = new DataColumn[] { table.Columns["__ROWID__"] };

            return table;
        }

        /// <summary>
        /// 创建标签夹
        /// </summary>

        public string CreateLabelFolder(string domainNumber, string funcKey
            , IgnoreCaseHashtable folderPropery)
        {
            //获取序列号
            string keyWord = GetLabelFolderSequence(domainNumber, funcKey, "LabelFolders");

            //保存Schema里定义的字段
            IMongoAccess dbLabel = GetTargetDbAccess(domainNumber, funcKey);
            // The folder is stored as one document with a new __ROWID__. FOwner holds the target
            // domain and FCREATEDOMAIN holds the caller's domain, and GetLabelFolders filters on
            // FCREATEDOMAIN.
            IgnoreCaseHashtable dictData = new IgnoreCaseHashtable();

            dictData["FFOLDERNUMBER"] = keyWord;

            dictData["FFuncKey"] = funcKey;

            // A new folder starts with FSTATE 0. The state checks elsewhere compare FSTATE with
            // LabelFolderState values and with 2.
            dictData["FSTATE"] = (int)0;
            dictData["__ROWID__"] = Guid.NewGuid();
            dictData["FCREATETIME"] = DateTime.Now;
            dictData["FCREATOR"] = CallerPassport.Properties.GetString("UserName");
            dictData["FCREATEDOMAIN"] = CallerPassport.Properties.GetString("DomainNumber");
            dictData["FCREATEDOMAINName"] = CallerPassport.Properties.GetString("DomainName");
            dictData["FOwner"] = domainNumber;
            dictData["FMODIFYTIME"] = DateTime.Now;
            dictData["FMODIFIER"] = CallerPassport.Properties.GetString("UserName");
            dictData["FFOLDERCAPTION"] = folderPropery.GetString("FFOLDERCAPTION");
            dictData["FMEMO"] = folderPropery.GetString("FMEMO");

            dbLabel.SaveDocument("LabelFolders", dictData);

            // The generated number becomes FFOLDERNUMBER, which every other folder method uses,
            // together with funcKey, to find the folder.
            return keyWord;
        }

        /// <summary>
        /// 修改标签夹明细
        /// </summary>
        public void ModiflyLabelFolder(string domainNumber, string funcKey, string folderNumber
            , IgnoreCaseHashtable folderPropery)
        {
            // The folder is found by its number and funcKey. CheckLabelFolderCanModifly rejects a
            // missing, audited or invalid folder, and only the first matched row is edited.
            IMongoAccess dbLabel = GetTargetDbAccess(domainNumber, funcKey);

            IgnoreCaseHashtable dictWhere = new IgnoreCaseHashtable {
                { "FFOLDERNUMBER", folderNumber },
                { "FFuncKey", funcKey }};

            DataTable datareceivebill = dbLabel.GetTableBySchema("LabelFolders"
                , GetLabelFolderScheam(), dictWhere, Constants.RecordLimitCount);

            CheckLabelFolderCanModifly(folderNumber, datareceivebill);

            // Only the caption, the memo and the modify stamp change; the number, the state and
            // the creator fields are kept.
            datareceivebill.Rows[0]["FFOLDERCAPTION"] = folderPropery.GetString("FFOLDERCAPTION");
            datareceivebill.Rows[0]["FMEMO"] = folderPropery.GetString("FMEMO");

            datareceivebill.Rows[0]["FMODIFYTIME"] = DateTime.Now;
            datareceivebill.Rows[0]["FMODIFIER"] = CallerPassport.Properties.GetString("UserName");

            datareceivebill.Rows[0].EndEdit();
            dbLabel.SaveTable("LabelFolders", datareceivebill);
        }

        /// <summary>
        /// 添加标签至标签夹
        /// </summary>
        public void AddLabelToFolder(string domainNumber, string funcKey
            , string labelFolderNumber, System.Collections.Generic.IList<String> labelBarcodes)
        {
            // An empty list returns before any lookup, so even a missing folder raises no error in
            // that case.
            if (labelBarcodes.Count == 0) return;

            IMongoAccess dbLabel = GetTargetDbAccess(domainNumber, funcKey);

            IgnoreCaseHashtable dictData = new IgnoreCaseHashtable();

            dictData["FFOLDERNUMBER"] = labelFolderNumber;
            dictData["FFuncKey"] = funcKey;

            DataTable receivebillTable = dbLabel.GetTableBySchema("LabelFolders"
                , GetLabelFolderScheam(), dictData, Constants.RecordLimitCount);

            // From here on, Rows[0] is known to exist and its state is neither Audit nor Invalid.
            CheckLabelFolderCanModifly(labelFolderNumber, receivebillTable);

            DataRow receivebillRecord = receivebillTable.Rows[0];

            DataTable entityTable = new DataTable("LabelFolderEntity");

            entityTable.Columns.Add(new DataColumn("__ROWID__", typeof(Guid)));
            entityTable.Columns.Add(new DataColumn("FFuncKey", typeof(string)));
            entityTable.Columns.Add(new DataColumn("__PARENTID__", typeof(Guid)));
            entityTable.Columns.Add(new DataColumn("FBarcode", typeof(String)));


            // This function's existing LabelDocs for the requested barcodes are fetched with one
            // $or equality clause per barcode, capped at labelBarcodes.Count documents.
            IgnoreCaseHashtable queryParams = new IgnoreCaseHashtable();
            List<IgnoreCaseHashtable> listOr = new List<IgnoreCaseHashtable>();

            foreach (string item in labelBarcodes)
            {
                listOr.Add(new IgnoreCaseHashtable() { { "FBarcode", item } });
            }

            queryParams["$or"] = listOr;
            queryParams["FFuncKey"] = funcKey;

            DataTable storeSource = dbLabel.GetTable("LabelDocs"
                , queryParams
                , labelBarcodes.Count);

            // Any fetched label that already carries a folder number is added to one message, and
            // the call throws before anything is written. A barcode with no LabelDocs document
            // passes this check.
            if (storeSource != null && storeSource.Rows.Count > 0)
            {
                StringBuilder sb = new StringBuilder("以下标签已加入标签夹，不允许重复装夹：\r\n");
                bool isNotFirst = true;
                bool isNeedRetrun = false;
                foreach (DataRow item in storeSource.Rows)
                {
                    if (!String.IsNullOrEmpty(item.GetValue<string>("__LabelFolderNumber__")))
                    {
                        sb.Append(isNotFirst ? item.GetValue<string>("FBarcode") : ", " + item.GetValue<string>("FBarcode"));
                        isNotFirst = false; isNeedRetrun = true;
                    }
                }
                if (isNeedRetrun) throw new SelvirioException(sb.ToString());
            }

            // One LabelFolderEntity row is created per requested barcode and linked to the folder
            // through __PARENTID__ = the folder's __ROWID__. A barcode listed twice produces two
            // rows.
            foreach (string item in labelBarcodes)
            {
                DataRow newrowEntity = entityTable.NewRow();
                newrowEntity["__ROWID__"] = Guid.NewGuid();
                newrowEntity["__PARENTID__"] = receivebillRecord["__ROWID__"];
                newrowEntity["FBarcode"] = item;
                newrowEntity["FFuncKey"] = funcKey;
                entityTable.Rows.Add(newrowEntity);
                newrowEntity.EndEdit();
            }
            dbLabel.SaveTable("LabelFolderEntity", entityTable);

            // The folder's modify stamp is saved separately, after the entity rows.
            receivebillRecord["FMODIFYTIME"] = DateTime.Now;
            receivebillRecord["FMODIFIER"] = CallerPassport.Properties.GetString("UserName");
            receivebillRecord.EndEdit();
            dbLabel.SaveTable("LabelFolders", receivebillTable);



            //update LabelDocs
            IgnoreCaseHashtable dict = new IgnoreCaseHashtable();

            // Last, the labels themselves get __LabelFolderNumber__, which is what the duplicate
            // check above, BlankOutLabels and GetLabelFolderDetails read. The three saves run in
            // this order: entities, folder, labels.
            IgnoreCaseHashtable ih = new IgnoreCaseHashtable();
            ih["$in"] = labelBarcodes.ToArray();
            dict["FBarcode"] = ih;
            dict["FFuncKey"] = funcKey;

            DataTable labelTable = dbLabel.GetTable("LabelDocs"
               , dict
               , labelBarcodes.Count);

            // The column is added when the fetched table lacks it, so the assignment below has a
            // column to write.
            if (!labelTable.Columns.Contains("__LabelFolderNumber__"))
                labelTable.Columns.Add(new DataColumn("__LabelFolderNumber__", typeof(string)));

            foreach (DataRow item in labelTable.Rows)
            {
                item["__LabelFolderNumber__"] = labelFolderNumber;
                item.EndEdit();
            }
            dbLabel.SaveTable("LabelDocs", labelTable);
        }

        /// <summary>
        /// 从标签夹里移除标签
        /// </summary>
        public void RemoveLabelForFolder(string domainNumber, string funcKey
            , string labelFolderNumber, System.Collections.Generic.IList<String> labelBarcodes)
        {
            // Unlike AddLabelToFolder, an empty folder number or an empty or null barcode list is
            // an error here, and the message is taken from the server language resources.
            if (String.IsNullOrEmpty(labelFolderNumber)) { throw new SelvirioException(Global.GetLangAtServer("Global_PrintLabelController_LoadingBillLost")); }
            if (labelBarcodes == null || labelBarcodes.Count == 0) { throw new SelvirioException(Global.GetLangAtServer("Global_PrintLabelController_BarcodesLost")); }

            IgnoreCaseHashtable dictWhere = new IgnoreCaseHashtable();
            dictWhere["FFOLDERNUMBER"] = labelFolderNumber;
            dictWhere["FFuncKey"] = funcKey;

            IMongoAccess dbLabel = GetTargetDbAccess(domainNumber, funcKey);
            DataTable funcSource = dbLabel.GetTableBySchema("LabelFolders"
                , GetLabelFolderScheam(), dictWhere, Constants.RecordLimitCount);

            CheckLabelFolderCanModifly(labelFolderNumber, funcSource);

            DataRow receivebillRecord = funcSource.Rows[0];

            // Only entity rows of this folder (matched by __PARENTID__) whose FBarcode is in the
            // list are matched.
            IgnoreCaseHashtable queryParams = new IgnoreCaseHashtable();
            queryParams["__PARENTID__"] = receivebillRecord["__ROWID__"];


            List<IgnoreCaseHashtable> listOr = new List<IgnoreCaseHashtable>();

            foreach (string item in labelBarcodes)
            {
                listOr.Add(new IgnoreCaseHashtable() { { "FBarcode", item } });
            }

            queryParams["$or"] = listOr;

            DataTable labelEntities = dbLabel.GetTable("LabelFolderEntity"
                , queryParams
                , Int32.MaxValue);

            // If none of the barcodes is linked to this folder, nothing changes: the folder stamp
            // and LabelDocs are left as they are.
            if (labelEntities == null || labelEntities.Rows.Count == 0) return;

            // Delete marks each row Deleted, so the following SaveTable receives them in that
            // state.
            foreach (DataRow item in labelEntities.Rows)
            {
                item.Delete();
            }
            dbLabel.SaveTable("LabelFolderEntity", labelEntities);

            receivebillRecord["FMODIFYTIME"] = DateTime.Now;
            receivebillRecord["FMODIFIER"] = CallerPassport.Properties.GetString("UserName");
            receivebillRecord.EndEdit();
            dbLabel.SaveTable("LabelFolders", funcSource);

            // The filter for clearing the label marks is FBarcode in the list plus FFuncKey; it
            // does not check the current __LabelFolderNumber__.
            IgnoreCaseHashtable dict = new IgnoreCaseHashtable();

            IgnoreCaseHashtable ih = new IgnoreCaseHashtable();
            ih["$in"] = labelBarcodes.ToArray();
            dict["FBarcode"] = ih;
            dict["FFuncKey"] = funcKey;

            DataTable labelTable = dbLabel.GetTable("LabelDocs"
               , dict
               , Int32.MaxValue);

            if (!labelTable.Columns.Contains("__LabelFolderNumber__"))
                labelTable.Columns.Add(new DataColumn("__LabelFolderNumber__", typeof(string)));

            foreach (DataRow item in labelTable.Rows)
            {
                // The mark is set to an empty string rather than removed; AddLabelToFolder and
                // BlankOutLabels test it with IsNullOrEmpty, so an empty string counts as no
                // folder.
                item["__LabelFolderNumber__"] = String.Empty;
                item.EndEdit();
            }
            dbLabel.SaveTable("LabelDocs", labelTable);
        }

        /// <summary>
        /// 提取标签夹明细信息
        /// </summary>
        public DataTable GetLabelFolderDetails(string domainNumber, string funcKey
            , string labelFolderNumber)
        {
            // Returns null when the folder is not found; otherwise it returns the folder's labels
            // that are not blanked out, each tagged with the folder's __ROWID__ in __PARENTID__.
            // No state check is made here.
            IMongoAccess dbLabel = GetTargetDbAccess(domainNumber, funcKey);

            IgnoreCaseHashtable dictWhere = new IgnoreCaseHashtable();
            dictWhere["FFOLDERNUMBER"] = labelFolderNumber;
            dictWhere["FFuncKey"] = funcKey;

            DataTable funcSource = dbLabel.GetTableBySchema("LabelFolders"
                , GetLabelFolderScheam(), dictWhere, Constants.RecordLimitCount);

            if (funcSource == null || funcSource.Rows.Count == 0) return null;

            Guid receivebillRecordId = funcSource.Rows[0].GetValue<Guid>("__ROWID__");

            IgnoreCaseHashtable dict = new IgnoreCaseHashtable();
            dict["FFuncKey"] = funcKey;
            dict["__BlankOut__"] = false;

            //作废之后，直接根据子表取
            if (funcSource.Rows[0].GetValue<int>("FSTATE") == 2)
            {
                // For FSTATE 2, the barcodes come from the folder's LabelFolderEntity rows, which
                // still exist after a label's __LabelFolderNumber__ has been cleared, as
                // InvalidLabelFolder does. An empty entity list returns null.
                DataTable labelFolderEntities = dbLabel.GetTable("LabelFolderEntity"
                    , new IgnoreCaseHashtable() { { "__PARENTID__", receivebillRecordId } }
                    , Int32.MaxValue);

                if (labelFolderEntities == null || labelFolderEntities.Rows.Count == 0) return null;

                List<IgnoreCaseHashtable> listOr = new List<IgnoreCaseHashtable>();

                foreach (DataRow item in labelFolderEntities.Rows)
                {
                    listOr.Add(new IgnoreCaseHashtable() { 
                        {"FBarcode",item.GetValue<string>("FBarcode")} });
                }

                dict["$or"] = listOr;
            }
            else
            {
                // For any other state, labels are matched by their current folder mark.
                dict["__LabelFolderNumber__"] = labelFolderNumber;
            }

            DataTable result = dbLabel.GetTable("LabelDocs"
                , dict
                , Int32.MaxValue);

            // A null or empty result is returned as it is, without the __PARENTID__ column.
            if (result == null || result.Rows.Count == 0) return result;
            if (!result.Columns.Contains("__PARENTID__")) result.Columns.Add(new DataColumn("__PARENTID__", typeof(Guid)));
            foreach (DataRow item in result.Rows)
            {
                item["__PARENTID__"] = receivebillRecordId;
                item.EndEdit();
            }
            // AcceptChanges makes the rows Unchanged again despite the __PARENTID__ writes.
            result.AcceptChanges();
            return result;
        }

        /// <summary>
        /// 标签夹审核
        /// </summary>
        public void AuditLabelFolder(string domainNumber, string funcKey
            , string labelFolderNumber)
        {
            IMongoAccess dbLabel = GetTargetDbAccess(domainNumber, funcKey);

            IgnoreCaseHashtable dictWhere = new IgnoreCaseHashtable();
            dictWhere["FFOLDERNUMBER"] = labelFolderNumber;
            dictWhere["FFuncKey"] = funcKey;
            DataTable funcSource = dbLabel.GetTableBySchema("LabelFolders"
                , GetLabelFolderScheam(), dictWhere, Constants.RecordLimitCount);

            // Same check as editing: only a folder that is neither audited nor invalid can be
            // audited, and its labels are not touched.
            CheckLabelFolderCanModifly(labelFolderNumber, funcSource);

            funcSource.Rows[0]["FSTATE"] = (int)LabelFolderState.Audit;
            funcSource.Rows[0]["FMODIFYTIME"] = DateTime.Now;
            funcSource.Rows[0]["FMODIFIER"] = CallerPassport.Properties.GetString("UserName");
            funcSource.Rows[0].EndEdit();
            dbLabel.SaveTable("LabelFolders", funcSource);
        }

        /// <summary>
        /// 标签夹作废
        /// </summary>
        public void InvalidLabelFolder(string domainNumber, string funcKey
            , string labelFolderNumber)
        {

            IMongoAccess dbLabel = GetTargetDbAccess(domainNumber, funcKey);

            IgnoreCaseHashtable dictWhere = new IgnoreCaseHashtable();
            dictWhere["FFOLDERNUMBER"] = labelFolderNumber;
            dictWhere["FFuncKey"] = funcKey;
            DataTable funcSource = dbLabel.GetTableBySchema("LabelFolders"
                , GetLabelFolderScheam(), dictWhere, Constants.RecordLimitCount);

            // This method runs its own checks instead of CheckLabelFolderCanModifly. It rejects a
            // missing, draft or already invalid folder, so it goes ahead for Audit and for any
            // other FSTATE that is neither DRAFT nor Invalid.
            if (funcSource == null || funcSource.Rows.Count == 0)
            { throw new SelvirioException(Global.GetLangAtServer("Global_PrintLabelController_CantFindLoadingBill", labelFolderNumber)); }

            if (funcSource.Rows[0].GetValue<int>("FSTATE") == (int)LabelFolderState.DRAFT)
            { throw new SelvirioException(Global.GetLangAtServer("Global_PrintLabelController_UnAudit", labelFolderNumber)); }

            if (funcSource.Rows[0].GetValue<int>("FSTATE") == (int)LabelFolderState.Invalid)
            { throw new SelvirioException(Global.GetLangAtServer("Global_PrintLabelController_IsInvalid", labelFolderNumber)); }

            funcSource.Rows[0]["FSTATE"] = (int)LabelFolderState.Invalid;
            funcSource.Rows[0]["FMODIFYTIME"] = DateTime.Now;
            funcSource.Rows[0]["FMODIFIER"] = CallerPassport.Properties.GetString("UserName");
            funcSource.Rows[0].EndEdit();
            dbLabel.SaveTable("LabelFolders", funcSource);

            // Labels are released by clearing __LabelFolderNumber__. The LabelFolderEntity rows
            // are not removed.
            IgnoreCaseHashtable dict = new IgnoreCaseHashtable();

            dict["__LabelFolderNumber__"] = labelFolderNumber;
            dict["FFuncKey"] = funcKey;

            DataTable labelTable = dbLabel.GetTable("LabelDocs"
               , dict
               , Int32.MaxValue);

            if (labelTable == null || labelTable.Rows.Count == 0) return;

            foreach (DataRowView item in labelTable.DefaultView)
            {
                item["__LabelFolderNumber__"] = string.Empty;
                item.EndEdit();
            }

            dbLabel.SaveTable("LabelDocs", labelTable);
        }

        /// <summary>
        /// 标签夹查询
        /// </summary>
        public DataTable GetLabelFolders(string domainNumber, string funcKey, IgnoreCaseHashtable queryParams)
        {
            // queryParams is changed in place: FFuncKey is forced, and when the caller acts for
            // another domain, the results are limited to folders created by the caller's domain.
            queryParams["FFuncKey"] = funcKey;
            String domainNumberLogin = CallerPassport.Properties.GetString("DomainNumber");
            if (!object.Equals(domainNumberLogin, domainNumber))
                queryParams["FCREATEDOMAIN"] = domainNumberLogin;

            // The ?? gives an empty table in folder schema when the store returns null, so the
            // method never returns null.
            return GetTargetDbAccess(domainNumber, funcKey).GetTableBySchema("LabelFolders"
            , GetLabelFolderScheam(), queryParams
                , Constants.RecordLimitCount) ?? GetLabelFolderScheam();
        }

        /// <summary>
        /// 检查执行操作的正常性
        /// </summary>
        private void CheckLabelFolderCanModifly(string labelFolderNumber, System.Data.DataTable folderSource)
        {

            // Only Rows[0] is inspected, and the callers then edit that same row. Passing the
            // check means the folder exists and its FSTATE is neither Audit nor Invalid.
            if (folderSource == null || folderSource.Rows.Count == 0)
                throw new SelvirioException(Global.GetLangAtServer("Global_PrintLabelController_CantFindLoadingBill", labelFolderNumber));

            if (folderSource.Rows[0].GetValue<int>("FSTATE") == (int)LabelFolderState.Audit)
                throw new SelvirioException(Global.GetLangAtServer("Global_PrintLabelController_IsAudit", labelFolderNumber));

            if (folderSource.Rows[0].GetValue<int>("FSTATE") == (int)LabelFolderState.Invalid)
                throw new SelvirioException(Global.GetLangAtServer("Global_PrintLabelController_IsInvalid", labelFolderNumber));

        }

        /// <summary>
        /// 获取序列号
        /// </summary>
        private string GetLabelFolderSequence(string domainNumber, string funcKey, string sequenceKey)
        {
            //本质是自动编码实现
            Calculator calculator = new Calculator(GetTargetConfigDbAccess(domainNumber, funcKey));
            // The folder number is built from domainNumber, today's date as yyMMdd, the domain
            // sequence for sequenceKey converted by Global.HexBinaryConvert with 16 and padded to
            // five characters, and a random part. Example: domain D1 gives D1, six date digits,
            // five sequence characters and two random characters.
            int origSequence = calculator.GetDomainSequence(sequenceKey);

            Random temp = new Random();
            int tempMax = 38;
            // temp.Next(38) yields 0 to 37, which is converted with 36 and left-padded with '0' to
            // two characters. PadLeft never truncates, so a longer conversion, here or in the
            // sequence part, makes the number longer.
            string rand = Global.HexBinaryConvert(temp.Next(tempMax), 36).PadLeft(2, '0');

            return domainNumber + DateTime.Now.Date.ToString("yyMMdd")
                + Global.HexBinaryConvert(origSequence, 16).PadLeft(5, '0')
                + rand;
        }
        #endregion

        /// <summary>
        /// 获取标签记录数
        /// </summary>
        public long GetLabelRecordCount(string domainNumber,string funcKey, IgnoreCaseHashtable queryParams)
        {
            IMongoAccess storeDb = GetTargetDbAccess(domainNumber,funcKey);
            IgnoreCaseHashtable queryPram = new IgnoreCaseHashtable();
            // The default FFuncKey is written to the separate queryPram table, not to queryParams.
            // An FFuncKey the caller has already set, such as a $regex filter, is kept.
            queryPram.CopyFrom(queryParams);
            if(!queryPram.ContainsKey("FFuncKey"))
            {
                queryPram["FFuncKey"] = funcKey;
            }
            return storeDb.GetDocumentCount("LabelDocs",queryPram);

        }
    }
}
