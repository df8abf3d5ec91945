/*
 * Keeps a list of bills built from scanned barcodes in step with a barcode controller, and turns
 * those bills into submit structures. Initialize subscribes to the controller's add, remove and
 * current-change events: an added barcode goes through the create callback into AddBill, a removed
 * one drops its bill entry and possibly its bill, and a change of current barcode makes that
 * barcode's bill current. Bill entries are tied to barcodes by the object reference of
 * BarcodeData. GetSubmitData copies and optionally groups each bill, sums quantities, records
 * merged barcodes under '__@GroupBarcodeList' and reports barcodes on no bill separately.
 * GetSingleSubmitData and GetComplexSubmitData then attach barcodes, largest first, to source rows
 * whose match keys agree, and reduce row quantities as they are used.
 */
using System;
using System.Collections.Generic;
using Selvirio.K3ErpBusiness;
using Furious.Common;
using Selvirio.Business;
using Selvirio.UI;

namespace Selvirio.AppClient
{
    // Func and Action are 030's (Delegates.cs), as on the Windows CE framework, which had no System.Func.
    using Selvirio.UI;

    /// <summary>
    /// 业务处理范畴类，辅助业务员生成数据，单据列表，提交数据
    /// </summary>
    public class BillsManager
    {
        /// <summary>
        /// 仓库比较键
        /// </summary>
        public const string Sys_CompareStockKey = "_@WarehouseCode";
        /// <summary>
        /// 仓位比较键
        /// </summary>
        public const string Sys_CompareStockPlaceKey = "_@PositionsCode";
        /// <summary>
        /// 系统比较键的前缀
        /// </summary>
        public const string Sys_ComparePrefix = "_@";

        #region 字段、引用
        /// <summary>
        /// 条码管理类，通过该对象维护条码数据
        /// </summary>
        private BarcodeViewController _barcodeManager;
        /// <summary>
        /// 创建单据回调函数
        /// </summary>
        private Func<OperationResponse, BillContext> _createBill;
        /// <summary>
        /// 当前单据
        /// </summary>
        private BillContext _currentBill;
        #endregion 字段、引用
        #region 初始化、重置

        /// <summary>
        /// 配置最先被调用的方法,用于初始化条码和单据直间的联系
        /// 设置barcodeManager值后会watch其所有所需的事件处理。
        /// 设置createBill回调函数值后会watch 添加条码后需要创建到单据列表的事件处理。
        /// 
        /// 如果createBill参数是NULL的话不watch添加条码后需要创建到单据列表的事件处理。
        /// </summary>
        /// <param name="barcodeManager">条码管理对象</param>
        /// <param name="createBill">创建单据回调函数</param>
        public void Initialize(BarcodeViewController barcodeManager, Func<OperationResponse, BillContext> createBill)
        {
            // The controller must not be null: every handler and Reset, GetSubmitData,
            // GetCurrentBillEntry and GetCurrentBillEntrys read it, so Initialize has to run
            // before any of them.
            _barcodeManager = barcodeManager;
            _createBill = createBill;
            // With a null callback no add handler is attached, so scanned barcodes create no bills
            // here and bills arrive only through AddBill.
            if (_createBill != null)
            {
                _barcodeManager.AfterAddbarcode += new AfterAddbarcodeCallback(_barcodeManager_AfterAddbarcode);
            }
            // The change and remove handlers are attached whether or not a callback was given;
            // they act only on bills already in the list.
            _barcodeManager.CurrentBarcodeContextChanged += new BarcodeContextChangedCallback(_barcodeManager_CurrentBarcodeContextChanged);
            _barcodeManager.AfterRemoveBarcode += new AfterRemoveBarcodeCallback(_barcodeManager_AfterRemoveBarcode);
        }
        /// <summary>
        /// 当条码管理对象删除掉条码后发生的处理字段
        /// </summary>
        /// <param name="barcodeContext">被删除的条码</param>
        private void _barcodeManager_AfterRemoveBarcode(OperationResponse barcodeContext)
        {
            //查询barcodeContext所对应的BillEntryContext如果找不到则立即返回
            BillEntryContext entryContext = GetBillEntry(barcodeContext); if (entryContext == null) { return; }
            //=====直接删除通过查询条码得到的条码的对象并且判断条件看看对应的单据行是否需要移除掉
            BillContext parent = entryContext.Parent;
            // The entry is removed from the bill that holds this exact barcode object, found by
            // reference, so no other bill changes.
            parent.CollectionData.Remove(entryContext);
            // Only bills with IsManager set are dropped when their last entry goes; other bills
            // stay in the list even when empty. RemoveBill then picks a new current bill if the
            // dropped one was current.
            if (parent.IsManager && parent.CollectionData.Count == 0)
            {
                //删除掉该行那么单据也会为空，那就直接移除掉该单据；
                RemoveBill(parent);
            }
        }

        /// <summary>
        /// 条码管理对象的当前条码改变后发生的处理字段
        /// </summary>
        /// <param name="oldValue">原先条码</param>
        private void _barcodeManager_CurrentBarcodeContextChanged(OperationResponse oldValue)
        {
            //判断是否需要更新当前单据
            if (_contexts.Count == 0) { return; }
            // Does nothing when no bill is loaded or the controller has no current barcode; the
            // new bill is found from the controller's current barcode, not from oldValue.
            if (_barcodeManager.CurrentBarcodeContext == null) { return; }
            BillEntryContext currentEntry = GetBillEntry(_barcodeManager.CurrentBarcodeContext);
            // A current barcode that belongs to no bill leaves the current bill as it was.
            // SetCurrent raises CurrentChanged only when the bill really changes.
            if (currentEntry != null) { SetCurrent(currentEntry.Parent); }
        }

        /// <summary>
        /// 当前单据
        /// </summary>
        public BillContext CurrentBill
        {
            get { return _currentBill; }
            // Assigning through this setter raises no event; SetCurrent is the path that raises
            // CurrentChanged, while Reset assigns here directly.
            private set { _currentBill = value; }
        }

        /// <summary>
        /// 条码管理已经添加完条码后发生的处理字段
        /// </summary>
        /// <param name="barcodeContext">刚添加的条码</param>
        /// <param name="isTrans">是否手动标记</param>
        private void _barcodeManager_AfterAddbarcode(OperationResponse barcodeContext, bool isTrans)
        {
            // Reached only when Initialize got a non-null callback. The callback may return null,
            // in which case no bill is added for this barcode.
            BillContext bill = _createBill(barcodeContext);
            // AddBill ignores a bill already in the list and makes a newly added bill current.
            if (bill != null) { AddBill(bill); }
        }

        /// <summary>
        /// 重置所有的单据列表
        /// 1.请所有可以被删除的单据删除掉。
        /// 2.然后根据删除掉可删除单据后的顺序设置当前单据。
        /// 3.调用条码管理对象的重置方法进行重置。
        /// </summary>
        public void Reset()
        {
            // Locks on this instance; no other member here takes this lock, so it only keeps
            // concurrent Reset calls apart.
            lock (this)
            {
                //移除所有可删除的单据
                for (int i = 0; i < _contexts.Count; i++)
                {
                    // Removal by index with i-- after each RemoveAt keeps the loop on the element
                    // that slid into slot i. Example: [M1, K, M2] with M1 and M2 managed: i=0
                    // removes M1, i goes to -1 then 0, K is kept, i=1 removes M2, leaving [K],
                    // which then becomes current.
                    if (_contexts[i].IsManager)
                    {
                        _contexts.RemoveAt(i);
                        i--;
                    }
                }
                //根据前面移除掉单据后的顺序设置当前单据
                this.CurrentBill = null;
                //设置当前单据
                foreach (BillContext bill in _contexts) { this.CurrentBill = bill; break; }
                //重置条码管理对象
                _barcodeManager.Reset();
            }
        }
        #endregion 初始化、重置


        #region SetCurrent、CurrentChanged
        /// <summary>
        /// 给BillContext被修改的方法使用
        /// 1.当判断bill和currentBill相等的时候直接返回
        /// 2.设置当前单据后激发CurrentChanged事件
        ///   如果原先(currentBill)==null and bill !=null的时候传递null
        ///   否则传递原先的单据
        /// </summary>
        /// <param name="bill">新单据</param>
        private void SetCurrent(BillContext bill)
        {
            // Reference comparison, so passing the bill that is already current does nothing and
            // raises nothing.
            if (ReferenceEquals(bill, this.CurrentBill)) { return; }
            BillContext oldValue = this.CurrentBill;
            this.CurrentBill = bill;
            // Both branches pass the bill that was current before, which is null in the first one.
            // After the early return the two bills always differ, so the else-if test always holds
            // and every real change, including a change to null, raises CurrentChanged once.
            if (oldValue == null && this.CurrentBill != null)
            {
                if (CurrentChanged != null) { CurrentChanged(null); }
            }
            else if (!ReferenceEquals(oldValue, this.CurrentBill))
            {
                if (CurrentChanged != null) { CurrentChanged(oldValue); }
            }
        }

