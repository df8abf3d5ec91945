/*
 * A transfer-bill form that moves the four source and destination stock and stock-place editors
 * onto a warehouse tab and lets stock barcodes fill either the transfer-out (SC) or the
 * transfer-in (DC) side. OnCreateEditor captures the four text boxes by key. OnInitializeEditors
 * then moves them onto tabTransferInfo and hooks their GotFocus events, so focusing a side calls
 * ChangeBarcodeAcceptStock, which records the mode and sets or restores bit 32 of ManagerStatus. A
 * barcode shaped like CK...|CW... becomes a SQL query whose result columns carry the current
 * side's prefix. After each valid DataQuery response with no transfer editor focused, the side
 * flips, so the next stock scan fills the other side.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Selvirio.Business.Terminals;
using Selvirio.Device;
using Selvirio.K3ErpBusiness;
using Selvirio.Business;
using Selvirio.UI;

namespace Selvirio.AppClient
{
    /// <summary>
    /// 调拨单标准作业
    /// </summary>
    public partial class StockTransferStandard : DynamicScmBillForm
    {
        /// <summary>
        /// This ManagerStatus bit is set while the transfer-in side is active; its value from the
        /// base status is kept in oldAlwaysCanAccessStockInput.
        /// </summary>
        private const int AlwaysCanAccessStockInputStatus = 32;

        /// <summary>
        /// Keys are editor keys. The values start as null and are filled by OnCreateEditor, and
        /// OnInitializeStockInfos dereferences all four, so every key must have been created as an
        /// editor before that runs.
        /// </summary>
        protected readonly Dictionary<string, Control> transferControls = new Dictionary<string, Control>
                                                                              {
                                                                                  {"txtFSCStockNumber", null},
                                                                                  {"txtFSCSPNumber", null},
                                                                                  {"txtFDCStockNumber", null},
                                                                                  {"txtFDCSPNumber", null}
                                                                              };
                /// <summary>
                /// The side that stock barcodes currently fill. Its default is TransferredOut, so
                /// the first stock scan fills the FSC columns.
                /// </summary>
                private StockTransferAcceptStock _acceptStock;
        /// <summary>
        /// When true, OnBarcodeResponseValid flips the side after each stock query; derived forms
        /// can set it to false.
        /// </summary>
        protected bool _autoChangeAcceptStock;

        /// <summary>
        /// Holds either 0 or 32, depending on whether bit 32 was set in the status returned by the
        /// base class.
        /// </summary>
        private int oldAlwaysCanAccessStockInput;

        public StockTransferStandard()
        {
            InitializeComponent();
            CanRaiseEditorChanged = true;
            _autoChangeAcceptStock = true;
        }

        public override bool UseRaiseBarcodeTrigger
        {
            get { return true; }
        }

        protected override void OnInitializeEditors()
        {
            base.OnInitializeEditors();
            // Runs after base.OnInitializeEditors, so the text boxes recorded by OnCreateEditor
            // exist before they are moved.
            OnInitializeStockInfos(tabTransferInfo, transferControls);
        }

        protected override int OnInitManagerStatus()
        {
            var status = base.OnInitManagerStatus();
            // Example: a base status of 48 stores 32, while a base status of 16 stores 0.
            oldAlwaysCanAccessStockInput = (status & AlwaysCanAccessStockInputStatus);
            return status;
        }

        protected virtual void OnInitializeStockInfos(Control parentControl, Dictionary<string, Control> childControls)
        {
            foreach (var childControl in childControls)
            {
                // The container holding each text box, not the text box itself, is reparented onto
                // the given tab and brought to the front.
                childControl.Value.Parent.Parent = parentControl;
                childControl.Value.Parent.BringToFront();
            }
            // Focusing a source field selects TransferredOut, and focusing a destination field
            // selects TransferredIn.
            childControls["txtFSCStockNumber"].GotFocus += ChangeAcceptStockToSC;
            childControls["txtFSCSPNumber"].GotFocus += ChangeAcceptStockToSC;
            childControls["txtFDCStockNumber"].GotFocus += ChangeAcceptStockToDC;
            childControls["txtFDCSPNumber"].GotFocus += ChangeAcceptStockToDC;
        }

        private void ChangeAcceptStockToSC(object sender, EventArgs e)
        {
            ChangeBarcodeAcceptStock(StockTransferAcceptStock.TransferredOut);
        }

        private void ChangeAcceptStockToDC(object sender,EventArgs e)
        {
            ChangeBarcodeAcceptStock(StockTransferAcceptStock.TransferredIn);
        }

        protected override Control OnCreateEditor(EditorInfo info)
        {
           // Every editor is a plain TextBox named by its key; only the four transfer keys are
           // recorded.
           var textBox = new TextBox(){Name = info.EditorKey};
            if (transferControls.ContainsKey(info.EditorKey))
            {
                transferControls[info.EditorKey] = textBox;
            }

            return textBox;
        }

        /// <summary>
        /// Example: with a base status of 16 (old = 0), choosing In gives 16|32 = 48 and choosing
        /// Out gives (48 &amp; ~32)|0 = 16. With a base status of 48 (old = 32), Out gives (48
        /// &amp; ~32)|32 = 48, so bit 32 stays set.
        /// </summary>
        protected virtual void ChangeBarcodeAcceptStock(StockTransferAcceptStock acceptStock)
        {
            _acceptStock = acceptStock;
            if (acceptStock == StockTransferAcceptStock.TransferredIn)
            {
                ManagerStatus |= AlwaysCanAccessStockInputStatus;
            }
            else
            {
                ManagerStatus = (ManagerStatus & ~AlwaysCanAccessStockInputStatus) | oldAlwaysCanAccessStockInput;
            }
        }

        protected override bool OnBarcodeResponseValid(IBarcodeDevice device, string barcode, OperationResponse response)
        {
            var baseResult = base.OnBarcodeResponseValid(device, barcode, response);
            // Any follow-up runs only when the base check passed; the base result is returned
            // unchanged either way.
            if (_autoChangeAcceptStock)
            {
                if (baseResult)
                {
                    var setStock = true;
                    foreach (var transferControl in transferControls)
                    {
                        // A transfer editor with the focus has set the mode from its field (GotFocus).
                        // The toggle below runs only when no transfer editor has the focus.
                        if (transferControl.Value.Focused)
                        {
                            setStock = false;
                            break;
                        }
                    }
                    // Only DataQuery responses, the category OnCreateRequest puts in its
                    // arguments, cause the flip. The flip changes only _acceptStock, so
                    // ManagerStatus keeps whatever the last ChangeBarcodeAcceptStock call set.
                    if (setStock && response.Category == OperationResponse.ResponseCategory.DataQuery)
                    {
                        _acceptStock =
                            (_acceptStock == StockTransferAcceptStock.TransferredIn
                                  ? StockTransferAcceptStock.TransferredOut
                                  : StockTransferAcceptStock.TransferredIn);
                    }
                }
            }
            return baseResult;
        }


        /// <summary>
        /// 是否为仓库和仓位条码
        /// </summary>
        /// <param name="barcode"></param>
        /// <returns></returns>
        protected bool IsStockAndSPBarcode(string barcode)
        {
            // The match is case-insensitive and can occur anywhere in the string: "ck01|cw02" and
            // "xCK1|CW2y" match, but "CK01" alone or "CW02|CK01" do not.
            Regex reg = new Regex(@"CK.+\|CW.+", RegexOptions.IgnoreCase);
            MatchCollection matches = reg.Matches(barcode);
            return matches.Count>0;
        }

        protected override BarcodeRequest OnCreateRequest(string barcode)
        {
            // Barcodes that are not stock or place codes go through the base request unchanged.
            if (!IsStockAndSPBarcode(barcode))
                return base.OnCreateRequest(barcode);
            var request = new BarcodeRequest();
            // Example: in TransferredIn, {0} becomes DC, so the columns are named FDCStockID,
            // FDCStockName, FDCStockNumber, FDCSPID, FDCSPName and FDCSPNumber; these are the
            // destination editor keys without the txt prefix.
            var floor = _acceptStock == StockTransferAcceptStock.TransferredIn ? "DC" : "SC";
            // Only {0} is replaced; the text after where, including the __##__ markers, goes into
            // the request as written. The left join keeps a stock that has no places, with its SP
            // columns null.
            var sql = string.Format(@"select 
                                v.FItemID as F{0}StockID,
                                v.FName as F{0}StockName,
                                v.FNumber as F{0}StockNumber,
                                u.FSPID as F{0}SPID,
                                u.FName as F{0}SPName,
                                u.FNumber as F{0}SPNumber
                                 from t_Stock v
                                left join t_StockPlace u on v.FSPGroupID=u.FSPGroupID
                                where 1=1__##__v.FNumber__##__u.FNumber", floor);
            // The query travels in the request's arguments under the GetBillInfo key, together
            // with the raw barcode.
            request.Arguments["QueryScriptType"] = BarcodeQueryType.Sql;
            request.Arguments["QueryScriptValue"] = sql;
            request.Arguments["QueryScriptCategory"] = OperationResponse.ResponseCategory.DataQuery;
            request.Key = DeviceRequestKeys.GetBillInfo;
            request.Barcode = barcode;
            return request;
        }
    }
}
