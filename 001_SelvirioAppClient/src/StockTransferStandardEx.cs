/*
 * A variant of the transfer form in which the side is chosen only through a StockModeForm placed
 * on the warehouse tab. The automatic flip is turned off, and ChangeBarcodeAcceptStock is ignored
 * unless called from the mode control's event, so the editors' GotFocus handlers change nothing.
 * On the scan tab in transfer-in mode, item barcodes are accepted only if they were already
 * scanned out, and items already in the list are selected instead of queried again. Destination
 * stock and place are optional per scan but are checked on every buffered record at commit, and
 * bit 16 is removed from the manager status.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Selvirio.Business.Terminals;
using Selvirio.Device;
using Selvirio.K3ErpBusiness;
using Selvirio.Business;
using Selvirio.UI;

namespace Selvirio.AppClient
{
    /// <summary>
    /// 仓库条码调拨物料作业类
    /// </summary>
    public partial class StockTransferStandardEx : StockTransferStandard
    {
        /// <summary>
        /// This bit is cleared from the status returned by the base OnInitManagerStatus.
        /// </summary>
        private const int ExcludedStockInputStatus = 16;

        private StockModeForm _modeForm;
        /// <summary>
        /// The gate is true only while modeForm_AcceptStockChanged runs.
        /// </summary>
        private bool canChangeMode;

        /// <summary>
        /// Column names here are compared with buffer column names case-insensitively.
        /// </summary>
        private readonly List<string> ignoreMustInputFields = new List<string>
                                                                  {
                                                                      "FDCStockID",
                                                                      "FDCSPID"
                                                                  };

        public StockTransferStandardEx()
        {
            InitializeComponent();
            _autoChangeAcceptStock = false;
        }

        protected override void OnInitializationTerminalRecords()
        {
            base.OnInitializationTerminalRecords();
            foreach (var column in CurrentSetting.BufferColumns)
            {  //设置条码字段是否必须输入（调入仓库和调入仓位的条码使用调出仓库和调出仓位的值赋值）
                // Find returns the matching name, or null when the column is not one of the two.
                if (ignoreMustInputFields.Find(x => x.Equals(column.ColumnName, StringComparison.InvariantCultureIgnoreCase)) != null)
                {
                    column.MustInput = false;
                }
            }

            if (CurrentSetting != null)
            {
                foreach (var b in CurrentSetting.BufferColumns)
                {
                    // This applies to every buffer column, not only the two destination fields.
                    b.CanModifyContainerBarcode = false;
                    b.CanModifyDeductedBarcode = false;
                }
            }
        }

        protected override int OnInitManagerStatus()
        {
            var status = base.OnInitManagerStatus();
            // Example: a base status of 48 becomes 32. The base override has already recorded bit
            // 32 before this clear, so the clear does not affect it.
            status &= (~ExcludedStockInputStatus);
            return status;
        }

        protected override void OnInitializeStockInfos(Control parentControl, Dictionary<string, Control> childControls)
        {
            base.OnInitializeStockInfos(parentControl, childControls);
            // The mode control is docked at the top of the warehouse tab and raises the only
            // events that can change the side.
            var modeForm = new StockModeForm
                               {
                                   Dock = DockStyle.Top
                               };
            modeForm.BringToFront();
            parentControl.Controls.Add(modeForm);
            modeForm.AcceptStockChanged += modeForm_AcceptStockChanged;
            _modeForm = modeForm;

        }

        protected override bool OnCanRequest(IBarcodeDevice device, string barcode)
        {
            // The checks below apply only while the scan tab is selected, found by comparing
            // SelectedIndex with tabBarcode's TabIndex.
            if (tabControl.SelectedIndex == tabBarcode.TabIndex)
            {
                // Stock and place barcodes are always queried, in either mode.
                if (IsStockAndSPBarcode(barcode))
                {
                    return true;
                }
                var item = GetItemFromScannedList(barcode);
                // In transfer-in mode, an item that is not already in the scanned list is refused
                // with a message naming the barcode and the first trigger column.
                if (_modeForm.AcceptStock == StockTransferAcceptStock.TransferredIn && item == null)
                {
                    var column = GetFirstTriggerNewColumn();
                    LtMessageBox.MessageInfo(string.Format("{1} {0}没有进行过调出扫描，无法调入", column.ColumnTitle, barcode));
                    return false;
                }
                if (item != null)
                {
                    // An already-scanned item is selected, focused and shown as the current
                    // record, and false stops a second query.
                    item.Selected = true;
                    item.Focused = true;
                    SelectRecord((Furious.Common.IgnoreCaseHashtable)item.Tag);
                    return false;
                }
                // A new item in transfer-out mode is queried.
                return true;
            }
            return base.OnCanRequest(device, barcode);
        }

        protected override void OnCommitValid()
        {
            // Because MustInput is cleared at initialization, the two destination fields are
            // enforced here instead: for every buffered record, an empty non-header value throws.
            base.OnCommitValid();
            var list = TerminalRecords.BufferRecords;
            foreach (Furious.Common.IgnoreCaseHashtable record in list)
            {
                foreach (var field in ignoreMustInputFields)
                {
                    var column = CurrentSetting.BufferColumns.Find(x => x.ColumnName.Equals(field, StringComparison.InvariantCultureIgnoreCase));
                    if (column != null 
                        && !column.IsHeader//非表头
                        && string.IsNullOrEmpty(record[column.ColumnName].ToString())) 
                    {//值为空
                        var trigger = GetFirstTriggerNewColumn();
                        // {0} is the empty column's title, {1} the trigger column's value in that
                        // record and {2} the trigger column's title, so the message identifies the
                        // record by its trigger barcode.
                        throw new Furious.FuriousException("'提交失败! {2}:{1}\r\n[{0}]信息不能为空!"
                            , column.ColumnTitle, record[trigger.ColumnName], trigger.ColumnTitle);
                    }
                }
            }
        }

        protected override void OnReset()
        {
            base.OnReset();
            if (_modeForm != null)
            {
                // If the mode was In, checking rdoOut fires the event and, through the gate,
                // restores ManagerStatus; if it was already Out, nothing fires.
                _modeForm.AcceptStock = StockTransferAcceptStock.TransferredOut;
            }
        }

        protected override void ChangeBarcodeAcceptStock(StockTransferAcceptStock acceptStock)
        {
            // Calls from the inherited GotFocus handlers stop here because the gate is closed.
            if (!canChangeMode)
                return;
            base.ChangeBarcodeAcceptStock(acceptStock);
        }

        private void modeForm_AcceptStockChanged(object sender, AcceptStockChangeEventArgs e)
        {
            // The gate is opened just for this call and closed again right after.
            canChangeMode = true;
            ChangeBarcodeAcceptStock(e.AcceptStock);
            canChangeMode = false;
        }
    }
}
