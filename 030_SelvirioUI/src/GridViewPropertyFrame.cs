/*
 * Lets the user edit the column list of one query. The left list offers the columns of the query's
 * SmartSource that are not yet used, the middle grid shows the query's rows in ColumnSource, the
 * right vertical grid edits the focused row, and the bottom grid previews the result together with
 * a search panel. UpdateEditorValues must run first: it sets currentRowView and currentSource,
 * which every refresh method reads. Double-clicking a listed column adds a row, Delete removes the
 * selected rows, and dragging columns in the preview rewrites their display order. Each change is
 * committed with ColumnSource.AcceptChanges, and CancelChanges rolls it back when the commit
 * throws.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraVerticalGrid.Events;

using Furious;
using Furious.Common;
using Furious.Data;

using Selvirio.Business;
using Selvirio.Business.Metadata;
using DevExpress.XtraEditors;
using Selvirio.Common;
using IgnoreCaseHashtable = Furious.Common.IgnoreCaseHashtable;

namespace Selvirio.UI
{
    public partial class GridViewPropertyFrame : FrameBase
    {
        /// <summary>
        /// Query row set by UpdateEditorValues. Its FRowID filters ColumnSource in every view built
        /// below, so any refresh called before UpdateEditorValues dereferences null.
        /// </summary>
        private DataRowView currentRowView;
        /// <summary>
        /// Source whose columns fill the left list, looked up from the query's FSmartSourceID.
        /// </summary>
        private SmartSource currentSource;
        private bool isMaster;

        /// <summary>
        /// 构造函数。
        /// </summary>
        public GridViewPropertyFrame()
        {
            InitializeComponent();
        }

        /// <summary>
        /// These accessors return whatever the frame's Properties bag holds under the matching
        /// name, cast to the declared type.
        /// </summary>
        public DevExpress.Utils.ImageCollection ImageSmall
        {
            get { return (DevExpress.Utils.ImageCollection)this.Properties["ImageSmall"]; }
        }

        /// <summary>
        /// 获取动态数据源。
        /// </summary>
        public SmartSource DynamicSource
        {
            get { return (SmartSource)this.Properties["DynamicSource"]; }
        }

        public SmartSource ColumnSource
        {
            get { return (SmartSource)this.Properties["ColumnSource"]; }
        }

        public SmartSource LayoutSource
        {
            get { return (SmartSource)this.Properties["LayoutSource"]; }
        }

        public SmartSource QuerySource
        {
            get { return (SmartSource)this.Properties["QuerySource"]; }
        }

        public SmartSource SmartSource
        {
            get { return (SmartSource)this.Properties["SmartSource"]; }
        }

        public SmartSource SmartRelation
        {
            get { return (SmartSource)this.Properties["SmartRelation"]; }
        }

        public SmartSource SmartColumn
        {
            get { return (SmartSource)this.Properties["SmartColumn"]; }
        }

        public SmartSourceBuilder SmartSourceBuilder
        {
            get { return (SmartSourceBuilder)this.Properties["SmartSourceBuilder"]; }
        }

        public IHelper CommHelper
        {
            get { return (IHelper)this.Properties["CommHelper"]; }
        }

        /// <summary>
        /// Shows and enables the search panel only for a master query; RefreshSearchPanel also
        /// returns early when this is false.
        /// </summary>
        public bool IsMaster
        {
            get
            {
                return isMaster;
            }
            set
            {
                this.searchPanel.Visible = this.searchPanel.Enabled = value;
                isMaster = value;
            }
        }

        /// <summary>
        /// Registers the images under keys; CreateFieldNode looks up "SmartColumn" by that key.
        /// Both combo editors offer the two items True and False, with no image (index -1).
        /// </summary>
        protected override void OnInitialization()
        {
            base.OnInitialization();

            ImageSmall.AddImage(Selvirio.UI.Properties.SourceResources.Common_SmartColumn, "SmartColumn");
            ImageSmall.AddImage(Selvirio.UI.Properties.SourceResources.Common_HideField, "HideColumn");
            ImageSmall.AddImage(Selvirio.UI.Properties.SourceResources.Common_Column, "DisplayColumn");
            ImageSmall.AddImage(Selvirio.UI.Properties.SourceResources.Common_SearchField, "SearchColumn");

            ricbIsDisplay.Items.Clear();
            ricbIsDisplay.Items.Add(new ImageComboBoxItem("True", true, -1));
            ricbIsDisplay.Items.Add(new ImageComboBoxItem("False", false, -1));

            ricbIsSearch.Items.Clear();
            ricbIsSearch.Items.Add(new ImageComboBoxItem("True", true, -1));
            ricbIsSearch.Items.Add(new ImageComboBoxItem("False", false, -1));

            // The list must share ImageSmall so that the indices computed in CreateFieldNode point
            // at the right images.
            ilbcField.ImageList = this.ImageSmall;
        }

        public override void UpdateEditorValues(object currentObject)
        {
            base.UpdateEditorValues(currentObject);

            // The query counts as master when FParentQuery is DBNull.
            currentRowView = (DataRowView)currentObject;
            this.IsMaster = object.Equals(currentRowView["FParentQuery"], DBNull.Value);

            currentSource = SmartSourceBuilder.FindSource((Guid)currentRowView["FSmartSourceID"]);

            RefreshSmartColumns(true);
            RefreshQueryColumn();

            // Search order is renumbered before the search panel is rebuilt, so the panel reads
            // the compacted order.
            ReSetSearchPosition();
            RefreshSearchPanel();
            RefreshGridColumn();
        }

        /// <summary>
        /// Rebuilds the left list. When onlyNoUsed is true, it skips each column whose builder map
        /// FRowID equals the FSmartColumnID of any row of this query. When it is false, it lists
        /// every column of currentSource.
        /// </summary>
        public void RefreshSmartColumns(bool onlyNoUsed)
        {
            // Remembers the selected column so it can be reselected after the list is cleared.
            SmartColumn currentColumn = null;
            if (ilbcField.SelectedValue != null && ilbcField.SelectedValue is ImageComboBoxItem)
            {
                currentColumn = ((ImageComboBoxItem)ilbcField.SelectedValue).Value as SmartColumn;
            }

            // Rows of this query only, found by formatting the query's FRowID into the filter.
            DataView dataView = new DataView(ColumnSource.CurrentTable, string.Format("FQueryID = '{0}'", currentRowView["FRowID"]), "FDisplayOrder", DataViewRowState.CurrentRows);

            ilbcField.Items.Clear();
            foreach (SmartColumn col in currentSource.Columns)
            {
                IgnoreCaseHashtable map = SmartSourceBuilder[col];
                bool isUsed = false;
                if (onlyNoUsed)
                {
                    foreach (DataRowView rView in dataView)
                    {
                        if (object.Equals(rView["FSmartColumnID"], map["FRowID"]))
                        {
                            isUsed = true;
                        }
                    }
                }

                if (!isUsed)
                {
                    bool focued = currentColumn != null && object.Equals(col, currentColumn);
                    CreateFieldNode(col, focued);
                }
            }
        }

        public void RefreshQueryColumn()
        {
            DataView cView = new DataView(ColumnSource.CurrentTable, string.Format("FQueryID = '{0}'", currentRowView["FRowID"]), "FDisplayOrder", DataViewRowState.CurrentRows);
            gridColumn.DataSource = cView;

            gvColumn.BestFitColumns();
        }

        /// <summary>
        /// A null row clears the property grid. Otherwise the grid binds to a one-row view of
        /// ColumnSource, filtered by FRowID.
        /// </summary>
        public void RefreshProperty(DataRow dataRow)
        {
            if (dataRow == null)
            {
                cgcProperty.DataSource = null;
                return;
            }

            DataView rView = new DataView(ColumnSource.CurrentTable, string.Format("FRowID = '{0}'", dataRow["FRowID"]), string.Empty, DataViewRowState.CurrentRows);
            cgcProperty.DataSource = rView;
        }

        /// <summary>
        /// Feeds the panel the local names (from CommHelper.GetLocalName) of the rows flagged
        /// FIsSearchColumn true, in FSearchOrder order.
        /// </summary>
        public void RefreshSearchPanel()
        {
            if (!IsMaster)
            {
                return;
            }
            List<string> barFields = new List<string>();

            DataView cView = new DataView(ColumnSource.CurrentTable, string.Format("FQueryID = '{0}'", currentRowView["FRowID"]), "FSearchOrder", DataViewRowState.CurrentRows);
            foreach (DataRowView rowView in cView)
            {
                if (object.Equals(rowView["FIsSearchColumn"], true))
                {
                    barFields.Add(CommHelper.GetLocalName(rowView));
                }
            }
            searchPanel.SetSearchFields(barFields);
            searchPanel.InitializeField();
        }

        /// <summary>
        /// Rebuilds the read-only preview columns in FDisplayOrder order. Hidden or null-flag rows
        /// get VisibleIndex -1, and visible rows are numbered in sequence. For example, shown A,
        /// hidden B and shown C become 0, -1 and 1.
        /// </summary>
        public void RefreshGridColumn()
        {
            DataView cView = new DataView(ColumnSource.CurrentTable, string.Format("FQueryID = '{0}'", currentRowView["FRowID"]), "FDisplayOrder", DataViewRowState.CurrentRows);

            gvShow.Columns.Clear();
            
            int visibleIndex = 0;
            foreach (DataRowView row in cView)
            {
                GridColumn column = new GridColumn()
                {
                    Caption = CommHelper.GetLocalName(row),
                    FieldName = row["FAlias"].ToString()
                };

                column.OptionsColumn.ReadOnly = true;

                column.Visible = row["FIsDisplayColumn"] != DBNull.Value && (bool)row["FIsDisplayColumn"];
                column.VisibleIndex = !column.Visible ? -1 : visibleIndex++;

                gvShow.Columns.Add(column);
            }
            gvShow.BestFitColumns();
        }

        /// <summary>
        /// Compacts FSearchOrder. Search rows are numbered from 0 in their current order, and all
        /// other rows get -1. For example, orders -1 (not search), 5 and 8 become -1, 0 and 1. The
        /// change is then committed, or cancelled if the commit throws.
        /// </summary>
        public void ReSetSearchPosition()
        {
            DataView cView = new DataView(ColumnSource.CurrentTable, string.Format("FQueryID = '{0}'", currentRowView["FRowID"]), "FSearchOrder", DataViewRowState.CurrentRows);

            int searchPosition = 0;
            foreach (DataRowView rowView in cView)
            {
                rowView["FSearchOrder"] = object.Equals(rowView["FIsSearchColumn"], true) ? searchPosition++ : -1;
                rowView.EndEdit();
            }
            try
            {
                ColumnSource.AcceptChanges();
            }
            catch
            {
                ColumnSource.CancelChanges();
            }
        }

        /// <summary>
        /// A null column adds nothing. The item text is the column's FieldCaption, with the
        /// SmartColumn image registered in OnInitialization.
        /// </summary>
        private void CreateFieldNode(SmartColumn smartColumn, bool focued)
        {
            if (smartColumn == null)
            {
                return;
            }

            ImageComboBoxItem comboBoxItem = new ImageComboBoxItem(string.Format("{0}", smartColumn.FieldCaption, smartColumn.FieldName), smartColumn);
            int itemIndex = ilbcField.Items.Add(comboBoxItem, ImageSmall.Images.IndexOf(ImageSmall.Images["SmartColumn"]));

            if (focued)
            {
                ilbcField.SelectedIndex = itemIndex;
            }
        }

        /// <summary>
        /// Adds the selected column to the query as a new row: new FRowID, FSmartColumnID from the
        /// builder map, names copied from the map, alias from FieldAlias, shown, and not a search
        /// field (search order -1).
        /// </summary>
        private void IlbcFieldDoubleClick(object sender, EventArgs e)
        {
            ImageComboBoxItem selectItem = (ImageComboBoxItem)ilbcField.SelectedValue;
            if (selectItem == null || !(selectItem.Value is SmartColumn))
            {
                return;
            }

            SmartColumn smartColumn = selectItem.Value as SmartColumn;

            IgnoreCaseHashtable map = SmartSourceBuilder[smartColumn];

            DataView dataView = new DataView(ColumnSource.CurrentTable, string.Format("FQueryID = '{0}'", currentRowView["FRowID"]), "FDisplayOrder", DataViewRowState.CurrentRows);
            // Appends after the last row in display order. For example, orders 0, 1 and 4 give 5,
            // and an empty query gives 1. The cast needs a non-null int in FDisplayOrder.
            int maxOrder = dataView.Count > 0 ? (int)((DataRowView)dataView[dataView.Count - 1])["FDisplayOrder"] + 1 : 1;

            DataRowView rowView = ColumnSource.AddNew();
            rowView["FRowID"] = Guid.NewGuid();
            rowView["FQueryID"] = (Guid)currentRowView["FRowID"];
            rowView["FSmartColumnID"] = (Guid)map["FRowID"];
            rowView["FChsName"] = map["FChsName"];
            rowView["FChtName"] = map["FChtName"];
            rowView["FEnName"] = map["FEnName"];
            rowView["FAlias"] = smartColumn.FieldAlias;
            rowView["FIsDisplayColumn"] = true;
            rowView["FDisplayOrder"] = maxOrder;
            rowView["FIsSearchColumn"] = false;
            rowView["FSearchOrder"] = -1;
            rowView.EndEdit();
            ColumnSource.AcceptChanges();

            // After the commit, the preview is rebuilt and the item leaves the list, since it is
            // now used.
            RefreshGridColumn();
            ilbcField.Items.Remove(ilbcField.SelectedItem);

            // The container's tree node for this query is rebuilt so it lists the new column.
            if (FrameContainer is DynamicBuilderForm)
            {
                DynamicBuilderForm dynamicBuilderForm = (DynamicBuilderForm)FrameContainer;

                dynamicBuilderForm.CurrentTreeNode.Nodes.Clear();
                dynamicBuilderForm.CreateGridColumnsNode(dynamicBuilderForm.CurrentRowView, dynamicBuilderForm.CurrentTreeNode, IsMaster);
            }
        }

        /// <summary>
        /// Moves ColumnSource to the focused row and shows that row in the property grid, then
        /// commits any pending edits.
        /// </summary>
        private void GvColumnFocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            DataRow dataRow = gvColumn.GetFocusedDataRow();
            if (dataRow != null)
            {
                ColumnSource.Position = ColumnSource.Find("FRowID", dataRow["FRowID"]);
                RefreshProperty(dataRow);
            }
            if (ColumnSource != null && ColumnSource.HasChanged)
            {
                SaveColumnSource();
            }
        }
        private void CgcPropertySizeChanged(object sender, EventArgs e)
        {
            // Lets the value column fill the rest of the control. For example, a width of 166
            // minus the 83 header minus 2 gives 81.
            cgcProperty.RecordWidth = cgcProperty.Width - cgcProperty.RowHeaderWidth - 2;
        }

        /// <summary>
        /// The bottom panel keeps a fixed 130 height, and the top panel takes the height left after
        /// 132 is reserved.
        /// </summary>
        private void GridViewPropertyFrameSizeChanged(object sender, EventArgs e)
        {
            panTop.Height = Height - 132;
            panBottom.Height = 130;
        }

        private void CgcPropertyCellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            SaveColumnSource();
        }

        /// <summary>
        /// Commits only when ColumnSource has changes, then rebuilds the search panel so it
        /// reflects the new search flags and order. Any exception cancels the pending changes.
        /// </summary>
        public void SaveColumnSource()
        {
            try
            {
                if (ColumnSource != null && ColumnSource.HasChanged)
                {
                    ColumnSource.AcceptChanges();
                    RefreshSearchPanel();
                }
            }
            catch
            {
                if (ColumnSource != null)
                {
                    ColumnSource.CancelChanges();
                }
            }
        }

        /// <summary>
        /// Writes the preview's layout back to the rows, matching each column to its row by FAlias
        /// ignoring case and surrounding spaces. Hidden columns get FIsDisplayColumn false and
        /// order -1. For example, dragging C before A makes C 0 and A 1.
        /// </summary>
        private void GvShowColumnPositionChanged(object sender, EventArgs e)
        {
            try
            {
                DataView cView = new DataView(ColumnSource.CurrentTable, string.Format("FQueryID = '{0}'", currentRowView["FRowID"]), "FDisplayOrder", DataViewRowState.CurrentRows);
                foreach (GridColumn column in gvShow.Columns)
                {
                    foreach (DataRowView rowView in cView)
                    {
                        if (object.Equals(column.FieldName.ToLower().Trim(), rowView["FAlias"].ToString().ToLower().Trim()))
                        {
                            rowView["FIsDisplayColumn"] = column.Visible;
                            rowView["FDisplayOrder"] = column.Visible ? column.VisibleIndex : -1;
                            rowView.EndEdit();
                        }
                    }
                }
                ColumnSource.AcceptChanges();
            }
            catch
            {
                ColumnSource.CancelChanges();
            }
        }

        /// <summary>
        /// Delete removes every selected row (the grid allows multi-select) and saves. In a
        /// DynamicBuilderForm, the tree and left list are also rebuilt, so deleted columns become
        /// available again.
        /// </summary>
        private void GridColumnPreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                gvColumn.DeleteSelectedRows();
                SaveColumnSource();

                if (FrameContainer is DynamicBuilderForm)
                {
                    DynamicBuilderForm dynamicBuilderForm = (DynamicBuilderForm)FrameContainer;

                    dynamicBuilderForm.CurrentTreeNode.Nodes.Clear();
                    dynamicBuilderForm.CreateGridColumnsNode(dynamicBuilderForm.CurrentRowView, dynamicBuilderForm.CurrentTreeNode, IsMaster);

                    RefreshSmartColumns(true);
                    RefreshGridColumn();
                    RefreshSearchPanel();
                }
            }
        }
    }
}
