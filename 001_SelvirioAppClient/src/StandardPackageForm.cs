/*
 * Runs a packing screen: the user opens a package, by scanning a package barcode or by creating
 * one from a code rule, then scans item barcodes into it and submits the contents through
 * IK3Business. Each scan goes through OnBarcodeTigger, BeforeBarcodeRequest, erpAdapter.Query and
 * OnBarcodeHandler, and only accepted item barcodes are added to barcodeController, which keeps
 * the list and the sums. currPackageRow is the shared state: null means no package is open, and
 * most steps branch on it until Reset clears it. When the package's condition applies,
 * CheckCanInput checks each scan and the final contents against conditionBuilder's limits.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Furious;
using Furious.Common;
using Selvirio.Business;
using Selvirio.UI;
using Selvirio.Device;
using Selvirio.K3ErpBusiness;

namespace Selvirio.AppClient
{
    // Func and Action are 030's (Delegates.cs), as on the Windows CE framework, which had no System.Func.
    using Selvirio.UI;

    /// <summary>
    /// The form is driven by scans, not by its buttons alone: nothing can be added until
    /// currPackageRow is set, and the radio buttons decide whether a scan adds or removes a
    /// barcode.
    /// </summary>
    public class StandardPackageForm : ChildForm
    {
        /// <summary>
        /// Row field holding the auxiliary quantity; it also serves as the only key of
        /// _containerPanels and as the base of the backup keys built by FormatBackupKey.
        /// </summary>
        const string auxQtyBindField = "FAuxQty";
        /// <summary>
        /// Row field holding the main quantity, which UpdateAuxQty recomputes from FAuxQty and
        /// FCoefficient.
        /// </summary>
        const string qtyBindField = "FQty";
        #region fields
        /// <summary>
        /// Resolved in the Load handler, so a scan arriving before Load would find it null.
        /// </summary>
        IErpAdapter erpAdapter;
        /// <summary>
        /// Holds every scanned or loaded barcode context, feeds lstBarcodes and computes the
        /// grouped sums that CheckCanInput compares with the limits.
        /// </summary>
        private readonly BarcodeViewController barcodeController = new BarcodeViewController();
        private readonly IgnoreCaseDictionary<string> conditionMapKey = new IgnoreCaseDictionary<string>();
        /// <summary>
        /// CanUse is set only in the Load handler and only when the stored settings enable
        /// conditions and supply their content; its Conditions list drives CalcRequestGroupKey and
        /// CheckCanInput.
        /// </summary>
        private readonly PackageConditionBuilder conditionBuilder = new PackageConditionBuilder();
        /// <summary>
        /// Query scripts and types built once by LoadQueryConfig and copied into each
        /// BarcodeRequest by BeforeBarcodeRequest.
        /// </summary>
        private readonly IgnoreCaseHashtable _queryConfig = new IgnoreCaseHashtable();

        /// <summary>
        /// Cached by the VirtualBarcodeDevice property on first use.
        /// </summary>
        ManualBarcodeDevice manualBarcodeDevice;

        /// <summary>
        /// Header row of the open package; null until InitEditPackageInfo or btnCreate_Click sets
        /// it and again after Reset.
        /// </summary>
        IgnoreCaseHashtable currPackageRow;

        /// <summary>
        /// Window caption taken at Load, before OnRefreshUI appends the scan count.
        /// </summary>
        string oldCaption;

        /// <summary>
        /// Functional key whose settings hold the package condition; read at Load and stays null
        /// when no key was stored.
        /// </summary>
        string conditionFunctionalKey;

        /// <summary>
        /// Only the FAuxQty entry is ever created, by UpdateContainerEditorStatus on its first
        /// call.
        /// </summary>
        private readonly IgnoreCaseDictionary<ScmBillForm.ContainerBarcodeUiInfo> _containerPanels = new IgnoreCaseDictionary<ScmBillForm.ContainerBarcodeUiInfo>();
        /// <summary>
        /// Filled once from the database clock by CurrentTime.
        /// </summary>
        private DateTime? _currentTime;
        #endregion

        public StandardPackageForm()
        {
            InitializeComponent();
            // Setup runs on Load rather than here, so the controller binding, adapter and query
            // config are not ready until the form loads.
            this.Load += new EventHandler(StandardPackageForm_Load);
        }

        public override bool UseRaiseBarcodeTrigger
        {
            get { return true; }
        }

        /// <summary>
        /// rdoIn checked means a scan adds a barcode; otherwise OnBarcodeTigger removes it.
        /// </summary>
        protected bool IsAddMode
        {
            get
            {
                return rdoIn.Checked;
            }
        }

        /// <summary>
        /// True only with an open package, an enabled condition builder and FBarcodeType equal to
        /// 1. Equals(1) compares with a boxed int, so a value of another numeric type fails; a
        /// package made by btnCreate_Click has type 0, so it is never condition checked.
        /// </summary>
        protected bool UseConditionCheck
        {
            get 
            {
                if (currPackageRow == null)
                {
                    return false;
                }
                if (!conditionBuilder.CanUse)
                {
                    return false;
                }
                // A null FBarcodeType and any value other than the int 1 both turn the check off.
                if (currPackageRow["FBarcodeType"] == null || 
                    !currPackageRow["FBarcodeType"].Equals(1))
                {
                    return false;
                }
                return true; 
            }
        }

        protected ManualBarcodeDevice VirtualBarcodeDevice
        {
            get
            {
                if (manualBarcodeDevice == null)
                {
                    // Resolved by the registration name, and the cast throws if that name resolves
                    // to a different device type.
                    manualBarcodeDevice = (ManualBarcodeDevice)GlobalObject.ContainerAdapter.Resolve<IBarcodeDevice>("ManualBarcodeDevice");
                }
                return manualBarcodeDevice;
            }
        }

        protected IK3Business K3Business
        {
            get
            {
                // Resolved again on every access; no instance is kept.
                return ContainerAdapter.Resolve<IK3Business>();
            }
        }

        #region Barcode Handler
        private void StandardPackageForm_Load(object sender, EventArgs e)
        {

            // The list binding comes first so the handlers subscribed further down fill a
            // controller that already has its view.
            barcodeController.BindBarcodeListView(new ListViewBindInfo(lstBarcodes, 
                CreateViewItem, PackageShowMode.Standard, ViewItemDeleteMode.OnlyGeneral));
            erpAdapter = GlobalObject.ContainerAdapter.Resolve<IErpAdapter>();

            txtBarcode.KeyEnter += new EventHandler(txtBarcode_KeyEnter);

            // When no key is stored, the default key is saved but conditionFunctionalKey stays
            // null, so conditions stay off until the next Load reads the saved key.
            conditionFunctionalKey = SystemParameterManager.GetSystemConfig(CurrentFunctionalInfo.Key, "ConditionFunctionalKey") as string;
            if (string.IsNullOrEmpty(conditionFunctionalKey))
            {
                SystemParameterManager.SaveSystemConfig(CurrentFunctionalInfo.Key, "ConditionFunctionalKey", "Func_Desktop_Package_Print");
            }
            else
            {
                // A stored value that is not a bool becomes null through the as cast, and
                // conditions stay off.
                bool? useCondition = SystemParameterManager.GetSystemConfig(conditionFunctionalKey, "UseCondition") as bool?;
                if (useCondition.HasValue && useCondition.Value)
                {
                    conditionBuilder.CanUse = true;
                    IgnoreCaseHashtable conditionSetting = SystemParameterManager.GetSystemConfig(conditionFunctionalKey, "ConditionContent") as IgnoreCaseHashtable;
                    // Enabled conditions without stored content turn CanUse back off rather than
                    // building an empty condition.
                    if (conditionSetting == null)
                    {
                        conditionBuilder.CanUse = false;
                    }
                    else
                    {
                        conditionBuilder.CreateCondition(conditionSetting);
                    }
                  
                }
            }

            // Taken before OnRefreshUI ever changes Text, so the caption can be restored when the
            // count drops to zero.
            oldCaption = Text;

            barcodeController.CurrentBarcodeContextChanged += new BarcodeContextChangedCallback(barcodeController_CurrentBarcodeContextChanged);
            barcodeController.BeforeAddbarcode += new BeforeAddBarcodeCallback(barcodeController_BeforeAddbarcode);

            // Runs last because it reads conditionBuilder.CanUse and conditionFunctionalKey, both
            // set above.
            LoadQueryConfig();
        }

        /// <summary>
        /// Never sets cancel, so it copies quantities but blocks no add.
        /// </summary>
        void barcodeController_BeforeAddbarcode(OperationResponse currBarcodeContext, OperationResponse srcBarcodeContext, bool isTrans, ref bool cancel)
        {
            // The StandardBarcode category is a single item label. Its scanned FAuxQty and FQty are copied under
            // backup keys, for example "FAuxQty" becomes "___FAuxQty___". The container edit uses
            // the backup as its upper bound, and Submit sends it as the source quantity.
            if (currBarcodeContext.Category == BarcodeViewController.StandardBarcode)
            {
                currBarcodeContext.PrimaryRecords[0][FormatBackupKey(auxQtyBindField)] = currBarcodeContext.PrimaryRecords[0][auxQtyBindField];
                currBarcodeContext.PrimaryRecords[0][FormatBackupKey(qtyBindField)] = currBarcodeContext.PrimaryRecords[0][qtyBindField];
            }
        }

        /// <summary>
        /// Fills the detail tab from the row of the newly current context; a null context leaves
        /// the old values and the editor status as they were.
        /// </summary>
        void barcodeController_CurrentBarcodeContextChanged(OperationResponse oldValue)
        {
            OperationResponse currContext = barcodeController.CurrentBarcodeContext;
            if (currContext == null)
            {
                return;
            }
            IgnoreCaseHashtable rowData = barcodeController.GetRowData(currContext);
            txtItem.Text = rowData["FItemName"] + "";
            txtBatchNo.Text = rowData["FBatchNo"] + "";
            txtAuxQty.Text = rowData[auxQtyBindField] + "";
            txtDetailBarcode.Text = rowData["FBarcode"] + "";

            // Decides from the new row whether the capacity panel shows and whether txtAuxQty can
            // be edited.
            UpdateContainerEditorStatus();
        }
        #endregion

        #region ctrl event
        /// <summary>
        /// Passes typed text to the manual barcode device rather than handling it here.
        /// </summary>
        void txtBarcode_KeyEnter(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(txtBarcode.Text))
            {
                return;
            }
            VirtualBarcodeDevice.SendBarcode(txtBarcode.Text);
            // Once a package is open the box holds the locked package barcode, so it is only
            // cleared while still editable.
            if (!txtBarcode.ReadOnly)
            {
                txtBarcode.Text = "";
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Builds one list row: item name, batch, auxiliary quantity, barcode and a yes or no mark
        /// for whether the context is a general package. Appending "" turns null fields into empty
        /// text.
        /// </summary>
        private ListViewItem CreateViewItem(OperationResponse response)
        {
            IgnoreCaseHashtable rowData =barcodeController.GetRowData(response) ;

            ListViewItem listViewItem = new ListViewItem(rowData["FItemName"] + "");
            listViewItem.SubItems.Add(rowData["FBatchNo"] + "");
            listViewItem.SubItems.Add(rowData[auxQtyBindField] + "");
            listViewItem.SubItems.Add(response.Barcode);
            listViewItem.SubItems.Add(BarcodeViewController.IsGeneralPackage(response.Category)?"是":"否");
            return listViewItem;
        }

        /// <summary>
        /// Fills _queryConfig with two scripts: one for package barcodes and one for item barcodes.
        /// Stored system settings override the built-in scripts when both their type and value are
        /// present.
        /// </summary>
        protected void LoadQueryConfig()
        {
            string packageRowScripts = null;
            // Default type for the package script; a stored override replaces it below.
            _queryConfig["Package_QueryScriptType"] = 2;

            // With an active condition, the package script comes from the store source bound to
            // the condition's functional key instead of the fixed package query.
            if (conditionBuilder.CanUse && !string.IsNullOrEmpty(conditionFunctionalKey))
            {
                IgnoreCaseHashtable sourcePara = new IgnoreCaseHashtable();
                sourcePara["@FKey"] = conditionFunctionalKey;
                IgnoreCaseHashtable sourceRecord = DbSelvirio.ExecuteDbRecord(
                "select FStoreSourceID from T_BarcodeSource where FFunctionalID = (select frowid from t_functional where fkey = @FKey)", sourcePara);
                // A missing source record or a null FStoreSourceID keeps the fixed package script.
                object storeId = sourceRecord != null ? sourceRecord["FStoreSourceID"] : null;
                if (storeId != null)
                {
                    ISmartDbAccess smartDbAccess = ContainerAdapter.Resolve<ISmartDbAccess>();
                    Selvirio.Business.Metadata.ISource source = smartDbAccess.CreateSource((Guid)storeId, AuthInfo.ErpAccountNumber);
                    Selvirio.Business.Metadata.IColumn editPropColumn = null;
                    foreach (Selvirio.Business.Metadata.IColumn column in source.Columns)
                    {
                        if (column.Name.Equals("FBarcode", StringComparison.CurrentCultureIgnoreCase))
                        {
                            editPropColumn = column;
                            break;
                        }
                    }
                    // The generated script needs an FBarcode column in the source, so a source
                    // without one stops the load with an exception.
                    if (editPropColumn == null)
                    {
                        throw new Exception("请确保包装限制数据源里有FBarcode列");
                    }
                    var sourceBuilder = new Selvirio.Business.Metadata.SourceBuilder();
                    // The text after the __##__ separator is the FBarcode column's alias, in the
                    // same shape as the fixed scripts below, which end with __##__FBarcode and
                    // __##__v.FBarcode.
                    packageRowScripts = sourceBuilder.CreateScript(source)
                                        + string.Format("__##__{0}", editPropColumn.Alias);
                }
            }

            // The fixed package script is used when no source script was built.
            _queryConfig["Package_QueryScriptValue"] = packageRowScripts ??
                                                                    @"select 
                                                                FRowId,FBarcode,FStatus,FBarcodeType,FConditionQty,FConditionBatchNo,
                                                                p.FConditionItemID,t.FName as FConditionItemName,
                                                                t.FNumber as FConditionItemNumber from t_melnomex_package p
                                                                left join t_ICItem t on p.FConditionItemID=t.FItemID__##__FBarcode";
            _queryConfig["QueryScriptCategory"] = 1;
            _queryConfig["QueryScriptType"] = 2;
            // The item query joins the package entry and package tables, so FPackageBarcode is
            // non-empty for a barcode already packed; OnBarcodeTigger rejects such scans.
            _queryConfig["QueryScriptValue"] = @"select w.FCoefficient,v.FQty,v.FAuxQty,v.FRowId,v.FBarcode,v.FBarcodeType,v.FItemID,v.FBatchNo,v.FStatus,
                                                                                    u.FName as FItemName,u.FNumber as FItemNumber,isnull(y.FBarcode,'') as FPackageBarcode
                                                                                    from t_melnomex_barcode v 
                                                                                    left join t_ICItem u on u.FItemID=v.FItemID
                                                                                    left join t_MeasureUnit w on v.FUnitID = w.FMeasureUnitID and w.FUnitGroupID = u.FUnitGroupID 
                                                                                    left join T_MELNOMEX_PACKAGEENTRY x on x.FBarcodeID = v.FRowID
                                                                                    left join T_MELNOMEX_PACKAGE y on x.FParentID = y.FRowId
                                                                                    where isnull(v.FStatus,0) <> 99 __##__v.FBarcode";

            //get custom query script from systemparameter
            string queryScriptType = SystemParameterManager.GetSystemConfig(this.CurrentFunctionalInfo.Key, "Package_QueryScriptType") as string;
            // The override only applies when both the type and the script are stored; int.Parse
            // throws on a stored type that is not a number.
            if (!string.IsNullOrEmpty(queryScriptType))
            {
                string queryScriptValue = SystemParameterManager.GetSystemConfig(this.CurrentFunctionalInfo.Key, "Package_QueryScriptValue") as string;
                if (!string.IsNullOrEmpty(queryScriptValue))
                {
                    _queryConfig["Package_QueryScriptType"] = int.Parse(queryScriptType);
                    _queryConfig["Package_QueryScriptValue"] = queryScriptValue;
                }
            }

            // For the item script, a missing stored type saves the built-in type and script as the
            // setting for later edits.
            queryScriptType = SystemParameterManager.GetSystemConfig(this.CurrentFunctionalInfo.Key, "QueryScriptType") as string;
            if (!string.IsNullOrEmpty(queryScriptType))
            {
                string queryScriptValue = SystemParameterManager.GetSystemConfig(this.CurrentFunctionalInfo.Key, "QueryScriptValue") as string;
                if (!string.IsNullOrEmpty(queryScriptValue))
                {
                    _queryConfig["QueryScriptType"] = int.Parse(queryScriptType);
                    _queryConfig["QueryScriptValue"] = queryScriptValue;
                }
            }
            else
            {
                SystemParameterManager.SaveSystemConfig(this.CurrentFunctionalInfo.Key,
                        "QueryScriptType", 2);
                SystemParameterManager.SaveSystemConfig(this.CurrentFunctionalInfo.Key,
                    "QueryScriptValue", _queryConfig["QueryScriptValue"]);
            }
        }

        /// <summary>
        /// Adds the query arguments for one scan and returns false to stop it. Package barcodes
        /// always take the package script; item barcodes are refused until a package is open.
        /// </summary>
        protected virtual bool BeforeBarcodeRequest(BarcodeRequest barcodeRequest)
        {
            if (BarcodeViewController.IsPackageBarcode(barcodeRequest.Barcode))
            {
                barcodeRequest.Arguments["Package_QueryScriptType"] = _queryConfig["Package_QueryScriptType"];
                barcodeRequest.Arguments["Package_QueryScriptValue"] = _queryConfig["Package_QueryScriptValue"];

                // With a package already open, a scanned package is fetched as its header only,
                // unless the condition applies, in which case item queries and group keys go along
                // so the contents can be checked.
                if (currPackageRow != null)
                {
                    if (!UseConditionCheck)
                    {
                        barcodeRequest.Arguments["Package_IsOnlyHead"] = true;
                    }
                    else
                    {
                        barcodeRequest.Arguments["QueryScriptCategory"] = 1;
                        barcodeRequest.Arguments["QueryScriptType"] = _queryConfig["QueryScriptType"];
                        barcodeRequest.Arguments["QueryScriptValue"] = _queryConfig["QueryScriptValue"];

                        string gKeys, sKeys;
                        CalcRequestGroupKey(out gKeys, out sKeys);
                        // Sent as group keys and summed keys joined by __##__, for example
                        // "FItemID|FBatchNo__##__FAuxQty".
                        barcodeRequest.Arguments["Package_ItemGroupKeys"] = string.Format("{0}__##__{1}", gKeys, sKeys);
                    }
                }

                // With no package open, the scanned package is the one being opened, fetched one
                // level deep so its contents can be loaded.
                if (currPackageRow == null)
                {
                    //此情况下需要的是整箱的情况
                    barcodeRequest.Arguments["Package_ExpandDeep"] = 1;
                }
            }
            else
            {
                //not package barocde
                if (currPackageRow == null)
                {
                    // An item barcode is rejected until a package is open; the caller plays the
                    // error sound.
                    LtMessageBox.MessageInfo("请先输入包装条码!");
                    return false;
                }
                barcodeRequest.Arguments["QueryScriptCategory"] = 1;
                barcodeRequest.Arguments["QueryScriptType"] = _queryConfig["QueryScriptType"];
                barcodeRequest.Arguments["QueryScriptValue"] = _queryConfig["QueryScriptValue"];
            }

            return true;
        }

        /// <summary>
        /// Entry point for every scan. In remove mode it drops the barcode; in add mode it queries
        /// the ERP adapter, vets the answer and adds accepted item barcodes to the controller.
        /// </summary>
        protected override void OnBarcodeTigger(IBarcodeDevice device, string barcode)
        {
            base.OnBarcodeTigger(device, barcode);
            if (string.IsNullOrEmpty(barcode))
            {
                return;
            }

            // Remove mode: a package barcode loses its first two characters before the lookup, and
            // the removal sounds the answer beep without checking that anything was found.
            if (!IsAddMode)
            {
                //delete barcode 
                barcodeController.Remove(BarcodeViewController.IsPackageBarcode(barcode) ? barcode.Substring(2) : barcode);
                device.Sound(BarcodeBeepLevel.Answer);
                barcodeController.RefreshBindControlsUI();
                return;
            }


            // A general item barcode already in the list whose CanUse is false is refused before
            // any query.
            BarcodeCacheInfo currentSrc = barcodeController.Find(barcode);
            if (currentSrc != null)
            {
                if (BarcodeViewController.IsGeneralBarcode(currentSrc.BarcodeContext.Category))
                {
                    if (!currentSrc.CanUse)
                    {
                        LtMessageBox.MessageInfo(string.Format("条形码:{0} 已被扫描", barcode));
                        device.Sound(BarcodeBeepLevel.Error);
                        return;
                    }

                }
            }

            BarcodeRequest barcodeRequest = new BarcodeRequest();
            barcodeRequest.Barcode = barcode;
            // Fixed request key sent with every query from this form.
            barcodeRequest.Key = 1002;
            if (!BeforeBarcodeRequest(barcodeRequest))
            {
                device.Sound(BarcodeBeepLevel.Error);
                return;
            }

            OperationResponse barocdeResponse;
            try
            {
                barocdeResponse = erpAdapter.Query(AuthInfo, barcodeRequest);
                // A general item barcode whose row names a package is already packed; throwing
                // here routes it through the same log, error sound and message as a failed query.
                if (barocdeResponse != null && BarcodeViewController.IsGeneralBarcode(barocdeResponse.Category))
                {
                    var row = barcodeController.GetRowData(barocdeResponse);
                    if (!string.IsNullOrEmpty(row["FPackageBarcode"] + ""))
                    {
                        throw new Exception(string.Format("条形码:{0} 已装入箱:{1},不能多次装箱!",barcode,row["FPackageBarcode"]));
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message, ex);
                device.Sound(BarcodeBeepLevel.Error);
                LtMessageBox.MessageError(ex.Message);
                return;
            }

            // A null response ends the scan without sound or message.
            if (barocdeResponse != null)
            {
                // The controller is marked modified and the barcode added only after
                // OnBarcodeHandler accepts it, so CheckCanInput's sums do not yet include the new
                // row.
                if (OnBarcodeHandler(barocdeResponse))
                {
                    device.Sound(BarcodeBeepLevel.Answer);
                    barcodeController.SetModify();
                    barcodeController.Add(barocdeResponse);
                    OnRefreshUI();
                }
                else
                {
                    device.Sound(BarcodeBeepLevel.Error);
                }
            }
        }

        /// <summary>
        /// Splits the condition keys by ValidType: type 1 keys go to gKeys and every other type to
        /// sKeys, each joined by "|". For conditions FItemID (1), FBatchNo (1) and FAuxQty (2) this
        /// gives "FItemID|FBatchNo" and "FAuxQty"; with no conditions both stay empty.
        /// </summary>
        private void CalcRequestGroupKey(out string gKeys, out string sKeys)
        {
            gKeys = "";
            sKeys = "";
            foreach (PackageConditionBuilder.ConditionDescription item in conditionBuilder.Conditions)
            {
                if (item.ValidType == 1)
                {
                   gKeys += (string.IsNullOrEmpty(gKeys) ? "" : "|") + item.CompareKey;
                }
                else
                {
                   sKeys += (string.IsNullOrEmpty(sKeys) ? "" : "|") + item.CompareKey;
                }
            }
        }

        /// <summary>
        /// Opens a scanned package for editing: its header becomes currPackageRow and each content
        /// row becomes a context in the controller.
        /// </summary>
        private void InitEditPackageInfo(OperationResponse barcodeResponse)
        {
            currPackageRow = barcodeResponse.HelperRecord;
            foreach (IgnoreCaseHashtable dataHashtable in barcodeResponse.PrimaryRecords)
            {
                OperationResponse sub = new OperationResponse();
                // The (bool) cast throws when a row lacks FIsPackage.
                if ((bool)dataHashtable["FIsPackage"])
                {
                    // A nested package gets category 4 with its fields copied into HelperRecord;
                    // an item row gets category 1 with the row itself as its only primary record.
                    // Submit counts and collects exactly these two categories.
                    sub.Category = 4;
                    foreach (var item in dataHashtable)
                    {
                        sub.HelperRecord[item.Key] = item.Value;
                    }
                }
                else
                {
                    sub.Category = 1;
                    sub.PrimaryRecords.Add(dataHashtable);
                }
                sub.Barcode = dataHashtable["FBarcode"] + "";
                barcodeController.Add(sub);
            }

            // Condition values come from the package row, so the limits and the description shown
            // on the condition tab belong to this package.
            if (UseConditionCheck)
            {
                conditionBuilder.SetConditionValues(currPackageRow);
                lblConditionDesc.Text = conditionBuilder.ValidDescription;
            }

            // The package barcode stays in the input box, locked, until Reset.
            txtBarcode.Text = currPackageRow["FBarcode"].ToString();
            txtBarcode.ReadOnly = true;

            OnRefreshUI();
        }

        /// <summary>
        /// Returns true only for an error-free, general item barcode that passes CheckCanInput,
        /// which tells OnBarcodeTigger to add it.
        /// </summary>
        private bool OnBarcodeHandler(OperationResponse barcodeResponse)
        {
            if (barcodeResponse.ErrorCode != 0)
            {
                // The -1100 code gets its own message naming the package; any other non-zero code
                // shows the adapter's message.
                if (barcodeResponse.ErrorCode == -1100)
                {
                    LtMessageBox.MessageInfo(string.Format("包装箱:{0}不符合限制条件",barcodeResponse.Barcode));
                    return false;
                }
                LtMessageBox.MessageInfo(barcodeResponse.ErrorMessage);
                return false;
            }


            // With no package open, the first accepted scan must be a general package; it is
            // loaded by InitEditPackageInfo, and false keeps OnBarcodeTigger from adding the
            // package response itself.
            if (currPackageRow == null)
            {
                if (!BarcodeViewController.IsGeneralPackage(barcodeResponse.Category))
                {
                    LtMessageBox.MessageError("请先输入包装箱条码");
                    return false;
                }
                //init
                InitEditPackageInfo(barcodeResponse);
                return false;
            }


            if (!CheckCanInput(barcodeResponse, false))
            {
                return false;
            }

            // Anything that passes the checks but is not a general item barcode, such as a second
            // package, is not added.
            if (BarcodeViewController.IsGeneralBarcode(barcodeResponse.Category))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Splits on any of the characters in splitChar and drops empty pieces, so an empty src
        /// gives an empty array; "a||b" with "|" gives a and b.
        /// </summary>
        private string[] SplitStr(string src,string splitChar)
        {
            List<string> result = new List<string>();
            string[] gs = src.Split(splitChar.ToCharArray());
            foreach (string g in gs)
            {
                if (!string.IsNullOrEmpty(g))
                {
                    result.Add(g);
                }
            }
            return result.ToArray();
        }

        /// <summary>
        /// Whether a gap between the summed labels and a limit is more than float rounding in the sums: a
        /// millionth of the limit, at least 1e-06 (ten labels of 0.1 sum to 1.0000001).
        /// </summary>
        private static bool BeyondRounding(float gap, object limit)
        {
            // For a limit of 500 the allowed gap is 0.0005, so a gap of 0.0003 passes; for a limit
            // of 0.5 the floor of 1e-06 applies.
            return gap > 1e-06f * Math.Max(1f, Math.Abs(Convert.ToSingle(limit)));
        }

        /// <summary>
        /// Checks the package condition. On a scan, barcodeResponse is the new item and its values
        /// are added to the sums already in the controller; on submit, barcodeResponse is null and
        /// only the stored sums are checked. Returns true at once when the condition does not
        /// apply.
        /// </summary>
        private bool CheckCanInput(OperationResponse barcodeResponse,bool isSubmit)
        {

            if (!UseConditionCheck)
            {
                return true;
            }

            string gKeys, sKeys;
            CalcRequestGroupKey(out gKeys, out sKeys);

            IgnoreCaseDictionary<float> newTotalValue = new IgnoreCaseDictionary<float>();

            float[] currGroupValue;
            // Only summed keys need totals; without any, newTotalValue stays empty and only type 1
            // checks run.
            string[] g2 = SplitStr(sKeys, "|");
            if (g2.Length > 0)
            {
                string[] g1 = SplitStr(gKeys, "|");

                List<object> g1ValidValues = new List<object>();
                foreach (string k in g1)
                {
                    string key = k;
                    // Each group key comes from the same Conditions list, so the lookup finds the
                    // condition whose ValidValue the rows must match.
                    PackageConditionBuilder.ConditionDescription cd = conditionBuilder.Conditions.Find(x => x.CompareKey.Equals(key,StringComparison.InvariantCultureIgnoreCase));
                    g1ValidValues.Add(cd.ValidValue);
                }

                // With group keys, only stored rows whose group fields equal the condition values
                // are summed; with none, all stored rows are summed. Results come back in the
                // order of g2.
                if (g1.Length > 0)
                {
                    currGroupValue = barcodeController.StandardGroupSum(g1, g1ValidValues.ToArray(), g2);
                }
                else
                {
                    currGroupValue = barcodeController.StandardGroupSumAll(g2);
                }
                for (int i = 0; i < g2.Length; i++)
                {
                    newTotalValue[g2[i]] = currGroupValue[i];
                }
            }



            // Null on submit, which skips the type 1 check and counts the new row's value as 0.
            var currRowData = barcodeResponse != null ? barcodeController.GetRowData(barcodeResponse) : null;
            foreach (PackageConditionBuilder.ConditionDescription cd in conditionBuilder.Conditions)
            {
                // Type 1 is an equality rule: the new row's field must equal the condition value.
                if (cd.ValidType == 1)
                {
                    if (currRowData != null &&
                        !BarcodeViewController.DataEquals(currRowData[cd.CompareKey], cd.ValidValue))
                    {
                        LtMessageBox.MessageInfo(string.Format("{0} 不符合条件,要求:{1}", cd.Caption, cd.ShowValidValue));
                        return false;
                    }
                }
                else if (cd.ValidType == 2 ||
                    (cd.ValidType == 3 && !isSubmit))
                {
                    // A row without the key counts as 0; a null value also converts to 0.
                    float totalQuat = currRowData == null ? 0 : currRowData.ContainsKey(cd.CompareKey) ? Convert.ToSingle(currRowData[cd.CompareKey]) : 0;
                    float overValue = totalQuat + newTotalValue[cd.CompareKey] - Convert.ToSingle(cd.ValidValue);

                    if (BeyondRounding(overValue, cd.ValidValue))
                    {
                        LtMessageBox.MessageInfo(string.Format("{0} 已超出条件限制,超出:{1}", cd.Caption, overValue));
                        return false;

                    }
                }
                else if (cd.ValidType == 3)
                {
                    //需要判断是否已超过限额的情况
                    if (isSubmit)
                    {
                        float totalQuat = currRowData == null ? 0 : currRowData.ContainsKey(cd.CompareKey) ? Convert.ToSingle(currRowData[cd.CompareKey]) : 0;
                        // The absolute difference is used, so being short and being over are both
                        // reported.
                        float overValue = Math.Abs(totalQuat + newTotalValue[cd.CompareKey] - Convert.ToSingle(cd.ValidValue));
                        if (BeyondRounding(overValue, cd.ValidValue))
                        {
                            LtMessageBox.MessageInfo(string.Format("{0} 与限制不一样,还差:{1}", cd.Caption, overValue));
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Caption shows the count of standard-category contexts, or the original caption when that
        /// count is zero.
        /// </summary>
        private void OnRefreshUI()
        {
            barcodeController.RefreshBindControlsUI();

            int totalCount = barcodeController.Count(BarcodeViewController.GetStandardCategoryGroup());
            if (totalCount == 0)
            {
                Text = oldCaption;
            }
            else
            {
                Text = string.Format("{0} -->已扫:{1}", oldCaption, totalCount);
            }
        }

        /// <summary>
        /// Starts a new, empty package: its barcode is generated from the first configured code
        /// rule and the box is locked. Does nothing while a package is already open.
        /// </summary>
        private void btnCreate_Click(object sender, EventArgs e)
        {
            if (currPackageRow != null)
            {
                return;
            }

            // A missing rule key is saved with a default and used right away.
            string packageRuleKey = SystemParameterManager.GetSystemConfig(this.CurrentFunctionalInfo.Key, "PackageRuleKey") + "";
            if (string.IsNullOrEmpty(packageRuleKey))
            {
                SystemParameterManager.SaveSystemConfig(this.CurrentFunctionalInfo.Key,
                       "PackageRuleKey", "Func_Desktop_Package_View");
                packageRuleKey = "Func_Desktop_Package_View";
            }

            IgnoreCaseHashtable paraH = new IgnoreCaseHashtable();
            paraH["@FKey"] = packageRuleKey;
            // Takes FRowID of the returned rule mapping, ordered by FOrder; without one the user
            // is asked to configure a rule and nothing is created.
            IgnoreCaseHashtable ruleSetting = DbSelvirio.ExecuteDbRecord(@"select FRowID from 
                                T_Code_Rule_Mapping v
                                where FCodeInstanceID = (select FRowID from T_Functional where FKey=@FKey) order by FOrder",
                            paraH);
            if (ruleSetting == null)
            {
                LtMessageBox.MessageInfo("请配置默认装箱的条码规则");
                return;
            }

            var newRowData = CreateEmptyPackageRow();
            // The rule id goes under "__FBarcode" in the row handed to UpdateCodeByRule, which
            // returns the generated FBarcode copied back below.
            newRowData["__FBarcode"] = ruleSetting["FRowID"];
            var newBarcodeHashtable = BarcodeService.UpdateCodeByRule(AuthInfo.ErpAccountNumber,AuthInfo.UserName, "T_MELNOMEX_PACKAGE",newRowData,new string[]{"FRowId"});
            newRowData["FBarcode"] = newBarcodeHashtable["FBarcode"];
            currPackageRow = newRowData;
            txtBarcode.Text = currPackageRow["FBarcode"].ToString();
            txtBarcode.ReadOnly = true;

        }

        /// <summary>
        /// Read once from the database clock and cached for the form's lifetime; Reset does not
        /// clear it, so later packages created in the same form share the first value.
        /// </summary>
        private DateTime? CurrentTime
        {
            get{
                if (!_currentTime.HasValue)
                {
                    _currentTime = (DateTime)DbInstance.ExecuteScalar("select getdate()");
                }
                return _currentTime;}
        }

        /// <summary>
        /// Header row for a new package: new FRowId, empty barcode and description, status 0, the
        /// current user, and FBarcodeType 0, which keeps UseConditionCheck off.
        /// </summary>
        private IgnoreCaseHashtable CreateEmptyPackageRow()
        {
            IgnoreCaseHashtable result = new IgnoreCaseHashtable();
            result["FRowId"] = Guid.NewGuid();
            result["FBarcode"] = "";
            result["FDescription"] = "";
            result["FCreateDate"] = CurrentTime;
            result["FStatus"] = 0;
            result["FCreateUserName"] = AuthInfo.UserName;
            result["FBarcodeType"] = 0;
            return result;
        }

        /// <summary>
        /// Sends the open package and its contents to CreateOrUpdatePackage. Returns false with no
        /// package, a failed condition check, no category 1 or 4 contexts, or a service error.
        /// </summary>
        private bool Submit()
        {
            if (currPackageRow == null)
            {
                return false;
            }

            //检测是否能加入操作
            if (!CheckCanInput(null, true))
            {
                return false;
            }


            if (barcodeController.Count(1,4) == 0)
            {
                return false;
            }

            List<OperationResponse> packages = barcodeController.GetBarcodeContexts(1,4);
            List<IgnoreCaseHashtable> extendBarcode = new List<IgnoreCaseHashtable>();
            // The records are the controller's own hashtables, so the flags set here stay on them.
            foreach (var item in packages)
            {
                if (BarcodeViewController.IsGeneralPackage(item.Category))
                {
                    var pkg = item.HelperRecord;
                    pkg["FIsPackage"] = true;

                    extendBarcode.Add(pkg);
                }
                else
                {
                    var pkg = item.PrimaryRecords[0];
                    pkg["FIsPackage"] = false;
                    // Container rows are sent with FUseAuxQty 1 and the scanned quantities saved
                    // by the BeforeAddbarcode handler as their source quantities.
                    if (IsContainerBarcode(pkg))
                    {
                        pkg["FUseAuxQty"] = 1;
                        pkg["FSrcAuxQty"] = item.PrimaryRecords[0][FormatBackupKey(auxQtyBindField)];
                        pkg["FSrcQty"] = item.PrimaryRecords[0][FormatBackupKey(qtyBindField)];
                    }
                    extendBarcode.Add(pkg);
                }
            }

            try
            {
                K3Business.CreateOrUpdatePackage(AuthInfo, currPackageRow, extendBarcode);
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message, ex);
                LtMessageBox.MessageError(ex.Message);
                return false;
            }

            return true;
        }

        private void btnSubmit_Click(object sender, EventArgs e)
        {
            if (Submit())
            {
                LtMessageBox.MessageInfo("包装成功!");
                Reset();
            }
        }

        /// <summary>
        /// Prints before Reset, since Reset clears currPackageRow, which is the row printed.
        /// </summary>
        private void btnSubmitAndPrint_Click(object sender, EventArgs e)
        {
            if (Submit())
            {
                LtMessageBox.MessageInfo("包装成功!");
                RemotePrint(currPackageRow);
                Reset();
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            barcodeController.DeleteSelected(true);
        }

        /// <summary>
        /// Lets the user pick a print source, preselecting the last one used, then opens the remote
        /// print dialog for billInfo. Picking a source saves it as the new default.
        /// </summary>
        protected virtual void RemotePrint(IgnoreCaseHashtable billInfo)
        {

            object printSource = SystemParameterManager.GetSystemConfig(this.CurrentFunctionalInfo.Key, "DefaultPrintSource");

            IgnoreCaseHashtable ownerPara = new IgnoreCaseHashtable();
            ownerPara["@FRowId"] = CurrentFunctionalInfo.Id;
            // The source list is limited to the owner of the current functional record; the cast
            // throws if that record or its owner is missing.
            Guid ownerId = (Guid)DbSelvirio.ExecuteDbRecord("select FOwnerId from T_Functional where FRowId = @FRowId", ownerPara)["FOwnerId"];
            SelectPrintSourceForm printSourceSelected = new SelectPrintSourceForm(DbSelvirio, ownerId, ContainerAdapter.Resolve<IHelper>());
            if (!string.IsNullOrEmpty(printSource + ""))
            {
                printSourceSelected.SetItemByNumber(printSource.ToString());
            }

            if (printSourceSelected.ShowDialog() == DialogResult.OK && printSourceSelected.SelectedItem != null)
            {

                SystemParameterManager.SaveSystemConfig(this.CurrentFunctionalInfo.Key, "DefaultPrintSource", printSourceSelected.SelectedItem.ItemNumber);

                var remotePrintService = (Selvirio.Business.PrintService.IRemotePrintService)
                    ContainerAdapter.Resolve(typeof(Selvirio.Business.PrintService.IRemotePrintService));
                var setting = remotePrintService.CreateSetting(printSourceSelected.SelectedItem.Id);
                // A source without a print setting ends silently.
                if (setting == null)
                {
                    return;
                }


                using (var dialog = new Selvirio.UI.UtilsForm.RemotePrintForm(setting, billInfo))
                {
                    // The dialog's Printed event sends the report through the remote print service
                    // and marks the print as done.
                    dialog.Printed += new EventHandler<Selvirio.UI.UtilsForm.PrintClickEventArgs>(
                        (sender, printEventArgs) =>
                        {
                            ContainerAdapter.Resolve<Business.PrintService.IRemotePrintService>().PrintReport(AuthInfo,
                                printSourceSelected.SelectedItem.Id,
                                printEventArgs.SelectedPrinter.PrinterId,
                                printEventArgs.SelectedTemplate.Id,
                                printEventArgs.CalcArguments);
                            printEventArgs.Success = true;
                        });
                    dialog.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Returns the form to its starting state: no package, empty list, editable barcode box and
        /// add mode.
        /// </summary>
        private void Reset()
        {
            currPackageRow = null;
            barcodeController.Reset();
            txtBarcode.Text = "";
            txtBarcode.ReadOnly = false;
            conditionMapKey.Clear();
            rdoIn.Checked = true;
            OnRefreshUI();
        }


        /// <summary>
        /// Row data of the controller's current context, or null when none is selected.
        /// </summary>
        private IgnoreCaseHashtable CurrentRecord
        {
            get
            {
                if (barcodeController.CurrentBarcodeContext == null)
                {
                    return null;
                }
                return barcodeController.GetRowData(barcodeController.CurrentBarcodeContext);
            }
        }

        private bool CurrentIsContainerBarcode
        {
            get
            {
                if (barcodeController.CurrentBarcodeContext == null)
                {
                    return false;
                }
                var currRowData = barcodeController.GetRowData(barcodeController.CurrentBarcodeContext);
                return IsContainerBarcode(currRowData);
            }
        }

        /// <summary>
        /// True only for the Container and Deducted barcode types. The (int) unboxing throws when
        /// FBarcodeType holds another numeric type.
        /// </summary>
        private bool IsContainerBarcode(IgnoreCaseHashtable barcodeData)
        {
            if (barcodeData["FBarcodeType"] == null || barcodeData["FBarcodeType"] == DBNull.Value)
            {
                return false;
            }
            int barcodeType = (int)barcodeData["FBarcodeType"];
            return barcodeType == BarcodeType.Container || barcodeType == BarcodeType.Deducted;
        }

        /// <summary>
        /// Writes the new auxiliary quantity to the current row and recomputes FQty as FCoefficient
        /// times it, for example 12 × 2.5 = 30; a null coefficient converts to 0.
        /// </summary>
        private void UpdateAuxQty(float auxQty)
        {
            CurrentRecord[auxQtyBindField] = auxQty;
            CurrentRecord[qtyBindField] = Convert.ToSingle(CurrentRecord["FCoefficient"]) * auxQty;
            barcodeController.SetModifyData(barcodeController.CurrentBarcodeContext);
            barcodeController.RefreshBindControlsUI();
        }

        /// <summary>
        /// "FAuxQty" becomes "___FAuxQty___", the scanned quantity; "backupFAuxQty" becomes
        /// "___backupFAuxQty___", the text before an edit. The two keys never clash.
        /// </summary>
        private string FormatBackupKey(string key)
        {
            return string.Format("___{0}___", key);
        }

        /// <summary>
        /// Saves the editor's text before the user changes it, so OutLostFocus can restore it.
        /// </summary>
        private void OutGotFocus(object sender, EventArgs e)
        {
            if (sender is TextBox && ((TextBox)sender).ReadOnly)
            {
                return;
            }
            if (CurrentRecord == null)
            {
                return;
            }
            CurrentRecord[FormatBackupKey(string.Format("backup{0}", auxQtyBindField))] = ((Control)sender).Text;
        }

        /// <summary>
        /// Validates an edited quantity: a value above the scanned quantity restores the saved text
        /// and refocuses the box. Convert.ToSingle throws on text that is not a number.
        /// </summary>
        private void OutLostFocus(object sender, EventArgs e)
        {
            if (sender is TextBox && ((TextBox)sender).ReadOnly)
            {
                return;
            }
            if (CurrentRecord == null)
            {
                return;
            }

            Control currCtrl = (Control)sender;
            string currValue = CurrentRecord[FormatBackupKey(string.Format("backup{0}", auxQtyBindField))] + "";

            if (string.IsNullOrEmpty(currCtrl.Text))
            {
                return;
            }
            float totalOut = (float)Convert.ToSingle(currCtrl.Text);
            float maxOut = (float)Convert.ToSingle(CurrentRecord[FormatBackupKey(auxQtyBindField)]);
            // With a scanned quantity of 50, typing 60 is refused and the text returns to its
            // value before the edit.
            if (totalOut > maxOut)
            {
                LtMessageBox.MessageInfo("数量不能大于容器数量!");
                currCtrl.Text = currValue;
                currCtrl.Focus();
            }

            // The row is updated from the text as it stands, which after a refusal is the restored
            // value.
            if (barcodeController.CurrentBarcodeContext.Category == BarcodeViewController.StandardBarcode)
            {
                UpdateAuxQty(Convert.ToSingle(currCtrl.Text));
            }


        }

        /// <summary>
        /// Lays out and fills the capacity panel, and adds or removes the focus handlers on the
        /// quantity box. Runs on each change of the panel's parent and when
        /// UpdateContainerEditorStatus finds the panel already attached.
        /// </summary>
        private void RefreshContainerInfo(Panel containerPanel)
        {
            var barcodeUiInfo = _containerPanels[auxQtyBindField];
            // Restores the width saved in the panel's Tag for the control it sits beside.
            Action<int> resetLayout = x =>
            {
                IgnoreCaseHashtable prevInfo = (IgnoreCaseHashtable)containerPanel.Tag;
                Control prevControl = (Control)prevInfo["PrevControl"];
                int width = (int)prevInfo["PrevControlWidth"];
                prevControl.Width = width;
            };

            // Adds the focus handlers only when not yet added and removes them on false;
            // IsAddValueControlEvent keeps them from being added twice. Removing with new delegate
            // instances works because delegates with the same target and method are equal.
            Action<string, bool> setEditEvent = (key, isRegister) =>
            {
                ScmBillForm.ContainerBarcodeUiInfo editInfo = _containerPanels[key];
                var isAdded = editInfo.IsAddValueControlEvent;
                if (!isAdded && isRegister != false)
                {
                    editInfo.ValueControl.GotFocus += new EventHandler(OutGotFocus);
                    editInfo.ValueControl.LostFocus += new EventHandler(OutLostFocus);
                    editInfo.IsAddValueControlEvent = true;
                    // If the box already has focus, its text is saved at once, as a later GotFocus
                    // would do.
                    if (editInfo.ValueControl.Focused)
                    {
                        OutGotFocus(editInfo.ValueControl, EventArgs.Empty);
                    }
                }
                else if (!isRegister)
                {
                    editInfo.ValueControl.GotFocus -= new EventHandler(OutGotFocus);
                    editInfo.ValueControl.LostFocus -= new EventHandler(OutLostFocus);
                    editInfo.IsAddValueControlEvent = false;
                }
            };

            // Detached panel: hide it, restore the neighbour's width once, clear the layout flag
            // and remove the focus handlers.
            if (containerPanel.Parent == null)
            {
                containerPanel.Visible = false;

                if (containerPanel.Tag != null)
                {
                    resetLayout.Invoke(1);
                    barcodeUiInfo.IsEditDefaultLayout = false;
                    containerPanel.Tag = null;
                }

                //remove events
                if (CurrentIsContainerBarcode)
                {
                    foreach (var item in _containerPanels)
                    {
                        if (item.Value.IsAddValueControlEvent)
                        {
                            setEditEvent(item.Key, false);
                        }
                    }
                }

                return;
            }

            Control columnControlMaxRight = null;
            int maxRight = -1;
            int parentWidth = containerPanel.Parent.ClientSize.Width;
            int maxControlWidth = parentWidth;
            // Picks the sibling with the largest Left as the control to share its row with the
            // panel; each time a further-right sibling is found, the width limit becomes the
            // parent width less the previous pick's width less 3.
            foreach (Control item in containerPanel.Parent.Controls)
            {
                if (item != containerPanel && item.Left > maxRight)
                {
                    if (columnControlMaxRight != null)
                    {
                        maxControlWidth = parentWidth - columnControlMaxRight.Width - 3;
                    }
                    columnControlMaxRight = item;
                    maxRight = item.Left;
                }
            }

            // Layout needs at least one sibling beside the panel.
            if (columnControlMaxRight == null)
            {
                throw new Exception("maxrightcontrol null error");
            }

            // The neighbour's width is saved only on the first layout, so restoring it always
            // returns the original width.
            if (!barcodeUiInfo.IsEditDefaultLayout)
            {
                IgnoreCaseHashtable prevInfo = new IgnoreCaseHashtable();
                prevInfo["PrevControl"] = columnControlMaxRight;
                prevInfo["PrevControlWidth"] = columnControlMaxRight.Width;
                containerPanel.Tag = prevInfo;
            }

            //modify layout          
            if (columnControlMaxRight.Width > maxControlWidth)
            {
                columnControlMaxRight.Width = maxControlWidth;
            }

            if (CurrentIsContainerBarcode)
            {
                int barcodeType = CurrentRecord["FBarcodeType"] != null ? Convert.ToInt32(CurrentRecord["FBarcodeType"]) : 0;
                ScmBillForm.ContainerBarcodeUiInfo containerInfo = _containerPanels[auxQtyBindField];
                if (barcodeType == BarcodeType.Container || barcodeType == BarcodeType.Deducted)
                {
                    if (!containerInfo.IsAddValueControlEvent)
                    {
                        setEditEvent.Invoke(auxQtyBindField, true);
                    }
                }
            }

            // Controls[1] is the panel's read-only box, which shows the scanned quantity as the
            // capacity.
            containerPanel.Controls[1].Text = CurrentRecord[FormatBackupKey(auxQtyBindField)] + "";

            // Placed once per attach: with a neighbour at Left 40, Width 200 and a panel 109 wide,
            // the panel's Left is 40 + 91 + 1 = 132 and the neighbour shrinks to 92.
            if (!barcodeUiInfo.IsEditDefaultLayout)
            {
                containerPanel.Left = columnControlMaxRight.Left + (columnControlMaxRight.Width - containerPanel.Width) + 1;
                containerPanel.Top = columnControlMaxRight.Top;

                columnControlMaxRight.Width = containerPanel.Left - columnControlMaxRight.Left;
                containerPanel.Visible = true;
                containerPanel.BringToFront();
                barcodeUiInfo.IsEditDefaultLayout = true;
            }
        }

        /// <summary>
        /// Builds the capacity panel: a label and a read-only box anchored top right. The box is a
        /// local, not the form's txtAuxQty field.
        /// </summary>
        protected virtual Panel CreateContainerPanel()
        {
            Panel containerpanel = new Panel();
            Label labelAuxQty = new Label();
            labelAuxQty.Text = "容量";
            labelAuxQty.Width = 35;
            labelAuxQty.Font = new Font("宋体", 9F, System.Drawing.FontStyle.Regular);
            labelAuxQty.Location = new System.Drawing.Point(0, 0);
            TextBox txtAuxQty = new TextBox();
            txtAuxQty.ReadOnly = true;
            txtAuxQty.Width = 70;
            txtAuxQty.Font = labelAuxQty.Font;
            txtAuxQty.Location = new System.Drawing.Point(labelAuxQty.Left + labelAuxQty.Width + 1, labelAuxQty.Top);

            labelAuxQty.Top = 3;

            containerpanel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            // Sized from the box's Left before it moves, 36 + 70 + 3 = 109 wide.
            containerpanel.Size = new Size(txtAuxQty.Left + txtAuxQty.Width + 3, Math.Max(labelAuxQty.Height, txtAuxQty.Height));
            containerpanel.Controls.Add(labelAuxQty);
            containerpanel.Controls.Add(txtAuxQty);
            labelAuxQty.Left = 0;
            txtAuxQty.Left = labelAuxQty.Width + labelAuxQty.Left + 2;

            // Attaching or detaching the panel triggers its layout through this handler.
            containerpanel.ParentChanged += (sender, e) =>
                {
                    RefreshContainerInfo(containerpanel);
                };

            return containerpanel;
        }

        /// <summary>
        /// 更新editform内控件只读属性
        /// </summary>
        private void UpdateContainerEditorStatus()
        {
            Panel containerEditPanel;
            // The panel and its entry are made once; ValueControl is the form's txtAuxQty, which
            // receives the focus handlers.
            if (!_containerPanels.ContainsKey(auxQtyBindField))
            {
                var newContainnerInfo = new ScmBillForm.ContainerBarcodeUiInfo();
                containerEditPanel = this.CreateContainerPanel();
                newContainnerInfo.ShowPanel = containerEditPanel;
                newContainnerInfo.ValueControl = txtAuxQty;
                _containerPanels.Add(auxQtyBindField, newContainnerInfo);
            }
            else
            {
                containerEditPanel = _containerPanels[auxQtyBindField].ShowPanel;
            }

            // A container row makes txtAuxQty editable and attaches the panel; a fresh attach lays
            // it out through ParentChanged, so an already attached panel is refreshed directly.
            if (CurrentRecord != null && CurrentIsContainerBarcode)
            {
                txtAuxQty.ReadOnly = false;
                if (containerEditPanel.Parent != txtAuxQty.Parent)
                {
                    containerEditPanel.Parent = txtAuxQty.Parent;
                }
                else
                {
                    RefreshContainerInfo(containerEditPanel);
                }

            }
            else
            {
                txtAuxQty.ReadOnly = true;
                if (containerEditPanel.Parent != null)
                {
                    // Removing the panel raises ParentChanged, which hides it and restores the
                    // neighbour's width.
                    containerEditPanel.Parent.Controls.Remove(containerEditPanel);
                }
                containerEditPanel.Parent = null;
            }
        }

        #endregion

        #region Designer
        /// <summary>
        /// Disposed with the form when set.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label1;
        private Selvirio.UI.TextBoxEx txtBarcode;
        private System.Windows.Forms.Button btnCreate;
        private System.Windows.Forms.Panel panelHeader;
        private System.Windows.Forms.Panel panelSubmit;
        /// <summary>
        /// Bound to barcodeController in the Load handler, which fills its rows through
        /// CreateViewItem.
        /// </summary>
        private System.Windows.Forms.ListView lstBarcodes;
        private System.Windows.Forms.Panel panelFooter;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnSubmit;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.RadioButton rdoOut;
        /// <summary>
        /// Checked by default, so the form opens in add mode.
        /// </summary>
        private System.Windows.Forms.RadioButton rdoIn;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabBarcodes;
        private System.Windows.Forms.TabPage tabCondition;
        /// <summary>
        /// Shows the condition description set when a package opens under an active condition.
        /// </summary>
        private System.Windows.Forms.Label lblConditionDesc;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Button btnSubmitAndPrint;
        private System.Windows.Forms.TabPage tabEdit;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtDetailBarcode;
        /// <summary>
        /// Editable only while a container row is current; its focus handlers enforce the capacity.
        /// </summary>
        private System.Windows.Forms.TextBox txtAuxQty;
        private System.Windows.Forms.TextBox txtBatchNo;
        private System.Windows.Forms.TextBox txtItem;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel3;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the controls from the form's resources and wires the button clicks;
        /// rdoIn starts checked and txtBarcode is only wired to KeyEnter later, in the Load
        /// handler.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StandardPackageForm));
            this.label1 = new System.Windows.Forms.Label();
            this.txtBarcode = new Selvirio.UI.TextBoxEx();
            this.btnCreate = new System.Windows.Forms.Button();
            this.panelHeader = new System.Windows.Forms.Panel();
            this.panelSubmit = new System.Windows.Forms.Panel();
            this.btnSubmitAndPrint = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnSubmit = new System.Windows.Forms.Button();
            this.lstBarcodes = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.panelFooter = new System.Windows.Forms.Panel();
            this.btnDelete = new System.Windows.Forms.Button();
            this.rdoOut = new System.Windows.Forms.RadioButton();
            this.rdoIn = new System.Windows.Forms.RadioButton();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabBarcodes = new System.Windows.Forms.TabPage();
            this.tabCondition = new System.Windows.Forms.TabPage();
            this.lblConditionDesc = new System.Windows.Forms.Label();
            this.tabEdit = new System.Windows.Forms.TabPage();
            this.panel2 = new System.Windows.Forms.Panel();
            this.txtDetailBarcode = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.panel4 = new System.Windows.Forms.Panel();
            this.txtAuxQty = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.txtBatchNo = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.txtItem = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.panelHeader.SuspendLayout();
            this.panelSubmit.SuspendLayout();
            this.panelFooter.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabBarcodes.SuspendLayout();
            this.tabCondition.SuspendLayout();
            this.tabEdit.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // txtBarcode
            // 
            resources.ApplyResources(this.txtBarcode, "txtBarcode");
            this.txtBarcode.CanRaiseEnteryWithEmpty = false;
            this.txtBarcode.FocusCaptionKey = null;
            this.txtBarcode.IdKey = null;
            this.txtBarcode.IdValue = null;
            this.txtBarcode.IsFocusSelectAll = false;
            this.txtBarcode.LostFocusCaptionKey = null;
            this.txtBarcode.Name = "txtBarcode";
            // 
            // btnCreate
            // 
            resources.ApplyResources(this.btnCreate, "btnCreate");
            this.btnCreate.Name = "btnCreate";
            this.btnCreate.Click += new System.EventHandler(this.btnCreate_Click);
            // 
            // panelHeader
            // 
            this.panelHeader.Controls.Add(this.txtBarcode);
            this.panelHeader.Controls.Add(this.btnCreate);
            this.panelHeader.Controls.Add(this.label1);
            resources.ApplyResources(this.panelHeader, "panelHeader");
            this.panelHeader.Name = "panelHeader";
            // 
            // panelSubmit
            // 
            this.panelSubmit.Controls.Add(this.btnSubmitAndPrint);
            this.panelSubmit.Controls.Add(this.btnCancel);
            this.panelSubmit.Controls.Add(this.btnSubmit);
            resources.ApplyResources(this.panelSubmit, "panelSubmit");
            this.panelSubmit.Name = "panelSubmit";
            // 
            // btnSubmitAndPrint
            // 
            resources.ApplyResources(this.btnSubmitAndPrint, "btnSubmitAndPrint");
            this.btnSubmitAndPrint.Name = "btnSubmitAndPrint";
            this.btnSubmitAndPrint.Click += new System.EventHandler(this.btnSubmitAndPrint_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            // 
            // btnSubmit
            // 
            resources.ApplyResources(this.btnSubmit, "btnSubmit");
            this.btnSubmit.Name = "btnSubmit";
            this.btnSubmit.Click += new System.EventHandler(this.btnSubmit_Click);
            // 
            // lstBarcodes
            // 
            this.lstBarcodes.CheckBoxes = true;
            this.lstBarcodes.Columns.Add(this.columnHeader1);
            this.lstBarcodes.Columns.Add(this.columnHeader2);
            this.lstBarcodes.Columns.Add(this.columnHeader3);
            this.lstBarcodes.Columns.Add(this.columnHeader4);
            this.lstBarcodes.Columns.Add(this.columnHeader5);
            resources.ApplyResources(this.lstBarcodes, "lstBarcodes");
            this.lstBarcodes.FullRowSelect = true;
            this.lstBarcodes.Name = "lstBarcodes";
            this.lstBarcodes.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // columnHeader2
            // 
            resources.ApplyResources(this.columnHeader2, "columnHeader2");
            // 
            // columnHeader3
            // 
            resources.ApplyResources(this.columnHeader3, "columnHeader3");
            // 
            // columnHeader4
            // 
            resources.ApplyResources(this.columnHeader4, "columnHeader4");
            // 
            // columnHeader5
            // 
            resources.ApplyResources(this.columnHeader5, "columnHeader5");
            // 
            // panelFooter
            // 
            this.panelFooter.Controls.Add(this.btnDelete);
            this.panelFooter.Controls.Add(this.rdoOut);
            this.panelFooter.Controls.Add(this.rdoIn);
            resources.ApplyResources(this.panelFooter, "panelFooter");
            this.panelFooter.Name = "panelFooter";
            // 
            // btnDelete
            // 
            resources.ApplyResources(this.btnDelete, "btnDelete");
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // rdoOut
            // 
            resources.ApplyResources(this.rdoOut, "rdoOut");
            this.rdoOut.Name = "rdoOut";
            this.rdoOut.TabStop = false;
            // 
            // rdoIn
            // 
            this.rdoIn.Checked = true;
            resources.ApplyResources(this.rdoIn, "rdoIn");
            this.rdoIn.Name = "rdoIn";
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabBarcodes);
            this.tabControl1.Controls.Add(this.tabCondition);
            this.tabControl1.Controls.Add(this.tabEdit);
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            // 
            // tabBarcodes
            // 
            this.tabBarcodes.Controls.Add(this.lstBarcodes);
            resources.ApplyResources(this.tabBarcodes, "tabBarcodes");
            this.tabBarcodes.Name = "tabBarcodes";
            // 
            // tabCondition
            // 
            this.tabCondition.Controls.Add(this.lblConditionDesc);
            resources.ApplyResources(this.tabCondition, "tabCondition");
            this.tabCondition.Name = "tabCondition";
            // 
            // lblConditionDesc
            // 
            resources.ApplyResources(this.lblConditionDesc, "lblConditionDesc");
            this.lblConditionDesc.Name = "lblConditionDesc";
            // 
            // tabEdit
            // 
            this.tabEdit.Controls.Add(this.panel2);
            this.tabEdit.Controls.Add(this.panel4);
            this.tabEdit.Controls.Add(this.panel3);
            this.tabEdit.Controls.Add(this.panel1);
            resources.ApplyResources(this.tabEdit, "tabEdit");
            this.tabEdit.Name = "tabEdit";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.txtDetailBarcode);
            this.panel2.Controls.Add(this.label6);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // txtDetailBarcode
            // 
            resources.ApplyResources(this.txtDetailBarcode, "txtDetailBarcode");
            this.txtDetailBarcode.Name = "txtDetailBarcode";
            this.txtDetailBarcode.ReadOnly = true;
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.txtAuxQty);
            this.panel4.Controls.Add(this.label5);
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.Name = "panel4";
            // 
            // txtAuxQty
            // 
            resources.ApplyResources(this.txtAuxQty, "txtAuxQty");
            this.txtAuxQty.Name = "txtAuxQty";
            this.txtAuxQty.ReadOnly = true;
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.txtBatchNo);
            this.panel3.Controls.Add(this.label4);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // txtBatchNo
            // 
            resources.ApplyResources(this.txtBatchNo, "txtBatchNo");
            this.txtBatchNo.Name = "txtBatchNo";
            this.txtBatchNo.ReadOnly = true;
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.txtItem);
            this.panel1.Controls.Add(this.label3);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // txtItem
            // 
            resources.ApplyResources(this.txtItem, "txtItem");
            this.txtItem.Name = "txtItem";
            this.txtItem.ReadOnly = true;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // StandardPackageForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.panelFooter);
            this.Controls.Add(this.panelHeader);
            this.Controls.Add(this.panelSubmit);
            this.Name = "StandardPackageForm";
            this.panelHeader.ResumeLayout(false);
            this.panelSubmit.ResumeLayout(false);
            this.panelFooter.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabBarcodes.ResumeLayout(false);
            this.tabCondition.ResumeLayout(false);
            this.tabEdit.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

    }
}
