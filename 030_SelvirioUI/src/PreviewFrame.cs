/*
 * Hosts a report preview: a popup template picker at the top and a Stimulsoft viewer filling the
 * rest. A caller first runs one of the public UpdateTemplateExplorer overloads. That stores the
 * data source, grid view and owner id, and builds a TemplateFrame inside the popup. Picking a
 * template there loads its bytes into the shared StiReport and calls UpdateTemplateViewer, which
 * turns the grid's selected rows (or all rows) into a DataSet through TemplateSourceBuilder,
 * registers it on the report, renders it and shows the preview. The report, viewer and popup are
 * created lazily on first access, and the viewer's print button prints the report and then raises
 * OnMelnomexReportPrinted.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using Furious.Common;
using Furious.Data;
using Furious.Proxys;
using Selvirio.Business.PrintService;
using Stimulsoft.Report;
using Stimulsoft.Report.Design;
using log4net;

using Stimulsoft.Report.Viewer;
using Selvirio.UI.Properties;

namespace Selvirio.UI
{
    public class PreviewFrame : XtraUserControl
    {
        protected Global GlobalObject
        {
            get { return Global.Instance; }
        }

        public IProxyFactory ProxyFactory
        {
            // None where the host keeps no container of the older generation (the LabelCloud client of the label screens).
            get { return GlobalObject.ContainerAdapter?.Resolve<IProxyFactory>(); }
        }

        private readonly ILog logger = LogManager.GetLogger(typeof (PreviewFrame));
        /// <summary>
        /// Reporting setup runs before any report is created, and ReportService guards it so only
        /// the first frame in the process does the work. The TemplateSourceBuilder gets a database
        /// proxy, or null when ProxyFactory yields none.
        /// </summary>
        public PreviewFrame()
        {
            InitializeComponent();
            // 初始化报表环境
            ReportService.Instance.InitReportService();
            templateSource = new TemplateSourceBuilder(ProxyFactory?.ResolveProxy<Selvirio.Business.ISmartDbAccess>());
        }

        /// <summary>
        /// True only when set through the overload that takes a mapping id. It makes
        /// UpdateTemplateViewer always collect per-row counts and build the source from MappingId.
        /// </summary>
        protected bool IsCommonReport { get; private set; }

        protected string Title { get; private set; }

        protected Guid OwnerId { get; private set; }

        /// <summary>
        /// 报表映射Id，如果是默认映射则为Empty
        /// </summary>
        protected Guid MappingId { get; private set; }

        /// <summary>
        /// Column filter handed to TemplateSourceBuilder.CreateDataSource; it is null when set
        /// through the common-report overload.
        /// </summary>
        protected Predicate<DataColumn> ColumnCanUseHandler { get; private set; }

        private readonly TemplateSourceBuilder templateSource;

        public TemplateFrame TemplateFrame
        {
            get { return templateFrame; }
        }
        
        /// <summary>
        /// Created on first access under a lock on this control. The same instance serves every
        /// template, because OnSelectTemplate loads new bytes into it rather than replacing it.
        /// </summary>
        public StiReport Report
        {
            get
            {
                if (report != null) return report;
                lock (this)
                {
                    return report ?? (report = new StiReport());
                }
            }
        }

        /// <summary>
        /// Prints the current report, then raises OnMelnomexReportPrinted so subscribers run after
        /// printing.
        /// </summary>
        private void OnReportPrinted(object sender, EventArgs e)
        {
            Report.Print(true);

            if (melnomexReportPrinted != null)
                melnomexReportPrinted(sender, e);
        }

        /// <summary>
        /// Built on first access with a second null check inside the lock, placed in plFill with
        /// the editor, open, page editing, thumbnail and e-mail buttons hidden. Its print button
        /// goes to OnReportPrinted, so printing from the viewer prints Report and then notifies
        /// subscribers.
        /// </summary>
        public StiViewerControl Viewer
        {
            get
            {
                if (viewer != null) return viewer;
                lock (this)
                {
                    if (viewer != null) return viewer;
                    viewer = new StiViewerControl
                    {
                        Parent = plFill,
                        ShowBookmarksPanel = false,
                        ShowEditor = false,
                        ShowEditorTool = false,
                        ShowOpen = false,
                        ShowPageDesign = false,
                        ShowPageNew = false,
                        ShowPageDelete = false,
                        ShowThumbsPanel = false,
                        ShowSendEMail = false,
                        ShowSendEMailDocumentFile = false,
                        ShowCloseButton = false,
                    };

                    viewer.ClickPrintButton += OnReportPrinted;
                    return viewer;
                }
            }
        }

        public SmartSource MasterSource { get; private set; }

        public DataSet DataSet { get; private set; }

        public GridView MasterView { get; private set; }

        /// <summary>
        /// Created once, with its size taken from plFill: width at least 500, height plFill's
        /// height minus 100 but at least 300. For a 658x474 panel that gives 658x374. The Resize
        /// hook is attached only in this first-creation branch, so it is added once.
        /// </summary>
        public PopupContainerControl PopupTemplateControlControl
        {
            get
            {
                if (popupTemplateControl == null)
                {
                    popupTemplateControl = new PopupContainerControl();
                    var rec = plFill.ClientRectangle;
                    var w = rec.Width < 500 ? 500 : rec.Width;
                    var h = rec.Height - 100 < 300 ? 300 : rec.Height - 100;
                    popupTemplateControl.Width = w;
                    popupTemplateControl.Height = h;
                    plFill.Resize += PlFillResize;
                }

                return popupTemplateControl;
            }
        }

        /// <summary>
        /// Climbs from Parent up to the topmost ancestor. Returns that ancestor when it is a Form;
        /// otherwise returns the highest Form passed on the way, or null when there is none.
        /// </summary>
        protected Form OwnerForm
        {
            get
            {
                var r = Parent;
                Form f = null;
                while (r.Parent != null)
                {
                    r = r.Parent;
                    if (r is Form)
                    {
                        f = (Form) r;
                    }
                }

                if (r is Form)
                    return (Form) r;
                if (f != null)
                    return f;

                return null;
            }
        }

        /// <summary>
        /// Skipped in the designer and whenever the control is sited, so the viewer and popup are
        /// built only at run time. The owner form shows a wait cursor while they are created, and
        /// finally restores the old cursor even if creation throws.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (DesignMode || Site != null)
                return;

            var c = OwnerForm.Cursor;
            OwnerForm.Cursor = Cursors.WaitCursor;

            try
            {
                Viewer.Parent = plFill;
                Viewer.Dock = DockStyle.Fill;
                popTemplateEdit.Properties.PopupControl = PopupTemplateControlControl;
            }
            finally
            {
                OwnerForm.Cursor = c;
            }
        }

        /// <summary>
        /// Keeps the popup sized to the panel after it exists: width at least 650, height plFill's
        /// height minus 100 but at least 300. For example, a 400x350 panel gives 650x300.
        /// </summary>
        private void PlFillResize(object sender, EventArgs e)
        {
            if (popupTemplateControl == null)
                return;
            var rec = plFill.ClientRectangle;
            var w = rec.Width < 650 ? 650 : rec.Width;
            var h = rec.Height - 100 < 300 ? 300 : rec.Height - 100;
            popupTemplateControl.Width = w;
            popupTemplateControl.Height = h;

        }

        /// <summary>
        /// 当前语言
        /// </summary>
        public Selvirio.Business.Languages CurrentLang
        {
            // Always simplified Chinese; this is the language handed to each new TemplateFrame.
            get { return Selvirio.Business.Languages.HR_CHS; }
        }

        /// <summary>
        /// Does nothing when a frame already exists for the same owner id, so a repeated call with
        /// that id keeps the earlier source, view and handler. Otherwise it disposes the old frame,
        /// stores the new settings and builds a new TemplateFrame inside the popup, creating the
        /// popup if needed.
        /// </summary>
        private void UpdateTemplateExplorer(string rootTitle,
            bool isCommonReport,
            Guid templateOwnerId,
            Guid mappingId,
            SmartSource masterSource, 
            GridView masterView,
            Predicate<DataColumn> columnCanUseHandler)
        {
            if (templateFrame != null && Equals(OwnerId, templateOwnerId))
                return;
            if (templateFrame != null)
                templateFrame.Dispose();
            IsCommonReport = isCommonReport;
            Title = rootTitle;
            OwnerId = templateOwnerId;
            MappingId = mappingId;
            MasterSource = masterSource;
            MasterView = masterView;
            ColumnCanUseHandler = columnCanUseHandler;
            templateFrame = new TemplateFrame(CurrentLang, templateOwnerId, rootTitle) { Dock = DockStyle.Fill, Parent = PopupTemplateControlControl };
            // Reloaded on every rebuild, before any template from the new frame can be selected
            // and turned into a data source.
            templateSource.RefrushMappingSchemas();
            templateFrame.OnSelectTemplate += OnSelectTemplate;
        }

        /// <summary>
        /// Same as the SmartSource variant, except that it stores a ready DataSet. Setting
        /// MasterSource to null is what later sends UpdateTemplateViewer down the DataSet path.
        /// </summary>
        private void UpdateTemplateExplorer(string rootTitle,
            bool isCommonReport,
            Guid templateOwnerId,
            Guid mappingId,
            DataSet dataSet,
            GridView masterView,
            Predicate<DataColumn> columnCanUseHandler)
        {
            if (templateFrame != null && Equals(OwnerId, templateOwnerId))
                return;
            if (templateFrame != null)
                templateFrame.Dispose();
            IsCommonReport = isCommonReport;
            Title = rootTitle;
            OwnerId = templateOwnerId;
            MappingId = mappingId;
            DataSet = dataSet;
            MasterSource = null;
            MasterView = masterView;
            ColumnCanUseHandler = columnCanUseHandler;
            templateFrame = new TemplateFrame(CurrentLang, templateOwnerId, rootTitle) { Dock = DockStyle.Fill, Parent = PopupTemplateControlControl };
            templateSource.RefrushMappingSchemas();
            templateFrame.OnSelectTemplate += OnSelectTemplate;
        }

        /// <summary>
        /// 更新模板管理器
        /// </summary>
        /// <param name="rootTitle">Title of tree node root</param>
        /// <param name="templateOwnerId">TemplateOwnerId of current template selector</param>
        /// <param name="mappingId">Id of template mapping, it's EmpTy if mapping is default</param>
        /// <param name="masterSource">Data source free report</param>
        /// <param name="masterView">Grid view to control printning </param>
        public void UpdateTemplateExplorer(string rootTitle, Guid templateOwnerId, Guid mappingId, SmartSource masterSource, GridView masterView)
        {
            // Common-report path: the mapping id is kept and no column filter is used.
            UpdateTemplateExplorer(rootTitle, true, templateOwnerId, mappingId, masterSource, masterView, null);
        }

        /// <summary>
        /// 更新模板管理器
        /// </summary>
        /// <param name="rootTitle">Title of tree node root</param>
        /// <param name="templateOwnerId">TemplateOwnerId of current template selector</param>
        /// <param name="masterSource">Data source need mapping</param>
        /// <param name="masterView">Grid view to control printning </param>
        /// <param name="columnCanUseHandler"> function to determine field whether be shown</param>
        public void UpdateTemplateExplorer(string rootTitle, Guid templateOwnerId, SmartSource masterSource,  GridView masterView, Predicate<DataColumn> columnCanUseHandler)
        {
            // Mapped path: Guid.Empty as the mapping id, plus the caller's column filter.
            UpdateTemplateExplorer(rootTitle, false, templateOwnerId, Guid.Empty, masterSource, masterView, columnCanUseHandler);
        }

        /// <summary>
        /// 更新模板管理器
        /// </summary>
        /// <param name="rootTitle">Title of tree node root</param>
        /// <param name="templateOwnerId">TemplateOwnerId of current template selector</param>
        /// <param name="dataSet">Source need mapping</param>
        /// <param name="masterView">Grid view to control printning </param>
        /// <param name="columnCanUseHandler"> function to determine field whether be shown</param>
        public void UpdateTemplateExplorer(string rootTitle, Guid templateOwnerId, DataSet dataSet, GridView masterView, Predicate<DataColumn> columnCanUseHandler)
        {
            // Like the mapped SmartSource overload, but the DataSet is shown as given instead of
            // being built from grid rows.
            UpdateTemplateExplorer(rootTitle, false, templateOwnerId, Guid.Empty, dataSet, masterView, columnCanUseHandler);
        }

        /// <summary>
        /// Empties the dictionary, its databases, the data store and the registered sources before
        /// RegData, so nothing from the previous data set stays registered; Synchronize then
        /// rebuilds the dictionary from the new tables. It reads the report field directly, so
        /// Report must already have been created, as OnSelectTemplate ensures.
        /// </summary>
        protected void UpdateReportDataSources(DataSet dataSet)
        {
            report.Dictionary.Clear();
            report.Dictionary.ClearAllStates();
            report.Dictionary.Databases.Clear();
            report.Dictionary.DataStore.Clear();
            report.DataSources.Clear();

            report.RegData(dataSet);
            report.Reset();
            report.ClearAllStates();
            report.Dictionary.Synchronize();
            
        }

        /// <summary>
        /// 更新并重载当前的模板及预览内容
        /// </summary>
        public void UpdateTemplateViewer()
        {
            // A stored DataSet with no SmartSource means the DataSet overload of
            // UpdateTemplateExplorer was used last.
            if (DataSet != null && MasterSource == null)
            {
                UpdateTemplateViewer(DataSet);
                return;
            }

            try
            {
                // No template has been picked yet, so there is nothing to render.
                if (popTemplateEdit.EditValue == null)
                    return;

                var items = new List<KeyValuePair<DataRowView, int>>();
                var rows = new List<DataRow>();
                // Optional per-row copy count; when the column is missing, every row counts once.
                var countCol = MasterSource.CurrentTable.Columns["_PrintCount"]; 

                // selected print
                var needCount = countCol != null || IsCommonReport;  
                // Grid row handles follow the grid's display order, so each one is translated
                // through GetDataSourceRowIndex before the record is read from
                // MasterSource.CurrentView. When counts are needed, each record goes into items
                // with its count; otherwise only its DataRow is kept.
                if (MasterView != null)
                {
                    var rowHandles = MasterView.GetSelectedRows();
                    foreach (var t in rowHandles.Select(rowHandle => MasterSource.CurrentView[MasterView.GetDataSourceRowIndex(rowHandle)]))
                    {
                        var count = countCol == null ? 1 : Convert.ToInt32(t["_PrintCount"]);
                        if (needCount)
                            items.Add(new KeyValuePair<DataRowView, int>(t, count));
                        else
                        {
                            rows.Add(t.Row);
                        }
                    }
                }

                // all records
                if (items.Count <= 0 && MasterSource.CurrentView != null)
                {
                    // Reached whenever items is still empty, which always holds when counts are
                    // not needed. With counts and no selection, every row of the view enters
                    // items. Without counts, rows are added only if nothing was selected: three
                    // selected rows stay three and this loop adds none.
                    var hasRecordSelected = rows.Count;
                    foreach (DataRowView t in MasterSource.CurrentView)
                    {
                        var count = countCol == null ? 1 : Convert.ToInt32(t["_PrintCount"]);
                        if (needCount)
                            items.Add(new KeyValuePair<DataRowView, int>(t, count));
                        else
                        {
                            if(hasRecordSelected<=0)
                                rows.Add(t.Row);
                        }
                    }
                }
                // Three builders. A common report uses MappingId with the counted items. A mapped
                // source that needs counts uses the counted items and the column filter. Otherwise
                // the plain rows go in with the filter.
                var ds = needCount ? IsCommonReport ? 
                                                        templateSource.CreateDataSource(MappingId, MasterSource, items): 
                                                        templateSource.CreateDataSource(MasterSource, items, ColumnCanUseHandler) : 
                                                        templateSource.CreateDataSource(MasterSource, rows, ColumnCanUseHandler);
                // Named after Title, the same text used as the template tree root.
                ds.DataSetName = Title;

                UpdateReportDataSources(ds);
                // Render(false) builds the pages without a progress window; the viewer is then
                // told to show them.
                Report.Render(false);
                Viewer.PreparePreview();
            }
            catch (Exception ex)
            {
                // Any failure while building, registering or rendering is logged and shown with
                // its stack trace instead of reaching the caller.
                logger.Error(ex);
                LtMessageBox.MessageError("{0}\r\n{1}", ex.Message, ex.StackTrace);
            }
        }

        /// <summary>
        /// 更新并重载当前的模板及预览内容
        /// </summary>
        /// <param name="dataSet">数据集</param>
        public void UpdateTemplateViewer(DataSet dataSet)
        {
            try
            {
                // Same template guard as the parameterless overload.
                if (popTemplateEdit.EditValue == null)
                    return;
                // The caller's DataSet is renamed to Title in place before it is registered.
                dataSet.DataSetName = Title;
                UpdateReportDataSources(dataSet);
                Report.Render(false);
                Viewer.PreparePreview();
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                LtMessageBox.MessageError("{0}\r\n{1}", ex.Message, ex.StackTrace);
            }

        }
        /// <summary>
        /// 处理选择模板操作事件
        /// </summary>
        private void OnSelectTemplate(object sender, EventArgs e)
        {
            // The popup closes first; when no template record is current, the preview stays as it
            // was.
            popTemplateEdit.ClosePopup();
            var row = templateFrame.GetCurrentTemplateRecord();
            if (row == null) return;

            // EditValue must be set before UpdateTemplateViewer runs, because that method returns
            // early while it is null; the template row itself is kept as the item's value. FName
            // supplies the display text and FBytes the saved template loaded into the shared
            // report.
            popTemplateEdit.EditValue = new DevExpress.XtraEditors.Controls.ImageComboBoxItem(row["FName"].ToString(), row);
            Report.Load((Byte[])row["FBytes"]);
            Viewer.Report = Report;
            UpdateTemplateViewer();
        }

        private void BtnRefrushClick(object sender, EventArgs e)
        {
            // Rebuilds the preview from the current grid selection with the template already
            // loaded.
            UpdateTemplateViewer();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.plTop = new DevExpress.XtraEditors.PanelControl();
            this.btnRefrush = new DevExpress.XtraEditors.SimpleButton();
            this.popTemplateEdit = new DevExpress.XtraEditors.PopupContainerEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.plFill = new DevExpress.XtraEditors.PanelControl();
            ((System.ComponentModel.ISupportInitialize)(this.plTop)).BeginInit();
            this.plTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.popTemplateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.plFill)).BeginInit();
            this.SuspendLayout();
            // 
            // plTop
            // 
            this.plTop.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.plTop.Controls.Add(this.btnRefrush);
            this.plTop.Controls.Add(this.popTemplateEdit);
            this.plTop.Controls.Add(this.labelControl1);
            this.plTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.plTop.Location = new System.Drawing.Point(0, 0);
            this.plTop.Name = "plTop";
            this.plTop.Size = new System.Drawing.Size(658, 31);
            this.plTop.TabIndex = 0;
            // 
            // btnRefrush
            // 
            this.btnRefrush.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnRefrush.Location = new System.Drawing.Point(610, 4);
            this.btnRefrush.Name = "btnRefrush";
            this.btnRefrush.Size = new System.Drawing.Size(43, 23);
            this.btnRefrush.TabIndex = 1;
            this.btnRefrush.Text = "刷新";
            this.btnRefrush.Click += new EventHandler(this.BtnRefrushClick);
            // 
            // popTemplateEdit
            // 
            this.popTemplateEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.popTemplateEdit.Location = new System.Drawing.Point(83, 5);
            this.popTemplateEdit.Name = "popTemplateEdit";
            this.popTemplateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.popTemplateEdit.Properties.CloseUpKey = new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.F7);
            this.popTemplateEdit.Size = new System.Drawing.Size(523, 21);
            this.popTemplateEdit.TabIndex = 0;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(7, 8);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(72, 14);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "选择标签模板";
            // 
            // plFill
            // 
            this.plFill.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.plFill.Dock = System.Windows.Forms.DockStyle.Fill;
            this.plFill.Location = new System.Drawing.Point(0, 31);
            this.plFill.Name = "plFill";
            this.plFill.Size = new System.Drawing.Size(658, 474);
            this.plFill.TabIndex = 0;
            // 
            // PreviewFrame
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.plFill);
            this.Controls.Add(this.plTop);
            this.Name = "PreviewFrame";
            this.Size = new System.Drawing.Size(658, 505);
            ((System.ComponentModel.ISupportInitialize)(this.plTop)).EndInit();
            this.plTop.ResumeLayout(false);
            this.plTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.popTemplateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.plFill)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.PanelControl plTop;
        private DevExpress.XtraEditors.PopupContainerEdit popTemplateEdit;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.PanelControl plFill;
        private DevExpress.XtraEditors.SimpleButton btnRefrush;
        /// <summary>
        /// Backing fields for the lazily created Viewer, Report and PopupTemplateControlControl;
        /// templateFrame is replaced on each rebuild by UpdateTemplateExplorer.
        /// </summary>
        private StiViewerControl viewer;
        private StiReport report;
        private PopupContainerControl popupTemplateControl;
        private TemplateFrame templateFrame;

        /// <summary>
        /// Add and remove are synchronized on this instance, the same monitor the Report and Viewer
        /// getters lock on. The event is raised by OnReportPrinted after the print call returns.
        /// </summary>
        public event EventHandler OnMelnomexReportPrinted
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { melnomexReportPrinted += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { melnomexReportPrinted -= value; }
        }
        private EventHandler melnomexReportPrinted;
    }
}
