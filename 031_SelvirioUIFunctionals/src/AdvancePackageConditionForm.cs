/*
 * Edits a function's packing limits in a grid bound to a four-column DataTable and stores them
 * through the system parameter manager. On Load, outside design mode, LoadCondition reads the
 * saved flag and content, rebuilds the rows through PackageConditionBuilder and marks them
 * unchanged. The OK button runs SaveCondition, which checks every live row into a case-insensitive
 * table keyed by compared field, then writes the flag and that table. The dialog closes with OK
 * only when saving succeeds; otherwise the exception's message is shown and the form stays open.
 * CurrentFunctional must be set before the form loads or saves, since both read its Key.
 */
namespace Selvirio.UI.Functionals
{
    #region Using
    using System;
    using System.Data;
    using System.Windows.Forms;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraGrid;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Grid;
    using Furious.Common;
    using Furious.Data;
    using Selvirio.Business;
    using Selvirio.AppClient;
    using Selvirio.Business.SystemParameter;
    #endregion

    /// <summary>
    /// The packing limits of the package print function (AdvancePackageBarcodeForm's "PackageCondition"): whether
    /// they apply ("UseCondition") and, per compared field of the labels ("ConditionContent"), its caption, its kind
    /// (1 equal to, 2 at most, 3 at most and exactly on submit) and the field of the box row holding the limit.
    /// Saved as the function's system settings, where 001's StandardPackageForm reads them for PackageConditionBuilder.
    /// Written from its caller and that reader.
    /// </summary>
    public class AdvancePackageConditionForm : SelvirioForm
    {
        private readonly CheckEdit chkUseCondition = new CheckEdit { Dock = DockStyle.Top, Text = "启用包装条件" };
        private readonly GridControl gridControl = new GridControl { Dock = DockStyle.Fill };
        private readonly GridView gridView = new GridView();

