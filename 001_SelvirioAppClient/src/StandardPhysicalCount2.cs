/*
 * Runs a stock-count screen that tallies scanned barcodes against the book quantities of a chosen
 * count sheet. SetPyhcial must run first, since OnBarcodeTigger rejects scans until it has stored
 * the sheet. Controller add and remove events, and location changes, queue UpdateDescription
 * records in updateList. OnRefreshUI drains that queue into the counted column of lstPyhDetail,
 * and updateBind remembers which row each barcode was counted into so a later remove or move can
 * subtract from it. btnSubmit groups the collected barcodes by warehouse and position code and
 * commits them with a header built from the bill, and OnReset clears all of this shared state.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Selvirio.Business.Terminals;
using Selvirio.UI;
using Selvirio.Device;
using Furious.Common;
using Selvirio.UI.UtilsForm;
using Selvirio.Business;
using Selvirio.K3ErpBusiness;
using System.Collections;

using ColumnInfo = Selvirio.Business.Terminals.ColumnInfo;

namespace Selvirio.AppClient
{
    public partial class StandardPhysicalCount2 : ScmBarcodeBillChildForm
    {
        #region field

        private const string PyhscialQuerySql = @"Select a.* From (
                                                    Select rtrim(t12.fname) as fstockname,t1.FStockID,t1.FItemID,t11.FName as FSPName, t2.FNumber as FItemNumber,
                                                    t2.FName as FItemName,t1.FBatchNo ,t1.FMtoNo,t1.FKFDate,t1.FKFPeriod,t1.FStockPlaceID as FSPID,
                                                    t3.FName AS FUnitName,cast((cast((t1.FAuxQty+t1.FAdjQty) as  decimal(28,15) )*cast(t4.FCoefficient as decimal(28,15))) as decimal(28,10)) as FQty,
                                                    FOverQty=Case When t1.FMinus>0 Then t1.FMinus when t4.FCoefficient=0 then t1.FMinus Else Null End,
                                                    FDownQty=Case When t1.FMinus<0 Then -t1.FMinus  when t4.FCoefficient=0 then -t1.FMinus Else Null End,
                                                    t1.FUnitID,
                                                    t4.FName as FCUUnitName,FCUUnitQty=(t1.FAuxQty+t1.FAdjQty),t13.FName as FAuxPropName, 
                                                    t1.FAdjQty,
                                                    t12.fnumber as FStockNumber,t11.fnumber as FSPNumber,t13.FNumber as FAuxPropNumber,t1.FAuxPropID
                                                    From ICInvBackup t1 inner join t_ICItem t2 on t1.FItemID=t2.FItemID
                                                    left join t_MeasureUnit t3 on t2.FUnitID=t3.FItemID
                                                    left join t_MeasureUnit t4 on t1.funitid=t4.FItemID
                                                    left join t_MeasureUnit t5 on t2.FSecUnitID=t5.FItemID
                                                    left join t_StockPlace t11 on t1.FStockPlaceID=t11.FSPID
                                                    left join t_Stock t12 on t1.FStockID=t12.fitemid
                                                    left join t_AuxItem t13 on t1.FAuxPropID=t13.fitemid
                                                    Where 1=1 And t2.FDeleted<>1 
                                                     And t1.FInterID=@FInterID
                                                    ) as a 
                                                     where 1=1 and 1=1
                                                     order by FStockName Desc,FSPName";

        /// <summary>
        /// Pending add (1) and remove (2) events, filled by the controller handlers and by location
        /// scans. OnRefreshUI consumes them in FIFO order, so a remove queued before an add is
        /// applied first.
        /// </summary>
        private readonly System.Collections.Generic.Queue<UpdateDescription> updateList = new System.Collections.Generic.Queue<UpdateDescription>();
        /// <summary>
        /// Maps each counted barcode response to the lstPyhDetail row its quantity was added to. A
        /// remove or move consults it, and only barcodes present here are subtracted.
        /// </summary>
        private readonly System.Collections.Generic.Dictionary<OperationResponse, ListViewItem> updateBind = new System.Collections.Generic.Dictionary<OperationResponse, ListViewItem>();

        /// <summary>
        /// The selected count sheet header. It is set in SetPyhcial and nulled in OnReset, and
        /// OnBarcodeTigger uses it as the gate for accepting scans.
        /// </summary>
        private Furious.Common.IgnoreCaseHashtable _selectPyhscial;
        /// <summary>
        /// Rows created by OnRefreshUI for item and location combinations that were not on the
        /// loaded sheet. Only these rows are dropped when their counted quantity returns to zero.
        /// </summary>
        private readonly System.Collections.Generic.List<ListViewItem> outWithpyhsicalBill = new System.Collections.Generic.List<ListViewItem>();

        /// <summary>
        /// Wraps lstPyhDetail. Every sheet row and every extra row is added, updated and removed
        /// through it, and GetSummaryMode is its per-row classifier.
        /// </summary>
        private ListViewFormatter sortViewFormatter = new ListViewFormatter();

        /// <summary>
        /// Key of the quantity being counted. On sheet rows it is the book quantity, and on barcode
        /// rows it is the quantity a scan contributes.
        /// </summary>
        private const string physicalDetailQty = "FQty";
        /// <summary>
        /// Key under which each sheet row's Tag keeps the running counted total, which is compared
        /// against FQty.
        /// </summary>
        private const string physicalDetailHasInputQty = "HasInputQty";
        /// <summary>
        /// Index 9 is the tenth lstPyhDetail column, the counted quantity.
        /// </summary>
        private const int qtyColumnIndex = 9;

        /// <summary>
        /// Barcode lookup used for standard barcodes. Rows whose FStatus is 99 are excluded, and a
        /// null status counts as 0, so those rows are kept.
        /// </summary>
        private const string standardBarcodeQuery = @"SELECT 
                                                barcode.FStatus,
                                                barcode.FBarcodeType,
                                                barcode.FBarcode,
                                                barcode.FRowID,
                                                barcode.FItemID,
                                                item.FName AS FItemName,
                                                item.FNumber AS FItemNumber,
                                                barcode.FBatchNo,
                                                barcode.FKFDate,
                                                barcode.FKFPeriod,
                                                barcode.FQty,
                                                barcode.FAuxQty,
                                                barcode.FAuxClassID,
                                                barcode.FAuxPropID,
                                                ISNULL(auxItem.FName,'') AS FAuxPropName,
                                                ISNULL(auxItem.FNumber,'') AS FAuxPropNumber,
                                                barcode.FStockID,
                                                stock.FName AS FStockName,
                                                stock.FNumber AS FStockNumber,
                                                barcode.FSPID,
                                                sp.FName AS FSPName,
                                                sp.FNumber AS FSPNumber,
                                                barcode.FUnitID,
                                                unit.FName AS FUnitName,
                                                unit.FNumber AS FUnitNumber
                                                FROM t_melnomex_barcode barcode
                                                LEFT JOIN dbo.t_ICItem item ON barcode.FItemID = item.FItemID
                                                LEFT JOIN dbo.t_AuxItem auxItem ON barcode.FAuxPropID = auxItem.FItemID AND barcode.FAuxClassID = auxItem.FItemClassID
                                                LEFT JOIN dbo.t_Stock stock ON barcode.FStockID = stock.FItemID
                                                LEFT JOIN dbo.t_StockPlace sp ON barcode.FSPID = sp.FSPID
                                                LEFT JOIN dbo.t_MeasureUnit unit ON barcode.FUnitID = unit.FMeasureUnitID
                                                WHERE ISNULL(barcode.FStatus,0) <>99__##__barcode.FBarcode";

        /// <summary>
        /// Package barcode lookup. It takes quantity and batch from the package's condition fields,
        /// with the quantity defaulting to 0. It fixes the aux property to 0 with empty names,
        /// FKFDate to NULL, FKFPeriod to 0 and FIsPackage to 1.
        /// </summary>
        private const string packageBarcodeQuery = @"select u.FRowID,u.FBarcode,u.FBarcodeType, isnull(u.FConditionQty,0) as FQty,isnull(u.FConditionQty,0) as FAuxQty,u.FConditionBatchNo as FBatchNo,
                                                                            u.FConditionItemID as FItemID,
                                                                            item.FName as FItemName,
                                                                            item.FNumber as FItemNumber,
                                                                            0 as FAuxPropId,
                                                                            '' As FAuxPropNumber,
                                                                            '' As FAuxPropName,
                                                                            NULL as FKFDate,
                                                                            0 as FKFPeriod,
                                                                            1 as FIsPackage
                                                                            from t_melnomex_package u
                                                                            left join t_ICItem item on item.FItemID=u.FConditionItemID __##__u.FBarcode";
        #endregion

        #region .ctor()
        public StandardPhysicalCount2()
        {
            this.InitializeComponent();
        }
        #endregion

        #region base

        protected override bool UseStandardBarcodeConfig
        {
            get
            {
                return true;
            }
        }

        protected override bool UsePackageBarcodeConfig
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Repeat scans follow the checkbox. btnSubmit uses the same value to merge repeated
        /// barcodes within a group instead of listing each scan.
        /// </summary>
        protected override bool CanScanExistsBarcode
        {
            get
            {
                return this.chkCanRepeat.Checked;
            }
        }

        protected override void OnInitialization()
        {
            base.OnInitialization();
            // Both radio handlers write IsOffline, so switching mode fires both and each leaves
            // the same value.
            this.rdoOffline.CheckedChanged += (sender, e) => base.IsOffline = this.rdoOffline.Checked;

            this.rdoOnLine.CheckedChanged += (sender, e) => base.IsOffline = !this.rdoOnLine.Checked;
            // The IdKey values set below are what IsComparePhycialDetailData reads through
            // StockControl and StockPlaceControl to match FStockID and FSPID.
            this.StockControl = this.txtStock;
            this.StockPlaceControl = this.txtSP;
            this.txtStock.FocusCaptionKey = "FStockNumber";
            this.txtStock.LostFocusCaptionKey = "FStockName";
            this.txtStock.IdKey = "FStockID";
            this.txtSP.FocusCaptionKey = "FSPNumber";
            this.txtSP.LostFocusCaptionKey = "FSPName";
            this.txtSP.IdKey = "FSPID";

            // CreateBill is the factory BillManager calls for each barcode. It attaches the
            // barcode as an entry of the current bill.
            this.BillManager.Initialize(this.BarcodeController, this.CreateBill);

            this.chkSP.CheckStateChanged += this.chkSP_CheckStateChanged;
            this.BarcodeController.BindBarcodeListView(new ListViewBindInfo(lstBarcodes, CreateBarcodeViewItem, PackageShowMode.Table, ViewItemDeleteMode.Single));
            this.BarcodeController.CurrentBarcodeDataChanged += this.BarcodeController_CurrentBarcodeDataChanged;
            this.BarcodeController.AfterRemoveBarcode += this.BarcodeController_AfterRemoveBarcode;
            this.BarcodeController.AfterAddbarcode += this.BarcodeController_AfterAddbarcode;
            this.lnkStock.Click += this.lnkStock_Click;

            // The `as bool?` cast yields null for a missing or non-bool setting. That case falls
            // to the else branch, which stores false.
            System.Nullable<bool> canEditQty = base.SystemParameterManager.GetSystemConfig(base.CurrentFunctionalInfo.Key, "CanEditQuality") as System.Nullable<bool>;
            if (canEditQty != null && canEditQty.Value)
            {
                var bindContext = new BarcodeBindContext(this.txtQty, "Text", typeof(string), "FAuxQty", typeof(float));
                // After a successful edit of FAuxQty on an entity barcode, FQty is recomputed in
                // base units. For example, FAuxQty 4 with FUnitCoefficient 6 gives FQty 24.
                bindContext.SucceedUpdateValue += x => { if (this.BarcodeController.CurrentBarcodeContext.Category == BarcodeCategory.Entity) { var data = this.BarcodeController.CurrentBarcodeData; data[physicalDetailQty] = Convert.ToSingle(data["FAuxQty"]) * Convert.ToSingle(data["FUnitCoefficient"]); } };
                // The predicate returns false when there is no current barcode, when the form is
                // offline, or when the current barcode's category has the Package bit set. It
                // returns true only for an online non-package barcode.
                this.RegisterBind(bindContext, true, x => { if (this.BarcodeController.CurrentBarcodeContext == null) { return false; } if (this.IsOffline) { return false; } else { return (this.BarcodeController.CurrentBarcodeContext.Category & BarcodeCategory.Package) == 0; } });
            }
            else
            {
                base.SystemParameterManager.SaveSystemConfig(base.CurrentFunctionalInfo.Key, "CanEditQuality", false);
            }

            this.rdoSubmitStandard.CheckedChanged += this.rdoSubmit_CheckedChanged;
            this.rdoSubmitAdd.CheckedChanged += this.rdoSubmit_CheckedChanged;

            // On focus the whole quantity text is selected so that typing replaces it; an empty
            // box is left alone.
            this.txtQty.GotFocus += (sender, e) =>
            {
                if (string.IsNullOrEmpty(this.txtQty.Text))
                {
                    return;
                }
                this.txtQty.SelectionStart = 0;
                this.txtQty.SelectionLength = this.txtQty.Text.Length;
            };

            this.btnDeleteCurr.Click += (sender, e) =>
            {
                this.BarcodeController.DeleteSelected(true);
            };

            this.btnSelectAll.Click += (sender, e) =>
            {
                foreach (ListViewItem viewItem in this.lstBarcodes.Items)
                {
                    viewItem.Checked = true;
                }
            };

            this.btnCancelSelect.Click += (sender, e) =>
            {
                foreach (ListViewItem viewItem in this.lstBarcodes.Items)
                {
                    if (viewItem.Checked)
                    {
                        viewItem.Checked = false;
                    }
                }
            };
            this.btnCancel.Click += BtnCancelClick;

            // GetSummaryMode classifies each row: 1 while the counted total is below FQty, 2 once
            // it reaches it.
            this.sortViewFormatter.InitializeHelper(this.lstPyhDetail, GetSummaryMode);
            this.chkNoPlate.CheckStateChanged += (sender, e) =>
            {
                int oldCurrentMode = this.sortViewFormatter.CurrentMode;
                // Checking the box sets mode 1, the value GetSummaryMode gives rows still short of
                // their book quantity; unchecking sets int.MaxValue. The summary is refreshed only
                // when the mode actually changes.
                this.sortViewFormatter.CurrentMode = this.chkNoPlate.Checked ? 1 : int.MaxValue;
                if (oldCurrentMode != this.sortViewFormatter.CurrentMode)
                {
                    this.sortViewFormatter.RefreshSummary();
                }
            };
        }

        /// <summary>
        /// Decides whether a sheet row matches a scanned entry. FItemID, FBatchNo, FKFDate,
        /// FKFPeriod and FAuxPropId must all be equal, and the stock and stock place IDs of the
        /// entry must also match the row's FStockID and FSPID.
        /// </summary>
        private bool IsComparePhycialDetailData(BillEntryContext entryContext, IgnoreCaseHashtable phycialDetailData)
        {
            var currData = this.BarcodeController.GetRowData(entryContext.BarcodeData);
            System.Collections.Generic.Dictionary<string, string> compare = new System.Collections.Generic.Dictionary<string, string>() { { "FItemID", "FItemID" }, { "FBatchNo", "FBatchNo" }, { "FKFDate", "FKFDate" }, { "FKFPeriod", "FKFPeriod" }, { "FAuxPropId", "FAuxPropId" } };
            // Null and DBNull count as the same empty value, so a row with no batch matches a
            // barcode with no batch.
            System.Func<object, bool> isEmpty = left => { if (left == null || left == DBNull.Value) return true; return false; };
            System.Func<object, object, bool> equals = (left, right) =>
            {
                if (object.ReferenceEquals(left, right))
                    return true;
                if (isEmpty(left) && isEmpty(right))
                    return true;
                // Strings are compared case-insensitively. Other values go through object.Equals,
                // so their boxed types must agree; for example an int 5 does not equal a decimal
                // 5.
                if (left is string)
                    return string.Equals(Convert.ToString(left), Convert.ToString(right), StringComparison.CurrentCultureIgnoreCase);
                return object.Equals(left, right);
            };

            foreach (var item in compare)
            {
                if (!equals(phycialDetailData[item.Key], currData[item.Value]))
                {
                    return false;
                }
            }

            // This compares the row's stock and place IDs with the entry's location records, read
            // through the id keys of the two location controls.
            if (equals(phycialDetailData["FStockID"], this.BarcodeController.GetRowData(entryContext.StockData)[this.StockControl.IdKey]) && (equals(phycialDetailData["FSPID"], this.BarcodeController.GetRowData(entryContext.StockPlaceData)[this.StockPlaceControl.IdKey])))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Scans every row in list order and returns the first one that matches. A null result
        /// makes OnRefreshUI create a new row.
        /// </summary>
        private ListViewItem GetUpdateViewItem(BillEntryContext currData)
        {
            ListViewItem lastRecord = null;
            try
            {
                foreach (ListViewItem item in this.sortViewFormatter.AllItems)
                {
                    lastRecord = item;
                    if (this.IsComparePhycialDetailData(currData, item.Tag as IgnoreCaseHashtable))
                    {
                        return item;
                    }
                }
            }
            catch (Exception)
            {
                // An exception from a malformed Tag is logged with the index of the last row
                // reached, and the lookup then reports no match.
                this.Logger.Error(lastRecord != null ? lastRecord.Index : 0);
                return null;
            }
            return null;
        }

        /// <summary>
        /// A row is classed 1 while its counted total is below FQty and 2 otherwise. For example,
        /// counted 3 against FQty 5 gives 1, and counted 5 gives 2. A missing counted key is seeded
        /// with 0 first.
        /// </summary>
        private int GetSummaryMode(ListViewItem viewItem)
        {
            var physicalDetailData = (viewItem.Tag as IgnoreCaseHashtable);
            if (!physicalDetailData.ContainsKey(physicalDetailHasInputQty))
            {
                physicalDetailData[physicalDetailHasInputQty] = 0;
            }
            var questQty = TerminalRecords.GetRecordFloatValue(physicalDetailData, physicalDetailQty);
            if (TerminalRecords.GetRecordFloatValue(physicalDetailData, physicalDetailHasInputQty).CompareTo(questQty) < 0)
            {
                return 1;
            }
            else
            {
                return 2;
            }
        }

        /// <summary>
        /// Closes the form only if the user confirms the prompt.
        /// </summary>
        private void BtnCancelClick(object sender, EventArgs e)
        {
            if (LtMessageBox.MessageQuestion("您确定要退出盘点功能吗？"))
            {
                this.Close();
            }
        }

        /// <summary>
        /// The three clear checkboxes are enabled only in standard-replace mode; in accumulate mode
        /// they stay visible but disabled.
        /// </summary>
        private void rdoSubmit_CheckedChanged(object sender, EventArgs e)
        {
            bool flag = this.rdoSubmitStandard.Checked;
            this.chkItem.Enabled = this.chkSP.Enabled = this.chkStock.Enabled = flag;
        }

        /// <summary>
        /// Manual location pick, which does nothing offline. It builds a Location response from the
        /// chosen warehouse and place and feeds it through the same handler as a scanned barcode.
        /// </summary>
        private void lnkStock_Click(object sender, EventArgs e)
        {
            if (this.IsOffline)
            {
                return;
            }
            var selectData = new SelectDataInfo();
            selectData.CanMultiSelects = false;
            selectData.CanSearchRecords = true;
            selectData.SearchKey = "st.FNumber";
            selectData.SearchTitle = "仓库编码";
            // The list opens pre-filled with the first 50 stock and place pairs that the query
            // returns.
            selectData.InitializeRecords.AddRange(DbInstance.ExecuteDbRecords("select top 50 st.FItemID as FStockID,st.FName as FStockName,st.FNumber as FStockNumber,sp.FSPID,sp.FName as FSPName,sp.FNumber as FSPNumber,st.FIsStockMgr as FStockIsStockMgr,st.FIsStockMgr from t_Stock st left join t_StockPlace sp on st.FSPGroupID=sp.FSPGroupID"));

            selectData.ListViewColumns.Add(new ColumnInfo() { ColumnName = "FStockNumber", ColumnTitle = "仓库代码" });
            selectData.ListViewColumns.Add(new ColumnInfo() { ColumnName = "FStockName", ColumnTitle = "仓库名称" });
            selectData.ListViewColumns.Add(new ColumnInfo() { ColumnName = "FSPNumber", ColumnTitle = "仓位代码" });
            selectData.ListViewColumns.Add(new ColumnInfo() { ColumnName = "FSPName", ColumnTitle = "仓位名称" });

            selectData.Handler = (string[] skey, string critical) =>
            {
                var searchParamter = new IgnoreCaseHashtable();
                searchParamter["@SearchKey"] = skey[0] ?? string.Empty;
                // Search matches codes that end with the typed key, because the pattern is '%' +
                // key. For example, "01" matches "A01" but not "01A".
                var list = this.DbInstance.ExecuteDbRecords("select st.FItemID as FStockID,st.FName as FStockName,st.FNumber as FStockNumber,sp.FSPID,sp.FName as FSPName,sp.FNumber as FSPNumber,st.FIsStockMgr as FStockIsStockMgr,st.FIsStockMgr from t_Stock st left join t_StockPlace sp on st.FSPGroupID=sp.FSPGroupID" + " where st.FNumber like '%' + @SearchKey or sp.FNumber like '%' + @SearchKey", searchParamter);
                return list;
            };
            var selectItems = SearchForm.ShowSearchForm(selectData);
            if (selectItems == null || selectItems.Count <= 0)
            {
                return;
            }
            var record = selectItems[0];
            var response = new OperationResponse();
            response.Category = Selvirio.Business.BarcodeCategory.Location;
            // The synthetic barcode text carries both codes, so the result has the form CK<stock
            // number>|CW<place number>.
            response.Barcode = string.Format("CK{0}|CW{1}", record["FStockNumber"], record["FSPNumber"]);
            response.PrimaryRecords.Add(record);
            // The pick is added to the controller and the UI refreshed only if the handler accepts
            // it as a scan from the virtual device.
            if (this.OnBarcodeHandler(this.VirtualBarcodeDevice, response))
            {
                this.BarcodeController.SetModify();
                this.BarcodeController.Add(response);
                this.OnRefreshUI();
            }
        }

        /// <summary>
        /// Checking the place option also checks the stock option. Unchecking it leaves the stock
        /// option unchanged.
        /// </summary>
        private void chkSP_CheckStateChanged(object sender, EventArgs e)
        {
            if (this.chkSP.Checked)
            {
                this.chkStock.Checked = true;
            }
        }

        /// <summary>
        /// Picks a count sheet. When a bill already exists, the user must confirm before the reset.
        /// </summary>
        private void btnFind_Click(object sender, EventArgs e)
        {
            if (this.BillManager.CurrentBill != null)
            {
                if (!LtMessageBox.MessageQuestion("是否要进行重置信息"))
                {
                    return;
                }
            }
            // Reset puts the screen back online and empties the sheet number; offline, the mode and typed number stay.
            bool offline = this.IsOffline;
            string physicalNo = this.txtPhysicalNo.Text;
            this.Reset();
            if (offline)
            {
                this.rdoOffline.Checked = true;
                this.txtPhysicalNo.Text = physicalNo;
            }
            if (!this.IsOffline)
            {
                // Online, the sheet comes from a search dialog, which is set topmost on WinCE;
                // cancelling or picking nothing leaves the form reset.
                PhysicalNoSearch common = new PhysicalNoSearch();
                if (Environment.OSVersion.Platform == PlatformID.WinCE)
                {
                    common.TopMost = true;
                }
                if (common.ShowDialog() == DialogResult.OK)
                {
                    var pyhcial = common.SelectedPyhcial;
                    if (pyhcial == null)
                    {
                        return;
                    }
                    this.SetPyhcial(pyhcial);
                }
            }
            else
            {
                // Offline, the typed number is used as both FID and FProcessID after confirmation;
                // an empty box does nothing.
                if (string.IsNullOrEmpty(this.txtPhysicalNo.Text))
                {
                    return;
                }
                if (LtMessageBox.MessageQuestion(string.Format("是否以盘点单:{0} 号作为盘点依据", this.txtPhysicalNo.Text)))
                {
                    var pyhcial = new IgnoreCaseHashtable();
                    pyhcial["FID"] = this.txtPhysicalNo.Text;
                    pyhcial["FProcessID"] = this.txtPhysicalNo.Text;
                    this.SetPyhcial(pyhcial);
                }
            }
        }

        /// <summary>
        /// Builds one commit request from the bill header and the scanned barcodes. On success it
        /// resets the form; on any error it keeps the data for another try.
        /// </summary>
        private void btnSubmit_Click(object sender, EventArgs e)
        {
            if (!this.InputValid())
            {
                return;
            }

            var submitData = this.BillManager.GetSubmitData(new string[0], new[] { "FBarcode", "_@WarehouseCode", "_@PositionsCode" }, new[] { physicalDetailQty });
            var primaryHelper = new IgnoreCaseHashtable();

            // The header copies every bill field except _@SourceBillData, the sheet detail rows
            // that SetPyhcial stored.
            foreach (var item in this.BillManager.CurrentBill.BillData)
            {
                if (item.Key.Equals("_@SourceBillData"))
                {
                    continue;
                }
                primaryHelper[item.Key] = item.Value;
            }

            // Bit flags taken from the three checkboxes: item 0x01, stock 0x02, place 0x04. For
            // example, item and place checked gives 0x05.
            int clearStatus = 0;
            if (this.chkItem.Checked)
            {
                clearStatus |= 0x01;
            }

            if (this.chkStock.Checked)
            {
                clearStatus |= 0x02;
            }

            if (this.chkSP.Checked)
            {
                clearStatus |= 0x04;
            }
            primaryHelper["FClearStatus"] = clearStatus;
            primaryHelper["FIsOffline"] = this.rdoOffline.Checked;
            primaryHelper["FSubmitStatus"] = GetCurrentSubmitStatus();
            // Offline, FProcess is set from FProcessID. SetPyhcial set it from FID, and offline
            // both hold the typed number.
            if (this.rdoOffline.Checked)
            {
                primaryHelper["FProcess"] = primaryHelper["FProcessID"];
            }

            var processNameKey = string.Format("{0}", primaryHelper["FProcessID"]);


            var submitSuperHelperRecords = new List<IgnoreCaseHashtable>();
            // Entries are grouped by warehouse and position code, compared case-insensitively.
            // Each group keeps its own list of barcode rows.
            foreach (var main in submitData.SubmitBill[0].Entrys)
            {
                var superDetailHelper = submitSuperHelperRecords.Find(x => ((string)x["FStock"]).Equals(main.WarehouseCode, StringComparison.CurrentCultureIgnoreCase) && ((string)x["FSP"]).Equals(main.PositionsCode, StringComparison.CurrentCultureIgnoreCase));
                if (superDetailHelper == null)
                {
                    superDetailHelper = new IgnoreCaseHashtable();
                    superDetailHelper["FStock"] = main.WarehouseCode;
                    superDetailHelper["FSP"] = main.PositionsCode;
                    var barcodeTable = new List<IgnoreCaseHashtable>();
                    superDetailHelper["FBarcode"] = barcodeTable;
                    submitSuperHelperRecords.Add(superDetailHelper);
                }
                var multDetailBarcodeSource = (List<IgnoreCaseHashtable>)superDetailHelper["FBarcode"];
                var multiSubmitData = (IList<SubmitBarcodeDescription>)BarcodeViewController.GetResponseRowData(main.BarcodeContext)["__@GroupBarcodeList"];
                foreach (var multiBarcode in multiSubmitData)
                {
                    IgnoreCaseHashtable detailHelper = null;
                    // With repeats allowed, a barcode already in the group is reused, so its
                    // quantities add up. For example, two scans of one barcode with 5 each give a
                    // single row of 10, and without repeats the result is two rows of 5.
                    if (this.CanScanExistsBarcode)
                    {
                        detailHelper = multDetailBarcodeSource.Find(x => ((string)x["FBarcode"]).Equals(multiBarcode.Barcode));
                    }
                    if (detailHelper == null)
                    {
                        detailHelper = new IgnoreCaseHashtable();
                        detailHelper[physicalDetailQty] = 0;
                        multDetailBarcodeSource.Add(detailHelper);
                    }
                    detailHelper["FBarcode"] = multiBarcode.Barcode;
                    detailHelper["FIsPackage"] = BarcodeViewController.IsGeneralPackage(multiBarcode.Category);
                    // Quantities are summed only online and only for non-package barcodes, so
                    // offline and package rows keep FQty 0.
                    if (!this.rdoOffline.Checked && !(bool)detailHelper["FIsPackage"])
                    {
                        detailHelper[physicalDetailQty] = Convert.ToSingle(detailHelper[physicalDetailQty]) + multiBarcode.SubmitQuantity;
                    }
                }
            }
            var linkRule = new BillLink { DestBillKey = "1000", SourceBillKey = "1000" };
            try
            {
                var request = new CommitRequest();
                request.HelperRecords.Add(primaryHelper);
                foreach (var item in submitSuperHelperRecords)
                {
                    request.PrimaryRecords.Add(item);
                }
                var response = ErpAdapter.Commit(this.AuthInfo, linkRule, request);
                if (response.ErrorCode != 0)
                {
                    LtMessageBox.MessageError(response.ErrorMessage);
                    return;
                }
                LtMessageBox.MessageInfo(string.Format("盘点单:{0}提交成功!", processNameKey));
            }
            catch (Exception ex)
            {
                this.Logger.Error(ex);
                LtMessageBox.MessageError(ex.Message);
                return;
            }
            this.Reset();
        }

        /// <summary>
        /// The standard query is filled in only when no QueryScriptCategory is present, so a
        /// setting already placed by the base class takes precedence.
        /// </summary>
        protected override void LoadStandardBarcodeConfig(BarcodeRequest barcodeRequest)
        {
            base.LoadStandardBarcodeConfig(barcodeRequest);
            if (!barcodeRequest.Arguments.ContainsKey("QueryScriptCategory"))
            {
                barcodeRequest.Arguments["QueryScriptCategory"] = 1;
                barcodeRequest.Arguments["QueryScriptType"] = 2;
                barcodeRequest.Arguments["QueryScriptValue"] = standardBarcodeQuery;
            }
        }

        /// <summary>
        /// When the package query keys are absent, this sets the package query and also writes all
        /// three standard query keys, whether or not they were already there.
        /// </summary>
        protected override void LoadPackageBarcodeConfig(BarcodeRequest barcodeRequest)
        {
            base.LoadPackageBarcodeConfig(barcodeRequest);
            if (!barcodeRequest.Arguments.ContainsKey("Package_QueryScriptType"))
            {
                barcodeRequest.Arguments["Package_QueryScriptType"] = 2;
                barcodeRequest.Arguments["Package_QueryScriptValue"] = packageBarcodeQuery;
                barcodeRequest.Arguments["QueryScriptCategory"] = 1;
                barcodeRequest.Arguments["QueryScriptType"] = 2;
                barcodeRequest.Arguments["QueryScriptValue"] = standardBarcodeQuery;
            }
        }

        #endregion

        #region ext

        /// <summary>
        /// Resolved from the container on every read; nothing is cached.
        /// </summary>
        protected IK3Business K3Business
        {
            get
            {
                return this.ContainerAdapter.Resolve<IK3Business>();
            }
        }

        /// <summary>
        /// Returns null in every case. With a current bill it first attaches the barcode as a new
        /// entry of that bill; without one it only shows a prompt.
        /// </summary>
        private BillContext CreateBill(OperationResponse response)
        {
            if (this.BillManager.CurrentBill == null)
            {
                LtMessageBox.MessageInfo("请选择盘点方案");
                return null;
            }
            var entryContext = new BillEntryContext(this.BillManager.CurrentBill);
            entryContext.BarcodeData = response;

            this.BillManager.CurrentBill.CollectionData.Add(entryContext);
            return null;
        }

        /// <summary>
        /// Mirrors the current barcode into the read-only detail fields, or clears them when there
        /// is none. The quantity box shows FAuxQty, not FQty.
        /// </summary>
        private void BarcodeController_CurrentBarcodeDataChanged(IgnoreCaseHashtable oldValue)
        {
            if (this.BarcodeController.CurrentBarcodeContext == null)
            {
                this.ResetEdit();
            }
            else
            {
                var rowData = this.BarcodeController.CurrentBarcodeData;
                txtBarcode.Text = this.BarcodeController.CurrentBarcodeContext.Barcode;
                txtItemName.Text = Convert.ToString(rowData["FItemName"]);
                txtItemNumber.Text = Convert.ToString(rowData["FItemNumber"]);
                txtBatchNo.Text = Convert.ToString(rowData["FBatchNo"]);
                txtQty.Text = Convert.ToString(rowData["FAuxQty"]);
            }
        }

        /// <summary>
        /// Only queues the add. OnRefreshUI applies it once the entry's location is known.
        /// </summary>
        private void BarcodeController_AfterAddbarcode(OperationResponse barcodeContext, bool isTrans)
        {
            var updateRecord = new UpdateDescription();
            updateRecord.Current = barcodeContext;
            updateRecord.UpdateStatus = 1;
            this.updateList.Enqueue(updateRecord);
        }

        /// <summary>
        /// Only barcodes that were already tallied into a row are queued for subtraction; the
        /// queued record carries that row.
        /// </summary>
        private void BarcodeController_AfterRemoveBarcode(OperationResponse barcodeContext)
        {
            if (this.updateBind.ContainsKey(barcodeContext))
            {
                var updateRecord = new UpdateDescription();
                updateRecord.Current = barcodeContext;
                updateRecord.UpdateStatus = 2;
                updateRecord.LastUpdateItem = this.updateBind[barcodeContext];
                this.updateList.Enqueue(updateRecord);
            }
        }

        /// <summary>
        /// Clears the barcode detail fields but leaves the stock and place boxes untouched.
        /// </summary>
        private void ResetEdit()
        {
            this.txtBarcode.Text = txtBatchNo.Text = txtItemName.Text = txtItemNumber.Text = txtQty.Text = "";
        }

        /// <summary>
        /// Ignores scans until a count sheet has been chosen.
        /// </summary>
        protected override void OnBarcodeTigger(IBarcodeDevice device, string barcode)
        {
            if (this._selectPyhscial == null)
            {
                LtMessageBox.MessageInfo("请先选择盘点单");
                return;
            }
            base.OnBarcodeTigger(device, barcode);
        }

        protected override bool OnBarcodeHandleStockOrStockPlace(OperationResponse response)
        {
            var status = base.OnBarcodeHandleStockOrStockPlace(response);
            if (this.BarcodeController.CurrentBarcodeContext == null)
            {
                return status;
            }
            if (!status)
            {
                return false;
            }
            // A location scan moves the current barcode. A remove from the old row is queued
            // before an add for the new location, so the add's row is the one left in updateBind
            // for the next move.
            if (response.Category == BarcodeCategory.Location || response.Category == BarcodeCategory.StockPlace)
            {
                // The current barcode is checked again here, though the check above has already
                // returned for this case.
                if (this.BarcodeController.CurrentBarcodeContext == null)
                {
                    return true;
                }
                if (this.updateBind.ContainsKey(this.BarcodeController.CurrentBarcodeContext))
                {
                    var oldUpdateContext = new UpdateDescription();
                    oldUpdateContext.Current = this.BarcodeController.CurrentBarcodeContext;
                    oldUpdateContext.UpdateStatus = 2;
                    oldUpdateContext.LastUpdateItem = this.updateBind[this.BarcodeController.CurrentBarcodeContext];
                    this.updateList.Enqueue(oldUpdateContext);
                }

                var updateRecord = new UpdateDescription();
                updateRecord.Current = this.BarcodeController.CurrentBarcodeContext;
                updateRecord.UpdateStatus = 1;
                this.updateList.Enqueue(updateRecord);
            }
            return true;
        }

        /// <summary>
        /// After the first accepted barcode the mode radios are locked; OnReset unlocks them.
        /// </summary>
        protected override bool OnBarcodeHandler(IBarcodeDevice device, OperationResponse response)
        {
            var status = base.OnBarcodeHandler(device, response);
            if (status)
            {
                rdoOffline.Enabled = false;
                rdoOnLine.Enabled = false;
            }
            return status;
        }

        /// <summary>
        /// If the base offline lookup finds nothing, any scanned text is accepted as an entity
        /// barcode. Its record holds just FBarcode and FIsPackage false.
        /// </summary>
        protected override OperationResponse OnOfflineBarcodeQuery(BarcodeRequest barcodeRequest)
        {
            var response = base.OnOfflineBarcodeQuery(barcodeRequest);
            if (response != null)
            {
                return response;
            }
            response = new OperationResponse();
            response.Category = BarcodeCategory.Entity;
            response.Barcode = barcodeRequest.Barcode;
            var result = new IgnoreCaseHashtable();
            result["FBarcode"] = barcodeRequest.Barcode;
            result["FIsPackage"] = false;
            response.PrimaryRecords.Add(result);
            return response;
        }

        protected override void OnRefreshUI()
        {
            base.OnRefreshUI();
            // Add and remove events are queued while barcodes are handled and applied here in
            // arrival order. A location change queues a remove and then an add, so the order
            // matters for getting the right net count.
            while (this.updateList.Count > 0)
            {
                var content = this.updateList.Dequeue();
                if (content.UpdateStatus == 1)
                {
                    // Adds for entries without stock data are dropped here. A later location scan
                    // queues the add again through OnBarcodeHandleStockOrStockPlace.
                    var picklistEntryContext = this.BillManager.GetBillEntry(content.Current);
                    if (picklistEntryContext == null || picklistEntryContext.StockData == null)
                    {
                        continue;
                    }
                    content.LastUpdateItem = this.GetUpdateViewItem(picklistEntryContext);
                    var barcodeRow = new IgnoreCaseHashtable(BarcodeController.GetRowData(picklistEntryContext.BarcodeData));
                    // No matching sheet row exists, so a new row is made with book and counted
                    // quantities of "0". It is tracked in outWithpyhsicalBill.
                    if (content.LastUpdateItem == null)
                    {
                        var stockRow = picklistEntryContext.StockData == null ? new IgnoreCaseHashtable() : this.BarcodeController.GetRowData(picklistEntryContext.StockData);
                        var spRow = picklistEntryContext.StockPlaceData == null ? new IgnoreCaseHashtable() : this.BarcodeController.GetRowData(picklistEntryContext.StockPlaceData);
                        var itemView = new ListViewItem(Convert.ToString(stockRow["FStockName"]));
                        itemView.SubItems.Add(Convert.ToString(spRow["FSPName"]));
                        itemView.SubItems.Add(Convert.ToString(barcodeRow["FItemNumber"]));
                        itemView.SubItems.Add(Convert.ToString(barcodeRow["FItemName"]));
                        itemView.SubItems.Add(Convert.ToString(barcodeRow["FBatchNo"]));
                        itemView.SubItems.Add(Convert.ToString(barcodeRow["FAuxPropName"]));
                        itemView.SubItems.Add(Convert.ToString(barcodeRow["FKFDate"]));
                        itemView.SubItems.Add(Convert.ToString(stockRow["FKFPeriod"]));
                        itemView.SubItems.Add("0");
                        itemView.SubItems.Add("0");
                        this.sortViewFormatter.AddItem(itemView);
                        this.outWithpyhsicalBill.Add(itemView);
                        // The Tag merges the barcode, stock and place data, so later scans of the
                        // same item and location match this row in IsComparePhycialDetailData.
                        itemView.Tag = CreatePyhRecordWithBarcodeData(this.BarcodeController.GetRowData(picklistEntryContext.BarcodeData), stockRow, spRow);
                        content.LastUpdateItem = itemView;
                    }

                    // The barcode's FQty is added to the counted column. For example, a row
                    // showing 3 plus a barcode with FQty 2 becomes 5, and the same total is
                    // written to the Tag for GetSummaryMode.
                    var quty = string.IsNullOrEmpty(content.LastUpdateItem.SubItems[9].Text) ? 0M : Convert.ToDecimal(content.LastUpdateItem.SubItems[9].Text);
                    quty += Convert.ToDecimal(barcodeRow[physicalDetailQty]);

                    content.LastUpdateItem.SubItems[9].Text = quty.ToString();
                    ((content.LastUpdateItem.Tag) as IgnoreCaseHashtable)[physicalDetailHasInputQty] = quty.ToString();
                    this.sortViewFormatter.UpdateItem(content.LastUpdateItem);
                    // Records which row this barcode was counted into, for later removes and
                    // moves.
                    this.updateBind[content.Current] = content.LastUpdateItem;
                }
                else
                {
                    // A remove subtracts from the row recorded when it was queued. For example, 5
                    // minus a barcode with FQty 2 leaves 3.
                    var quty = string.IsNullOrEmpty(content.LastUpdateItem.SubItems[9].Text) ? 0M : Convert.ToDecimal(content.LastUpdateItem.SubItems[9].Text);
                    var detailRow = this.BarcodeController.GetRowData(content.Current);
                    quty -= Convert.ToDecimal(detailRow[physicalDetailQty]);

                    content.LastUpdateItem.SubItems[9].Text = quty.ToString();
                    ((content.LastUpdateItem.Tag) as IgnoreCaseHashtable)[physicalDetailHasInputQty] = quty.ToString();
                    this.sortViewFormatter.UpdateItem(content.LastUpdateItem);
                    if (this.updateBind.ContainsKey(content.Current))
                    {
                        this.updateBind.Remove(content.Current);
                    }
                    // A row that was not on the sheet is removed once its count returns to 0;
                    // sheet rows stay even at 0.
                    if (quty == 0 && this.outWithpyhsicalBill.Contains(content.LastUpdateItem))
                    {
                        this.sortViewFormatter.RemoveItem(content.LastUpdateItem);
                        this.outWithpyhsicalBill.Remove(content.LastUpdateItem);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the form to online, no-sheet state. It clears the list, the extra rows, the
        /// bill, the bindings and the pending queue, and unlocks the mode radios.
        /// </summary>
        protected override void OnReset()
        {
            base.OnReset();
            this._selectPyhscial = null;
            rdoOffline.Enabled = true;
            rdoOnLine.Enabled = true;
            this.txtPhysicalNo.ReadOnly = false;
            this.txtPhysicalNo.Text = "";
            this.sortViewFormatter.Clear();
            this.rdoOnLine.Checked = true;
            this.outWithpyhsicalBill.Clear();
            this.BillManager.Reset();
            this.BillManager.RemoveBill(this.BillManager.CurrentBill);
            this.updateBind.Clear();
            this.updateList.Clear();
            this.ResetEdit();
        }

        /// <summary>
        /// Installs the sheet as the current bill and sets FProcess from FID. Online it loads the
        /// sheet's detail rows into lstPyhDetail; offline the list starts empty and fills only from
        /// scans. Either way the sheet number box becomes read-only.
        /// </summary>
        private void SetPyhcial(IgnoreCaseHashtable pyhcialInfo)
        {
            this._selectPyhscial = pyhcialInfo;
            this._selectPyhscial["FProcess"] = pyhcialInfo["FID"];
            var billContext = new BillContext(false) { BillData = pyhcialInfo };
            this.BillManager.AddBill(billContext);
            if (!this.IsOffline)
            {
                var queryParamter = new IgnoreCaseHashtable();
                queryParamter["@FInterID"] = this._selectPyhscial["FID"];
                var phyclalDetail = DbInstance.ExecuteDbRecords(PyhscialQuerySql, queryParamter);
                billContext.BillData["_@SourceBillData"] = phyclalDetail;
                // BeginUpdate and EndUpdate wrap the bulk load so the list is redrawn once.
                this.sortViewFormatter.BindListView.BeginUpdate();
                this.sortViewFormatter.Clear();
                foreach (var item in phyclalDetail)
                {
                    var panSubitem = this.CreatePyhDetailItem(item);
                    panSubitem.Tag = item;
                    this.sortViewFormatter.AddItem(panSubitem);
                }
                this.sortViewFormatter.BindListView.EndUpdate();
            }
            this.txtPhysicalNo.Text = Convert.ToString(billContext.BillData["FProcessID"]);
            this.txtPhysicalNo.ReadOnly = true;
        }

        /// <summary>
        /// Builds a row for the collected-barcode list. Stock and place names stay blank until the
        /// entry has location data, and FKFDate is shown as a short date when present.
        /// </summary>
        private ListViewItem CreateBarcodeViewItem(OperationResponse response)
        {
            var barcodeRow = this.BarcodeController.GetRowData(response);
            var entryContext = this.BillManager.GetBillEntry(response);
            var stockInfo = entryContext != null && entryContext.StockData != null ? BarcodeViewController.GetResponseRowData(entryContext.StockData) : null;
            var stockPlaceInfo = entryContext != null && entryContext.StockPlaceData != null ? BarcodeViewController.GetResponseRowData(entryContext.StockPlaceData) : null;
            // The package column shows the yes text only when FIsPackage equals the int 1, as the
            // package query supplies.
            return new ListViewItem(stockInfo != null ? Convert.ToString(stockInfo["FStockName"]) : "") { SubItems = { stockPlaceInfo != null ? Convert.ToString(stockPlaceInfo["FSPName"]) : "", Convert.ToString(barcodeRow["FItemNumber"]), Convert.ToString(barcodeRow["FItemName"]), Convert.ToString(barcodeRow["FAuxQty"]), Convert.ToString(barcodeRow["FBatchNo"]), Convert.ToString(barcodeRow["FAuxPropName"]), barcodeRow["FKFDate"]!=DBNull.Value&&barcodeRow["FKFDate"]!=null?((DateTime)barcodeRow["FKFDate"]).ToShortDateString():"", Convert.ToString(barcodeRow["FKFPeriod"]), Equals(barcodeRow["FIsPackage"], 1) ? "是" : "否", response.Barcode }, Tag = response };
        }

        /// <summary>
        /// Copies the barcode, stock and place rows into one new table, in that order.
        /// </summary>
        private IgnoreCaseHashtable CreatePyhRecordWithBarcodeData(IgnoreCaseHashtable barcodeData, IgnoreCaseHashtable stockData, IgnoreCaseHashtable spData)
        {
            var result = new IgnoreCaseHashtable();
            result.CopyFrom(barcodeData);
            result.CopyFrom(stockData);
            result.CopyFrom(spData);
            return result;
        }

        /// <summary>
        /// Builds a sheet row with ten columns in total. Column 8 holds the book FQty and column 9
        /// the counted total, each shown as "0" when its key is missing.
        /// </summary>
        private ListViewItem CreatePyhDetailItem(IgnoreCaseHashtable hashtable)
        {
            var item = hashtable;
            return new ListViewItem(Convert.ToString(item["FStockName"])) { SubItems = { Convert.ToString(item["FSPName"]), Convert.ToString(item["FItemNumber"]), Convert.ToString(item["FItemName"]), Convert.ToString(item["FBatchNo"]), Convert.ToString(item["FAuxPropName"]), Convert.ToString(item["FKFDate"]), Convert.ToString(item["FKFPeriod"]), item[physicalDetailQty] == null ? "0" : Convert.ToSingle(item[physicalDetailQty]).ToString(), item[physicalDetailHasInputQty] == null ? "0" : Convert.ToSingle(item[physicalDetailHasInputQty]).ToString() }, Tag = hashtable };
        }

        /// <summary>
        /// Accumulate mode gives 1 and standard replace gives 0. If neither radio is checked the
        /// method throws.
        /// </summary>
        private object GetCurrentSubmitStatus()
        {
            if (this.rdoSubmitStandard.Checked)
                return 0;
            if (this.rdoSubmitAdd.Checked)
                return 1;
            throw new InvalidOperationException();
        }
        #endregion

        #region private


        /// <summary>
        /// One queued change to a counted total, consumed by OnRefreshUI.
        /// </summary>
        private class UpdateDescription
        {
            public OperationResponse Current;
            /// <summary>
            /// The row the change applies to. A remove has it set when queued; an add gets it when
            /// applied.
            /// </summary>
            public ListViewItem LastUpdateItem;
            // 1:Add 2:Remove 
            public int UpdateStatus;
        }
        #endregion
    }
}