        /// <summary>
        /// Raised by SetCurrent with the previously current bill, or null when there was none;
        /// reached from AddBill, RemoveBill and the current-barcode handler, but not from Reset.
        /// </summary>
        public event BillChangedCallback CurrentChanged;

        #endregion SetCurrent、CurrentChanged

        #region 辅助方法GetSubmitData

        /// <summary>
        /// Looks a key up in an ERP row's head data first and falls back to its entry data, so a
        /// key present in both resolves to the head value. GetComplexSubmitData uses it to group
        /// source rows and to compare them with rows already in its output.
        /// </summary>
        public static object DefaultGetErpBillRowForKey(ErpBillRow erpBillRow, string key)
        {
            if (erpBillRow.HeadData.ContainsKey(key))
            {
                return erpBillRow.HeadData[key];
            }
            return erpBillRow.EntryData[key];
        }

        /// <summary>
        /// 从BillEntryContext中指定字段在其中的对应值
        /// </summary>
        public static object DefaultGetBillEntryValueForKey(BillEntryContext billEntryContext, string key)
        {
            // Only the two stock keys get special handling; any other key with the '_@' prefix,
            // like every plain key, is read from the barcode's row data.
            if (key.StartsWith(Sys_ComparePrefix))
            {
                if (key.Equals(Sys_CompareStockKey, StringComparison.InvariantCultureIgnoreCase))
                {
                    // An entry without stock data yields an empty string, the same value
                    // GetSubmitData stores as WarehouseCode for such an entry, so grouping and
                    // matching treat both sides alike.
                    if (billEntryContext.StockData == null)
                    {
                        return "";
                    }
                    // The warehouse code is the stock row's column named by
                    // BillEntryContext.StockDataPrimaryKey; Convert.ToString turns it into a
                    // string so it compares equal to the string codes held in SubmitBillEntry.
                    return Convert.ToString(BarcodeViewController.GetResponseRowData(billEntryContext.StockData)[BillEntryContext.StockDataPrimaryKey]);
                }
                else if (key.Equals(Sys_CompareStockPlaceKey, StringComparison.InvariantCultureIgnoreCase))
                {
                    if (billEntryContext.StockPlaceData == null)
                    {
                        return "";
                    }
                    // Same as the warehouse case, but reads the position row's column named by
                    // StockPlaceDataPrimaryKey.
                    return Convert.ToString(BarcodeViewController.GetResponseRowData(billEntryContext.StockPlaceData)[BillEntryContext.StockPlaceDataPrimaryKey]);
                }
            }
            return BarcodeViewController.GetResponseRowData(billEntryContext.BarcodeData)[key];
        }
        /// <summary>
        /// 从submitBillEntry中指定字段在其中的对应值
        /// </summary>
        public static object DefaultGetSubmitBillEntryValueForKey(SubmitBillEntry billEntry, string key)
        {
            // Counterpart of DefaultGetBillEntryValueForKey for submit entries, whose stock and
            // position codes are already stored as strings; GetSingleSubmitData uses it to read
            // the barcode side of each match key.
            if (key.StartsWith(Sys_ComparePrefix))
            {
                if (key.Equals(Sys_CompareStockKey, StringComparison.InvariantCultureIgnoreCase))
                {
                    return billEntry.WarehouseCode;
                }
                else if (key.Equals(Sys_CompareStockPlaceKey, StringComparison.InvariantCultureIgnoreCase))
                {
                    return billEntry.PositionsCode;
                }
            }
            return BarcodeViewController.GetResponseRowData(billEntry.BarcodeContext)[key];
        }
        /// <summary>
        /// 从submitBillEntry中指定字段在其中的对应值
        /// 先查询submitBill数据如果没有的再从billEntry中查找
        /// </summary>
        public static object DefaultGetSubmitBillEntryValueForKey2(SubmitBillEntry billEntry, SubmitBill bill, string key)
        {
            // The bill's head data wins over everything else: a key present there gives the same
            // value for every entry of the bill, so such a key is compared at bill level. Only
            // when the head lacks the key do the stock codes and the barcode data apply.
            if (bill.BillData != null && bill.BillData.ContainsKey(key))
            {
                return bill.BillData[key];
            }
            else if (key.StartsWith(Sys_ComparePrefix))
            {
                if (key.Equals(Sys_CompareStockKey, StringComparison.InvariantCultureIgnoreCase))
                {
                    return billEntry.WarehouseCode;
                }
                else if (key.Equals(Sys_CompareStockPlaceKey, StringComparison.InvariantCultureIgnoreCase))
                {
                    return billEntry.PositionsCode;
                }
            }
            return BarcodeViewController.GetResponseRowData(billEntry.BarcodeContext)[key];
        }
        #endregion 辅助方法GetSubmitData

        #region 辅助方法GetComplexSubmitData、GetSingleSubmitData
        /// <summary>
        /// 通过过滤字段过滤对象，注意本方法会改变ignoreCaseHashtable对象
        /// </summary>
        private static void CalcBarcodeData(IgnoreCaseHashtable ignoreCaseHashtable, List<string> barcodeFields)
        {
            // Removals and renames are gathered first and applied after the loop, so the table is
            // not changed while its keys are being enumerated.
            List<string> removeKeys = new List<string>();
            List<KeyValuePair<string, string>> replaceKeys = new List<KeyValuePair<string, string>>();
            foreach (string field in ignoreCaseHashtable.Keys)
            {
                // Keys that ErpConstants reports as system-preserved are kept whatever the field
                // list says.
                if (ErpConstants.IsSystemPreserve(field)) { continue; }
                //找出条码数据中有这个键的情况下执行如下:
                int targetIndex = barcodeFields.FindIndex(delegate(string x)
                {
                    // Each field spec is either 'name' or 'source:target'; a key matches a spec
                    // when it equals any colon-separated part of it, ignoring case.
                    string[] splitRes = x.Split(":".ToCharArray());
                    foreach (string fStr in splitRes)
                    {
                        if (fStr.Equals(field, StringComparison.InvariantCultureIgnoreCase)) { return true; }
                    }
                    return false;
                }
                );
                if (targetIndex != -1)
                {
                    string findStr = barcodeFields[targetIndex];
                    // A spec equal to the key keeps the key as it is; otherwise the key is renamed
                    // to the part after the colon. Example: specs ['Qty', 'ItemNo:Material'] with
                    // keys ItemNo, Qty and Lot give ItemNo renamed to Material, Qty kept and Lot
                    // removed.
                    if (!findStr.Equals(field, StringComparison.InvariantCultureIgnoreCase))
                    {
                        string[] splitRes = findStr.Split(":".ToCharArray());
                        replaceKeys.Add(new KeyValuePair<string, string>(field, splitRes[1]));
                    }
                    continue;
                }
                // Keys matching no spec are dropped, so an empty spec list removes every key that
                // is not system-preserved.
                removeKeys.Add(field);
            }
            foreach (string key in removeKeys)
            {
                ignoreCaseHashtable.Remove(key);
            }
            foreach (KeyValuePair<string, string> pair in replaceKeys)
            {
                // The value moves to its new name and overwrites any value already stored under
                // that name.
                object oldValue = ignoreCaseHashtable[pair.Key];
                ignoreCaseHashtable.Remove(pair.Key);
                ignoreCaseHashtable[pair.Value] = oldValue;
            }
        }

