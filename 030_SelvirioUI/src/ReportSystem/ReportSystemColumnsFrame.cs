/*
 * Lets the user choose which result columns of a report script are shown, and edit their captions
 * and display format. RefrushColumns runs the script stored in ConfigSource's current row, with
 * each parameter listed in ParamSource set to DBNull. It then lists in the left box every result
 * column not already in ColumnSource, while the grid on the right is bound to ColumnSource. The
 * add and remove buttons move entries between the box and ColumnSource, and the arrow buttons swap
 * the FOrder values of neighbouring rows. currentTable is filled only by RefrushColumns and is
 * read by both remove handlers, so removing depends on a refresh having run.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using Furious.Common;
using Selvirio.Business;

namespace Selvirio.UI.ReportSystem
{
    /// <summary>
    /// 报表数据列管理界面
    /// </summary>
    public partial class ReportSystemColumnsFrame : ReportSystemFrameBase
    {
        //当前字段列表中的数据表对象
        private DataTable currentTable;
        /// <summary>
        /// 报表数据列管理界面
        /// </summary>
        public ReportSystemColumnsFrame()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 刷新列
        /// </summary>
        private void RefrushColumns()
        {
            // Any failure in the query or the binding is shown as an error message instead of
            // propagating, so the lists can be left partly filled.
            try
            {
                //清理原有字段
                ilbcUnSelectedColumns.Items.Clear();
                // The image lists are reassigned on every refresh so that the indexes from
                // GetImageIndex resolve in both the box and the grid editor.
                ilbcUnSelectedColumns.ImageList = Images;
                ilbcColumn.SmallImages = Images;

                //绑定已经选择的字段
                gcSelectColumns.DataSource = ColumnSource;

                //获取需要数据库分析的脚本
                string script = ConfigSource.CurrentRowView["FScript"].ToString();
                // With no script, the grid stays bound but the left box stays empty and
                // currentTable keeps its previous value.
                if (String.IsNullOrEmpty(script))
                { return; }
                //获取当前定义的字段列表

                var param = new IgnoreCaseHashtable();
                // Parameters are passed as DBNull because only the shape of the result, its
                // columns, is used here.
                foreach (DataRowView row in ParamSource.CurrentView)
                {
                    param[row["FParamName"].ToString()] = DBNull.Value;
                }
                currentTable = DbInstance.ExecuteTable(script, param);
                //绑定未选择的字段
                foreach (DataColumn column in currentTable.Columns)
                {

                    IgnoreCaseHashtable data = new IgnoreCaseHashtable();
                    data["_Column"] = column;
                    data["FColumnName"] = column.ColumnName;


                    // The Handler lambda maps the record to its FColumnName value, which the add
                    // handlers read back through record.ToString().
                    RecordInfo record = new RecordInfo(data) { Handler = (x) => { return x["FColumnName"].ToString(); } };
                    // Every result column, selected or not, gets an item in the grid's combo
                    // editor, so FColumnName cells show with the column icon.
                    ilbcColumn.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(column.ColumnName, column.ColumnName, GetImageIndex("Column")));
                    // Find returns a negative position when no selected row has this name. For
                    // example, if the script returns A, B and C and ColumnSource holds B, the box
                    // shows A and C.
                    int position = ColumnSource.Find("FColumnName", column.ColumnName);
                    if (position < 0)
                    {
                        ilbcUnSelectedColumns.Items.Add(record, GetImageIndex("Column"));
                    }
                }
                gvSelectColumns.BestFitColumns();
            }
            catch (Exception ex)
            {
                LtMessageBox.MessageError(ex.Message);
            }
        }
        /// <summary>
        /// 编辑值发生变化
        /// </summary>
        public override void UpdateEditorValues(object currentObject)
        {
            base.UpdateEditorValues(currentObject);
            // Rebuilds both lists whenever the edited object changes, so they match the new script
            // and parameters.
            RefrushColumns();
        }

        /// <summary>
        /// 当初始化引发
        /// </summary>
        protected override void OnInitialization()
        {

            base.OnInitialization();
            btnAdd.Click += new EventHandler(BtnAddClick);
            btnRemove.Click += new EventHandler(BtnRemoveClick);
            foreach (GridColumn column in gvSelectColumns.Columns)
            {
                // Each grid column's real editor is hooked, so an edit in any caption or format
                // cell is posted and rebuilds the actions.
                column.RealColumnEdit.Modified += new EventHandler(RealColumnEditModified);
            }
            btnAddAll.Click += new EventHandler(BtnAddAllClick);
            btnRemoveAll.Click += new EventHandler(BtnRemoveAllClick);

            btnUp.Click += new EventHandler(BtnUpClick);
            btnDown.Click += new EventHandler(BtnDownClick);

        }

        private void BtnDownClick(object sender, EventArgs e)
        {
            // The last row, or an empty grid, has no row below it. The swap exchanges the FOrder
            // values: if the current row has 3 and the next row has 4, they end with 4 and 3.
            if (ColumnSource.Position >= ColumnSource.Count - 1) { return; }
            DataRowView upRow = ColumnSource.CurrentRowView;
            // Despite the names, upRow is the focused row and currentRow is its neighbour.
            DataRowView currentRow = ColumnSource.CurrentView[ColumnSource.Position + 1];
            object upValue = currentRow["FOrder"];

            currentRow["FOrder"] = ColumnSource.CurrentRowView["FOrder"];
            currentRow.EndEdit();

            upRow["FOrder"] = upValue;
            upRow.EndEdit();
            
            FrameContainer.ReBuildActions();

        }

        private void BtnUpClick(object sender, EventArgs e)
        {
            // Position 0 has no row above, and -1 means the grid is empty.
            if (ColumnSource.Position < 1)
            { return; }
            DataRowView upRow = ColumnSource.CurrentRowView;
            DataRowView currentRow = ColumnSource.CurrentView[ColumnSource.Position - 1];
            object upValue = currentRow["FOrder"];
            currentRow["FOrder"] = ColumnSource.CurrentRowView["FOrder"];
            currentRow.EndEdit();
            upRow["FOrder"] = upValue;
            upRow.EndEdit();
            
            FrameContainer.ReBuildActions();
        }

        private void BtnRemoveAllClick(object sender, EventArgs e)
        {
            // Deletes the focused row until none is left. A saved column that the script no longer
            // returns gives null from the Columns indexer, so it is dropped without going back
            // into the box.
            while (ColumnSource.CurrentRowView != null)
            {
                DataColumn column = currentTable.Columns[ColumnSource.CurrentRowView["FColumnName"].ToString()];
                if (column != null)
                {
                    RecordInfo record = new RecordInfo();
                    record.Record["_Column"] = column;
                    record.Record["FColumnName"] = column.ColumnName;
                    record.Handler = (x) => { return x["FColumnName"].ToString(); };
                    // The restored item becomes the selection, so a following ">" click re-adds
                    // it.
                    ilbcUnSelectedColumns.SelectedIndex = ilbcUnSelectedColumns.Items.Add(record, GetImageIndex("Column"));

                }
                ColumnSource.CurrentRowView.Delete();
            }
            gvSelectColumns.BestFitColumns();
            
            FrameContainer.ReBuildActions();

        }

        private void BtnAddAllClick(object sender, EventArgs e)
        {
            // The box is cleared only after the loop, because removing items during the foreach
            // would break the enumeration.
            foreach (DevExpress.XtraEditors.Controls.ImageListBoxItem item in ilbcUnSelectedColumns.Items)
            {
                RecordInfo record = (RecordInfo)item.Value;
                DataRowView newRow = ColumnSource.AddNew();
                newRow["FColumnName"] = record.ToString();
                newRow["FChtName"] = record.ToString();
                newRow["FChsName"] = record.ToString();
                newRow["FEnName"] = record.ToString();
                newRow["FOrder"] = CommonHelper.GetNextOrder(ColumnSource);
                newRow.EndEdit();
            }
            ilbcUnSelectedColumns.Items.Clear();
            gvSelectColumns.BestFitColumns();
            
            FrameContainer.ReBuildActions();
        }

        private void RealColumnEditModified(object sender, EventArgs e)
        {
            if (!CanRaiseEditorValueChangedEvent) { return; }
            // PostEditor pushes the pending cell value into ColumnSource before the actions are
            // rebuilt, so HasChanged already sees the edit.
            gvSelectColumns.PostEditor();
            FrameContainer.ReBuildActions();
        }

        private void BtnRemoveClick(object sender, EventArgs e)
        {
            // An empty grid has nothing to remove.
            if (ColumnSource.CurrentRowView == null) { return; }
            DataColumn column = currentTable.Columns[ColumnSource.CurrentRowView["FColumnName"].ToString()];
            if (column != null)
            {
                RecordInfo record = new RecordInfo();
                record.Record["_Column"] = column;
                record.Record["FColumnName"] = column.ColumnName;
                record.Handler = (x) => { return x["FColumnName"].ToString(); };
                ilbcUnSelectedColumns.SelectedIndex = ilbcUnSelectedColumns.Items.Add(record, GetImageIndex("Column"));
            }
            ColumnSource.CurrentRowView.Delete();
            gvSelectColumns.BestFitColumns();
            FrameContainer.ReBuildActions();
        }


        /// <summary>
        /// 检查数据是否发生变化
        /// </summary>
        public override bool HasChanged
        {
            get
            {
                // Unsaved column edits count as changes alongside those of the base frame.
                return base.HasChanged || ColumnSource.HasChanged;
            }
        }

        private void BtnAddClick(object sender, EventArgs e)
        {
            // Without a selected item there is no column to add.
            if (ilbcUnSelectedColumns.SelectedValue == null) { return; }
            RecordInfo record = (RecordInfo)ilbcUnSelectedColumns.SelectedValue;
            DataRowView newRow = ColumnSource.AddNew();
            newRow["FColumnName"] = record.ToString();
            newRow["FChtName"] = record.ToString();
            newRow["FChsName"] = record.ToString();
            newRow["FEnName"] = record.ToString();
            newRow["FOrder"] = CommonHelper.GetNextOrder(ColumnSource);
            newRow.EndEdit();
            gvSelectColumns.BestFitColumns();
            // SelectedIndex still points at the item that was just copied, since the box has not
            // changed yet.
            ilbcUnSelectedColumns.Items.RemoveAt(ilbcUnSelectedColumns.SelectedIndex);
            FrameContainer.ReBuildActions();
            
        }
        /// <summary>
        /// 取消变化
        /// </summary>
        public override void CancelChanges()
        {
            base.CancelChanges();
            // After the base discards its edits, the refresh makes the box match the restored
            // ColumnSource again.
            RefrushColumns();
        }

    }
}
