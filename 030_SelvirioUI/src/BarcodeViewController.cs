/*
 * Keeps an ordered list of scanned barcode responses, marked by category bit flags, and can mirror
 * them into a WinForms ListView. Adds and removes go through TryAdd and Remove, which raise before
 * and after events, record a per-barcode CanUse flag in a cache, and queue ItemUpdateOperator
 * entries. The queue is applied to the ListView only when RefreshBindControlsUI runs while
 * IsChanged is set. A current context and current row data are tracked, and their change events
 * let each handler veto the switch through SetCurrentChangingFailed. When the view shows every
 * package item, a package response is split into one standard barcode per primary record, each
 * linked to a shared head copy under PackageHeaderKey, and static GroupSum helpers total numeric
 * fields over row data.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Selvirio.Business;
using Furious.Common;

namespace Selvirio.UI
{
    /// <summary>
    /// Callers must call BindBarcodeListView before using DeleteSelected or DeleteAll. They must
    /// also call RefreshBindControlsUI now and then, because adds, removes and edits reach the
    /// ListView only through that call.
    /// </summary>
    public class BarcodeViewController
    {
        /// <summary>
        /// The categories are separate bits, so one category value can carry several of them; the
        /// helpers test them with a bitwise AND. For example, category 5 (1 | 4) counts both as a
        /// standard barcode and as a package.
        /// </summary>
        public const int StandardBarcode = 0x1;
        public const int StockAndStockPlace = 0x2;
        public const int StandardPackage = 0x4;
        /// <summary>
        /// Key written into a split child's row data. Its value is the package head response, so
        /// the key's presence marks a row as part of a package, and IsSamePackage compares these
        /// values by reference to find siblings.
        /// </summary>
        public const string PackageHeaderKey = "___@PackageParent";
        #region Event

        public event BeforeAddBarcodeCallback BeforeAddbarcode;

        public event AfterAddbarcodeCallback AfterAddbarcode;

        public event BeforeRemoveBarcodeCallback BeforeRemoveBarcode;

        public event AfterRemoveBarcodeCallback AfterRemoveBarcode;

        public event BarcodeDataChangedCallback CurrentBarcodeDataChanged;

        public event BarcodeContextChangedCallback CurrentBarcodeContextChanged;

        public event EventHandler RefreshUI;

        #endregion Event

        #region Property
        /// <summary>
        /// The current context is changed only through SetCurrentBarcodeContext, which also moves
        /// CurrentBarcodeData to match.
        /// </summary>
        private OperationResponse _currentBarcodeContext;
        private IgnoreCaseHashtable _currentBarcodeData;
        /// <summary>
        /// Veto flag. It is set to true before each change handler runs, and a handler that calls
        /// SetCurrentChangingFailed sets it to false, which makes the setter roll back.
        /// </summary>
        private bool _canChangingCurrent;

        public OperationResponse CurrentBarcodeContext
        {
            get { return _currentBarcodeContext; }
            private set { _currentBarcodeContext = value; }
        }
        public IgnoreCaseHashtable CurrentBarcodeData
        {
            get { return _currentBarcodeData; }
            private set { _currentBarcodeData = value; }
        }
        
        /// <summary>
        /// Does nothing when the same reference is passed again. Handlers are called one at a time
        /// through GetInvocationList, so each one can veto. On a veto the old context is put back
        /// straight into the property, no later handler runs, and the row data is not touched.
        /// Handlers that ran before the veto are not called again. IsChanged stays set either way,
        /// because SetModify runs before the handlers.
        /// </summary>
        private void SetCurrentBarcodeContext(OperationResponse response)
        {
            if (object.ReferenceEquals(response, CurrentBarcodeContext))
            {
                return;
            }
            OperationResponse oldCurr = CurrentBarcodeContext;
            CurrentBarcodeContext = response;
            SetModify();

            // From no current context to one: handlers receive null as the previous context.
            if (oldCurr == null && CurrentBarcodeContext != null)
            {//从无到有
                if (CurrentBarcodeContextChanged != null)
                {
                    foreach (Delegate item in CurrentBarcodeContextChanged.GetInvocationList())
                    {
                        ResetCurrentChangingStatus();
                        ((BarcodeContextChangedCallback)item)(null);
                        if (!_canChangingCurrent)
                        {
                            //外部不允许切换当前,撤销该设置
                            CurrentBarcodeContext = null;

                            return;
                        }
                    }
                }
                // The row data follows the context. GetRowData picks the HelperRecord or the first
                // primary record, depending on the category and the view mode.
                SetCurrentBarcodeData(GetRowData(CurrentBarcodeContext));
            }
            else if (!object.ReferenceEquals(oldCurr, CurrentBarcodeContext))
            {
                if (CurrentBarcodeContextChanged != null)
                {
                    foreach (Delegate item in CurrentBarcodeContextChanged.GetInvocationList())
                    {
                        ResetCurrentChangingStatus();
                        ((BarcodeContextChangedCallback)item)(oldCurr);
                        if (!_canChangingCurrent)
                        {
                            //外部不允许切换当前,撤销该设置
                            CurrentBarcodeContext = oldCurr;

                            return;
                        }
                    }
                }
                // Example: SetCurrentBarcodeContext(null) with a row current first asks the
                // context handlers, then sets the data to null and raises
                // CurrentBarcodeDataChanged with the old row table.
                SetCurrentBarcodeData(CurrentBarcodeContext != null ? GetRowData(CurrentBarcodeContext) : null);
            }
        }
        
        /// <summary>
        /// Same veto pattern as SetCurrentBarcodeContext. It is also called on its own from
        /// ItemActivate when a row tagged with a bare table is activated, and then the current
        /// context stays as it was.
        /// </summary>
        private void SetCurrentBarcodeData(IgnoreCaseHashtable barcodeData)
        {
            if (object.ReferenceEquals(barcodeData, CurrentBarcodeData))
            {
                return;
            }
            IgnoreCaseHashtable oldCurr = CurrentBarcodeData;
            CurrentBarcodeData = barcodeData;

            SetModify();
            if (!object.ReferenceEquals(oldCurr, CurrentBarcodeData))
            {
                if (CurrentBarcodeDataChanged != null)
                {
                    foreach (Delegate item in CurrentBarcodeDataChanged.GetInvocationList())
                    {
                        ResetCurrentChangingStatus();
                        ((BarcodeDataChangedCallback)item)(oldCurr);
                        if (!_canChangingCurrent)
                        {
                            //外部不允许切换当前,撤销该设置
                            CurrentBarcodeData = oldCurr;

                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs before every change handler, so a veto counts only for the handler that set it.
        /// </summary>
        private void ResetCurrentChangingStatus()
        {
            _canChangingCurrent = true;
        }

        /// <summary>
        /// Only has an effect when called from inside a CurrentBarcodeContextChanged or
        /// CurrentBarcodeDataChanged handler. The flag is set to true again before the next handler
        /// runs, so a call made at any other time is lost.
        /// </summary>
        public void SetCurrentChangingFailed()
        {
            _canChangingCurrent = false;
        }

        #endregion Property

        #region Method

        /// <summary>
        /// 只会移除由本类添加的(非结构性)项
        /// </summary>
        public void Reset()
        {
            // DeleteAll(false) only collects every row into _viewItemBarcodeContexts. The real
            // removal happens in the RefreshBindControlsUI call below, through
            // SyncFromBindListView2. If DisableRefreshUI is set, for example when Reset is called
            // from a RefreshUI handler, the removal waits for the next refresh.
            if (_isBindListView && _listViewBindInfo.BindControl.Items.Count > 0)
            {
                DeleteAll(false);
                SetModify();
            }

            RefreshBindControlsUI();

            // Entries are gathered first and removed afterwards, because removing from
            // _currCacheList inside its own foreach would throw InvalidOperationException. Only
            // standard and package categories are dropped; cache entries of other categories stay.
            List<BarcodeCacheInfo> willRemove = new List<BarcodeCacheInfo>();

            foreach (BarcodeCacheInfo item in _currCacheList)
            {
                if (IsGeneralBarcode(item.BarcodeContext.Category))
                {
                    willRemove.Add(item);
                }
            }

            foreach (BarcodeCacheInfo item in willRemove)
            {
                _currCacheList.Remove(item);
            }
        }

        /// <summary>
        /// Returns a copy of the package with its PrimaryRecords emptied, so the copy stands for
        /// the package head alone. Split children point to this copy, not to the scanned package.
        /// </summary>
        private static OperationResponse CopyPackageHeadToStandardBarcode(OperationResponse packageHead)
        {
            OperationResponse result = packageHead.Copy();
            result.PrimaryRecords.Clear();
            return result;
        }

        
        


        //===================== bind list view
        private void AddUpdateOperator(OperationResponse response, UpdateStatus status, ListViewItem item)
        {
            // Does nothing when no ListView is bound. An operator with the same response reference
            // and the same status that is already queued is not queued again, so repeated
            // NotifyUpdate calls before a refresh give one row update. An Add and a Delete for the
            // same response can still both be queued.
            if (!_isBindListView)
            {
                return;
            }
            foreach (var var in _updateCenter)
            {
                if (object.ReferenceEquals(var.Response, response) && var.Status == status)
                {
                    return;
                }
            }
            // Item is the row already shown (for Update and Delete) or null for Add. For Add,
            // OperateChange fills it in when it creates the row.
            ItemUpdateOperator itemUpdateOperator = new ItemUpdateOperator(_listViewBindInfo.ListViewItemCreateFunc) { Response = response, Status = status, BindControl = _listViewBindInfo.BindControl, Item = item };
            _updateCenter.Enqueue(itemUpdateOperator);
        }

        /// <summary>
        /// Before and after events and the current-context switch happen only for standard and
        /// package categories; other categories are stored silently.
        /// </summary>
        private static bool CanHandler(OperationResponse context)
        {
            if (IsGeneralBarcode(context.Category))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Locks on the instance for the whole add, including the event handlers it raises. A null
        /// context is ignored.
        /// </summary>
        public void Add(OperationResponse context)
        {
            lock (this)
            {
                if (context == null)
                {
                    return;
                }
                OperationResponse cacheContext = context;


                // Splitting happens only when the bound view shows all package items. From here on
                // cacheContext is the head copy, and the cache flag is set on it instead of on the
                // scanned package.
                if (IsSplitPackage && IsGeneralPackage(context.Category))
                {
                    //将箱条码拆解成单条标准条码模式
                    List<OperationResponse> willAdds = new List<OperationResponse>();
                    bool succ = true;

                    try
                    {
                        cacheContext = CopyPackageHeadToStandardBarcode(context);

                        // Each primary record becomes its own standard-barcode response, with the
                        // record wrapped in a new IgnoreCaseHashtable. If the FBarcode field is
                        // null, ToString throws, and the catch below shows the message and rolls
                        // back.
                        foreach (var item in context.PrimaryRecords)
                        {
                            OperationResponse operationResult = new OperationResponse();
                            operationResult.Category = StandardBarcode;
                            operationResult.Barcode = item["FBarcode"].ToString();
                            operationResult.PrimaryRecords.Add(new IgnoreCaseHashtable(item));

                            //标记父包头
                            operationResult.PrimaryRecords[0][PackageHeaderKey] = cacheContext;

                            // The child is offered with the scanned package as its source and
                            // isTrans true, so BeforeAddbarcode handlers can see the whole
                            // package. The first cancel stops the loop.
                            if (TryAdd(operationResult, context, true))
                            {
                                willAdds.Add(operationResult);
                            }
                            else
                            {
                                succ = false;
                                break;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        LtMessageBox.MessageError(ex.Message);
                        succ = false;
                    }

                    // Rollback. Each child added so far is taken out of contextList, and current
                    // is cleared if it points to it. These children have not been sent to
                    // NotifyAdd yet, so NotifyRemove finds no row and only purges queued operators
                    // for them. Example: a package with 3 records where the 2nd is cancelled
                    // leaves only the 1st to undo, and the head's CanUse ends up true.
                    if (!succ)
                    {
                        foreach (OperationResponse item in willAdds)
                        {
                            contextList.Remove(item);
                            NotifyRemove(item);
                            if (object.ReferenceEquals(CurrentBarcodeContext, item))
                            {
                                SetCurrentBarcodeContext(null);
                            }
                        }
                        willAdds.Clear();
                        SetCacheState(cacheContext, true);
                    }
                    else
                    {
                        //改状态,完成拆分,改成功状态
                        SetCacheState(cacheContext, false);
                        // SetCacheState above has just found or created an entry for this barcode,
                        // so Find returns it. This line makes sure the entry points to the head
                        // copy even when an older entry existed, because SetCacheState keeps an
                        // existing entry's BarcodeContext.
                        Find(cacheContext.Barcode).BarcodeContext = cacheContext;

                        if (IsSplitPackage)
                        {
                            // Children are marked in use and queued for display only after every
                            // record succeeded, so the view never shows part of a package.
                            foreach (var item in willAdds)
                            {
                                SetCacheState(item, false);
                                NotifyAdd(item);
                            }
                        }

                        SetModify();
                    }
                }
                else
                {
                    // TryAdd also reports true when an equal response is already listed. In that
                    // case nothing is added, but the steps below still run.
                    bool addSucc = TryAdd(context, null, false);

                    //后续处理
                    if (addSucc)
                    {
                        SetModify();
                        NotifyAdd(context);

                    }
                    // CanUse is false after a successful add and true after a cancelled one.
                    // Remove and Clear also set it to true.
                    SetCacheState(cacheContext, !addSucc);
                }
            }
        }

        /// <summary>
        /// Presence is tested with Equals, not by reference. A BeforeAddbarcode handler cancels by
        /// setting the ref flag. A successful add then raises AfterAddbarcode and makes the new
        /// response current, and that switch can itself be vetoed by the context-changed handlers.
        /// </summary>
        private bool TryAdd(OperationResponse context, OperationResponse srcBarcodeContext, bool isTrans)
        {

            if (!contextList.Exists(x => x.Equals(context)))
            {
                if (BeforeAddbarcode != null && CanHandler(context))
                {
                    bool isCancel = false;
                    BeforeAddbarcode(context, srcBarcodeContext, isTrans, ref isCancel);
                    if (isCancel)
                    {
                        return false;
                    }
                }

                //执行

                contextList.Add(context);

                if (AfterAddbarcode != null && CanHandler(context))
                {
                    AfterAddbarcode(context, isTrans);
                }
                if (CanHandler(context))
                {
                    SetCurrentBarcodeContext(context);
                }
            }
            return true;
        }

        /// <summary>
        /// Goes through the private overload with isResetCurrent false, so removing the current
        /// response does not clear CurrentBarcodeContext here. SyncFromBindListView2 clears it once
        /// the queued Delete is applied.
        /// </summary>
        public bool Remove(OperationResponse context)
        {
            return Remove(context, false);
        }
        /// <summary>
        /// Removes the first listed response whose barcode matches, ignoring case. Returns false
        /// when there is no match.
        /// </summary>
        public bool Remove(string barcode)
        {
            OperationResponse context = null;
            foreach (OperationResponse item in contextList)
            {
                if (item.Barcode.Equals(barcode, StringComparison.InvariantCultureIgnoreCase))
                {
                    context = item;
                    break;
                }
            }
            if (context == null)
            {
                return false;
            }
            return Remove(context);
        }

        /// <summary>
        /// BeforeRemoveBarcode cannot cancel. The order is: take the response out of the list, mark
        /// the cache entry usable, queue the row removal, raise AfterRemoveBarcode, then clear
        /// current only when asked to.
        /// </summary>
        private bool Remove(OperationResponse context, bool isResetCurrent)
        {
            if (context == null)
            {
                return false;
            }
            if (contextList.Exists(x => x.Equals(context)))
            {
                if (BeforeRemoveBarcode != null && CanHandler(context))
                {
                    BeforeRemoveBarcode(context);
                }

                contextList.Remove(context);
                SetCacheState(context, true);




                NotifyRemove(context);




                if (AfterRemoveBarcode != null && CanHandler(context))
                {
                    AfterRemoveBarcode(context);
                }
                if (isResetCurrent)
                {
                    if (CanHandler(context) && object.ReferenceEquals(CurrentBarcodeContext, context))
                    {
                        SetCurrentBarcodeContext(null);
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Matches the category exactly, unlike GetBarcodeContexts: Clear(1) leaves a category-5
        /// response in place. No remove events are raised. The i-- makes up for RemoveAt shifting
        /// the next element into slot i.
        /// </summary>
        public void Clear(int category)
        {
            lock (this)
            {
                for (int i = 0; i < contextList.Count; i++)
                {
                    if (contextList[i].Category == category)
                    {
                        OperationResponse context = contextList[i];
                        contextList.RemoveAt(i);
                        SetCacheState(context, true);
                        NotifyRemove(context);
                        i--;
                    }
                }
            }
        }

        /// <summary>
        /// Only responses already drawn (present in _fastUpdateList) get an Update operator. A
        /// response whose Add is still queued needs none, because its row is built from the current
        /// data when the Add is applied.
        /// </summary>
        private void NotifyUpdate(OperationResponse response)
        {
            if (IsGeneralBarcode(response.Category))
            {
                if (_fastUpdateList.ContainsKey(response))
                {
                    AddUpdateOperator(response, UpdateStatus.Update, _fastUpdateList[response]);
                }
            }
        }
        private void NotifyAdd(OperationResponse response)
        {
            if (IsGeneralBarcode(response.Category))
            {
                AddUpdateOperator(response, UpdateStatus.Add, null);
            }
        }

        private void NotifyRemove(OperationResponse response)
        {
            // Cache entries are dropped here only for split children (rows carrying
            // PackageHeaderKey) and container-type rows. Other entries stay, with the CanUse flag
            // the caller sets.
            if (GetRowData(response).ContainsKey(PackageHeaderKey) || IsBarcodeContainer(GetRowData(response)))
            {
                //移除CacheList
                BarcodeCacheInfo info = _currCacheList.Find(x => object.ReferenceEquals(x.BarcodeContext, response));
                _currCacheList.Remove(info);
            }
            if (IsGeneralBarcode(response.Category))
            {
                // A shown row is queued for deletion. If the response was never drawn, any queued
                // Add or Update for it is purged instead, so it never appears.
                if (_fastUpdateList.ContainsKey(response))
                {
                    AddUpdateOperator(response, UpdateStatus.Delete, _fastUpdateList[response]);
                }
                else
                {
                    RemovePendingOperators(response);
                }
            }
            SetModify();
        }

        /// <summary>
        /// Rotates the queue exactly Count times and puts back every operator that does not belong
        /// to the response. The others keep their relative order.
        /// </summary>
        private void RemovePendingOperators(OperationResponse response)
        {
            int count = _updateCenter.Count;
            for (int i = 0; i < count; i++)
            {
                ItemUpdateOperator op = _updateCenter.Dequeue();
                if (!object.ReferenceEquals(op.Response, response))
                {
                    _updateCenter.Enqueue(op);
                }
            }
        }
        /// <summary>
        /// Returns the first cache entry whose barcode matches, ignoring case, or null.
        /// </summary>
        public BarcodeCacheInfo Find(string barcode)
        {
             return _currCacheList.Find(delegate(BarcodeCacheInfo x)
            {
                return x.BarcodeContext.Barcode.Equals(barcode, StringComparison.InvariantCultureIgnoreCase);
            });
        }

        /// <summary>
        /// Looks up the entry by barcode text, ignoring case, and creates one when none exists. A
        /// new entry keeps the response passed in, while an existing entry keeps its own
        /// BarcodeContext. For a split child, the same CanUse is copied to the cache entry of its
        /// head copy, found by reference. Example: removing one child of a package sets the head
        /// entry's CanUse to true as well.
        /// </summary>
        private void SetCacheState(OperationResponse barcodeContext, bool canUse)
        {
            BarcodeCacheInfo cacheInfo = null;
            foreach (BarcodeCacheInfo item in _currCacheList)
            {
                if (item.BarcodeContext.Barcode.Equals(barcodeContext.Barcode, StringComparison.InvariantCultureIgnoreCase))
                {
                    cacheInfo = item;
                    break;
                }
            }
            bool isNewAdd = false;
            if (cacheInfo == null)
            {
                cacheInfo = new BarcodeCacheInfo();
                cacheInfo.CanUse = canUse;
                cacheInfo.BarcodeContext = barcodeContext;

                isNewAdd = true;
            }
            else
            {
                cacheInfo.CanUse = canUse;
            }

            // Reads the row data of the stored context, which for a package in head-only mode is
            // its HelperRecord.
            if (GetRowData(cacheInfo.BarcodeContext).ContainsKey(PackageHeaderKey))
            {
                //如果有父包头,那么父包头也设置相同的CanUse
                OperationResponse packageHeader = (OperationResponse)GetRowData(cacheInfo.BarcodeContext)[PackageHeaderKey];
                BarcodeCacheInfo info = _currCacheList.Find(x => object.ReferenceEquals(x.BarcodeContext, packageHeader));
                if (info != null)
                {
                    info.CanUse = canUse;
                }
            }
            if (isNewAdd)
            {
                _currCacheList.Add(cacheInfo);
            }
        }

        public IgnoreCaseHashtable GetRowData(OperationResponse response)
        {
            // For a package: the HelperRecord when unbound or in head-only mode, otherwise its
            // first primary record. Standard barcodes, including split children, always give
            // PrimaryRecords[0].
            bool hasNoSplit = !_isBindListView || _listViewBindInfo.PackageShowMode == PackageShowMode.OnlyShowHead;
            if (hasNoSplit && IsGeneralPackage(response.Category))
            {
                return response.HelperRecord;
            }
            else
            {
                return response.PrimaryRecords[0];
            }
        }
        /// <summary>
        /// Same choice as GetRowData, but without the view mode: a package always gives its
        /// HelperRecord.
        /// </summary>
        public static IgnoreCaseHashtable GetResponseRowData(OperationResponse response)
        {
            if (IsGeneralPackage(response.Category))
            {
                return response.HelperRecord;
            }
            else
            {
                return response.PrimaryRecords[0];
            }
        }
        /// <summary>
        /// True only when a ListView is bound in ShowAllItems mode. This is the condition under
        /// which Add splits packages.
        /// </summary>
        protected bool IsSplitPackage
        {
            get
            {
                return _isBindListView && _listViewBindInfo.PackageShowMode == PackageShowMode.ShowAllItems;
            }
        }
        /// <summary>
        /// Counts responses whose category equals one of the arguments exactly; the return after a
        /// match counts each response once. Example: categories 1, 4 and 5 give Count(1, 4) = 2,
        /// because 5 equals neither. With no arguments the result is 0.
        /// </summary>
        public int Count(params int[] categorys)
        {
            int count = 0;
            contextList.ForEach(delegate(OperationResponse x)
                {
                    foreach (var item in categorys)
                    {
                        if (x.Category == item)
                        {
                            count++;
                            return;
                        }
                    }
                    return;
                });
            return count;
        }

        /// <summary>
        /// Bitwise subset test: a response is included when it has every bit of any requested
        /// value. Example: category 5 matches a request for 1 or for 4, while a request for 3 needs
        /// both bits 1 and 2. A requested 0 matches every response. No arguments give an empty
        /// list.
        /// </summary>
        public List<OperationResponse> GetBarcodeContexts(params int[] categorys)
        {
            List<int> cats = new List<int>(categorys);
            List<OperationResponse> list = new List<OperationResponse>();
            foreach (OperationResponse item in contextList)
            {
                bool canAdd = false;
                foreach (int cat in cats)
                {
                    if ((item.Category & cat) == cat)
                    {
                        canAdd = true;
                        break;
                    }
                }
                if (canAdd)
                {
                    list.Add(item);
                }
            }
            return list;
        }

        /// <summary>
        /// Packages are flattened into new standard-barcode responses built for this call only;
        /// they are not in contextList. The package's own record tables are added as they are,
        /// unlike the split in Add, which wraps each one. All records of one package share one head
        /// copy. A package with no primary records gives a single response built from its
        /// HelperRecord. Categories that are neither standard nor package are left out.
        /// </summary>
        public List<OperationResponse> GetStandardBarcodes()
        {
            List<OperationResponse> result = new List<OperationResponse>();
            foreach (var item in contextList)
            {
                if (IsGeneralPackage(item.Category))
                {
                    OperationResponse header = CopyPackageHeadToStandardBarcode(item);
                    if (item.PrimaryRecords.Count == 0)
                    {
                        OperationResponse operationResult = new OperationResponse();
                        operationResult.PrimaryRecords.Add(item.HelperRecord);
                        operationResult.Barcode = item.Barcode;
                        operationResult.Category = StandardBarcode;
                        operationResult.PrimaryRecords[0][PackageHeaderKey] = header;
                        result.Add(operationResult);
                    }
                    else
                    {
                        foreach (IgnoreCaseHashtable dataItem in item.PrimaryRecords)
                        {
                            OperationResponse operationResult = new OperationResponse();
                            operationResult.PrimaryRecords.Add(dataItem);
                            // Concatenating with an empty string turns a null FBarcode into an
                            // empty barcode instead of throwing.
                            operationResult.Barcode = dataItem["FBarcode"] + "";
                            operationResult.Category = StandardBarcode;
                            operationResult.PrimaryRecords[0][PackageHeaderKey] = header;
                            result.Add(operationResult);
                        }
                    }
                }
                else if (IsGeneralBarcode(item.Category))
                {
                    result.Add(item);
                }
            }

            return result;
        }

        /// <summary>
        /// Returns a copy, so callers can change the returned list without affecting the stored
        /// order or contents.
        /// </summary>
        public IList<OperationResponse> GetBarcodeContexts()
        {
            return new List<OperationResponse>(contextList);
        }

        /// <summary>
        /// Groups rows by the values of groupByKeys and adds up sumKeys per group, keeping
        /// first-seen group order. Example: rows {A:1,Q:2}, {A:1,Q:3}, {A:2,Q:5} grouped by A and
        /// summed on Q give {A:1,Q:5} and {A:2,Q:5}. A group's first sum value is stored as it
        /// came, and it becomes a float once a second row is added. With no group keys, comp stays
        /// false, so each row forms its own group.
        /// </summary>
        public static IList<IgnoreCaseHashtable> GroupSum(IEnumerable<IgnoreCaseHashtable> sumSource, IEnumerable<string> groupByKeys, string[] sumKeys)
        {
            List<string> keys = new List<string>(groupByKeys);
            List<IgnoreCaseHashtable> result = new List<IgnoreCaseHashtable>();
            foreach (var item in sumSource)
            {
                Dictionary<string, object> subData = new Dictionary<string, object>();
                foreach (var keyValuePair in item)
                {
                    string groupKey;
                    {
                        // The key is matched ignoring case but kept as the caller spelled it, so
                        // result rows use the caller's key names. The pair is copied to a local
                        // before the lambda captures it.
                        KeyValuePair<string, object> pair1 = keyValuePair; groupKey = keys.Find(x => x.Equals(pair1.Key, StringComparison.InvariantCultureIgnoreCase));
                    }
                    if (!string.IsNullOrEmpty(groupKey))
                    {
                        subData[groupKey] = item[groupKey];
                    }
                }
                int index = -1;
                foreach (var item2 in result)
                {
                    bool comp = false;
                    foreach (var key in keys)
                    {
                        // subData is a plain Dictionary, so each source row is expected to hold
                        // every group key; a missing key throws KeyNotFoundException here.
                        comp = DataEquals(item2[key], subData[key]);
                        if (!comp)
                        {
                            break;
                        }
                    }
                    if (comp)
                    {
                        //已经存在该组合
                        index = result.IndexOf(item2);
                        break;
                    }
                }
                if (index != -1)
                {
                    //已经存在改组合,直接取出
                    IgnoreCaseHashtable data = result[index];
                    foreach (var key in sumKeys)
                    {
                        // Convert.ToSingle turns null into 0 but throws InvalidCastException on
                        // DBNull, so sum fields must not be DBNull.
                        data[key] = Convert.ToSingle(data[key]) + Convert.ToSingle(item[key]);
                    }
                }
                else
                {
                    IgnoreCaseHashtable data = new IgnoreCaseHashtable(subData);
                    foreach (var key in sumKeys)
                    {
                        data[key] = item[key];
                    }
                    result.Add(data);
                }
            }
            return result;
        }

        /// <summary>
        /// Selects responses with the bitwise GetBarcodeContexts test and reads each one's row data
        /// under the current view mode. A package in head-only mode therefore adds its
        /// HelperRecord, not its items.
        /// </summary>
        public IList<IgnoreCaseHashtable> GroupSum(int category, string[] groupByKeys, string[] sumKeys)
        {
            IList<OperationResponse> list = GetBarcodeContexts(category);

            List<IgnoreCaseHashtable> temp = new List<IgnoreCaseHashtable>();
            foreach (var item in list)
            {
                temp.Add(GetRowData(item));
            }
            return GroupSum(temp, groupByKeys, sumKeys);
        }

        /// <summary>
        /// Works on the flattened list, so package contents are grouped per record, whatever the
        /// view mode.
        /// </summary>
        public IList<IgnoreCaseHashtable> StandardGroupSum(string[] groupByKeys, string[] sumKeys)
        {
            IList<OperationResponse> list = GetStandardBarcodes();

            List<IgnoreCaseHashtable> temp = new List<IgnoreCaseHashtable>();
            foreach (var item in list)
            {
                temp.Add(GetRowData(item));
            }
            return GroupSum(temp, groupByKeys, sumKeys);
        }

        /// <summary>
        /// Totals every sumKeys field over all standard records with no grouping; result[i] belongs
        /// to sumKeys[i]. Example: records with Q of 2 and 3 and sumKeys {"Q"} give {5}.
        /// </summary>
        public float[] StandardGroupSumAll(string[] sumKeys)
        {
            IEnumerable<OperationResponse> queryResult = GetStandardBarcodes();
            List<IgnoreCaseHashtable> source = new List<IgnoreCaseHashtable>();
            foreach (OperationResponse response in queryResult)
            {
                source.Add(GetRowData(response));
            }
            float[] sumValues = new float[sumKeys.Length];
            foreach (IgnoreCaseHashtable data in source)
            {
                for (int i = 0; i < sumKeys.Length; i++)
                {
                    sumValues[i] += Convert.ToSingle(data[sumKeys[i]]);
                }
            }
            return sumValues;
        }

        /// <summary>
        /// Sums the rows whose group-key values all equal the given ones; findValues[i] pairs with
        /// groupByKeys[i]. If findValues is shorter, the lookup in findPairs throws
        /// KeyNotFoundException. With no group keys, accept stays false and every total is 0.
        /// Example: groupByKeys {"A"}, findValues {1} and sumKeys {"Q"} over the rows above give
        /// {5}.
        /// </summary>
        public static float[] GroupSum(IEnumerable<IgnoreCaseHashtable> sumSource, string[] groupByKeys, object[] findValues, string[] sumKeys)
        {
            Dictionary<string, object> findPairs = new Dictionary<string, object>();
            for (int i = 0; i < findValues.Length; i++)
            {
                findPairs[groupByKeys[i]] = findValues[i];
            }

            float[] sumNums = new float[sumKeys.Length];
            for (int i = 0; i < sumNums.Length; i++)
            {
                sumNums[i] = 0;
            }

            foreach (IgnoreCaseHashtable item in sumSource)
            {
                bool accept = false;
                foreach (string key in groupByKeys)
                {
                    // Comparison goes through DataEquals, so a boxed int 1 does not match a long
                    // 1.
                    accept = DataEquals(item[key], findPairs[key]);
                    if (!accept)
                    {
                        break;
                    }
                }

                if (accept)
                {
                    for (int i = 0; i < sumKeys.Length; i++)
                    {
                        sumNums[i] += Convert.ToSingle(item[sumKeys[i]]);
                    }
                }
            }
            return sumNums;
        }

        /// <summary>
        /// Category filter version: the rows come from the bitwise category match, read under the
        /// current view mode.
        /// </summary>
        public float[] GroupSum(int category, string[] groupByKeys, object[] findValues, string[] sumKeys)
        {
            IList<OperationResponse> list = GetBarcodeContexts(category);

            List<IgnoreCaseHashtable> temp = new List<IgnoreCaseHashtable>();
            foreach (var item in list)
            {
                temp.Add(GetRowData(item));
            }

            return GroupSum(temp, groupByKeys, findValues, sumKeys);
        }

        /// <summary>
        /// Filter version over the flattened standard records, so package items are matched one by
        /// one.
        /// </summary>
        public float[] StandardGroupSum(string[] groupByKeys, object[] findValues, string[] sumKeys)
        {
            IList<OperationResponse> list = GetStandardBarcodes();

            List<IgnoreCaseHashtable> temp = new List<IgnoreCaseHashtable>();
            foreach (var item in list)
            {
                temp.Add(GetRowData(item));
            }
            return GroupSum(temp, groupByKeys, findValues, sumKeys);
        }

        /// <summary>
        /// 主动同步UpdateCenter的操作
        /// </summary>
        private void SyncFromBindListView2()
        {
            // First removes the responses collected by DeleteSelected or DeleteAll, which queues
            // their Delete operators. Current is not cleared during this step, because this
            // overload is called with isResetCurrent false.
            foreach (var var in _viewItemBarcodeContexts)
            {
                Remove(var.Value, false);
            }
            _viewItemBarcodeContexts.Clear();

            // With nothing queued there is no row work and no current change to apply.
            if (_updateCenter.Count == 0)
            {
                return;
            }

            bool isClearCurr = false;
            bool isClearData = false;
            #region 拷贝更改队列

            List<ItemUpdateOperator> tmpUpdateCenter = new List<ItemUpdateOperator>();

            while (_updateCenter.Count > 0)
            {
                ItemUpdateOperator item = _updateCenter.Dequeue();
                // Records whether the current context or current row data is being deleted, so
                // both can be cleared once the view matches the list.
                if (item.Status == UpdateStatus.Delete)
                {
                    if (object.ReferenceEquals(item.Response, CurrentBarcodeContext))
                    {
                        isClearCurr = true;
                    }
                    if (object.ReferenceEquals(GetRowData(item.Response), CurrentBarcodeData))
                    {
                        isClearData = true;
                    }
                }
                tmpUpdateCenter.Add(item);
                // Each operator is applied to the ListView as soon as it is dequeued, in the order
                // it was queued. For an Add this fills item.Item with the new row, which the
                // second pass records.
                item.OperateChange();
            }

            #endregion 拷贝更改队列

            foreach (ItemUpdateOperator item in tmpUpdateCenter)
            {
                switch (item.Status)
                {
                    case UpdateStatus.Add:
                        // Maps the response to the row just created; a later Update or Delete
                        // needs this mapping to find the row. Dictionary.Add throws
                        // ArgumentException if the response is already mapped.
                        _fastUpdateList.Add(item.Response, item.Item);
                        break;
                    case UpdateStatus.Delete:
                        _fastUpdateList.Remove(item.Response);
                        break;
                }
            }

            // Current is cleared only after the rows are gone, so change handlers see a view that
            // matches the list. Clearing the context also clears the data through its own path.
            // isClearData still matters when the data was picked from a detail row while the
            // context pointed elsewhere.
            if (isClearCurr)
            {
                SetCurrentBarcodeContext(null);
            }
            if (isClearData)
            {
                SetCurrentBarcodeData(null);
            }
        }

        /// <summary>
        /// Skips when nothing changed, and also while a RefreshUI handler is running, so a handler
        /// that calls back in does not recurse. IsChanged is cleared only at the end; if the sync
        /// or a handler throws, it stays set and the next call tries again.
        /// </summary>
        public void RefreshBindControlsUI()
        {
            if (!IsChanged)
            {
                return;
            }
            if (DisableRefreshUI)
            {
                return;
            }


            //主动更新
            //刷新界面
            if (_isBindListView)
            {
                SyncFromBindListView2();
            }
            if (RefreshUI != null)
            {
                // The previous value is restored in finally, so the guard is lifted even when a
                // handler throws.
                bool oldv = DisableRefreshUI;
                try
                {
                    DisableRefreshUI = true;
                    RefreshUI(this, EventArgs.Empty);
                }
                finally
                {
                    DisableRefreshUI = oldv;
                }
            }

            IsChanged = false;
        }


        /// <summary>
        /// Every added response, in add order. Presence tests use Equals, while the public getters
        /// hand out copies.
        /// </summary>
        private readonly List<OperationResponse> contextList = new List<OperationResponse>();

        /// <summary>
        /// Per-barcode CanUse state, looked up by barcode text ignoring case. Split children and
        /// their head copy each have their own entry.
        /// </summary>
        private readonly List<BarcodeCacheInfo> _currCacheList = new List<BarcodeCacheInfo>();

        /// <summary>
        /// Set only while RefreshUI handlers run, and used to block a nested refresh.
        /// </summary>
        private bool DisableRefreshUI;

        #region Changed
        private bool _isChanged;

        public bool IsChanged
        {
            get { return _isChanged; }
            private set { _isChanged = value; }
        }

        /// <summary>
        /// Only raises the flag; nothing reaches the ListView until RefreshBindControlsUI runs.
        /// </summary>
        public void SetModify()
        {
            IsChanged = true;
        }

        /// <summary>
        /// Call after editing a response's data in place, so that its row text is rebuilt at the
        /// next refresh.
        /// </summary>
        public void SetModifyData(OperationResponse response)
        {
            NotifyUpdate(response);
            SetModify();
        }
        public void SetModifyDatas(IEnumerable<OperationResponse> responses)
        {
            foreach (var item in responses)
            {
                NotifyUpdate(item);
            }
            SetModify();
        }
        #endregion Changed

        #region BindListView

        #region UpdateOperator
        /// <summary>
        /// 使用队列维护List控件的更新项
        /// </summary>
        private class ItemUpdateOperator
        {
            /// <summary>
            /// The row-building function is fixed at construction. Status, Response, BindControl
            /// and Item are set through the object initializer in AddUpdateOperator.
            /// </summary>
            public ItemUpdateOperator(Func<OperationResponse, ListViewItem> viewItemCreateFunc)
            {
                ViewItemCreateFunc = viewItemCreateFunc;
            }
            private UpdateStatus _status;
            public UpdateStatus Status
            {
                get { return _status; }
                set { _status = value; }
            }

            private OperationResponse _response;
            public OperationResponse Response
            {
                get { return _response; }
                set { _response = value; }
            }

            private ListViewItem _item;
            public ListViewItem Item
            {
                get { return _item; }
                set { _item = value; }
            }
            private Func<OperationResponse, ListViewItem> _viewItemCreateFunc;
            public Func<OperationResponse, ListViewItem> ViewItemCreateFunc
            {
                get { return _viewItemCreateFunc; }
                private set { _viewItemCreateFunc = value; }
            }
            private ListView _bindControl;
            public ListView BindControl
            {
                get { return _bindControl; }
                set { _bindControl = value; }
            }
            /// <summary>
            /// Add builds a new row, tags it with the response and keeps it in Item. Update builds
            /// a fresh row and copies only its texts into the existing row, so the fresh row must
            /// have at least as many subitems as the shown one, and the Tag and other properties
            /// are left as they were. Delete removes the stored row.
            /// </summary>
            public void OperateChange()
            {
                if (Status == UpdateStatus.Add)
                {
                    ListViewItem item = ViewItemCreateFunc(Response);
                    item.Tag = Response;
                    BindControl.Items.Add(item);
                    Item = item;
                }
                else if (Status == UpdateStatus.Update)
                {
                    ListViewItem item2 = ViewItemCreateFunc(Response);
                    Item.Text = item2.Text;
                    for (int i = 0; i < Item.SubItems.Count; i++)
                    {
                        Item.SubItems[i].Text = item2.SubItems[i].Text;
                    }
                }
                else if (Status == UpdateStatus.Delete)
                {
                    BindControl.Items.Remove(Item);
                }
            }
        }

        /// <summary>
        /// Operator kinds applied by OperateChange. Add and Delete also update _fastUpdateList
        /// during the sync.
        /// </summary>
        private enum UpdateStatus
        {
            Add,
            Update,
            Delete
        }
        #endregion UpdateOperator

        /// <summary>
        /// Set by BindBarcodeListView. When false, row operators are never queued and GetRowData
        /// treats packages as head-only.
        /// </summary>
        private bool _isBindListView;
        private ListViewBindInfo _listViewBindInfo;
        /// <summary>
        /// Guards the ItemCheck and ItemActivate handlers while ItemCheck changes other rows'
        /// Checked state.
        /// </summary>
        private bool _disableBindControlEvent;
        /// <summary>
        /// Rows and their responses waiting to be removed, collected by DeleteSelected or DeleteAll
        /// and used up at the next sync. The list is created only in BindBarcodeListView, so it is
        /// null until then.
        /// </summary>
        private List<KeyValuePair<ListViewItem, OperationResponse>> _viewItemBarcodeContexts;
        
        /// <summary>
        /// 需要外层逻辑定期调用RefreshUI来同步维护层的缓存列表信息
        /// </summary>
        private readonly Queue<ItemUpdateOperator> _updateCenter = new Queue<ItemUpdateOperator>();
        /// <summary>
        /// Maps each response that has been drawn to its row, so updates and deletes can reach it.
        /// Keys are matched with the response's Equals and GetHashCode.
        /// </summary>
        private readonly Dictionary<OperationResponse, ListViewItem> _fastUpdateList = new Dictionary<OperationResponse, ListViewItem>();

        public  ListViewBindInfo ViewBindInfo
        {get { return _listViewBindInfo; }}

        public void BindBarcodeListView(ListViewBindInfo listViewBindInfo)
        {
            BindBarcodeListView(listViewBindInfo, true);
        }
        /// <summary>
        /// Formats the control only when formatBindControl is true. ItemCheck grouping is hooked
        /// only in DeleteByGroupRows mode. Calling this again subscribes the handlers again and
        /// starts a new, empty pending-deletion list.
        /// </summary>
        public void BindBarcodeListView(ListViewBindInfo listViewBindInfo, bool formatBindControl)
        {

            _isBindListView = true;
            _listViewBindInfo = listViewBindInfo;

            _viewItemBarcodeContexts = new List<KeyValuePair<ListViewItem, OperationResponse>>();

            if (formatBindControl)
            {
                InitializeListView(listViewBindInfo.BindControl);
            }

            if (_listViewBindInfo.ItemDeleteMode == ViewItemDeleteMode.DeleteByGroupRows)
            {
                _listViewBindInfo.BindControl.ItemCheck += BindControl_ItemCheck;
            }

            _listViewBindInfo.BindControl.ItemActivate += BindControl_ItemActivate;
        }

        /// <summary>
        /// Check boxes are required because deletion works on checked rows. Two-click activation
        /// raises ItemActivate, which sets the current context or data.
        /// </summary>
        private static void InitializeListView(ListView listView)
        {
            listView.CheckBoxes = true;
            listView.View = View.Details;
            listView.FullRowSelect = true;
            listView.Activation = ItemActivation.TwoClick;
        }

        #region Delete

        public void DeleteSelected()
        {
            DeleteSelected(true);
        }

        /// <summary>
        /// Throws when no ListView is bound. Earlier pending deletions are flushed first, so a row
        /// is not collected twice. Only checked rows are collected, and each row's Tag must be an
        /// OperationResponse or the cast throws. With refreshNow false the rows stay visible until
        /// the next refresh.
        /// </summary>
        public void DeleteSelected(bool refreshNow)
        {
            if (!_isBindListView)
            {
                throw new Exception("只有在设置了BindBarcodeListView后才支持该操作");
            }
            if (_listViewBindInfo.BindControl.Items.Count == 0)
            {
                return;
            }
            List<ListViewItem> willDeletes = new List<ListViewItem>();
            if (_viewItemBarcodeContexts.Count > 0)
            {
                SyncFromBindListView2();
            }

            foreach (ListViewItem item in _listViewBindInfo.BindControl.Items)
            {
                if (item.Checked)
                {
                    willDeletes.Add(item);

                    _viewItemBarcodeContexts.Add(new KeyValuePair<ListViewItem, OperationResponse>(item, (OperationResponse)item.Tag));
                }
            }

            SetModify();
            if (refreshNow)
            {
                RefreshBindControlsUI();
            }
        }
        public void DeleteAll()
        {
            DeleteAll(true);
        }

        /// <summary>
        /// Same as DeleteSelected, but every row is collected whether it is checked or not.
        /// </summary>
        public void DeleteAll(bool refreshNow)
        {
            if (!_isBindListView)
            {
                throw new Exception("只有在设置了BindBarcodeListView后才支持该操作");
            }
            if (_listViewBindInfo.BindControl.Items.Count == 0)
            {
                return;
            }
            if (_viewItemBarcodeContexts.Count > 0)
            {
                SyncFromBindListView2();
            }

            foreach (ListViewItem item in _listViewBindInfo.BindControl.Items)
            {
                _viewItemBarcodeContexts.Add(new KeyValuePair<ListViewItem, OperationResponse>(item, (OperationResponse)item.Tag));
            }
            SetModify();
            if (refreshNow)
            {
                RefreshBindControlsUI();
            }
        }

        #endregion Delete

        #region Package

        /// <summary>
        /// Scans every row whose Tag is a response and keeps those that equalCond pairs with the
        /// given row's response. With IsSamePackage the given row itself is included, because it
        /// matches by reference.
        /// </summary>
        private IEnumerable<ListViewItem> GetSelectedGroup(ListViewItem currItem, Func<OperationResponse, OperationResponse, bool> equalCond)
        {
            OperationResponse currQueryBarcodeContext = (OperationResponse)currItem.Tag;
            List<ListViewItem> result = new List<ListViewItem>();
            foreach (ListViewItem item in _listViewBindInfo.BindControl.Items)
            {
                if (item.Tag is OperationResponse && equalCond(currQueryBarcodeContext, (OperationResponse)item.Tag))
                {
                    result.Add(item);
                }
            }
            return result;
        }

        /// <summary>
        /// The same reference always matches. Otherwise both rows must carry PackageHeaderKey with
        /// the same head object, so two plain barcodes never match, while children split from one
        /// Add always do.
        /// </summary>
        private bool IsSamePackage(OperationResponse e1, OperationResponse e2)
        {
            if (object.ReferenceEquals(e1, e2))
            {
                return true;
            }
            IgnoreCaseHashtable t1 = GetRowData(e1);
            IgnoreCaseHashtable t2 = GetRowData(e2);

            if (t1[PackageHeaderKey] == null || t2[PackageHeaderKey] == null)
            {
                return false;
            }

            return object.ReferenceEquals(t1[PackageHeaderKey], t2[PackageHeaderKey]);
        }
        /// <summary>
        /// Returns nothing when there is no current context, and just the current one unless
        /// packages are split and rows are deleted by group. Otherwise it returns every sibling row
        /// of the current one, itself included. If the current response has no row yet, for example
        /// while its Add is still queued, the list is empty.
        /// </summary>
        public IList<OperationResponse> GetCurrentSelectedGroups()
        {
            if (CurrentBarcodeContext == null)
            {
                return new List<OperationResponse>();
            }
            else if (!IsSplitPackage || _listViewBindInfo.ItemDeleteMode != ViewItemDeleteMode.DeleteByGroupRows)
            {
                return new List<OperationResponse>(new OperationResponse[] { CurrentBarcodeContext });
            }
            else
            {
                List<OperationResponse> result = new List<OperationResponse>();

                foreach (ListViewItem item in _listViewBindInfo.BindControl.Items)
                {
                    if (object.ReferenceEquals(item.Tag, CurrentBarcodeContext))
                    {
                        IEnumerable<ListViewItem> group = GetSelectedGroup(item, IsSamePackage);
                        foreach (ListViewItem item2 in group)
                        {
                            result.Add((OperationResponse)item2.Tag);
                        }

                        return result;
                    }
                }

                return new List<OperationResponse>();
            }
        }

        /// <summary>
        /// Changing other rows' Checked state raises ItemCheck again, so the guard stops nested
        /// handling. It is restored in finally. ItemCheck fires before the clicked row's state
        /// changes, so the new state is read from e.NewValue.
        /// </summary>
        private void BindControl_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (_disableBindControlEvent)
            {
                return;
            }
            bool oldv = _disableBindControlEvent;
            _disableBindControlEvent = true;
            try
            {

                ListView listView = (ListView)sender;
                ListViewItem item = listView.Items[e.Index];
                if (item.Tag == null)
                {
                    return;
                }
                if (item.Tag is OperationResponse)
                {
                    OperationResponse cItem = (OperationResponse)item.Tag;
                    if (IsGeneralPackage(cItem.Category))
                    {
                        // In head-only mode a package is a single row, so there are no siblings to
                        // check.
                        if (_listViewBindInfo.PackageShowMode == PackageShowMode.OnlyShowHead)
                        {
                            return;
                        }
                        else if (_listViewBindInfo.ItemDeleteMode == ViewItemDeleteMode.DeleteByGroupRows)
                        {
                            foreach (ListViewItem i in GetSelectedGroup(item, IsSamePackage))
                            {
                                i.Checked = (e.NewValue == CheckState.Checked);
                            }
                        }
                    }
                    else if (IsGeneralBarcode(cItem.Category))
                    {
                        // A standard barcode carrying a head link is a split child: all its
                        // siblings follow its check state, whatever the delete mode.
                        if (cItem.PrimaryRecords[0][PackageHeaderKey] != null)
                        {
                            {
                                foreach (ListViewItem i in GetSelectedGroup(item, IsSamePackage))
                                {
                                    i.Checked = (e.NewValue == CheckState.Checked);
                                }
                            }
                        }
                        return;
                    }
                }
                else if (item.Tag is IgnoreCaseHashtable)
                {
                    // Rows tagged with a bare record table are grouped only in ShowAllItems mode
                    // with group deletion. They are matched through the package that owns the
                    // table, found by reference.
                    if (_listViewBindInfo.PackageShowMode == PackageShowMode.ShowAllItems && _listViewBindInfo.ItemDeleteMode == ViewItemDeleteMode.DeleteByGroupRows)
                    {
                        {
                            IgnoreCaseHashtable cItem = (IgnoreCaseHashtable)item.Tag; OperationResponse cBarcodeContext = GetEntryDataParent(cItem);
                            foreach (ListViewItem ccItem in _listViewBindInfo.BindControl.Items)
                            {
                                if (!object.ReferenceEquals(ccItem, item) && ccItem.Tag is IgnoreCaseHashtable)
                                {
                                    OperationResponse cBarcodeContext2 = GetEntryDataParent((IgnoreCaseHashtable)ccItem.Tag);

                                    if (object.ReferenceEquals(cBarcodeContext2, cBarcodeContext))
                                    {
                                        ccItem.Checked = (e.NewValue == CheckState.Checked);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            finally
            {
                _disableBindControlEvent = oldv;
            }
        }

        /// <summary>
        /// The first selected row, in list order, becomes current. A row tagged with a record table
        /// changes only the current data. A row tagged with a response changes the context, which
        /// in turn updates the data. Nothing happens while the guard is set.
        /// </summary>
        private void BindControl_ItemActivate(object sender, EventArgs e)
        {
            if (_disableBindControlEvent)
            {
                return;
            }
            ListView listView = (ListView)sender;
            ListViewItem selectedItem = null;
            foreach (ListViewItem item in listView.Items)
            {
                if (item.Selected)
                {
                    selectedItem = item;
                    break;
                }
            }
            if (selectedItem != null)
            {
                if (selectedItem.Tag is IgnoreCaseHashtable)
                {
                    SetCurrentBarcodeData((IgnoreCaseHashtable)selectedItem.Tag);
                }
                else
                {
                    OperationResponse response = (OperationResponse)selectedItem.Tag;
                    SetCurrentBarcodeContext(response);
                }
            }
        }
        /// <summary>
        /// Searches responses that carry the package bit for one that owns the table by reference,
        /// either among its primary records or as its HelperRecord. Throws when no package owns it.
        /// </summary>
        private OperationResponse GetEntryDataParent(IgnoreCaseHashtable entryData)
        {
            IList<OperationResponse> list = GetBarcodeContexts(StandardPackage);
            foreach (OperationResponse item in list)
            {
                foreach (IgnoreCaseHashtable item2 in item.PrimaryRecords)
                {
                    if (object.ReferenceEquals(item2, entryData))
                    {
                        return item;

                    }
                }
                if (object.ReferenceEquals(item.HelperRecord, entryData))
                {
                    return item;
                }
            }

            throw new Exception("列表项的Tag属性值异常,不能找到对应的QueryBarcodeContext");
        }

        #endregion Package

        /// <summary>
        /// Only the container and deducted values of FBarcodeType count. The value must be a boxed int, or the
        /// cast throws.
        /// </summary>
        public static bool IsBarcodeContainer(IgnoreCaseHashtable barcodeData)
        {
            // A null or DBNull field returns false before the cast is reached.
            return barcodeData["FBarcodeType"] != null &&
                barcodeData["FBarcodeType"] != DBNull.Value &&
                ((int)barcodeData["FBarcodeType"] == BarcodeType.Container ||
                    (int)barcodeData["FBarcodeType"] == BarcodeType.Deducted);
        }
        #endregion BindListView

        #region Category Helper
        /// <summary>
        /// True when either the standard or the package bit is set. Example: 0x2 gives false and
        /// 0x5 gives true.
        /// </summary>
        public static bool IsGeneralBarcode(int category)
        {
            return (category & StandardBarcode) == StandardBarcode ||
                (category & StandardPackage) == StandardPackage;
        }
        public static bool IsStandardBarcode(int category)
        {
            return (category & StandardBarcode) == StandardBarcode;
        }
        public static bool IsGeneralPackage(int category)
        {
            return (category & StandardPackage) == StandardPackage;
        }

        /// <summary>
        /// Only checks the two-letter prefix, ignoring case. A null barcode throws
        /// NullReferenceException.
        /// </summary>
        public static bool IsPackageBarcode(string barcode)
        {
            return barcode.StartsWith("BZ", StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Returns a new array on each call, ready to pass as params. Count matches these values
        /// exactly, while GetBarcodeContexts also matches responses with extra bits.
        /// </summary>
        public static int[] GetStandardCategoryGroup()
        {
            return new int[] { StandardBarcode, StandardPackage };
        }
        #endregion Category Helper

        /// <summary>
        /// null equals only null and DBNull equals only DBNull, so the two never equal each other.
        /// Other values use value1.Equals, so a boxed int 1 and a long 1 compare as different.
        /// </summary>
        public static bool DataEquals(object value1, object value2)
        {
            if (value1 == null || value1 == DBNull.Value)
            {
                if (value1 != DBNull.Value)
                {
                    return value2 == null;
                }
                return value2 == DBNull.Value;
            }
            else
            {
                return value1.Equals(value2);
            }
        }
        #endregion Method
    }
}
