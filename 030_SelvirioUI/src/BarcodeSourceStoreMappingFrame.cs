/*
 * Edits the column configuration of a barcode source across five tabs. The tabs cover
 * query-to-store column mappings, the query grid's display and filter columns, property groups and
 * their members, stored columns, and report columns. All of them work on rows of SmartSource
 * objects read from the Properties bag. Each list box item wraps an ImageComboBoxItem whose Value
 * is the underlying DataRowView, so moving an item between lists sets a flag and an order field on
 * that row and then moves or rebuilds the list items. UpdateEditorValues and CancelChanges rebuild
 * every tab from the data through ReBuildUI, and the edit handlers finish by calling
 * FrameContainer.ReBuildActions. Edits made in the property-set grid are tracked separately by
 * propertySetIsChange.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;

using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraVerticalGrid.Rows;
using Furious.Data;
using Selvirio.Business;
using DevExpress.XtraEditors;

namespace Selvirio.UI
{
	public partial class BarcodeSourceStoreMappingFrame : FrameBase
	{
		#region Member
		/// <summary>
		/// Set when a cell in the property-set grid changes. HasChanged does not report it, so
		/// AcceptChanges and CancelChanges check it themselves, act on it, and clear it.
		/// </summary>
		private bool propertySetIsChange;
		#endregion

		#region Property
		/// <summary>
		/// Each data source property reads the Properties bag by key on every access and casts the
		/// result to SmartSource. The frame keeps no copy, so whatever instance the bag holds at
		/// call time is the one edited.
		/// </summary>
		protected SmartSource DsMaster {
			get { return (SmartSource)this.Properties["dsMaster"]; }
		}

		/// <summary>
		/// Query column rows, which form the left side of tab one's mappings; lookups go by FRowID.
		/// </summary>
		protected SmartSource DsQueryColumn {
			get { return (SmartSource)this.Properties["dsQueryColumn"]; }
		}

		/// <summary>
		/// Mapping rows, each pairing an FQueryColumnID with an FStoreColumnID.
		/// </summary>
		protected SmartSource DsCopyMapping {
			get { return (SmartSource)this.Properties["dsCopyMapping"]; }
		}

		/// <summary>
		/// One row per stored column. Its flag and order pairs drive tabs two to five:
		/// FIsDisplayColumn/FDisplayOrder, FIsQueryColumn/FQueryOrder,
		/// FPropertyGroupID/FPropertyOrder, FIsStoreColumn/FStoreOrder and
		/// FIsReportColumn/FReportOrder. The property-set grid binds to it directly.
		/// </summary>
		protected SmartSource DsStoreColumn {
			get { return (SmartSource)this.Properties["dsStoreColumn"]; }
		}

		/// <summary>
		/// Property group rows, ordered by FOrder; the bag key is used exactly as written.
		/// </summary>
		protected SmartSource DsPropertyGroup {
			get { return (SmartSource)this.Properties["dsProperyGroup"]; }
		}

		/// <summary>
		/// Resolved from ContainerAdapter on each access; used here only to get a row's localized
		/// name.
		/// </summary>
		protected IHelper CommHelper { get { return ContainerAdapter.Resolve<IHelper>(); } }

		/// <summary>
		/// Only DsMaster's change state counts here; property-grid edits go through
		/// propertySetIsChange instead.
		/// </summary>
		public override bool HasChanged { get { return DsMaster.HasChanged; } }
		#endregion

		/// <summary>
		/// Maps each multi-select list box to a click handler and the sender to pass it.
		/// SelectAll_KeyUp uses this so that Return in a list acts like that list's add or remove
		/// button.
		/// </summary>
		private readonly Dictionary<ImageListBoxControl, KeyValuePair<EventHandler, object>> eventRecords = new Dictionary<ImageListBoxControl, KeyValuePair<EventHandler, object>>();

		public BarcodeSourceStoreMappingFrame()
		{
			// Must run before the wiring below, because the controls used as dictionary keys and
			// event sources are created here.
			InitializeComponent();

			// Tab two chain: Return in the available list adds to display, Return in the display
			// list adds to filter, and Return in the filter list removes the filter.
			this.eventRecords.Add(t2_cbbStoreList, new KeyValuePair<EventHandler, object>(this.t2_btnAdd2Display_Click, t2_btnAdd2Display));
			this.eventRecords.Add(t2_cbbDisplayList, new KeyValuePair<EventHandler, object>(this.t2_btnAdd2Filter_Click, t2_btnAdd2Filter));
			this.eventRecords.Add(t2_cbbFilterList, new KeyValuePair<EventHandler, object>(this.t2_btnRemoveFilter_Click, t2_btnRemoveFilter));

			this.eventRecords.Add(t3_cbbNoGroupProperty, new KeyValuePair<EventHandler, object>(this.t3_btnAddProperty_Click, t3_btnAddProperty));
			this.eventRecords.Add(t3_cbbCurrGroupProperty, new KeyValuePair<EventHandler, object>(this.t3_btnRemoveProperty_Click, t3_btnRemoveProperty));

			this.eventRecords.Add(t4_cbbStoreColumns, new KeyValuePair<EventHandler, object>(this.t4_btnAddColumn_Click, t4_btnAddColumn));
			this.eventRecords.Add(t4_cbbSetedStoreColumns, new KeyValuePair<EventHandler, object>(this.t4_btnRemoveColumn_Click, t4_btnRemoveColumn));

			this.eventRecords.Add(t5_cbbStoreColumns, new KeyValuePair<EventHandler, object>(this.t5_btnAdd_Click, t2_btnAdd2Display));
			this.eventRecords.Add(t5_cbbReportColumns, new KeyValuePair<EventHandler, object>(this.t5_btnRemove_Click, t5_btnRemove));

			// Double-clicking a list runs the same handler as the button beside it, with that
			// button as sender.
			t2_cbbStoreList.DoubleClick += (x, y) => {
				this.t2_btnAdd2Display_Click(this.t2_btnAdd2Display, EventArgs.Empty);
			};
			t2_cbbDisplayList.DoubleClick += (x, y) => {
				this.t2_btnAdd2Filter_Click(this.t2_btnAdd2Filter, EventArgs.Empty);
			};
			t2_cbbFilterList.DoubleClick += (x, y) => {
				this.t2_btnRemoveFilter_Click(this.t2_btnRemoveFilter, EventArgs.Empty);
			};
			t3_cbbNoGroupProperty.DoubleClick += (x, y) =>
			{
			    this.t3_btnAddProperty_Click(this.t3_btnAddProperty, EventArgs.Empty);
			};
			t3_cbbCurrGroupProperty.DoubleClick += (x, y) =>
			{
			    this.t3_btnRemoveProperty_Click(this.t3_btnRemoveProperty, EventArgs.Empty);
			};
			t4_cbbStoreColumns.DoubleClick += (x, y) => {
				this.t4_btnAddColumn_Click(this.t4_btnAddColumn, EventArgs.Empty);
			};
			t4_cbbSetedStoreColumns.DoubleClick += (x, y) => {
				this.t4_btnRemoveColumn_Click(this.t4_btnRemoveColumn, EventArgs.Empty);
			};

			t5_cbbStoreColumns.DoubleClick += (x, y) => {
				this.t5_btnAdd_Click(this.t5_btnAdd, EventArgs.Empty);
			};
			t5_cbbReportColumns.DoubleClick += (x, y) => {
				this.t5_btnRemove_Click(this.t5_btnRemove, EventArgs.Empty);
			};

			// All nine multi-select lists share one key handler for Ctrl+A and Return.
			t2_cbbStoreList.KeyUp += new KeyEventHandler(this.SelectAll_KeyUp);
			t2_cbbDisplayList.KeyUp += new KeyEventHandler(this.SelectAll_KeyUp);
			t2_cbbFilterList.KeyUp += new KeyEventHandler(this.SelectAll_KeyUp);
			t3_cbbNoGroupProperty.KeyUp += new KeyEventHandler(this.SelectAll_KeyUp);
			t3_cbbCurrGroupProperty.KeyUp += new KeyEventHandler(this.SelectAll_KeyUp);
			t4_cbbStoreColumns.KeyUp += new KeyEventHandler(this.SelectAll_KeyUp);
			t4_cbbSetedStoreColumns.KeyUp += new KeyEventHandler(this.SelectAll_KeyUp);
			t5_cbbStoreColumns.KeyUp += new KeyEventHandler(this.SelectAll_KeyUp);
			t5_cbbReportColumns.KeyUp += new KeyEventHandler(this.SelectAll_KeyUp);
		}

		/// <summary>
		/// CTRL+A 全选
		/// </summary>
		private void SelectAll_KeyUp(object sender, KeyEventArgs e)
		{
			// Ctrl+A selects every item in the list that raised the event.
			if (e.Control && e.KeyCode == Keys.A) {
				((ImageListBoxControl)sender).SelectAll();
			}

			// Return looks the list up in eventRecords; a list without an entry ignores the key.
			if (e.KeyCode == Keys.Return) {
				if (this.eventRecords.ContainsKey((ImageListBoxControl)sender)) {
					var temp = this.eventRecords[((ImageListBoxControl)sender)];
					// Calls the recorded click handler with the recorded sender and empty args, as
					// if the button had been clicked.
					temp.Key.Invoke(temp.Value, EventArgs.Empty);
				}
			}
		}

		#region Base Method

		public override void UpdateEditorValues(object currentObject)
		{
			// The base class loads the current object first, so ReBuildUI reads the sources
			// already holding its data.
			base.UpdateEditorValues(currentObject);

			this.ReBuildUI();
		}

		public override void AcceptChanges()
		{
			// The base class accepts the tracked changes before the container's tree is rebuilt
			// from them.
			base.AcceptChanges();

			if (this.propertySetIsChange) {
				var frameContainer = (BarcodeSourceForm)FrameContainer;
				// The container is cast to BarcodeSourceForm, and the child node at index 1 under
				// its CurrentTreeNode is rebuilt so it reflects the grid edits.
				frameContainer.BuildStoreChildNodes(frameContainer.CurrentTreeNode.Nodes[1]);
				this.propertySetIsChange = false;
				// The flag is cleared and the grid refreshed, so the next accept does not rebuild
				// the nodes again without a new edit.
				this.gridPropertySet.RefreshDataSource();
			}
		}

		public override void CancelChanges()
		{
			// The base cancel restores the data, and every tab's lists are then rebuilt from it.
			base.CancelChanges();
			this.ReBuildUI();

			if (propertySetIsChange) {
				// When the property grid was edited, DsStoreColumn's own changes are also
				// cancelled, then the flag is cleared and the grid redrawn.
				this.DsStoreColumn.CancelChanges();
				this.propertySetIsChange = false;
				this.gridPropertySet.RefreshDataSource();
			}
		}

		protected override void OnInitialization()
		{
			base.OnInitialization();

			// The grid binds to the same DsStoreColumn rows that tabs two to five edit, so values
			// typed there apply to those rows directly.
			this.gridPropertySet.DataSource = this.DsStoreColumn;
			this.gridPropertySet.RefreshDataSource();
			this.viewPropertySet.CellValueChanged += new CellValueChangedEventHandler(this.viewPropertySet_CellValueChanged);

			// The lists of columns not yet chosen sort their items descending in the control. The
			// lists of chosen columns keep the order they were filled in, which follows their
			// order fields.
			t1_cbbQueryColumns.SortOrder = SortOrder.Descending;
			t2_cbbStoreList.SortOrder = SortOrder.Descending;
			t3_cbbNoGroupProperty.SortOrder = SortOrder.Descending;
			t4_cbbStoreColumns.SortOrder = SortOrder.Descending;
			t5_cbbStoreColumns.SortOrder = SortOrder.Descending;
		}

		#endregion

		/// <summary>
		/// 属性集合发生改变时，通知主窗口更改显示节点
		/// </summary>
		private void viewPropertySet_CellValueChanged(object sender, CellValueChangedEventArgs e)
		{
			// Marks the grid edit for AcceptChanges and CancelChanges and lets the container
			// refresh its actions.
			this.propertySetIsChange = true;
			this.FrameContainer.ReBuildActions();
		}

		private void ReBuildUI()
		{
			// The tabs are rebuilt one to five. t3_ReBuildUI sets the sort on DsPropertyGroup's
			// view, and later group handlers depend on that sort.
			this.t1_ReBuildUI();
			this.t2_ReBuildUI();
			this.t3_ReBuildUI();
			this.t4_ReBuildUI();
			this.t5_ReBuildUI();
		}

		#region Utility

		private string GetQueryColumnCaption(object queryID)
		{
			// Moves DsQueryColumn's Position to the row whose FRowID matches and captions the row
			// now current. The source stays positioned on that row afterwards.
			this.DsQueryColumn.Position = this.DsQueryColumn.Find("FRowID", queryID);

			return GetColumnCaption(this.DsQueryColumn.CurrentRowView);
		}

		private string GetStoreColumnCaption(object storeID)
		{
			// Same lookup on DsStoreColumn. Callers that read DsStoreColumn.CurrentRowView
			// afterwards get the row found here.
			this.DsStoreColumn.Position = this.DsStoreColumn.Find("FRowID", storeID);

			return GetColumnCaption(this.DsStoreColumn.CurrentRowView);
		}

		private string GetColumnCaption(DataRowView columnInfo)
		{
			// The caption takes the form local name, then alias in brackets. For example, local
			// name Weight with FAlias FWeight gives "Weight[FWeight]".
			return string.Format("{0}[{1}]", this.CommHelper.GetLocalName(columnInfo), columnInfo["FAlias"]);
		}

		/// <summary>
		/// Clears and refills a list from a DataView. Each item pairs the caption with its
		/// DataRowView and uses the image index the caller passes. BeginUpdate and EndUpdate stop
		/// the control from redrawing once per added item.
		/// </summary>
		private void InitStoreColumnListBox(BaseImageListBoxControl cbbControl, DataView dataSource, int imageIndex)
		{
			var items = cbbControl.Items;
			cbbControl.BeginUpdate();
			items.Clear();

			foreach (DataRowView row in dataSource) {
				cbbControl.Items.Add(new ImageComboBoxItem(GetColumnCaption(row), row), imageIndex);
			}

			cbbControl.EndUpdate();
		}

		private static DataRowView GetCbbValue(object selectValue)
		{
			// Unwraps a list item's Value, an ImageComboBoxItem, into the DataRowView the lists in
			// this frame store in it.
			return (DataRowView)((ImageComboBoxItem)selectValue).Value;
		}

		/// <summary>
		/// 交换ImageListBoxItem项数据显示，所有设置项
		/// </summary>
		private void SwapImageListBoxItem(ImageListBoxItem curr, ImageListBoxItem target, string orderField, bool isMoveUp)
		{
			// Exchanges the order values of two rows, then exchanges which row each list item
			// shows. The items stay in place while the rows trade positions, so no list rebuild is
			// needed.
			ImageListBoxItem listBoxItem_curr = curr, listBoxItem_target = target;
			DataRowView rowCurr = GetCbbValue(listBoxItem_curr.Value), rowTarget = GetCbbValue(listBoxItem_target.Value);
			int orderOfCurr = (int)rowCurr[orderField], orderOfTarget = (int)rowTarget[orderField];

			// Distinct orders are simply exchanged: with current 5 and target 4, current becomes 4
			// and target 5. Equal orders are split by one instead: with both at 3, moving up gives
			// current 2 and target 3, so the current row sorts first next time.
			rowCurr[orderField] = orderOfCurr == orderOfTarget ? orderOfTarget + (isMoveUp ? -1 : 1) : orderOfTarget;
			rowTarget[orderField] = orderOfCurr;
			// EndEdit commits both row edits so the DataViews built later see the new orders.
			rowCurr.EndEdit();
			rowTarget.EndEdit();

			((ImageComboBoxItem)listBoxItem_curr.Value).Description = GetColumnCaption(rowTarget);
			((ImageComboBoxItem)listBoxItem_curr.Value).Value = rowTarget;
			((ImageComboBoxItem)listBoxItem_target.Value).Description = GetColumnCaption(rowCurr);
			((ImageComboBoxItem)listBoxItem_target.Value).Value = rowCurr;
		}

		private void SwapItemOrder(BaseImageListBoxControl cbbControl, bool isMoveUp, string orderField)
		{
			// Without a selection there is nothing to move.
			if (cbbControl.SelectedItems.Count == 0) return;

			// Keyed by list index, so the selected items are processed in list order.
			var sortList = new SortedList<int, ImageListBoxItem>();
			foreach (ImageListBoxItem selectedItem in cbbControl.SelectedItems) {
				sortList.Add(cbbControl.Items.IndexOf(selectedItem), selectedItem);
			}

			// All selection is cleared first; the loops below reselect each moved item at its new
			// index.
			foreach (var item in sortList) {
				cbbControl.SetSelected(item.Key, false);
			}

			//如果上移
			if (isMoveUp) {
				// Moving up walks from the top down. An item already at index 0 cannot move and is
				// only reselected.
				for (int i = 0; i < sortList.Count; i++) {
					if (sortList.Keys[i] <= 0) {
						cbbControl.SetSelected(sortList.Keys[i], true);
						continue;
					}

					// The target is the item directly above. After the swap it shows the moved
					// row, so the selection moves to index minus one.
					ImageListBoxItem listBoxItem_curr = sortList.Values[i], listBoxItem_target = cbbControl.Items[sortList.Keys[i] - 1];
					this.SwapImageListBoxItem(listBoxItem_curr, listBoxItem_target, orderField, true);
					cbbControl.SetSelected(sortList.Keys[i] - 1, true);
				}
			} else {
				// Moving down walks from the bottom up. An item at the last index cannot move and
				// is only reselected.
				for (int i = sortList.Count - 1; i >= 0; i--) {
					if (sortList.Keys[i] >= cbbControl.ItemCount - 1) {
						cbbControl.SetSelected(sortList.Keys[i], true);
						continue;
					}

					// The target is the item directly below. After the swap it shows the moved
					// row, so the selection moves to index plus one.
					ImageListBoxItem listBoxItem_curr = sortList.Values[i], listBoxItem_target = cbbControl.Items[sortList.Keys[i] + 1];
					this.SwapImageListBoxItem(listBoxItem_curr, listBoxItem_target, orderField, false);
					cbbControl.SetSelected(sortList.Keys[i] + 1, true);
				}
			}
		}

		/// <summary>
		/// Swaps the FOrder values of two adjacent groups and then swaps which row each item shows.
		/// The target item is selected afterwards. Unlike the column swap, there is no
		/// tie-breaking for equal orders.
		/// </summary>
		private void SwapGroupItemOrder(BaseImageListBoxControl cbbControl, int currIndex, int targetIndex)
		{
			ImageListBoxItem listBoxItem_curr = cbbControl.Items[currIndex];
			ImageListBoxItem listBoxItem_target = cbbControl.Items[targetIndex];

			DataRowView rowCurr = GetCbbValue(listBoxItem_curr.Value);
			DataRowView rowTarget = GetCbbValue(listBoxItem_target.Value);

			// Holds rowCurr's order before it is overwritten, so the two groups can exchange
			// values.
			var targetOrder = (int)rowCurr["FOrder"];
			rowCurr["FOrder"] = rowTarget["FOrder"];
			rowTarget["FOrder"] = targetOrder;
			rowCurr.EndEdit();
			rowTarget.EndEdit();

			((ImageComboBoxItem)listBoxItem_curr.Value).Description = this.CommHelper.GetLocalName(rowTarget);
			((ImageComboBoxItem)listBoxItem_curr.Value).Value = rowTarget;
			((ImageComboBoxItem)listBoxItem_target.Value).Description = this.CommHelper.GetLocalName(rowCurr);
			((ImageComboBoxItem)listBoxItem_target.Value).Value = rowCurr;
			// The selection follows the moved group to its new index.
			cbbControl.SelectedItem = listBoxItem_target;
		}

		/// <summary>
		/// Returns false and touches no data when the list has fewer than two items, nothing is
		/// selected, or the selected index is the first. Callers then skip their refresh.
		/// </summary>
		private bool StoreMoveUp(BaseImageListBoxControl cbbControl, string orderField)
		{
			if (cbbControl.Items.Count < 2 || cbbControl.SelectedValue == null || cbbControl.SelectedIndex == 0) {
				return false;
			}

			this.SwapItemOrder(cbbControl, true, orderField);
			return true;
		}

		/// <summary>
		/// Mirror of StoreMoveUp; it refuses when the selected index is the last one.
		/// </summary>
		private bool StoreMoveDown(BaseImageListBoxControl cbbControl, string orderField)
		{
			if (cbbControl.Items.Count < 2 || cbbControl.SelectedValue == null || cbbControl.SelectedIndex == cbbControl.Items.Count - 1) {
				return false;
			}

			this.SwapItemOrder(cbbControl, false, orderField);
			return true;
		}

		#endregion

		#region Tab1

		private void t1_ReBuildUI()
		{
			// All three lists are emptied first because every item below is added afresh.
			this.t1_cbbQueryColumns.Items.Clear();
			this.t1_cbbStoreColumns.Items.Clear();
			this.t1_cbbMappingColumns.Items.Clear();

			// Builds a pipe-delimited list of mapped store ids, starting "|" and growing to
			// "|id1|id2|". It is used below to leave mapped store columns out of the store list.
			var mappingStoreIDs = "|";
			foreach (DataRowView copyInfo in this.DsCopyMapping.CurrentView) {
				mappingStoreIDs = string.Format("{0}{1}|", mappingStoreIDs, copyInfo["FStoreColumnID"]);
				this.t1_cbbMappingColumns.Items.Add(new ImageComboBoxItem(
					string.Format("{0} => {1}", this.GetQueryColumnCaption(copyInfo["FQueryColumnID"]), this.GetStoreColumnCaption(copyInfo["FStoreColumnID"])),
					copyInfo), 2);
			}

			// Both views are sorted by FAlias and cover current rows only, so rows deleted in this
			// session are not listed.
			var queryColumns = new DataView(this.DsQueryColumn.CurrentTable, string.Empty, "FAlias", DataViewRowState.CurrentRows);
			var storeColumns = new DataView(this.DsStoreColumn.CurrentTable, string.Empty, "FAlias", DataViewRowState.CurrentRows);
			foreach (DataRowView queryColumnInfo in queryColumns) {
				this.t1_cbbQueryColumns.Items.Add(new ImageComboBoxItem(GetColumnCaption(queryColumnInfo), queryColumnInfo), 0);
			}
			foreach (DataRowView storeColumnInfo in storeColumns) {
				// A store column whose FRowID text occurs in mappingStoreIDs is left out. Query
				// columns are always listed, so one query column can feed several store columns.
				if (mappingStoreIDs.IndexOf(storeColumnInfo["FRowID"].ToString()) == -1) {
					this.t1_cbbStoreColumns.Items.Add(new ImageComboBoxItem(GetColumnCaption(storeColumnInfo), storeColumnInfo), 1);
				}
			}
		}

		private void t1_btnAdd_Click(object sender, EventArgs e)
		{
			// A mapping needs both a selected query column and a selected store column.
			if (this.t1_cbbQueryColumns.Items.Count == 0 || this.t1_cbbQueryColumns.SelectedValue == null
				|| this.t1_cbbStoreColumns.Items.Count == 0 || this.t1_cbbStoreColumns.SelectedItem == null) {
				return;
			}

			var queryInfo = (DataRowView)((ImageComboBoxItem)this.t1_cbbQueryColumns.SelectedValue).Value;
			var storeInfo = (DataRowView)((ImageComboBoxItem)this.t1_cbbStoreColumns.SelectedValue).Value;

			// The new mapping row gets a fresh Guid FRowID and the two FRowIDs it links; EndEdit
			// commits it to DsCopyMapping.
			var mappingInfo = this.DsCopyMapping.AddNew();
			mappingInfo["FRowID"] = Guid.NewGuid();
			mappingInfo["FQueryColumnID"] = queryInfo["FRowID"];
			mappingInfo["FStoreColumnID"] = storeInfo["FRowID"];
			mappingInfo.EndEdit();
			// The caption reuses the two lists' current Text, which shows the selected items'
			// captions.
			this.t1_cbbMappingColumns.Items.Add(new ImageComboBoxItem(String.Format("{0} => {1}", this.t1_cbbQueryColumns.Text, this.t1_cbbStoreColumns.Text), mappingInfo), 3);
			this.t1_cbbMappingColumns.SelectedValue = mappingInfo;

			// The store column leaves the store list so it cannot be mapped twice; the query item
			// stays.
			this.t1_cbbStoreColumns.Items.Remove(this.t1_cbbStoreColumns.SelectedItem);

			this.FrameContainer.ReBuildActions();
		}

		private void t1_btnRemove_Click(object sender, EventArgs e)
		{
			if (this.t1_cbbMappingColumns.Items.Count == 0 || this.t1_cbbMappingColumns.SelectedValue == null) {
				return;
			}

			var mappingInfo = (DataRowView)((ImageComboBoxItem)this.t1_cbbMappingColumns.SelectedValue).Value;
			// Positions DsStoreColumn on the mapped store column so that CurrentRowView below is
			// that row. The row is then re-added to the store list and selected.
			this.DsStoreColumn.Position = this.DsStoreColumn.Find("FRowID", mappingInfo["FStoreColumnID"]);
			this.t1_cbbStoreColumns.Items.Add(new ImageComboBoxItem(this.GetStoreColumnCaption(mappingInfo["FStoreColumnID"]), this.DsStoreColumn.CurrentRowView), 1);
			this.t1_cbbStoreColumns.SelectedValue = this.DsStoreColumn.CurrentRowView;

			// The list item is removed before the row is deleted; mappingInfo is still held in the
			// local variable.
			this.t1_cbbMappingColumns.Items.Remove(t1_cbbMappingColumns.SelectedItem);
			mappingInfo.Delete();

			this.FrameContainer.ReBuildActions();
		}

		private void t1_btnSmartAddMapping_Click(object sender, EventArgs e)
		{
			// Matching needs at least one query column and one unmapped store column.
			if (this.t1_cbbQueryColumns.Items.Count == 0 || this.t1_cbbStoreColumns.Items.Count == 0) {
				return;
			}

			// Matched store items are collected here and removed only after the loop, because
			// removing from Items while enumerating it would change the collection under the loop.
			IList<ImageListBoxItem> removeItems = new List<ImageListBoxItem>();
			foreach (ImageListBoxItem item in this.t1_cbbStoreColumns.Items) {
				var storeInfo = (DataRowView)((ImageComboBoxItem)item.Value).Value;

				foreach (DataRowView queryInfo in this.DsQueryColumn.CurrentView) {
					// A store column matches a query column when either FAlias or FChsName is
					// equal. For example, store alias FWeight matches a query column with alias
					// FWeight even if their names differ. Only the first match in DsQueryColumn's
					// view order is used, because of the break.
					if (object.Equals(storeInfo["FAlias"], queryInfo["FAlias"]) || object.Equals(storeInfo["FChsName"], queryInfo["FChsName"])) {
						var mappingInfo = this.DsCopyMapping.AddNew();
						mappingInfo["FRowID"] = Guid.NewGuid();
						mappingInfo["FQueryColumnID"] = queryInfo["FRowID"];
						mappingInfo["FStoreColumnID"] = storeInfo["FRowID"];
						mappingInfo.EndEdit();
						this.t1_cbbMappingColumns.Items.Add(new ImageComboBoxItem(String.Format("{0} => {1}", GetColumnCaption(queryInfo), GetColumnCaption(storeInfo)), mappingInfo), 3);

						removeItems.Add(item);
						break;
					}
				}
			}
			foreach (ImageListBoxItem item in removeItems) {
				this.t1_cbbStoreColumns.Items.Remove(item);
			}

			this.FrameContainer.ReBuildActions();
		}

		private void BarcodeSourceStoreMappingFrame_Resize(object sender, EventArgs e)
		{
			// Splits the frame width less 15 between the two tab-one groups. For example, width
			// 783 gives 768 and halves of 384, so the store group starts at 389.
			int width = base.Width - 15;
			int sWidth = width / 2;
			this.t1_gcSource.Width = sWidth;
			this.t1_gcStore.Left = sWidth + 5;
			this.t1_gcStore.Width = sWidth;
		}

		#endregion

		#region Tab2

		private void t2_ReBuildUI()
		{
			// Available columns are those not displayed, ordered by FDisplayOrder before the
			// control's descending sort applies.
			var storeColumns = new DataView(this.DsStoreColumn.CurrentTable, "FIsDisplayColumn=0", "FDisplayOrder", DataViewRowState.CurrentRows);
			InitStoreColumnListBox(this.t2_cbbStoreList, storeColumns, 0);

			var displayColumns = new DataView(this.DsStoreColumn.CurrentTable, "FIsDisplayColumn=1", "FDisplayOrder", DataViewRowState.CurrentRows);
			InitStoreColumnListBox(this.t2_cbbDisplayList, displayColumns, 1);

			// The filter list requires both flags, so a column stops appearing as a filter as soon
			// as it is no longer displayed.
			var filterColumns = new DataView(this.DsStoreColumn.CurrentTable, "FIsDisplayColumn=1 AND FIsQueryColumn=1", "FQueryOrder", DataViewRowState.CurrentRows);
			InitStoreColumnListBox(this.t2_cbbFilterList, filterColumns, 2);

			// Both previews are rebuilt from the same rows the lists now show.
			this.t2_RefreshPreview();
			this.t2_RefreshSearchPanelPreview();

			this.FrameContainer.ReBuildActions();
		}

		private void t2_btnAdd2Display_Click(object sender, EventArgs e)
		{
			// Nothing happens unless at least one available column is selected.
			if (this.t2_cbbStoreList.Items.Count == 0 || this.t2_cbbStoreList.SelectedValue == null) {
				return;
			}

			// Finds the highest FDisplayOrder among displayed columns, skipping nulls. With no
			// displayed columns it stays 0, so the first added column gets 1.
			var order = 0;
			DataView tempDisplayBox = new DataView(this.DsStoreColumn.CurrentTable, "FIsDisplayColumn=1", "FDisplayOrder", DataViewRowState.CurrentRows);
			foreach (DataRowView display in tempDisplayBox) {
				if (display["FDisplayOrder"] != null && display["FDisplayOrder"] != DBNull.Value && (int)display["FDisplayOrder"] > order) {
					order = (int)display["FDisplayOrder"];
				}
			}

			// The selection is copied first, because removing items below changes SelectedItems
			// during the loop.
			List<ImageListBoxItem> al = new List<ImageListBoxItem>();
			foreach (ImageListBoxItem selectedItem in this.t2_cbbStoreList.SelectedItems) {
				al.Add(selectedItem);
			}

			DataRowView rowInfo;
			foreach (ImageListBoxItem currItem in al) {
				rowInfo = GetCbbValue(currItem.Value);
				rowInfo["FIsDisplayColumn"] = true;
				// New display columns are appended after the current maximum. For example, with a
				// maximum of 4 and two columns selected, they get 5 and 6.
				rowInfo["FDisplayOrder"] = ++order;
				rowInfo.EndEdit();

				this.t2_cbbStoreList.Items.Remove(currItem);
			}

			// The display list is rebuilt from the data rather than patched. Its last item, which
			// has the highest order and so is one just added, is selected.
			var displayList = new DataView(this.DsStoreColumn.CurrentTable, "FIsDisplayColumn=1", "FDisplayOrder", DataViewRowState.CurrentRows);
			InitStoreColumnListBox(this.t2_cbbDisplayList, displayList, 1);
			if (this.t2_cbbDisplayList.ItemCount > 0) {
				this.t2_cbbDisplayList.SelectedIndex = this.t2_cbbDisplayList.Items.Count - 1;
			}

			// Only the grid preview changes here; the filter list and search panel are unaffected
			// by adding display columns.
			this.t2_RefreshPreview();
			this.FrameContainer.ReBuildActions();
		}

		private void t2_btnRemoveDisplay_Click(object sender, EventArgs e)
		{
			if (this.t2_cbbDisplayList.Items.Count == 0 || this.t2_cbbDisplayList.SelectedValue == null) {
				return;
			}

			List<ImageListBoxItem> al = new List<ImageListBoxItem>();
			foreach (ImageListBoxItem selectedItem in this.t2_cbbDisplayList.SelectedItems) {
				al.Add(selectedItem);
			}

			DataRowView rowInfo = null;
			List<ImageListBoxItem> removeFilters = new List<ImageListBoxItem>();
			foreach (ImageListBoxItem currItem in al) {
				rowInfo = GetCbbValue(currItem.Value);
				// A filter must also be a display column. Removing a display column therefore
				// clears its filter flag too, and finds its filter item by matching FRowID.
				var isFilter = (bool)rowInfo["FIsQueryColumn"];
				if (isFilter) {
					rowInfo["FIsQueryColumn"] = false;
					foreach (ImageListBoxItem filter in this.t2_cbbFilterList.Items) {
						var filterInfo = GetCbbValue(filter.Value);
						if ((Guid)filterInfo["FRowID"] == (Guid)rowInfo["FRowID"]) {
							// Filter items are collected here and removed after the outer loop
							// finishes.
							removeFilters.Add(filter);
							break;
						}
					}
				}

				// FDisplayOrder is left as it was; adding the column back later assigns a new one.
				rowInfo["FIsDisplayColumn"] = false;
				rowInfo.EndEdit();
				this.t2_cbbStoreList.Items.Add(new ImageComboBoxItem(GetColumnCaption(rowInfo), rowInfo), 0);
				this.t2_cbbDisplayList.Items.Remove(currItem);
			}

			foreach (ImageListBoxItem filter in removeFilters) {
				this.t2_cbbFilterList.Items.Remove(filter);
			}

			// The last row processed is selected in the available list, so the user sees where it
			// went.
			if (rowInfo != null) {
				this.t2_cbbStoreList.SelectedValue = rowInfo;
			}

			this.t2_RefreshPreview();
			this.FrameContainer.ReBuildActions();
		}

		private void t2_btnAdd2Filter_Click(object sender, EventArgs e)
		{
			if (this.t2_cbbDisplayList.Items.Count == 0 || this.t2_cbbDisplayList.SelectedValue == null) {
				return;
			}

			// Finds the highest FQueryOrder among current filters; new filters are numbered after
			// it, starting from 1 when there are none.
			var order = 0;
			DataView queryColumns = new DataView(this.DsStoreColumn.CurrentTable, "FIsDisplayColumn=1 AND FIsQueryColumn=1", "FQueryOrder", DataViewRowState.CurrentRows);
			foreach (DataRowView display in queryColumns) {
				if (display["FQueryOrder"] != null && display["FQueryOrder"] != DBNull.Value && (int)display["FQueryOrder"] > order) {
					order = (int)display["FQueryOrder"];
				}
			}

			List<ImageListBoxItem> al = new List<ImageListBoxItem>();
			foreach (ImageListBoxItem selectedItem in this.t2_cbbDisplayList.SelectedItems) {
				al.Add(selectedItem);
			}

			DataRowView rowInfo;
			foreach (ImageListBoxItem currItem in al) {
				rowInfo = GetCbbValue(currItem.Value);
				// Selected columns that are already filters are skipped and keep their order.
				if ((bool)rowInfo["FIsQueryColumn"]) continue;
				rowInfo["FIsQueryColumn"] = true;
				rowInfo["FQueryOrder"] = ++order;
				rowInfo.EndEdit();
			}

			// The filter list is rebuilt from the data and its last item, which has the highest
			// FQueryOrder, is selected.
			var filterList = new DataView(this.DsStoreColumn.CurrentTable, "FIsDisplayColumn=1 AND FIsQueryColumn=1", "FQueryOrder", DataViewRowState.CurrentRows);
			InitStoreColumnListBox(this.t2_cbbFilterList, filterList, 2);
			if (this.t2_cbbFilterList.ItemCount > 0) {
				this.t2_cbbFilterList.SelectedIndex = this.t2_cbbFilterList.Items.Count - 1;
			}

			// Only the search panel depends on the filter set, so the grid preview is not rebuilt.
			this.t2_RefreshSearchPanelPreview();
			this.FrameContainer.ReBuildActions();
		}

		private void t2_btnRemoveFilter_Click(object sender, EventArgs e)
		{
			if (this.t2_cbbFilterList.Items.Count == 0 || this.t2_cbbFilterList.SelectedValue == null) {
				return;
			}

			List<ImageListBoxItem> al = new List<ImageListBoxItem>();
			foreach (ImageListBoxItem selectedItem in this.t2_cbbFilterList.SelectedItems) {
				al.Add(selectedItem);
			}

			DataRowView rowInfo;
			foreach (ImageListBoxItem currItem in al) {
				rowInfo = GetCbbValue(currItem.Value);
				// Only the filter flag is cleared; the column stays displayed and keeps its
				// FQueryOrder.
				rowInfo["FIsQueryColumn"] = false;
				rowInfo.EndEdit();

				this.t2_cbbFilterList.Items.Remove(currItem);
			}

			this.t2_RefreshSearchPanelPreview();
			this.FrameContainer.ReBuildActions();
		}

		private void t2_btnDisMoveUp_Click(object sender, EventArgs e)
		{
			// Display order changes only affect the grid preview, so only that preview is rebuilt.
			if (!this.StoreMoveUp(this.t2_cbbDisplayList, "FDisplayOrder")) return;
			this.t2_RefreshPreview();
			this.FrameContainer.ReBuildActions();
		}

		private void t2_btnDisMoveDown_Click(object sender, EventArgs e)
		{
			if (!this.StoreMoveDown(this.t2_cbbDisplayList, "FDisplayOrder")) return;
			this.t2_RefreshPreview();
			this.FrameContainer.ReBuildActions();
		}

		private void t2_btnFilterMoveUp_Click(object sender, EventArgs e)
		{
			// Filter order changes only affect the search panel, so only that is refreshed.
			if (!this.StoreMoveUp(this.t2_cbbFilterList, "FQueryOrder")) return;
			this.t2_RefreshSearchPanelPreview();
			this.FrameContainer.ReBuildActions();
		}

		private void t2_btnFilterMoveDown_Click(object sender, EventArgs e)
		{
			if (!this.StoreMoveDown(this.t2_cbbFilterList, "FQueryOrder")) return;
			this.t2_RefreshSearchPanelPreview();
			this.FrameContainer.ReBuildActions();
		}

		/// <summary>
		/// 刷新显示数据预览
		/// </summary>
		private void t2_RefreshPreview()
		{
			// Builds a schema-only table with one column per displayed row, in FDisplayOrder. The
			// column names are the bracketed captions and the header captions are the local names.
			var previewTable = new DataTable("t2_PreviewSchema");
			var displayList = new DataView(this.DsStoreColumn.CurrentTable, "FIsDisplayColumn=1", "FDisplayOrder", DataViewRowState.CurrentRows);
			foreach (DataRowView row in displayList) {
				var column = new DataColumn(GetColumnCaption(row));
				column.Caption = this.CommHelper.GetLocalName(row);
				previewTable.Columns.Add(column);
			}

			// Clearing the view's columns makes the grid create its columns from the new table;
			// BestFitColumns then sizes them to the headers.
			this.t2_gvPreview.Columns.Clear();
			this.t2_gridControl.DataSource = previewTable;
			this.t2_gridControl.RefreshDataSource();
			this.t2_gvPreview.BestFitColumns();
		}

		/// <summary>
		/// 刷新搜索面板列
		/// </summary>
		private void t2_RefreshSearchPanelPreview()
		{
			// The search panel gets the filter columns' local names in FQueryOrder, then rebuilds
			// its fields from that list.
			var displayList = new DataView(this.DsStoreColumn.CurrentTable, "FIsDisplayColumn=1 AND FIsQueryColumn=1", "FQueryOrder", DataViewRowState.CurrentRows);
			var fields = new List<string>();
			foreach (DataRowView row in displayList) {
				fields.Add(this.CommHelper.GetLocalName(row));
			}
			this.searchPanel.SetSearchFields(fields);
			this.searchPanel.InitializeField();
		}

		#endregion

		#region Tab3

		private void t3_ReBuildUI()
		{
            this.t3_cbbPropertyGroup.Items.Clear();
			this.t3_cbbNoGroupProperty.Items.Clear();

			// Setting Sort on the shared CurrentView lasts beyond this method. t3_btnAddGroup
			// reads the view's last row as the highest FOrder, and t3_RefreshPreview lists the
			// groups in this order.
			this.DsPropertyGroup.CurrentView.Sort = "FOrder";
			this.t3_cbbPropertyGroup.BeginUpdate();
			foreach (DataRowView groupRowView in this.DsPropertyGroup.CurrentView) {
				this.t3_cbbPropertyGroup.Items.Add(new ImageComboBoxItem(this.CommHelper.GetLocalName(groupRowView), groupRowView), 0);
			}
            // When any groups exist, the first one is selected; the current-group list is then
            // filled from the selection by t3_cbbPropertyGroup_SelectedIndexChanged.
            if (this.t3_cbbPropertyGroup.Items.Count > 0) {
                this.t3_cbbPropertyGroup.SelectedIndex = 0;
            }
			this.t3_cbbPropertyGroup.EndUpdate();

			// Columns whose FPropertyGroupID is Guid.Empty are listed as ungrouped, ordered by
			// FPropertyOrder.
			var property = new DataView(this.DsStoreColumn.CurrentTable, string.Format("FPropertyGroupID='{0}'", Guid.Empty), "FPropertyOrder", DataViewRowState.CurrentRows);
			this.t3_cbbNoGroupProperty.BeginUpdate();
			foreach (DataRowView row in property) {
				this.t3_cbbNoGroupProperty.Items.Add(new ImageComboBoxItem(this.GetColumnCaption(row), row), 1);
			}
			this.t3_cbbNoGroupProperty.EndUpdate();
			this.t3_RefreshPreview();
		}

		private void t3_cbbPropertyGroup_SelectedIndexChanged(object sender, EventArgs e)
		{
            // The list is cleared before the guard, so it is left empty rather than stale when no
            // group is selected.
            this.t3_cbbCurrGroupProperty.Items.Clear();
			if (this.t3_cbbPropertyGroup.Items.Count == 0 || this.t3_cbbPropertyGroup.SelectedValue == null) {
				return;
			}

			var dataSource = (DataRowView)((ImageComboBoxItem)this.t3_cbbPropertyGroup.SelectedValue).Value;
			// The group box title is a resource format string filled with the selected group's
			// local name.
			this.t3_gcCurrGroupProperty.Text = string.Format(Selvirio.UI.Properties.Resources.BarcodeSourceFrom_GroupPropertyesCaption, this.CommHelper.GetLocalName(dataSource));
			var property = new DataView(this.DsStoreColumn.CurrentTable, string.Format("FPropertyGroupID='{0}'", dataSource["FRowID"]), "FPropertyOrder", DataViewRowState.CurrentRows);

			this.t3_cbbCurrGroupProperty.BeginUpdate();
			foreach (DataRowView row in property) {
                this.t3_cbbCurrGroupProperty.Items.Add(new ImageComboBoxItem(this.GetColumnCaption(row), row), 2);
			}
			this.t3_cbbCurrGroupProperty.EndUpdate();
		}

		private void t3_btnAddGroup_Click(object sender, EventArgs e)
		{
			// New groups go after the highest FOrder in the sorted view. For example, groups at 1,
			// 2 and 3 give 4, and an empty source gives 1.
			var order = 1;
			if (this.DsPropertyGroup.Count > 0) {
				order = (int)this.DsPropertyGroup.CurrentView[this.DsPropertyGroup.Count - 1]["FOrder"] + 1;
			}

			// The new row is opened for editing in a dialog. Any answer but OK calls CancelEdit,
			// which discards the added row.
			var groupInfo = this.DsPropertyGroup.AddNew();
			groupInfo["FRowID"] = Guid.NewGuid();
			groupInfo["FOrder"] = order;

			var groupMgr = new BarcodeSourceGroupForm(groupInfo);
			if (groupMgr.ShowDialog() != DialogResult.OK) {
				groupInfo.CancelEdit();
				return;
			}
			groupInfo.EndEdit();
			// The new group is appended to the list, matching its place as the highest FOrder.
			this.t3_cbbPropertyGroup.Items.Add(new ImageComboBoxItem(this.CommHelper.GetLocalName(groupInfo), groupInfo), 0);
            this.t3_cbbPropertyGroup.SelectedValue = groupInfo;
			this.FrameContainer.ReBuildActions();
		}

		private void t3_btnRemoveGroup_Click(object sender, EventArgs e)
		{
			if (this.t3_cbbPropertyGroup.Items.Count == 0 || this.t3_cbbPropertyGroup.SelectedValue == null) {
				return;
			}

			var groupInfo = (DataRowView)((ImageComboBoxItem)this.t3_cbbPropertyGroup.SelectedValue).Value;
			// The group is only removed once the user confirms the question naming it.
			if (!LtMessageBox.MessageQuestion(Selvirio.UI.Properties.Resources.BarcodeSourceForm_GroupMgr_DeleteGroup, this.CommHelper.GetLocalName(groupInfo))) {
				return;
			}

			DataRowView rowInfo = null;
			// The current-group list holds the selected group's properties; each one is returned
			// to ungrouped by setting Guid.Empty.
			foreach (ImageListBoxItem item in this.t3_cbbCurrGroupProperty.Items) {
				rowInfo = GetCbbValue(item.Value);
				rowInfo["FPropertyGroupID"] = Guid.Empty;
				rowInfo.EndEdit();
				this.t3_cbbNoGroupProperty.Items.Add(new ImageComboBoxItem(this.GetColumnCaption(rowInfo), rowInfo), 2);
			}

			// The group row is deleted first and its list item removed afterwards.
			groupInfo.Delete();
			this.t3_cbbPropertyGroup.Items.Remove(this.t3_cbbPropertyGroup.SelectedItem);
			this.t3_RefreshPreview();
			this.FrameContainer.ReBuildActions();
		}

		private void t3_cbbPropertyGroup_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			if (this.t3_cbbPropertyGroup.Items.Count == 0 || this.t3_cbbPropertyGroup.SelectedValue == null) {
				return;
			}

			// Double-clicking a group edits it in the same dialog used for adding; cancelling
			// rolls back the edit with CancelEdit.
			var groupInfo = (DataRowView)((ImageComboBoxItem)this.t3_cbbPropertyGroup.SelectedValue).Value;
			var groupMgr = new BarcodeSourceGroupForm(groupInfo);
			if (groupMgr.ShowDialog() != DialogResult.OK) {
				groupInfo.CancelEdit();
				return;
			}
			groupInfo.EndEdit();

			((ImageComboBoxItem)this.t3_cbbPropertyGroup.SelectedValue).Description = this.CommHelper.GetLocalName(groupInfo);
			// The title of the current-group box is refreshed along with the item description,
			// since both show the group's name.
			this.t3_gcCurrGroupProperty.Text = string.Format(Selvirio.UI.Properties.Resources.BarcodeSourceFrom_GroupPropertyesCaption, this.CommHelper.GetLocalName(groupInfo));
			this.FrameContainer.ReBuildActions();
		}

		private void t3_btnAddProperty_Click(object sender, EventArgs e)
		{
			// Moving properties needs both a selected ungrouped property and a selected group.
			if (this.t3_cbbNoGroupProperty.Items.Count == 0 || this.t3_cbbNoGroupProperty.SelectedValue == null
				|| this.t3_cbbPropertyGroup.Items.Count == 0 || this.t3_cbbPropertyGroup.SelectedValue == null) {
				return;
			}

			List<ImageListBoxItem> al = new List<ImageListBoxItem>();
			foreach (ImageListBoxItem selectedItem in this.t3_cbbNoGroupProperty.SelectedItems) {
				al.Add(selectedItem);
			}

			var groupInfo = (DataRowView)((ImageComboBoxItem)this.t3_cbbPropertyGroup.SelectedValue).Value;
			DataRowView rowInfo = null;
			// Finds the highest FPropertyOrder in the target group, so moved properties are
			// numbered after it, starting from 1 in an empty group.
			var order = 0;
			var dataView = new DataView(this.DsStoreColumn.CurrentTable, string.Format("FPropertyGroupID='{0}'", groupInfo["FRowID"]), "FPropertyOrder", DataViewRowState.CurrentRows);
			foreach (DataRowView display in dataView) {
				if (display["FPropertyOrder"] != null && display["FPropertyOrder"] != DBNull.Value && (int)display["FPropertyOrder"] > order) {
					order = (int)display["FPropertyOrder"];
				}
			}

			foreach (ImageListBoxItem currItem in al) {
				rowInfo = GetCbbValue(currItem.Value);
				// Each moved row takes the group's FRowID, is marked as a property column and gets
				// the next order. For example, with a maximum of 2, three moved rows get 3, 4 and
				// 5.
				rowInfo["FPropertyGroupID"] = groupInfo["FRowID"];
				rowInfo["FIsPropertyColumn"] = true;
				rowInfo["FPropertyOrder"] = ++order;
				rowInfo.EndEdit();

				this.t3_cbbNoGroupProperty.Items.Remove(currItem);
			}

			// The group's list is rebuilt from the data, and the last row moved is selected.
			dataView = new DataView(this.DsStoreColumn.CurrentTable, string.Format("FPropertyGroupID='{0}'", groupInfo["FRowID"]), "FPropertyOrder", DataViewRowState.CurrentRows);
            this.InitStoreColumnListBox(this.t3_cbbCurrGroupProperty, dataView, 2);
            if (rowInfo != null)
            {
                this.t3_cbbCurrGroupProperty.SelectedValue = rowInfo;
            }

			this.t3_RefreshPreview();
			this.FrameContainer.ReBuildActions();
		}

		private void t3_btnRemoveProperty_Click(object sender, EventArgs e)
		{
            if (this.t3_cbbCurrGroupProperty.Items.Count == 0 || this.t3_cbbCurrGroupProperty.SelectedValue == null)
            {
				return;
			}

			List<ImageListBoxItem> al = new List<ImageListBoxItem>();
            foreach (ImageListBoxItem selectedItem in this.t3_cbbCurrGroupProperty.SelectedItems) {
				al.Add(selectedItem);
			}

			DataRowView rowInfo = null;
			foreach (ImageListBoxItem currItem in al) {
				rowInfo = GetCbbValue(currItem.Value);
				// Returned properties go back to Guid.Empty and lose the property flag;
				// FPropertyOrder is left unchanged.
				rowInfo["FPropertyGroupID"] = Guid.Empty;
				rowInfo["FIsPropertyColumn"] = false;
				rowInfo.EndEdit();
				this.t3_cbbNoGroupProperty.Items.Add(new ImageComboBoxItem(this.GetColumnCaption(rowInfo), rowInfo), 1);
                this.t3_cbbCurrGroupProperty.Items.Remove(currItem);
			}
            if (rowInfo != null)
            {
				// The last row moved back is selected in the ungrouped list.
				this.t3_cbbNoGroupProperty.SelectedValue = rowInfo;
			}

			this.t3_RefreshPreview();
			this.FrameContainer.ReBuildActions();
		}

		private void t3_btnGroupMoveUp_Click(object sender, EventArgs e)
		{
			if (this.t3_cbbPropertyGroup.Items.Count < 2 || this.t3_cbbPropertyGroup.SelectedItem == null
				|| this.t3_cbbPropertyGroup.SelectedIndex == 0) return;
			// Swaps with the group just above. The preview is refreshed because its categories
			// follow the group order.
			this.SwapGroupItemOrder(this.t3_cbbPropertyGroup, this.t3_cbbPropertyGroup.SelectedIndex, this.t3_cbbPropertyGroup.SelectedIndex - 1);
			this.t3_RefreshPreview();
			this.FrameContainer.ReBuildActions();
		}

		private void t3_btnGroupMoveDown_Click(object sender, EventArgs e)
		{
			if (this.t3_cbbPropertyGroup.Items.Count < 2 || this.t3_cbbPropertyGroup.SelectedItem == null
				|| this.t3_cbbPropertyGroup.SelectedIndex == this.t3_cbbPropertyGroup.Items.Count - 1) return;
			// Swaps with the group just below, with the same preview refresh.
			this.SwapGroupItemOrder(this.t3_cbbPropertyGroup, this.t3_cbbPropertyGroup.SelectedIndex, this.t3_cbbPropertyGroup.SelectedIndex + 1);
			this.t3_RefreshPreview();
			this.FrameContainer.ReBuildActions();
		}

		private void t3_btnPropertyMoveUp_Click(object sender, EventArgs e)
		{
			// Property order changes here rebuild neither the preview nor the group list; the
			// container is only told to refresh its actions.
			if (!this.StoreMoveUp(this.t3_cbbCurrGroupProperty, "FPropertyOrder")) return;
			this.FrameContainer.ReBuildActions();
		}

		private void t3_btnPropertyMoveDown_Click(object sender, EventArgs e)
		{
			if (!this.StoreMoveDown(this.t3_cbbCurrGroupProperty, "FPropertyOrder")) return;
			this.FrameContainer.ReBuildActions();
		}

		/// <summary>
		/// 刷新属性数据预览
		/// </summary>
		private void t3_RefreshPreview()
		{
			// BeginUpdate and EndUpdate batch the row rebuild into one redraw.
			this.t3_detailPreview.BeginUpdate();
			this.t3_detailPreview.Rows.Clear();

			// Adds one category per group in CurrentView's order, then one editor row for each
			// property of that group.
			foreach (DataRowView groupRowView in this.DsPropertyGroup.CurrentView) {
				var category = new CategoryRow(this.CommHelper.GetLocalName(groupRowView));
				this.t3_detailPreview.Rows.Add(category);

				// Only rows in this group that also have FIsPropertyColumn set are shown, ordered
				// by FPropertyOrder.
				var tableView = new DataView(this.DsStoreColumn.CurrentTable, string.Format("FPropertyGroupID='{0}' AND FIsPropertyColumn=1", groupRowView["FRowID"]), "FPropertyOrder", DataViewRowState.CurrentRows);
				foreach (DataRowView propertyRowView in tableView) {
					var row = new EditorRow(this.CommHelper.GetLocalName(propertyRowView));
					// The editor row is built with the local name as its field name, and the
					// caption copies that field name.
					row.Properties.Caption = row.Properties.FieldName;
					this.t3_detailPreview.Rows.Add(row);
				}
			}

			this.t3_detailPreview.EndUpdate();
		}

		#endregion

		#region Tab4

		private void t4_ReBuildUI()
		{
			// Stored columns fill the chosen list and the rest fill the available list; both views
			// are ordered by FStoreOrder.
			var additions = new DataView(this.DsStoreColumn.CurrentTable, "FIsStoreColumn=1", "FStoreOrder", DataViewRowState.CurrentRows);
			this.InitStoreColumnListBox(this.t4_cbbSetedStoreColumns, additions, 2);

			var storeColumn = new DataView(this.DsStoreColumn.CurrentTable, "FIsStoreColumn=0", "FStoreOrder", DataViewRowState.CurrentRows);
			this.InitStoreColumnListBox(this.t4_cbbStoreColumns, storeColumn, 0);

			this.t4_RefreshPreview();
		}

		private void t4_btnAddColumn_Click(object sender, EventArgs e)
		{
			if (this.t4_cbbStoreColumns.Items.Count == 0 || this.t4_cbbStoreColumns.SelectedValue == null) {
				return;
			}

			// Finds the highest FStoreOrder among stored columns; added columns continue from it,
			// starting at 1 when none are stored.
			var order = 0;
			DataView additions = new DataView(this.DsStoreColumn.CurrentTable, "FIsStoreColumn=1", "FStoreOrder", DataViewRowState.CurrentRows);
			foreach (DataRowView display in additions) {
				if (display["FStoreOrder"] != null && display["FStoreOrder"] != DBNull.Value && (int)display["FStoreOrder"] > order) {
					order = (int)display["FStoreOrder"];
				}
			}

			// The selection is copied before items are removed from the list.
			List<ImageListBoxItem> al = new List<ImageListBoxItem>();
			foreach (ImageListBoxItem selectedItem in this.t4_cbbStoreColumns.SelectedItems) {
				al.Add(selectedItem);
			}

			DataRowView rowInfo;
			foreach (ImageListBoxItem currItem in al) {
				rowInfo = GetCbbValue(currItem.Value);
				rowInfo["FStoreOrder"] = ++order;
				rowInfo["FIsStoreColumn"] = true;
				rowInfo.EndEdit();

				this.t4_cbbStoreColumns.Items.Remove(currItem);
			}

			// The stored list is rebuilt from the data, and its last item, which was just added,
			// is selected.
			additions = new DataView(this.DsStoreColumn.CurrentTable, "FIsStoreColumn=1", "FStoreOrder", DataViewRowState.CurrentRows);
			this.InitStoreColumnListBox(this.t4_cbbSetedStoreColumns, additions, 2);
			if (this.t4_cbbSetedStoreColumns.ItemCount > 0) {
				this.t4_cbbSetedStoreColumns.SelectedIndex = this.t4_cbbSetedStoreColumns.Items.Count - 1;
			}

			this.t4_RefreshPreview();
			this.FrameContainer.ReBuildActions();
		}

		private void t4_btnRemoveColumn_Click(object sender, EventArgs e)
		{
			if (this.t4_cbbSetedStoreColumns.Items.Count == 0 || this.t4_cbbSetedStoreColumns.SelectedValue == null) {
				return;
			}

			List<ImageListBoxItem> al = new List<ImageListBoxItem>();
			foreach (ImageListBoxItem selectedItem in this.t4_cbbSetedStoreColumns.SelectedItems) {
				al.Add(selectedItem);
			}

			DataRowView rowInfo = null;
			foreach (ImageListBoxItem currItem in al) {
				rowInfo = GetCbbValue(currItem.Value);
				// Only the flag is cleared; FStoreOrder is kept, and the row returns to the
				// available list and is selected there.
				rowInfo["FIsStoreColumn"] = false;
				rowInfo.EndEdit();
				this.t4_cbbStoreColumns.Items.Add(new ImageComboBoxItem(this.GetColumnCaption(rowInfo), rowInfo), 0);
				this.t4_cbbSetedStoreColumns.Items.Remove(currItem);
			}
			if (rowInfo != null) {
				this.t4_cbbStoreColumns.SelectedValue = rowInfo;
			}

			this.t4_RefreshPreview();
			this.FrameContainer.ReBuildActions();
		}

		private void t4_btnMoveUp_Click(object sender, EventArgs e)
		{
			// Stored order changes do not rebuild the preview here; only the container's actions
			// are refreshed.
			if (!this.StoreMoveUp(this.t4_cbbSetedStoreColumns, "FStoreOrder")) return;
			this.FrameContainer.ReBuildActions();
		}

		private void t4_btnMoveDown_Click(object sender, EventArgs e)
		{
			if (!this.StoreMoveDown(this.t4_cbbSetedStoreColumns, "FStoreOrder")) return;
			this.FrameContainer.ReBuildActions();
		}

		/// <summary>
		/// 刷新保存数据预览
		/// </summary>
		private void t4_RefreshPreview()
		{
			// The preview columns are named by FAlias. DataTable rejects duplicate column names,
			// so stored columns must have distinct aliases for this preview to build.
			var data = new DataView(this.DsStoreColumn.CurrentTable, "FIsStoreColumn=1", "FStoreOrder", DataViewRowState.CurrentRows);
			DataTable previewTable = new DataTable("t4_StoreSchema");
			foreach (DataRowView row in data) {
				var column = new DataColumn(row.Row["FAlias"].ToString());
				column.Caption = this.CommHelper.GetLocalName(row);
				previewTable.Columns.Add(column);
			}

			// Clearing the view's columns lets the grid create its columns from the new table
			// before they are best-fitted.
			this.t4_previewView.Columns.Clear();
			this.t4_previewGrid.DataSource = previewTable;
			this.t4_previewGrid.RefreshDataSource();
			this.t4_previewView.BestFitColumns();
		}

		#endregion

		#region Tab5

		private void t5_ReBuildUI()
		{
			// Report columns fill the chosen list and the rest fill the available list; both views
			// are ordered by FReportOrder.
			var storeColumns = new DataView(this.DsStoreColumn.CurrentTable, "FIsReportColumn=0", "FReportOrder", DataViewRowState.CurrentRows);
			this.InitStoreColumnListBox(this.t5_cbbStoreColumns, storeColumns, 0);

			var reportColumns = new DataView(this.DsStoreColumn.CurrentTable, "FIsReportColumn=1", "FReportOrder", DataViewRowState.CurrentRows);
			this.InitStoreColumnListBox(this.t5_cbbReportColumns, reportColumns, 2);
		}

		private void t5_btnAdd_Click(object sender, EventArgs e)
		{
			if (this.t5_cbbStoreColumns.Items.Count == 0 || this.t5_cbbStoreColumns.SelectedValue == null) {
				return;
			}

			// Finds the highest FReportOrder among report columns; added columns are numbered
			// after it, starting at 1 when there are none.
			var order = 0;
			DataView additions = new DataView(this.DsStoreColumn.CurrentTable, "FIsReportColumn=1", "FReportOrder", DataViewRowState.CurrentRows);
			foreach (DataRowView display in additions) {
				if (display["FReportOrder"] != null && display["FReportOrder"] != DBNull.Value && (int)display["FReportOrder"] > order) {
					order = (int)display["FReportOrder"];
				}
			}

			List<ImageListBoxItem> al = new List<ImageListBoxItem>();
			foreach (ImageListBoxItem selectedItem in this.t5_cbbStoreColumns.SelectedItems) {
				al.Add(selectedItem);
			}

			DataRowView rowInfo;
			foreach (ImageListBoxItem currItem in al) {
				rowInfo = GetCbbValue(currItem.Value);
				rowInfo["FReportOrder"] = ++order;
				rowInfo["FIsReportColumn"] = true;
				rowInfo.EndEdit();

				this.t5_cbbStoreColumns.Items.Remove(currItem);
			}

			// The report list is rebuilt from the data, and its last item, which was just added,
			// is selected.
			additions = new DataView(this.DsStoreColumn.CurrentTable, "FIsReportColumn=1", "FReportOrder", DataViewRowState.CurrentRows);
			this.InitStoreColumnListBox(this.t5_cbbReportColumns, additions, 2);
			if (this.t5_cbbReportColumns.ItemCount > 0) {
				this.t5_cbbReportColumns.SelectedIndex = this.t5_cbbReportColumns.Items.Count - 1;
			}

			this.FrameContainer.ReBuildActions();
		}

		private void t5_btnRemove_Click(object sender, EventArgs e)
		{
			if (this.t5_cbbReportColumns.Items.Count == 0 || this.t5_cbbReportColumns.SelectedValue == null) {
				return;
			}

			List<ImageListBoxItem> al = new List<ImageListBoxItem>();
			foreach (ImageListBoxItem selectedItem in this.t5_cbbReportColumns.SelectedItems) {
				al.Add(selectedItem);
			}

			DataRowView rowInfo = null;
			foreach (ImageListBoxItem currItem in al) {
				rowInfo = GetCbbValue(currItem.Value);
				// Only the report flag is cleared; FReportOrder is kept, and the last row removed
				// is selected in the available list.
				rowInfo["FIsReportColumn"] = false;
				rowInfo.EndEdit();
				this.t5_cbbStoreColumns.Items.Add(new ImageComboBoxItem(this.GetColumnCaption(rowInfo), rowInfo), 0);
				this.t5_cbbReportColumns.Items.Remove(currItem);
			}
			if (rowInfo != null) {
				this.t5_cbbStoreColumns.SelectedValue = rowInfo;
			}

			this.FrameContainer.ReBuildActions();
		}

		private void t5_btnMoveUp_Click(object sender, EventArgs e)
		{
			// Report order changes only refresh the container's actions; this tab has no preview.
			if (!this.StoreMoveUp(this.t5_cbbReportColumns, "FReportOrder")) return;
			this.FrameContainer.ReBuildActions();
		}

		private void t5_btnMoveDown_Click(object sender, EventArgs e)
		{
			if (!this.StoreMoveDown(this.t5_cbbReportColumns, "FReportOrder")) return;
			this.FrameContainer.ReBuildActions();
		}

		#endregion

		#region Auto Layout

		private void splitContainerControl5_Panel1_SizeChanged(object sender, EventArgs e)
		{
			// The two tab-one groups share the panel width less 13 and sit 3 pixels from either
			// edge. For example, panel width 776 gives 381 each, the store group at x 392, and
			// height 298 less 35, which is 263.
			this.t1_gcSource.Width = this.t1_gcStore.Width = (this.splitContainerControl5.Panel1.Width - 13) / 2;
			this.t1_gcSource.Height = this.t1_gcStore.Height = this.splitContainerControl5.Panel1.Height - 35;
			this.t1_gcSource.Location = new System.Drawing.Point(3, 3);
			this.t1_gcStore.Location = new System.Drawing.Point(this.splitContainerControl5.Panel1.Width - this.t1_gcStore.Width - 3, 3);
		}

		private void splitContainerControl1_Panel1_SizeChanged(object sender, EventArgs e)
		{
			// Three equal lists share the panel width less 159. For example, width 776 gives 205
			// each, the display list at x 259 and the filter list at x 518. The buttons sit in the
			// gaps between the lists and at the right edge.
			groupControl4.Width = groupControl5.Width = groupControl6.Width = (splitContainerControl1.Panel1.Width - 159) / 3;
			groupControl4.Height = groupControl5.Height = groupControl6.Height = splitContainerControl1.Panel1.Height - 8;
			groupControl4.Location = new System.Drawing.Point(3, 3);
			groupControl5.Location = new System.Drawing.Point(54 + groupControl4.Width, 3);
			groupControl6.Location = new System.Drawing.Point((54 + groupControl4.Width) * 2, 3);

			t2_btnAdd2Display.Location = new System.Drawing.Point(10 + groupControl4.Width, 30);
			t2_btnAdd2Filter.Location = new System.Drawing.Point(61 + groupControl4.Width * 2, 30);
			t2_btnRemoveDisplay.Location = new System.Drawing.Point(10 + groupControl4.Width, 60);
			t2_btnRemoveFilter.Location = new System.Drawing.Point(61 + groupControl4.Width * 2, 60);

			t2_btnDisMoveUp.Location = new System.Drawing.Point(61 + groupControl4.Width * 2, splitContainerControl1.Panel1.Height - 65);
			t2_btnDisMoveDown.Location = new System.Drawing.Point(61 + groupControl4.Width * 2, splitContainerControl1.Panel1.Height - 35);
			t2_btnFilterMoveUp.Location = new System.Drawing.Point(112 + groupControl4.Width * 3, splitContainerControl1.Panel1.Height - 65);
			t2_btnFilterMoveDown.Location = new System.Drawing.Point(112 + groupControl4.Width * 3, splitContainerControl1.Panel1.Height - 35);
		}

		private void splitContainerControl3_Panel2_SizeChanged(object sender, EventArgs e)
		{
			// Two equal lists share the panel width less 105. For example, width 552 gives 223
			// each and the current-group list at x 277, with add and remove buttons at 234 and the
			// move buttons at 507.
			groupControl1.Width = t3_gcCurrGroupProperty.Width = (splitContainerControl3.Panel2.Width - 105) / 2;
			groupControl1.Location = new System.Drawing.Point(3, groupControl1.Location.Y);
			t3_gcCurrGroupProperty.Location = new System.Drawing.Point(groupControl1.Width + 54, t3_gcCurrGroupProperty.Location.Y);

			t3_btnAddProperty.Location = new System.Drawing.Point(groupControl1.Width + 11, 35);
			t3_btnRemoveProperty.Location = new System.Drawing.Point(groupControl1.Width + 11, 65);
			t3_btnPropertyMoveUp.Location = new System.Drawing.Point(groupControl1.Width * 2 + 61, 35);
			t3_btnPropertyMoveDown.Location = new System.Drawing.Point(groupControl1.Width * 2 + 61, 65);
		}

		private void splitContainerControl4_Panel1_SizeChanged(object sender, EventArgs e)
		{
			// Two equal lists share the panel width less 117. For example, width 776 gives 329
			// each, the chosen list at x 383, and buttons at 340 and 719.
			groupControl8.Width = groupControl9.Width = (splitContainerControl4.Panel1.Width - 117) / 2;
			groupControl8.Location = new System.Drawing.Point(3, groupControl8.Location.Y);
			groupControl9.Location = new System.Drawing.Point(groupControl8.Width + 54, groupControl9.Location.Y);

			t4_btnAddColumn.Location = new System.Drawing.Point(groupControl8.Width + 11, 35);
			t4_btnRemoveColumn.Location = new System.Drawing.Point(groupControl8.Width + 11, 65);
			t4_btnMoveUp.Location = new System.Drawing.Point(groupControl8.Width * 2 + 61, 35);
			t4_btnMoveDown.Location = new System.Drawing.Point(groupControl8.Width * 2 + 61, 65);
		}

		private void xtraTabPage4_SizeChanged(object sender, EventArgs e)
		{
			// Same split as the stored-column tab, but measured on the tab page itself because it
			// has no split container.
			groupControl10.Width = groupControl11.Width = (xtraTabPage4.Width - 117) / 2;
			groupControl11.Location = new System.Drawing.Point(3, groupControl11.Location.Y);
			groupControl10.Location = new System.Drawing.Point(groupControl11.Width + 54, groupControl10.Location.Y);

			t5_btnAdd.Location = new System.Drawing.Point(groupControl11.Width + 11, 35);
			t5_btnRemove.Location = new System.Drawing.Point(groupControl11.Width + 11, 65);
			t5_btnMoveUp.Location = new System.Drawing.Point(groupControl11.Width * 2 + 61, 35);
			t5_btnMoveDown.Location = new System.Drawing.Point(groupControl11.Width * 2 + 61, 65);
		}

		#endregion
	}
}
