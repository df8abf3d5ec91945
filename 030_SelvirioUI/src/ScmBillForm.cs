/*
 * A bill-entry child form that wires a TerminalRecords store to three list views (summary, scanned
 * detail, store) and a set of editor controls built from the current function's settings.
 * OnInitialization is the single entry point: it resolves services, reads the bill link, builds
 * records, columns, list views, sorting and editors in a fixed order, then subscribes record
 * events and button handlers. Record changes flow back through handlers such as
 * OnSummaryRecordChanged and OnBufferRecordChanged, while summaryMappings and bufferRecordMappings
 * tie records to their ListViewItems. Grouping editors are hooked so that changing a grouping
 * value re-raises a Modify on the current record's summary item. Database time and the barcode
 * portal are fetched lazily and cached for the form's lifetime.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Furious.Common;
using Furious.Data;

using Selvirio.Business;
using Selvirio.Business.Metadata;
using Selvirio.Business.Terminals;
using Selvirio.Common;
using Selvirio.Device;
using IgnoreCaseHashtable = Furious.Common.IgnoreCaseHashtable;

using BillLink = Selvirio.Business.Terminals.BillLink;
using Column = Selvirio.Business.Metadata.Column;

using Point = System.Drawing.Point;

namespace Selvirio.UI
{
    public partial class ScmBillForm : ChildForm
    {
        /// <summary>
        /// Bit flags combined into ManagerStatus; each is tested with a bitwise AND, so subclasses
        /// can OR several together in OnInitManagerStatus.
        /// </summary>
        public const int UseContainerQualityZero = 0x10;//使用容器质量为0的判断
        public const int AlwaysCanAccessStockInput = 0x20;// 始终可以访问储位
        public const int AlwaysDisableSpAdvice = 0x40; // 始终禁用提成单
        /// <summary>
        /// Holds the summary and buffer records for the bill; its events are subscribed in
        /// OnInitialization and drive every list view refresh.
        /// </summary>
        private readonly TerminalRecords terminalRecords = new TerminalRecords();
        private readonly IgnoreCaseHashtable selectBillValues = new IgnoreCaseHashtable();
        private readonly IgnoreCaseRecords sourceBillRecords = new IgnoreCaseRecords();
        private readonly IgnoreCaseHashtable headerRecord = new IgnoreCaseHashtable();

        /// <summary>
        /// Column-to-header maps for the list views; OnInitializeScannedHelper looks up sortable
        /// headers here, so columns must be built before sorting is set up.
        /// </summary>
        private readonly Dictionary<Business.Terminals.ColumnInfo, ColumnHeader> scanedListViewHeaders = new Dictionary<Business.Terminals.ColumnInfo, ColumnHeader>();
        private readonly Dictionary<Business.Terminals.ColumnInfo, ColumnHeader> summaryListViewHeaders = new Dictionary<Business.Terminals.ColumnInfo, ColumnHeader>();
        private readonly Dictionary<Column, ColumnHeader> storeListViewHeaders = new Dictionary<Column, ColumnHeader>();

        private readonly Dictionary<EditorInfo, Control> editors = new Dictionary<EditorInfo, Control>();

        /// <summary>
        /// Links each summary item to its row in summaryListView, so record events can update the
        /// matching row instead of rebuilding the list.
        /// </summary>
        private readonly Dictionary<ISummaryItem, ListViewItem> summaryMappings = new Dictionary<ISummaryItem, ListViewItem>();
        /// <summary>
        /// Links each buffer record (a scanned row's data) to its ListViewItem; the same record
        /// object is stored in the item's Tag.
        /// </summary>
        private readonly Dictionary<IgnoreCaseHashtable, ListViewItem> bufferRecordMappings = new Dictionary<IgnoreCaseHashtable, ListViewItem>();

        private readonly ListViewFormatter summaryListViewFormatter = new ListViewFormatter();
        private readonly ListViewFormatter scanedListViewFormatter = new ListViewFormatter();
        /// <summary>
        /// Keyed case-insensitively, so container barcodes differing only in letter case share one
        /// entry.
        /// </summary>
        private readonly Furious.Common.IgnoreCaseDictionary<ContainerBarcodeUiInfo> _containerPanels = new Furious.Common.IgnoreCaseDictionary<ContainerBarcodeUiInfo>();

        private IErpAdapter erpAdapter;

        private Selvirio.Business.Terminals.BillLink billLink;
        private ListView summaryListView;

        private ListView scanedListView;
        private ListView storeListView;

        private int labelWidth = 60;
        private int editorRowTop = 3;
        private int editorRowSplitHeight = 3;
        private IgnoreCaseHashtable currentRecord;
        private IBarcodePortal barcodePortal;
        /// <summary>
        /// Re-entrancy guard for ScanedListViewItemCheck: setting Checked on sibling rows raises
        /// ItemCheck again, and this flag makes those nested calls return at once.
        /// </summary>
        private bool _disabledItemCheck = false;
        private bool isUseMultSourceSelected = false;

        private bool canRaiseEditorChanged = true;

        /// <summary>
        /// Names of summary columns whose SummaryType is Sum and whose SummaryColumnName is
        /// non-empty, filled once in OnInitialization in the setting's column order.
        /// </summary>
        private List<string> _summaryColumnNames;
        private SummaryColumn _viewFilterSummaryColumn;
        private SummaryColumn _primarySourceBillSummaryColumn;

        public event ManagerStatusChangingEventHandler ManagerStatusChanging;
        public event EventHandler FormReset;

        public ScmBillForm()
        {
            InitializeComponent();
        }

        private DateTime? _currentSystemTime = null;
        /// <summary>
        /// Queried from the database with getdate() on first read and then cached, so every later
        /// read returns that first value rather than the current time.
        /// </summary>
        public DateTime CurrentSystemTime
        {
            get
            {
                if (!_currentSystemTime.HasValue)
                {
                    _currentSystemTime = (DateTime)DbInstance.ExecuteScalar("select getdate()");
                }
                return _currentSystemTime.Value;
            }
        }

        protected TerminalRecords TerminalRecords
        {
            get
            {
                return terminalRecords;
            }
        }

        public IgnoreCaseHashtable CurrentRecord
        {
            get
            {
                return currentRecord;
            }
            // Assigning an equal record does nothing; otherwise the editors are reloaded from the
            // new record using the setting's RecordEditorInfos, so this setter is how the editors
            // and the current record stay in step.
            protected set
            {
                if (object.Equals(value, currentRecord))
                    return;

                currentRecord = value;

                UpdateCurrentEditors(CurrentSetting.RecordEditorInfos, CurrentRecord);
            }
        }

        public Dictionary<Business.Terminals.ColumnInfo, ColumnHeader> ScanedListViewHeaders
        {
            get
            {
                return scanedListViewHeaders;
            }
        }

        public Dictionary<Business.Terminals.ColumnInfo, ColumnHeader> SummaryListViewHeaders
        {
            get
            {
                return summaryListViewHeaders;
            }
        }

        public Dictionary<IgnoreCaseHashtable, ListViewItem> BufferRecordMappings
        {
            get
            {
                return bufferRecordMappings;
            }
        }

        public Dictionary<Column, ColumnHeader> StoreListViewHeaders
        {
            get
            {
                return storeListViewHeaders;
            }
        }

        public IgnoreCaseHashtable HeaderRecord
        {
            get
            {
                return headerRecord;
            }
        }
        public int EditorRowTop
        {
            get
            {
                return editorRowTop;
            }
            set
            {
                editorRowTop = value;
            }
        }

        public int LabelWidth
        {
            get
            {
                return labelWidth;
            }
            set
            {
                labelWidth = value;
            }
        }

        public int EditorRowSplitHeight
        {
            get
            {
                return editorRowSplitHeight;
            }
            set
            {
                editorRowSplitHeight = value;
            }
        }



        /// <summary>
        /// Resolved from the container on first access and cached; the null check inside the lock
        /// keeps two threads arriving together from resolving it twice.
        /// </summary>
        public IBarcodePortal BarcodePortal
        {
            get
            {
                if (barcodePortal == null)
                {
                    lock (this)
                    {
                        if (barcodePortal == null)
                            return (barcodePortal = GlobalObject.ContainerAdapter.Resolve<IBarcodePortal>());
                    }
                }
                return barcodePortal;
            }
        }

        protected Dictionary<ISummaryItem, ListViewItem> SummaryMappings
        {
            get
            {
                return summaryMappings;
            }
        }

        /// <summary>
        /// True only when the setting enables it, the AlwaysDisableSpAdvice bit (0x40) is clear in
        /// ManagerStatus, and the concrete form implements ISpAdvice; it depends on ManagerStatus,
        /// so it must not be read before OnInitialization sets it.
        /// </summary>
        public bool CanUseSpAdvice
        {
            get
            {
                return this.CurrentSetting.UseSPAdvice
                    && (ManagerStatus & AlwaysDisableSpAdvice) == 0
                    && this is ISpAdvice;
            }
        }

        /// <summary>
        /// The default value is 0x10 | 0x10, which is just 0x10, so AlwaysCanAccessStockInput and
        /// AlwaysDisableSpAdvice are off unless a subclass overrides this.
        /// </summary>
        protected virtual int OnInitManagerStatus()
        {
            return UseContainerQualityZero | UseContainerQualityZero;
        }

        protected int ManagerStatus;

        #region Form Initialization
        /// <summary>
        /// Order matters: ManagerStatus is set before CanUseSpAdvice is checked, columns and list
        /// views exist before sort helpers and editors are built, and the Editors map is filled
        /// before it is decorated and scanned for grouping columns.
        /// </summary>
        protected override void OnInitialization()
        {
            erpAdapter = GlobalObject.ContainerAdapter.Resolve<IErpAdapter>();
            base.OnInitialization();

            ManagerStatus = OnInitManagerStatus();

            // Throws InvalidCastException if the CurrentBillLink property holds something other
            // than a BillLink.
            billLink = (BillLink)CurrentFunctionalInfo.Properties["CurrentBillLink"];
            this.Text = CurrentFunctionalInfo.Caption;

            OnInitializationTerminalRecords();
            InitializeationListViewColumns();

            InitializeBuildListViews();

            OnInitializeSortListViewHeaders();

            InitializeEditorRows();

            OnInitializeEditors();

            #region Decorate Activities & DataTimePicker Related
            // DateTimePickers start at the cached database time and report edits through
            // ValueChanged; every other editor reports through LostFocus, and all editors share
            // the GotFocus handler.
            foreach (KeyValuePair<EditorInfo, Control> pair in Editors)
            {
                if (pair.Value is DateTimePicker)
                {
                    ((DateTimePicker)pair.Value).Value = CurrentSystemTime;
                    ((DateTimePicker)pair.Value).ValueChanged += new EventHandler(EditorLostFocus);
                }
                else
                {
                    pair.Value.LostFocus += new EventHandler(EditorLostFocus);
                }
                pair.Value.GotFocus += new EventHandler(EditorGotFocus);
            }

            #endregion
            plSummaryBottom.Enabled = plSummaryBottom.Visible = false;
            splSummary.Enabled = splSummary.Visible = false;
            // Unchecked before CheckStateChanged is subscribed below, so this does not raise
            // OnShowStoreStateChanged during setup.
            chkStore.Checked = false;

            TerminalRecords.AutoSplit = this.CurrentSetting.CanAutoSplit;

            // Subscribed only after the list views and editors exist, since these handlers write
            // into them.
            TerminalRecords.OnSummaryRecordChanged += new EventHandler<SummaryArgs>(OnSummaryRecordChanged);
            TerminalRecords.OnBufferRecordChanged += new EventHandler<RecordArgs>(OnBufferRecordChanged);
            TerminalRecords.OnValidation += new EventHandler<RecordArgs>(OnValidation);
            TerminalRecords.OnFindSummaryItem += new EventHandler<FindSummaryItemArgs>(TerminalRecords_OnFindSummaryItem);
            btnSourceBill.Click += new EventHandler(OnSourceBillButtonClick);
            btnCommit.Click += new EventHandler(OnCommitButtonClick);
            btnReset.Click += new EventHandler(OnResetButtonClick);
            btnDelete.Click += new EventHandler(OnDeleteButtonClick);
            btnEdit.Click += new EventHandler(OnEditButtonClick);
            chkStore.CheckStateChanged += new EventHandler(OnShowStoreStateChanged);
            ckhOnlyPartial.CheckStateChanged += new EventHandler(OnSummaryPartialRefresh);
            summaryListView.SelectedIndexChanged += new EventHandler(SummaryListViewItemActivate);
            scanedListView.ItemCheck += new ItemCheckEventHandler(ScanedListViewItemCheck);
            // Relies on ManagerStatus already being set above; forms that don't implement
            // ISpAdvice never reach the cast.
            if (this.CanUseSpAdvice)
            {
                ((ISpAdvice)this).InitializeSpAdvice();
            }

            _summaryColumnNames = new List<string>();
            foreach (var column in CurrentSetting.SummaryColumns)
            {
                if (column.SummaryType == SummaryType.Sum && !string.IsNullOrEmpty(column.SummaryColumnName))
                {
                    _summaryColumnNames.Add(column.SummaryColumnName);
                }
            }

            // Candidate grouping columns: committed buffer columns with a Grouping summary and a
            // mapped detail column that no summary column refers to by BufferColumnName (compared
            // ignoring case).
            var hasReleatedColumns = CurrentSetting.BufferColumns.FindAll(x => x.Summary == SummaryType.Grouping && x.MappingDetailColumn != null && x.IsCommit &&
                      CurrentSetting.SummaryColumns.Find(y => y.BufferColumnName.Equals(x.ColumnName, StringComparison.CurrentCultureIgnoreCase)) == null);

            // 读取配置信息， 决定 单据明细表都都哪些listView列可以用来过滤summaryListView的
            Dictionary<Business.Terminals.ColumnInfo, Control> grouprColumns = new Dictionary<Business.Terminals.ColumnInfo, Control>();
            #region 统计，分组隔离时候的，过滤列集

            // First pass: maps each non-header editor to the column that will identify it as a
            // grouping field; an existing key is never overwritten, so the first editor found for
            // a column wins.
            foreach (var pair in Editors)
            {
                if (pair.Key.ValueColumn.IsHeader)
                    continue;//单据头无法用来做分组的。

                // 先一轮处理包含主表参照的配置
                if (pair.Key.ValueColumn.MasterColumn != null)
                {
                    if (hasReleatedColumns.Find(x => x.ColumnName.Equals(pair.Key.ValueColumn.MasterColumn.ColumnName, StringComparison.CurrentCultureIgnoreCase)) != null)
                    {
                        if (!grouprColumns.ContainsKey(pair.Key.ValueColumn.MasterColumn))
                        {
                            grouprColumns.Add(pair.Key.ValueColumn.MasterColumn, pair.Value);
                        }
                    }
                }
                else if (pair.Key.ValueColumn is BufferRelationColumn)
                {
                    BufferRelationColumn column = (BufferRelationColumn)pair.Key.ValueColumn;
                    // Takes the first committed relation column that is a candidate and not yet
                    // mapped; if a candidate is already mapped, the search goes on to the next
                    // relation column instead of stopping.
                    foreach (BufferRelationColumn relationColumn in column.RelationTable.Columns)
                    {
                        if (relationColumn.IsCommit && hasReleatedColumns.Find(x => x.ColumnName.Equals(relationColumn.ColumnName, StringComparison.CurrentCultureIgnoreCase)) != null)
                        {
                            //如果刑天关联的列中， 出现SOURCE单据明细查询中，则优先用这样的列（尽量保持和扫描的内容行为一致，这样的表现可以体现逻辑一致性）
                            if (!grouprColumns.ContainsKey(relationColumn))
                            {
                                grouprColumns.Add(relationColumn, pair.Value);
                                break;
                            }
                        }
                    }
                }
            }

            // 第二轮处理不包含单据架构的配置(注意： 前后处理的先后顺序颠倒可能会导致行为变化！
            foreach (KeyValuePair<Business.Terminals.ColumnInfo, Control> pair in grouprColumns)
            {
                foreach (BufferColumn column in hasReleatedColumns)
                {
                    if (pair.Key.ColumnName.Equals(column.ColumnName, StringComparison.CurrentCultureIgnoreCase))
                    {
                        bool existBillViewColumn = false;
                        // 这个时候， 用也只能用包含在单据查询中的
                        if (pair.Key is BufferRelationColumn)
                        {
                            foreach (var viewColumn in CurrentSetting.SourceBillDetailViewColumns)
                            {
                                BufferRelationColumn bufferRelationColumn = (BufferRelationColumn)pair.Key;
                                List<BufferRelationColumn> relationColumns = bufferRelationColumn.RelationTable.Columns;

                                if (relationColumns.Find(relationColumn =>
                                        relationColumn.MappingDetailColumn != null &&
                                        relationColumn.MappingDetailColumn.ColumnName.Equals(viewColumn.ColumnName, StringComparison.CurrentCultureIgnoreCase)
                                    ) != null)
                                {
                                    existBillViewColumn = true;
                                    break;
                                }
                            }
                        }
                        else if (CurrentSetting.SourceBillDetailViewColumns.Find(x => pair.Key.ColumnName.Equals(x.ColumnName, StringComparison.CurrentCultureIgnoreCase)) != null)
                        {
                            existBillViewColumn = true;
                        }
                        if (existBillViewColumn)
                        {
                            // The compare field is the mapped column's name, which the reload
                            // handler uses to compare the record's old and new values.
                            AddGroupFieldsRefresh(pair.Value, pair.Key.ColumnName);
                        }
                    }
                }
            }
            #endregion

            // On first use the option is saved as false and treated as false; a stored value that
            // is not a bool makes the cast below throw InvalidCastException.
            object o = SystemParameterManager.GetSystemConfig(CurrentFunctionalInfo.Key, "SourceBillMultSelected");
            if (o == null)
            {
                SystemParameterManager.SaveSystemConfig(CurrentFunctionalInfo.Key, "SourceBillMultSelected", false);
                o = false;
            }
            isUseMultSourceSelected = (bool)o;
        }

        private void OnInitializeSortListViewHeaders()
        {
            OnInitializeSummaryHelper();
            OnInitializeScannedHelper();
        }


        /// <summary>
        /// scan Helper
        /// </summary>
        private void OnInitializeScannedHelper()
        {
            // The scanned helper's callback returns 0 for every row; sorting is configured through
            // the sort descriptions passed to OpenViewSort below.
            scanedListViewFormatter.InitializeHelper(scanedListView, (x) =>
            {
                return 0;
            });

            Dictionary<ColumnHeader, Func<string, string, int>> sortDescriptions = new Dictionary<ColumnHeader, Func<string, string, int>>();
            Func<string, string, int> numberCompare = new Func<string, string, int>((x, y) =>
            {
                double xx = string.IsNullOrEmpty(x) ? 0 : Convert.ToDouble(x);
                double yy = string.IsNullOrEmpty(y) ? 0 : Convert.ToDouble(y);

                if (Math.Abs(xx - yy) <= 0.0000001)
                {
                    return 0;
                }
                else if (xx > yy)
                {
                    return 1;
                }
                else
                    return -1;
            });
            // 2012-3-31 修改， 悲剧的发现，以前汇总单都是按照 字母排序， 没有根据数字排序， 这样导致 1  10  12 2 3 4排序问题, 现在升级可以按照数字大小排序了
            foreach (BufferColumn column in CurrentSetting.BufferListViewColumns)
            {
                // Only Sum columns that actually have a header get numeric sorting; all other
                // columns keep the formatter's default ordering.
                if (column.Summary == SummaryType.Sum && scanedListViewHeaders.ContainsKey(column))
                {
                    sortDescriptions.Add(scanedListViewHeaders[column], numberCompare);
                }
            }
            scanedListViewFormatter.OpenViewSort(sortDescriptions);
        }


        /// <summary>
        /// 增加--分组列--用来实现刷新汇总单
        /// </summary>
        /// <param name="ctl"></param>
        /// <param name="compareFieldName"></param>
        private void AddGroupFieldsRefresh(Control ctl, string compareFieldName)
        {
            // Hooks a reload on the editor's panel: a LinkLabel's Click if the panel has one,
            // otherwise LostFocus on the data control, and only when GetEditorCanuse allows it;
            // editors not inside a Panel are skipped.
            Control newCtl = ctl;
            Panel wp = newCtl.Parent as Panel;
            if (wp == null)
                return;

            LinkLabel linkLabel = null;
            Control control = null;
            // The scan stops at the first LinkLabel, so only data controls placed before it can be
            // chosen, and the last such control wins.
            foreach (Control c in wp.Controls)
            {
                if (c is LinkLabel)
                {
                    linkLabel = c as LinkLabel;
                    break;
                }
                if (IsDataControl(c))
                {
                    control = c;
                }
            }

            // The record keeps the previous value under "_Name_" beside the current "Name"; for
            // compareFieldName "Batch" it compares "_Batch_" with "Batch" and does nothing when
            // they are equal.
            EventHandler ehReload = new EventHandler(delegate(object sender, EventArgs e)
            {
                if (this.CurrentRecord == null)
                    return;
                Control currentObj = (Control)sender;
                Panel currentWp = (Panel)currentObj.Parent;
                foreach (Control c in currentWp.Controls)
                {
                    // Confirms the sender sits in the same panel as the editor the handler was
                    // built for before acting.
                    if (object.ReferenceEquals(c, ctl))
                    {
                        // 2012-05-10 审查时候发现一个bug，如果edit控件未修改， 也会触发相关刷新功能
                        // 为了提高用户体验加上下面的一句判断，如果用户隔离列部分未修改， 那么不执行刷新动作
                        if (object.Equals(CurrentRecord[string.Format("_{0}_", compareFieldName)], CurrentRecord[compareFieldName]))
                        {
                            break;
                        }

                        // A missing summary item ends the handler; otherwise a Modify for that
                        // item goes through the same path as a store-raised change.
                        ISummaryItem item = TerminalRecords.Summarys.SummaryMappings[CurrentRecord];
                        if (item == null)
                            break;
                        SummaryArgs args = new SummaryArgs(SummaryAction.Modify, item);
                        OnSummaryRecordChanged(TerminalRecords, args);
                        break;
                    }
                }
            });


            if (linkLabel != null)
            {
                linkLabel.Click += ehReload;
            }
            else if (control != null)
            {
                if (GetEditorCanuse(control))
                {
                    control.LostFocus += ehReload;
                }
            }
        }

        #endregion Form Initialization

        /// <summary>
        /// Checked sets formatter mode 5 (filtered) and unchecked sets int.MaxValue (show all);
        /// either way the summary view is refreshed at once.
        /// </summary>
        private void OnSummaryPartialRefresh(object sender, EventArgs e)
        {
            if (ckhOnlyPartial.Checked)
            {
                summaryListViewFormatter.CurrentMode = 5; //支持过滤
            }
            else
            {
                summaryListViewFormatter.CurrentMode = int.MaxValue;//不支持过滤，全部显示 
            }
            summaryListViewFormatter.RefreshSummary();
        }

        /// <summary>
        /// Rows sharing the clicked row's __UpdateID__ are checked or unchecked together; for
        /// example three rows with one ID all follow a click on any of them, and rows with no ID
        /// are left alone.
        /// </summary>
        private void ScanedListViewItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (_disabledItemCheck)
                return;

            _disabledItemCheck = true;
            ListViewItem currentItem = scanedListView.Items[e.Index];

            // Requires every row's Tag to be an IgnoreCaseHashtable whose __UpdateID__ is a Guid
            // or null; anything else makes the cast throw.
            Guid? targetUpdateID = (Guid?)((IgnoreCaseHashtable)currentItem.Tag)["__UpdateID__"];

            if (!targetUpdateID.HasValue)
            {
                _disabledItemCheck = false;
                return;
            }

            Guid? existUpdateID;
            foreach (ListViewItem item in scanedListView.Items)
            {
                existUpdateID = (Guid?)((IgnoreCaseHashtable)item.Tag)["__UpdateID__"];
                if (existUpdateID.HasValue)
                {
                    if (existUpdateID.Value.Equals(targetUpdateID.Value))
                    {
                        item.Checked = (e.NewValue == CheckState.Checked);
                    }
                }
            }

            _disabledItemCheck = false;
        }

        /// <summary>
        /// When the store finds several matching summary items, the focused summary row's item is
        /// chosen if it is among them; otherwise this handler leaves the choice unset.
        /// </summary>
        private void TerminalRecords_OnFindSummaryItem(object sender, FindSummaryItemArgs e)
        {
            if (e.MatchedSummaryItems.Count > 0 && summaryListView.FocusedItem != null)
            {
                //查询出记录后， 采用用focuesed的行进行分类， 一方面保护数据准确性， 另外一方面代码逻辑更优化！
                SummaryItem item = (SummaryItem)summaryListView.FocusedItem.Tag;
                if (item == null)
                    return;

                if (e.MatchedSummaryItems.IndexOf(item) >= 0)
                {
                    e.MatchedSummaryItem = item;
                }
            }
        }

        /// <summary>
        /// Each selection change in the summary list reloads the store information for the new
        /// selection.
        /// </summary>
        private void SummaryListViewItemActivate(object sender, EventArgs e)
        {
            RefrushStoreInfo();
        }

        #region ButtonClick

        /// <summary>
        /// Does nothing without a selected scanned row; otherwise the row's record becomes
        /// CurrentRecord, which reloads the editors, and the tab control is switched using
        /// tabRecord's TabIndex as the page index.
        /// </summary>
        private void OnEditButtonClick(object sender, EventArgs e)
        {
            ListViewItem li = GetScanViewSelectItem();
            if (li==null)
            {
                return;
            }
            SetCurrent((IgnoreCaseHashtable)li.Tag);
            tabControl.SelectedIndex = ((System.Windows.Forms.Control)this.tabRecord).TabIndex;
        }

        #endregion
    }
}
