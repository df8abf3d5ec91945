/*
 * Base window for barcode-scanning child forms. Each scan reaches OnBarcodeTigger, which blocks a
 * reused general barcode and builds a basic-information request. BeforeBarcodeRequest then adds
 * package or standard query-script arguments cached during initialization, and the request goes to
 * the ERP adapter, or in offline mode to a local parser. An error response goes to
 * OnBarcodeErrorHandler; a good one that OnBarcodeHandler accepts is added to the
 * BarcodeViewController and the UI refreshes. Subclasses steer this through virtual flags and
 * hooks, static helpers judge stock and stock-place responses, and the offline flag is mirrored
 * into the shared UseOffline entry and cleared on close.
 */
using System;
using System.Text.RegularExpressions;
using Selvirio.Business;
using Selvirio.Device;
using Furious.Common;
using Selvirio.UI;

namespace Selvirio.AppClient
{
    public class BarcodeChildForm : ChildForm
    {
        /// <summary>
        /// Resolved on the first use of ErpAdapter and kept for the form's lifetime.
        /// </summary>
        IErpAdapter _erpAdapter;
        private ManualBarcodeDevice manualBarcodeDevice;
        /// <summary>
        /// Backing field of EmptyStockPlace, created lazily and shared by every form.
        /// </summary>
        private static OperationResponse _emptySp;
        private System.ComponentModel.IContainer components;



        public BarcodeChildForm()
        {
            InitializeComponent();

            // Goes through the setter, so constructing any such form writes UseOffline false into
            // the global store.
            IsOffline = false;
        }

        public override bool UseRaiseBarcodeTrigger
        {
            get { return true; }
        }

        private Selvirio.UI.BarcodeViewController barcodeController;
        public Selvirio.UI.BarcodeViewController BarcodeController
        {
            get { return barcodeController; }
            private set { barcodeController = value; }
        }


        #region 是否是离线模式,设置为True时将不提交服务而使用本地数据进行操作

        private bool _isOffline;
        /// <summary>
        /// The setter mirrors the value into GlobalObject["UseOffline"]; while true, scans go to
        /// OnOfflineBarcodeQuery instead of the ERP adapter.
        /// </summary>
        protected bool IsOffline
        {
            get { return _isOffline; }
            set
            {
                _isOffline = value;
                if (value)
                {
                    GlobalObject["UseOffline"] = true;
                }
                else
                {
                    GlobalObject["UseOffline"] = false;
                }
            }
        }

        #endregion
        /// <summary>
        /// Holds query-script settings read once in OnInitialization; a group's keys are present
        /// only when every setting of that group was found.
        /// </summary>
        protected readonly IgnoreCaseHashtable _configCache = new IgnoreCaseHashtable();





        /// <summary>
        /// Clears the shared offline flag after the base close handling, so the flag does not
        /// outlive this form.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            GlobalObject["UseOffline"] = false;
        }

        protected IErpAdapter ErpAdapter
        {
            get
            {
                if (_erpAdapter == null)
                {
                    _erpAdapter = GlobalObject.ContainerAdapter.Resolve<IErpAdapter>();
                }

                return _erpAdapter;
            }
        }
        /// <summary>
        /// Resolves the device registered under the name ManualBarcodeDevice on first use; the cast
        /// throws InvalidCastException if that registration has another type.
        /// </summary>
        protected ManualBarcodeDevice VirtualBarcodeDevice
        {
            get
            {
                if (manualBarcodeDevice == null)
                {
                    manualBarcodeDevice = (ManualBarcodeDevice)GlobalObject.ContainerAdapter.Resolve<IBarcodeDevice>("ManualBarcodeDevice");
                }

                return manualBarcodeDevice;
            }
        }


