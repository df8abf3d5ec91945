using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Selvirio.Business;
using Selvirio.Business.Terminals;
using Selvirio.Device;
using Selvirio.UI.Properties;
using Selvirio.UI.UtilsForm;
using Furious;
using Furious.Common;

namespace Selvirio.UI
{
    /// <summary>
    /// 业务窗体类
    /// </summary>

    public partial class ScmBillForm : ChildForm
    {
        /// <summary>
        /// 容器条码提示界面控件信息类
        /// </summary>
        public class ContainerBarcodeUiInfo
        {
            /// <summary>
            /// 容器条码提示界面容器控件
            /// </summary>
            public Panel ShowPanel
            {
                get; set;
            }

            /// <summary>
            /// 容器条码提示界面值控件
            /// </summary>
            public Control ValueControl
            {
                get; set;
            }

            /// <summary>
            /// 是否添加了值控件事件
            /// </summary>
            public bool IsAddValueControlEvent
            {
                get; set;
            }
            /// <summary>
            /// 是否在中体编辑状态下被修改过布局
            /// </summary>
            public bool IsEditDefaultLayout
            {
                get; set;
            }
        }

        /// <summary>
        /// 触发业务条码数据
        /// </summary>
        /// <param name="device">条码设备</param>
        /// <param name="response">条码回应数据</param>
        protected virtual void OnBarcodeReady(IBarcodeDevice device, OperationResponse response)
        {
            if (CategoryIsBarcodeData(response.Category))
            {
                foreach (var editor in editors)
                {
                    // Read-only editors are skipped unless their column allows container or
                    // deducted barcode changes, since only those need a restorable original.
                    if ((bool)editor.Key.Properties["FIsReadOnly"] &&
                        !editor.Key.ValueColumn.CanModifyContainerBarcode &&
                        !editor.Key.ValueColumn.CanModifyDeductedBarcode) continue;

                    foreach (IgnoreCaseHashtable rec in response.PrimaryRecords)
                    {
                        //备份默认值，容器条码或扣减条码分析时，解析的数据会覆盖编辑控件，此时需要恢复编辑ColumnName的原始状态。
                        //即重新导入原始条码。
                        if (!rec.ContainsKey(editor.Key.ValueColumn.ColumnName)) continue;

                        // The backup is taken before OnSpecialBarcodeReady runs, because container
                        // or deducted barcode parsing overwrites the edited column. The backup key
                        // lets the original value be restored afterwards.
                        rec[FormatBackupKey(editor.Key.ValueColumn.ColumnName)] =
                            rec[editor.Key.ValueColumn.ColumnName];
                    }
                }
            }

            OnSpecialBarcodeReady(response);

            if (CategoryIsBarcodeData(response.Category))
            {
                // This runs after special barcode handling, so buffer columns are filled from the
                // records as they stand after parsing.
                InitRecordBufferColumns(response.PrimaryRecords);
            }

            /*
             * 从当前组合中查找一个已经存在的映射列。然后将该列值等于组合列的值
             */
            if (PrimarySourceBillSummaryColumn != PrimarySummaryColumn)
            {
                // This runs for every category. When no buffer column matches the source-bill
                // summary name, records are left as they are.
                BufferColumn result =
                    CurrentSetting.BufferColumns.Find(
                        x =>
                        x.ColumnName.Equals(PrimarySourceBillSummaryColumn.BufferColumnName,
                                            StringComparison.CurrentCultureIgnoreCase));

                if (result != null)
                {
                    foreach (IgnoreCaseHashtable rec in response.PrimaryRecords)
                    {
                        rec[PrimarySourceBillSummaryColumn.BufferColumnName] = rec[result.MasterColumn.ColumnName];
                    }
                }
            }
        }