        /// <summary>
        /// Groups with DefaultGetBillEntryValueForKey, so '_@WarehouseCode' and '_@PositionsCode'
        /// can serve as group keys next to plain barcode fields.
        /// </summary>
        private static void GroupBillContext(BillContext bill, string[] groupByKeys, string sumKey)
        {
            GroupBillContext(bill, groupByKeys, sumKey, DefaultGetBillEntryValueForKey);
        }
        private static void GroupBillContext(BillContext bill, string[] groupByKeys, string sumKey, Func<BillEntryContext, string, object> getBillEntryValueForKey)
        {
            // Works in place on the bill's own entries and barcode row data, unlike
            // GroupToBillContext, which builds a new bill from copies.
            if (groupByKeys != null && groupByKeys.Length > 0)
            {
                // Arrays compare by reference as Dictionary keys, so an existing group is found by
                // the linear DataEquals scan below rather than by a lookup.
                Dictionary<object[], BillEntryContext> tempDict = new Dictionary<object[], BillEntryContext>();
                for (int i = 0; i < bill.CollectionData.Count; i++)
                {
                    BillEntryContext currentEntry = bill.CollectionData[i];
                    object[] currentKeyValue = new object[groupByKeys.Length];
                    int vIndex = 0;
                    foreach (string key in groupByKeys)
                    {
                        currentKeyValue[vIndex++] = getBillEntryValueForKey(currentEntry, key);
                    }
                    BillEntryContext targetEntry = null;
                    // At most one stored group can match, because a new group is stored only when
                    // none matched.
                    foreach (KeyValuePair<object[], BillEntryContext> pair in tempDict)
                    {
                        bool isEqual = true;
                        vIndex = 0;
                        foreach (object keyValue in pair.Key)
                        {
                            isEqual = DataEquals(keyValue, currentKeyValue[vIndex++]);
                            if (!isEqual) { break; }
                        }
                        if (isEqual)
                        {
                            targetEntry = pair.Value;
                        }
                    }
                    if (targetEntry == null)
                    {
                        // The first entry with a given key becomes the group's representative. Its
                        // row gets '__@GroupBarcodeList': a list already there is extended,
                        // otherwise a new one is made, and the entry's own barcode description is
                        // appended.
                        tempDict.Add(currentKeyValue, currentEntry);
                        IgnoreCaseHashtable currentData = BarcodeViewController.GetResponseRowData(currentEntry.BarcodeData);
                        IList<SubmitBarcodeDescription> descriptions = null;
                        if (currentData.ContainsKey("__@GroupBarcodeList") && currentData["__@GroupBarcodeList"] != null)
                        {
                            descriptions = (IList<SubmitBarcodeDescription>)currentData["__@GroupBarcodeList"];
                        }
                        else
                        {
                            descriptions = new List<SubmitBarcodeDescription>();
                        }
                        SubmitBarcodeDescription description = SubmitBarcodeDescription.CreateBarcodeDescription(currentEntry.BarcodeData);
                        descriptions.Add(description);
                        currentData["__@GroupBarcodeList"] = descriptions;
                    }
                    else
                    {
                        IgnoreCaseHashtable data = BarcodeViewController.GetResponseRowData(targetEntry.BarcodeData);
                        // Later entries with the same key add their sumKey value into the
                        // representative's, and the total is stored as a double; representative 3
                        // plus entry 2 gives 5.0. The representative's list always exists here
                        // because it was set when the group was created.
                        data[sumKey] = Convert.ToDouble(BarcodeViewController.GetResponseRowData(currentEntry.BarcodeData)[sumKey]) + Convert.ToDouble(data[sumKey]);
                        SubmitBarcodeDescription description = SubmitBarcodeDescription.CreateBarcodeDescription(currentEntry.BarcodeData);
                        ((IList<SubmitBarcodeDescription>)data["__@GroupBarcodeList"]).Add(description);
                    }
                }
                // Only the representatives stay in the bill after this, so merged entries can no
                // longer be found through GetBillEntry.
                bill.CollectionData.Clear();
                foreach (KeyValuePair<object[], BillEntryContext> pair in tempDict)
                {
                    bill.CollectionData.Add(pair.Value);
                }
            }
            else
            {
                // Without group keys each entry keeps its place and gets a new one-item
                // '__@GroupBarcodeList', which replaces any list already there.
                for (int i = 0; i < bill.CollectionData.Count; i++)
                {
                    BillEntryContext currentEntry = bill.CollectionData[i];
                    List<SubmitBarcodeDescription> descriptions = new List<SubmitBarcodeDescription>();
                    SubmitBarcodeDescription description = SubmitBarcodeDescription.CreateBarcodeDescription(currentEntry.BarcodeData);
                    descriptions.Add(description);
                    BarcodeViewController.GetResponseRowData(currentEntry.BarcodeData)["__@GroupBarcodeList"] = descriptions;
                }
            }
        }

        /// <summary>
        /// Builds an entry for destParent from the results of Copy on the source's stock, position
        /// and barcode responses. Stock and position stay null when the source has none, while
        /// BarcodeData must be present. The field filter then runs on the copy's row data, not on
        /// the source's.
        /// </summary>
        private BillEntryContext CreateDestEntryContext(BillEntryContext srcContext, BillContext destParent, List<string> filterFields)
        {
            BillEntryContext toBarcodeEntry = new BillEntryContext(destParent);
            toBarcodeEntry.StockData = srcContext.StockData != null ? (OperationResponse)srcContext.StockData.Copy() : null;
            toBarcodeEntry.StockPlaceData = srcContext.StockPlaceData != null ? (OperationResponse)srcContext.StockPlaceData.Copy() : null;
            toBarcodeEntry.BarcodeData = (OperationResponse)srcContext.BarcodeData.Copy();
            FilterNoUseData(BarcodeViewController.GetResponseRowData(toBarcodeEntry.BarcodeData), filterFields);
            return toBarcodeEntry;
        }

        /// <summary>
        /// Groups with DefaultGetBillEntryValueForKey; this is the overload GetSubmitData calls for
        /// each bill.
        /// </summary>
        private BillContext GroupToBillContext(BillContext srcBill, string[] resvrseFields, string[] groupByKeys, string[] sumKeys)
        {
            return GroupToBillContext(srcBill, resvrseFields, groupByKeys, sumKeys, DefaultGetBillEntryValueForKey);
        }
        private BillContext GroupToBillContext(BillContext srcBill, string[] resvrseFields, string[] groupByKeys, string[] sumKeys, Func<BillEntryContext, string, object> getBillEntryValueForKey)
        {
            // The new bill keeps IsManager and gets its own head table built from the source's
            // BillData. It is never added to the bill list, so the event handlers and GetBillEntry
            // don't see it.
            BillContext destBill = new BillContext(srcBill.IsManager);
            destBill.BillData = new IgnoreCaseHashtable(srcBill.BillData);
            // A null or empty list of reserved fields means no filtering: filterFields is typed
            // List<string>, so the private FilterNoUseData overload is chosen and it skips null.
            List<string> filterFields = resvrseFields != null && resvrseFields.Length > 0 ? new List<string>(resvrseFields) : null;
            if (groupByKeys != null && groupByKeys.Length > 0)
            {
                Dictionary<object[], BillEntryContext> tempDict = new Dictionary<object[], BillEntryContext>();
                for (int i = 0; i < srcBill.CollectionData.Count; i++)
                {
                    BillEntryContext currentEntry = srcBill.CollectionData[i];
                    object[] currentKeyValue = new object[groupByKeys.Length];
                    int vIndex = 0;
                    foreach (string key in groupByKeys)
                    {
                        // Group key values are read from the source entry through the supplied
                        // getter, so they are taken before any field filtering happens.
                        currentKeyValue[vIndex++] = getBillEntryValueForKey(currentEntry, key);
                    }
                    BillEntryContext targetEntry = null;
                    foreach (KeyValuePair<object[], BillEntryContext> pair in tempDict)
                    {
                        bool isEqual = true;
                        vIndex = 0;
                        foreach (object keyValue in pair.Key)
                        {
                            isEqual = DataEquals(keyValue, currentKeyValue[vIndex++]);
                            if (!isEqual) { break; }
                        }
                        if (isEqual)
                        {
                            targetEntry = pair.Value;
                        }
                    }
                    if (targetEntry == null)
                    {
                        // The first entry of a group is copied into the new bill. Descriptions
                        // from an earlier grouping are copied one by one into a new list and
                        // followed by this entry's own description, so the source row's list is
                        // left as it was.
                        IgnoreCaseHashtable currentData = BarcodeViewController.GetResponseRowData(currentEntry.BarcodeData);
                        List<SubmitBarcodeDescription> descriptions = new List<SubmitBarcodeDescription>();
                        if (currentData.ContainsKey("__@GroupBarcodeList") && currentData["__@GroupBarcodeList"] != null)
                        {
                            foreach (SubmitBarcodeDescription old in (IList<SubmitBarcodeDescription>)currentData["__@GroupBarcodeList"])
                            {
                                descriptions.Add(old.Copy());
                            }
                        }
                        SubmitBarcodeDescription description = SubmitBarcodeDescription.CreateBarcodeDescription(currentEntry.BarcodeData);
                        descriptions.Add(description);
                        BillEntryContext toBarcodeEntry = CreateDestEntryContext(currentEntry, destBill, filterFields);
                        BarcodeViewController.GetResponseRowData(toBarcodeEntry.BarcodeData)["__@GroupBarcodeList"] = descriptions;
                        tempDict.Add(currentKeyValue, toBarcodeEntry);
                    }
                    else
                    {
                        // Every sum key is added into the copy that stands for the group. Example:
                        // group keys ['_@WarehouseCode'] and sum keys ['Qty'] with entries (W1,
                        // 3), (W1, 2), (W2, 4) give two entries: W1 with 5.0 and two descriptions,
                        // and W2 with 4 and one.
                        IgnoreCaseHashtable data = BarcodeViewController.GetResponseRowData(targetEntry.BarcodeData);
                        foreach (string sumKey in sumKeys)
                        {
                            data[sumKey] = Convert.ToDouble(BarcodeViewController.GetResponseRowData(currentEntry.BarcodeData)[sumKey]) + Convert.ToDouble(data[sumKey]);
                        }
                        SubmitBarcodeDescription description = SubmitBarcodeDescription.CreateBarcodeDescription(currentEntry.BarcodeData);
                        ((IList<SubmitBarcodeDescription>)data["__@GroupBarcodeList"]).Add(description);
                    }
                }
                foreach (KeyValuePair<object[], BillEntryContext> pair in tempDict)
                {
                    destBill.CollectionData.Add(pair.Value);
                }
            }
            else
            {
                // Without group keys every entry is copied one-to-one, each carrying its earlier
                // descriptions plus its own.
                for (int i = 0; i < srcBill.CollectionData.Count; i++)
                {
                    BillEntryContext currentEntry = srcBill.CollectionData[i];
                    List<SubmitBarcodeDescription> descriptions = new List<SubmitBarcodeDescription>();
                    IgnoreCaseHashtable currentData = BarcodeViewController.GetResponseRowData(currentEntry.BarcodeData);
                    if (currentData.ContainsKey("__@GroupBarcodeList") && currentData["__@GroupBarcodeList"] != null)
                    {
                        foreach (SubmitBarcodeDescription old in (IList<SubmitBarcodeDescription>)currentData["__@GroupBarcodeList"])
                        {
                            descriptions.Add(old.Copy());
                        }
                    }
                    SubmitBarcodeDescription description = SubmitBarcodeDescription.CreateBarcodeDescription(currentEntry.BarcodeData);
                    descriptions.Add(description);
                    BillEntryContext toBarcodeEntry = CreateDestEntryContext(currentEntry, destBill, filterFields);
                    BarcodeViewController.GetResponseRowData(toBarcodeEntry.BarcodeData)["__@GroupBarcodeList"] = descriptions;
                    destBill.CollectionData.Add(toBarcodeEntry);
                }
            }
            return destBill;
        }
        #endregion 辅助方法GetComplexSubmitData、GetSingleSubmitData