        /// <summary>
        /// 获取当前时间
        /// </summary>
        protected DateTime CurrentSystemDateTime
        {
            // Asks the database for its clock on every read, so each access is a round trip.
            get
            {
                return (DateTime)DbInstance.ExecuteScalar("select getdate()");
            }
        }
        /// <summary>
        /// Standard settings are cached only when category and type come back as boxed ints and the
        /// script value is non-empty; package settings need an int type and a non-empty value. The
        /// `as int?` test treats a value stored as another type, such as a long, as missing. For
        /// example, a missing QueryScriptType leaves all three standard keys out, so
        /// LoadStandardBarcodeConfig adds nothing.
        /// </summary>
        protected override void OnInitialization()
        {
            base.OnInitialization();
            BarcodeController = new BarcodeViewController();

            if (UseStandardBarcodeConfig)
            {
                var queryScriptTypeCategory = SystemParameterManager.GetSystemConfig(CurrentFunctionalInfo.Key, "QueryScriptTypeCategory") as int?;
                if (queryScriptTypeCategory != null)
                {
                    var queryScriptType = SystemParameterManager.GetSystemConfig(CurrentFunctionalInfo.Key, "QueryScriptType") as int?;
                    if (queryScriptType != null)
                    {

                        var queryScriptValue = SystemParameterManager.GetSystemConfig(CurrentFunctionalInfo.Key, "QueryScriptValue") as string;
                        if (!string.IsNullOrEmpty(queryScriptValue))
                        {
                            _configCache["QueryScriptTypeCategory"] = queryScriptTypeCategory.Value;
                            _configCache["QueryScriptType"] = queryScriptType.Value;
                            _configCache["QueryScriptValue"] = queryScriptValue;
                        }
                    }
                }
            }

            if (UsePackageBarcodeConfig)
            {
                var queryScriptType = SystemParameterManager.GetSystemConfig(CurrentFunctionalInfo.Key, "Package_QueryScriptType") as int?;
                if (queryScriptType != null)
                {
                    var queryScriptValue = SystemParameterManager.GetSystemConfig(CurrentFunctionalInfo.Key, "Package_QueryScriptValue") as string;
                    if (!string.IsNullOrEmpty(queryScriptValue))
                    {
                        _configCache["Package_QueryScriptType"] = queryScriptType.Value;
                        _configCache["Package_QueryScriptValue"] = queryScriptValue;
                    }
                }

            }

        }


        /// <summary>
        /// Both flags default to false; a subclass overrides them so OnInitialization reads its
        /// settings and the Load methods pass them on.
        /// </summary>
        protected virtual bool UseStandardBarcodeConfig
        {
            get { return false; }
        }

        protected virtual bool UsePackageBarcodeConfig
        {
            get { return false; }
        }



        /// <summary>
        /// When true, a general barcode that is already scanned and marked unusable may be queried
        /// again.
        /// </summary>
        protected virtual bool CanScanExistsBarcode
        {
            get
            {
                return false;
            }
        }

        protected virtual void LoadPackageBarcodeConfig(BarcodeRequest barcodeRequest)
        {
            if (UsePackageBarcodeConfig && _configCache.ContainsKey("Package_QueryScriptType"))
            {
                barcodeRequest.Arguments["Package_QueryScriptType"] = _configCache["Package_QueryScriptType"];
                barcodeRequest.Arguments["Package_QueryScriptValue"] = _configCache["Package_QueryScriptValue"];
            }
        }

        /// <summary>
        /// The category is sent under the argument name QueryScriptCategory, not the cache's
        /// QueryScriptTypeCategory.
        /// </summary>
        protected virtual void LoadStandardBarcodeConfig(BarcodeRequest barcodeRequest)
        {
            if (UseStandardBarcodeConfig && _configCache.ContainsKey("QueryScriptTypeCategory"))
            {
                barcodeRequest.Arguments["QueryScriptCategory"] = _configCache["QueryScriptTypeCategory"];
                barcodeRequest.Arguments["QueryScriptType"] = _configCache["QueryScriptType"];
                barcodeRequest.Arguments["QueryScriptValue"] = _configCache["QueryScriptValue"];
            }
        }

        /// <summary>
        /// The barcode itself picks the settings group, and only one group is added to each
        /// request.
        /// </summary>
        protected virtual void BeforeBarcodeRequest(BarcodeRequest barcodeRequest)
        {
            if (BarcodeViewController.IsPackageBarcode(barcodeRequest.Barcode))
            {
                LoadPackageBarcodeConfig(barcodeRequest);
            }
            else
            {
                LoadStandardBarcodeConfig(barcodeRequest);
            }
        }