        public AdvancePackageConditionForm()
        {
            Text = Properties.Resources.AdvancePackageBarcodeForm_PackageCondition;
            Width = 600;
            Height = 400;
            StartPosition = FormStartPosition.CenterParent;
            // The table and its columns exist before the grid's DataSource is set, so the grid
            // binds to all four at once. ValidType is an int so the combo items' integer values 1
            // to 3 match what is stored.
            Conditions = new DataTable("Conditions");
            Conditions.Columns.Add("CompareKey", typeof(string));
            Conditions.Columns.Add("Caption", typeof(string));
            Conditions.Columns.Add("ValidType", typeof(int));
            Conditions.Columns.Add("ValueKey", typeof(string));
            gridControl.MainView = gridView;
            gridView.GridControl = gridControl;
            gridView.OptionsView.ShowGroupPanel = false;
            // The new-item row at the bottom lets the user append limits; rows added there are
            // only checked when saved.
            gridView.OptionsView.NewItemRowPosition = NewItemRowPosition.Bottom;
            var validTypes = new RepositoryItemImageComboBox();
            validTypes.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem("等于", 1));
            validTypes.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem("小于等于", 2));
            validTypes.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem("提交时等于", 3));
            gridView.Columns.Add(new GridColumn { FieldName = "CompareKey", Caption = "标签字段", Visible = true });
            gridView.Columns.Add(new GridColumn { FieldName = "Caption", Caption = "名称", Visible = true });
            gridView.Columns.Add(new GridColumn { FieldName = "ValidType", Caption = "条件", Visible = true, ColumnEdit = validTypes });
            gridView.Columns.Add(new GridColumn { FieldName = "ValueKey", Caption = "箱字段", Visible = true });
            gridControl.DataSource = Conditions;
            // btnOk has no DialogResult of its own, so the click handler decides whether the form
            // closes.
            var btnOk = new SimpleButton { Dock = DockStyle.Right, Text = "确定(&O)" };
            var btnCancel = new SimpleButton { Dock = DockStyle.Right, Text = "取消(&C)", DialogResult = DialogResult.Cancel };
            var bar = new PanelControl { Dock = DockStyle.Bottom, Height = 30 };
            bar.Controls.AddRange(new Control[] { btnOk, btnCancel });
            // Docking is laid out in reverse order of adding, so the bar and the check box take
            // the bottom and top first and the grid, added first, fills what is left.
            Controls.Add(gridControl);
            Controls.Add(chkUseCondition);
            Controls.Add(bar);
            CancelButton = btnCancel;
            btnOk.Click += (sender, e) =>
            {
                try
                {
                    SaveCondition();
                    LtMessageBox.MessageInfo(Properties.Resources.AdvancePackageConditionForm_SaveSuccess);
                    DialogResult = DialogResult.OK;
                }
                catch (Exception ex)
                {
                    LtMessageBox.MessageError(ex.Message);
                }
            };
            // Loading waits for Load so callers can set CurrentFunctional and SettingDataSource
            // after construction; the design-mode check keeps the designer from calling the
            // server.
            Load += (sender, e) => { if (!IsDesignMode) LoadCondition(); };
        }

        /// <summary>The package print function whose settings hold the limits.</summary>
        public FunctionalInfo CurrentFunctional { get; set; }

        /// <summary>The labels' source: a compared field given as one of its fields takes its caption.</summary>
        public SmartSource SettingDataSource { get; set; }

        /// <summary>One row per compared field (CompareKey, Caption, ValidType, ValueKey).</summary>
        public DataTable Conditions { get; private set; }

        public bool UseCondition
        {
            get { return chkUseCondition.Checked; }
            set { chkUseCondition.Checked = value; }
        }

        protected ISystemParameterManager SystemParameterManager
        {
            // A proxy is resolved on each access; LoadCondition and SaveCondition each read this
            // twice.
            get { return ProxyFactory.ResolveProxy<ISystemParameterManager>(); }
        }

        public void LoadCondition()
        {
            Conditions.Clear();
            // The as-cast gives null for a missing or non-boolean value, which the next line turns
            // into false.
            bool? useCondition = SystemParameterManager.GetSystemConfig(CurrentFunctional.Key, "UseCondition") as bool?;
            UseCondition = useCondition.HasValue && useCondition.Value;
            var content = SystemParameterManager.GetSystemConfig(CurrentFunctional.Key, "ConditionContent") as IgnoreCaseHashtable;
            // With no saved content the grid stays empty after the Clear above.
            if (content == null)
                return;
            var builder = new PackageConditionBuilder();
            builder.CreateCondition(content);
            foreach (var condition in builder.Conditions)
                Conditions.Rows.Add(condition.CompareKey, condition.Caption, condition.ValidType, condition.ValueKey);
            // Marking the loaded rows Unchanged means only later edits show as added, modified or
            // deleted.
            Conditions.AcceptChanges();
        }

        /// <summary>
        /// Writes the limits; a row without its field, kind or box field, or a field compared twice, is refused
        /// before anything is saved.
        /// </summary>
        public void SaveCondition()
        {
            var content = new IgnoreCaseHashtable();
            foreach (DataRow row in Conditions.Rows)
            {
                // Deleted rows stay in Rows until changes are accepted, and reading their fields
                // would throw, so they are skipped.
                if (row.RowState == DataRowState.Deleted)
                    continue;
                string compareKey = row["CompareKey"] as string;
                string valueKey = row["ValueKey"] as string;
                // A blank kind becomes 0 and fails the range check: 3 passes, 0 or 4 is refused.
                int validType = row["ValidType"] == DBNull.Value ? 0 : Convert.ToInt32(row["ValidType"]);
                if (string.IsNullOrEmpty(compareKey) || string.IsNullOrEmpty(valueKey) || validType < 1 || validType > 3)
                    throw new ArgumentException("包装条件的标签字段、条件和箱字段不能为空");
                // Keys compare without case, so "Qty" after "QTY" raises the duplicate error.
                if (content.ContainsKey(compareKey))
                    throw new ArgumentException("包装条件的标签字段重复:" + compareKey);
                string caption = row["Caption"] as string;
                // With no caption typed, the source's columns are matched to the compare key
                // without case; the loop does not stop, so the last match wins, and with none the
                // key itself serves as caption below.
                if (string.IsNullOrEmpty(caption) && SettingDataSource != null)
                    foreach (SmartColumn column in SettingDataSource.Columns)
                        if (compareKey.Equals(column.FieldName, StringComparison.InvariantCultureIgnoreCase))
                            caption = column.FieldCaption;
                // Each value is what PackageConditionBuilder.Describe makes of caption, kind and
                // box field; LoadCondition reads it back through the same builder's
                // CreateCondition.
                content[compareKey] = PackageConditionBuilder.Describe(caption ?? compareKey, validType, valueKey);
            }
            // Nothing is written until every row has passed, so a refused row leaves the stored
            // limits as they were; ConditionContent is then replaced as a whole.
            SystemParameterManager.SaveSystemConfig(CurrentFunctional.Key, "UseCondition", UseCondition);
            SystemParameterManager.SaveSystemConfig(CurrentFunctional.Key, "ConditionContent", content);
        }
    }
}