        /// <summary>
        /// 通过过滤字段过滤对象
        /// </summary>
        /// <param name="data">需要过滤的数据</param>
        /// <param name="filterFileds">过滤字段</param>
        /// <exception cref="Exception">在没有设置过滤字段的情况下抛出异常</exception>
        public static void FilterNoUseData(IgnoreCaseHashtable data, IEnumerable<string> filterFileds)
        {
            // The public overload treats a null list as an error; an empty list is accepted and
            // then drops every key that is not system-preserved. The copy into a List<string> lets
            // CalcBarcodeData search the specs with FindIndex.
            if (filterFileds == null) { throw new Exception("必须设置过滤字段"); }
            List<string> fileds = new List<string>(filterFileds);
            CalcBarcodeData(data, fileds);
        }
        /// <summary>
        /// 通过过滤字段过滤对象，没有设置过滤字段的情况下不做处理
        /// </summary>
        /// <param name="data">需要过滤的数据</param>
        /// <param name="filterFileds">过滤字段</param>
        private static void FilterNoUseData(IgnoreCaseHashtable data, List<string> filterFileds)
        {
            // Private overload for optional field lists: null or empty leaves the data unchanged.
            if (filterFileds != null && filterFileds.Count > 0)
            {
                CalcBarcodeData(data, filterFileds);
            }
        }

        #region GetSubmitData
        /// <summary>
        /// 获取提交数据的默认方法，生成过滤字段都是条码数据有的提交，非用到的字段不会被提交
        /// </summary>
        /// <returns>生成的数据对象</returns>
        public SubmitCollection GetSubmitData()
        {
            // Submits every field of the barcode data without grouping.
            return GetSubmitData(null);
        }

        /// <summary>
        /// 获取提交数据,一张或多张单据
        /// </summary>
        /// <param name="barcodeSubmitFields">需要提交的字段;生成条码数据的字段,介于条码数据有的字段同时方法能找到的字段会被提交</param>
        /// <returns>生成的数据对象</returns>
        public SubmitCollection GetSubmitData(string[] barcodeSubmitFields)
        {
            // The empty sumKeys array passes the null check of the full overload; with null group
            // keys it is never read.
            return GetSubmitData(barcodeSubmitFields, null, new string[] { });
        }

        /// <param name="barcodeSubmitFields">需要提交的字段;生成条码数据的字段,介于条码数据有的字段同时方法能找到的字段会被提交</param>
        /// <param name="groupByKeys">分组字段</param>
        /// <param name="sumKeys">统计字段</param>
        /// <returns>生成的数据对象</returns>
        public SubmitCollection GetSubmitData(string[] barcodeSubmitFields, string[] groupByKeys, string[] sumKeys)
        {
            // sumKeys is required even when no grouping happens.
            if (sumKeys == null) { throw new ArgumentNullException("sumKeys"); }
            // Returns null, not an empty collection, when the controller holds no barcodes in the
            // standard category group.
            if (_barcodeManager.Count(BarcodeViewController.GetStandardCategoryGroup()) == 0) { return null; }
            List<string> filterFields = barcodeSubmitFields != null && barcodeSubmitFields.Length > 0 ? new List<string>(barcodeSubmitFields) : null;
            SubmitCollection returnValue = new SubmitCollection();
            List<OperationResponse> barcodeContexts = _barcodeManager.GetBarcodeContexts(BarcodeViewController.GetStandardCategoryGroup());
            // tempContexts is the same list object GetBarcodeContexts returned; barcodes covered
            // by a bill are taken out of it, and whatever remains becomes OtherContexts.
            List<OperationResponse> tempContexts = barcodeContexts;
            foreach (BillContext bill in this.Bills)
            {
                SubmitBill submitBill = new SubmitBill();
                submitBill.BillData = new IgnoreCaseHashtable(bill.BillData);
                // Each bill is grouped into a new BillContext made of copies, so building the
                // submit data leaves the bill list's own entries as they are.
                BillContext groupedBill = GroupToBillContext(bill, barcodeSubmitFields, groupByKeys, sumKeys);
                foreach (BillEntryContext entryContext in groupedBill.CollectionData)
                {
                    #region 删除掉相关条码
                    SubmitBillEntry entry = new SubmitBillEntry();
                    entry.BarcodeContext = entryContext.BarcodeData;
                    // Stock and position codes are the primary-key columns of those rows turned
                    // into strings, or an empty string when the entry has no such row.
                    entry.WarehouseCode = entryContext.StockData != null ? BarcodeViewController.GetResponseRowData(entryContext.StockData)[BillEntryContext.StockDataPrimaryKey].ToString() : "";
                    entry.PositionsCode = entryContext.StockPlaceData != null ? BarcodeViewController.GetResponseRowData(entryContext.StockPlaceData)[BillEntryContext.StockPlaceDataPrimaryKey].ToString() : "";
                    // Every grouped entry carries '__@GroupBarcodeList', set by
                    // GroupToBillContext; it describes each scanned barcode merged into this
                    // entry.
                    IList<SubmitBarcodeDescription> descriptions = (IList<SubmitBarcodeDescription>)BarcodeViewController.GetResponseRowData(entry.BarcodeContext)["__@GroupBarcodeList"];
                    foreach (SubmitBarcodeDescription description1 in descriptions)
                    {
                        //进行其他条码数据的再筛选将本次需要的条码数据删除掉。
                        OperationResponse targetContext = tempContexts.Find(delegate(OperationResponse x) { return !string.IsNullOrEmpty(x.Barcode) && x.Barcode.Equals(description1.Barcode); });
                        if (targetContext != null) { tempContexts.Remove(targetContext); }
                    }
                    #endregion 删除掉相关条码
                    submitBill.Entrys.Add(entry);
                }
                returnValue.SubmitBill.Add(submitBill);
            }
            if (tempContexts.Count > 0)
            {
                foreach (OperationResponse response in tempContexts)
                {
                    // Filtering runs on the result of Copy rather than on the controller's own
                    // response.
                    OperationResponse response2 = response.Copy();
                    FilterNoUseData(BarcodeViewController.GetResponseRowData(response2), filterFields);
                    returnValue.OtherContexts.Add(response2);
                }
            }
            return returnValue;
        }
        #endregion GetSubmitData

        #region GetSingleSubmitData

        /// <summary>
        /// Default source for single-bill matching: the row list stored under '_@SourceBillData' in
        /// the bill's head data, which must hold an IList&lt;IgnoreCaseHashtable&gt;.
        /// </summary>
        private static IList<IgnoreCaseHashtable> DefaultGetRuleSourceList(BillContext bill)
        {
            return (IList<IgnoreCaseHashtable>)bill.BillData["_@SourceBillData"];
        }

        /// <summary>
        ///  获取单单据提交数据
        /// </summary>
        /// <param name="matchKeys">当提交一张单据的时候匹配源单据的字段,字段间的规则：“单据明细行数据匹配键:源单据明细行数据匹配键”中间用冒号相连</param>
        /// <param name="getEntryQuantity">获取某单据明细行的数量</param>
        /// <param name="setEntryQuantity">设置某单据明细行的数量</param>
        /// <param name="getBarcodeQuantity">获取某条码的数量</param>
        /// <param name="barcodeSubmitFields">需要提交的字段;生成条码数据的字段,介于条码数据有的字段和方法能找到的会被提交</param>
        /// <returns>需要提交的单据集合</returns>
        public SubmitSingleCollection GetSingleSubmitData(string[] matchKeys, Func<IgnoreCaseHashtable, double> getEntryQuantity,
            Action<IgnoreCaseHashtable, double> setEntryQuantity, Func<OperationResponse, double> getBarcodeQuantity, string[] barcodeSubmitFields)
        {

            // Uses the current bill's '_@SourceBillData' rows as the source.
            return GetSingleSubmitData(matchKeys, DefaultGetRuleSourceList, getEntryQuantity, setEntryQuantity, getBarcodeQuantity, barcodeSubmitFields);
        }

