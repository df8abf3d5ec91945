/*
 * Shows the label folders stored for one function key, the labels inside the selected folder and a
 * print preview of that folder, and lets the user edit a folder's caption and memo, remove labels
 * from it, audit it or void it. The Load handler wires events, loads the folder list through the
 * controller into labelFolderSource behind bs, builds the body grid columns from the function
 * configuration and binds the header editors to bs. Each change of the current folder reloads
 * bodytable, which both body grids read through bodybs, and refreshes the preview from
 * GetReportSource. EditMode decides which tab page shows and which toolbar buttons are visible,
 * through ReflashEditUi and OnCanUse.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Selvirio.Business;
using Selvirio.Common;

namespace Selvirio.UI
{
    /// <summary>
    /// All server work goes through PrintLabelController, always keyed by BarcodeDomainNum and
    /// _funcKey.
    /// </summary>
    public class LabelFolderListForm : SelvirioForm
    {
        /// <summary>
        /// Only used to derive TemplateId.
        /// </summary>
        private readonly Guid _stiBaseId;
        private readonly string _funcKey;
        private readonly string _funcCaption;
        /// <summary>
        /// Domain passed as the first argument of every controller call.
        /// </summary>
        protected string BarcodeDomainNum { get; private set; }
        /// <summary>
        /// Set by the edit, save and cancel handlers; read by ReflashEditUi and OnCanUse.
        /// </summary>
        private bool EditMode { get; set; }

        /// <summary>
        /// Chains to the main constructor with an empty bill number, which becomes the
        /// FFOLDERNUMBER value of the first folder query.
        /// </summary>
        public LabelFolderListForm(string opDomain, Guid stiBaseId, string funcKey, string funcCaption, IPrintLabelController controller, DataTable storeSchema)
            : this(opDomain, stiBaseId, funcKey, funcCaption, controller, storeSchema, string.Empty)
        {
        }

        protected Guid TemplateId
        {
            get
            {
                var baseId = _stiBaseId.ToString();
                // Works on the default hyphenated form of the Guid: characters 9 to 12 are the
                // second group, so "12345678-abcd-ef01-..." becomes "12345678-0000-ef01-...", and
                // everything else is kept.
                var packageId = baseId.Substring(0, 9) + "0000" + baseId.Substring(13);
                return new Guid(packageId);
            }
        }

        protected IgnoreCaseHashtable FunctionConfig
        {
            get
            {
                // Fetched on first use and cached; a null result is not cached, so the controller
                // is asked again on the next read.
                return functionConfig ?? (functionConfig = PrintLabelController.GetFunctionSetting(BarcodeDomainNum, _funcKey));
            }
        }

        public LabelFolderListForm(string opDomain, Guid stiBaseId, string funcKey, string funcCaption, IPrintLabelController controller, DataTable storeSchema, string billNumber)
        {
            // The controller and domain are set before anything else, because FunctionConfig and
            // the data loading in the Load handler both depend on them.
            PrintLabelController = controller;
            BarcodeDomainNum = opDomain;
            InitializeComponent();
            // Clone copies the schema only, so bodytable starts with the store's columns and no
            // rows.
            bodytable = storeSchema.Clone();
            _stiBaseId = stiBaseId;
            _funcKey = funcKey;
            _funcCaption = funcCaption;
            this.billNumber = billNumber;
            // Data loading waits for Load so that it runs once the form's controls exist and the
            // handle is created.
            Load += PackageLoadingForm_Load;
            //验证配置
            var rule = new ConditionValidationRule() {ConditionOperator = ConditionOperator.IsNotBlank, ErrorText = Lang.GetStringByLang("Global_LabelFolder_Error_NotEmpty") };
            // The caption editor must not be blank; btnSave_ItemClick checks this rule before
            // saving anything.
            dxValidationProvider1.SetValidationRule(this.txtFolderCaption, rule);
        }


        private void PackageLoadingForm_Load(object sender, EventArgs e)
        {
            // The order matters: OnInitializeData sets bs.DataSource before BingdingBillHeader
            // binds to it, and the preview is built last because GetReportSource reads the current
            // folder row and the loaded details.
            OnInitializeUiEvent();
            OnInitializeData();
            OnInitializeUi();
            BingdingBillHeader();
            ReflashEditUi();
            previewFrame = new PreviewFrame();
            var folderCaption = string.Format(Global.GetLangAtClient("Global_PackageLoading_Caption"), _funcCaption);
            // The preview gets the folder list view and a column filter that accepts every column.
            previewFrame.UpdateTemplateExplorer(folderCaption, TemplateId, GetReportSource(), gvLoading, col => true);
            previewFrame.Parent = gpcPreview;
            previewFrame.Dock = DockStyle.Fill;
            previewFrame.UpdateTemplateViewer();
        }


        private void OnInitializeUi()
        {
            // Each entry of "uiLayout.storeGrid" must hold an IgnoreCaseHashtable with at least
            // "field" and "caption"; if the path is absent the as-cast yields null and the foreach
            // below throws.
            var storeGirdConfigs = FunctionConfig.GetValueByPath("uiLayout.storeGrid") as IgnoreCaseHashtable;
            var colIndex = 0;
            gvLoadingBody.Columns.Clear();
            gvEditBody.Columns.Clear();


            // Fields of this list get no column in either body grid.
            var unellowedField = new List<string>() { "__BlankOut__", "__BlankOutTime__", "__BlankOutUser__" };

            foreach (KeyValuePair<string, object> pair in storeGirdConfigs)
            {
                var config = (IgnoreCaseHashtable)pair.Value;
                var fieldName = config["field"].ToString();
                if (unellowedField.Contains(fieldName)) continue;
                var column = new GridColumn
                {
                    FieldName = fieldName,
                    Caption = config["caption"].ToString()
                };
                column.AppearanceHeader.Options.UseFont = true;
                if (config.ContainsKey("displayFormat"))
                {
                    column.DisplayFormat.FormatString = config["displayFormat"].ToString();
                }
                column.OptionsColumn.AllowEdit = false;
                column.OptionsColumn.ReadOnly = true;
                // A Font built from another Font and a style takes that style alone, so a column
                // with both sourceColumn and refColumn ends up bold, not bold italic.
                if (config["sourceColumn"] != null && !string.IsNullOrEmpty(config["sourceColumn"].ToString()))
                {
                    column.AppearanceHeader.Font = new Font(column.AppearanceHeader.Font, FontStyle.Italic);
                }
                if (config["refColumn"] != null && !string.IsNullOrEmpty(config["refColumn"].ToString()))
                {
                    column.AppearanceHeader.Font = new Font(column.AppearanceHeader.Font, FontStyle.Bold);
                }
                column.Visible = true;
                // Skipped fields do not use up an index, so visible columns are numbered 0, 1,
                // 2... in config order.
                column.VisibleIndex = colIndex++;
                gvLoadingBody.Columns.Add(column);
                // The edit grid gets its own copy of the column, because a column belongs to one
                // view only. Both grids show the same layout.
                gvEditBody.Columns.Add(CopyColumn(column));
            }
            GridViewHelper.SetStyleByGlobal(gvLoading);
            GridViewHelper.SetStyleByGlobal(gvLoadingBody);
            // Columns are sized to their content here because no width is copied from the config.
            gvLoadingBody.BestFitColumns();
            gvEditBody.BestFitColumns();
            GridViewHelper.SetStyleByGlobal(gvEditBody);
        }

        /// <summary>
        /// Copies only caption, field, header font, display format, visibility and position; the
        /// header Font object is shared with the source column, not duplicated.
        /// </summary>
        private static GridColumn CopyColumn(GridColumn source)
        {
            var copy = new GridColumn
            {
                FieldName = source.FieldName,
                Caption = source.Caption
            };
            copy.AppearanceHeader.Options.UseFont = true;
            copy.AppearanceHeader.Font = source.AppearanceHeader.Font;
            copy.DisplayFormat.FormatString = source.DisplayFormat.FormatString;
            copy.OptionsColumn.AllowEdit = false;
            copy.OptionsColumn.ReadOnly = true;
            copy.Visible = true;
            copy.VisibleIndex = source.VisibleIndex;
            return copy;
        }


        protected IPrintLabelController PrintLabelController { get; private set; }


        private void OnInitializeData()
        {
            cbQuerySearchFilter.Properties.Items.Clear();
            // Each item shows a caption and carries a field name as its value;
            // btnQuerytSearch_Click uses that value as the key of the search filter.
            cbQuerySearchFilter.Properties.Items.Add(new ImageComboBoxItem("标签夹名称", "FFOLDERCAPTION"));
            cbQuerySearchFilter.Properties.Items.Add(new ImageComboBoxItem("标签夹编号", "FFOLDERNUMBER"));
            cbQuerySearchFilter.Properties.Items.Add(new ImageComboBoxItem("创建人", "FCREATOR"));
            cbQuerySearchFilter.Properties.Items.Add(new ImageComboBoxItem("修改人", "FMODIFIER"));
            if (cbQuerySearchFilter.Properties.Items.Count > 0)
            {
                cbQuerySearchFilter.SelectedIndex = 0;
            }
            txtQuerySearchKeyword.EditValue = string.Empty;
            var filter = new IgnoreCaseHashtable();
            // The first query filters on billNumber, so the form opens on that folder when a
            // number is given.
            filter.Add("FFOLDERNUMBER", billNumber);
            DataTable items = PrintLabelController.GetLabelFolders(BarcodeDomainNum, _funcKey, filter);
            labelFolderSource = items;
            bs.DataSource = labelFolderSource;
            // Subscribed after DataSource is set, so the initial positioning does not reach
            // bs_PositionChanged; the first folder's details are loaded by hand below instead.
            bs.PositionChanged += bs_PositionChanged;
            GcLoading.DataSource = bs;
            gvLoading.BestFitColumns();
            ReflashEditUi();
            // GetReportSource relates Head.__ROWID__ to Body.__PARENTID__, so the body table needs
            // this column even when the store schema lacks it.
            if (!bodytable.Columns.Contains("__PARENTID__"))
                bodytable.Columns.Add(new DataColumn("__PARENTID__", typeof(Guid)));
            if (bs.Current != null)
            {
                var folderNumber = ((DataRowView)bs.Current)["FFOLDERNUMBER"].ToString();
                DataTable temp = PrintLabelController.GetLabelFolderDetails(BarcodeDomainNum, _funcKey, folderNumber);
                if (temp != null)
                {
                    foreach (DataRow item in temp.Rows)
                    {
                        DataRow row = bodytable.NewRow();
                        // Only columns that both tables have are copied; extra detail columns are
                        // dropped and missing ones stay DBNull.
                        foreach (DataColumn col in temp.Columns)
                        {
                            if (bodytable.Columns.Contains(col.ColumnName))
                            {
                                row[col.ColumnName] = item[col.ColumnName];
                            }
                        }
                        bodytable.Rows.Add(row);
                        row.EndEdit();
                    }
                    // Accepting marks the loaded rows Unchanged, so Delete in
                    // btnDeleteCurrent_ItemClick marks them Deleted and RejectChanges in
                    // btnCancel_ItemClick can restore them.
                    bodytable.AcceptChanges();
                }
            }
            bodybs.DataSource = bodytable;
            // Both grids share bodybs, so rows removed in the edit grid disappear from the
            // read-only grid as well.
            GcLoadingBody.DataSource = bodybs;
            GcEditBody.DataSource = bodybs;
            // Internal key columns are hidden in the read-only body grid only; gvEditBody keeps
            // them visible.
            foreach (GridColumn col in gvLoadingBody.Columns)
            {
                if (col.FieldName == "_id")
                {
                    col.Visible = false;
                }
                if (col.FieldName == "__ROWID__")
                {
                    col.Visible = false;
                }
                if (col.FieldName == "__PARENTID__")
                {
                    col.Visible = false;
                }
                if (col.FieldName == "FFuncKey")
                {
                    col.Visible = false;
                }
            }
        }

        /// <summary>
        /// Reloads the labels of the newly selected folder, using the same copy loop as
        /// OnInitializeData, and redraws the preview with the new data set.
        /// </summary>
        void bs_PositionChanged(object sender, EventArgs e)
        {
            // With no current row the previous folder's details stay on screen.
            if (bs.Current == null) return;
            // Rows.Clear removes rows outright rather than marking them Deleted, so the earlier
            // folder's rows are gone from RejectChanges as well.
            bodytable.Rows.Clear();
            var folderNumber = ((DataRowView)bs.Current)["FFOLDERNUMBER"].ToString();
            DataTable temp = PrintLabelController.GetLabelFolderDetails(BarcodeDomainNum, _funcKey, folderNumber);
            // A null detail table leaves the body empty and the preview unrefreshed.
            if (temp == null)
            {
                ReflashEditUi();
                return;
            }
            if (!bodytable.Columns.Contains("__PARENTID__"))
                bodytable.Columns.Add(new DataColumn("__PARENTID__", typeof(Guid)));
            foreach (DataRow item in temp.Rows)
            {
                DataRow row = bodytable.NewRow();
                foreach (DataColumn col in temp.Columns)
                {
                    if (bodytable.Columns.Contains(col.ColumnName))
                    {
                        row[col.ColumnName] = item[col.ColumnName];
                    }
                }
                bodytable.Rows.Add(row);
                row.EndEdit();
            }
            bodytable.AcceptChanges();
            previewFrame.UpdateTemplateViewer(GetReportSource());
            ReflashEditUi();
        }

        /// <summary>
        /// 绑定标签夹表头
        /// </summary>
        private void BingdingBillHeader()
        {
            // Always set by OnInitializeData, which runs first in the Load handler.
            if (bs.DataSource == null) return;
            // OnPropertyChanged writes every keystroke straight into the current folder row, which
            // is why cancel can undo edits with labelFolderSource.RejectChanges.
            txtFolderNumber.DataBindings.Add(new Binding("EditValue", bs, "FFOLDERNUMBER", false, DataSourceUpdateMode.OnPropertyChanged));
            dtFolderModifyTime.DataBindings.Add(new Binding("EditValue", bs, "FMODIFYTIME", false, DataSourceUpdateMode.OnPropertyChanged));
            dtFolderCreateTime.DataBindings.Add(new Binding("EditValue", bs, "FCREATETIME", false, DataSourceUpdateMode.OnPropertyChanged));
            txtFolderCreator.DataBindings.Add(new Binding("EditValue", bs, "FCREATOR", false, DataSourceUpdateMode.OnPropertyChanged));
            txtFolderMemo.DataBindings.Add(new Binding("EditValue", bs, "FMEMO", false, DataSourceUpdateMode.OnPropertyChanged));
            txtFolderCaption.DataBindings.Add(new Binding("EditValue", bs, "FFOLDERCAPTION", false, DataSourceUpdateMode.OnPropertyChanged));
            txtModifier.DataBindings.Add(new Binding("EditValue", bs, "FMODIFIER", false, DataSourceUpdateMode.OnPropertyChanged));
        }

        private void OnInitializeUiEvent()
        {
            barDesignTemplate.ItemClick += barDesignTemplate_ItemClick;
            barClose.ItemClick += (sender, e) => Close();
            // Enter in the keyword box runs the search; Down moves focus to the folder grid.
            txtQuerySearchKeyword.KeyUp += (sender, e) =>
            {
                if (e.KeyCode == Keys.Return)
                {
                    btnQuerytSearch_Click(sender, e);
                    e.Handled = true;
                }
                else if (e.KeyCode == Keys.Down)
                {
                    gvLoading.Focus();
                    e.Handled = true;
                }
            };
            btnQuerytSearch.Click += btnQuerytSearch_Click;
            btnEditBill.ItemClick += btnEditBill_ItemClick;
            btnSave.ItemClick += btnSave_ItemClick;
            btnCancel.ItemClick += btnCancel_ItemClick;
            btnDeleteCurrent.ItemClick += btnDeleteCurrent_ItemClick;
            btnAudit.ItemClick += btnAudit_ItemClick;
            btnInvalid.ItemClick += btnInvalid_ItemClick;
            btnOnlineHelp.ItemClick += (sender, e) => LtMessageBox.OnlineHelp(@"PrintLabelApp_SerialLabel#PrintLabelApp_SLOper_LabelFolder");
            // Tab headers are hidden because ReflashEditUi switches pages itself from EditMode.
            this.xtraTabControl1.ShowTabHeader = DefaultBoolean.False;
            SetUiWithLanguage();
        }

        /// <summary>
        /// Replaces the designer's built-in captions with texts looked up by resource key.
        /// </summary>
        private void SetUiWithLanguage()
        {
            barDesignTemplate.Caption = Global.GetLangAtClient("Global_LabelFolder_BarTemplateDesign");
            btnEditBill.Caption = Global.GetLangAtClient("Global_LabelFolder_BarTemplateModify");
            btnAudit.Caption = Global.GetLangAtClient("Global_LabelFolder_BarAudit");
            btnInvalid.Caption = Global.GetLangAtClient("Global_LabelFolder_BarInvalid");
            barClose.Caption = Global.GetLangAtClient("Global_LabelFolder_BarClose");
            btnDeleteCurrent.Caption = Global.GetLangAtClient("Global_LabelFolder_BarDeleteCurrent");
            btnSave.Caption = Global.GetLangAtClient("Global_LabelFolder_BarSaveBuildLabel");
            btnCancel.Caption = Global.GetLangAtClient("Global_LabelFolder_BarCancel");
            this.Text = Global.GetLangAtClient("Global_LabelFolder_FormTitle");
            this.gpcFolder.Text = Global.GetLangAtClient("Global_LabelFolder_gpcFolderTitle");
            this.gpcFolderEntry.Text = Global.GetLangAtClient("Global_LabelFolder_gpcFolderEntryTitle");
            this.gpcPreview.Text = Global.GetLangAtClient("Global_LabelFolder_gpcPreviewTitle");
            this.lcFolderNumber.Text = Global.GetLangAtClient("Global_LabelFolder_lcFolderNumber");
            this.lcFolderName.Text = Global.GetLangAtClient("Global_LabelFolder_lcFolderName");
            this.lcModifyTime.Text = Global.GetLangAtClient("Global_LabelFolder_lcModifyTime");
            this.lcCreateTime.Text = Global.GetLangAtClient("Global_LabelFolder_lcCreateTime");
            this.lcModifier.Text = Global.GetLangAtClient("Global_LabelFolder_lcModifier");
            this.lcCreator.Text = Global.GetLangAtClient("Global_LabelFolder_lcCreator");
            this.lcFolderEntryEdit.Text = Global.GetLangAtClient("Global_LabelFolder_lcFolderEntryEdit");
            this.gpcFolderEdit.Text = Global.GetLangAtClient("Global_LabelFolder_gpcFolderEdit");
            btnQuerytSearch.Text = Global.GetLangAtClient("Global_LabelFolder_btnQuerytSearch");
            this.xtraTabPage1.Text = Global.GetLangAtClient("Global_LabelFolder_xtraTabPage1");
            this.xtraTabPage2.Text = Global.GetLangAtClient("Global_LabelFolder_xtraTabPage2");
            btnOnlineHelp.Caption = Global.GetLangAtClient("Global_Common_Help");
        }

        /// <summary>
        /// Reads bs.Current without a null check; OnCanUse shows this button only when exactly one
        /// folder with FSTATE 1 is selected.
        /// </summary>
        private void btnInvalid_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            var folderNumber = ((DataRowView)bs.Current)["FFOLDERNUMBER"].ToString();
            if (LtMessageBox.MessageQuestion(string.Format(Global.GetLangAtClient("Global_LabelFolder_InvalidConfirmMsg"), folderNumber)))
            {
                PrintLabelController.InvalidLabelFolder(BarcodeDomainNum, _funcKey, folderNumber);
                ((DataRowView)bs.Current)["FSTATE"] = 2;
                ((DataRowView)bs.Current).EndEdit();
                ((DataRowView)bs.Current).Row.AcceptChanges();
                ReflashEditUi();
            }
        }

        /// <summary>
        /// Same flow as voiding, moving FSTATE from 0 to 1 after the user confirms and the
        /// controller call returns.
        /// </summary>
        private void btnAudit_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            var folderNumber = ((DataRowView)bs.Current)["FFOLDERNUMBER"].ToString();
            if (!LtMessageBox.MessageQuestion(string.Format(Global.GetLangAtClient("Global_LabelFolder_AuditConfirmMsg"), folderNumber))) return;
            PrintLabelController.AuditLabelFolder(BarcodeDomainNum, _funcKey, folderNumber);
            ((DataRowView)bs.Current)["FSTATE"] = 1;
            ((DataRowView)bs.Current).EndEdit();
            ((DataRowView)bs.Current).Row.AcceptChanges();
            ReflashEditUi();
        }

        private void btnDeleteCurrent_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Row handles of the checked rows in the edit grid; the grid uses check-box
            // multi-select.
            int[] selectedRows = this.gvEditBody.GetSelectedRows();
            if (selectedRows.Length == 0) return;
            var rows = new List<DataRowView>();
            // Views are collected first and deleted afterwards, because deleting a row while
            // walking handles shifts the handles of the rows after it.
            foreach (int row in selectedRows)
            {
                var dv = (DataRowView)gvEditBody.GetRow(row);
                // Barcodes are queued here and only sent to the controller when the user saves.
                barcodesToRemove.Add(dv["FBarcode"].ToString());
                rows.Add(dv);
            }
            foreach (var row in rows)
            {
                row.Row.Delete();
            }
        }

        /// <summary>
        /// Leaves edit mode and undoes header edits, label removals and the queued barcodes
        /// together.
        /// </summary>
        private void btnCancel_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            EditMode = false;
            ReflashEditUi();
            // Reverts the caption and memo typed into the bound editors back to their accepted
            // values.
            labelFolderSource.RejectChanges();
            bodytable.RejectChanges();
            barcodesToRemove.Clear();
        }

        private void btnSave_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Stops on a blank caption, leaving the form in edit mode.
            if(!dxValidationProvider1.Validate())return;
            EditMode = false;
            var temp = new IgnoreCaseHashtable();
            temp.Add("FFOLDERNUMBER", txtFolderNumber.Text);
            temp.Add("FCREATOR", txtFolderCreator.EditValue);
            temp.Add("FCREATETIME", dtFolderCreateTime.EditValue);
            temp.Add("FMODIFYTIME", dtFolderModifyTime.EditValue);
            temp.Add("FMEMO", txtFolderMemo.EditValue);
            temp.Add("FFOLDERCAPTION", txtFolderCaption.EditValue);
            // The header values go to the controller first; label removal follows as a separate
            // call.
            PrintLabelController.ModiflyLabelFolder(BarcodeDomainNum, _funcKey, txtFolderNumber.Text, temp);
            if (barcodesToRemove.Count > 0)
            {
                // Accepting afterwards turns the Deleted body rows into real removals, so a later
                // cancel cannot bring them back.
                PrintLabelController.RemoveLabelForFolder(this.BarcodeDomainNum, this._funcKey, this.txtFolderNumber.EditValue.ToString(), barcodesToRemove);
                barcodesToRemove.Clear();
                bodytable.AcceptChanges();
            }
            ((DataRowView)bs.Current)["FFOLDERCAPTION"] = txtFolderCaption.EditValue;
            ((DataRowView)bs.Current)["FMEMO"] = txtFolderMemo.EditValue;
            ((DataRowView)bs.Current).Row.AcceptChanges();
            gvLoading.RefreshData();
            ReflashEditUi();            
        }

        private void btnEditBill_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            EditMode = true;
            ReflashEditUi();
        }

        /// <summary>
        /// Caption and memo are editable only in edit mode; the other header editors are always
        /// read-only from the designer.
        /// </summary>
        private void ReflashEditUi()
        {
            //公用按钮
            ((RepositoryItem)txtFolderCaption.Properties).ReadOnly = !this.EditMode;
            ((RepositoryItem)this.txtFolderMemo.Properties).ReadOnly = !this.EditMode;
            this.xtraTabControl1.SelectedTabPage = this.EditMode ? this.xtraTabPage2 : this.xtraTabPage1;
            // Each toolbar button is shown or hidden by asking OnCanUse with the item's Name.
            foreach (BarItemLink item in this.toolBar.ItemLinks)
            {
                if (item is BarButtonItemLink)
                {
                    BarButtonItemLink linkItem = (BarButtonItemLink)item;
                    linkItem.Item.Visibility = OnCanUse(linkItem.Item.Name) ? BarItemVisibility.Always : BarItemVisibility.Never;
                }
            }
        }

        /// <summary>
        /// Decides a toolbar button's visibility from EditMode and the state of the selected
        /// folder.
        /// </summary>
        protected bool OnCanUse(string actionKey)
        {
            int[] selectedRows = this.gvLoading.GetSelectedRows();
            DataRowView dv = null;
            // A folder counts as selected only when exactly one row is selected; none or several
            // leave dv null, which hides audit, void and edit.
            if (selectedRows.Length == 1)
            {
                dv = (DataRowView)gvLoading.GetRow(selectedRows[0]);
            }
            switch (actionKey)
            {
                case "btnAudit":
                    // FSTATE 0 allows audit and edit, 1 allows void, and 2 allows neither.
                    return !EditMode && dv != null && dv.GetValue<int>("FSTATE") == 0;
                case "btnInvalid":
                    return !EditMode && dv != null && dv.GetValue<int>("FSTATE") == 1;
                case "barDesignTemplate":
                    return !EditMode;
                case "barClose":
                    return !EditMode;
                case "btnEditBill":
                    return !EditMode && dv != null && dv.GetValue<int>("FSTATE") == 0;
                case "btnDeleteCurrent":
                    return EditMode;
                case "btnSave":
                    return EditMode;
                case "btnCancel":
                    return EditMode;
            }
            // Names not listed, such as btnOnlineHelp, are always visible.
            return true;
        }

        /// <summary>
        /// Folder header rows; bs wraps this table, and the search refills it in place.
        /// </summary>
        private DataTable labelFolderSource = new DataTable();
        /// <summary>
        /// Labels of the current folder, shared by both body grids and the preview's Body table.
        /// </summary>
        private DataTable bodytable = new DataTable();
        private BindingSource bs = new BindingSource();
        private BindingSource bodybs = new BindingSource();
        private PreviewFrame previewFrame;
        private IgnoreCaseHashtable functionConfig;
        /// <summary>
        /// Barcodes of labels removed in edit mode and not yet saved.
        /// </summary>
        private List<string> barcodesToRemove = new List<string>();
        /// <summary>
        /// Folder number used as the filter of the first query.
        /// </summary>
        private string billNumber;

        /// <summary>
        /// Queries folders whose chosen field contains the keyword, ignoring case; an empty keyword
        /// sends an empty filter.
        /// </summary>
        private void btnQuerytSearch_Click(object sender, EventArgs e)
        {
            if (cbQuerySearchFilter.EditValue == null) return;
            var filter = new IgnoreCaseHashtable();
            if (!string.IsNullOrEmpty(txtQuerySearchKeyword.EditValue.ToString()))
            {
                var orCondition = new IgnoreCaseHashtable();
                // Regex.Escape keeps keyword text literal: "a.b" becomes ".*a\.b.*", and the "i"
                // option makes the match case-insensitive.
                orCondition["$regex"] = string.Format(".*{0}.*", Regex.Escape(txtQuerySearchKeyword.EditValue.ToString()));
                orCondition["$options"] = "i";
                filter[cbQuerySearchFilter.EditValue.ToString()] = orCondition;
            }
            DataTable copy = PrintLabelController.GetLabelFolders(BarcodeDomainNum, _funcKey, filter);

            // The table is refilled rather than replaced, so bs, the grid and the header bindings
            // stay attached to the same instance.
            labelFolderSource.Rows.Clear();
            if (copy != null)
                labelFolderSource.Merge(copy);
            ReflashEditUi();
        }

        /// <summary>
        /// Opens the template designer modally for the same template id and data shape the preview
        /// uses.
        /// </summary>
        private void barDesignTemplate_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            var folderCaption = string.Format(Global.GetLangAtClient("Global_PackageLoading_Caption"), _funcCaption);
            using (var newForm = new TemplateForm(TemplateId, folderCaption, GetReportSource(), false, FunctionalInfo))
            {
                newForm.StartPosition = FormStartPosition.CenterParent;
                newForm.ShowDialog();
            }
        }

        /// <summary>
        /// Builds a DataSet with a "Head" table holding only the current folder row and a "Body"
        /// table holding a copy of the loaded labels, related head to body.
        /// </summary>
        private DataSet GetReportSource()
        {
            var result = new DataSet();
            var orderTable = labelFolderSource.Clone();
            var orderDetailTable = bodytable.Copy();
            //标签夹的抬头只取当前行的值 
            var newRow = orderTable.NewRow();
            foreach (DataColumn column in labelFolderSource.Columns)
            {
                // With no current folder every head column is DBNull.
                newRow[column.ColumnName] = bs.Current == null ? System.DBNull.Value : ((DataRowView)bs.Current)[column.ColumnName];
                if (column.ColumnName == "FCREATOR")
                {
                    // These captions are set on labelFolderSource's own columns, not on the clone
                    // built above.
                    column.Caption = Global.GetLangAtClient("Global_LabelFolder_ColumnCaptionCreator");
                }
                if (column.ColumnName == "FCREATETIME")
                {
                    column.Caption = Global.GetLangAtClient("Global_LabelFolder_ColumnCaptionCreateTime");
                }
                if (column.ColumnName == "FMEMO")
                {
                    column.Caption = Global.GetLangAtClient("Global_LabelFolder_ColumnCaptionMemo");
                }
                if (column.ColumnName == "FMODIFYTIME")
                {
                    column.Caption = Global.GetLangAtClient("Global_LabelFolder_ColumnCaptionModifyTime");
                }
                if (column.ColumnName == "FFOLDERNUMBER")
                {
                    column.Caption = Global.GetLangAtClient("Global_LabelFolder_ColumnCaptionFolderNumber");
                }
            }
            // A primary key column cannot hold DBNull, so an empty head row gets Guid.Empty as its
            // key.
            if (newRow["__ROWID__"] == System.DBNull.Value)
            {
                newRow["__ROWID__"] = Guid.Empty;
            }
            newRow.EndEdit();
            orderTable.Rows.Add(newRow);
            orderTable.AcceptChanges();
            orderTable.TableName = "Head";
            orderDetailTable.TableName = "Body";
            result.Tables.Add(orderTable);
            result.Tables.Add(orderDetailTable);
            // The key has to be in place before the relation, which joins Head.__ROWID__ to
            // Body.__PARENTID__ so the report can nest labels under the folder.
            orderTable.PrimaryKey = new[] { orderTable.Columns["__ROWID__"] };
            if (orderDetailTable.Columns.Contains("__PARENTID__") && !result.Relations.Contains("PK_head_body"))
                result.Relations.Add(new DataRelation("PK_head_body", orderTable.Columns["__ROWID__"], orderDetailTable.Columns["__PARENTID__"]));
            return result;
        }

        #region Windows 窗体设计器生成的代码

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Disposes the designer's component container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.Bar toolBar;
        private DevExpress.XtraBars.BarButtonItem barDesignTemplate;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl2;
        private DevExpress.XtraEditors.GroupControl gpcFolder;
        private DevExpress.XtraEditors.GroupControl gpcFolderEntry;

        /// <summary>
        /// Builds the toolbar, the two tab pages (list with preview, and edit view) and their grids
        /// and editors.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LabelFolderListForm));
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.toolBar = new DevExpress.XtraBars.Bar();
            this.barDesignTemplate = new DevExpress.XtraBars.BarButtonItem();
            this.btnEditBill = new DevExpress.XtraBars.BarButtonItem();
            this.btnAudit = new DevExpress.XtraBars.BarButtonItem();
            this.btnInvalid = new DevExpress.XtraBars.BarButtonItem();
            this.btnDeleteCurrent = new DevExpress.XtraBars.BarButtonItem();
            this.btnSave = new DevExpress.XtraBars.BarButtonItem();
            this.btnCancel = new DevExpress.XtraBars.BarButtonItem();
            this.btnOnlineHelp = new DevExpress.XtraBars.BarButtonItem();
            this.barClose = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.splitContainerControl2 = new DevExpress.XtraEditors.SplitContainerControl();
            this.gpcFolder = new DevExpress.XtraEditors.GroupControl();
            this.GcLoading = new DevExpress.XtraGrid.GridControl();
            this.gvLoading = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn6 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemImageComboBox1 = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn3 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn4 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn5 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn7 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn8 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.txtQuerySearchKeyword = new DevExpress.XtraEditors.TextEdit();
            this.btnQuerytSearch = new DevExpress.XtraEditors.SimpleButton();
            this.cbQuerySearchFilter = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.gpcFolderEntry = new DevExpress.XtraEditors.GroupControl();
            this.GcLoadingBody = new DevExpress.XtraGrid.GridControl();
            this.gvLoadingBody = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gpcPreview = new DevExpress.XtraEditors.GroupControl();
            this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
            this.xtraTabPage2 = new DevExpress.XtraTab.XtraTabPage();
            this.gpcFolderEdit = new DevExpress.XtraEditors.GroupControl();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.txtFolderCaption = new DevExpress.XtraEditors.TextEdit();
            this.lcFolderName = new DevExpress.XtraEditors.LabelControl();
            this.txtModifier = new DevExpress.XtraEditors.TextEdit();
            this.lcModifier = new DevExpress.XtraEditors.LabelControl();
            this.lcFolderEntryEdit = new DevExpress.XtraEditors.LabelControl();
            this.GcEditBody = new DevExpress.XtraGrid.GridControl();
            this.gvEditBody = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.txtFolderNumber = new DevExpress.XtraEditors.TextEdit();
            this.lcFolderNumber = new DevExpress.XtraEditors.LabelControl();
            this.txtFolderMemo = new DevExpress.XtraEditors.MemoEdit();
            this.txtFolderCreator = new DevExpress.XtraEditors.TextEdit();
            this.dtFolderCreateTime = new DevExpress.XtraEditors.DateEdit();
            this.dtFolderModifyTime = new DevExpress.XtraEditors.DateEdit();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.lcCreator = new DevExpress.XtraEditors.LabelControl();
            this.lcCreateTime = new DevExpress.XtraEditors.LabelControl();
            this.lcModifyTime = new DevExpress.XtraEditors.LabelControl();
            this.dxValidationProvider1 = new DevExpress.XtraEditors.DXErrorProvider.DXValidationProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            this.splitContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl2)).BeginInit();
            this.splitContainerControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gpcFolder)).BeginInit();
            this.gpcFolder.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GcLoading)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvLoading)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtQuerySearchKeyword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbQuerySearchFilter.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gpcFolderEntry)).BeginInit();
            this.gpcFolderEntry.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GcLoadingBody)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvLoadingBody)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gpcPreview)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.xtraTabPage1.SuspendLayout();
            this.xtraTabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gpcFolderEdit)).BeginInit();
            this.gpcFolderEdit.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFolderCaption.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtModifier.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GcEditBody)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvEditBody)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFolderNumber.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFolderMemo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFolderCreator.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtFolderCreateTime.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtFolderCreateTime.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtFolderModifyTime.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtFolderModifyTime.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxValidationProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // barManager1
            // 
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.toolBar});
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barDesignTemplate,
            this.barClose,
            this.btnEditBill,
            this.btnSave,
            this.btnCancel,
            this.btnDeleteCurrent,
            this.btnAudit,
            this.btnInvalid,
            this.btnOnlineHelp});
            this.barManager1.MaxItemId = 10;
            // 
            // toolBar
            // 
            this.toolBar.BarName = "ToolBar";
            this.toolBar.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Top;
            this.toolBar.DockCol = 0;
            this.toolBar.DockRow = 0;
            this.toolBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.toolBar.FloatLocation = new System.Drawing.Point(1061, 256);
            this.toolBar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.barDesignTemplate, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.btnEditBill, "", true, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.btnAudit, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.btnInvalid, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.btnDeleteCurrent, "", true, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.btnSave, "", true, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.btnCancel, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.btnOnlineHelp, "", true, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.barClose, "", true, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph)});
            this.toolBar.OptionsBar.AllowQuickCustomization = false;
            this.toolBar.OptionsBar.DisableClose = true;
            this.toolBar.OptionsBar.DisableCustomization = true;
            this.toolBar.OptionsBar.UseWholeRow = true;
            this.toolBar.Text = "ToolBar";
            // 
            // barDesignTemplate
            // 
            this.barDesignTemplate.Caption = "设计模板";
            this.barDesignTemplate.Glyph = global::Selvirio.UI.Properties.Resources.Img_B_004;
            this.barDesignTemplate.Id = 0;
            this.barDesignTemplate.LargeGlyph = ((System.Drawing.Image)(resources.GetObject("barDesignTemplate.LargeGlyph")));
            this.barDesignTemplate.Name = "barDesignTemplate";
            // 
            // btnEditBill
            // 
            this.btnEditBill.Caption = "编辑";
            this.btnEditBill.Glyph = global::Selvirio.UI.Properties.Resources.Img_B_002;
            this.btnEditBill.Id = 2;
            this.btnEditBill.LargeGlyph = ((System.Drawing.Image)(resources.GetObject("btnEditBill.LargeGlyph")));
            this.btnEditBill.Name = "btnEditBill";
            // 
            // btnAudit
            // 
            this.btnAudit.Caption = "审核";
            this.btnAudit.Glyph = global::Selvirio.UI.Properties.Resources.Img_B_041;
            this.btnAudit.Id = 7;
            this.btnAudit.LargeGlyph = ((System.Drawing.Image)(resources.GetObject("btnAudit.LargeGlyph")));
            this.btnAudit.Name = "btnAudit";
            // 
            // btnInvalid
            // 
            this.btnInvalid.Caption = "作废";
            this.btnInvalid.Glyph = global::Selvirio.UI.Properties.Resources.Img_B_042;
            this.btnInvalid.Id = 8;
            this.btnInvalid.LargeGlyph = ((System.Drawing.Image)(resources.GetObject("btnInvalid.LargeGlyph")));
            this.btnInvalid.Name = "btnInvalid";
            // 
            // btnDeleteCurrent
            // 
            this.btnDeleteCurrent.Caption = "移除标签";
            this.btnDeleteCurrent.Glyph = global::Selvirio.UI.Properties.Resources.Img_B_043;
            this.btnDeleteCurrent.Id = 6;
            this.btnDeleteCurrent.LargeGlyph = ((System.Drawing.Image)(resources.GetObject("btnDeleteCurrent.LargeGlyph")));
            this.btnDeleteCurrent.Name = "btnDeleteCurrent";
            // 
            // btnSave
            // 
            this.btnSave.Caption = "保存";
            this.btnSave.Glyph = global::Selvirio.UI.Properties.Resources.Img_B_026;
            this.btnSave.Id = 4;
            this.btnSave.LargeGlyph = ((System.Drawing.Image)(resources.GetObject("btnSave.LargeGlyph")));
            this.btnSave.Name = "btnSave";
            // 
            // btnCancel
            // 
            this.btnCancel.Caption = "取消";
            this.btnCancel.Glyph = global::Selvirio.UI.Properties.Resources.Img_B_027;
            this.btnCancel.Id = 5;
            this.btnCancel.LargeGlyph = ((System.Drawing.Image)(resources.GetObject("btnCancel.LargeGlyph")));
            this.btnCancel.Name = "btnCancel";
            // 
            // btnOnlineHelp
            // 
            this.btnOnlineHelp.Caption = "在线帮助";
            this.btnOnlineHelp.Glyph = global::Selvirio.UI.Properties.Resources.Img_B_039;
            this.btnOnlineHelp.Id = 9;
            this.btnOnlineHelp.Name = "btnOnlineHelp";
            // 
            // barClose
            // 
            this.barClose.Caption = "关闭";
            this.barClose.Glyph = global::Selvirio.UI.Properties.Resources.Img_B_012;
            this.barClose.Id = 1;
            this.barClose.LargeGlyph = ((System.Drawing.Image)(resources.GetObject("barClose.LargeGlyph")));
            this.barClose.Name = "barClose";
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(1008, 31);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 729);
            this.barDockControlBottom.Size = new System.Drawing.Size(1008, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 31);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 698);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(1008, 31);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 698);
            // 
            // splitContainerControl1
            // 
            this.splitContainerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl1.FixedPanel = DevExpress.XtraEditors.SplitFixedPanel.Panel2;
            this.splitContainerControl1.Location = new System.Drawing.Point(0, 0);
            this.splitContainerControl1.Name = "splitContainerControl1";
            this.splitContainerControl1.Panel1.Controls.Add(this.splitContainerControl2);
            this.splitContainerControl1.Panel1.Text = "Panel1";
            this.splitContainerControl1.Panel2.Controls.Add(this.gpcPreview);
            this.splitContainerControl1.Panel2.Text = "Panel2";
            this.splitContainerControl1.Size = new System.Drawing.Size(1002, 669);
            this.splitContainerControl1.SplitterPosition = 350;
            this.splitContainerControl1.TabIndex = 4;
            this.splitContainerControl1.Text = "splitContainerControl1";
            // 
            // splitContainerControl2
            // 
            this.splitContainerControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl2.Horizontal = false;
            this.splitContainerControl2.Location = new System.Drawing.Point(0, 0);
            this.splitContainerControl2.Name = "splitContainerControl2";
            this.splitContainerControl2.Panel1.Controls.Add(this.gpcFolder);
            this.splitContainerControl2.Panel1.Text = "Panel1";
            this.splitContainerControl2.Panel2.Controls.Add(this.gpcFolderEntry);
            this.splitContainerControl2.Panel2.Text = "Panel2";
            this.splitContainerControl2.Size = new System.Drawing.Size(647, 669);
            this.splitContainerControl2.SplitterPosition = 250;
            this.splitContainerControl2.TabIndex = 0;
            this.splitContainerControl2.Text = "splitContainerControl2";
            // 
            // gpcFolder
            // 
            this.gpcFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gpcFolder.Controls.Add(this.GcLoading);
            this.gpcFolder.Controls.Add(this.panelControl1);
            this.gpcFolder.Location = new System.Drawing.Point(3, 3);
            this.gpcFolder.Name = "gpcFolder";
            this.gpcFolder.Size = new System.Drawing.Size(641, 244);
            this.gpcFolder.TabIndex = 0;
            this.gpcFolder.Text = "查找标签夹";
            // 
            // GcLoading
            // 
            this.GcLoading.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GcLoading.Location = new System.Drawing.Point(2, 53);
            this.GcLoading.MainView = this.gvLoading;
            this.GcLoading.Name = "GcLoading";
            this.GcLoading.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemImageComboBox1});
            this.GcLoading.Size = new System.Drawing.Size(637, 189);
            this.GcLoading.TabIndex = 2;
            this.GcLoading.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvLoading});
            // 
            // gvLoading
            // 
            this.gvLoading.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn6,
            this.gridColumn1,
            this.gridColumn2,
            this.gridColumn3,
            this.gridColumn4,
            this.gridColumn5,
            this.gridColumn7,
            this.gridColumn8});
            this.gvLoading.GridControl = this.GcLoading;
            this.gvLoading.Name = "gvLoading";
            this.gvLoading.OptionsBehavior.ReadOnly = true;
            this.gvLoading.OptionsPrint.EnableAppearanceEvenRow = true;
            this.gvLoading.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gvLoading.OptionsView.ColumnAutoWidth = false;
            this.gvLoading.OptionsView.ShowFooter = true;
            this.gvLoading.OptionsView.ShowGroupPanel = false;
            // 
            // gridColumn6
            // 
            this.gridColumn6.Caption = "审核";
            this.gridColumn6.ColumnEdit = this.repositoryItemImageComboBox1;
            this.gridColumn6.FieldName = "FSTATE";
            this.gridColumn6.Name = "gridColumn6";
            this.gridColumn6.OptionsColumn.AllowEdit = false;
            this.gridColumn6.OptionsColumn.AllowFocus = false;
            this.gridColumn6.OptionsColumn.ReadOnly = true;
            this.gridColumn6.Visible = true;
            this.gridColumn6.VisibleIndex = 0;
            this.gridColumn6.Width = 37;
            // 
            // repositoryItemImageComboBox1
            // 
            this.repositoryItemImageComboBox1.AutoHeight = false;
            this.repositoryItemImageComboBox1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemImageComboBox1.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("未审核", 0, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("审核", 1, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("作废", 2, -1)});
            this.repositoryItemImageComboBox1.Name = "repositoryItemImageComboBox1";
            // 
            // gridColumn1
            // 
            this.gridColumn1.Caption = "修改时间";
            this.gridColumn1.FieldName = "FMODIFYTIME";
            this.gridColumn1.Name = "gridColumn1";
            this.gridColumn1.OptionsColumn.AllowEdit = false;
            this.gridColumn1.OptionsColumn.AllowFocus = false;
            this.gridColumn1.OptionsColumn.ReadOnly = true;
            this.gridColumn1.Visible = true;
            this.gridColumn1.VisibleIndex = 6;
            // 
            // gridColumn2
            // 
            this.gridColumn2.Caption = "创建时间";
            this.gridColumn2.FieldName = "FCREATETIME";
            this.gridColumn2.Name = "gridColumn2";
            this.gridColumn2.OptionsColumn.AllowEdit = false;
            this.gridColumn2.OptionsColumn.AllowFocus = false;
            this.gridColumn2.OptionsColumn.ReadOnly = true;
            this.gridColumn2.Visible = true;
            this.gridColumn2.VisibleIndex = 4;
            // 
            // gridColumn3
            // 
            this.gridColumn3.Caption = "创建人";
            this.gridColumn3.FieldName = "FCREATOR";
            this.gridColumn3.Name = "gridColumn3";
            this.gridColumn3.OptionsColumn.AllowEdit = false;
            this.gridColumn3.OptionsColumn.AllowFocus = false;
            this.gridColumn3.OptionsColumn.ReadOnly = true;
            this.gridColumn3.Visible = true;
            this.gridColumn3.VisibleIndex = 3;
            // 
            // gridColumn4
            // 
            this.gridColumn4.Caption = "备注";
            this.gridColumn4.FieldName = "FMEMO";
            this.gridColumn4.Name = "gridColumn4";
            this.gridColumn4.OptionsColumn.AllowEdit = false;
            this.gridColumn4.OptionsColumn.AllowFocus = false;
            this.gridColumn4.OptionsColumn.ReadOnly = true;
            this.gridColumn4.Visible = true;
            this.gridColumn4.VisibleIndex = 7;
            this.gridColumn4.Width = 218;
            // 
            // gridColumn5
            // 
            this.gridColumn5.Caption = "标签夹编号";
            this.gridColumn5.FieldName = "FFOLDERNUMBER";
            this.gridColumn5.Name = "gridColumn5";
            this.gridColumn5.OptionsColumn.AllowEdit = false;
            this.gridColumn5.OptionsColumn.AllowFocus = false;
            this.gridColumn5.OptionsColumn.ReadOnly = true;
            this.gridColumn5.Visible = true;
            this.gridColumn5.VisibleIndex = 1;
            this.gridColumn5.Width = 101;
            // 
            // gridColumn7
            // 
            this.gridColumn7.Caption = "标签夹名称";
            this.gridColumn7.FieldName = "FFOLDERCAPTION";
            this.gridColumn7.Name = "gridColumn7";
            this.gridColumn7.OptionsColumn.AllowEdit = false;
            this.gridColumn7.OptionsColumn.AllowFocus = false;
            this.gridColumn7.OptionsColumn.ReadOnly = true;
            this.gridColumn7.Visible = true;
            this.gridColumn7.VisibleIndex = 2;
            this.gridColumn7.Width = 122;
            // 
            // gridColumn8
            // 
            this.gridColumn8.Caption = "修改人";
            this.gridColumn8.FieldName = "FMODIFIER";
            this.gridColumn8.Name = "gridColumn8";
            this.gridColumn8.OptionsColumn.AllowEdit = false;
            this.gridColumn8.OptionsColumn.AllowFocus = false;
            this.gridColumn8.OptionsColumn.ReadOnly = true;
            this.gridColumn8.Visible = true;
            this.gridColumn8.VisibleIndex = 5;
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.txtQuerySearchKeyword);
            this.panelControl1.Controls.Add(this.btnQuerytSearch);
            this.panelControl1.Controls.Add(this.cbQuerySearchFilter);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl1.Location = new System.Drawing.Point(2, 22);
            this.panelControl1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(637, 31);
            this.panelControl1.TabIndex = 1;
            // 
            // txtQuerySearchKeyword
            // 
            this.txtQuerySearchKeyword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtQuerySearchKeyword.Location = new System.Drawing.Point(138, 4);
            this.txtQuerySearchKeyword.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.txtQuerySearchKeyword.Name = "txtQuerySearchKeyword";
            this.txtQuerySearchKeyword.Size = new System.Drawing.Size(427, 22);
            this.txtQuerySearchKeyword.TabIndex = 6;
            // 
            // btnQuerytSearch
            // 
            this.btnQuerytSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnQuerytSearch.Location = new System.Drawing.Point(571, 3);
            this.btnQuerytSearch.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnQuerytSearch.Name = "btnQuerytSearch";
            this.btnQuerytSearch.Size = new System.Drawing.Size(60, 24);
            this.btnQuerytSearch.TabIndex = 7;
            this.btnQuerytSearch.Text = "查找";
            // 
            // cbQuerySearchFilter
            // 
            this.cbQuerySearchFilter.Location = new System.Drawing.Point(5, 4);
            this.cbQuerySearchFilter.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.cbQuerySearchFilter.Name = "cbQuerySearchFilter";
            this.cbQuerySearchFilter.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbQuerySearchFilter.Size = new System.Drawing.Size(130, 22);
            this.cbQuerySearchFilter.TabIndex = 4;
            // 
            // gpcFolderEntry
            // 
            this.gpcFolderEntry.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gpcFolderEntry.Controls.Add(this.GcLoadingBody);
            this.gpcFolderEntry.Location = new System.Drawing.Point(3, 3);
            this.gpcFolderEntry.Name = "gpcFolderEntry";
            this.gpcFolderEntry.Size = new System.Drawing.Size(641, 408);
            this.gpcFolderEntry.TabIndex = 0;
            this.gpcFolderEntry.Text = "选中标签夹内容";
            // 
            // GcLoadingBody
            // 
            this.GcLoadingBody.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GcLoadingBody.Location = new System.Drawing.Point(2, 22);
            this.GcLoadingBody.MainView = this.gvLoadingBody;
            this.GcLoadingBody.MenuManager = this.barManager1;
            this.GcLoadingBody.Name = "GcLoadingBody";
            this.GcLoadingBody.Size = new System.Drawing.Size(637, 384);
            this.GcLoadingBody.TabIndex = 0;
            this.GcLoadingBody.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvLoadingBody});
            // 
            // gvLoadingBody
            // 
            this.gvLoadingBody.GridControl = this.GcLoadingBody;
            this.gvLoadingBody.Name = "gvLoadingBody";
            this.gvLoadingBody.OptionsBehavior.ReadOnly = true;
            this.gvLoadingBody.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gvLoadingBody.OptionsView.ColumnAutoWidth = false;
            this.gvLoadingBody.OptionsView.EnableAppearanceEvenRow = true;
            this.gvLoadingBody.OptionsView.ShowFooter = true;
            this.gvLoadingBody.OptionsView.ShowGroupPanel = false;
            // 
            // gpcPreview
            // 
            this.gpcPreview.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gpcPreview.Location = new System.Drawing.Point(3, 3);
            this.gpcPreview.Name = "gpcPreview";
            this.gpcPreview.Size = new System.Drawing.Size(344, 663);
            this.gpcPreview.TabIndex = 0;
            this.gpcPreview.Text = "标签夹打印预览";
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.xtraTabControl1.Appearance.Options.UseBackColor = true;
            this.xtraTabControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.xtraTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraTabControl1.Location = new System.Drawing.Point(0, 31);
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.SelectedTabPage = this.xtraTabPage1;
            this.xtraTabControl1.Size = new System.Drawing.Size(1008, 698);
            this.xtraTabControl1.TabIndex = 9;
            this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPage1,
            this.xtraTabPage2});
            // 
            // xtraTabPage1
            // 
            this.xtraTabPage1.Controls.Add(this.splitContainerControl1);
            this.xtraTabPage1.Name = "xtraTabPage1";
            this.xtraTabPage1.Size = new System.Drawing.Size(1002, 669);
            this.xtraTabPage1.Text = "打印视图";
            // 
            // xtraTabPage2
            // 
            this.xtraTabPage2.Controls.Add(this.gpcFolderEdit);
            this.xtraTabPage2.Name = "xtraTabPage2";
            this.xtraTabPage2.Size = new System.Drawing.Size(1002, 669);
            this.xtraTabPage2.Text = "编辑视图";
            // 
            // gpcFolderEdit
            // 
            this.gpcFolderEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gpcFolderEdit.Controls.Add(this.panelControl2);
            this.gpcFolderEdit.Controls.Add(this.txtFolderCaption);
            this.gpcFolderEdit.Controls.Add(this.lcFolderName);
            this.gpcFolderEdit.Controls.Add(this.txtModifier);
            this.gpcFolderEdit.Controls.Add(this.lcModifier);
            this.gpcFolderEdit.Controls.Add(this.lcFolderEntryEdit);
            this.gpcFolderEdit.Controls.Add(this.GcEditBody);
            this.gpcFolderEdit.Controls.Add(this.txtFolderNumber);
            this.gpcFolderEdit.Controls.Add(this.lcFolderNumber);
            this.gpcFolderEdit.Controls.Add(this.txtFolderMemo);
            this.gpcFolderEdit.Controls.Add(this.txtFolderCreator);
            this.gpcFolderEdit.Controls.Add(this.dtFolderCreateTime);
            this.gpcFolderEdit.Controls.Add(this.dtFolderModifyTime);
            this.gpcFolderEdit.Controls.Add(this.labelControl4);
            this.gpcFolderEdit.Controls.Add(this.lcCreator);
            this.gpcFolderEdit.Controls.Add(this.lcCreateTime);
            this.gpcFolderEdit.Controls.Add(this.lcModifyTime);
            this.gpcFolderEdit.Location = new System.Drawing.Point(3, 3);
            this.gpcFolderEdit.Name = "gpcFolderEdit";
            this.gpcFolderEdit.Size = new System.Drawing.Size(996, 663);
            this.gpcFolderEdit.TabIndex = 0;
            this.gpcFolderEdit.Text = "标签夹详细信息";
            // 
            // panelControl2
            // 
            this.panelControl2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelControl2.Appearance.BackColor = System.Drawing.Color.Gray;
            this.panelControl2.Appearance.Options.UseBackColor = true;
            this.panelControl2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl2.Location = new System.Drawing.Point(22, 212);
            this.panelControl2.Name = "panelControl2";
            this.panelControl2.Size = new System.Drawing.Size(951, 1);
            this.panelControl2.TabIndex = 23;
            // 
            // txtFolderCaption
            // 
            this.txtFolderCaption.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFolderCaption.Location = new System.Drawing.Point(99, 67);
            this.txtFolderCaption.Name = "txtFolderCaption";
            this.txtFolderCaption.Size = new System.Drawing.Size(875, 22);
            this.txtFolderCaption.TabIndex = 22;
            // 
            // lcFolderName
            // 
            this.lcFolderName.Location = new System.Drawing.Point(25, 70);
            this.lcFolderName.Name = "lcFolderName";
            this.lcFolderName.Size = new System.Drawing.Size(60, 14);
            this.lcFolderName.TabIndex = 21;
            this.lcFolderName.Text = "标签夹名称";
            // 
            // txtModifier
            // 
            this.txtModifier.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtModifier.Location = new System.Drawing.Point(396, 95);
            this.txtModifier.Name = "txtModifier";
            this.txtModifier.Properties.ReadOnly = true;
            this.txtModifier.Size = new System.Drawing.Size(578, 22);
            this.txtModifier.TabIndex = 20;
            // 
            // lcModifier
            // 
            this.lcModifier.Location = new System.Drawing.Point(346, 98);
            this.lcModifier.Name = "lcModifier";
            this.lcModifier.Size = new System.Drawing.Size(36, 14);
            this.lcModifier.TabIndex = 19;
            this.lcModifier.Text = "修改人";
            // 
            // lcFolderEntryEdit
            // 
            this.lcFolderEntryEdit.Location = new System.Drawing.Point(25, 219);
            this.lcFolderEntryEdit.Name = "lcFolderEntryEdit";
            this.lcFolderEntryEdit.Size = new System.Drawing.Size(72, 14);
            this.lcFolderEntryEdit.TabIndex = 18;
            this.lcFolderEntryEdit.Text = "夹内标签内容";
            // 
            // GcEditBody
            // 
            this.GcEditBody.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.GcEditBody.Location = new System.Drawing.Point(22, 239);
            this.GcEditBody.MainView = this.gvEditBody;
            this.GcEditBody.MenuManager = this.barManager1;
            this.GcEditBody.Name = "GcEditBody";
            this.GcEditBody.Size = new System.Drawing.Size(951, 419);
            this.GcEditBody.TabIndex = 1;
            this.GcEditBody.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvEditBody});
            // 
            // gvEditBody
            // 
            this.gvEditBody.GridControl = this.GcEditBody;
            this.gvEditBody.Name = "gvEditBody";
            this.gvEditBody.OptionsBehavior.ReadOnly = true;
            this.gvEditBody.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gvEditBody.OptionsSelection.MultiSelect = true;
            this.gvEditBody.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CheckBoxRowSelect;
            this.gvEditBody.OptionsView.ColumnAutoWidth = false;
            this.gvEditBody.OptionsView.EnableAppearanceEvenRow = true;
            this.gvEditBody.OptionsView.ShowFooter = true;
            this.gvEditBody.OptionsView.ShowGroupPanel = false;
            // 
            // txtFolderNumber
            // 
            this.txtFolderNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFolderNumber.Location = new System.Drawing.Point(99, 39);
            this.txtFolderNumber.Name = "txtFolderNumber";
            this.txtFolderNumber.Properties.ReadOnly = true;
            this.txtFolderNumber.Size = new System.Drawing.Size(875, 22);
            this.txtFolderNumber.TabIndex = 17;
            // 
            // lcFolderNumber
            // 
            this.lcFolderNumber.Location = new System.Drawing.Point(25, 42);
            this.lcFolderNumber.Name = "lcFolderNumber";
            this.lcFolderNumber.Size = new System.Drawing.Size(60, 14);
            this.lcFolderNumber.TabIndex = 16;
            this.lcFolderNumber.Text = "标签夹编号";
            // 
            // txtFolderMemo
            // 
            this.txtFolderMemo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFolderMemo.Location = new System.Drawing.Point(99, 151);
            this.txtFolderMemo.Name = "txtFolderMemo";
            this.txtFolderMemo.Size = new System.Drawing.Size(875, 45);
            this.txtFolderMemo.TabIndex = 15;
            this.txtFolderMemo.UseOptimizedRendering = true;
            // 
            // txtFolderCreator
            // 
            this.txtFolderCreator.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFolderCreator.Location = new System.Drawing.Point(397, 123);
            this.txtFolderCreator.Name = "txtFolderCreator";
            this.txtFolderCreator.Properties.ReadOnly = true;
            this.txtFolderCreator.Size = new System.Drawing.Size(578, 22);
            this.txtFolderCreator.TabIndex = 14;
            // 
            // dtFolderCreateTime
            // 
            this.dtFolderCreateTime.EditValue = null;
            this.dtFolderCreateTime.Location = new System.Drawing.Point(99, 123);
            this.dtFolderCreateTime.Name = "dtFolderCreateTime";
            this.dtFolderCreateTime.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dtFolderCreateTime.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dtFolderCreateTime.Properties.ReadOnly = true;
            this.dtFolderCreateTime.Size = new System.Drawing.Size(195, 22);
            this.dtFolderCreateTime.TabIndex = 13;
            // 
            // dtFolderModifyTime
            // 
            this.dtFolderModifyTime.EditValue = null;
            this.dtFolderModifyTime.Location = new System.Drawing.Point(100, 95);
            this.dtFolderModifyTime.Name = "dtFolderModifyTime";
            this.dtFolderModifyTime.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dtFolderModifyTime.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dtFolderModifyTime.Properties.ReadOnly = true;
            this.dtFolderModifyTime.Size = new System.Drawing.Size(194, 22);
            this.dtFolderModifyTime.TabIndex = 12;
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(60, 154);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(24, 14);
            this.labelControl4.TabIndex = 11;
            this.labelControl4.Text = "备注";
            // 
            // lcCreator
            // 
            this.lcCreator.Location = new System.Drawing.Point(346, 126);
            this.lcCreator.Name = "lcCreator";
            this.lcCreator.Size = new System.Drawing.Size(36, 14);
            this.lcCreator.TabIndex = 10;
            this.lcCreator.Text = "创建人";
            // 
            // lcCreateTime
            // 
            this.lcCreateTime.Location = new System.Drawing.Point(38, 126);
            this.lcCreateTime.Name = "lcCreateTime";
            this.lcCreateTime.Size = new System.Drawing.Size(48, 14);
            this.lcCreateTime.TabIndex = 9;
            this.lcCreateTime.Text = "创建时间";
            // 
            // lcModifyTime
            // 
            this.lcModifyTime.Location = new System.Drawing.Point(37, 98);
            this.lcModifyTime.Name = "lcModifyTime";
            this.lcModifyTime.Size = new System.Drawing.Size(48, 14);
            this.lcModifyTime.TabIndex = 8;
            this.lcModifyTime.Text = "修改时间";
            // 
            // LabelFolderListForm
            // 
            this.Appearance.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(1008, 729);
            this.Controls.Add(this.xtraTabControl1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "LabelFolderListForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "标签夹清单";
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl2)).EndInit();
            this.splitContainerControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gpcFolder)).EndInit();
            this.gpcFolder.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.GcLoading)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvLoading)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtQuerySearchKeyword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbQuerySearchFilter.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gpcFolderEntry)).EndInit();
            this.gpcFolderEntry.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.GcLoadingBody)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvLoadingBody)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gpcPreview)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.xtraTabPage1.ResumeLayout(false);
            this.xtraTabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gpcFolderEdit)).EndInit();
            this.gpcFolderEdit.ResumeLayout(false);
            this.gpcFolderEdit.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFolderCaption.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtModifier.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GcEditBody)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvEditBody)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFolderNumber.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFolderMemo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFolderCreator.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtFolderCreateTime.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtFolderCreateTime.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtFolderModifyTime.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtFolderModifyTime.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxValidationProvider1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.TextEdit txtQuerySearchKeyword;

        private DevExpress.XtraEditors.SimpleButton btnQuerytSearch;
        private DevExpress.XtraEditors.ImageComboBoxEdit cbQuerySearchFilter;
        /// <summary>
        /// Read-only body grid on the list page.
        /// </summary>
        private DevExpress.XtraGrid.GridControl GcLoadingBody;
        private DevExpress.XtraGrid.Views.Grid.GridView gvLoadingBody;
        private DevExpress.XtraBars.BarButtonItem barClose;
        private DevExpress.XtraGrid.GridControl GcLoading;
        /// <summary>
        /// Folder list; its selection drives OnCanUse and its current row is bs.Current.
        /// </summary>
        private DevExpress.XtraGrid.Views.Grid.GridView gvLoading;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn3;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn4;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn5;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage2;
        private DevExpress.XtraEditors.GroupControl gpcFolderEdit;
        private DevExpress.XtraEditors.TextEdit txtFolderNumber;
        private DevExpress.XtraEditors.LabelControl lcFolderNumber;
        private DevExpress.XtraEditors.MemoEdit txtFolderMemo;
        private DevExpress.XtraEditors.TextEdit txtFolderCreator;
        private DevExpress.XtraEditors.DateEdit dtFolderCreateTime;
        private DevExpress.XtraEditors.DateEdit dtFolderModifyTime;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.LabelControl lcCreator;
        private DevExpress.XtraEditors.LabelControl lcCreateTime;
        private DevExpress.XtraEditors.LabelControl lcModifyTime;
        private DevExpress.XtraGrid.GridControl GcEditBody;
        /// <summary>
        /// Edit-page body grid whose checked rows btnDeleteCurrent_ItemClick removes.
        /// </summary>
        private DevExpress.XtraGrid.Views.Grid.GridView gvEditBody;
        private DevExpress.XtraBars.BarButtonItem btnEditBill;
        private DevExpress.XtraBars.BarButtonItem btnSave;
        private DevExpress.XtraBars.BarButtonItem btnCancel;
        private DevExpress.XtraBars.BarButtonItem btnDeleteCurrent;
        private DevExpress.XtraBars.BarButtonItem btnAudit;
        private DevExpress.XtraBars.BarButtonItem btnInvalid;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn6;
        /// <summary>
        /// Maps FSTATE 0, 1 and 2 to the captions in the folder list's status column.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemImageComboBox1;
        private DevExpress.XtraEditors.LabelControl lcFolderEntryEdit;
        private DevExpress.XtraEditors.TextEdit txtModifier;
        private DevExpress.XtraEditors.LabelControl lcModifier;
        private DevExpress.XtraEditors.TextEdit txtFolderCaption;
        private DevExpress.XtraEditors.LabelControl lcFolderName;
        private DevExpress.XtraEditors.PanelControl panelControl2;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn7;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn8;
        private DevExpress.XtraEditors.GroupControl gpcPreview;
        /// <summary>
        /// Holds the non-blank rule on txtFolderCaption that save validates.
        /// </summary>
        private DXValidationProvider dxValidationProvider1;


        /// <summary>
        /// Has no case in OnCanUse, so it stays visible in both modes.
        /// </summary>
        private DevExpress.XtraBars.BarButtonItem btnOnlineHelp;
    }
}
