/*
 * Saves packages of barcode entries, splits barcodes whose auxiliary quantity changed, applies
 * count results and edits single barcode rows in the per-account database. Each public method gets
 * the account's instance access, opens a connection with a ReadCommitted transaction, builds rows
 * or parameter tables in memory, then writes them with SaveAndUpdate or direct statements and
 * commits. CreateOrUpdatePackage relies on CreateIds, GetBarcode and CheckBarcodeHasInPackage.
 * UpdatePyhscial passes the barcode records from RevertBarcodeFromBarcodes into
 * TryClearFromStatus. GetBarcode caches its script text in an instance field that later calls
 * reuse.
 */
using System;
using System.Data.Common;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using Furious.Common;
using Furious.Data;
using Furious.Lang.Definitions;
using Selvirio.Business;

namespace Selvirio.K3ErpBusiness
{
    public class DefaultK3Business : BusinessBase, IK3Business
    {
        /// <summary>
        /// One-argument delegate type declared inside the class; getEntryRowById in
        /// CreateOrUpdatePackage is typed with it.
        /// </summary>
        private delegate TResult Func<T, TResult>(T t1);

        /// <summary>
        /// Upserts one package with its entries in one transaction. The package's FRowId decides
        /// insert or update, and each incoming entry's FRowId is a barcode id stored as the entry's
        /// FBarcodeId. Entries whose barcode auxiliary quantity changed are then split onto a new
        /// barcode. If a newly added barcode already sits in another package, it throws before
        /// anything is saved.
        /// </summary>
        public void CreateOrUpdatePackage(SelvirioAuthInfo authInfo, IgnoreCaseHashtable packageRow, 
            IList<IgnoreCaseHashtable> entryRows)
        {
            ISingleDbAccess dbInstance = this.GetInstanceAccess(authInfo.ErpAccountNumber);
            using (DbConnection cnn = dbInstance.CreateConnection())
            {
                DbTransaction dbTrans = cnn.BeginTransaction(IsolationLevel.ReadCommitted);

                IgnoreCaseHashtable param = new IgnoreCaseHashtable();
                param["@FRowId"] = packageRow["FRowId"];

                // A count of zero means no package row has this FRowId yet, so the insert path
                // runs.
                int count = Convert.ToInt32(dbInstance.ExecuteScalar(dbTrans, string.Format("select count(1) from {0} where FRowId=@FRowId", "T_MELNOMEX_PACKAGE"), param));
                bool isNewRecord = count <= 0;
                DataTable packageTable = null;
                DataTable packageEntryTable = null;
                if (isNewRecord)
                {
                    // "where 1=0" returns no rows but still gives the full schema, so NewRow
                    // yields rows with every column of the table.
                    packageTable = dbInstance.ExecuteTable(dbTrans, string.Format("select * from {0} where 1=0", "T_MELNOMEX_PACKAGE"));
                    packageEntryTable = dbInstance.ExecuteTable(dbTrans, string.Format("select * from {0} where 1=0", "T_MELNOMEX_PACKAGEENTRY"));

                    DataRow newRow = packageTable.NewRow();
                    // Only keys that name a column are copied; any other keys in packageRow are
                    // ignored.
                    foreach (KeyValuePair<string, object> kv in packageRow)
                    {
                        if (packageTable.Columns.Contains(kv.Key))
                        {
                            newRow[kv.Key] = kv.Value;
                        }
                    }
                    // Without a supplied FRowId the package gets a new Guid, which each entry
                    // below then uses as its FParentId.
                    if (newRow["FRowId"] == DBNull.Value)
                    {
                        newRow["FRowId"] = Guid.NewGuid();
                    }
                    newRow.EndEdit();
                    packageTable.Rows.Add(newRow);
                    foreach (IgnoreCaseHashtable entryRow in entryRows)
                    {
                        DataRow entryNewRow = packageEntryTable.NewRow();
                        foreach (KeyValuePair<string, object> kv in entryRow)
                        {
                            // An incoming FParentId is dropped because the parent link is set from
                            // the package row. The incoming FRowId is the barcode id, so it goes
                            // to FBarcodeId and never becomes the entry's own key.
                            if (kv.Key.Equals("FParentId", StringComparison.InvariantCultureIgnoreCase)) continue;

                            if (kv.Key.Equals("FRowId", StringComparison.InvariantCultureIgnoreCase))
                            {
                                entryNewRow["FBarcodeId"] = kv.Value;
                                continue;
                            }
                            if (packageEntryTable.Columns.Contains(kv.Key))
                            {
                                entryNewRow[kv.Key] = kv.Value;
                            }
                        }
                        // The entry's own key is therefore generated here unless a column default
                        // already filled it.
                        if (entryNewRow["FRowId"] == DBNull.Value)
                        {
                            entryNewRow["FRowId"] = Guid.NewGuid();
                        }
                        entryNewRow["FParentId"] = newRow["FRowId"];
                        entryNewRow.EndEdit();
                        packageEntryTable.Rows.Add(entryNewRow);
                    }
                }
                else
                {
                    packageTable = dbInstance.ExecuteTable(dbTrans, string.Format("select * from {0} where FRowId=@FRowId", "T_MELNOMEX_PACKAGE"), param);
                    // Loads the stored package and all of its entries, which the incoming list is
                    // compared against by barcode id.
                    packageEntryTable = dbInstance.ExecuteTable(dbTrans, string.Format("Select * from {0} where FParentId=@FRowId", "T_MELNOMEX_PACKAGEENTRY"), param);

                    DataView dv = new DataView(packageEntryTable, string.Empty, string.Empty, DataViewRowState.CurrentRows);

                    List<DataRowView> deleteList = new List<DataRowView>();
                    List<IgnoreCaseHashtable> addList = new List<IgnoreCaseHashtable>();

                    // Entries whose barcode is missing from entryRows are collected first and
                    // deleted afterwards. Deleting inside this loop would drop rows from the view
                    // being enumerated.
                    foreach (DataRowView drv in dv)
                    {
                        bool exist = false;
                        foreach (var entryRow in entryRows)
                        {
                            if (entryRow["FRowId"].Equals(drv["FBarcodeId"]))
                            {
                                exist = true;
                                break;
                            }
                        }
                        if (!exist) deleteList.Add(drv);
                    }
                    foreach (DataRowView drv in deleteList)
                    {
                        drv.Delete();
                    }
                    // Runs after the deletes, so dv holds only surviving entries. Example: stored
                    // barcodes {A, B} and incoming {B, C} delete A and add C. B is left as stored,
                    // and its values are not refreshed from the input.
                    foreach (IgnoreCaseHashtable entryRow in entryRows)
                    {
                        bool exist = false;
                        foreach (DataRowView drv in dv)
                        {
                            if (entryRow["FRowId"].Equals(drv["FBarcodeId"]))
                            {
                                exist = true;
                                break;
                            }
                        }
                        if (!exist) addList.Add(entryRow);
                    }
                    foreach (IgnoreCaseHashtable entryRow in addList)
                    {
                        // The row joins packageEntryTable when EndEdit is called. Its parent id
                        // comes from the loaded package row, because the incoming FParentId is
                        // skipped.
                        DataRowView newRow = dv.AddNew();
                        foreach (KeyValuePair<string, object> kv in entryRow)
                        {
                            if (kv.Key.Equals("FParentId", StringComparison.InvariantCultureIgnoreCase)) continue;

                            if (kv.Key.Equals("FRowId", StringComparison.InvariantCultureIgnoreCase))
                            {
                                newRow["FBarcodeId"] = kv.Value;
                                continue;
                            }
                            if (packageEntryTable.Columns.Contains(kv.Key))
                            {
                                newRow[kv.Key] = kv.Value;
                            }
                        }
                        if (newRow["FRowId"] == DBNull.Value)
                        {
                            newRow["FRowId"] = Guid.NewGuid();
                        }
                        newRow["FParentId"] = packageTable.Rows[0]["FRowId"];
                        newRow.EndEdit();
                    }
                }

                // A fresh CurrentRows view excludes deleted rows. It therefore covers the new
                // entries on insert, or the surviving plus added entries on update.
                DataView editPackageEntryDv = new DataView(packageEntryTable, string.Empty, string.Empty, DataViewRowState.CurrentRows);

                // Returns the first incoming entry with this barcode id that is not flagged
                // FIsPackage, or null. Each entry it checks must hold a bool FIsPackage, or the
                // cast throws.
                Func<object, IgnoreCaseHashtable> getEntryRowById = delegate(object id)
                {
                    foreach(IgnoreCaseHashtable entryRow in entryRows)
                    {
                        if (!(bool)entryRow["FIsPackage"] && object.Equals(entryRow["FRowId"], id))
                        {
                            return entryRow;
                        }
                    }
                    return null;
                };

                Dictionary<DataRowView, IgnoreCaseHashtable> splitBarcodeRows = new Dictionary<DataRowView, IgnoreCaseHashtable>();

                foreach (DataRowView drv in editPackageEntryDv)
                {
                    object barcodeId = drv["FBarcodeId"];
                    IgnoreCaseHashtable entryRow = getEntryRowById(barcodeId);
                    // An entry is split only when FUseAuxQty equals a boxed int 1 and FSrcAuxQty
                    // differs from FAuxQty, e.g. source 10 and now 4. A 1 stored as another
                    // numeric type does not match.
                    if (entryRow != null && entryRow.ContainsKey("FUseAuxQty") &&
                        object.Equals(entryRow["FUseAuxQty"], 1))
                    {
                        float oldValue = Convert.ToSingle(entryRow["FSrcAuxQty"]);
                        float newValue = Convert.ToSingle(entryRow["FAuxQty"]);
                        if(oldValue.CompareTo(newValue) !=0)
                        {
                            splitBarcodeRows.Add(drv, entryRow);
                        }
                    }
                }

                DataTable barcodeTable = null;

                if (splitBarcodeRows.Count > 0)
                {
                    List<Guid> splitBarcodeIds = new List<Guid>();
                    foreach (var kv in splitBarcodeRows)
                    {
                        // The incoming FRowId must be a Guid for this cast; the list becomes the
                        // IN clause below.
                        splitBarcodeIds.Add((Guid)kv.Value["FRowId"]);
                    }
                    string ids = CreateIds(splitBarcodeIds.ToArray());

                    barcodeTable = dbInstance.ExecuteTable(string.Format("select * from t_melnomex_barcode where FRowId in ({0})", ids));
                    Dictionary<Guid, Guid> diffDictBarcodeMap = new Dictionary<Guid, Guid>();
                    List<DataRow> addBarcodeRows = new List<DataRow>();

                    foreach (DataRow barcodeRow in barcodeTable.Rows)
                    {
                        IgnoreCaseHashtable entryRow = getEntryRowById(barcodeRow["FRowId"]);
                        // The original barcode keeps the remainder. With FAuxQty 10 on the barcode
                        // and 4 on the entry, it drops to 6 and the copy below takes 4. FQty is
                        // reduced the same way.
                        barcodeRow["FQty"] = Convert.ToSingle(barcodeRow["FQty"]) - Convert.ToSingle(entryRow["FQty"]);
                        barcodeRow["FAuxQty"] = Convert.ToSingle(barcodeRow["FAuxQty"]) - 
                            Convert.ToSingle(entryRow["FAuxQty"]);

                        // The copy takes every column except FRowId, which is new, then gets the
                        // entry's quantities and FBarcodeType 0.
                        DataRow diffBarcodeRow = barcodeTable.NewRow();
                        foreach (DataColumn col in barcodeTable.Columns)
                        {
                            if (col.ColumnName.Equals("FRowId", StringComparison.CurrentCultureIgnoreCase))
                            {
                                diffBarcodeRow["FRowId"] = Guid.NewGuid();
                            }
                            else
                            {
                                diffBarcodeRow[col.ColumnName] = barcodeRow[col.ColumnName];
                            }
                        }
                        diffBarcodeRow["FQty"] =entryRow["FQty"];
                        diffBarcodeRow["FAuxQty"] = entryRow["FAuxQty"];
                        diffBarcodeRow["FBarcodeType"] = 0;
                        // FBarcodeRuleId is read as "column=ruleGuid". The column named before '='
                        // is filled with GetBarcode's result, built from the original row's value
                        // in that column and the rule Guid after '='. A value without '=' leaves
                        // too few parts, and the indexing throws.
                        string ruleId = barcodeRow["FBarcodeRuleId"] + string.Empty;
                        string[] mapSecField = ruleId.Split("=".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                        //设置条形码生成相关字段
                        diffBarcodeRow[mapSecField[0].Trim()] = GetBarcode(dbTrans, dbInstance, new Guid(mapSecField[1].Trim()),
                            barcodeRow[mapSecField[0].Trim()] + string.Empty);

                        addBarcodeRows.Add(diffBarcodeRow);

                        // Maps each original barcode id to its split copy so the entries below can
                        // be redirected.
                        diffDictBarcodeMap.Add((Guid)barcodeRow["FRowId"], (Guid)diffBarcodeRow["FRowId"]);
                    }
                    // Each split entry is replaced. A copy with a new FRowId that points at the
                    // new barcode is added, and the original entry row is deleted, so the package
                    // ends up holding the split-off quantity. The map lookup throws if that
                    // barcode was not found in barcodeTable.
                    foreach (KeyValuePair<DataRowView, IgnoreCaseHashtable> kv in splitBarcodeRows)
                    {
                        DataRow newPackageEntryRow = packageEntryTable.NewRow();
                        foreach (DataColumn col in packageEntryTable.Columns)
                        {
                            if (col.ColumnName.Equals("FRowId", StringComparison.CurrentCultureIgnoreCase))
                            {
                                newPackageEntryRow["FRowId"] = Guid.NewGuid();
                            }
                            else
                            {
                                newPackageEntryRow[col.ColumnName] = kv.Key[col.ColumnName];
                            }
                        }
                        newPackageEntryRow["FBarcodeId"] = diffDictBarcodeMap[(Guid)newPackageEntryRow["FBarcodeId"]];
                        packageEntryTable.Rows.Add(newPackageEntryRow);

                        kv.Key.Delete();
                    }

                    // New barcode rows are added only after the loop over barcodeTable.Rows, since
                    // adding during that enumeration would change the collection.
                    foreach (DataRow row in addBarcodeRows)
                    {
                        barcodeTable.Rows.Add(row);
                    }
                }

                // On update, the package row itself is not written back; only its entries and any
                // barcode changes are saved.
                UpdateCollection updates = new UpdateCollection();
                if (isNewRecord)
                {
                    updates.Tables.Add(new TableInfo(packageTable, "T_MELNOMEX_PACKAGE"));
                    updates.Tables.Add(new TableInfo(packageEntryTable, "T_MELNOMEX_PACKAGEENTRY"));
                }
                else
                {
                    updates.Tables.Add(new TableInfo(packageEntryTable, "T_MELNOMEX_PACKAGEENTRY"));
                }
                if (barcodeTable != null && barcodeTable.Rows.Count > 0)
                {
                    updates.Tables.Add(new TableInfo(barcodeTable, "T_MELNOMEX_BARCODE"));
                }
                // Runs before saving, while new entries are still in Added state, so only those
                // are checked against other packages.
                string msg = CheckBarcodeHasInPackage(dbInstance, dbTrans, packageTable, packageEntryTable);

                if (!string.IsNullOrEmpty(msg))
                {
                    throw new Exception(msg);
                }

                dbInstance.SaveAndUpdate(dbTrans, updates);

                // Only a failing commit triggers this explicit rollback; earlier exceptions leave
                // the method without committing.
                try
                {
                    dbTrans.Commit();
                }
                catch
                {
                    dbTrans.Rollback();
                    throw;
                }
            }
        }

        /// <summary>
        /// Sequence script text, loaded on the first GetBarcode call and reused by later calls on
        /// the same instance. An empty lookup result leaves it empty, so the next call queries
        /// again.
        /// </summary>
        private string SequenceScript = string.Empty;

        /// <summary>
        /// Runs the stored sequence script in the caller's transaction for the given rule and
        /// appends the number to the original barcode. For example, barcode "X1" with sequence 3
        /// gives "X1_3". The unique value is built from the original barcode text, and the script
        /// must return an int or the cast throws.
        /// </summary>
        private string GetBarcode(DbTransaction dbTrans,ISingleDbAccess dbInstance,Guid mapBarcodeRuleId,
            string mapBarcode)
        {
            if (string.IsNullOrEmpty(SequenceScript))
            {
                SequenceScript = (DbSelvirio.ExecuteScalar("Select FScript From T_Sql_Script Where FKey='BarcodeService_GetBarcodeSequence'")+string.Empty);
            }

            IgnoreCaseHashtable param = new IgnoreCaseHashtable();
            param["@RuleId"] = mapBarcodeRuleId;
            param["@UniqueField"] = "DefaultBusiness_ManualField";
            param["@UniqueValue"] = string.Format("ManualBarcode_{0}", mapBarcode);
            param["@ExtendType"] = (int)REF_ITEM_ID.T_MELNOMEX_STMBARCODE;
            param["@ExtendValue"] = "Sequence";

            int secBarCode = (int)dbInstance.ExecuteScalar(dbTrans, SequenceScript, param);
            return string.Format("{0}_{1}", mapBarcode, secBarCode);
        }

        /// <summary>
        /// Joins the ids as quoted brace-format Guid literals separated by ", " for an SQL IN list.
        /// Two ids give "'{…}', '{…}'", and an empty array gives an empty string.
        /// </summary>
        protected string CreateIds(Guid[] ids)
        {
            string idsquery = string.Empty;
            foreach (Guid id in ids)
            {
                idsquery += (string.IsNullOrEmpty(idsquery) ? "" : ", ") + string.Format("'{0}'", id.ToString("B"));
            }
            return idsquery;
        }

        /// <summary>
        /// Returns one message line per newly added entry whose barcode already belongs to a
        /// different package that has a non-empty package barcode. An empty string means there are
        /// no added entries or no conflicts.
        /// </summary>
        private string CheckBarcodeHasInPackage(ISingleDbAccess dbInstance, DbTransaction dbTrans,
            DataTable packageTable, DataTable entryTable)
        {

            // packageTable must hold at least one row; its FRowId identifies the package being
            // saved.
            object mainPackageId = packageTable.Rows[0]["FRowId"];

            IgnoreCaseHashtable collect = new IgnoreCaseHashtable();

            int checkIndex = 0;
            string whereSave = string.Empty;
            foreach (DataRow row in entryTable.Rows)
            {
                // Added rows are the entries new to this package, including split copies. Only
                // their barcodes get numbered parameters @FBarcodeId0, @FBarcodeId1 and so on,
                // OR-ed together.
                if (row.RowState == DataRowState.Added)
                {
                    collect[string.Format("@FBarcodeId{0}", checkIndex)] = row["FBarcodeId"];
                    whereSave += (string.IsNullOrEmpty(whereSave) ? "" : " Or ") +
                        string.Format("v.FRowId = @FBarcodeId{0}", checkIndex);
                    checkIndex++;
                }
            }
            
            collect["FPackageRowId"] = mainPackageId;

            if (string.IsNullOrEmpty(whereSave))
            {
                return string.Empty;
            }

            // The left joins keep barcodes that are in no package. Those rows have an empty
            // FPackageBarcode and produce no message.
            IList<IgnoreCaseHashtable> dbDatas = dbInstance.ExecuteDbRecords(dbTrans,
                string.Format(@"select w.FRowId as FPackageRowId,isnull(w.FBarcode,'') as FPackageBarcode,v.FBarcode from t_melnomex_barcode v 
                                                                                left join t_melnomex_packageEntry u on u.FBarcodeId = v.FRowId
                                                                                left join t_melnomex_package w on u.FParentID = w.FRowId where ({0})", whereSave), collect);

            string alertMsg = string.Empty;

            foreach (var data in dbDatas)
            {
                // Rows that already belong to this same package are not reported.
                if (!string.IsNullOrEmpty(data["FPackageBarcode"].ToString()) && !mainPackageId.Equals(data["FPackageRowId"]))
                {
                    alertMsg += (string.IsNullOrEmpty(alertMsg) ? "" : System.Environment.NewLine) +
                        string.Format("条形码:{0} 已装入箱:{1} 不能多次装箱!", data["FBarcode"], data["FPackageBarcode"]);
                }
            }

            return alertMsg;
        }

        /// <summary>
        /// Looks up the counted barcodes, moves them to their entry's stock and location, and
        /// clears matching backup rows of the count. Always returns an empty string, and on failure
        /// rolls back and rethrows the error to the caller.
        /// </summary>
        public string UpdatePyhscial(SelvirioAuthInfo authInfo, IgnoreCaseHashtable pyhscialRow, 
            IList<IgnoreCaseHashtable> entryRows)
        {
            ISingleDbAccess dbInstance = this.GetInstanceAccess(authInfo.ErpAccountNumber);

            string resultText = string.Empty;

            // With no entries, it returns before any connection is opened.
            if (entryRows.Count <= 0) return resultText;

            using (DbConnection cnn = dbInstance.CreateConnection())
            {
                DbTransaction dbTrans = cnn.BeginTransaction(IsolationLevel.ReadCommitted);

                try
                {
                    List<IgnoreCaseHashtable> barcodeDatas = this.RevertBarcodeFromBarcodes(dbInstance, dbTrans, entryRows);

                    // ClearStatus and FID must be boxed ints for these casts.
                    this.TryClearFromStatus(dbInstance, dbTrans, (int)pyhscialRow["ClearStatus"], (int)pyhscialRow["FID"],
                        barcodeDatas);

                    dbTrans.Commit();
                }
                catch (Exception)
                {
                    dbTrans.Rollback();
                    throw;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Copies the supplied stock, location, quantities and unit onto one barcode, keeping its
        /// FRowId, then recomputes FQty and saves in a transaction. It throws when no barcode has
        /// the given FRowId.
        /// </summary>
        public void UpdateContainerBarcode(SelvirioAuthInfo authInfo, IgnoreCaseHashtable barcodeRow)
        {
            ISingleDbAccess dbInstance = this.GetInstanceAccess(authInfo.ErpAccountNumber);

            using (DbConnection cnn = dbInstance.CreateConnection())
            {
                DbTransaction dbTrans = cnn.BeginTransaction(IsolationLevel.ReadCommitted);
                IgnoreCaseHashtable param = new IgnoreCaseHashtable();
                param["@FRowId"] = barcodeRow["FRowId"];

                // Only these columns are loaded, so only they can be changed from barcodeRow.
                DataTable dt = dbInstance.ExecuteTable(dbTrans, "select FRowId,FStockId,FSPId,FAuxQty,FQty,FUnitId from t_melnomex_barcode where FRowId = @FRowId", param);
                dt.TableName = "T_MELNOMEX_BARCODE";
                if (dt.Rows.Count == 0)
                {
                    throw new Exception("该条形码不存在或已被删除!");
                }

                DataRow row = dt.Rows[0];

                foreach (DataColumn col in dt.Columns)
                {
                    // Columns whose name is absent from barcodeRow keep their stored value.
                    if (!col.ColumnName.Equals("FRowId", StringComparison.CurrentCultureIgnoreCase) && ((Dictionary<string, object>)barcodeRow).ContainsKey(col.ColumnName))
                    {
                        row[col.ColumnName] = barcodeRow[col.ColumnName];
                    }
                }

                IgnoreCaseHashtable unitParam = new IgnoreCaseHashtable();
                unitParam["@FUnitId"] = row["FUnitId"];
                float cofficient = Convert.ToSingle(dbInstance.ExecuteScalar(dbTrans,
                    "select FCoefficient As FUnitCoefficient  from t_MeasureUnit where FMeasureUnitId = @FUnitId", unitParam));

                // FQty is always derived, so any supplied FQty is overwritten: FAuxQty 3 with unit
                // coefficient 12 gives 36. The coefficient comes from the FUnitId in effect after
                // the supplied fields are copied.
                row["FQty"] = Convert.ToSingle(row["FAuxQty"]) * cofficient;

                row.EndEdit();

                try
                {
                    dbInstance.SaveAndUpdate(dbTrans, dt, dt.TableName);
                    dbTrans.Commit();
                }
                catch (Exception)
                {
                    dbTrans.Rollback();
                    throw;
                }
            }
        }

        private void TryClearFromStatus(ISingleDbAccess dbInstance, DbTransaction dbTrans, int status, int fid, 
            List<IgnoreCaseHashtable> barcodeDatas)
        {
            if (status == 0) return;
            //'1.单据体保税仓物料要匹配
            //'2.单据体保税仓仓库要匹配
            //'4.单据头保税仓库区要匹配
            string strWhere = "";
            string matchedWhere = "";
            string itemIdFieldName = "FItemID";
            string stockIdFieldName = "FStockID";
            string spidFieldName = "FStockPlaceID";
            IgnoreCaseHashtable param = new IgnoreCaseHashtable();
            int paramIndex = 0;

            foreach (IgnoreCaseHashtable row in barcodeDatas)
            {
                // Each barcode builds two versions of the same condition. The one with inlined
                // values is only used to spot duplicates; the parameterized one goes into the
                // statement.
                string srcStrWhere = "";
                string srcParamWhere = "";
                if ((status & 1) == 1)
                {
                    srcStrWhere += (string.IsNullOrEmpty(srcStrWhere) ? "" : " and ") +
                        string.Format("{0} = {1}", itemIdFieldName, row["FItemID"]);
                    srcParamWhere += (string.IsNullOrEmpty(srcParamWhere) ? "" : " and ") +
                        string.Format("{0} = @FItemID{1}", itemIdFieldName, paramIndex);
                    param[string.Format("@FItemID{0}", paramIndex)] = row["FItemID"];
                }
                if ((status & 2) == 2)
                {
                    srcStrWhere += (string.IsNullOrEmpty(srcStrWhere) ? "" : " and ") +
                        string.Format("{0} = {1}", stockIdFieldName, row["FStockID"]);
                    srcParamWhere += (string.IsNullOrEmpty(srcParamWhere) ? "" : " and ") +
                        string.Format("{0} = @FStockID{1}", stockIdFieldName, paramIndex);
                    param[string.Format("@FStockID{0}", paramIndex)] = row["FStockID"];
                }
                if ((status & 4) == 4)
                {
                    srcStrWhere += (string.IsNullOrEmpty(srcStrWhere) ? "" : " and ") +
                        string.Format("{0} = {1}", spidFieldName, row["FSPID"]);
                    srcParamWhere += (string.IsNullOrEmpty(srcParamWhere) ? "" : " and ") +
                        string.Format("{0} = @FSPID{1}", spidFieldName, paramIndex);
                    param[string.Format("@FSPID{0}", paramIndex)] = row["FSPID"];
                }
                // The index advances for every barcode, including skipped duplicates, so parameter
                // names never repeat.
                paramIndex++;

                // Identical field combinations are added only once. Two barcodes with item 5 under
                // status 1 give a single "(FItemID = @FItemID0)" clause.
                if (matchedWhere.IndexOf("(" + srcStrWhere + ")", StringComparison.CurrentCultureIgnoreCase) > -1) continue;

                matchedWhere += (string.IsNullOrEmpty(matchedWhere) ? "" : " or ") + string.Format("({0})",
                    srcStrWhere);
                strWhere += (string.IsNullOrEmpty(strWhere) ? "" : " or ") + string.Format("({0})",
                    srcParamWhere);
            }

            // An empty barcode list leaves no clause, so nothing is deleted.
            if (string.IsNullOrEmpty(strWhere)) return;

            // The count id is an int formatted directly into the statement; the barcode fields are
            // passed as parameters.
            dbInstance.ExecuteNonQuery(dbTrans, string.Format("delete ICInvBackup where FInterID={0} and ({1})",
                fid, strWhere), param);
        }

        /// <summary>
        /// Collects the barcode strings from every entry's Barcodes list and loads those barcode
        /// rows in one query. Each record's FStockID and FSPID are then set to its entry's values
        /// in memory only. The records are returned for TryClearFromStatus and are not saved here.
        /// </summary>
        private List<IgnoreCaseHashtable> RevertBarcodeFromBarcodes(ISingleDbAccess dbInstance, DbTransaction dbTrans,
            IList<IgnoreCaseHashtable> entryRows)
        {
            List<string> barCodes = new List<string>();
            foreach (IgnoreCaseHashtable entryRow in entryRows)
            {
                // Barcodes must be an IList<string>.
                IList<string> entryBarCodes = (IList<string>)entryRow["Barcodes"];

                barCodes.AddRange(entryBarCodes);
            }

            string scriptBarCode = string.Empty;
            IgnoreCaseHashtable param = new IgnoreCaseHashtable();
            int barcodeIndex = 0;
            foreach (var barCode in barCodes)
            {
                param[string.Format("@FBarcode{0}", barcodeIndex)] = barCode;
                scriptBarCode += (string.IsNullOrEmpty(scriptBarCode) ? "" : " Or ") +
                    string.Format("FBarcode = @FBarcode{0}", barcodeIndex);
                barcodeIndex++;
            }

            // The query selects barcode rows with a where clause built from every barcode; with no
            // barcodes it ends in a bare " where ".
            var barcodeDatas = new List<IgnoreCaseHashtable>(dbInstance.ExecuteDbRecords(dbTrans, "select * from t_melnomex_barcode where " + scriptBarCode, param));

            foreach (IgnoreCaseHashtable entryRow in entryRows)
            {
                IList<string> entryBarCodes = (IList<string>)entryRow["Barcodes"];

                foreach (string barcode in entryBarCodes)
                {
                    // Matching on FBarcode is case-insensitive, and barcodes not found in the
                    // database are skipped. A barcode listed under two entries takes the later
                    // entry's stock and location.
                    IgnoreCaseHashtable data = barcodeDatas.Find(delegate(IgnoreCaseHashtable x)
                    {
                        return x["FBarcode"].ToString().Equals(barcode, StringComparison.CurrentCultureIgnoreCase);
                    });
                    if (data == null) continue;

                    data["FStockID"] = entryRow["FStockID"];
                    data["FSPID"] = entryRow["FSPID"];
                }
            }

            return barcodeDatas;
        }
    }
}
