/*
 * Provides a dialog for making labels. A grid of label rows is bound to a caller-supplied
 * BindingSource over a DataView, and an editor panel is generated from the "uiLayout.storeGrid"
 * and "uiLayout.editorPage" configuration and bound to the same BindingSource, so its controls
 * follow the current grid row. On Load the grid is built, then the editor page, then the toolbar
 * actions, and a ColumnChanged handler is attached to the underlying table. That handler sends
 * configured columns to the controller's RectifyLabelRecord and, when several rows are selected,
 * copies the edited value to each of them. Save marks column errors, sends only changed rows to
 * SaveLabelTable and reloads the table from the result. IsCreatingNewLabel and
 * IsStoreEditValueChanging mute the handler while the form writes rows itself.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;

using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.Utils;
using DevExpress.Data;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;

using Selvirio;
using Selvirio.UI;
using Selvirio.Common;
using Selvirio.Business;
using LabelCloud.Business.LabelServices;
using Selvirio.UI.Utils;

using Microsoft.Practices.Unity;
using Selvirio.Communication;
using IFormHelper = Selvirio.Common.IFormHelper;

namespace Selvirio.UI
{
    /// <summary>
    /// 通用关联单据制作标签界面窗体。
    /// </summary>
    public class BuildSerialLabelForm : SelvirioForm
    {
        /// <summary>
        /// 是否正在创建新标签中.
        /// 当设置为true时取消GridView表格数据更改对界面相关文本框的再次刷新，以避免出现死循环操作
        /// </summary>
        protected bool IsCreatingNewLabel { get; set; }

        /// <summary>
        /// 是否正在更改编辑器控件的EditValue值。
        /// </summary>
        protected bool IsStoreEditValueChanging { get; set; }

        /// <summary>
        /// The Functional identify key.
        /// </summary>
        private readonly string _functionalKey = null;
        /// <summary>
        /// The Functional caption.
        /// </summary>
        private readonly string _funcationalCaption = null;

        /// <summary>
        /// 条码域号。
        /// </summary>
        protected string BarcodeDomainNum { get { return labelDomainNum; } }
        /// <summary>
        /// 条码域号。
        /// </summary>
        private readonly string labelDomainNum = null;

        /// <summary>
        /// The function configuration object.
        /// </summary>
        protected Selvirio.Common.IgnoreCaseHashtable FunctionConfig { get { return funcConfig; } }
        /// <summary>
        /// The function configuration object.
        /// </summary>
        private readonly Selvirio.Common.IgnoreCaseHashtable funcConfig;

        /// <summary>
        /// Store Grid绑定对象
        /// </summary>
        protected BindingSource StoreBinding { get { return storeBinding; } }
        /// <summary>
        /// Store Grid绑定对象
        /// </summary>
        private readonly BindingSource storeBinding;

        /// <summary>
        /// 制作标签功能服务对象。
        /// </summary>
        protected IMakingLabelController PrintLabelController { get { return labelController; } }
        /// <summary>
        /// 制作标签功能服务对象。
        /// </summary>
        private readonly IMakingLabelController labelController;
        /// <summary>
        /// Store Grid绑定的数据表
        /// </summary>
        protected DataTable StoreTable { get { return (storeBinding.DataSource as DataView).Table; } }
        /// <summary>
        /// 编码规则设置集合
        /// </summary>
        private readonly Selvirio.Common.IgnoreCaseHashtable codeRuleSetting = null;
        /// <summary>
        /// 编辑项值变化后会引发后台重新计算的字段
        /// </summary>
        private readonly IList<string> RaiseRectifyColumns = new List<string>();

        /// <summary>
        /// 编辑项不能为空的字段集合
        /// </summary>
        protected readonly IList<string> NotNullFields = new List<string>();
        /// <summary>
        /// 扩展功能的帮助类集合。
        /// </summary>
        private readonly IList<IFormHelper> extendHelpers = null;

        /// <summary>
        /// Container for designer components such as the bar manager and validation provider;
        /// Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.Bar bar1;
        private DevExpress.XtraBars.BarButtonItem barButtonItem1;
        private DevExpress.XtraBars.BarButtonItem btnCopyLabel;
        private DevExpress.XtraBars.BarButtonItem btnRemoveSource;
        private DevExpress.XtraBars.BarButtonItem btnSave;
        private DevExpress.XtraBars.BarButtonItem btnImportExcel;
        private DevExpress.XtraBars.BarButtonItem btnCancel;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.EmptySpaceItem mainLayout;
        /// <summary>
        /// Grid that lists the label rows; its main view is gvStore, whose columns are replaced by
        /// ReBuildStoreGrid.
        /// </summary>
        private DevExpress.XtraGrid.GridControl gcStore;
        private DevExpress.XtraGrid.Views.Grid.GridView gvStore;
        private DevExpress.XtraBars.BarButtonItem btnSplitLabel;
        /// <summary>
        /// Carries the shared not-blank rule that ReBuildEditorPage attaches to editors whose
        /// config sets isNotNull.
        /// </summary>
        private DevExpress.XtraEditors.DXErrorProvider.DXValidationProvider dxValidationProvider1;
        private DevExpress.XtraBars.BarButtonItem btnDownloadTemplate;
        private DevExpress.XtraBars.BarButtonItem btnOnlineHelp;

        /// <summary>
        /// 初始化列表制作标签窗体。
        /// </summary>
        /// <param name="functionalKey">制作标签功能标识Code。</param>
        /// <param name="funcationalCaption">制作标签功能名称。</param>
        /// <param name="labelDomainNum">条码域号。</param>
        /// <param name="labelController">标签操作服务对象。</param>
        /// <param name="storeBinding">Store Grid绑定对象。</param>
        /// <param name="funcConfig">业务功能配置。</param>
        /// <param name="codeRuleSetting">编码规则设置集合。</param>
        /// <param name="extendHelpers">制作标签的扩展功能实现。</param>
        public BuildSerialLabelForm(string functionalKey, string funcationalCaption, string labelDomainNum, IMakingLabelController labelController, BindingSource storeBinding, Selvirio.Common.IgnoreCaseHashtable funcConfig, Selvirio.Common.IgnoreCaseHashtable codeRuleSetting, IList<IFormHelper> extendHelpers)
        {
            // Only stores the dependencies; nothing that depends on configuration is built until
            // the Load event. StoreTable later casts storeBinding.DataSource to DataView, so the
            // binding source must wrap a DataView.
            this._functionalKey = functionalKey;
            this._funcationalCaption = funcationalCaption;
            this.labelDomainNum = labelDomainNum;
            this.labelController = labelController;
            this.storeBinding = storeBinding;
            this.funcConfig = funcConfig;
            this.codeRuleSetting = codeRuleSetting;
            this.extendHelpers = extendHelpers;

            // The designer controls must exist before the Load handler fills the grid columns and
            // the layout control.
            this.InitializeComponent();

            // Grid and editor construction is deferred to Load, after the designer controls are
            // sized and placed on the form.
            this.Load += CreateSerialLabelForm_Load;
            this.FormClosed += CreateSerialLabelForm_FormClosed;
        }
        void CreateSerialLabelForm_Load(object sender, EventArgs e)
        {
            // Order matters: ReBuildEditorPage reads gvStore.Columns by field name for display
            // formats and header colours, so the grid columns must be created first.
            this.ReBuildStoreGrid();
            this.ReBuildEditorPage();
            this.InitializeBarAction();

            // Attached only after the grid, editors and bindings are set up, so row edits made
            // from here on go through rectify and multi-row propagation.
            this.StoreTable.ColumnChanged += new DataColumnChangeEventHandler(StoreTable_ColumnChanged);
        }
        void CreateSerialLabelForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // A new delegate for the same method on the same instance compares equal, so this
            // removes the handler attached on Load and the caller's table stops calling into the
            // closed form.
            this.StoreTable.ColumnChanged -= new DataColumnChangeEventHandler(StoreTable_ColumnChanged);
        }

        /// <summary>
        /// 根据列表配置，构建Store Grid。
        /// </summary>
		private void ReBuildStoreGrid()
		{
			gcStore.DataSource = storeBinding;
			// Each entry of this section describes one grid column: field and caption, plus
			// optional displayFormat, sourceColumn, refColumn and displaySource keys.
			Selvirio.Common.IgnoreCaseHashtable storeConfig = (Selvirio.Common.IgnoreCaseHashtable)FunctionConfig.GetValueByPath("uiLayout.storeGrid");

			int index = 0;			
			this.gcStore.DataSource = this.StoreBinding;
			// Designer columns are discarded, so only configured columns appear, in the order the
			// configuration enumerates them.
			this.gvStore.Columns.Clear();
			foreach (KeyValuePair<string, Object> colItem in storeConfig)
			{
				IgnoreCaseHashtable item = colItem.Value as IgnoreCaseHashtable;
				GridColumn column = new GridColumn
				{
					FieldName = item["field"].ToString(),
					Caption = item["caption"].ToString(),
				};
				column.AppearanceHeader.Options.UseFont = true;

				if (item.ContainsKey("displayFormat"))
				    column.DisplayFormat.FormatString = item["displayFormat"].ToString();

				// The grid is display-only; values are changed through the bound editor panel,
				// Excel import, copy or lookup.
				column.OptionsColumn.AllowEdit = false;
				column.OptionsColumn.ReadOnly = true;
                // A blue header marks columns that have a sourceColumn entry.
                if (item["sourceColumn"] != null && !string.IsNullOrEmpty(item["sourceColumn"].ToString()))
                {
                    column.AppearanceHeader.ForeColor = System.Drawing.Color.Blue;
                }
                // Columns with a refColumn entry get a blue, bold header; when both keys are set,
                // refColumn's style wins because it is applied second.
                if (item["refColumn"] != null && !string.IsNullOrEmpty(item["refColumn"].ToString()))
                {
                    column.AppearanceHeader.ForeColor = System.Drawing.Color.Blue;
                    column.AppearanceHeader.Font = new System.Drawing.Font(column.AppearanceHeader.Font, System.Drawing.FontStyle.Bold);
                }

				string displaySource = item.GetString("displaySource");
				if (!string.IsNullOrEmpty(displaySource))
				{
					// Named option lists shared by the grid and by "select" editors, keyed by the
					// displaySource name.
					var selectSource = FunctionConfig.GetValueByPath<IgnoreCaseDictionary<IgnoreCaseHashtable>>("dataSource.selectSource");
					
					if (!selectSource.ContainsKey(displaySource))
					{
						// An unknown displaySource name is not an error: the header turns red and
						// cells keep their raw values.
						column.AppearanceHeader.ForeColor = System.Drawing.Color.Red;
					}
					else
					{
                        var sourceItem = selectSource[displaySource];
                        RepositoryItemImageComboBox currentEdit = new RepositoryItemImageComboBox();
                        // The option values are converted to this type so that combo items compare
                        // equal to the cell values. For example, a value "1" with dataType
                        // System.Int32 becomes the int 1 and matches an int cell.
                        Type colDataType = System.Type.GetType(sourceItem.GetString("dataType"));

                        foreach (IgnoreCaseHashtable option in sourceItem["options"] as List<IgnoreCaseHashtable>)
                        {
                            var colValue = Convert.ChangeType(option["value"], colDataType);
                            // The item caption is the option's text under the current language
                            // code; the item value is the converted value.
                            ImageComboBoxItem cboItem = new ImageComboBoxItem(option.GetString(Global.CurrentLangCode), colValue);
                            currentEdit.Items.Add(cboItem);
                        }
                        column.ColumnEdit = currentEdit;
					}

				}

				column.Visible = true;
				// VisibleIndex increases with each configured entry, so the column order follows
				// the configuration.
				column.VisibleIndex = index++;
				this.gvStore.Columns.Add(column);
			}

			this.gvStore.BestFitColumns();
            // Columns listed in codeRuleSetting hold a rule id, and this handler shows the
            // matching rule's ruleName in place of the id.
            this.gvStore.CustomColumnDisplayText += (object sender, CustomColumnDisplayTextEventArgs e) =>
            {
                if (this.codeRuleSetting == null) return;
                if (!this.codeRuleSetting.ContainsKey(e.Column.FieldName)) return;
                // Null cells keep the grid's default text.
                if (e.Value == DBNull.Value) return;
                try
                {
                    // A value that is not a Guid string throws FormatException here; the catch
                    // below then shows the raw value.
                    Guid ruleid = new Guid(e.Value.ToString());
                    foreach (IgnoreCaseHashtable item in this.codeRuleSetting[e.Column.FieldName] as IList<IgnoreCaseHashtable>)
                    {
                        // The match is found only when the configured ruleId is itself a Guid
                        // equal to the cell. When nothing matches, the default display text is
                        // left.
                        if (object.Equals(item["ruleId"], ruleid))
                        {
                            e.DisplayText = item["ruleName"].ToString();
                            return;
                        }//EndIf
                    }//EndForeach
                }
                catch
                {
                    e.DisplayText = e.Value.ToString();
                }//EndTry
            };

            GridViewHelper.SetOddEvenRowStyleByGlobal(gvStore);
            GridViewHelper.SetOrderColumnVisible(gvStore, true);
            // Pressing Delete in the grid removes the selected rows directly, without the "nothing
            // selected" message that the toolbar button gives.
            gvStore.KeyUp += (object sender, KeyEventArgs e) =>
            {
                if (sender == null || e == null) return;
                if (e.KeyData == (Keys.Delete))
                {
                    this.DeleteSelectLabel();
                }//EndIf
            };
		}

        /// <summary>
        /// 根据功能配置重新生成编辑页面。
        /// </summary>
        protected void ReBuildEditorPage()
        {
            // Each entry describes one editor: field, caption, and optional isRaiseRectify,
            // isReadonly, isNotNull, lookup, select, editor and displayFormat keys.
            var editorConfig = (Selvirio.Common.IgnoreCaseHashtable)FunctionConfig.GetValueByPath("uiLayout.editorPage");

            // Clearing here lets a rebuild start from an empty layout and rectify list. The
            // layout's placeholder item from the designer is removed along with the rest.
            this.layoutControl1.Clear();
            this.RaiseRectifyColumns.Clear();
            // One rule instance is shared by every not-null editor; it fails on empty values and
            // uses a localized error text.
            var notNullRule = new ConditionValidationRule
            {
                ConditionOperator = ConditionOperator.IsNotBlank,
                ErrorText = Global.GetLangAtClient("Global_RegDomainForm_Error_NotEmpty")
            };
            foreach (KeyValuePair<string, Object> colItem in editorConfig)
            {
                IgnoreCaseHashtable editorItem = colItem.Value as IgnoreCaseHashtable;
                string fieldName = editorItem["field"].ToString();
                // These system fields never get an editor even when they are configured.
                if (object.Equals(fieldName, "__LabelFolderNumber__") ||
                    object.Equals(fieldName, "__CreateDomainNumber__") ||
                    object.Equals(fieldName, "__CreateDomainName__") ||
                    object.Equals(fieldName, "__CreateTime__"))
                    continue;

                // Columns flagged here are sent to the controller's RectifyLabelRecord whenever
                // their value changes (see StoreTable_ColumnChanged and the Excel import).
                if (editorItem.GetValue<bool>("isRaiseRectify"))
                {
                    RaiseRectifyColumns.Add(fieldName);
                }//EndIf

                LayoutControlItem item = layoutControl1.AddItem(editorItem["caption"].ToString());

                System.Windows.Forms.Control editControl;
                // The editor kind is chosen in priority order: code rule combo first, then lookup,
                // then select, then a configured control type.
                if (this.codeRuleSetting.ContainsKey(fieldName))
                {
                    editControl = new ImageComboBoxEdit();
                    foreach (IgnoreCaseHashtable ruleItem in this.codeRuleSetting[fieldName] as IList<IgnoreCaseHashtable>)
                    {
                        // The items use ruleName as the caption and ruleId as a string value, so
                        // the bound column receives the id text.
                        ImageComboBoxItem cboItem = new ImageComboBoxItem(
                             ruleItem.GetString("ruleName")
                             , ruleItem.GetString("ruleId")
                        );
                        (editControl as ImageComboBoxEdit).Properties.Items.Add(cboItem);
                    }//EndForeach
                    // The rule list is kept on the control for code that reads its Tag.
                    editControl.Tag = this.codeRuleSetting[fieldName];
                    // Binding EditValue to the BindingSource makes the editor show and write the
                    // current row's field.
                    editControl.DataBindings.Add("EditValue", this.StoreBinding, fieldName);
                    (editControl as ImageComboBoxEdit).EditValueChanged += (object sender, EventArgs e) =>
                    {
                        // Moving focus on change validates the editor; under the default
                        // OnValidation update mode this pushes the value into the bound row at
                        // once, which in turn raises ColumnChanged.
                        this.SelectNextControl(sender as ImageComboBoxEdit, true, true, true, true);
                    };
                }
                else if (editorItem.ContainsKey("lookup"))
                {
                    ButtonEdit buttonEdit = new ButtonEdit();
                    // The text itself cannot be typed; values arrive only through Editor_OnLookup.
                    buttonEdit.Properties.ReadOnly = true;
                    if (editorItem.GetValue<bool>("isReadonly"))
                    {
                        // A read-only lookup loses its buttons, so it cannot be clicked. The F7
                        // handler below is attached either way.
                        buttonEdit.Properties.Buttons.Clear();
                    }
                    else
                    {
                        buttonEdit.Properties.Appearance.BackColor = System.Drawing.Color.LightYellow;
                    }//EndIf
                    buttonEdit.KeyUp += (object sender, KeyEventArgs e) =>
                    {
                        if (e.KeyCode != Keys.F7) return;
                        // F7 opens the same lookup dialog as the button, and the key is marked
                        // handled.
                        Editor_OnLookup(editorItem);
                        e.Handled = true;
                    };
                    buttonEdit.ButtonClick += (object sender, ButtonPressedEventArgs e) =>
                    {
                        Editor_OnLookup(editorItem);
                    };
                    buttonEdit.EditValueChanged += (object sender, EventArgs e) =>
                    {
                        this.SelectNextControl(sender as ButtonEdit, true, true, true, true);
                    };
                    buttonEdit.DataBindings.Add("EditValue", this.StoreBinding, fieldName);

                    editControl = buttonEdit;
                }
                else if (editorItem.ContainsKey("select"))
                {
                    var selectSource = FunctionConfig.GetValueByPath<IgnoreCaseDictionary<IgnoreCaseHashtable>>("dataSource.selectSource");
                    ImageComboBoxEdit comboEdit = new ImageComboBoxEdit();
                    // The select section names, under refSource, which entry of
                    // dataSource.selectSource supplies the options.
                    string selectSourceKey=(editorItem.GetValue<IgnoreCaseHashtable>("select")).GetString("refSource");
                    IgnoreCaseHashtable cbTableItem = selectSource[selectSourceKey];

                    // The conversion is the same one used for the grid's displaySource columns, so
                    // the combo values match the stored cell values.
                    Type colDataType = System.Type.GetType(cbTableItem.GetString("dataType"));
                    foreach (IgnoreCaseHashtable option in cbTableItem["options"] as List<IgnoreCaseHashtable>)
                    {
                        var colValue = Convert.ChangeType(option["value"], colDataType);
                        ImageComboBoxItem cboItem = new ImageComboBoxItem(option.GetString(Global.CurrentLangCode), colValue);
                        comboEdit.Properties.Items.Add(cboItem);
                    }
                    comboEdit.EditValueChanged += (object sender, EventArgs e) =>
                    {
                        this.SelectNextControl(sender as ButtonEdit, true, true, true, true);
                    };
                    comboEdit.DataBindings.Add("EditValue", this.StoreBinding, fieldName);

                    editControl = comboEdit;
                }
                else
                {
                    #region 编辑控件
                    // The editor key holds a type name. Type.GetType resolves types outside
                    // mscorlib and the calling assembly only when the name is assembly-qualified.
                    Type ctrType = Type.GetType(editorItem["editor"].ToString());
                    if (ctrType == null)
                        throw new Selvirio.Common.SelvirioException("{0}编辑控件创建失败！请检查配置文件。", fieldName);
                    // Activator needs a public parameterless constructor; a type that is not a
                    // Control yields null through the as-cast and is reported below.
                    editControl = Activator.CreateInstance(ctrType) as System.Windows.Forms.Control;
                    if (editControl == null)
                        throw new Selvirio.Common.SelvirioException("{0}所配置实例并非winForm编辑控件！请检查配置文件。", fieldName);

                    // Only DevExpress BaseEdit controls get the read-only flag, formatting and
                    // data binding; any other Control is placed in the layout but left unbound.
                    if (editControl is DevExpress.XtraEditors.BaseEdit)
                    {
                        (editControl as DevExpress.XtraEditors.BaseEdit).Properties.ReadOnly = (bool)editorItem["isReadonly"];
                        //根据字段设置控件特性
                        //- 设置控件格式化
                        if (editorItem.ContainsKey("displayFormat"))
                        {
                            // The column type comes from the grid column of the same field. A
                            // field with displayFormat must therefore also be configured in
                            // storeGrid.
                            var colType = this.gvStore.Columns[fieldName].ColumnType;
                            // Numeric and DateTime columns get the matching FormatType so the
                            // format string is applied; for other types only the format string is
                            // set.
                            if (colType == typeof(int) || colType == typeof(int?) ||
                                colType == typeof(long) || colType == typeof(float) ||
                                colType == typeof(decimal) || colType == typeof(double))
                            {
                                (editControl as DevExpress.XtraEditors.BaseEdit).Properties.DisplayFormat.FormatType =
                                (editControl as DevExpress.XtraEditors.BaseEdit).Properties.EditFormat.FormatType = FormatType.Numeric;
                            }
                            else if (colType == typeof(DateTime))
                            {
                                (editControl as DevExpress.XtraEditors.BaseEdit).Properties.DisplayFormat.FormatType =
                                    (editControl as DevExpress.XtraEditors.BaseEdit).Properties.EditFormat.FormatType = FormatType.DateTime;
                            }
                            (editControl as DevExpress.XtraEditors.BaseEdit).Properties.DisplayFormat.FormatString =
                            (editControl as DevExpress.XtraEditors.BaseEdit).Properties.EditFormat.FormatString = editorItem["displayFormat"].ToString();
                        }

                        editControl.DataBindings.Add("EditValue", this.StoreBinding, fieldName);
                    }//EndIf
                    #endregion
                }//EndIf

                // Editors are named "ctl" plus the field name, e.g. "ctlFQty".
                editControl.Name = "ctl" + fieldName;
                item.Control = editControl;

                if (editorItem.GetValue<bool>("isNotNull"))
                {
                    // Every not-null editor gets the validation rule, including FBarcode and FQty.
                    dxValidationProvider1.SetValidationRule(editControl, notNullRule);
                    string editField = editorItem.GetString("field");
                    // FBarcode and FQty are left out of NotNullFields and the orange-red
                    // highlighting; all other not-null fields are added.
                    if (!string.IsNullOrEmpty(editField)
                        && !string.Equals(@"FBarcode", editField, StringComparison.InvariantCultureIgnoreCase)
                        && !string.Equals(@"FQty", editField, StringComparison.InvariantCultureIgnoreCase)
                        )
                    {
                        NotNullFields.Add(editField);

                        // The header is coloured only when the grid has a column for the field.
                        var gridCol = this.gvStore.Columns.ColumnByFieldName(editField);
                        if (gridCol != null)
                        {
                            gridCol.AppearanceHeader.ForeColor = System.Drawing.Color.OrangeRed;
                        }//EndIf
                        item.AppearanceItemCaption.ForeColor = System.Drawing.Color.OrangeRed;
                    }//EndIf
                }//EndIf
            }//EndForeach
            // Arranges the added items with the layout control's default layout.
            this.layoutControl1.SetDefaultLayout();
        }
        /// <summary>
        /// 处理编辑控件上Lookup操作。
        /// </summary>
        /// <param name="editorItem">控件的配置项。</param>
        private void Editor_OnLookup(IgnoreCaseHashtable editorItem)
        {
            // Current is null when the binding has no rows, and the lookup is then ignored.
            DataRowView editRow = this.StoreBinding.Current as DataRowView;
            if (editRow == null) return;
            MakingLabelLookupForm lookupForm = new MakingLabelLookupForm(BarcodeDomainNum, _functionalKey, PrintLabelController, FunctionConfig, editorItem, editRow);
            // Cancelling the dialog leaves the row untouched.
            if (lookupForm.ShowDialog() != DialogResult.OK) return;
            IgnoreCaseHashtable lookupValues = lookupForm.GetLookupResult();
            // Each lookup.item entry maps one result column (refLookupColumn) onto one store
            // column (storeColumn).
            foreach (IgnoreCaseHashtable lookupItem in editorItem.GetValueByPath<IList<IgnoreCaseHashtable>>("lookup.item"))
            {
                // Mappings with an empty storeColumn are skipped, as are store columns the table
                // does not have.
                if (!object.Equals(lookupItem.GetString("storeColumn"), string.Empty))
                {
                    string storeColumn = lookupItem.GetString("storeColumn");
                    string lookupItemColumn = lookupItem.GetString("refLookupColumn");
                    DataColumn tableCol = StoreTable.Columns[storeColumn];
                    if (tableCol != null)
                    {
                        try
                        {
                            // The value is converted to the column's type, so "12" written to an
                            // Int32 column becomes 12. A failed conversion is logged and leaves
                            // that one column unchanged. Each assignment raises ColumnChanged, so
                            // rectify may run for each mapped column.
                            editRow[storeColumn] = Convert.ChangeType(lookupValues[lookupItemColumn], tableCol.DataType);
                        }
                        catch (Exception ex)
                        {
                            Logger.Warn(ex);
                        }
                    }//EndIf
                }//EndIf
            }//EndForeach
            // Commits the pending edit on the row view so the grid and bound editors show the new
            // values.
            editRow.EndEdit();
        }

        /// <summary>
        /// 初始化按钮动作。
        /// </summary>
        private void InitializeBarAction()
        {
            #region 有些按钮操作需要先激活控件进行编辑验证
            // 避免在新增行数据时，类型转换错误弹出送型转换错误提示框，造成新增行数据部备清空的现象
            // 具体用先切换编辑控件的方式，使行数据所属单元格强行提交编辑数据
            Action<Object, ItemClickEventArgs, Action<Object, ItemClickEventArgs>> ctlActive = delegate(Object sender, ItemClickEventArgs e, Action<Object, ItemClickEventArgs> realInvokeMethod)
            {
                // Moving focus off the active control validates it, which commits a half-typed
                // editor value into the row before the action reads the data. The finally block
                // restores focus even when the action throws.
                var orignalControl = this.ActiveControl;
                try
                {
                    if (orignalControl != null)
                        orignalControl.SelectNextControl(this.ActiveControl, true, true, true, true);
                    realInvokeMethod(sender, e);
                }
                finally
                {
                    this.ActiveControl = orignalControl;
                }
            };
            #endregion
            // Copy and Save go through ctlActive so they act on committed values; the remaining
            // buttons are wired directly.
            btnCopyLabel.ItemClick += delegate(Object sender, ItemClickEventArgs e) { ctlActive(sender, e, btnCopyLabel_ItemClick); };
            // The split button is hidden from the toolbar.
            btnSplitLabel.Visibility = BarItemVisibility.Never;
            btnRemoveSource.ItemClick += btnRemoveSource_ItemClick;
            btnSave.ItemClick += delegate(Object sender, ItemClickEventArgs e) { ctlActive(sender, e, btnSave_ItemClick); };
            btnSave.ItemShortcut = new BarShortcut(Keys.Control | Keys.S);
            btnDownloadTemplate.ItemClick += btnDownloadTemplate_ItemClick;
            btnImportExcel.ItemClick += btnImportExcel_ItemClick;
            btnCancel.ItemClick += btnCancel_ItemClick;
            // Cancel gets Alt+C, in addition to the Ctrl+S shortcut for Save.
            btnCancel.ItemShortcut = new BarShortcut(Keys.Alt | Keys.C);
            this.btnOnlineHelp.ItemClick += (object sender, ItemClickEventArgs e) => { LtMessageBox.OnlineHelp("PrintLabelApp_SerialLabel#PrintLabelApp_SLCreate"); };
        }

        /// <summary>
        /// 复制标签GridControl中选中的行并重新制作新的标签。
        /// </summary>
        /// <param name="sender">动作事件引发的对象实例。</param>
        /// <param name="e">动作事件引发的事件参数实例。</param>
        private void btnCopyLabel_ItemClick(Object sender, ItemClickEventArgs e)
		{
			// Row handles of the selected rows; copies are made per selected row.
			int[] selectedRows = gvStore.GetSelectedRows();
			if (selectedRows.Length == 0)
			{
				LtMessageBox.MessageInfo(Global.GetLangAtClient("Global_BarcodePrintControlBase_Info_selectCopySource"));
				return;
			}//EndIf
			CopyBarcodeForm copyForm = new CopyBarcodeForm();
			if (copyForm.ShowDialog() != DialogResult.OK)
				return;
			try
			{
                // Suppresses StoreTable_ColumnChanged while the copies are added, so no rectify
                // calls or value propagation run during the merge; the finally block resets the
                // flag.
                this.IsCreatingNewLabel = true;
				int copyNum = copyForm.GetCopyCount();
				List<DataRow> sourceRows = new List<DataRow>();
				foreach (int rowHandle in selectedRows)
				{
					DataRowView rv = gvStore.GetRow(rowHandle) as DataRowView;
					if (rv != null)
						sourceRows.Add(rv.Row);
				}//EndForeach

				DataTable sourceTable = ((gvStore.DataSource as BindingSource).DataSource as DataView).Table;
				// Clone copies the schema, constraints and primary key, but no rows.
				DataTable dtemp = sourceTable.Clone();

				foreach (DataRow sourceRow in sourceRows)
				{
					for (int i = 0; i < copyNum; i++)
					{
                        DataRow dr = dtemp.NewRow();
						// Each copy gets a fresh Guid. When the table's key is this column, Merge
						// then appends the copy instead of overwriting its source row.
						dr["__ROWID__"] = Guid.NewGuid();
						foreach (DataColumn col in sourceRow.Table.Columns)
						{
                            if (col.ColumnName.Equals("__ROWID__")) continue;
							dr[col.ColumnName] = sourceRow[col.ColumnName];
						}//EndForeach
                        dtemp.Rows.Add(dr);
					}//EndForeach
				}//EndForeach
				// The copied rows keep their Added state through Merge, so the next save sends
				// them via GetChanges.
				sourceTable.Merge(dtemp, true);
                int rowCount = (this.StoreBinding.DataSource as DataView).Count;
				gvStore.ClearSelection();
                // This relies on the copies appearing at the end of the view. Example: with 5
                // rows, 2 selected and a copy count of 3, 6 rows are added, rowCount becomes 11
                // and rows 5 to 10 are selected.
                gvStore.SelectRows(rowCount - copyNum * sourceRows.Count, rowCount - 1);
			}
			finally
			{
                this.IsCreatingNewLabel = false;
			}//EndTry
		}
        /// <summary>
        /// 拆分标签GridControl中选中的行，以制作新的标签。
        /// </summary>
        /// <param name="sender">动作事件引发的对象实例。</param>
        /// <param name="e">动作事件引发的事件参数实例。</param>
        private void btnSplitLabel_ItemClick(Object sender, ItemClickEventArgs e)
        {
            int[] selectedRows = gvStore.GetSelectedRows();
            if (selectedRows.Length == 0)
            {
                LtMessageBox.MessageInfo("请选择需要拆分的原始标签");
                return;
            }//EndIf
            // Only one label at a time can be split; a multi-row selection is rejected with a
            // message.
            if (selectedRows.Length > 1)
            {
                LtMessageBox.MessageInfo("系统不支持多张标签同时拆分，请选择一张标签进行拆分");
                return;
            }//EndIf

            DataRowView dv = gvStore.GetRow(selectedRows[0]) as DataRowView;
            if (dv == null)
            {
                LtMessageBox.MessageInfo("请选择需要拆分的原始标签");
                return;
            }//EndIf

            DataRow sourceRow = dv.Row;
            DataTable sourceTable = sourceRow.Table;
            if (!sourceTable.Columns.Contains("FQty"))
            {
                LtMessageBox.MessageInfo("当前标签结构中不包含数量（FQty）列，没法进行拆分计算");
                return;
            }//EndIf
            // The split works on the FQty value; zero is rejected because there is nothing to
            // divide.
            decimal totalLabelQty = sourceRow.GetValue<decimal>("FQty");
            if (totalLabelQty == 0)
            {
                LtMessageBox.MessageInfo("当前标签数量为 0，没法拆分，如需按照此标签制作多份标签，请使用【复制标签】功能");
                return;
            }//EndIf

            var fqtyEditor = ((IgnoreCaseHashtable)FunctionConfig.GetValueByPath("uiLayout.editorPage")).GetValue<IgnoreCaseHashtable>("FQty");
            // The split dialog lets the user type the per-label quantity only when the FQty editor
            // is not read-only in the configuration.
            var labelQtyInputable = !fqtyEditor.GetValue<bool>("isReadonly");
            SplitLabelForm splitLabel = new SplitLabelForm(totalLabelQty, labelQtyInputable);
            splitLabel.StartPosition = FormStartPosition.CenterParent;
            if (splitLabel.ShowDialog() != DialogResult.OK)
                return;

            int splitLabelCount = splitLabel.SplitLabelCount;
            // The original row keeps one package quantity, and the loop starting at 1 adds
            // SplitLabelCount minus 1 copies of it.
            sourceRow["FQty"] = splitLabel.PackageQty;
            for (int i = 1; i < splitLabelCount; i++)
            {
                DataRow newRow = sourceTable.NewRow();
                foreach (DataColumn col in sourceTable.Columns)
                {
                    newRow[col.ColumnName] = sourceRow[col.ColumnName];
                }//EndForeach
                // Only the last copy takes ModLabelQty, and only when the total is not a whole
                // multiple of the package quantity. For example, a total of 10 with a package of 3
                // gives 10 % 3 = 1, which is not 0, so the last copy takes ModLabelQty.
                if (i + 1 == splitLabelCount && splitLabel.LabelTotalQty % splitLabel.PackageQty != 0)
                {
                    newRow["FQty"] = splitLabel.ModLabelQty;
                }//EndIf
                sourceTable.Rows.Add(newRow);
                newRow.EndEdit();
            }//EndForeach

            int rowCount = (this.StoreBinding.DataSource as DataView).Count;
            // Selects the last SplitLabelCount rows of the view, which assumes the added rows sort
            // to the end.
            gvStore.SelectRows(rowCount - splitLabelCount, rowCount - 1);
        }

        /// <summary>
        /// 移除Store Grid中选定的选中的行。
        /// </summary>
        /// <param name="sender">动作事件引发的对象实例。</param>
        /// <param name="e">动作事件引发的事件参数实例。</param>
        private void btnRemoveSource_ItemClick(object sender, ItemClickEventArgs e)
		{
			// Unlike the Delete key path, the toolbar button reports an empty selection.
			if (gvStore.GetSelectedRows().Length == 0)
			{
				LtMessageBox.MessageError(Global.GetLangAtClient("Global_BarcodeDocument_NotLabelSelect"));
				return;
			}//EndIf
			DeleteSelectLabel();      
		}
        /// <summary>
        /// 下载标签数据的Excel导入模板。
        /// </summary>
        /// <param name="sender">动作事件引发的对象实例。</param>
        /// <param name="e">动作事件引发的事件参数实例。</param>
        private void btnDownloadTemplate_ItemClick(Object sender, ItemClickEventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "Microsoft Excel 2003 files|*.xls|All files|*.*";
            if (saveFileDialog.ShowDialog() != DialogResult.OK)
                return;

            DataTable templateTable = this.StoreTable.Clone();
            // The primary key is cleared first because DataTable refuses to remove a column that
            // belongs to the primary key.
            templateTable.PrimaryKey = new DataColumn[] { };
            // Internal columns are dropped so the template holds only user data columns.
            if (templateTable.Columns["__LabelFolderNumber__"] != null)
                templateTable.Columns.Remove("__LabelFolderNumber__");
            if (templateTable.Columns["_id"] != null)
                templateTable.Columns.Remove("_id");
            if (templateTable.Columns["__ROWID__"] != null)
                templateTable.Columns.Remove("__ROWID__");
            try
            {
                // Exports the empty schema, so the file has the column headers but no data; export
                // errors are shown as a message.
                ExcelHelper.ExportSheets(saveFileDialog.FileName, _funcationalCaption, templateTable, false, false);
            }
            catch (Exception ex)
            {
                LtMessageBox.MessageError(ex.Message);
            }	
        }
        /// <summary>
        /// 移除GridControl中选中的行。
        /// </summary>
        private void DeleteSelectLabel() {
            int[] selectedRows = gvStore.GetSelectedRows();
            if (selectedRows.Length == 0) return;
            // Deleting from the last selected handle backwards keeps the earlier handles pointing
            // at the same rows while rows disappear.
            for (int rowIndex = selectedRows.Length - 1; rowIndex >= 0; rowIndex--)
            {
                DataRowView dv = gvStore.GetRow(selectedRows[rowIndex]) as DataRowView;
                // DataRowView.Delete removes Added rows outright and marks other rows Deleted, so
                // the save sends them as deletions through GetChanges.
                dv.Delete();
            }//EndForeach
            if ((StoreBinding.DataSource as DataView).Count == 0)
            {
                // Removing every row sets DialogResult to Cancel, which closes the modal dialog.
                this.DialogResult = DialogResult.Cancel;
            }//EndIf
            // Selects the row that now sits at the first deleted position.
            gvStore.SelectRow(selectedRows[0]);
        }

        /// <summary>
        /// 保存标签GridControl中编辑后的数据。
        /// </summary>
        /// <param name="sender">动作事件引发的对象实例。</param>
        /// <param name="e">动作事件引发的事件参数实例。</param>
        private void btnSave_ItemClick(object sender, ItemClickEventArgs e)
        {
            DateTime startTime = DateTime.Now;
            Control currentControl = this.ActiveControl;
            try
            {
                // Focusing the grid validates the active editor so its value reaches the row; the
                // previous control is then given focus back.
                gvStore.Focus();
            }
            finally
            {
                if (currentControl != null)
                {
                    this.ActiveControl = currentControl;
                }//EndIf
            }//EndTry

            // Commits any pending edit on the current row before validation reads it.
            if (StoreBinding.Current != null)
            {
                (StoreBinding.Current as DataRowView).EndEdit();
            }//EndIf
            var editView = (gvStore.DataSource as BindingSource).DataSource as DataView;
            // Sets or clears column errors on every row in the view; HasErrors below reflects
            // those errors.
            StoreTable_OnInvalidate(editView);

            Logger.Debug(string.Format("btnSave_ItemClick >> StoreTable_OnInvalidate : {0}ms", (DateTime.Now - startTime).TotalMilliseconds));
            startTime = DateTime.Now;

            if (editView.Table.HasErrors)
            {
                if (!string.IsNullOrEmpty(this.BarcodeDomainNum))
                {
                    // For these two domain numbers, the serial-number error codes written by
                    // DoValidateSerial get specific messages. The first row that has one stops the
                    // save.
                    if (this.BarcodeDomainNum.Equals("260000603") || //公司调拨入库单
                        this.BarcodeDomainNum.Equals("260000584"))	//出库通知单
                    {
                        foreach (DataRow dr in editView.Table.Rows)
                        {
                            string errorInfo = dr.GetColumnError("FSufcInvSN");
                            if (!string.IsNullOrEmpty(errorInfo))
                            {
                                if (errorInfo == "SERIAL_ERROR")
                                {
                                    LtMessageBox.MessageError("请填写\"序列号\"");
                                    return;
                                }
                                else if (errorInfo == "SERIAL_EXISTED_ERROR")
                                {
                                    LtMessageBox.MessageError("不能使用重复的\"序列号\",请检查输入的数据");
                                    return;
                                }
                            }//EndIf
                        }//EndForeach
                    }//EndIf
                }//EndIf
                // Any other column error gets a generic message, and the user fixes the
                // highlighted cells before saving again.
                LtMessageBox.MessageInfo(Global.GetLangAtClient("Global_BarcodePrintControlBase_PlsHandleError"));
                return;
            }//EndIf

            // Checks the connection status service from the container; the save is refused while
            // it reports disconnected.
            var connectStatus = Global.Instance.Container.Resolve<IConnectionStatusNotify>();
            if (!connectStatus.IsConnected)
            {
                LtMessageBox.MessageInfo(Global.GetLangAtClient("Global_Common_NetworkException"));
                return;
            }//EndIf
            // GetChanges returns null when nothing changed; the form then closes with OK without
            // calling the service.
            DataTable changes = editView.Table.GetChanges();
            Logger.Debug(string.Format("btnSave_ItemClick >> editView.Table.GetChanges : {0}ms", (DateTime.Now - startTime).TotalMilliseconds));
            startTime = DateTime.Now;

            if (changes != null)
            {
                // Only added, modified and deleted rows are sent, and the service returns the
                // saved rows.
                DataTable saveTable = PrintLabelController.SaveLabelTable(this.BarcodeDomainNum, _functionalKey, changes);
                Logger.Debug(string.Format("btnSave_ItemClick >> PrintLabelController.SaveLabelTable : {0}ms", (DateTime.Now - startTime).TotalMilliseconds));
                startTime = DateTime.Now;

                // The local rows are replaced by the saved result, then AcceptChanges marks them
                // Unchanged so a second save sends nothing.
                this.StoreTable.Rows.Clear();
                this.StoreTable.Merge(saveTable);
                this.StoreTable.AcceptChanges();

                Logger.Debug(string.Format("btnSave_ItemClick >> Clear/Merge/AcceptChanges : {0}ms", (DateTime.Now - startTime).TotalMilliseconds));
            }//EndIf

            // Setting DialogResult to OK closes the dialog and reports a successful save to the
            // caller.
            this.DialogResult = DialogResult.OK;
        }


        /// <summary>
        /// 导入EXCEL。
        /// </summary>
        /// <param name="sender">引发动作消息的对象实例。</param>
        /// <param name="e">引发动作的事件参数实例。</param>
        private void btnImportExcel_ItemClick(object sender, ItemClickEventArgs e)
        {
            int[] selectedRows = gvStore.GetSelectedRows();
            // Exactly one selected row is required, because it supplies the default value of every
            // column for the imported rows.
            if (selectedRows.Length != 1)
            {
                LtMessageBox.MessageError(Global.GetLangAtClient("Global_BarcodeDocument_ImportMustOneRow"));
                return;
            }
            DataRow currentRow = (gvStore.GetRow(selectedRows[0]) as DataRowView).Row;
            if (currentRow == null) return;
            OpenFileDialog openFile = new OpenFileDialog();
            openFile.Filter = "Microsoft Excel files|*.xls;*.xlsx";
            if (openFile.ShowDialog() != DialogResult.OK)
                return;

            int insertRowCount = 0;

            try
            {
                // Reads the first sheet of the chosen workbook into a DataTable.
                var sheetTable = ExcelHelper.GetSheetData(openFile.FileName, 0, 0, false, false);

                Dictionary<string, string> notNullFields = new Dictionary<string, string>();
                foreach (String fieldName in NotNullFields)
                {
                    var col = this.StoreTable.Columns[fieldName];
                    string columnCaption = col.Caption;
                    notNullFields.Add(fieldName, columnCaption);
                }

                insertRowCount = 0;
                // Suppresses StoreTable_ColumnChanged while the imported rows are built and added;
                // the finally block resets it even after an error.
                this.IsStoreEditValueChanging = true;
                foreach (DataRow sheetRow in sheetTable.Rows)
                {
                    var newRow = this.StoreTable.NewRow();
                    foreach (DataColumn column in this.StoreTable.Columns)
                    {
                        // Each new row starts as a copy of the selected row. A sheet column whose
                        // header equals the store column's Caption overrides that value, but only
                        // with a non-blank cell.
                        newRow[column.ColumnName] = currentRow[column.ColumnName];
                        string srcColCaption = column.Caption;
                        if (sheetTable.Columns[srcColCaption] != null)
                        {
                            if (sheetRow[srcColCaption] != DBNull.Value && sheetRow[srcColCaption] != null &&
                                !string.IsNullOrEmpty(sheetRow[srcColCaption].ConvertTo<string>()))
                            {
                                newRow[column.ColumnName] = sheetRow[srcColCaption];
                            }//EndIf
                        }//EndIf
                    }//EndForeach

                    // When any rectify column is configured, the whole row is rectified once, with
                    // an empty changed-column name, and every store column is overwritten from the
                    // result. A failure is logged and the row keeps its imported values.
                    if (RaiseRectifyColumns.Count > 0)
                    {
                        try
                        {
                            IgnoreCaseHashtable returnValue = PrintLabelController.RectifyLabelRecord(this.BarcodeDomainNum, _functionalKey, string.Empty, Global.ConvertRecord(newRow));
                            foreach (DataColumn column in this.StoreTable.Columns)
                            {
                                newRow[column.ColumnName] = returnValue[column.ColumnName];
                            }
                        }
                        catch (Exception ex)
                        {
                            Logger.Warn(ex);
                        }
                    }//EndIf

                    // The new row id is assigned after rectify, so the returned values cannot
                    // overwrite it.
                    newRow["__ROWID__"] = Guid.NewGuid();
                    this.StoreTable.Rows.Add(newRow);
                    newRow.EndEdit();

                    insertRowCount++;
                }//EndForeach
                int tableRowCount = (this.StoreBinding.DataSource as DataView).Count - 1;
                // Selects the imported rows at the end of the view. Example: 4 existing rows and 3
                // imported give a count of 7, so tableRowCount is 6 and rows 4 to 6 are selected.
                // After an error, the rows added so far remain in the table.
                gvStore.SelectRows(tableRowCount - insertRowCount + 1, tableRowCount);
            }
            catch (Exception ex)
            {
                LtMessageBox.MessageError(ex.Message);
            }
            finally
            {
                this.IsStoreEditValueChanging = false;
            }
        }
        /// <summary>
        /// 取消操作，关闭窗体。
        /// </summary>
        /// <param name="sender">动作事件引发的对象实例。</param>
        /// <param name="e">动作事件引发的事件参数实例。</param>
        private void btnCancel_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Setting DialogResult to Cancel closes the dialog; changes already made to the
            // caller's table are not undone here.
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// 当编辑的原始数据值发生变化以后触发
        /// </summary>
        /// <param name="sender">事件发送者。</param>
        /// <param name="e">事件参数实例。</param>
        private void StoreTable_ColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            if (!(sender is DataTable)) return;
            if (e.Column == null) return;
            // Skips changes made by the form's own writes (import, copy, and the propagation
            // below), which prevents endless re-entry.
            if (this.IsStoreEditValueChanging || IsCreatingNewLabel) return;
            Control currentControl = this.ActiveControl;
            try
            {
                // Focus moves to the grid and back to the previously active control before any
                // rectify work.
                gcStore.Focus();
            }
            finally
            {
                if (currentControl != null)
                {
                    this.ActiveControl = currentControl;
                }//EndIf
            }//EndTry
            
            try
            {
                // The writes below raise ColumnChanged again, and this flag makes those nested
                // calls return at once; the finally block clears it, including on the early
                // return.
                this.IsStoreEditValueChanging = true;

                int[] selectedRows = gvStore.GetSelectedRows();
                if (selectedRows.Length == 0) return;
                string columnName = e.Column.ColumnName;
                // Each helper that implements ISerialLabelFormHelper is told which column changed
                // on which row; other helpers are skipped by the null-conditional call.
                foreach (IFormHelper helper in extendHelpers)
                {
                    (helper as ISerialLabelFormHelper)?.OnLabelPropertyValueChanged(GlobalObject.GetDomainNumber(), _functionalKey, this.BarcodeDomainNum, _functionalKey, columnName, e.Row);
                }//EndForeach

                // With zero or one selected row, only the rectify step runs. Returned keys that
                // are not table columns are ignored.
                if (selectedRows.Length < 2)
                {
                    if (RaiseRectifyColumns.Contains(columnName))
                    {
                        IgnoreCaseHashtable currentRecord = Global.ConvertRecord(e.Row);
                        IgnoreCaseHashtable returnValue = PrintLabelController.RectifyLabelRecord(this.BarcodeDomainNum, _functionalKey, e.Column.ColumnName, currentRecord);
                        foreach (KeyValuePair<string, Object> item in returnValue)
                        {
                            if (e.Row.Table.Columns.Contains(item.Key))
                            {
                                e.Row[item.Key] = item.Value;
                            }//EndIf
                        }//EndForeach
                    }//EndIf
                    return;
                }//EndIf

                // With several rows selected, the edited value is copied into each selected row.
                // For example, editing one column while three rows are selected writes the new
                // value into all three.
                foreach (int rowHandle in selectedRows)
                {
                    DataRowView selectedRow = gvStore.GetRow(rowHandle) as DataRowView;
                    if (selectedRow != null)
                    {                        
                        if (RaiseRectifyColumns.Contains(columnName))
                        {
                            IgnoreCaseHashtable currentRecord = Global.ConvertRecord(e.Row);
                            IgnoreCaseHashtable returnValue = PrintLabelController.RectifyLabelRecord(this.BarcodeDomainNum, _functionalKey, e.Column.ColumnName, currentRecord);
                            foreach (KeyValuePair<string, Object> item in returnValue)
                            {
                                if (e.Row.Table.Columns.Contains(item.Key))
                                {
                                    e.Row[item.Key] = item.Value;
                                }//EndIf
                            }//EndForeach
                        }//EndIf

                        selectedRow[columnName] = e.Row[columnName];
                        // Commits each target row so the grid and bound editors show the copied
                        // value.
                        selectedRow.EndEdit();
                    }//EndIf
                }//EndForeach
            }
            finally
            {
                this.IsStoreEditValueChanging = false;
            }
        }
        /// <summary>
        /// 重新校验编辑数据记录中不为空的列。
        /// </summary>
        /// <param name="checkView">需要变更校验状态的数据视图。</param>
        private void StoreTable_OnInvalidate(DataView checkView)
        {
            // The list is rebuilt from the configuration on each call, using each entry's key
            // rather than its field value, and it includes FBarcode and FQty.
            List<String> NotNullFields = new List<string>();
            foreach (KeyValuePair<string, Object> item in (IgnoreCaseHashtable)FunctionConfig.GetValueByPath("uiLayout.editorPage"))
            {
                var editorConfig = item.Value as IgnoreCaseHashtable;
                if (editorConfig["isNotNull"] != null && (bool)editorConfig["isNotNull"])
                {
                    NotNullFields.Add(item.Key);
                }//EndIf
            }//EndForeach
            // With no not-null columns configured, the quantity and serial checks below are
            // skipped too.
            if (NotNullFields.Count == 0) return;
            string notNullInfo = Global.GetLangAtClient("Global_BarcodePrintControlBase_NotEmpty");
            #region 需要对业务进行验证的保存Hash
            // Collects the serial numbers seen so far across all rows of this pass, for duplicate
            // detection.
            System.Collections.Hashtable invHash = new System.Collections.Hashtable();
            #endregion
            foreach (DataRowView dataRow in checkView)
            {
                foreach (String fieldName in NotNullFields)
                {
                    var fieldObj = dataRow[fieldName];
                    // A value counts as empty when it is null, DBNull or an empty string;
                    // whitespace counts as filled.
                    if (fieldObj == null || fieldObj == DBNull.Value || fieldObj.Equals(string.Empty))
                    {
                        dataRow.Row.SetColumnError(fieldName, notNullInfo);
                    }
                    else
                    {
                        // Setting an empty error text clears an earlier error on the column, so a
                        // corrected row passes on the next save.
                        dataRow.Row.SetColumnError(fieldName, string.Empty);
                    }//EndIf
                }//Endforeach

                // For these domain numbers the label quantity may not exceed the order quantity,
                // and only the first column pair present is checked. For example, FAuxQty1 = 100
                // and FAuxQty = 120 marks FAuxQty with an error.
                if (labelDomainNum.Equals("260000012") || //采购入库单
                    labelDomainNum.Equals("260000063") || //生产入库单
                    labelDomainNum.Equals("260000390")) //生产入库单(HR_QD)
                {
                    if (checkView.Table.Columns.Contains("FAuxQty") && checkView.Table.Columns.Contains("FAuxQty1"))
                    {
                        var auxQty1 = dataRow.Row.Field<decimal>("FAuxQty1");
                        var auxQty = dataRow.Row.Field<decimal>("FAuxQty");
                        dataRow.Row.SetColumnError("FAuxQty", auxQty1 < auxQty ? "标签数量不允许超订单数量！" : string.Empty);
                    }
                    else
                        if (checkView.Table.Columns.Contains("FREMAINRECEIVEQTY") && checkView.Table.Columns.Contains("FQTY"))
                        {
                            var remainReceiveQty = dataRow.Row.Field<decimal>("FREMAINRECEIVEQTY");
                            var receiveQty = dataRow.Row.Field<decimal>("FQTY");
                            dataRow.Row.SetColumnError("FQTY", remainReceiveQty < receiveQty ? "标签数量不允许超订单数量！" : string.Empty);
                        }
                        else
                            if (checkView.Table.Columns.Contains("FNOSTOCKINQTY") && checkView.Table.Columns.Contains("FQTY"))
                            {
                                var noStockInQty = dataRow.Row.Field<decimal>("FNOSTOCKINQTY");
                                var qty = dataRow.Row.Field<decimal>("FQTY");
                                dataRow.Row.SetColumnError("FQTY", noStockInQty < qty ? "标签数量不允许超订单数量！" : string.Empty);
                            }
                }//EndIf
                if (!string.IsNullOrEmpty(this.BarcodeDomainNum))
                {
                    if (this.BarcodeDomainNum.Equals("260000603") || //公司调拨入库单
                        this.BarcodeDomainNum.Equals("260000584"))	//出库通知单
                    {
                        //保存时验证序列号相关信息
                        DoValidateSerial(dataRow, invHash);
                    }//EndIf
                }//EndIf
            }//Endforeach
        }
        /// <summary>
        /// 加入序列化保存时的验证
        /// </summary>
        /// <param name="editRow"></param>
        void DoValidateSerial(DataRowView editRow, System.Collections.Hashtable invHash)
        {
            // The flag column is compared as text: "True" or "是" means serial numbers are used,
            // "False" or "否" means they are not, and any other text, such as an empty value, skips
            // both branches.
            string serialName = editRow["FItembSerial"].ToString();
            if ("True".Equals(serialName) || "是".Equals(serialName))
            {
                string serialNumber = editRow["FSufcInvSN"].ToString();
                //物料估使用序列号管理
                if (string.IsNullOrEmpty(serialNumber))
                {
                    // These error codes are matched literally by btnSave_ItemClick to choose its
                    // message, so both places must use the same strings.
                    editRow.Row.SetColumnError("FSufcInvSN", "SERIAL_ERROR");
                    editRow.EndEdit();
                    return;
                }
                else
                {
                    editRow.Row.SetColumnError("FSufcInvSN", string.Empty);
                    // The first row with a given serial number is accepted and later rows with the
                    // same number are flagged. Rows holding A, B, A flag only the third.
                    if (invHash.Contains(serialNumber))
                    {
                        editRow.Row.SetColumnError("FSufcInvSN", "SERIAL_EXISTED_ERROR");
                    }
                    else
                    {
                        invHash.Add(serialNumber, serialNumber);
                    }//EndIf
                }
                editRow.EndEdit();
            }
            else if ("False".Equals(serialName) || "否".Equals(serialName))
            {
                if (!string.IsNullOrEmpty(editRow["FSufcInvSN"].ToString()))
                {
                    // The message is shown once for each such row, and the value is then cleared.
                    LtMessageBox.MessageInfo("该物料没有启用序列号,序列号值不进行保留!");
                }//EndIf
                // This write raises ColumnChanged, because neither suppression flag is set during
                // validation.
                editRow["FSufcInvSN"] = "";
                editRow.EndEdit();
            }//EndIf
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container only for an explicit dispose, then lets the base
            // form release the rest.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the toolbar sits on top, and a split container has the grid on the left
        /// and the editor group on the right, with the right panel fixed at a minimum width of 300;
        /// its layout control is refilled at Load.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CreateSerialLabelForm));
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.bar1 = new DevExpress.XtraBars.Bar();
            this.btnSave = new DevExpress.XtraBars.BarButtonItem();
            this.btnDownloadTemplate = new DevExpress.XtraBars.BarButtonItem();
            this.btnImportExcel = new DevExpress.XtraBars.BarButtonItem();
            this.btnCopyLabel = new DevExpress.XtraBars.BarButtonItem();
            this.btnSplitLabel = new DevExpress.XtraBars.BarButtonItem();
            this.btnRemoveSource = new DevExpress.XtraBars.BarButtonItem();
            this.btnCancel = new DevExpress.XtraBars.BarButtonItem();
            this.btnOnlineHelp = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
            this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.gcStore = new DevExpress.XtraGrid.GridControl();
            this.gvStore = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.mainLayout = new DevExpress.XtraLayout.EmptySpaceItem();
            this.dxValidationProvider1 = new DevExpress.XtraEditors.DXErrorProvider.DXValidationProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            this.splitContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcStore)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvStore)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mainLayout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxValidationProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // barManager1
            // 
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar1});
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barButtonItem1,
            this.btnCopyLabel,
            this.btnRemoveSource,
            this.btnSave,
            this.btnImportExcel,
            this.btnCancel,
            this.btnSplitLabel,
            this.btnDownloadTemplate,
            this.btnOnlineHelp});
            this.barManager1.MaxItemId = 9;
            // 
            // bar1
            // 
            this.bar1.BarName = "ToolBar";
            this.bar1.DockCol = 0;
            this.bar1.DockRow = 0;
            this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.btnSave, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.btnDownloadTemplate, "", true, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.btnImportExcel, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.btnCopyLabel, "", true, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.btnSplitLabel, "", true, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.btnRemoveSource, "", true, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.btnCancel, "", true, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.btnOnlineHelp, "", true, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph)});
            this.bar1.OptionsBar.AllowQuickCustomization = false;
            this.bar1.OptionsBar.DisableClose = true;
            this.bar1.OptionsBar.DisableCustomization = true;
            this.bar1.OptionsBar.DrawBorder = false;
            this.bar1.OptionsBar.UseWholeRow = true;
            this.bar1.Text = "ToolBar";
            // 
            // btnSave
            // 
            this.btnSave.Caption = "保存";
            this.btnSave.Glyph = global::Selvirio.UI.Properties.Resources.Img_B_044;
            this.btnSave.Id = 3;
            this.btnSave.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S));
            this.btnSave.LargeGlyph = ((System.Drawing.Image)(resources.GetObject("btnSave.LargeGlyph")));
            this.btnSave.Name = "btnSave";
            // 
            // btnDownloadTemplate
            // 
            this.btnDownloadTemplate.Caption = "下载导入模板";
            this.btnDownloadTemplate.Glyph = global::Selvirio.UI.Properties.Resources.Img_B_006;
            this.btnDownloadTemplate.Id = 7;
            this.btnDownloadTemplate.LargeGlyph = ((System.Drawing.Image)(resources.GetObject("btnDownloadTemplate.LargeGlyph")));
            this.btnDownloadTemplate.Name = "btnDownloadTemplate";
            // 
            // btnImportExcel
            // 
            this.btnImportExcel.Caption = "Excel导入";
            this.btnImportExcel.Glyph = global::Selvirio.UI.Properties.Resources.Img_B_005;
            this.btnImportExcel.Id = 4;
            this.btnImportExcel.ItemShortcut = new DevExpress.XtraBars.BarShortcut(((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) | System.Windows.Forms.Keys.S))));
            this.btnImportExcel.LargeGlyph = ((System.Drawing.Image)(resources.GetObject("btnImportExcel.LargeGlyph")));
            this.btnImportExcel.Name = "btnImportExcel";
            // 
            // btnCopyLabel
            // 
            this.btnCopyLabel.Caption = "复制标签";
            this.btnCopyLabel.Glyph = global::Selvirio.UI.Properties.Resources.Img_B_045;
            this.btnCopyLabel.Id = 1;
            this.btnCopyLabel.LargeGlyph = ((System.Drawing.Image)(resources.GetObject("btnCopyLabel.LargeGlyph")));
            this.btnCopyLabel.Name = "btnCopyLabel";
            // 
            // btnSplitLabel
            // 
            this.btnSplitLabel.Caption = "拆分标签";
            this.btnSplitLabel.Glyph = ((System.Drawing.Image)(resources.GetObject("btnSplitLabel.Glyph")));
            this.btnSplitLabel.Id = 6;
            this.btnSplitLabel.LargeGlyph = ((System.Drawing.Image)(resources.GetObject("btnSplitLabel.LargeGlyph")));
            this.btnSplitLabel.Name = "btnSplitLabel";
            // 
            // btnRemoveSource
            // 
            this.btnRemoveSource.Caption = "移除标签";
            this.btnRemoveSource.Glyph = global::Selvirio.UI.Properties.Resources.Img_B_003;
            this.btnRemoveSource.Id = 2;
            this.btnRemoveSource.LargeGlyph = ((System.Drawing.Image)(resources.GetObject("btnRemoveSource.LargeGlyph")));
            this.btnRemoveSource.Name = "btnRemoveSource";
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
            this.btnOnlineHelp.Id = 8;
            this.btnOnlineHelp.Name = "btnOnlineHelp";
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(784, 31);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 562);
            this.barDockControlBottom.Size = new System.Drawing.Size(784, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 31);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 531);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(784, 31);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 531);
            // 
            // barButtonItem1
            // 
            this.barButtonItem1.Caption = "复制标签";
            this.barButtonItem1.Id = 0;
            this.barButtonItem1.LargeGlyph = ((System.Drawing.Image)(resources.GetObject("barButtonItem1.LargeGlyph")));
            this.barButtonItem1.Name = "barButtonItem1";
            // 
            // splitContainerControl1
            // 
            this.splitContainerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl1.FixedPanel = DevExpress.XtraEditors.SplitFixedPanel.Panel2;
            this.splitContainerControl1.Location = new System.Drawing.Point(0, 31);
            this.splitContainerControl1.Name = "splitContainerControl1";
            this.splitContainerControl1.Panel1.Controls.Add(this.gcStore);
            this.splitContainerControl1.Panel1.Text = "Panel1";
            this.splitContainerControl1.Panel2.Controls.Add(this.groupControl1);
            this.splitContainerControl1.Panel2.MinSize = 300;
            this.splitContainerControl1.Panel2.Text = "Panel2";
            this.splitContainerControl1.Size = new System.Drawing.Size(784, 531);
            this.splitContainerControl1.SplitterPosition = 263;
            this.splitContainerControl1.TabIndex = 4;
            this.splitContainerControl1.Text = "splitContainerControl1";
            // 
            // gcStore
            // 
            this.gcStore.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gcStore.Location = new System.Drawing.Point(3, 0);
            this.gcStore.MainView = this.gvStore;
            this.gcStore.MenuManager = this.barManager1;
            this.gcStore.Name = "gcStore";
            this.gcStore.Size = new System.Drawing.Size(475, 531);
            this.gcStore.TabIndex = 0;
            this.gcStore.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvStore});
            // 
            // gvStore
            // 
            this.gvStore.GridControl = this.gcStore;
            this.gvStore.Name = "gvStore";
            this.gvStore.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gvStore.OptionsSelection.MultiSelect = true;
            this.gvStore.OptionsView.ColumnAutoWidth = false;
            this.gvStore.OptionsView.ShowFooter = true;
            this.gvStore.OptionsView.ShowGroupPanel = false;
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.layoutControl1);
            this.groupControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControl1.Location = new System.Drawing.Point(0, 0);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(300, 531);
            this.groupControl1.TabIndex = 0;
            this.groupControl1.Text = "编辑标签信息";
            // 
            // layoutControl1
            // 
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(2, 22);
            this.layoutControl1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1264, 150, 250, 350);
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.layoutControl1.Size = new System.Drawing.Size(296, 507);
            this.layoutControl1.TabIndex = 1;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.CustomizationFormText = "layoutControlGroup1";
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.mainLayout});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Size = new System.Drawing.Size(296, 507);
            this.layoutControlGroup1.Text = "layoutControlGroup1";
            this.layoutControlGroup1.TextVisible = false;
            // 
            // mainLayout
            // 
            this.mainLayout.AllowHotTrack = false;
            this.mainLayout.CustomizationFormText = "mainLayout";
            this.mainLayout.Location = new System.Drawing.Point(0, 0);
            this.mainLayout.Name = "mainLayout";
            this.mainLayout.Size = new System.Drawing.Size(276, 487);
            this.mainLayout.Text = "mainLayout";
            this.mainLayout.TextSize = new System.Drawing.Size(0, 0);
            // 
            // CreateSerialLabelForm
            // 
            this.Appearance.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(784, 562);
            this.Controls.Add(this.splitContainerControl1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "CreateSerialLabelForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "制作标签";
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcStore)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvStore)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mainLayout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxValidationProvider1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
