/*
 * Lets the user pair columns of a primary-key data source with columns of a foreign-key source, on
 * top of the inherited column frame. UpdateEditorValues builds a filtered view of the primary-side
 * columns, fills the owner list, and then RefrushRelation rebuilds three lists from the stored
 * pair rows: free primary columns, free foreign columns, and existing pairs. The add and remove
 * buttons write or delete a row in RelationColumnSource and move the two columns between the free
 * lists and the pair list, so no column sits in a free list while it is paired. Owner, three
 * captions and join key are bound to their fields through EditValue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using Selvirio.Business;
using DevExpress.XtraEditors.Controls;
using Furious.Common;
using Selvirio.UI.Properties;

namespace Selvirio.UI
{
    /// <summary>
    /// 关联关系设置面板
    /// </summary>
    public partial class RelationColumnsFrame : LogicalColumnsFrame
    {
        /// <summary>
        /// 关联关系设置面板
        /// </summary>
        public RelationColumnsFrame()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 关联关系项目
        /// </summary>
        private class RelationInfo
        {
            /// <summary>
            /// 主键
            /// </summary>
            public ColumnInfo PrimaryColumn { get; set; }

            /// <summary>
            /// 外键
            /// </summary>
            public ColumnInfo ForeignColumn { get; set; }

            /// <summary>
            /// 关联关系显示.
            /// </summary>
            /// <returns></returns>
            public override string ToString()
            {
                // The pair list shows each pair as its primary column's text, then " <=> ", then
                // its foreign column's text.
                return string.Format("{0} <=> {1}", PrimaryColumn, ForeignColumn);
            }
        }

        /// <summary>
        /// The foreign-side column pool, keyed by each entry's FRowID and refilled on every
        /// RefrushRelation. A duplicate FRowID in the source makes Dictionary.Add throw.
        /// </summary>
        private readonly Dictionary<Guid, IgnoreCaseHashtable> availableColumns = new Dictionary<Guid, IgnoreCaseHashtable>();

        /// <summary>
        ///  创建设置字段面板
        /// </summary>
        /// <returns>生成的面板</returns>
        protected override LogicalColumnFrame CreateColumnFrame()
        {
            // Supplies a RelationColumnFrame where the base asks for its per-column frame.
            return new RelationColumnFrame();
        }

        /// <summary>
        /// 初始化.
        /// </summary>
        protected override void OnInitialization()
        {
            base.OnInitialization();

            ilbcFRelation.ImageList = Images;
            ilbcPRelation.ImageList = Images;
            ilbcRelation.ImageList = Images;
            icbOwner.Properties.SmallImages = Images;
            // Each item shows a resource caption and stores the SQL keyword itself, so the
            // FJoinKey field receives "LEFT JOIN", "INNER JOIN" or "RIGHT JOIN".
            icbJoinKey.Properties.Items.Add(new ImageComboBoxItem(Resources.RelationColumnsFrame_JoinKeys_LeftJoin, "LEFT JOIN"));
            icbJoinKey.Properties.Items.Add(new ImageComboBoxItem(Resources.RelationColumnsFrame_JoinKeys_InnerJoin, "INNER JOIN"));
            icbJoinKey.Properties.Items.Add(new ImageComboBoxItem(Resources.RelationColumnsFrame_JoinKeys_RightJoin, "RIGHT JOIN"));
            // NullText only changes what is displayed: an empty FJoinKey shows the left-join
            // caption but no value is written.
            icbJoinKey.Properties.NullText = Resources.RelationColumnsFrame_JoinKeys_LeftJoin;
        }

        /// <summary>
        /// 注册编辑器.
        /// </summary>
        public override void RegisterEditors()
        {
            base.RegisterEditors();

            // Adds owner, the three captions and the join key to the editors registered by the
            // base, each bound through its EditValue.
            RegisterEditor("FOwnerID", "FOwnerID", "EditValue", icbOwner);
            RegisterEditor("FChsName", "FChsName", "EditValue", txtChsCaption);
            RegisterEditor("FChtName", "FChtName", "EditValue", txtChtCaption);
            RegisterEditor("FEnName", "FEnName", "EditValue", txtEnCaption);
            RegisterEditor("FJoinKey", "FJoinKey", "EditValue", icbJoinKey);
        }

        /// <summary>
        /// 更新编辑器的值.
        /// </summary>
        /// <param name="currentObject"></param>
        public override void UpdateEditorValues(object currentObject)
        {
            base.UpdateEditorValues(currentObject);

            // The owner lookup below casts this row's FOwnerID to Guid, so without a current row
            // the method cannot go on.
            if (TableSource.CurrentRowView == null)
            {
                throw new Exception("TableSource CurrentRowView Is Null");
            }

            // If FPrimaryTableID equals FLogicalTableID, the view keeps columns whose
            // FRelationTableID is null. Otherwise it keeps columns whose FRelationTableID equals
            // FPrimaryTableID. Both are ANDed with the parent-row filter, and deleted rows are
            // excluded by CurrentRows.
            DataView availableView = new DataView(ColumnSource.CurrentTable, string.Format(Equals(Current["FPrimaryTableID"], Current["FLogicalTableID"])
                ? "{0} And FRelationTableID Is Null"
                : "{0} And FRelationTableID = '{1}'", ColumnSource.CreateCurrentFilterByParentRow(), Current["FPrimaryTableID"]), string.Empty, DataViewRowState.CurrentRows);

            icbOwner.Properties.Items.Clear();

            // Each owner becomes an item with FName as text, FRowID as value and the "Field"
            // image.
            var owners = ContainerAdapter.Resolve<IHelper>().GetAvailableOwners(ErpSource.CurrentTable, (Guid)TableSource.CurrentRowView["FOwnerID"]);
            icbOwner.Properties.Items.Clear();
            foreach (IgnoreCaseHashtable owner in owners)
            {
                icbOwner.Properties.Items.Add(new ImageComboBoxItem(owner["FName"].ToString(), owner["FRowID"], Images.Images.IndexOf(Images.Images["Field"])));
            }

            RefrushRelation(availableView);
        }

        /// <summary>
        /// 添加为关联关系按钮单击事件.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnAddRelationClick(object sender, EventArgs e)
        {
            // A pair needs one column selected on each side; otherwise the click does nothing.
            if (ilbcPRelation.SelectedValue == null || ilbcFRelation.SelectedValue == null)
            {
                return;
            }
            var primaryColumn = (ColumnInfo)ilbcPRelation.SelectedValue;
            var foreignColumn = (ColumnInfo)ilbcFRelation.SelectedValue;

            // The new row gets a fresh id, the current relation table row's FRowID and both column
            // ids, and its changes are accepted at once.
            var row = RelationColumnSource.AddNew();
            row["FRowID"] = Guid.NewGuid();
            row["FTableRelationID"] = RelationTableSource.CurrentRowView["FRowID"];
            row["FPrimaryColumnID"] = primaryColumn.ColumnId;
            row["FForeignColumnID"] = foreignColumn.ColumnId;
            row.EndEdit();
            RelationColumnSource.AcceptChanges();

            var ri = new RelationInfo { ForeignColumn = foreignColumn, PrimaryColumn = primaryColumn };

            // The paired columns leave their free lists so each column can belong to only one pair
            // while the lists are shown.
            ilbcFRelation.Items.RemoveAt(ilbcFRelation.SelectedIndex);
            ilbcPRelation.Items.RemoveAt(ilbcPRelation.SelectedIndex);
            // Items.Add returns the new index, so the new pair is also selected.
            ilbcRelation.SelectedIndex = ilbcRelation.Items.Add(ri, Images.Images.IndexOf(Images.Images["Column"]));
            FrameContainer.ReBuildActions();
        }

        /// <summary>
        /// 删除选定的关联关系按钮.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnRemoveRelationClick(object sender, EventArgs e)
        {
            if (ilbcRelation.SelectedValue == null)
            {
                return;
            }

            var ri = (RelationInfo)ilbcRelation.SelectedValue;
            var primaryColumn = ri.PrimaryColumn;
            var foreignColumn = ri.ForeignColumn;

            // The stored row is found by all three ids and only the first match is deleted. If
            // none matches, the lists are still updated.
            var rows = RelationColumnSource.CurrentTable.Select(string.Format("FPrimaryColumnID = '{0}' And FForeignColumnID = '{1}' And FTableRelationID='{2}'"
                , primaryColumn.ColumnId, foreignColumn.ColumnId, RelationTableSource.CurrentRowView["FRowID"]));
            if (rows.Length > 0)
            {
                rows[0].Delete();
                RelationColumnSource.AcceptChanges();
            }

            // Both columns go back to the end of their free lists and are selected. The pair is
            // removed last, while SelectedIndex still points at it.
            ilbcPRelation.SelectedIndex = ilbcPRelation.Items.Add(primaryColumn, Images.Images.IndexOf(Images.Images["Column"]));
            ilbcFRelation.SelectedIndex = ilbcFRelation.Items.Add(foreignColumn, Images.Images.IndexOf(Images.Images["Column"]));
            ilbcRelation.Items.RemoveAt(ilbcRelation.SelectedIndex);
            FrameContainer.ReBuildActions();
        }

        /// <summary>
        /// 刷新关联关系设置.
        /// </summary>
        /// <param name="primaryView"></param>
        private void RefrushRelation(DataView primaryView)
        {
            // Ids already used in a pair, collected so they can be left out of the free lists
            // below.
            var primary = new List<Guid>();
            var foreign = new List<Guid>();
            ilbcFRelation.Items.Clear();
            ilbcPRelation.Items.Clear();
            ilbcRelation.Items.Clear();
            availableColumns.Clear();
            // Properties["AvailableColumns"] must hold IgnoreCaseHashtable entries with a Guid
            // FRowID, or the casts fail.
            foreach (IgnoreCaseHashtable item in ((IEnumerable<IgnoreCaseHashtable>)Properties["AvailableColumns"]))
            {
                availableColumns.Add((Guid)item["FRowID"], item);
            }

            var removeViews = new List<DataRowView>();
            foreach (DataRowView rView in RelationColumnSource.CurrentView)
            {
                var primaryColumnId = (Guid)rView["FPrimaryColumnID"];
                var foreignColumnId = (Guid)rView["FForeignColumnID"];
                // A pair whose foreign column is not in the pool is neither shown nor deleted.
                if (!availableColumns.ContainsKey(foreignColumnId))
                {
                    continue;
                }
                // The primary column is searched in the whole table behind the view, not the
                // filtered rows. A pair with no match is queued for deletion.
                var setRow = primaryView.Table.Select(string.Format(System.Globalization.CultureInfo.CurrentCulture, "FRowID = '{0}'", primaryColumnId));
                if (setRow.Length <= 0)
                {
                    removeViews.Add(rView);
                    continue;
                }
                // FColumnName is replaced by FAlias so the primary side carries its alias under
                // that key.
                var primaryColumn = new ColumnInfo {ColumnId =  primaryColumnId, Record = ContainerAdapter.Resolve<IHelper>().GetHashtableByRow(setRow[0])};
                var foreignColumn = new ColumnInfo {ColumnId = foreignColumnId, Record = availableColumns[foreignColumnId]};
                primaryColumn.Record["FColumnName"] = setRow[0]["FAlias"];
                var relationInfo = new RelationInfo { PrimaryColumn = primaryColumn, ForeignColumn = foreignColumn };
                ilbcRelation.Items.Add(relationInfo, Images.Images.IndexOf(Images.Images["Column"]));
                primary.Add(primaryColumnId);
                foreign.Add(foreignColumnId);
            }
            // Deletions are done after the loop so the view being enumerated is not changed while
            // it is read.
            for (var i = removeViews.Count - 1; i >= 0; i--)
            {
                removeViews[i].Delete();
            }
            RelationColumnSource.AcceptChanges(true);
            // Free primary columns are the filtered view's rows that are not already paired.
            foreach (DataRowView rView in primaryView)
            {
                if (primary.IndexOf((Guid)rView["FRowID"]) >= 0)
                {
                    continue;
                }
                var ih = ContainerAdapter.Resolve<IHelper>().GetHashtableByRow(rView);
                ih["FColumnName"] = ih["FAlias"];
                ilbcPRelation.Items.Add(new ColumnInfo { ColumnId = (Guid)rView["FRowID"], Record = ih }, Images.Images.IndexOf(Images.Images["Column"]));
            }
            // Free foreign columns are pool entries that are not paired, in the dictionary's
            // enumeration order.
            foreach (var item in availableColumns)
            {
                if (!foreign.Contains(item.Key))
                {
                    ilbcFRelation.Items.Add(new ColumnInfo { ColumnId = item.Key, Record = item.Value }, Images.Images.IndexOf(Images.Images["Column"]));
                }
            }
        }

        /// <summary>
        /// 关联关系设置面板大小改变事件.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RelationPanelSizeChanged(object sender, EventArgs e)
        {
            // Splits the panel width between the two groups with integer division. For a width of
            // 643, each group is (643 - 10) / 2 = 316 wide, the primary group starts at x 3 and
            // the foreign group at 316 + 7 = 323.
            groupPRelation.Width = groupFRelation.Width = (panelRelation.Width - 10) / 2;
            groupPRelation.Location = new System.Drawing.Point(3, groupPRelation.Location.Y);
            groupFRelation.Location = new System.Drawing.Point(groupPRelation.Width + 7, groupFRelation.Location.Y);
        }

    }
}