        /// <summary>
        ///  获取单单据提交数据
        /// </summary>
        /// <param name="matchKeys">当提交一张单据的时候匹配源单据的字段,字段间的规则：“单据明细行数据匹配键:源单据明细行数据匹配键”中间用冒号相连</param>
        /// <param name="getSourceForBill">获取当前单据源单据的找到字段数据</param>
        /// <param name="getEntryQuantity">获取某单据明细行的数量</param>
        /// <param name="setEntryQuantity">设置某单据明细行的数量</param>
        /// <param name="getBarcodeQuantity">获取某条码的数量</param>
        /// <param name="barcodeSubmitFields">需要提交的字段;生成条码数据的字段,介于条码数据有的字段和方法能找到的会被提交</param>
        /// <returns>需要提交的单据集合</returns>
        ///  <exception cref="Exception">在尝试一次提交多张单据的时候</exception>
        public SubmitSingleCollection GetSingleSubmitData(string[] matchKeys, Func<BillContext, IList<IgnoreCaseHashtable>> getSourceForBill, Func<IgnoreCaseHashtable, double> getEntryQuantity,
            Action<IgnoreCaseHashtable, double> setEntryQuantity, Func<OperationResponse, double> getBarcodeQuantity, string[] barcodeSubmitFields)
        {

            // Builds ungrouped submit data with the given fields and then matches it; no source
            // filter fields are passed, so the source rows in the result are not filtered.
            SubmitCollection data = GetSubmitData(barcodeSubmitFields);
            // Null when nothing was scanned. Data with leftover barcodes but no bills passes this
            // test and reaches the one-bill check, which throws.
            if (data == null || (data.OtherContexts.Count == 0 && data.SubmitBill.Count == 0)) { return null; }
            return GetSingleSubmitData(data, matchKeys, getSourceForBill, getEntryQuantity, setEntryQuantity, getBarcodeQuantity, null);
        }

        /// <summary>
        ///  将某符合格式的提交数据转化为单单据提交数据
        /// </summary>
        /// <param name="submitCollectionData">格式数据</param>
        /// <param name="matchKeys">当提交一张单据的时候匹配源单据的字段,字段间的规则：“单据明细行数据匹配键:源单据明细行数据匹配键”中间用冒号相连</param>
        /// <param name="getEntryQuantity">获取某单据明细行的数量</param>
        /// <param name="setEntryQuantity">设置某单据明细行的数量</param>
        /// <param name="getBarcodeQuantity">获取某条码的数量</param>
        /// <returns>需要提交的单据集合</returns>
        /// <exception cref="Exception">在尝试一次提交多张单据的时候</exception>
        public SubmitSingleCollection GetSingleSubmitData(SubmitCollection submitCollectionData, string[] matchKeys, Func<IgnoreCaseHashtable, double> getEntryQuantity,
            Action<IgnoreCaseHashtable, double> setEntryQuantity, Func<OperationResponse, double> getBarcodeQuantity)
        {
            return GetSingleSubmitData(submitCollectionData, matchKeys, DefaultGetRuleSourceList, getEntryQuantity, setEntryQuantity, getBarcodeQuantity, null);
        }

        /// <summary>
        /// 将某符合格式的提交数据转化为单单据提交数据
        /// </summary>
        /// <param name="submitCollectionData">格式数据</param>
        /// <param name="matchKeys">当提交一张单据的时候匹配源单据的字段,字段间的规则：“单据明细行数据匹配键:源单据明细行数据匹配键”中间用冒号相连</param>
        /// <param name="getSourceForBill">获取当前单据源单据的找到字段数据</param>
        /// <param name="getEntryQuantity">获取某单据明细行的数量</param>
        /// <param name="setEntryQuantity">设置某单据明细行的数量</param>
        /// <param name="getBarcodeQuantity">获取某条码的数量</param>
        /// <returns>需要提交的单据集合</returns>
        /// <exception cref="Exception">在尝试一次提交多张单据的时候</exception>
        public SubmitSingleCollection GetSingleSubmitData(SubmitCollection submitCollectionData, string[] matchKeys, Func<BillContext, IList<IgnoreCaseHashtable>> getSourceForBill, Func<IgnoreCaseHashtable, double> getEntryQuantity,
            Action<IgnoreCaseHashtable, double> setEntryQuantity, Func<OperationResponse, double> getBarcodeQuantity)
        {
            // Same as the full overload with no source filter fields.
            return GetSingleSubmitData(submitCollectionData, matchKeys, getSourceForBill, getEntryQuantity, setEntryQuantity, getBarcodeQuantity, null);
        }

