// Written from its callers, ReportParamContainerFrame (the settings of a metadata parameter) and ReportSystemForm, which
// reads them: the metadata source the value is picked from (T_ReportSystem_Param_Meta FLinkSourceID, a V_MetadataTable
// row), the column that gives the value (FLinkColumnID), a filter (FFilter), and the columns the lookup shows
// (T_ReportSystem_Param_MetaColumn, MetaParamColumns).
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Furious.Common;

namespace Selvirio.UI.ReportSystem
{
    /// <summary>
    /// Two kinds of data are edited here. RegisterEditor binds the three header fields, while the
    /// grid edits the child rows of MetaParamColumns directly. HasChanged, AcceptChanges and
    /// CancelChanges therefore each cover both parts.
    /// </summary>
    public class MetaParamFrame : ReportSystemFrameBase
    {
        private readonly ImageComboBoxEdit cbbSource = new ImageComboBoxEdit();
        private readonly ImageComboBoxEdit cbbColumn = new ImageComboBoxEdit();
        private readonly TextEdit txtFilter = new TextEdit();
        /// <summary>
        /// Items in this combo carry the whole column record as their value, while cbbColumn items
        /// carry only FRowID. BtnAddClick relies on this to copy the column's names into the new
        /// row.
        /// </summary>
        private readonly ImageComboBoxEdit cbbViewColumn = new ImageComboBoxEdit();
        private readonly SimpleButton btnAdd = new SimpleButton { Text = "添加显示列" };
        private readonly SimpleButton btnRemove = new SimpleButton { Text = "删除显示列" };
        private readonly GridControl gcViewColumns = new GridControl();
        private readonly GridView gvViewColumns = new GridView();

        public MetaParamFrame()
        {
            this.Text = "元数据查询参数";
            this.Size = new System.Drawing.Size(600, 340);
            // The three captioned rows sit 30 px apart, at top 12, 42 and 72, leaving top at 102
            // after the loop. The view-column row then goes at 102. The grid starts at 134 with
            // height 340 − 102 − 44 = 194, so its bottom is at 328, 12 px above the frame's
            // height.
            int top = 12;
            foreach (var pair in new[] { new { Caption = "元数据来源", Editor = (BaseEdit)this.cbbSource },
                new { Caption = "参数值列", Editor = (BaseEdit)this.cbbColumn }, new { Caption = "过滤条件", Editor = (BaseEdit)this.txtFilter } })
            {
                this.Controls.Add(new LabelControl { Text = pair.Caption, Location = new System.Drawing.Point(12, top + 3) });
                pair.Editor.SetBounds(100, top, 488, 22);
                pair.Editor.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                this.Controls.Add(pair.Editor);
                top += 30;
            }
            this.cbbViewColumn.SetBounds(12, top, 356, 22);
            this.btnAdd.SetBounds(378, top, 100, 24);
            this.btnRemove.SetBounds(488, top, 100, 24);
            this.gcViewColumns.SetBounds(12, top + 32, 576, 340 - top - 44);
            this.gcViewColumns.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.gcViewColumns.MainView = this.gvViewColumns;
            this.gvViewColumns.GridControl = this.gcViewColumns;
            this.Controls.AddRange(new Control[] { this.cbbViewColumn, this.btnAdd, this.btnRemove, this.gcViewColumns });
        }

        protected override void OnInitialization()
        {
            base.OnInitialization();
            // Sources are loaded once, in FOrder. Each item's value is FRowID, so
            // cbbSource.EditValue is the id that is bound to FLinkSourceID.
            foreach (IgnoreCaseHashtable table in DbSelvirio.ExecuteDbRecords("Select FRowID, FChsName, FChtName, FEnName From V_MetadataTable Order By FOrder"))
            {
                this.cbbSource.Properties.Items.Add(new ImageComboBoxItem(CommonHelper.GetLocalName(table), table["FRowID"]));
            }
            // The grid is bound straight to MetaParamColumns, so rows added or deleted by the
            // buttons show up in it without any copying.
            this.gcViewColumns.DataSource = this.MetaParamColumns;
            // The handler is attached only after the source items exist. From then on, every
            // change of source rebuilds both column lists through LoadColumns.
            this.cbbSource.EditValueChanged += (s, e) => this.LoadColumns();
            this.btnAdd.Click += this.BtnAddClick;
            this.btnRemove.Click += this.BtnRemoveClick;
        }

