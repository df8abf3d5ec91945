/*
 * Edits a batch of label rows held in a DataTable that the caller supplies through a BindingSource
 * whose DataSource must be a DataView. On Load, grid columns and editor controls are built from
 * the function configuration ("uiLayout.storeGrid" and "uiLayout.editorPage"), the toolbar is
 * wired, and the form subscribes to the table's ColumnChanged event. An edited value is copied to
 * every selected row and, for configured columns, sent to the print-label controller for
 * rectification. Copy, split, Excel import and delete add or remove rows. Save checks required
 * fields, sends the changes to the server, replaces the table contents with the returned data and
 * closes with OK. The two flags IsCreatingNewLabel and IsStoreEditValueChanging switch off the
 * ColumnChanged handler while rows are changed in bulk.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Selvirio.Business;
using Selvirio.Common;
using Selvirio.Communication;
using Selvirio.UI.Properties;
using Selvirio.UI.Utils;
using Microsoft.Practices.Unity;
using IFormHelper = Selvirio.Common.IFormHelper;

namespace Selvirio.UI
{
	/// <summary>
	/// 创建串行编码标签窗口
	/// </summary>
    public partial class CreateSerialLabelForm : SelvirioForm
    {
        /// <summary>
        /// Only stores the dependencies and hooks Load and FormClosed. No grid or editor is built
        /// until Load, so the binding source must already be set to a DataView by the time the form
        /// is shown.
        /// </summary>
        public CreateSerialLabelForm(string functionalKey, string funcationalCaption,
            string labelDomainNum,
            IPrintLabelController labelController,
            BindingSource storeBinding,
            IgnoreCaseHashtable funcConfig,
            IgnoreCaseHashtable codeRuleSetting,
            IList<IFormHelper> exptendHelpers)
        {
            _functionalKey = functionalKey;
            this._funcationalCaption = funcationalCaption;

            this.labelDomainNum = labelDomainNum;
            this.labelController = labelController;
            this.storeBinding = storeBinding;
            this.funcConfig = funcConfig;
            this.codeRuleSetting = codeRuleSetting;
            // A null helper list becomes an empty list, so the helper loop in
            // StoreTable_ColumnChanged needs no null check.
            this.exptendHelpers = exptendHelpers ?? new List<IFormHelper>();
            InitializeComponent();
            Load += CreateSerialLabelForm_Load;
            FormClosed += CreateSerialLabelForm_FormClosed;
        }
        /// <summary>
        /// The grid is built before the editor page because ReBuildEditorPage reads column types
        /// and header appearance from gvStore.Columns. ColumnChanged is subscribed last so that
        /// building the UI does not trigger rectification.
        /// </summary>
        void CreateSerialLabelForm_Load(object sender, EventArgs e)
        {
            ReBuildStoreGrid();
            ReBuildEditorPage();
            InitializeBarAction();
            StoreTable.ColumnChanged += StoreTable_ColumnChanged;
        }
        /// <summary>
        /// The table belongs to the caller's binding source, so the handler is detached here;
        /// otherwise later edits would keep calling into this closed form.
        /// </summary>
        void CreateSerialLabelForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            StoreTable.ColumnChanged -= StoreTable_ColumnChanged;
        }

        /// <summary>
        /// 编辑器上的列是否正在被引发后期校正
        /// </summary>
        private readonly IList<string> RaiseRectifyColumns = new List<string>();
        /// <summary>
        /// 非空属性的字段
        /// </summary>
        protected readonly IList<string> NotNullFields=new List<string>();

        /// <summary>
        /// Set during a copy so that StoreTable_ColumnChanged ignores the values written into the
        /// new rows.
        /// </summary>
        protected bool IsCreatingNewLabel { get; set; }
        /// <summary>
        /// Set during Excel import and inside StoreTable_ColumnChanged itself. Writes made by the
        /// handler therefore do not run the handler again.
        /// </summary>
        protected bool IsStoreEditValueChanging { get; set; }

        protected string BarcodeDomainNum
        {
            get
            {
                return this.labelDomainNum;
            }
        }
        protected IgnoreCaseHashtable FunctionConfig
        {
            get
            {
                return this.funcConfig;
            }
        }

        protected BindingSource StoreBinding
        {
            get
            {
                return this.storeBinding;
            }
        }

        protected IPrintLabelController PrintLabelController
        {
            get
            {
                return this.labelController;
            }
        }

        /// <summary>
        /// The cast is direct, so a binding source whose DataSource is not a DataView throws here.
        /// Every table access in this form goes through this cast or the same cast inline.
        /// </summary>
        protected DataTable StoreTable
        {
            get
            {
                var storeDataSouce = (DataView)this.storeBinding.DataSource;
                return storeDataSouce.Table;
            }
        }

        #region 变量定义
        readonly string _functionalKey;
        readonly string _funcationalCaption;
        readonly String labelDomainNum;
        readonly IPrintLabelController labelController;
        readonly BindingSource storeBinding;
        readonly IgnoreCaseHashtable funcConfig;
        /// <summary>
        /// Maps a field name to a list of records, each holding "ruleId" and "ruleName". The grid
        /// uses it to show rule names, and the editor page uses it to fill combo boxes.
        /// </summary>
        readonly IgnoreCaseHashtable codeRuleSetting;
        readonly IList<IFormHelper> exptendHelpers;
        #endregion

        #region 重新生成上下文

        /// <summary>
        /// Fills gvStore with read-only columns described by "uiLayout.storeGrid", in the order of
        /// the config entries. It then adds handlers that show rule names instead of rule ids and
        /// that delete the selected rows on the Delete key.
        /// </summary>
        void ReBuildStoreGrid()
        {
            this.gcStore.DataSource = this.storeBinding;

			#region 动态创建数据网格
            // Each entry is a hashtable with "field" and "caption", an optional "displayFormat",
            // and "sourceColumn" and "refColumn", which only affect header styling here.
            IgnoreCaseHashtable colConfig = (IgnoreCaseHashtable)this.FunctionConfig.GetValueByPath("uiLayout.storeGrid");

            int displayIndex = 0;
            gcStore.DataSource = this.StoreBinding;
            // The columns are cleared first, so running this method again does not duplicate them.
            gvStore.Columns.Clear();
            foreach (KeyValuePair<string, Object> editorConfig in colConfig)
            {
                IgnoreCaseHashtable editorItem = (IgnoreCaseHashtable)editorConfig.Value;

                var col = new GridColumn()
                {
                    FieldName = editorItem["field"].ToString(),  //编辑器绑定的字段名称
                    Caption = editorItem["caption"].ToString(),   //编辑器的标题文本
                };
                col.AppearanceHeader.Options.UseFont = true;
                if (editorItem.ContainsKey("displayFormat"))
                {
                    col.DisplayFormat.FormatString = editorItem["displayFormat"].ToString();
                }
                // The grid is display-only. Values are edited through the editor page controls,
                // which bind to the same BindingSource and follow its Current row.
                col.OptionsColumn.AllowEdit = false;
                col.OptionsColumn.ReadOnly = true;
                if (editorItem["sourceColumn"] != null && !String.IsNullOrEmpty(editorItem["sourceColumn"].ToString()))
                {
                    // Italic marks source columns and bold marks reference columns. A column with
                    // both keys ends up bold only, because the second Font constructor replaces
                    // the style rather than adding to it.
                    col.AppearanceHeader.Font = new System.Drawing.Font(col.AppearanceHeader.Font, System.Drawing.FontStyle.Italic);
                }
                if (editorItem["refColumn"] != null && !String.IsNullOrEmpty(editorItem["refColumn"].ToString()))
                {
                    col.AppearanceHeader.Font = new System.Drawing.Font(col.AppearanceHeader.Font, System.Drawing.FontStyle.Bold);
                }
                col.Visible = true;
                col.VisibleIndex = displayIndex++;

                this.gvStore.Columns.Add(col);
            }
            this.gvStore.BestFitColumns();
            #endregion
            #region 构建单列的配置时匿名处理函数

            // Handles only columns listed in codeRuleSetting whose cell is not DBNull. The cell
            // text is parsed as a Guid and compared with each "ruleId" using object.Equals, so a
            // match needs ruleId to be stored as a Guid and not as a string. When nothing matches,
            // the default text stays.
            this.gvStore.CustomColumnDisplayText +=  (sender, e) =>
            {
                if (this.codeRuleSetting == null)
                {
                    return;
                }
                if (!this.codeRuleSetting.ContainsKey(e.Column.FieldName))
                {
                    return;
                }
                if (e.Value == DBNull.Value)
                {
                    return;
                }
                try
                {
                    // A value that is not a Guid, for example "ABC", makes the constructor throw.
                    // The catch then shows the raw value as the cell text.
                    var ruleGuid = new Guid(e.Value.ToString());
                    var ruleItems = (IList<IgnoreCaseHashtable>)this.codeRuleSetting[e.Column.FieldName];
                    foreach (var ruleItem in ruleItems)
                    {
                        if (object.Equals(ruleItem["ruleId"], ruleGuid))
                        {
                            e.DisplayText = ruleItem["ruleName"].ToString();
                            return;
                        }
                    }
                }
                catch
                {
                    e.DisplayText = e.Value.ToString();
                    return;
                }
            };
            #endregion

            gvStore.SetOddEvenRowStyleByGlobal();
            gvStore.SetOrderColumnVisible(true);
            // The Delete key removes all selected rows at once, through the same path as the
            // remove button.
            gvStore.KeyUp += (sender, e) =>
            {
                if (sender == null || e == null)
                {
                    return;
                }
                if (e.KeyData == Keys.Delete)
                {
                    this.DeleteSelectLabel();
                }
            };
        }

		/// <summary>
        /// 根据配置项重建模板信息录入页面
        /// </summary>
        protected void ReBuildEditorPage()
        {
            // Rebuilds the right-hand panel with one layout item per "uiLayout.editorPage" entry.
            // The kind of editor comes from the entry, and each editor is bound to the matching
            // column of StoreBinding. The method also records which fields trigger rectification
            // and which are required.
            IgnoreCaseHashtable editorConfig = (IgnoreCaseHashtable)this.FunctionConfig.GetValueByPath("uiLayout.editorPage");
            //清理所有的布局项
            this.layoutControl1.Clear();
            #region 动态创建数据录入控件
            // Cleared because the set is rebuilt from the configuration on every call.
            // StoreTable_ColumnChanged and the Excel import both read it.
            RaiseRectifyColumns.Clear();

            // One rule instance is shared by every required control.
            var errorText = Global.GetLangAtClient("Global_RegDomainForm_Error_NotEmpty");
            ConditionValidationRule cvr = new ConditionValidationRule
            {
                ConditionOperator = ConditionOperator.IsNotBlank,
                ErrorText = errorText
            };
            foreach (var kp in editorConfig)
            {
                IgnoreCaseHashtable editorItem = (IgnoreCaseHashtable)kp.Value;

                var colFileName = editorItem["field"].ToString();
                // These fields never get an editor, even when they are configured.
                if (colFileName == "__LabelFolderNumber__"//条码单号
                    || colFileName == "__CreateDomainNumber__"//机构编号
                    || colFileName == "__CreateDomainName__"//机构名称
                    || colFileName == "__CreateTime__"//标签创建时间
                    )
                {
                    continue;
                }
                #region 是否需要后期校正

                // A change to these columns makes StoreTable_ColumnChanged ask the server to
                // rectify the row. During Excel import, their presence makes each new row go
                // through rectification.
                if (editorItem.GetValue<bool>("isRaiseRectify"))
                {
                    RaiseRectifyColumns.Add(colFileName);
                }
                #endregion

                // The caption becomes the layout item's label. The control is attached further
                // down, after it has been chosen and built.
                DevExpress.XtraLayout.LayoutControlItem layoutControlItem = this.layoutControl1.AddItem(editorItem["caption"].ToString());
                Control control;
                // The editor is chosen in this order. A field with code rules gets an image combo
                // box, a field with a "lookup" entry gets a ButtonEdit, and any other field gets
                // the control type named in "editor".
                if (this.codeRuleSetting.ContainsKey(colFileName))
                {
                    control = new ImageComboBoxEdit();
                    foreach (IgnoreCaseHashtable record in (IList<IgnoreCaseHashtable>)this.codeRuleSetting[colFileName])
                    {
                        // Each item shows "ruleName" and stores the "ruleId" string as its value,
                        // so the bound column receives the id text.
                        var comboBoxItem = new ImageComboBoxItem(record.GetString("ruleName"), record.GetString("ruleId"));
                        ((ImageComboBoxEdit)control).Properties.Items.Add(comboBoxItem);
                    }
                    control.Tag = this.codeRuleSetting[colFileName];
                    control.DataBindings.Add("EditValue", this.StoreBinding, colFileName);
                    ((ImageComboBoxEdit)control).EditValueChanged += (sender, e) =>
                    {
                        // Moving focus on to the next control straight after a selection makes the
                        // data binding push the new value into the row.
                        this.SelectNextControl((ImageComboBoxEdit)sender, true, true, true, true);
                    };
                }
                #region 存在支持F7录入允许下的控件如果支持F7则创建此控件

                else if (editorItem.ContainsKey("lookup"))
                {
                    var editor = new ButtonEdit();
                    // The text can't be typed, so the value only changes through the lookup
                    // dialog. Editable lookup fields are marked with a light-yellow background,
                    // while read-only ones lose their buttons.
                    editor.Properties.ReadOnly = true;
                    if (editorItem.GetValue<bool>("isReadonly"))
                    {
                        editor.Properties.Buttons.Clear();
                    }
                    else
                    {
                        editor.Properties.Appearance.BackColor = System.Drawing.Color.LightYellow;
                    }
                    editor.KeyUp += (sender, e) =>
                    {
                        if (e.KeyCode != Keys.F7)
                        {
                            return;
                        }
                        // F7 opens the same lookup as the button. Handled stops the key from being
                        // processed any further.
                        this.Editor_OnLookup(editorItem);
                        e.Handled = true;
                    };
                    editor.ButtonClick += (sender, e) =>
                    {
                        this.Editor_OnLookup(editorItem);
                    };
                    editor.EditValueChanged += (sender, e) =>
                    {
                        this.SelectNextControl((ButtonEdit)sender, true, true, true, true);
                    };
                    editor.DataBindings.Add("EditValue", this.StoreBinding, colFileName);
                    control = editor;
                }
                #endregion

                else
                {
                    // Type.GetType resolves a type outside the calling assembly or mscorlib only
                    // when the name is assembly-qualified. An unresolved name raises a
                    // SelvirioException that includes the field name.
                    Type controlType = Type.GetType(editorItem["editor"].ToString());
                    if (controlType == null)
                    {
                        throw new SelvirioException("{0}编辑控件创建失败！请检查配置文件。", colFileName);
                    }
                    // Through "as", a type that is not a Control gives null and raises the second
                    // configuration error.
                    control = Activator.CreateInstance(controlType) as Control;
                    if (control == null)
                    {
                        throw new SelvirioException("{0}所配置实例并非winForm编辑控件！请检查配置文件。", colFileName);
                    }
                    // Read-only state, formatting and binding are applied only to BaseEdit
                    // controls. Any other Control is placed on the panel without a binding.
                    // "isReadonly" is cast directly, so these entries must include it.
                    if (control is BaseEdit)
                    {
                        ((BaseEdit)control).Properties.ReadOnly = (bool)editorItem["isReadonly"];
                        if (editorItem.ContainsKey("displayFormat"))
                        {
                            // The format type is taken from the grid column with the same field,
                            // which is why the grid has to exist before this method runs. Integer,
                            // floating and decimal columns get Numeric, DateTime columns get
                            // DateTime, and any other type keeps its default format type while the
                            // format string is still applied.
                            Type columnType = this.gvStore.Columns[colFileName].ColumnType;

                            if (columnType == typeof(int) || columnType == typeof(System.Int32) || columnType == typeof(System.Int64)
                                || columnType == typeof(float) || columnType == typeof(decimal) || columnType == typeof(Double))
                            {
                                ((BaseEdit)control).Properties.DisplayFormat.FormatType = FormatType.Numeric;
                                ((BaseEdit)control).Properties.EditFormat.FormatType = FormatType.Numeric;
                            }
                            else if (columnType == typeof(DateTime))
                            {
                                ((BaseEdit)control).Properties.DisplayFormat.FormatType = FormatType.DateTime;
                                ((BaseEdit)control).Properties.EditFormat.FormatType = FormatType.DateTime;
                            }
                            ((BaseEdit)control).Properties.DisplayFormat.FormatString = editorItem["displayFormat"].ToString();
                            ((BaseEdit)control).Properties.EditFormat.FormatString = editorItem["displayFormat"].ToString();
                        }
                        control.DataBindings.Add("EditValue", this.StoreBinding, colFileName);
                    }
                }
                // The name follows the pattern "ctl" plus the field, for example "ctlFMaterial"
                // for the field FMaterial.
                control.Name = "ctl" + colFileName;
                layoutControlItem.Control = control;

                // Every required control gets the non-blank validation rule. FBarcode and FQty are
                // left out of NotNullFields and of the blue captions, but they still get the rule.
                if (editorItem.GetValue<bool>("isNotNull"))
                {
                    this.dxValidationProvider1.SetValidationRule(control, cvr);

                    var storeCol = editorItem.GetString("field");
                    if (!string.IsNullOrEmpty(storeCol)
                        && !String.Equals("FBarcode", storeCol, StringComparison.InvariantCultureIgnoreCase)
                        && !String.Equals("FQty", storeCol, StringComparison.InvariantCultureIgnoreCase))
                    {
                        this.NotNullFields.Add(storeCol);
                        var storeColumn = this.gvStore.Columns.ColumnByFieldName(storeCol);
                        if (storeColumn != null)
                        {
                            storeColumn.AppearanceHeader.ForeColor = System.Drawing.Color.Blue;
                        }
                        layoutControlItem.AppearanceItemCaption.ForeColor = System.Drawing.Color.Blue;
                    }
                }
            }
            #endregion
            this.layoutControl1.SetDefaultLayout();

        }

        /// <summary>
        /// 点击查找按钮或按F7后，对当前正在录入的标签进行赋值操作
        /// </summary>
        /// <param name="editorItem"></param>
        void Editor_OnLookup(IgnoreCaseHashtable editorItem)
        {
			// Works on the binding source's current row, the same row the editors show. With no
			// current row, nothing happens.
			var rowView = this.StoreBinding.Current as DataRowView;
            if (rowView == null)
            {
                return;
            }
            LabelDocumentLookupForm lookupForm = new LabelDocumentLookupForm(this.BarcodeDomainNum, _functionalKey, this.PrintLabelController, this.FunctionConfig, editorItem, rowView);
            if (lookupForm.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            IgnoreCaseHashtable lookupResult = lookupForm.GetLookupResult();
            // Each "lookup.item" entry copies one "refLookupColumn" from the result into one
            // "storeColumn" of the row. Entries with an empty store column, and store columns
            // missing from the table, are skipped.
            foreach (IgnoreCaseHashtable lookItem in editorItem.GetValueByPath<IList<IgnoreCaseHashtable>>("lookup.item"))
            {
                if (object.Equals(lookItem.GetString("storeColumn"), String.Empty))
                {
                    continue;
                }
                var storeColumn = lookItem.GetString("storeColumn");
                var refColumn = lookItem.GetString("refLookupColumn");
                //查找
                var dataColumn = this.StoreTable.Columns[storeColumn];
                if (dataColumn != null)
                {
                    try
                    {
						// The value is converted to the column's type, for example the string "12"
						// into an Int32 column becomes 12. A failed conversion is logged, that
						// column keeps its value, and the remaining items are still applied.
						rowView[storeColumn] = Convert.ChangeType(lookupResult[refColumn], dataColumn.DataType);
                    }
                    catch (Exception ex)
                    {
                        Logger.Warn(ex);
                    }
                }
            }
            // Commits the row edit so that the grid and the bound editors pick up the new values.
            rowView.EndEdit();
        }
		
        #endregion

        #region 点击菜单按钮事件

        /// <summary>
        /// Hooks the toolbar items to their handlers. Copy and save go through ctlActive, which
        /// first moves focus off the active editor so that any value still pending in that editor
        /// is written to the row before the action runs.
        /// </summary>
        private void InitializeBarAction()
        {
			Action<object, ItemClickEventArgs, Action<object, ItemClickEventArgs>> ctlActive
                = (sender, e, realInvokeMethod) =>
				{
                    var ctlBackup = this.ActiveControl;
					try
					{
						//强制预先活动控件执行焦点丢失事件，以完成数据绑定更新,不再进行特殊处理
						ctlBackup?.SelectNextControl(this.ActiveControl, true, true, true, true);
						realInvokeMethod(sender, e);
					}
					finally
					{
						// Focus goes back to the original control even if the action throws.
						this.ActiveControl = ctlBackup;
					}
				};
            this.btnCopyLabel.ItemClick += (sender, e) => ctlActive(sender, e, this.btnCopyLabel_ItemClick);
            // Hidden at runtime even though the designer adds it to the toolbar.
            this.btnSplitLabel.Visibility = BarItemVisibility.Never;
            this.btnRemoveSource.ItemClick += this.btnRemoveSource_ItemClick;
            this.btnSave.ItemClick += (sender, e) => ctlActive(sender, e, this.btnSave_ItemClick);
            // The designer already sets Ctrl+S. Cancel is given Alt+C here.
            this.btnSave.ItemShortcut = new BarShortcut(Keys.S | Keys.Control);
            this.btnDownloadTemplate.ItemClick += new ItemClickEventHandler(this.btnDownloadTemplate_ItemClick);
            this.btnImportExcel.ItemClick += new ItemClickEventHandler(this.btnImportExcel_ItemClick);
            this.btnCancel.ItemClick += new ItemClickEventHandler(this.btnCancel_ItemClick);
            this.btnCancel.ItemShortcut = new BarShortcut(Keys.Alt | Keys.C);
            this.btnOnlineHelp.ItemClick += (sender, e) =>
            {
                LtMessageBox.OnlineHelp("PrintLableApp_Index#PrintLabelApp_SLCreate");
            };
        }

        /// <summary>
        /// 复制标签事件
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">ItemClickEventArgs</param>
        void btnCopyLabel_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Makes copies of every selected row. The user enters the number of copies in a
            // dialog, and the new rows are appended to the table and selected.
            int[] selectedRows = this.gvStore.GetSelectedRows();
            if (selectedRows.Length == 0)
            {
                LtMessageBox.MessageInfo(Global.GetLangAtClient("Global_BarcodePrintControlBase_Info_selectCopySource"));
                return;
            }
            CopyBarcodeForm countForm = new CopyBarcodeForm();
            if (countForm.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            try
            {
                // Suppresses StoreTable_ColumnChanged while the copied values are written, so that
                // no rectification or multi-row propagation runs for them.
                this.IsCreatingNewLabel = true;

                var count = countForm.GetCopyCount();
                List<DataRow> copyLabelRs = new List<DataRow>();
                // The source rows are collected as DataRow objects before any row is added, so the
                // rows being copied stay fixed while new ones are appended.
                foreach (var rowIndex in selectedRows)
                {
                    DataRowView rowSrc = this.gvStore.GetRow(rowIndex) as DataRowView;
                    if (rowSrc != null)
                    {
                        copyLabelRs.Add(rowSrc.Row);
                    }
                }
                foreach (var copyLabelR in copyLabelRs)
                {
                    var copyDataTable = ((DataView)((BindingSource)this.gvStore.DataSource).DataSource).Table;
                    for (int i = 0; i < count; i++)
                    {
                        DataRow copyLabelR2 = copyDataTable.NewRow();
                        // Each copy gets a fresh "__ROWID__". All other columns are copied
                        // unchanged.
                        copyLabelR2["__ROWID__"] = Guid.NewGuid();
                        foreach (DataColumn column in copyLabelR.Table.Columns)
                        {
                            if (!column.ColumnName.Equals("__ROWID__"))
                            {
                                copyLabelR2[column.ColumnName] = copyLabelR[column.ColumnName];
                            }
                        }
                        copyDataTable.Rows.Add(copyLabelR2);
                    }
                }
                // Selects the appended rows, assuming they appear last in the view. For example,
                // with 5 rows, 2 selected and a count of 3, 6 rows are added, so rowCount is 11
                // and rows 5 to 10 are selected.
                var rowCount = ((DataView)this.StoreBinding.DataSource).Count;
                this.gvStore.ClearSelection();
                this.gvStore.SelectRows(rowCount - count * copyLabelRs.Count, rowCount - 1);
            }
            finally
            {
                this.IsCreatingNewLabel = false;
            }
        }

        /// <summary>
        /// Splits one label by its FQty. The original row keeps the package quantity from
        /// SplitLabelForm, and splitCount - 1 clones are added. If LabelTotalQty is not a multiple
        /// of PackageQty, the last clone gets ModLabelQty. For example, with splitCount 3 the loop
        /// runs for i = 1 and 2, and only i = 2 counts as the last clone.
        /// </summary>
        void btnSplitLabel_ItemClick(object sender, ItemClickEventArgs e)
        {
            int[] selectedRows = this.gvStore.GetSelectedRows();
            if (selectedRows.Length == 0)
            {
                LtMessageBox.MessageInfo("请选择需要拆分的原始标签");
                return;
            }
            if (selectedRows.Length > 1)
            {
                LtMessageBox.MessageInfo("系统不支持多张标签同时拆分，请选择一张标签进行拆分");
                return;
            }
            DataRow labelRow = (this.gvStore.GetRow(selectedRows[0]) as DataRowView)?.Row;
            
            if (labelRow == null)
            {
                LtMessageBox.MessageInfo("请选择需要拆分的原始标签");
                return;
            }
            var table = labelRow.Table;
            if (!table.Columns.Contains("FQty"))
            {
                LtMessageBox.MessageInfo("当前标签结构中不包含数量（FQty）列，没法进行拆分计算");
                return;
            }
            // A quantity of zero is refused, because there would be nothing to divide. The message
            // points the user to the copy function instead.
            decimal totalQty = labelRow.GetValue<decimal>("FQty");
            if (totalQty == decimal.Zero)
            {
                LtMessageBox.MessageInfo("当前标签数量为 0，没法拆分，如需按照此标签制作多份标签，请使用【复制标签】功能");
                return;
            }
            //判断标签数量是否允许编辑,标签数量隶属于标签配置项之一
            bool labelQtyIsReadonly = ((IgnoreCaseHashtable)this.FunctionConfig.GetValueByPath("uiLayout.editorPage")).GetValue<IgnoreCaseHashtable>("FQty").GetValue<bool>("isReadonly");
            // Whether the dialog allows editing the package quantity follows the "isReadonly" flag
            // of the "FQty" editor entry, which must exist in "uiLayout.editorPage".
            SplitLabelForm spltiForm = new SplitLabelForm(totalQty, !labelQtyIsReadonly) { StartPosition = FormStartPosition.CenterParent };
            if (spltiForm.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            var splitCount = spltiForm.SplitLabelCount;
            //原始标签赋值数据
            labelRow["FQty"] = spltiForm.PackageQty;
            //克隆标签
            for (int i = 1; i < splitCount; i++)
            {
                DataRow cloneSplitRow = table.NewRow();
                foreach (DataColumn column in table.Columns)
                {
                    // The clones are made after the original row was set to PackageQty, so every
                    // clone starts with the package quantity.
                    cloneSplitRow[column.ColumnName] = labelRow[column.ColumnName];
                }
                if (i + 1 == splitCount)
                {
                    //最后一个标签，
                    if (spltiForm.LabelTotalQty % spltiForm.PackageQty != decimal.Zero)
                    {
                        cloneSplitRow["FQty"] = spltiForm.ModLabelQty;
                    }
                }
                table.Rows.Add(cloneSplitRow);
                cloneSplitRow.EndEdit();
            }
            //自动刷新到spliteLabel
            var rowCount = ((DataView)this.StoreBinding.DataSource).Count;
            this.gvStore.SelectRows(rowCount - splitCount, rowCount - 1);

        }

        /// <summary>
        /// 删除选中的子行事件
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">ItemClickEventArgs</param>
        void btnRemoveSource_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Unlike the Delete key, the button shows an error when nothing is selected.
            if (this.gvStore.GetSelectedRows().Length == 0)
            {
                LtMessageBox.MessageError(Global.GetLangAtClient("Global_BarcodeDocument_NotLabelSelect"));
                return;
            }
            this.DeleteSelectLabel();
        }

        /// <summary>
        /// Saves an empty copy of the table's schema to an Excel file chosen by the user. Internal
        /// columns are removed first, and the functional caption is passed to the exporter. Any
        /// export exception is shown as a message.
        /// </summary>
        void btnDownloadTemplate_ItemClick(object sender, ItemClickEventArgs e)
        {
            var saveFileDialog = new SaveFileDialog()
            {
                Filter = "Microsoft Excel 2003 files|*.xls|All files|*.*",
            };
            if (saveFileDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            // Clone copies only the schema and not the rows. The three internal columns are
            // removed only when they exist.
            DataTable template = this.StoreTable.Clone();
            if (template.Columns["__LabelFolderNumber__"] != null)
            {
                template.Columns.Remove("__LabelFolderNumber__");
            }
            if (template.Columns["_id"] != null)
            {
                template.Columns.Remove("_id");
            }
            if (template.Columns["__ROWID__"] != null)
            {
                template.Columns.Remove("__ROWID__");
            }
            try
            {
                ExcelHelper.ExportSheets(saveFileDialog.FileName, this._funcationalCaption, template, false, false);
            }
            catch (Exception ex)
            {
                LtMessageBox.MessageError(ex.Message);
            }
        }
        /// <summary>
        /// 删除选中标签
        /// </summary>
        void DeleteSelectLabel()
        {
            // Deletes from the last selected handle to the first, so the handles not yet processed
            // still point at the same rows.
            int[] selectedRows = this.gvStore.GetSelectedRows();
            if (selectedRows.Length == 0)
            {
                return;
            }
            for (int i = selectedRows.Length - 1; i >= 0; i--)
            {
                ((DataRowView)this.gvStore.GetRow(selectedRows[i])).Delete();
            }
            // When the last row is gone, setting DialogResult closes the modal form as cancelled.
            if (((DataView)this.StoreBinding.DataSource).Count == 0)
            {
                //没有数据了，直接退出吧！
                this.DialogResult = DialogResult.Cancel;
            }
            // Selects the first handle that was deleted, which now shows the row that moved into
            // that position.
            this.gvStore.SelectRow(selectedRows[0]);
        }

        /// <summary>
        /// 保存事件
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">ItemClickEventArgs</param>
        void btnSave_ItemClick(object sender, ItemClickEventArgs e)
        {
            //保存编辑状态
            var backupControl = base.ActiveControl;
            //强制让SaveListGrdid执行焦点丢失事件，以完成数据绑定更新
            this.gvStore.Focus();
            if (backupControl != null)
            {
                base.ActiveControl = backupControl;
            }

            // Commits an edit still open on the current row, so that GetChanges includes it.
            if (this.StoreBinding.Current != null)
            {
                ((DataRowView)StoreBinding.Current).EndEdit();
            }

            DataView dataView = (DataView)((BindingSource)this.gvStore.DataSource).DataSource;
            // Writes column errors for empty required fields. HasErrors stays true until every
            // flagged cell has been filled and validated again.
            this.StoreTable_OnInvalidate(dataView);
            if (dataView.Table.HasErrors)
            {
                LtMessageBox.MessageInfo(Global.GetLangAtClient("Global_BarcodePrintControlBase_PlsHandleError"));
                return;
            }
            // The connection status comes from the Unity container. When offline, the form stays
            // open with its edits kept.
            var isConnected = Global.Instance.Container.Resolve<IConnectionStatusNotify>().IsConnected;
            if (!isConnected)
            {
                LtMessageBox.MessageInfo(Global.GetLangAtClient("Global_Common_NetworkException"));
                return;
            }

            // GetChanges returns null when nothing was added, modified or deleted.
            DataTable changes = dataView.Table.GetChanges();
            if (changes != null)
            {
                //变更服务端的数据，获取返回一份新的数据表，
                var newServerData = this.PrintLabelController.SaveLabelTable(this.BarcodeDomainNum, this._functionalKey, changes);
                //合并结果
                this.StoreTable.Rows.Clear();

                //新的数据并不能与已经存在的数据进行完整的匹配，只能丢弃已经存在的新数据；
                this.StoreTable.Merge(newServerData);
                // Marks the merged server rows as unchanged, so a later save sends only the edits
                // made after this point.
                this.StoreTable.AcceptChanges();
            }
            //返回成功执行结果
            DialogResult = DialogResult.OK;
        }


        /// <summary>
        /// 导入excel事件
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">ItemClickEventArgs</param>
        void btnImportExcel_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Creates one new row per Excel sheet row. Every new row starts as a copy of the
            // single selected row and is then overwritten by the non-empty sheet cells. Sheet
            // columns are matched to table columns by the column Caption, not by ColumnName.
            int[] selectedRows = this.gvStore.GetSelectedRows();
            if (selectedRows.Length != 1)
            {
                LtMessageBox.MessageError(Global.GetLangAtClient("Global_BarcodeDocument_ImportMustOneRow"));
                return;
            }
			DataRowView selectedRowView = (DataRowView)this.gvStore.GetRow(selectedRows[0]);
            DataRow selectedRow = selectedRowView.Row;
            if (selectedRow == null)
            {
                return;
            }
            OpenFileDialog openFileDialog = new OpenFileDialog()
            {
                Filter = "Microsoft Excel files|*.xls;*.xlsx",
            };
            if (openFileDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            try
            {
                DataTable sheetTable = ExcelHelper.GetSheetData(openFileDialog.FileName,0,0,false,false);
                Dictionary<string, string> requireFields = new Dictionary<string, string>();
                foreach (string field in this.NotNullFields)
                {
                    string fieldCaption = this.StoreTable.Columns[field].Caption;
                    requireFields.Add(field, fieldCaption);
                }
                int importCount = 0;
                // Keeps StoreTable_ColumnChanged from firing while the imported values are
                // written.
                IsStoreEditValueChanging = true;
                foreach (DataRow sheetRow in sheetTable.Rows)
                {
                    DataRow newRow = this.StoreTable.NewRow();
                    foreach (DataColumn field in this.StoreTable.Columns)
                    {
                        // Every column starts from the selected row except "__ROWID__", which gets
                        // a new Guid.
                        newRow[field.ColumnName] = field.ColumnName.Equals("__ROWID__") ? (object)Guid.NewGuid() : selectedRow[field.ColumnName];
                        string fieldCaption = field.Caption;
                        if (sheetTable.Columns[fieldCaption] != null)
                        {
                            // Null, DBNull and empty cells keep the value copied from the selected
                            // row.
                            if (sheetRow[fieldCaption] != DBNull.Value
                                && sheetRow[fieldCaption] != null
                                && !String.IsNullOrEmpty(sheetRow[fieldCaption].ConvertTo<string>()))
                            {
                                newRow[field.ColumnName] = sheetRow[fieldCaption];
                            }
                        }
                    }
                    //对新增的行请求服务端进行校正
                    if (RaiseRectifyColumns.Count > 0)
                    {
                        //针对于Excel导入录入的单据型标签，必然会重新指定物料，导致物料所对应的单位发生了变化，重新指定单位信息
                        try
                        {
                            // An empty column name asks the server to rectify the whole record.
                            // Each table column is then overwritten from the result. If
                            // rectification fails, the error is logged and the row is added as
                            // built from the sheet.
                            IgnoreCaseHashtable rectifyRecord = this.PrintLabelController.RectifyLabelRecord(this.BarcodeDomainNum, _functionalKey, String.Empty, Global.ConvertRecord(newRow));
                            foreach (DataColumn field in this.StoreTable.Columns)
                            {
                                newRow[field.ColumnName] = rectifyRecord[field.ColumnName];
                            }
                        }
                        catch (Exception rectifyEx)
                        {
                            Logger.Warn(rectifyEx);
                        }
                    }
                    // Rows already added before a failure stay in the table. The catch below only
                    // shows the message.
                    this.StoreTable.Rows.Add(newRow);
                    newRow.EndEdit();
                    importCount++;
                }
                var rowTotalCount = ((DataView)this.StoreBinding.DataSource).Count;
                // For example, importing 3 sheet rows into a table of 4 gives a total of 7, so
                // rows 4 to 6 are selected.
                this.gvStore.SelectRows(rowTotalCount - importCount, rowTotalCount - 1);
            }
            catch (Exception ex)
            {
                LtMessageBox.MessageError(ex.Message);
            }
            finally
            {
                IsStoreEditValueChanging = false;
            }
        }

        /// <summary>
        /// 取消制作标签
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">ItemClickEventArgs</param>
        void btnCancel_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        #endregion
        #region 表数据效验

        /// <summary>
        /// Runs after any column of the store table changes, unless a bulk operation or this
        /// handler itself is writing. Extension helpers are told about the change. With one row
        /// selected, only the changed row is rectified. With several rows selected, the new value
        /// is also pushed to every selected row.
        /// </summary>
        void StoreTable_ColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            if (!(sender is DataTable) || e.Column == null || IsStoreEditValueChanging || IsCreatingNewLabel)
            {
                return;
            }

            //当修改某个列数据时，编辑控件带走了焦点致使bindingSource不触发currentIndex型，这里手工免强触发下
            var backupControl = base.ActiveControl;
            //强制让SaveListGrdid执行焦点丢失事件，以完成数据绑定更新
            this.gcStore.Focus();
            base.ActiveControl = backupControl;

            try
            {
                // From here on, every write made by this handler is ignored by the guard at the
                // top of this method.
                IsStoreEditValueChanging = true;

                #region 判断顺利以及无需处理的情况
                int[] selectedRows = this.gvStore.GetSelectedRows();
                if (selectedRows.Length == 0)
                {
                    return;
                }
                string fieldName = e.Column.ColumnName;
                #endregion

                foreach (var exHelper in this.exptendHelpers)
                {
                    var serialLabelFormHelper=exHelper as ISerialLabelFormHelper;
                    // Only helpers that implement ISerialLabelFormHelper are notified. They
                    // receive the client domain number, the functional key, the label domain, the
                    // field and the changed row.
                    serialLabelFormHelper?.OnLabelPropertyValueChanged(this.GlobalObject.GetDomainNumber(), _functionalKey,BarcodeDomainNum, _functionalKey, fieldName, e.Row);
                }

                // Exactly one row is selected at this point, since an empty selection has already
                // returned.
                if (selectedRows.Length < 2)
                {
                    if (this.RaiseRectifyColumns.Contains(fieldName))
                    {
                        var record = Global.ConvertRecord(e.Row);
                        var recordRectifyT = this.PrintLabelController.RectifyLabelRecord(this.BarcodeDomainNum, _functionalKey, e.Column.ColumnName, record);
                        foreach (var kp in recordRectifyT)
                        {
                            // Result keys without a matching table column are ignored.
                            if (e.Row.Table.Columns.Contains(kp.Key))
                            {
                                e.Row[kp.Key] = kp.Value;
                            }
                        }
                    }
                    return;
                }

                // The edited field is copied from e.Row into each selected row, and the rectified
                // values are written into that row. For example, with three rows selected and a
                // rectify column changed, the server is called once per selected row, each time
                // with that row's record.
                foreach (int rwoIndex in selectedRows)
                {
                    DataRowView row = (DataRowView)this.gvStore.GetRow(rwoIndex);
                    if (row == null)
                    {
                        continue;
                    }
                    // For the row that was edited, this writes back the same value. For every
                    // other selected row, it copies the new value.
                    row[fieldName] = e.Row[fieldName];
                    if (this.RaiseRectifyColumns.Contains(fieldName))
                    {
                        //发生了属性变更，刷新物料相关的属性字段，默认物料变更就代表着条码属性的变化
                        var record = Global.ConvertRecord(row.Row);
                        var recordRectifyT = this.PrintLabelController.RectifyLabelRecord(this.BarcodeDomainNum, _functionalKey, e.Column.ColumnName, record);
                        foreach (var kp in recordRectifyT)
                        {
                            if (row.Row.Table.Columns.Contains(kp.Key))
                            {
                                row[kp.Key] = kp.Value;
                            }
                        }
                    }
                    // Each row's edit is committed separately, so one failing row does not hold
                    // edits open on the others.
                    row.EndEdit();
                }
            }
            finally
            {
                IsStoreEditValueChanging = false;
            }
        }

        /// <summary>
        /// Marks empty required cells with column errors so that Save can refuse the table through
        /// HasErrors. It also gives any row without a "__ROWID__" a new Guid.
        /// </summary>
        void StoreTable_OnInvalidate(DataView checkView)
        {
            //数据修改在验证时需要屏蔽所有数据变更事件
            this.StoreTable.ColumnChanged -= StoreTable_ColumnChanged;
            List<string> notEmptyField = new List<string>();
            foreach (KeyValuePair<String, object> kp in (IgnoreCaseHashtable)this.FunctionConfig.GetValueByPath("uiLayout.editorPage"))
            {
                IgnoreCaseHashtable editorItem = (IgnoreCaseHashtable)kp.Value;
                if (editorItem["isNotNull"] != null && ((bool)editorItem["isNotNull"]))
                {
                    // Here the required columns are the editorPage keys, not the "field" values,
                    // and FBarcode and FQty are included, unlike in NotNullFields.
                    notEmptyField.Add(kp.Key);
                }
            }
            // With no required fields, no row is checked and no missing "__ROWID__" is filled in.
            if (notEmptyField.Count == 0)
            {
                this.StoreTable.ColumnChanged += StoreTable_ColumnChanged;
                return;
            }
            var notEmptyError = Global.GetLangAtClient("Global_BarcodePrintControlBase_NotEmpty");
            foreach (DataRowView dataViewRow in checkView)
            {
                if (dataViewRow["__ROWID__"] == DBNull.Value)
                {
                    dataViewRow["__ROWID__"] = Guid.NewGuid();
                    dataViewRow.EndEdit();
                }
                foreach (string column in notEmptyField)
                {
                    object value = dataViewRow[column];
                    // Only null, DBNull and the empty string count as empty. A value of spaces
                    // passes.
                    if (value == null || value == DBNull.Value || object.Equals(String.Empty, value))
                    {
                        dataViewRow.Row.SetColumnError(column, notEmptyError);
                    }
                    else
                    {
                        // An empty error text clears the earlier error on that cell, so fixed
                        // cells no longer count toward HasErrors.
                        dataViewRow.Row.SetColumnError(column, String.Empty);
                    }
                }
            }
            this.StoreTable.ColumnChanged += StoreTable_ColumnChanged;
        }
        #endregion
    }
}