        /// <summary>
        /// 将某符合格式的提交数据转化为单单据提交数据
        /// </summary>
        /// <param name="submitCollectionData">格式数据</param>
        /// <param name="matchKeys">当提交一张单据的时候匹配源单据的字段,字段间的规则：“单据明细行数据匹配键:源单据明细行数据匹配键”中间用冒号相连</param>
        /// <param name="getSourceForBill">获取当前单据源单据的找到字段数据</param>
        /// <param name="getEntryQuantity">获取某单据明细行的数量</param>
        /// <param name="setEntryQuantity">设置某单据明细行的数量</param>
        /// <param name="getBarcodeQuantity">获取某条码的数量</param>
        /// <returns>需要提交的单据集合</returns>
        /// <exception cref="Exception">在尝试一次提交多张单据的时候</exception>
        public SubmitSingleCollection GetSingleSubmitData(SubmitCollection submitCollectionData, string[] matchKeys, Func<BillContext, IList<IgnoreCaseHashtable>> getSourceForBill, Func<IgnoreCaseHashtable, double> getEntryQuantity,
          Action<IgnoreCaseHashtable, double> setEntryQuantity, Func<OperationResponse, double> getBarcodeQuantity, string[] sourceFilterFields)
        {
            SubmitSingleCollection returnValue = new SubmitSingleCollection();
            // Exactly one bill is required; zero or several bills throw before anything is
            // matched.
            if (submitCollectionData.SubmitBill.Count != 1) { throw new Exception("该方法生成数据只用于提交一张单据的"); }
            // A null getter falls back to the current bill's '_@SourceBillData' list.
            if(getSourceForBill==null){getSourceForBill = DefaultGetRuleSourceList; }
            returnValue.HeadData = new IgnoreCaseHashtable(submitCollectionData.SubmitBill[0].BillData);
            string[] entryMatchKeys = new string[matchKeys.Length];
            string[] barcodeMatchKeys = new string[matchKeys.Length];
            int vIndex = 0;
            List<string> filterFileds = sourceFilterFields != null && sourceFilterFields.Length > 0 ? new List<string>(sourceFilterFields) : null;
            // Each match key is 'entryKey:barcodeKey' or a single name used on both sides.
            // Example: ['MaterialNo:ItemCode', 'Lot'] gives entry keys MaterialNo and Lot for the
            // source rows and barcode keys ItemCode and Lot for the scanned entries. Parts after a
            // second colon are ignored.
            foreach (string key in matchKeys)
            {
                string[] keys = key.Split(":".ToCharArray());
                entryMatchKeys[vIndex] = keys[0];
                barcodeMatchKeys[vIndex++] = keys.Length > 1 ? keys[1] : keys[0];
            }
            SubmitBill submitBill = submitCollectionData.SubmitBill[0];
            //暂时存储，原先单据的分类子
            List<KeyValuePair<object[], List<IgnoreCaseHashtable>>> sourceList = new List<KeyValuePair<object[], List<IgnoreCaseHashtable>>>();
            //根据指定匹配键生成条码集合
            foreach (IgnoreCaseHashtable data in getSourceForBill(this.CurrentBill))
            {
                #region 根据匹配添加到相应的集合中去去
                // Source rows come from getSourceForBill applied to the current bill, not to the
                // bill inside submitCollectionData, so the two have to belong together. Rows are
                // grouped by their entry-key values, compared with DataEquals, in the order the
                // groups are first seen.
                object[] values = new object[matchKeys.Length];
                vIndex = 0;
                foreach (string key in entryMatchKeys)
                {
                    values[vIndex++] = data[key];
                }
                int targetIndex = sourceList.FindIndex(delegate(KeyValuePair<object[], List<IgnoreCaseHashtable>> x)
                {
                    bool isEqual = true;
                    for (int v = 0; v < x.Key.Length; v++)
                    {
                        isEqual = DataEquals(x.Key[v], values[v]);
                        if (!isEqual) { break; }
                    }
                    if (isEqual) { return true; }
                    return false;
                }
                );
                // KeyValuePair is a struct, but its Value is a list reference, so adding to
                // pair.Value also fills the group already stored in sourceList.
                KeyValuePair<object[], List<IgnoreCaseHashtable>> pair = targetIndex != -1 ? sourceList[targetIndex] : new KeyValuePair<object[], List<IgnoreCaseHashtable>>(values, new List<IgnoreCaseHashtable>());
                pair.Value.Add(data);
                if (targetIndex == -1) { sourceList.Add(pair); }
                #endregion
            }
            foreach (KeyValuePair<object[], List<IgnoreCaseHashtable>> pair in sourceList)
            {
                #region 表头相符合的明细行匹配
                List<SubmitBillEntry> entrys = new List<SubmitBillEntry>();
                foreach (SubmitBillEntry entry in submitBill.Entrys)
                {
                    #region 表头可以找到的情况下直接添加到相关匹配行中去
                    // The barcode side of each match key is read through
                    // DefaultGetSubmitBillEntryValueForKey, so '_@WarehouseCode' and
                    // '_@PositionsCode' compare the entry's stored codes.
                    object[] values = new object[barcodeMatchKeys.Length];
                    vIndex = 0;
                    foreach (string key in barcodeMatchKeys)
                    {
                        values[vIndex++] = DefaultGetSubmitBillEntryValueForKey(entry, key);
                    }
                    bool isEqual = true;
                    vIndex = 0;
                    foreach (object value in values)
                    {
                        isEqual = DataEquals(value, pair.Key[vIndex++]);
                        if (!isEqual) { break; }
                    }
                    if (isEqual) { entrys.Add(entry); }
                    #endregion
                }
                List<SubmitBillEntry> intArray1test = entrys;
                // Matched entries are ordered by barcode quantity, largest first, so big barcodes
                // claim source rows before small ones.
                Sorted<SubmitBillEntry>(intArray1test, delegate(SubmitBillEntry x) { return getBarcodeQuantity(x.BarcodeContext); });
                //进行扫码数量从大到小排序，以方便大量的匹配
                if (pair.Value.Count > 0)
                {
                    foreach (SubmitBillEntry entry in entrys)
                    {
                        // The source rows are sorted by quantity, largest first, before each
                        // entry, so index 0 is always the largest remaining row. Used-up rows are
                        // removed and partly used rows keep their reduced quantity.
                        Sorted<IgnoreCaseHashtable>(pair.Value, getEntryQuantity);
                        // Only the largest remaining row is tried for each barcode. Example: rows
                        // 10 and 4, barcodes 6, 5 and 3. Barcode 6 takes from 10, leaving 4;
                        // barcode 5 exceeds the largest row, 4, and is attached nowhere; barcode 3
                        // takes from a row of 4, leaving 1.
                        IgnoreCaseHashtable targetEntryData = pair.Value[0];
                        SubmitSingleEntry targetSingleEntry = null;
                        {
                            // An output entry is reused when it already wraps this exact row
                            // object, so several barcodes filling one source row collect under one
                            // SubmitSingleEntry.
                            foreach (SubmitSingleEntry isntSigle in returnValue.Entrys)
                            {
                                if (object.ReferenceEquals(isntSigle.EntryData, targetEntryData))
                                {
                                    targetSingleEntry = isntSigle; break;
                                }
                            }
                        }
                        //是否push过
                        bool isInner = false;
                        bool isOpt = false;
                        if (targetSingleEntry == null)
                        {
                            targetSingleEntry = new SubmitSingleEntry();
                            targetSingleEntry.EntryData = targetEntryData;
                            isInner = true;
                        }
                        double entryQuantity = getEntryQuantity(targetEntryData);
                        double barcodeQuantity = getBarcodeQuantity(entry.BarcodeContext);
                        // A barcode is attached only when the row can take all of it; a barcode
                        // quantity is never split across rows.
                        if (entryQuantity >= barcodeQuantity)
                        {
                            SubmitSingleBarcode barcode = new SubmitSingleBarcode();
                            barcode.BarcodeContext = entry.BarcodeContext;
                            barcode.PositionsCode = entry.PositionsCode;
                            barcode.WarehouseCode = entry.WarehouseCode;
                            targetSingleEntry.Barcodes.Add(barcode);
                            double surplus = entryQuantity - barcodeQuantity;
                            // An exactly used-up row leaves the group list, not the list
                            // getSourceForBill returned. A partly used row gets its remaining
                            // quantity through setEntryQuantity, and the next sort reads it back
                            // through getEntryQuantity, so both callbacks must use the same field.
                            if (surplus == 0.0)
                            {
                                pair.Value.Remove(targetEntryData);
                            }
                            else
                            {
                                setEntryQuantity(targetEntryData, surplus);
                            }
                            isOpt = true;
                        }
                        {//有需要的匹配记录
                            // A new output entry joins the result only after a barcode was
                            // attached to it, so rows that received nothing don't appear.
                            if (isOpt)
                            {
                                if (isInner)
                                {
                                    returnValue.Entrys.Add(targetSingleEntry);
                                }
                            }
                        }
                        // Once the group has no rows left, the remaining entries of this group get
                        // no row.
                        if (pair.Value.Count == 0) { break; }//后来没有需要匹配了，则不再进行数据处理
                    }
                }
                //进行已经匹配项的删除操作
                foreach (SubmitBillEntry entry in entrys)
                {
                    // Every entry matched to this group leaves submitBill.Entrys, including one
                    // that fit no row or came after the rows ran out; such an entry appears in
                    // neither Entrys nor OtherContexts of the result. These removals change the
                    // bill inside submitCollectionData.
                    submitBill.Entrys.Remove(entry);
                }
                #endregion
            }
            // Entries that matched no group at all are reported as OtherContexts.
            foreach (SubmitBillEntry entry in submitBill.Entrys)
            {
                //进行其他没有被匹配的条码数据的添加操作
                returnValue.OtherContexts.Add(entry);
            }
            // Source filtering happens only when sourceFilterFields was given, and only the
            // overload taking it can pass one. Each entry's row is replaced by a new table built
            // from it, and the filter runs on that new table.
            if (filterFileds != null)
            {
                foreach (SubmitSingleEntry entry in returnValue.Entrys)
                {
                    entry.EntryData = new IgnoreCaseHashtable(entry.EntryData);
                    FilterNoUseData(entry.EntryData, filterFileds);
                }
            }
            return returnValue;
        }
        #endregion GetSingleSubmitData

        #region 辅助方法

        /// <summary>
        /// Exchange sort into descending order of the given quantity: whenever a later element is
        /// larger, the two swap. Example: [3, 7, 5] becomes [7, 3, 5], then [7, 5, 3]. The quantity
        /// function is called O(n²) times and equal elements may change their relative order.
        /// </summary>
        static void Sorted<T>(List<T> list, Func<T, double> entryQuantity)
        {
            for (int i = 0; i < list.Count - 1; i++)
            {
                for (int j = i + 1; j < list.Count; j++)
                {
                    if (entryQuantity(list[i]) < entryQuantity(list[j]))
                    {
                        T tem = list[j];
                        list[j] = list[i];
                        list[i] = tem;
                    }
                }
            }
        }
        /// <summary>
        /// 排序方法
        /// </summary>
        /// <param name="list"></param>
        /// <param name="comparer">排序比较器返回值</param>
        /// <param name="isAsc">True从小到大;false从大到小;</param>
        static public void Sorted<T>(List<T> list, Func<T, T, int> comparer, bool isAsc)
        {
            // Same exchange sort driven by a comparer: ascending swaps when comparer(list[i],
            // list[j]) is above 0, descending when it is below 0, and a result of 0 never swaps.
            for (int i = 0; i < list.Count - 1; i++)
            {
                for (int j = i + 1; j < list.Count; j++)
                {
                    int values = comparer(list[i], list[j]);
                    if (values != 0)
                    {
                        if (isAsc && values > 0)
                        {
                            T tem = list[j];
                            list[j] = list[i];
                            list[i] = tem;
                        }
                        else if (!isAsc && values < 0)
                        {
                            T tem = list[j];
                            list[j] = list[i];
                            list[i] = tem;
                        }
                    }
                }
            }
        }
        #endregion 辅助方法

        #region 关于规则方法GetComplexSubmitData

        /// <summary>
        /// Same splitting as in GetSingleSubmitData: 'entryKey:barcodeKey', or one name for both
        /// sides. Both output arrays get one slot per rule key.
        /// </summary>
        private static void SplitRuleKey(string[] sourceKeys, out string[] entryMatchKeys, out string[] barcodeMatchKeys)
        {
            entryMatchKeys = new string[sourceKeys.Length];
            barcodeMatchKeys = new string[sourceKeys.Length];
            int vIndex = 0;
            foreach (string key in sourceKeys)
            {
                string[] keys = key.Split(":".ToCharArray());
                entryMatchKeys[vIndex] = keys[0];
                barcodeMatchKeys[vIndex++] = keys.Length > 1 ? keys[1] : keys[0];
            }
        }