        protected override void OnBarcodeTigger(IBarcodeDevice device, string barcode)
        {
            base.OnBarcodeTigger(device, barcode);

            if (string.IsNullOrEmpty(barcode))
            {
                return;
            }

            //防止重复扫描通用条码
            var tmp = BarcodeController.Find(barcode);
            // Only a general-category barcode already in the controller and no longer usable is
            // blocked; any other repeat is queried again.
            if (tmp != null && BarcodeViewController.IsGeneralBarcode(tmp.BarcodeContext.Category) && !tmp.CanUse && !CanScanExistsBarcode)
            {
                LtMessageBox.MessageInfo(string.Format("条形码:{0} 已被扫描", barcode));
                return;
            }

            BarcodeRequest barcodeRequest = new BarcodeRequest();
            barcodeRequest.Barcode = barcode;
            barcodeRequest.Key = (int)Business.BarcodeRequestKey.QueryBarcodeBasicInformation;

            BeforeBarcodeRequest(barcodeRequest);

            OperationResponse barcodeResponse;

            try
            {
                // The high beep sounds whenever the query returns without throwing, even for a
                // null or error response. An exception gives the low beep and an error box, and
                // the scan goes no further.
                barcodeResponse = IsOffline ?
                    OnOfflineBarcodeQuery(barcodeRequest) :
                    ErpAdapter.Query(AuthInfo, barcodeRequest);
                device.Sound(BarcodeBeepLevel.High);
            }
            catch (Exception e)
            {
                Logger.Error(e.Message, e);
                device.Sound(BarcodeBeepLevel.Low);
                LtMessageBox.MessageError(e.Message);
                return;
            }

            // A null response, which OnOfflineBarcodeQuery returns for unrecognised barcodes, is
            // dropped without a message.
            if (barcodeResponse != null)
            {
                if (barcodeResponse.ErrorCode != 0)
                {
                    OnBarcodeErrorHandler(device, barcodeResponse);
                }
                else
                {
                    if (OnBarcodeHandler(device, barcodeResponse))
                    {
                        // The controller is marked modified and the response added only when the
                        // handler accepts it.
                        BarcodeController.SetModify();
                        BarcodeController.Add(barcodeResponse);
                        OnRefreshUI();
                    }
                }
            }
        }


        /// <summary>
        /// The default accepts every successful response; a subclass returns false to keep a
        /// response out of the controller.
        /// </summary>
        protected virtual bool OnBarcodeHandler(IBarcodeDevice device, OperationResponse barcodeResponse)
        {
            return true;
        }

        /// <summary>
        /// Builds responses without the server. A barcode holding CK, text, a pipe, CW and text
        /// becomes a stock response whose ID, number and name fields all hold the raw text; e.g.
        /// "CKA1|CWB2" gives stock A1 and place B2, and a CW part of * sets FIsStockMgr. Package
        /// barcodes yield a package record, and anything else returns null.
        /// </summary>
        protected virtual OperationResponse OnOfflineBarcodeQuery(BarcodeRequest barcodeRequest)
        {
            // 检查是否是库区 或库位 条码
            Regex reg1 = new Regex("CK(?<CK>.+)\\|CW(?<CW>.+)", RegexOptions.IgnoreCase);
            Match m1 = reg1.Match(barcodeRequest.Barcode);
            if (m1.Success)
            {
                string ck = m1.Groups["CK"].Value;
                string cw = m1.Groups["CW"].Value;
                OperationResponse _response = new OperationResponse();
                _response.Barcode = barcodeRequest.Barcode;
                _response.Category = (int)BarcodeCategory.Stock;
                IgnoreCaseHashtable _stockStockPlaceData = new IgnoreCaseHashtable();
                _stockStockPlaceData.Add("FStockID", ck);//库区ID
                _stockStockPlaceData.Add("FStockNumber", ck);//库区编码
                _stockStockPlaceData.Add("FStockName", ck);//库区名称
                _stockStockPlaceData.Add("FIsStockMgr", cw.Equals("*"));//是否仓库位置管理
                _stockStockPlaceData.Add("FSPID", cw);//仓库位置ID
                _stockStockPlaceData.Add("FSPName", cw);//仓库位置名称
                _stockStockPlaceData.Add("FSPNumber", cw);//仓库位置编码

                _response.PrimaryRecords.Add(_stockStockPlaceData);
                return _response;
            }
            else if (BarcodeViewController.IsPackageBarcode(barcodeRequest.Barcode))
            {
                OperationResponse response = new OperationResponse();
                response.Category = (int)BarcodeCategory.Package;
                response.Barcode = barcodeRequest.Barcode;
                // The package flag and barcode are set both on HelperRecord and on the single
                // primary record.
                response.HelperRecord["FIsPackage"] = true;
                response.HelperRecord["FBarcode"] = barcodeRequest.Barcode;
                IgnoreCaseHashtable recordValue = new IgnoreCaseHashtable();

                recordValue["FIsPackage"] = true;
                recordValue["FBarcode"] = barcodeRequest.Barcode;
                response.PrimaryRecords.Add(recordValue);
                return response;
            }


            return null;
        }