        public override void RegisterEditors()
        {
            base.RegisterEditors();
            this.RegisterEditor("FLinkSourceID", "FLinkSourceID", "EditValue", this.cbbSource);
            this.RegisterEditor("FLinkColumnID", "FLinkColumnID", "EditValue", this.cbbColumn);
            this.RegisterEditor("FFilter", "FFilter", "EditValue", this.txtFilter);
        }

        public override bool HasChanged
        {
            get { return base.HasChanged || this.MetaParamColumns.HasChanged; }
        }

        /// <summary>
        /// The columns of the chosen source, for the value column and the shown columns.
        /// </summary>
        private void LoadColumns()
        {
            // Both lists are cleared first, so switching sources never leaves the previous
            // source's columns behind. With no source chosen (null or DBNull), both lists stay
            // empty.
            this.cbbColumn.Properties.Items.Clear();
            this.cbbViewColumn.Properties.Items.Clear();
            if (this.cbbSource.EditValue == null || this.cbbSource.EditValue == DBNull.Value)
            {
                return;
            }
            foreach (IgnoreCaseHashtable column in DbSelvirio.ExecuteDbRecords(
                "Select FRowID, FColumnName, FChsName, FChtName, FEnName From V_MetadataColumn Where FTableID = @FTableID Order By FOrder",
                new IgnoreCaseHashtable { { "@FTableID", this.cbbSource.EditValue } }))
            {
                this.cbbColumn.Properties.Items.Add(new ImageComboBoxItem(CommonHelper.GetLocalName(column), column["FRowID"]));
                this.cbbViewColumn.Properties.Items.Add(new ImageComboBoxItem(CommonHelper.GetLocalName(column), column));
            }
        }

        private void BtnAddClick(object sender, EventArgs e)
        {
            // Because the item's value is the column record, the cast yields it directly. It is
            // null when nothing is chosen, and then no row is added.
            var column = this.cbbViewColumn.EditValue as IgnoreCaseHashtable;
            if (column == null)
            {
                return;
            }
            DataRowView row = this.MetaParamColumns.AddNew();
            row["FLinkColumnID"] = column["FRowID"];
            row["FChsName"] = column["FChsName"];
            row["FChtName"] = column["FChtName"];
            row["FEnName"] = column["FEnName"];
            // The new row's FOrder comes from CommonHelper.GetNextOrder, computed over the rows
            // already in MetaParamColumns.
            row["FOrder"] = CommonHelper.GetNextOrder(this.MetaParamColumns);
            // EndEdit commits the row that AddNew opened. Without it, the row would stay a pending
            // edit.
            row.EndEdit();
            // The container rebuilds its actions after the child rows change, because HasChanged
            // also depends on MetaParamColumns.
            this.FrameContainer.ReBuildActions();
        }

        private void BtnRemoveClick(object sender, EventArgs e)
        {
            // With no current row there is nothing to delete, so the click does nothing.
            if (this.MetaParamColumns.CurrentRowView == null)
            {
                return;
            }
            this.MetaParamColumns.CurrentRowView.Delete();
            this.FrameContainer.ReBuildActions();
        }

        public override void AcceptChanges()
        {
            base.AcceptChanges();
            // This runs after base.AcceptChanges and posts any value still open in the grid's
            // active cell editor into the row.
            this.gvViewColumns.PostEditor();
        }

        public override void CancelChanges()
        {
            base.CancelChanges();
            // First the grid drops its pending edit of the current row. Then MetaParamColumns
            // reverts its own changes, so the shown columns return to their last accepted state.
            this.gvViewColumns.CancelUpdateCurrentRow();
            this.MetaParamColumns.CancelChanges();
        }
    }
}