        /// <summary>
        /// 获取一种复合规则的多单据提交数据
        /// </summary>
        /// <param name="matchKeys">当提交一张单据的时候匹配源单据的字段,字段间的规则：“单据明细行数据匹配键:源单据明细行数据匹配键”中间用冒号相连</param>
        /// <param name="getEntryQuantity">获取某单据明细行的数量</param>
        /// <param name="setEntryQuantity">设置某单据明细行的数量</param>
        /// <param name="getBarcodeQuantity">获取某条码的数量</param>
        /// <param name="uniqueEntryMatchKeys">匹配组和条码相匹配用的字段</param>
        /// <param name="matchMode">匹配组和条码的模式</param>
        /// <param name="getSourceList">获取当前的源列表单据明细行数据</param>
        /// <param name="barcodeSubmitFields">需要提交的字段;生成条码数据的字段,介于条码数据有的字段和方法能找到的会被提交</param>
        /// <returns>复合规则数据</returns>
        public SubmitMultiCollection GetComplexSubmitData(string[] matchKeys, Func<ErpBillRow, double> getEntryQuantity, Action<ErpBillRow, double> setEntryQuantity, Func<OperationResponse, double> getBarcodeQuantity, string[] uniqueEntryMatchKeys, SubmitMatchMode matchMode, Func<SubmitCollection, IList<ErpBillRow>> getSourceList, string[] barcodeSubmitFields)
        {
            // Ungrouped submit data; null is returned when nothing was scanned. Unlike
            // GetSingleSubmitData, any number of bills is accepted.
            SubmitCollection data = GetSubmitData(barcodeSubmitFields);
            if (data == null || (data.OtherContexts.Count == 0 && data.SubmitBill.Count == 0)) { return null; }
            SubmitMultiCollection returnValue = new SubmitMultiCollection();
            // Barcodes on no bill go straight to OtherBarcodes; entries of the bills that end up
            // unmatched are not added to the result.
            foreach (OperationResponse other in data.OtherContexts)
            {
                returnValue.OtherBarcodes.Add(other);
            }
            string[] entryMatchKeys, barcodeMatchKeys;
            SplitRuleKey(matchKeys, out entryMatchKeys, out barcodeMatchKeys);
            List<KeyValuePair<object[], List<ErpBillRow>>> sourceList = new List<KeyValuePair<object[], List<ErpBillRow>>>();
            // Source rows are grouped once for all bills by their entry-key values, read head
            // first through DefaultGetErpBillRowForKey. The groups are shared across bills, so
            // quantity used up for one bill is no longer available to the next.
            foreach (ErpBillRow row in getSourceList(data))
            {
                #region 根据匹配添加到相应的集合中去去
                object[] values = new object[entryMatchKeys.Length];
                int vIndex = 0;
                foreach (string key in entryMatchKeys)
                {
                    values[vIndex++] = DefaultGetErpBillRowForKey(row, key);
                }
                int targetIndex = sourceList.FindIndex(delegate(KeyValuePair<object[], List<ErpBillRow>> x)
                {
                    bool isEqual = true;
                    for (int v = 0; v < x.Key.Length; v++)
                    {
                        isEqual = DataEquals(x.Key[v], values[v]);
                        if (!isEqual) { break; }
                    }
                    if (isEqual) { return true; }
                    return false;
                }
                );
                KeyValuePair<object[], List<ErpBillRow>> pair = targetIndex != -1 ? sourceList[targetIndex] : new KeyValuePair<object[], List<ErpBillRow>>(values, new List<ErpBillRow>());
                pair.Value.Add(row);
                if (targetIndex == -1)
                {
                    sourceList.Add(pair);
                }
                #endregion
            }
            //进行相关匹配规则的数据集合操作
            foreach (SubmitBill submitBill in data.SubmitBill)
            {
                foreach (KeyValuePair<object[], List<ErpBillRow>> pair in sourceList)
                {
                    #region 获取符合规则的明细行集合
                    List<SubmitBillEntry> entrys = new List<SubmitBillEntry>();
                    foreach (SubmitBillEntry entry in submitBill.Entrys)
                    {
                        #region 表头可以找到的情况下直接添加到相关匹配行中去
                        object[] values = new object[barcodeMatchKeys.Length];
                        int vIndex = 0;
                        foreach (string key in barcodeMatchKeys)
                        {

                            // Uses DefaultGetSubmitBillEntryValueForKey2, so a value in this
                            // bill's head data stands for every entry of the bill.
                            values[vIndex++] = DefaultGetSubmitBillEntryValueForKey2(entry, submitBill, key);
                        }
                        bool isEqual = true;
                        vIndex = 0;
                        foreach (object value in values)
                        {
                            isEqual = DataEquals(value, pair.Key[vIndex++]);
                            if (!isEqual) { break; }
                        }
                        if (isEqual) { entrys.Add(entry); }
                        #endregion
                    }
                    List<SubmitBillEntry> intArray1test = entrys;
                    Sorted<SubmitBillEntry>(intArray1test, delegate(SubmitBillEntry x) { return getBarcodeQuantity(x.BarcodeContext); });
                    //进行扫码数量从大到小排序，以方便大量的匹配
                    #endregion
                    if (pair.Value.Count > 0)
                    {
                        foreach (SubmitBillEntry entry in entrys)
                        {
                            // Rows are sorted largest first for ByIncomingQuantityDescending or
                            // Default; any other mode keeps the group's row order, so the first
                            // remaining row in getSourceList's order is used.
                            if ((matchMode & SubmitMatchMode.ByIncomingQuantityDescending) == SubmitMatchMode.ByIncomingQuantityDescending ||  matchMode == SubmitMatchMode.Default)
                            {
                                Sorted<ErpBillRow>(pair.Value, getEntryQuantity);
                            }
                            ErpBillRow targetEntryData = pair.Value[0];
                            SubmitSingleEntry targetSingleEntry = null;
                            SubmitSingleCollection targetSingleSumbit = null;
                            bool isTrueFind = false;
                            {
                                #region 获取相关的表头映射相匹配的单据明细表
                                // Looks for an output bill holding an entry whose
                                // uniqueEntryMatchKeys values, taken from that bill's head data
                                // when present there and otherwise from the entry's data, equal
                                // the target row's values read head first. The first hit is
                                // reused, so rows agreeing on these keys share one output bill and
                                // entry.
                                foreach (SubmitSingleCollection aa in returnValue.Entrys)
                                {
                                    foreach (SubmitSingleEntry sinlesentry in aa.Entrys)
                                    {
                                        object[] values1 = new object[uniqueEntryMatchKeys.Length];
                                        int vIndex1 = 0;
                                        foreach (string key in uniqueEntryMatchKeys)
                                        {
                                            if (aa.HeadData != null && aa.HeadData.ContainsKey(key))
                                            {
                                                values1[vIndex1++] = aa.HeadData[key];
                                            }
                                            else
                                            {
                                                values1[vIndex1++] = sinlesentry.EntryData[key];
                                            }
                                        }
                                        // isEqual starts false, so with an empty
                                        // uniqueEntryMatchKeys nothing is ever found and each
                                        // barcode that fits gets a new output bill of its own.
                                        bool isEqual = false;
                                        vIndex1 = 0;
                                        foreach (string key in uniqueEntryMatchKeys)
                                        {
                                            isEqual = DataEquals(DefaultGetErpBillRowForKey(targetEntryData, key), values1[vIndex1++]);
                                            if (!isEqual) { break; }
                                        }
                                        if (isEqual)
                                        {
                                            targetSingleEntry = sinlesentry;
                                            targetSingleSumbit = aa; isTrueFind = true;
                                            break;
                                        }
                                    }
                                    if (isTrueFind) { break; }
                                }
                                #endregion
                            }
                            //是否push过
                            bool isInner = false;
                            bool isOpt = false;
                            if (targetSingleEntry == null)
                            {
                                targetSingleSumbit = new SubmitSingleCollection();
                                // The new output bill and entry hold the target row's own HeadData
                                // and EntryData tables, not new tables built from them.
                                targetSingleSumbit.HeadData = targetEntryData.HeadData;
                                targetSingleEntry = new SubmitSingleEntry();
                                targetSingleEntry.EntryData = targetEntryData.EntryData;
                                targetSingleSumbit.Entrys.Add(targetSingleEntry);
                                isInner = true;
                            }
                            double entryQuantity = getEntryQuantity(targetEntryData);
                            double barcodeQuantity = getBarcodeQuantity(entry.BarcodeContext);
                            // Same all-or-nothing rule as the single-bill case: the barcode is
                            // attached only if the chosen row holds its whole quantity, and the
                            // row is then reduced or removed from the group.
                            if (entryQuantity >= barcodeQuantity)
                            {
                                SubmitSingleBarcode barcode = new SubmitSingleBarcode();
                                barcode.BarcodeContext = entry.BarcodeContext;
                                barcode.PositionsCode = entry.PositionsCode;
                                barcode.WarehouseCode = entry.WarehouseCode;
                                targetSingleEntry.Barcodes.Add(barcode);
                                double surplus = entryQuantity - barcodeQuantity;
                                if (surplus == 0.0)
                                {
                                    pair.Value.Remove(targetEntryData);
                                }
                                else
                                {
                                    setEntryQuantity(targetEntryData, surplus);
                                }
                                isOpt = true;
                            }
                            if (isOpt)
                            {
                                if (isInner)
                                {
                                    // An output bill joins the result only once its first barcode
                                    // has been attached.
                                    returnValue.Entrys.Add(targetSingleSumbit);
                                }
                            }
                            if (pair.Value.Count == 0) { break; }//后来没有需要匹配了，则不再进行数据处理
                        }
                    }
                    //进行已经匹配项的删除操作
                    foreach (SubmitBillEntry entry in entrys)
                    {
                        // Matched entries leave the submit bill even when no row received them, so
                        // such entries reach neither Entrys nor OtherBarcodes.
                        submitBill.Entrys.Remove(entry);
                    }
                }
            }
            return returnValue;
        }