        /// <summary>
        /// Shows the server's error message, then sounds the low beep.
        /// </summary>
        protected virtual void OnBarcodeErrorHandler(IBarcodeDevice device, OperationResponse barcodeResponse)
        {
            LtMessageBox.MessageError(barcodeResponse.ErrorMessage);
            device.Sound(BarcodeBeepLevel.Low);
        }

        #region 刷新界面

        protected virtual void OnRefreshUI()
        {
            BarcodeController.RefreshBindControlsUI();
        }

        /// <summary>
        /// Public entry for clearing the form; subclasses extend OnReset rather than this method.
        /// </summary>
        public void Reset()
        {
            OnReset();
        }

        protected virtual void OnReset()
        {
            BarcodeController.Reset();
        }



        /// <summary>
        /// Sentinel for choosing no stock place; IsStockPlaceEmpty recognises it by reference and
        /// by its FSPID of 0. It is one static object, so a change to its records is seen by every
        /// form.
        /// </summary>
        public static OperationResponse EmptyStockPlace
        {
            get
            {
                if (_emptySp == null)
                {
                    _emptySp = new OperationResponse();
                    _emptySp.Category = 0x20;
                    _emptySp.Barcode = "CW*";
                    IgnoreCaseHashtable hp = new IgnoreCaseHashtable();
                    hp["FSPID"] = 0;
                    hp["FSPName"] = "*";
                    hp["FSPNumber"] = "*";
                    _emptySp.PrimaryRecords.Add(hp);
                }
                return _emptySp;
            }
        }

        /// <summary>
        /// FStockIsStockMgr decides whenever it holds a value, even false, and FIsStockMgr is
        /// consulted only otherwise; e.g. FStockIsStockMgr false with FIsStockMgr true gives false.
        /// The bool casts throw if either field holds a non-bool.
        /// </summary>
        private static bool IsStockManager(IgnoreCaseHashtable record)
        {
            if (record["FStockIsStockMgr"] != null && record["FStockIsStockMgr"] != System.DBNull.Value)
            {
                return (bool)record["FStockIsStockMgr"];
            }
            if (record["FIsStockMgr"] != null && record["FIsStockMgr"] != System.DBNull.Value && (bool)record["FIsStockMgr"])
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// A null response counts as not position-managed; otherwise the row from
        /// GetResponseRowData decides.
        /// </summary>
        public static bool IsStockManager(OperationResponse response)
        {
            if (response == null)
                return false;
            var rowData = BarcodeViewController.GetResponseRowData(response);
            return IsStockManager(rowData);
        }

        /// <summary>
        /// 检测是否为空的仓库位置
        /// </summary>
        /// <param name="stockData"></param>
        /// <returns></returns>
        public static bool IsStockPlaceEmpty(OperationResponse stockData)
        {
            // Empty when the response is null, is the EmptyStockPlace sentinel, or has an FSPID
            // that is null, DBNull or prints as 0; e.g. an int 0 and the string "0" both count as
            // empty.
            if (stockData == null)
            {
                return true;
            }
            if (ReferenceEquals(stockData, EmptyStockPlace))
            {
                return true;
            }
            var rowData = BarcodeViewController.GetResponseRowData(stockData);
            if (rowData["FSPID"] == null || rowData["FSPID"] == System.DBNull.Value)
            {
                return true;
            }
            if (rowData["FSPID"].ToString().Equals("0"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Empty when the response is null, its row lacks FStockID, or FStockID is null, DBNull or
        /// prints as 0. Unlike IsStockPlaceEmpty, it checks for the key first and does not compare
        /// with the sentinel.
        /// </summary>
        public static bool IsStockEmpty(OperationResponse stockData)
        {
            if (stockData == null)
            {
                return true;
            }
            var rowData = BarcodeViewController.GetResponseRowData(stockData);
            if (!rowData.ContainsKey("FStockID"))
            {
                return true;
            }
            if (rowData["FStockID"] == null || rowData["FStockID"] == System.DBNull.Value || rowData["FStockID"].ToString().Equals("0"))
            {
                return true;
            }
            return false;
        }

        #endregion

        /// <summary>
        /// Disposes the designer components before the base form's own disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets up a 238 by 270 client area with DPI scaling and scrolling.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(238, 270);
            this.Name = "BarcodeChildForm";
            this.Text = "BarcodeChildForm";
            this.ResumeLayout(false);
        }
    }
}