        /// <summary>
        /// 查找当前条码是否存在,用于限制重复扫描
        /// </summary>
        /// <param name="currentBarcode">条码</param>
        /// <returns>返回查找条件</returns>
        private Predicate<IgnoreCaseHashtable> GetExistBarcodeFilter(string currentBarcode)
        {
            BufferColumn triggerColumn = GetFirstTriggerNewColumn();

            // A record matches on its trigger column or on __PackageBarcode__, case-insensitively
            // under the current culture. A null trigger value compares as an empty string.
            return
                (rec) => string.Equals("" + (rec[triggerColumn.ColumnName] ?? string.Empty), currentBarcode,
                    StringComparison.CurrentCultureIgnoreCase) //原条码
                         ||
                         (rec["__PackageBarcode__"] != null &&
                          string.Equals("" + rec["__PackageBarcode__"], currentBarcode,
                              StringComparison.CurrentCultureIgnoreCase));         //复合条码
        }
        /// <summary>
        /// 出库条码触发时处理操作
        /// </summary>
        /// <param name="device">条码设备</param>
        /// <param name="barcode">条码值</param>
        protected override void OnBarcodeTigger(IBarcodeDevice device, string barcode)
        {
            try
            {
                // Each early return inside the try leaves the method without any beep.
                if (!OnCanRequest(device, barcode)) return;

                BufferColumn triggerColumn = GetFirstTriggerNewColumn();

                if (!CurrentSetting.CanScanExistsBarcode)
                {
                    IgnoreCaseHashtable existBarcodePacker =
                        terminalRecords.BufferRecords.Find(GetExistBarcodeFilter(barcode));

                    if (existBarcodePacker != null)
                    {
                        // The throw comes before base.OnBarcodeTigger, so a repeated barcode never
                        // produces a request. The catch below logs it, shows the message and plays
                        // the error beep.
                        throw new FuriousException(Properties.Resources.ScmBillForm_OnBarcodeTigger_Err1, barcode);
                    }
                }

                base.OnBarcodeTigger(device, barcode);

                BarcodeRequest request = OnCreateRequest(barcode);

                if (null == request) return;

                var res = OnBarcodeRequest(request);

                if (null == res) return;

                // When the response category has the PackageBarcode bit set, each returned record's
                // trigger-column value is checked against the buffer too. This rejects a repeat
                // even when the scanned text differs from the stored barcode.
                if (!CurrentSetting.CanScanExistsBarcode && CategoryIsPackageBarcode(res.Category))
                {
                    foreach (IgnoreCaseHashtable existBarcodeRecord in res.PrimaryRecords)
                    {
                        IgnoreCaseHashtable existPacker =
                            terminalRecords.BufferRecords.Find(
                                GetExistBarcodeFilter(existBarcodeRecord[triggerColumn.ColumnName] + ""));

                        if (existPacker == null) continue;

                        throw new FuriousException(Properties.Resources.ScmBillForm_OnBarcodeTigger_Err2,
                            existBarcodeRecord[triggerColumn.ColumnName]+"");

                    }
                }

                if (!OnBarcodeResponseValid(device, barcode, res)) return;

                //如果是标准条码且当前缓存中条码及组合数均为0,且原来的状态包含“条码为空”时将状态改成“锁定预置条码”。
                //此时状态交由调用者完成。
                if (CategoryIsStandardBarcode(res.Category) &&
                    TerminalRecords.BufferRecords.Count == 0 && TerminalRecords.Summarys.Count == 0 &&
                    (ManagerStatus & 16) == 16)
                {
                    // Bit 16 is cleared only on the first standard scan into an empty buffer. The
                    // subscribed handler may set the cancel flag to keep the old status. When no
                    // handler is subscribed, ManagerStatus is left unchanged.
                    var s = ManagerStatus;
                    var ns = ManagerStatus & ~16;
                    ManagerStatusChangingEventHandler h = ManagerStatusChanging;
                    bool canncel = false;
                    if (null != h) { h(s, ns, ref canncel); ManagerStatus = canncel ? s : ns; }
                }

                OnBarcodeReady(device, res);
                DispatchBarcode(res);
                BarcodePortal.Sound(BarcodeBeepLevel.Success);
                // Returning here skips the error beep, so success and error sounds never both
                // play.
                return;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                LtMessageBox.MessageInfo(ex.Message);
            }

            BarcodePortal.Sound(BarcodeBeepLevel.Error);
        }

#if SCMBILL_RESX_LAYOUT
        // ScmBillForm.Designer.cs holds the fuller copy of Dispose and InitializeComponent (it also creates
        // the three list views and the components container); this repeat is not built.
        /// <summary>
        /// 释放
        /// </summary>
        /// <param name="disposing">释放标志</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 初始化构件
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ScmBillForm));
            this.plClient = new System.Windows.Forms.Panel();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabSummary = new System.Windows.Forms.TabPage();
            this.plSourceView = new System.Windows.Forms.Panel();
            this.plSummaryClient = new System.Windows.Forms.Panel();
            this.plSummary = new System.Windows.Forms.Panel();
            this.splSummary = new System.Windows.Forms.Splitter();
            this.plSummaryBottom = new System.Windows.Forms.Panel();
            this.plSummaryStatus = new System.Windows.Forms.Panel();
            this.ckhOnlyPartial = new System.Windows.Forms.CheckBox();
            this.chkStore = new System.Windows.Forms.CheckBox();
            this.tabBarcode = new System.Windows.Forms.TabPage();
            this.plScanedView = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnEdit = new System.Windows.Forms.Button();
            this.tabBillHeader = new System.Windows.Forms.TabPage();
            this.tabRecord = new System.Windows.Forms.TabPage();
            this.plCard = new System.Windows.Forms.Panel();
            this.plTop = new System.Windows.Forms.Panel();
            this.btnCommit = new System.Windows.Forms.Button();
            this.btnSourceBill = new System.Windows.Forms.Button();
            this.btnReset = new System.Windows.Forms.Button();
            this.plClient.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.tabSummary.SuspendLayout();
            this.plSourceView.SuspendLayout();
            this.plSummaryClient.SuspendLayout();
            this.plSummaryStatus.SuspendLayout();
            this.tabBarcode.SuspendLayout();
            this.panel1.SuspendLayout();
            this.plTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // plClient
            // 
            resources.ApplyResources(this.plClient, "plClient");
            this.plClient.Controls.Add(this.tabControl);
            this.plClient.Controls.Add(this.plCard);
            this.plClient.Name = "plClient";
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabSummary);
            this.tabControl.Controls.Add(this.tabBarcode);
            this.tabControl.Controls.Add(this.tabBillHeader);
            this.tabControl.Controls.Add(this.tabRecord);
            resources.ApplyResources(this.tabControl, "tabControl");
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            // 
            // tabSummary
            // 
            this.tabSummary.Controls.Add(this.plSourceView);
            resources.ApplyResources(this.tabSummary, "tabSummary");
            this.tabSummary.Name = "tabSummary";
            // 
            // plSourceView
            // 
            this.plSourceView.Controls.Add(this.plSummaryClient);
            this.plSourceView.Controls.Add(this.plSummaryStatus);
            resources.ApplyResources(this.plSourceView, "plSourceView");
            this.plSourceView.Name = "plSourceView";
            // 
            // plSummaryClient
            // 
            this.plSummaryClient.Controls.Add(this.plSummary);
            this.plSummaryClient.Controls.Add(this.splSummary);
            this.plSummaryClient.Controls.Add(this.plSummaryBottom);
            resources.ApplyResources(this.plSummaryClient, "plSummaryClient");
            this.plSummaryClient.Name = "plSummaryClient";
            // 
            // plSummary
            // 
            resources.ApplyResources(this.plSummary, "plSummary");
            this.plSummary.Name = "plSummary";
            // 
            // splSummary
            // 
            resources.ApplyResources(this.splSummary, "splSummary");
            this.splSummary.Name = "splSummary";
            // 
            // plSummaryBottom
            // 
            resources.ApplyResources(this.plSummaryBottom, "plSummaryBottom");
            this.plSummaryBottom.Name = "plSummaryBottom";
            // 
            // plSummaryStatus
            // 
            this.plSummaryStatus.Controls.Add(this.ckhOnlyPartial);
            this.plSummaryStatus.Controls.Add(this.chkStore);
            resources.ApplyResources(this.plSummaryStatus, "plSummaryStatus");
            this.plSummaryStatus.Name = "plSummaryStatus";
            // 
            // ckhOnlyPartial
            // 
            resources.ApplyResources(this.ckhOnlyPartial, "ckhOnlyPartial");
            this.ckhOnlyPartial.Name = "ckhOnlyPartial";
            // 
            // chkStore
            // 
            resources.ApplyResources(this.chkStore, "chkStore");
            this.chkStore.Name = "chkStore";
            // 
            // tabBarcode
            // 
            this.tabBarcode.Controls.Add(this.plScanedView);
            this.tabBarcode.Controls.Add(this.panel1);
            resources.ApplyResources(this.tabBarcode, "tabBarcode");
            this.tabBarcode.Name = "tabBarcode";
            // 
            // plScanedView
            // 
            resources.ApplyResources(this.plScanedView, "plScanedView");
            this.plScanedView.Name = "plScanedView";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnDelete);
            this.panel1.Controls.Add(this.btnEdit);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // btnDelete
            // 
            resources.ApplyResources(this.btnDelete, "btnDelete");
            this.btnDelete.Name = "btnDelete";
            // 
            // btnEdit
            // 
            resources.ApplyResources(this.btnEdit, "btnEdit");
            this.btnEdit.Name = "btnEdit";
            // 
            // tabBillHeader
            // 
            resources.ApplyResources(this.tabBillHeader, "tabBillHeader");
            this.tabBillHeader.Name = "tabBillHeader";
            // 
            // tabRecord
            // 
            resources.ApplyResources(this.tabRecord, "tabRecord");
            this.tabRecord.Name = "tabRecord";

            // 
            // plCard
            // 
            resources.ApplyResources(this.plCard, "plCard");
            this.plCard.Name = "plCard";
            // 
            // plTop
            // 
            resources.ApplyResources(this.plTop, "plTop");
            this.plTop.Controls.Add(this.btnCommit);
            this.plTop.Controls.Add(this.btnSourceBill);
            this.plTop.Controls.Add(this.btnReset);
            this.plTop.Name = "plTop";
            // 
            // btnCommit
            // 
            resources.ApplyResources(this.btnCommit, "btnCommit");
            this.btnCommit.Name = "btnCommit";
            // 
            // btnSourceBill
            // 
            resources.ApplyResources(this.btnSourceBill, "btnSourceBill");
            this.btnSourceBill.Name = "btnSourceBill";
            // 
            // btnReset
            // 
            resources.ApplyResources(this.btnReset, "btnReset");
            this.btnReset.Name = "btnReset";
            // 
            // ScmBillForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.plClient);
            this.Controls.Add(this.plTop);
            this.MinimizeBox = false;
            this.Name = "ScmBillForm";
            this.plClient.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.tabSummary.ResumeLayout(false);
            this.plSourceView.ResumeLayout(false);
            this.plSummaryClient.ResumeLayout(false);
            this.plSummaryStatus.ResumeLayout(false);
            this.tabBarcode.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.plTop.ResumeLayout(false);
            this.ResumeLayout(false);

        }