        #endregion 关于规则方法GetComplexSubmitData

        #region 管理单据的方法
        /// <summary>
        /// 数据上下文集合
        /// </summary>
        private readonly List<BillContext> _contexts = new List<BillContext>();
        /// <summary>
        /// 单据集合只读字段
        /// </summary>
        public List<BillContext> Bills
        {
            // Returns the live list, so adding or removing through it skips AddBill, RemoveBill
            // and CurrentChanged.
            get { return _contexts; }
        }
        /// <summary>
        /// 添加单据
        /// </summary>
        public void AddBill(BillContext billContext)
        {
            // A bill already in the list is ignored; a new bill is appended and becomes current,
            // which raises CurrentChanged.
            if (!_contexts.Contains(billContext))
            {
                _contexts.Add(billContext);
                SetCurrent(billContext);
            }
        }
        /// <summary>
        /// 移除单据
        /// </summary>
        public void RemoveBill(BillContext billContext)
        {
            if (_contexts.Contains(billContext))
            {
                // The position is taken before removal so that a neighbour can be chosen. Example:
                // [A, B, C] with B current; removing B makes A current. Removing a bill that isn't
                // current leaves the current bill unchanged.
                int index = _contexts.IndexOf(billContext);
                //去除掉该单据
                _contexts.Remove(billContext);
                //判断能否重新设置当前单据
                if (ReferenceEquals(CurrentBill, billContext))
                {
                    if (_contexts.Count > 0)
                    {
                        // When the removed bill was at index 0 and other bills remain, the bill
                        // now at index 0 becomes current.
                        if (index - 1 >= 0)
                        {
                            SetCurrent(_contexts[index - 1]);
                        }
                        else
                        {
                            SetCurrent(_contexts[0]);
                        }
                    }
                    else
                    {
                        // Removing the last bill clears the current bill and raises CurrentChanged
                        // with the removed bill.
                        SetCurrent(null);
                    }
                }
            }
        }
        #endregion 管理单据的方法

        #region 辅助方法

        /// <summary>
        /// 获取数据对象中指定键的值，该值可能在单据行对象的表头和明细需找到
        /// </summary>
        /// <param name="data">箱单据行对象</param>
        /// <param name="key">查找的主键</param>
        /// <returns>该键对应的值</returns>
        /// <exception cref="Exception">当不再任何需要查找的对象中找到该键的情况下抛出该异常</exception>
        private static object GetValueByKey(IgnoreCaseHashtable data, string key)
        {
            //表头数据检查
            if (data.ContainsKey(key))
            {
                // The bill's own head data is checked first.
                return data[key];
            }
            //表体数据检查
            if (data.ContainsKey("_@SourceBillData"))
            {
                // Falls back to the first row of '_@SourceBillData' only, because the loop returns
                // on its first pass. An empty list or a missing key ends in the exception below; a
                // first row without the key gives whatever its indexer returns.
                IList<IgnoreCaseHashtable> datas = (IList<IgnoreCaseHashtable>)data["_@SourceBillData"];
                foreach (IgnoreCaseHashtable respose in datas)
                {
                    return respose[key];
                }
            }
            throw new Exception(string.Format("在BillData不能找到相关的键 {0}", key));
        }

        /// <summary>
        /// 根据子匹配差不多，该方法一般用于提交时候用到，和指定键、值匹配单据，如果匹配到则返回，否则返回Null
        /// </summary>
        /// <param name="keys">需要匹配的键如果匹配不到相关的键则被忽略</param>
        /// <param name="values">需要的匹配值</param>
        /// <returns>匹配到的单据并返回，在该单据匹配不到，则返回null</returns>
        public BillContext GetBill(string[] keys, object[] values)
        {
            // Bills are checked in list order and the first whose values all match wins. Each key
            // goes through GetValueByKey, whose exception for an unknown key isn't caught here and
            // reaches the caller.
            foreach (BillContext bill in _contexts)
            {
                #region 在表身、表体的数据中查找匹配相关条件的数据
                object[] values1 = new object[keys.Length];
                int vIndex = 0;
                foreach (string key in keys)
                {
                    values1[vIndex++] = GetValueByKey(bill.BillData, key);
                }
                bool isEqual = true;
                // The comparison runs over values, so an empty values array makes the first bill
                // match. DataEquals doesn't convert types: the number 1 doesn't match the string
                // '1'.
                for (int i = 0; i < values.Length; i++)
                {
                    isEqual = DataEquals(values1[i], values[i]);
                    if (!isEqual) { break; }
                }
                if (isEqual) { return bill; }
                #endregion
            }
            return null;
        }


        /// <summary>
        /// 根据相关条码查找其在BillContext中对应的集合元素
        /// </summary>
        /// <param name="barcodeContext">相关条码</param>
        /// <returns>如果找到的返回该集合元素否则为null</returns>
        public BillEntryContext GetBillEntry(OperationResponse barcodeContext)
        {
            foreach (BillContext context in _contexts)
            {
                foreach (BillEntryContext entryContext in context.CollectionData)
                {
                    // Matches by object reference, so the copies made for submitting, or any other
                    // copy of a barcode response, are never found.
                    if (ReferenceEquals(entryContext.BarcodeData, barcodeContext))
                    {
                        return entryContext;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 根据相关条码查找其在BillContext中对应的集合元素
        /// </summary>
        /// <param name="barcodeData">相关条码</param>
        /// <returns>如果找到的返回该集合元素否则为null</returns>
        public BillEntryContext GetBillEntry(IgnoreCaseHashtable barcodeData)
        {
            foreach (BillContext context in _contexts)
            {
                foreach (BillEntryContext entryContext in context.CollectionData)
                {
                    // Same search, by the identity of the row table that GetResponseRowData
                    // returns.
                    if (ReferenceEquals(BarcodeViewController.GetResponseRowData(entryContext.BarcodeData), barcodeData))
                    {
                        return entryContext;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// 获取当前的条码在BillContext中对应的集合元素，如果当前条码没有设置则返回null
        /// </summary>
        /// <returns>当前条码在BillContext中对应的集合元素值</returns>
        public BillEntryContext GetCurrentBillEntry()
        {
            // Null when the controller has no current barcode, and also when that barcode is on no
            // bill.
            if (_barcodeManager.CurrentBarcodeContext == null) { return null; }
            return GetBillEntry(_barcodeManager.CurrentBarcodeContext);
        }

        /// <summary>
        /// 获取当前分组对应的集合元素
        /// </summary>
        /// <returns>当前分组的集合元素</returns>
        public IList<BillEntryContext> GetCurrentBillEntrys()
        {
            List<BillEntryContext> contexts = new List<BillEntryContext>();
            // Barcodes of the selected groups that belong to no bill are skipped, so the result
            // may be shorter than the selection, or empty.
            IList<OperationResponse> selectBarcode = _barcodeManager.GetCurrentSelectedGroups();
            foreach (OperationResponse item in selectBarcode)
            {
                BillEntryContext context = GetBillEntry(item);
                if (context != null) { contexts.Add(context); }
            }
            return contexts;
        }
        #endregion 辅助方法

        #region 辅助方法

        /// <summary>
        /// 主要用于条码和条码的比较使用，判断两个对象的值是否相等
        /// </summary>
        public static bool DataEquals(object value1, object value2)
        {
            // null equals only null and DBNull.Value equals only DBNull.Value, so those two never
            // match each other. Other values use value1's Equals, which for boxed numbers also
            // compares types: 1 and 1.0, or 1 and 1L, are not equal.
            if (value1 == null || value1 == DBNull.Value)
            {
                if (value1 != DBNull.Value)
                {
                    return value2 == null;
                }
                else
                {
                    return value2 == DBNull.Value;
                }
            }
            else
            {
                return value1.Equals(value2);
            }
        }
        #endregion 辅助方法
    }
}
