/*
 * Builds a data-entry dialog for one record of a schema-defined label table. Each schema entity
 * row whose FNumber matches a column of the bound table gets a DevExpress editor bound to
 * dsMaster, placed in a layout that is restored from, and saved back to, the schema's FLayoutFile.
 * On Load the editors are generated first, then RaiseUpdateControlStatus walks the control tree
 * through EnumControls and sets bound editors read-only unless editMode is on. Saving validates
 * required and logic-key fields and checks the store for another record with the same logic-key
 * values; when isAutoCommit is set, it pushes the table's changes through storeCenter and folds
 * the result back in. Closing ends or cancels the current row edit and, in auto-commit edit mode,
 * asks for confirmation while changes remain.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Selvirio.Authentication;
using Selvirio.Business;
using LabelCloud.Business.DataServices;
using Selvirio.Common;
using Selvirio.UI.Utils;
using DevExpress.XtraLayout;
using Microsoft.Practices.Unity;
using Selvirio.Communication;
using System.IO;
using System.Drawing;
using Selvirio.Data;
using Constants = Selvirio.Business.Constants;

namespace Selvirio.UI
{
    /// <summary>
    /// Form whose editors come from schema rows rather than from the designer; InitializeComponent
    /// only creates the buttons, the group and the empty layout shell.
    /// </summary>
    public class BaseLabelDetailForm : SelvirioForm
    {
        /// <summary>
        /// Row id of the schema in T_BaseDataSchema; the second constructor uses it to load
        /// schemaHead and schemaEntiy.
        /// </summary>
        private readonly Guid schemaId;
        /// <summary>
        /// Schema header table; only row 0 is read, for FRowID and the saved FLayoutFile bytes, so
        /// it must hold at least one row.
        /// </summary>
        private readonly DataTable schemaHead;
        /// <summary>
        /// When false, Save is hidden and bound editors are made read-only on Load.
        /// </summary>
        private readonly bool editMode;
        private readonly IQuerySourceStoreCenter storeCenter;
        /// <summary>
        /// Passed with the domain number to storeCenter, both for the duplicate check and for
        /// pushing changes.
        /// </summary>
        private readonly string functionalKey;
        /// <summary>
        /// When false, Save only ends the edit and returns OK, leaving the table's changes for the
        /// caller, and the close prompt is skipped.
        /// </summary>
        private readonly bool isAutoCommit;
        /// <summary>
        /// Field definitions read in DefaultView order; each row supplies FNumber (column name and
        /// caption key), FFieldType, FIsNotNull and FIsLogicKey.
        /// </summary>
        private readonly DataTable schemaEntiy;
        /// <summary>
        /// Binding source whose Current row is edited; its DataSource must be a DataTable or a
        /// DataView.
        /// </summary>
        private readonly BindingSource dsMaster;
        /// <summary>
        /// Last serialized layout bytes: the stored FLayoutFile, the generated default, or the
        /// layout saved after customization.
        /// </summary>
        private byte[] layoutMemo;

        private System.ComponentModel.IContainer components;
        private GroupControl groupControl1;
        private SimpleButton btnDesign;
        private SimpleButton btnCancel;
        private SimpleButton btnSave;
        private LayoutControl mainLayoutControl;
        private LayoutControlGroup mainLayout;
        private DXValidationProvider dxValidationProvider1;
        private DXErrorProvider dxErrorProvider1;
        
        /// <summary>
        /// 当前注册表信息
        /// </summary>
        protected Passport CurrPassport { get { return (Passport)Global.Instance["Passport"]; } }

        /// <summary>
        /// The LabelCloud server's database, where the schema tables are (SelvirioForm's is the older server's).
        /// </summary>
        protected new ISingleDbAccess DbSelvirio { get { return Global.Instance.Container.Resolve<ISingleDbAccess>("ServerObj"); } }

        /// <summary>
        /// Uses schema tables the caller already holds; btnDesign is created by InitializeComponent
        /// and then shown only when the passport's IsAdmin property is true.
        /// </summary>
        public BaseLabelDetailForm(Guid schemaId, DataTable schemaHead, DataTable schemaEntiy, BindingSource dsMaster, bool editMode, IQuerySourceStoreCenter storeCenter, string functionalKey, bool isAutoCommit = true)
        {
            this.schemaId = schemaId;
            this.schemaHead = schemaHead;
            this.schemaEntiy = schemaEntiy;
            this.dsMaster = dsMaster;
            this.editMode = editMode;
            this.storeCenter = storeCenter;
            this.functionalKey = functionalKey;
            this.isAutoCommit = isAutoCommit;
            InitializeComponent();
            Load += new EventHandler(BaseLabelDetailForm_Load);
            FormClosing += new FormClosingEventHandler(BaseLabelDetailForm_FormClosing);

            btnDesign.Visible = CurrPassport.Properties.GetValue<Boolean>("IsAdmin");
        }

        public BaseLabelDetailForm(Guid schemaId, BindingSource dsMaster, bool editMode, IQuerySourceStoreCenter storeCenter, string functionalKey, bool isAutoCommit = true)
        {
            this.schemaId = schemaId;

            // Loads the header and field definitions itself; ordering by FOrder fixes the order in
            // which editors are generated and laid out.
            schemaHead = DbSelvirio.ExecuteTable("SELECT * FROM T_BaseDataSchema WHERE FRowID=@rid", new IgnoreCaseHashtable { { "@rid", schemaId } });
            schemaEntiy = DbSelvirio.ExecuteTable("SELECT * FROM T_BaseDataSchemaEntity WHERE FSchemaID=@rid ORDER BY FOrder", new IgnoreCaseHashtable { { "@rid", schemaId } });

            this.dsMaster = dsMaster;
            this.editMode = editMode;
            this.storeCenter = storeCenter;
            this.functionalKey = functionalKey;
            this.isAutoCommit = isAutoCommit;
            InitializeComponent();
            Load += new EventHandler(BaseLabelDetailForm_Load);
            FormClosing += new FormClosingEventHandler(BaseLabelDetailForm_FormClosing);

            btnDesign.Visible = CurrPassport.Properties.GetValue<Boolean>("IsAdmin");
        }
        /// <summary>
        /// Maps each logic-key FNumber to its editor; a non-empty map turns on the duplicate check,
        /// and every editor in it receives the duplicate error text.
        /// </summary>
        private readonly Dictionary<String, Control> logicFields = new Dictionary<string, Control>();
        /// <summary>
        /// Edit state per grid view, written by SetGridViewEditMode; GridViewKeyUp ignores any view
        /// that has no entry.
        /// </summary>
        private readonly Dictionary<GridView, Boolean> viewEditModeStatus = new Dictionary<GridView, bool>();

        void BaseLabelDetailForm_Load(object sender, EventArgs e)
        {
            // Editors must exist before RaiseUpdateControlStatus walks the control tree, or there
            // would be nothing for it to make read-only.
            OnInitializationEditorLayout();
            btnDesign.Click += new EventHandler(btnDesign_Click);
            btnSave.Click += new EventHandler(btnSave_Click);
            btnCancel.Click += new EventHandler(btnCancel_Click);
            btnSave.Visible = editMode;
            RaiseUpdateControlStatus(UpdateStatus.OnEditMode, editMode, groupControl1);
            dxErrorProvider1.DataSource = dsMaster; 
        }

        private Boolean _runningDesignMode;
        /// <summary>
        /// The setter shows or hides the customization form before storing the flag, so the getter
        /// still reports the old value while that runs.
        /// </summary>
        public Boolean RunningDesignMode
        {
            get
            {
                return _runningDesignMode;
            }
            set
            {
                OnDesignModeChange(value);
                _runningDesignMode = value;
            }
        }

        private void OnDesignModeChange(Boolean designMode)
        {
            if (designMode)
            {
                mainLayoutControl.ShowCustomizationForm();
            }
            else
            {
                mainLayoutControl.HideCustomizationForm();
            }
        }

        void btnDesign_Click(object sender, EventArgs e)
        {
            RunningDesignMode = true;
        }

        /// <summary>
        /// Runs when the customization form is hidden. It serializes the current layout, writes it
        /// into schemaHead and into a freshly read T_BaseDataSchema row, then saves that row.
        /// </summary>
        private void MainLayoutControlHideCustomization(object sender, EventArgs e)
        {
            DataTable dt = DbSelvirio.ExecuteTable("SELECT * FROM T_BaseDataSchema WHERE FRowID=@gid", new IgnoreCaseHashtable { { "@gid", schemaHead.Rows[0].GetValue<Guid>("FRowID") } });
            dt.TableName = "T_BaseDataSchema";

            using (MemoryStream ms = new MemoryStream())
            {
                mainLayoutControl.SaveLayoutToStream(ms);
                ms.Flush();
                layoutMemo = ms.ToArray();

                // Both copies get the same bytes, so this form's header row and the stored schema
                // stay in agreement.
                schemaHead.Rows[0]["FLayoutFile"] = dt.DefaultView[0]["FLayoutFile"] = layoutMemo;
                dt.DefaultView[0].EndEdit();
            }

            // FRowID becomes the key only when the query result carries none.
            if (dt.PrimaryKey.Length == 0)
                dt.PrimaryKey = new DataColumn[] { dt.Columns["FRowID"] };
            DbSelvirio.SaveAndUpdate(dt, "T_BaseDataSchema");

            RunningDesignMode = false;
        }

        void btnSave_Click(object sender, EventArgs e)
        {
            // While IsDesignMode is set, design mode is switched off first, which hides the
            // customization form before any data is saved.
            if (IsDesignMode)
            {
                RunningDesignMode = false;
            }

            dxErrorProvider1.ClearErrors();
            var curCursor = Cursor;
            try
            {
                if (
                    !Global.Instance.Container.Resolve<IConnectionStatusNotify>()
                        .IsConnected)
                {
                    // Without a connection nothing is validated or written, and the dialog stays
                    // open.
                    LtMessageBox.MessageInfo(Global.GetLangAtClient("Global_Common_NetworkException"));
                    return;
                }

                Cursor = Cursors.AppStarting;

                var activeControl = ActiveControl;
                if (activeControl != null) activeControl.Focus();
                if (!dxValidationProvider1.Validate()) return;

                // EndEdit commits the bound row into the table so that GetChanges sees it; a local
                // unique-constraint breach surfaces here as the ConstraintException caught below.
                var view = (DataRowView)dsMaster.Current;
                view.EndEdit();

                var table = view.Row.Table;

                // A table with no change at all closes the dialog as cancelled rather than OK.
                if (table.GetChanges() == null)
                {
                    DialogResult = DialogResult.Cancel;
                    return;
                }

                // A match in the store marks every logic-key editor with the duplicate message and
                // keeps the dialog open.
                if (CheckExitesRecord())
                {
                    foreach (var item in logicFields)
                    {
                        dxErrorProvider1.SetError(item.Value, Global.GetLangAtClient("Global_DocumentBase_RecordExites"));
                    }
                    return;
                }

                // A table without _id gets both id columns added, so the rows returned by the push
                // keep them through the merge below; this flag also chooses the merge branch.
                var orginalValue = table.Columns.Contains("_id");

                if (!orginalValue)
                {
                    table.AddColumn("_id", typeof(string), "");
                    table.AddColumn("__ROWID__", typeof(Guid), "");
                }

                if (isAutoCommit)
                {
                    var changes = table.GetChanges();

                    if (changes == null)
                    {
                        return;
                    }

                    // Only the changed rows are pushed; the returned table is used only when the
                    // ids were missing.
                    var newTable = storeCenter.PushQuerySource(GlobalObject.GetDomainNumber(), functionalKey, changes);

                    // If the ids were present, the local rows are kept and marked unchanged.
                    // Otherwise local edits are rolled back and replaced by the returned rows,
                    // with MissingSchemaAction.Ignore dropping any returned column this table
                    // lacks, and then accepted.
                    if (orginalValue)
                    {
                        table.AcceptChanges();
                    }
                    else
                    {
                        table.RejectChanges();
                        table.Merge(newTable, false, MissingSchemaAction.Ignore);
                        table.AcceptChanges();
                    }
                }

                // OK closes the dialog; FormClosing then ends the edit again, and after an
                // auto-commit the table holds no changes, so no prompt appears.
                DialogResult = DialogResult.OK;
            }
            catch (ConstraintException)
            {
                // The local table's constraint breach is shown the same way as a duplicate found
                // in the store.
                foreach (var item in logicFields)
                {
                    dxErrorProvider1.SetError(item.Value, Global.GetLangAtClient("Global_DocumentBase_RecordExites"));
                }
                return;
            }
            catch (Exception ex)
            {
                // Other failures are logged and shown; DialogResult is not set here, so the dialog
                // remains open.
                Logger.Error(ex);
                LtMessageBox.MessageError(ex.Message);
            }
            finally
            {
                // Restores the cursor on every exit path, including the early returns inside the
                // try.
                Cursor = curCursor;
            }
        }

        /// <summary>
        /// Asks the store for a record with the same logic-key values as the current row; true
        /// means a duplicate exists. Example: logic key FCode = A01 on a new row gives the
        /// condition {FCode: A01}. On a modified row the condition also gets __ROWID__ $ne its own
        /// id, so the row cannot match itself.
        /// </summary>
        private bool CheckExitesRecord()
        {
            // With no logic keys there is nothing to compare.
            if (logicFields.Count == 0) return false;

            var row = ((DataRowView)dsMaster.Current).Row;

            IgnoreCaseHashtable condition = new IgnoreCaseHashtable();
            if (row.RowState == DataRowState.Modified)
            {
                condition.Add("__ROWID__", new IgnoreCaseHashtable
                                               {
                                                   {"$ne", (Guid)row["__ROWID__"]}
                                               });
            }

            foreach (var item in logicFields)
            {
                condition.Add(item.Key, row[item.Key]);
            }

            // A clone of the table gives the query the same columns with no rows; any returned row
            // counts as a duplicate, and a null result counts as none.
            DataTable dt = storeCenter.PullQuerySource(GlobalObject.GetDomainNumber(), functionalKey, row.Table.Clone(), condition, 1);
            return dt != null && dt.Rows.Count != 0;
        }


        void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Ends or discards the pending row edit according to DialogResult. In auto-commit edit
        /// mode, declining the confirmation question cancels the close.
        /// </summary>
        void BaseLabelDetailForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            var activeControl = ActiveControl;
            if (activeControl != null) activeControl.Focus();

            // When not cancelling, if validation fails, closing goes ahead without ending the row edit.
            if (DialogResult != DialogResult.Cancel && !dxValidationProvider1.Validate()) return;

            // Nothing to end when the binding has no current row.
            if (dsMaster.Current == null) return;

            var dataRowView = (DataRowView)dsMaster.Current;

            if (DialogResult == DialogResult.Cancel)
            {
                // Cancel discards only the pending edit of the current row; changes already ended
                // into the table remain and are caught by the prompt below.
                dataRowView.CancelEdit();
            }
            else
            {
                try
                {
                    dataRowView.EndEdit();
                }
                catch (ConstraintException)
                {
                    // A local unique-constraint breach keeps the form open, with the duplicate
                    // message on every logic-key editor.
                    foreach (var item in logicFields)
                    {
                        dxErrorProvider1.SetError(item.Value, Global.GetLangAtClient("Global_DocumentBase_RecordExites"));
                    }
                    e.Cancel = true;
                    return;
                }
            }



            // The prompt appears only in edit mode with auto-commit while the table still has
            // changes.
            if (editMode && dataRowView.Row.Table.GetChanges() != null && isAutoCommit)
            {
                e.Cancel = !LtMessageBox.MessageQuestion(Global.GetLangAtClient("Global_DocumentBase_UndoMessage"));
            }
        }

        /// <summary>
        /// 根据画面作业状态单元控制领域内控件状态
        /// </summary>
        /// <param name="updateStatus"></param>
        /// <param name="editModeValue"></param>
        /// <param name="containerControl"></param>
        public virtual void RaiseUpdateControlStatus(UpdateStatus updateStatus, Boolean editModeValue, Control containerControl)
        {
            // Load calls this with UpdateStatus.OnEditMode over groupControl1, which reaches the
            // generated editors inside mainLayoutControl.
            EnumControls(updateStatus, editModeValue, containerControl, EnumControlOnStatusChange);
        }

        /// <summary>
        /// 遍历枚举器
        /// </summary>
        /// <param name="updateStatus"></param>
        /// <param name="editModeValue"></param>
        /// <param name="childControl"></param>
        /// <param name="findChildControl"></param>
        protected virtual void EnumControlOnStatusChange(UpdateStatus updateStatus, Boolean editModeValue, Control childControl, ref Boolean findChildControl)
        {
            // Editors and grids are handled here and their inner controls are not visited; any
            // other control lets EnumControls descend into its children.
            if (childControl is BaseEdit)
            {
                OnUpdateEditorStatus(updateStatus, editModeValue, (BaseEdit)childControl);
                findChildControl = false;
                return;
            }

            if (childControl is GridControl)
            {
                OnUpdateGridControlStatus(updateStatus, editModeValue, (GridControl)childControl);
                findChildControl = false;
                return;
            }

            findChildControl = true;
        }


        /// <summary>
        /// Unbound editors are left as they are.
        /// </summary>
        public virtual void OnUpdateEditorStatus(UpdateStatus updateStatus, Boolean editModeValue, BaseEdit editor)
        {
            if (editor.DataBindings.Count <= 0) return;

            // The checks are not exclusive: SpinEdit and DateEdit derive from TextEdit in
            // DevExpress, so they match this branch too. This is also where the ReadOnly = true
            // given to String editors during layout is replaced by !editModeValue.
            if (editor is TextEdit)
            {
                ((TextEdit)editor).Properties.ReadOnly = !editModeValue;
            }

            if (editor is CheckEdit)
            {
                ((CheckEdit)editor).Properties.ReadOnly = !editModeValue;
            }

            if (editor is SpinEdit)
            {
                ((SpinEdit)editor).Properties.ReadOnly = !editModeValue;
            }

            if (editor is DateEdit)
            {
                ((DateEdit)editor).Properties.ReadOnly = !editModeValue;
                // In read-only mode the date editor's buttons are removed outright, so no calendar
                // dropdown appears.
                if (!editModeValue)
                {
                    ((DateEdit)editor).Properties.Buttons.Clear();
                }
            }
        }

        public virtual void OnUpdateGridControlStatus(UpdateStatus updateStatus, Boolean editModeValue, GridControl gridControl)
        {
            // Applies the status to each view in the grid's ViewCollection.
            foreach (BaseView view in gridControl.ViewCollection)
                OnUpdateGridViewStatus(updateStatus, editModeValue, view);
        }

        public virtual void OnUpdateGridViewStatus(UpdateStatus updateStatus, Boolean editModeValue, BaseView view)
        {
            if (view is GridView)
            {
                GridView gridView = (GridView)view;
                // KeyUp is hooked only for OnInitialization; Load passes OnEditMode, so grids
                // reached from Load get no Ctrl+Delete handler through this path.
                if (updateStatus == UpdateStatus.OnInitialization)
                {
                    view.KeyUp += GridViewKeyUp;
                }

                foreach (GridColumn column in gridView.Columns)
                    OnUpdateGridColumnStatus(updateStatus, editModeValue, column);


            }
        }

        /// <summary>
        /// Empty hook reached once per grid column; subclasses override it to change column state.
        /// </summary>
        public virtual void OnUpdateGridColumnStatus(UpdateStatus updateStatus, Boolean editModeValue, GridColumn column)
        {

        }

        /// <summary>
        /// GridView控件当编辑与不编辑的时候，对其格中一些行为的处理，以及其他属性的设定
        /// </summary>
        /// <param name="gridView"></param>
        /// <param name="editModeValue"></param>
        protected virtual void SetGridViewEditMode(GridView gridView, Boolean editModeValue)
        {

            // Besides setting appearance and editability, records the view's edit state for
            // GridViewKeyUp; focused cells are highlighted only while editing.
            gridView.OptionsSelection.EnableAppearanceFocusedRow = true;
            gridView.OptionsSelection.EnableAppearanceFocusedCell = editModeValue;
            gridView.OptionsSelection.EnableAppearanceHideSelection = editModeValue;
            gridView.FocusRectStyle = editModeValue ? DrawFocusRectStyle.RowFocus : DrawFocusRectStyle.CellFocus;
            gridView.OptionsView.ColumnAutoWidth = false;
            gridView.OptionsView.ShowGroupPanel = false;
            gridView.OptionsView.ShowFooter = true;
            gridView.OptionsBehavior.Editable = editModeValue;

            if (!viewEditModeStatus.ContainsKey(gridView))
            {
                viewEditModeStatus.Add(gridView, editModeValue);
            }
            else
            {
                viewEditModeStatus[gridView] = editModeValue;
            }
        }

        /// <summary>
        /// Ctrl+Delete deletes the selected rows of a view registered by SetGridViewEditMode, but
        /// only when that view has focus, was last set to edit mode and has a selection.
        /// </summary>
        private void GridViewKeyUp(object sender, KeyEventArgs e)
        {
            GridView gridView = (GridView)sender;
            // only accept gridView in editMode;
            if (!viewEditModeStatus.ContainsKey(gridView)) return;

            if (e.Control == true && e.KeyCode == Keys.Delete)
            {
                // The key is marked handled before the checks, so it is consumed even when no row
                // is deleted.
                e.Handled = true;

                if (!gridView.IsFocusedView) return;

                if (!viewEditModeStatus[gridView]) return;

                if (gridView.SelectedRowsCount <= 0) return;

                gridView.DeleteSelectedRows();
            }
        }

        /// <summary>
        /// Depth-first walk over control.Controls; the handler may clear findChildControl to skip a
        /// control's children, and with a null handler every descendant is visited.
        /// </summary>
        protected void EnumControls(UpdateStatus updateStatus, Boolean editModeValue, Control control, EnumControlHandler handler)
        {
            foreach (Control dest in control.Controls)
            {
                Boolean findChildControl = true;

                if (handler != null)
                {
                    handler(updateStatus, editModeValue, dest, ref findChildControl);
                }

                if (findChildControl)
                {
                    EnumControls(updateStatus, editModeValue, dest, handler);
                }
            }
        }

        private void OnInitializationEditorLayout()
        {
            // Rebuilds mainLayout from the field definitions between BeginUpdate and EndUpdate.
            mainLayout.BeginUpdate();

            mainLayout.Clear();

            // One shared not-blank rule serves every required and logic-key editor.
            ConditionValidationRule conditionValidationRule = new ConditionValidationRule
            {
                ConditionOperator = ConditionOperator.IsNotBlank,
                ErrorText = Global.GetLangAtClient("Global_RegDomainForm_Error_NotEmpty"),
            };

            // More than 150 schema rows splits the editors into untitled child groups. The test
            // counts rows that are skipped later, so 160 rows with 15 skipped still produce one
            // group of 145 editors.
            var fieldOverflow = schemaEntiy.DefaultView.Count > 150;

            LayoutControlGroup childGroup = null;
            // Any DataSource other than DataTable or DataView fails this cast.
            var dataTable = dsMaster.DataSource is DataTable ? (DataTable)dsMaster.DataSource : ((DataView)dsMaster.DataSource).Table;
            int fieldCount = 0;

            foreach (DataRowView view in schemaEntiy.DefaultView)
            {
                var FNumber = view["FNumber"].ToString();

                // Schema fields with no matching column get no editor.
                if (!dataTable.Columns.Contains(FNumber)) continue;

                // FNumber doubles as the language key for the caption.
                var fieldName = Global.GetLangAtClient(FNumber);
                var fieldType = (LabelFieldType)(Int32)view["FFieldType"];

                Control editor;
                switch (fieldType)
                {
                    // Bignumber and Image fields get no editor.
                    case LabelFieldType.Bignumber:
                        continue;
                    case LabelFieldType.Image:
                        continue;
                    case LabelFieldType.Boolean:
                        editor = new CheckEdit();
                        ((CheckEdit)editor).Properties.AllowGrayed = false;
                        ((CheckEdit)editor).Text = fieldName;
                        ((CheckEdit)editor).Properties.NullStyle = StyleIndeterminate.Unchecked;
                        ((CheckEdit)editor).Properties.ValueChecked = true;
                        ((CheckEdit)editor).Properties.ValueUnchecked = false;
                        editor.DataBindings.Add("EditValue", dsMaster, FNumber);
                        break;
                    case LabelFieldType.String:
                        editor = new TextEdit();
                        ((TextEdit)editor).Properties.ReadOnly = true;
                        ((TextEdit)editor).Properties.MaxLength = Constants.Val_StringValueMaxLength;
                        editor.DataBindings.Add("EditValue", dsMaster, FNumber);
                        break;
                    case LabelFieldType.Integer:
                    case LabelFieldType.Decimal:
                        editor = new SpinEdit();
                        editor.DataBindings.Add("EditValue", dsMaster, FNumber);
                        break;
                    case LabelFieldType.Date:
                        editor = new DateEdit();
                        ((DateEdit)editor).Properties.EditFormat.FormatType = FormatType.DateTime;
                        ((DateEdit)editor).Properties.EditFormat.FormatString = "yyyy-MM-dd";
                        ((DateEdit)editor).Properties.DisplayFormat.FormatType = FormatType.DateTime;
                        ((DateEdit)editor).Properties.DisplayFormat.FormatString = "yyyy-MM-dd";
                        ((DateEdit)editor).Properties.EditMask = "yyyy-MM-dd";
                        editor.DataBindings.Add("EditValue", dsMaster, FNumber);
                        break;
                    case LabelFieldType.Time:
                        editor = new TimeEdit();
                        editor.DataBindings.Add("EditValue", dsMaster, FNumber);
                        break;
                    case LabelFieldType.DateTime:
                        editor = new DateEdit();
                        ((DateEdit)editor).Properties.EditFormat.FormatType = FormatType.DateTime;
                        ((DateEdit)editor).Properties.EditFormat.FormatString = "yyyy-MM-dd HH:mm:ss";
                        ((DateEdit)editor).Properties.DisplayFormat.FormatType = FormatType.DateTime;
                        ((DateEdit)editor).Properties.DisplayFormat.FormatString = "yyyy-MM-dd HH:mm:ss";
                        ((DateEdit)editor).Properties.EditMask = "yyyy-MM-dd HH:mm:ss";
                        editor.DataBindings.Add("EditValue", dsMaster, FNumber);
                        break;
                    case LabelFieldType.Memo:
                        editor = new MemoEdit();
                        ((MemoEdit)editor).Properties.MaxLength = Constants.Val_MemoValueMaxLength;
                        editor.DataBindings.Add("EditValue", dsMaster, FNumber);
                        break;
                    case LabelFieldType.File:
                        editor = new ButtonEdit();
                        editor.DataBindings.Add("EditValue", dsMaster, FNumber);
                        AttachmentHelper.InitAttachmentControl((ButtonEdit)editor, readOnly: true, editMode: editMode, displayMode: editMode);
                        break;
                    default:
                        // An FFieldType outside the handled cases stops the whole layout build.
                        throw new ArgumentOutOfRangeException();
                }

                editor.Name = string.Format("ctl{0}", FNumber);

                LayoutControlItem layoutControlItem;
                if (fieldOverflow)
                {
                    // fieldCount counts only placed editors. With 320 of them, new groups start at
                    // counts 0, 150 and 300, giving groups of 150, 150 and 20.
                    if (fieldCount % 150 == 0 || childGroup == null)
                    {
                        var @group = new LayoutControlGroup { Text = string.Empty };
                        childGroup = @group;
                        mainLayout.AddItem(childGroup);
                    }
                    fieldCount++;
                    layoutControlItem = childGroup.AddItem(fieldName);
                }
                else
                {
                    layoutControlItem = mainLayout.AddItem(fieldName);
                }

                if (view.GetValue<Boolean>("FIsNotNull"))
                {
                    dxValidationProvider1.SetValidationRule(editor, conditionValidationRule);
                    layoutControlItem.AppearanceItemCaption.ForeColor = Color.Blue;
                }

                // Logic-key fields also get the not-blank rule, and their red caption overrides
                // the blue one; a repeated FNumber among logic keys makes the dictionary Add
                // throw.
                if (view.GetValue<Boolean>("FIsLogicKey"))
                {
                    dxValidationProvider1.SetValidationRule(editor, conditionValidationRule);
                    layoutControlItem.AppearanceItemCaption.ForeColor = Color.Red;
                    logicFields.Add(FNumber, editor);
                }

                layoutControlItem.Control = editor;
            }

            // SetDefaultLayout records the generated arrangement before the stored bytes are
            // restored over it.
            if (schemaHead.Rows[0]["FLayoutFile"] != DBNull.Value)
            {
                
                layoutMemo = (Byte[])schemaHead.Rows[0]["FLayoutFile"];
                mainLayoutControl.SetDefaultLayout();
                mainLayoutControl.RestoreLayoutFromStream(new MemoryStream(layoutMemo));
            }
            else
            {
                // Without a stored layout, the generated one is serialized, so layoutMemo is
                // filled after loading either way.
                using (MemoryStream ms = new MemoryStream())
                {
                    mainLayoutControl.SetDefaultLayout();
                    mainLayoutControl.SaveLayoutToStream(ms);
                    ms.Flush();
                    layoutMemo = ms.ToArray();
                }
            }

            // Attached after the layout is built; from then on, closing customization stores the
            // layout in T_BaseDataSchema.
            mainLayoutControl.HideCustomization += MainLayoutControlHideCustomization;

            mainLayout.EndUpdate();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components owns the validation and error providers created in InitializeComponent.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the fixed shell; mainLayout is cleared and refilled at Load.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.groupControl1 = new GroupControl();
            this.mainLayoutControl = new LayoutControl();
            this.mainLayout = new LayoutControlGroup();
            this.btnDesign = new SimpleButton();
            this.btnCancel = new SimpleButton();
            this.btnSave = new SimpleButton();
            this.dxValidationProvider1 = new DXValidationProvider(this.components);
            this.dxErrorProvider1 = new DXErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mainLayoutControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mainLayout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxValidationProvider1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // groupControl1
            // 
            this.groupControl1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.groupControl1.Controls.Add(this.mainLayoutControl);
            this.groupControl1.Location = new Point(10, 10);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new Size(762, 502);
            this.groupControl1.TabIndex = 0;
            this.groupControl1.Text = "标签信息区";
            // 
            // mainLayoutControl
            // 
            this.mainLayoutControl.Dock = DockStyle.Fill;
            this.mainLayoutControl.Location = new Point(2, 22);
            this.mainLayoutControl.Name = "mainLayoutControl";
            this.mainLayoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle(352, 273, 728, 638);
            this.mainLayoutControl.OptionsCustomizationForm.ShowLoadButton = false;
            this.mainLayoutControl.OptionsCustomizationForm.ShowPropertyGrid = true;
            this.mainLayoutControl.OptionsCustomizationForm.ShowRedoButton = false;
            this.mainLayoutControl.OptionsCustomizationForm.ShowSaveButton = false;
            this.mainLayoutControl.OptionsCustomizationForm.ShowUndoButton = false;
            this.mainLayoutControl.Root = this.mainLayout;
            this.mainLayoutControl.Size = new Size(758, 478);
            this.mainLayoutControl.TabIndex = 1;
            this.mainLayoutControl.Text = "mainLayoutControl";
            // 
            // mainLayout
            // 
            this.mainLayout.CustomizationFormText = "mainLayout";
            this.mainLayout.EnableIndentsWithoutBorders = DefaultBoolean.True;
            this.mainLayout.GroupBordersVisible = false;
            this.mainLayout.Location = new Point(0, 0);
            this.mainLayout.Name = "Root";
            this.mainLayout.Size = new Size(758, 478);
            this.mainLayout.Text = "Root";
            this.mainLayout.TextVisible = false;
            // 
            // btnDesign
            // 
            this.btnDesign.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnDesign.Location = new Point(13, 527);
            this.btnDesign.Name = "btnDesign";
            this.btnDesign.Size = new Size(80, 24);
            this.btnDesign.TabIndex = 1;
            this.btnDesign.Text = "编辑布局";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.Location = new Point(692, 527);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(80, 24);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "关闭(&C)";
            // 
            // btnSave
            // 
            this.btnSave.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnSave.Location = new Point(606, 527);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(80, 24);
            this.btnSave.TabIndex = 3;
            this.btnSave.Text = "保存(&S)";
            // 
            // dxErrorProvider1
            // 
            this.dxErrorProvider1.ContainerControl = this;
            // 
            // BaseLabelDetailForm
            // 
            this.Appearance.Font = new Font("微软雅黑", 9F);
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new Size(784, 562);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnDesign);
            this.Controls.Add(this.groupControl1);
            this.Name = "BaseLabelDetailForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "普通标签详情";
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mainLayoutControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mainLayout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxValidationProvider1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