#endif

        /// <summary>
        /// 判断是否为需提交且未配置组合列的分组明细列
        /// </summary>
        /// <param name="x">缓存列</param>
        /// <returns>成功返回true,失败返回false</returns>
        private bool IsCommitGroupColumnWithoutSummary(BufferColumn x)
        {
            // True only for a committed group column with a mapped detail column that has no entry
            // in SummaryColumns. Every other column gives false.
            if (x.Summary == SummaryType.Group && x.MappingDetailColumn != null && x.IsCommit)
            {
                return CurrentSetting.SummaryColumns.Find(
                    y => y.BufferColumnName.Equals(x.ColumnName, StringComparison.CurrentCultureIgnoreCase)) == null;
            }

            return false;
        }

        /// <summary>
        /// These are flag values, so they can be combined. NoFinishAndVirtual equals 1 | 4 = 5.
        /// </summary>
        [Flags]
        private enum SummaryListViewGroupModes
        {
            NoFinish = 1,
            Finish = 2,
            Virtual = 4,
            NoFinishAndVirtual = NoFinish | Virtual
        }

        /// <summary>
        /// 判断是否为DBNull或NULL
        /// </summary>
        /// <param name="value">值</param>
        /// <returns>成功返回true,失败返回false</returns>
        /// <remarks>
        /// 数据库DBNull对象及字符NULL值
        /// </remarks>
        private static bool IsDbNullOrNull(object value)
        {
            if (value == null || value == DBNull.Value) return true;

            return false;
        }

        /// <summary>
        /// 判断是否为带主列的汇总列
        /// </summary>
        /// <param name="x">缓存列</param>
        /// <returns>成功返回true,失败返回false</returns>
        private static bool IsSumMasterColumn(BufferColumn x)
        {
            return x.Summary == SummaryType.Sum && x.MasterColumn != null;
        }

        /// <summary>
        /// 比较两个数值文本的大小
        /// </summary>
        /// <param name="x">数值文本1</param>
        /// <param name="y">数值文本2</param>
        /// <returns>相等返回0,大于返回1,小于返回-1</returns>
        private static int CompareNumberText(string x, string y)
        {
            // Null or empty text counts as 0. Other text is parsed with the current culture and
            // throws if it is not numeric.
            double a = string.IsNullOrEmpty(x) ? 0d : Convert.ToDouble(x);
            double b = string.IsNullOrEmpty(y) ? 0d : Convert.ToDouble(y);

            // Differences up to 1e-07 count as equal, so "1.00000005" and "1" return 0.
            if (Math.Abs(a - b) <= 1e-07) return 0;

            if (a > b) return 1;

            return -1;
        }
    }
}
