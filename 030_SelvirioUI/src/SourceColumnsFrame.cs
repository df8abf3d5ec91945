/*
 * Lets the user pick which metadata columns of the linked source appear, by moving them between a
 * left list of unselected columns and a grid bound to ColumnSource. RefrushColumns loads the
 * source's columns into columnTable, fills the grid's lookup editor with all of them and puts in
 * the left list only those that no ColumnSource row links to. The button handlers add or delete
 * ColumnSource rows and move the matching RecordInfo between the two controls, while the up and
 * down handlers swap FDisplayOrder with a neighbouring row. Every change ends with
 * FrameContainer.ReBuildActions.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using Furious.Common;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors;
using Selvirio.Business;

namespace Selvirio.UI
{
    public partial class SourceColumnsFrame : SmartSourceBaseFrame
    {
        /// <summary>
        /// 数据源字段集
        /// </summary>
        private DataTable columnTable;

        public SourceColumnsFrame()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Formats a record as its local name followed by FColumnName in square brackets; it is
        /// assigned to every RecordInfo built here, so the left list and the grid lookup show the
        /// same text.
        /// </summary>
        private RecordInfoTitleHandler handler;
        /// <summary>
        /// Pending edits in ColumnSource count as changes too, so editing only the column rows
        /// still marks the frame as changed.
        /// </summary>
        public override bool HasChanged
        {
            get
            {
                return base.HasChanged || ColumnSource.HasChanged;
            }
        }

        /// <summary>
        /// The lists are rebuilt after the base has loaded the new object, because the columns
        /// queried depend on the current row's FLinkSourceID and FOwnerID.
        /// </summary>
        public override void UpdateEditorValues(object currentObject)
        {
            base.UpdateEditorValues(currentObject);
            RefrushColumns();
        }

        /// <summary>
        /// Rebuilding after the base has reverted keeps the left list consistent with the restored
        /// ColumnSource rows.
        /// </summary>
        public override void CancelChanges()
        {
            base.CancelChanges();
            RefrushColumns();
        }

        protected override void OnInitialization()
        {
            base.OnInitialization();
            handler = delegate(IgnoreCaseHashtable rec)
            {
                return string.Format("{0}[{1}]", CommonHelper.GetLocalName(rec), rec["FColumnName"]);
            };
            // The handlers below work on ColumnSource.Position and CurrentRowView rather than on
            // the grid directly.
            gcSelectColumns.DataSource = ColumnSource;
            btnCleanColumns.Click += BtnCleanColumnsClick;
            btnAdd.Click += BtnAddClick;
            btnRemove.Click += BtnRemoveClick;
            btnAddAll.Click += BtnAddAllClick;
            btnRemoveAll.Click += BtnRemoveAllClick;
            btnUp.Click += BtnUpClick;
            btnDown.Click += BtnDownClick;
            // Each column's real editor gets the Modified handler, so an in-cell edit is posted
            // and triggers ReBuildActions at once.
            foreach (DevExpress.XtraGrid.Columns.GridColumn column in gvSelectColumns.Columns)
            {
                column.RealColumnEdit.Modified += RealColumnEditModified;
            }
        }

        /// <summary>
        /// 处理下移按钮
        /// </summary>
        private void BtnDownClick(object sender, EventArgs e)
        {
            // Swaps FDisplayOrder with the next row, e.g. orders 3 and 4 become 4 and 3; the
            // neighbour's old value is held in display before it is overwritten. There is nothing
            // to swap with at the last position.
            if (ColumnSource.Position >= ColumnSource.Count - 1) return;
            DataRowView row = ColumnSource.CurrentRowView;
            DataRowView row1 = ColumnSource.CurrentView[ColumnSource.Position + 1];
            object display = row1["FDisplayOrder"];
            row1["FDisplayOrder"] = ColumnSource.CurrentRowView["FDisplayOrder"];
            row1.EndEdit();
            row["FDisplayOrder"] = display;
            row.EndEdit();
            FrameContainer.ReBuildActions();
        }

        /// <summary>
        /// 处理上移按钮
        /// </summary>
        private void BtnUpClick(object sender, EventArgs e)
        {
            // Mirror of the down handler, swapping with the previous row; position 0 has no
            // previous row.
            if (ColumnSource.Position < 1) return;
            DataRowView row = ColumnSource.CurrentRowView;
            DataRowView row1 = ColumnSource.CurrentView[ColumnSource.Position - 1];
            object display = row1["FDisplayOrder"];
            row1["FDisplayOrder"] = ColumnSource.CurrentRowView["FDisplayOrder"];
            row1.EndEdit();
            row["FDisplayOrder"] = display;
            row.EndEdit();
            FrameContainer.ReBuildActions();
        }

        /// <summary>
        /// 处理移除全部按钮
        /// </summary>
        private void BtnRemoveAllClick(object sender, EventArgs e)
        {
            // The loop depends on Delete moving the current row on, and ends when no current row
            // is left. A deleted column returns to the left list only if its FRowID is still in
            // columnTable; otherwise it is simply dropped.
            while (ColumnSource.CurrentRowView != null)
            {
                object id = ColumnSource.CurrentRowView["FLinkColumnID"];
                ColumnSource.CurrentRowView.Delete();
                DataRow[] rowes = columnTable.Select(string.Format("FRowID='{0}'", id));
                if (rowes.Length > 0)
                {
                    RecordInfo info = new RecordInfo(rowes[0]);
                    info.Handler = handler;
                    ilbcUnSelectColumns.SelectedIndex = ilbcUnSelectColumns.Items.Add(info, GetImage("Column"));
                }
            }
            gvSelectColumns.BestFitColumns();
            FrameContainer.ReBuildActions();
        }

        /// <summary>
        /// 处理添加全部按钮
        /// </summary>
        private void BtnAddAllClick(object sender, EventArgs e)
        {
            // Each remaining left-list item becomes a new ColumnSource row with the next display
            // order. The list is cleared only after the loop, so the collection being enumerated
            // is not changed during it.
            foreach(ImageListBoxItem item in ilbcUnSelectColumns.Items)
            {
                RecordInfo info = (RecordInfo)item.Value;
                DataRowView row = ColumnSource.AddNew();
                row["FIsDisplayColumn"] = true;
                row["FDisplayOrder"] = CommonHelper.GetNextOrder(ColumnSource, "FDisplayOrder");
                row["FOwnerID"] = info["FOwnerID"];
                row["FLinkColumnID"] = info["FRowID"];
                row["FChsName"] = info["FChsName"];
                row["FChtName"] = info["FChtName"];
                row["FEnName"] = info["FEnName"];
                row.EndEdit();
            }

            ilbcUnSelectColumns.Items.Clear();
            gvSelectColumns.BestFitColumns();
            FrameContainer.ReBuildActions();
        }

        /// <summary>
        /// 处理移除按钮
        /// </summary>
        private void BtnRemoveClick(object sender, EventArgs e)
        {
            // The link id is read before Delete so it can be looked up in columnTable afterwards.
            if (ColumnSource.CurrentRowView == null) return;
            object id = ColumnSource.CurrentRowView["FLinkColumnID"];
            ColumnSource.CurrentRowView.Delete();
            DataRow[] rowes = columnTable.Select(string.Format("FRowID='{0}'", id));

            // The returned column is selected in the left list; a column no longer in the metadata
            // just disappears.
            if (rowes.Length > 0)
            {
                RecordInfo info = new RecordInfo(rowes[0]);
                info.Handler = handler;
                ilbcUnSelectColumns.SelectedIndex = ilbcUnSelectColumns.Items.Add(info, GetImage("Column"));
            }

            FrameContainer.ReBuildActions();
        }

        /// <summary>
        /// 处理添加按钮
        /// </summary>
        private void BtnAddClick(object sender, EventArgs e)
        {
            if (ilbcUnSelectColumns.SelectedValue == null) return;
            RecordInfo info = (RecordInfo)ilbcUnSelectColumns.SelectedValue;
            DataRowView row = ColumnSource.AddNew();
            row["FIsDisplayColumn"] = true;
            row["FDisplayOrder"] = CommonHelper.GetNextOrder(ColumnSource, "FDisplayOrder");
            row["FOwnerID"] = info["FOwnerID"];
            row["FLinkColumnID"] = info["FRowID"];
            row["FChsName"] = info["FChsName"];
            row["FChtName"] = info["FChtName"];
            row["FEnName"] = info["FEnName"];
            // FIsPrimary is set to false only when the new row left it null; the add-all handler
            // does not set it.
            if (row["FIsPrimary"] == DBNull.Value)
            {
                row["FIsPrimary"] = false;
            }
            row.EndEdit();
            ilbcUnSelectColumns.Items.RemoveAt(ilbcUnSelectColumns.SelectedIndex);
            gvSelectColumns.BestFitColumns();
            FrameContainer.ReBuildActions();
        }

        /// <summary>
        /// 处理清除已失效的列按钮
        /// </summary>
        private void BtnCleanColumnsClick(object sender, EventArgs e)
        {
            // A row is stale when its FLinkColumnID matches no FRowID in columnTable. Stale rows
            // are collected first and deleted afterwards, so the view is not altered while it is
            // being enumerated.
            List<DataRowView> removes = new List<DataRowView>();
            foreach(DataRowView row in ColumnSource.CurrentView)
            {
                if (columnTable.Select(string.Format("FRowID='{0}'", row["FLinkColumnID"])).Length == 0)
                {
                    removes.Add(row);
                }
            }
            foreach(DataRowView row in removes)
            {
                row.Delete();
            }
            FrameContainer.ReBuildActions();
        }

        /// <summary>
        /// 刷新数据列控件
        /// </summary>
        private void RefrushColumns()
        {
            // Both item lists are cleared first so that repeated refreshes do not add duplicates.
            ilbcColumn.Items.Clear();
            ilbcColumn.SmallImages = Images;
            ilbcUnSelectColumns.ImageList = Images;
            ilbcUnSelectColumns.Items.Clear();
            string str = CommonHelper.GetSupportOwnerFilter(ErpSource.CurrentTable, (Guid)CurrentRow["FOwnerID"], "FOwnerID");
            // Only columns of the table named by FLinkSourceID that pass the owner filter are
            // loaded, ordered by FOrder.
            columnTable = DbSelvirio.ExecuteTable(string.Format("Select * From V_MetadataColumn Where FTableID = '{0}' AND ({1}) Order by FOrder", CurrentRow["FLinkSourceID"], str));
            foreach(DataRow metadata in columnTable.Rows)
            {
                RecordInfo info = new RecordInfo(metadata);
                info.Handler = handler;
                // The lookup editor receives every column keyed by its primary key, so the grid
                // can show a name for any selected FLinkColumnID.
                ImageComboBoxItem item = new ImageComboBoxItem(info.ToString(), info.PrimaryKey, GetImage("Column"));
                ilbcColumn.Items.Add(item);
                if (ColumnSource.Find("FLinkColumnID", metadata["FRowID"]) < 0)
                {
                    ilbcUnSelectColumns.Items.Add(info, GetImage("Column"));
                }
            }
            gvSelectColumns.BestFitColumns();
        }

        /// <summary>
        /// 处理EditValueChanged事件
        /// </summary>
        private void RealColumnEditModified(object sender, EventArgs e)
        {
            // PostEditor commits the cell value to the data source before ReBuildActions runs.
            if (!CanRaiseEditorValueChangedEvent) return;
            gvSelectColumns.PostEditor();
            FrameContainer.ReBuildActions();
        }
    }
}
