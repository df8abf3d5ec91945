/*
 * Modal picker that shows the rows of a SmartSource in a read-only, multi-select grid, with
 * columns built from the display collection and quick search on the given fields. A row can be
 * chosen with the select button, with Enter while the grid has focus, or with a double click on a
 * row. Any of these copies every column of that row into Results and closes with OK. Cancel closes
 * without touching Results. The form subscribes to the source's RecordLoaded on load and
 * unsubscribes when it closes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Furious.Common;
using Furious.Data;

namespace Selvirio.UI
{
	public partial class LookupForm : SelvirioForm
	{
		private readonly SmartSource source;
		private readonly ColumnDisplayCollection displays;
		private readonly IList<string> searchFields;

		private object value;

		public LookupForm(SmartSource source, ColumnDisplayCollection displays, IList<string> searchFields, object value)
		{
			InitializeComponent();
			this.source = source;
			this.value = value;
			this.displays = displays;
			this.searchFields = searchFields;
		}

		/// <summary>
		/// Empty until a row is chosen; each choice replaces it with a new table instead of adding
		/// to it.
		/// </summary>
		private IgnoreCaseHashtable results = new IgnoreCaseHashtable();

		#region Methods

		public IgnoreCaseHashtable Results
		{
			get { return results; }
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			gridView.OptionsSelection.MultiSelect = true;
			searchPanel.DataSource = source;
			source.SourceEvents.RecordLoaded += SourceRecordLoaded;
			// Moves focus into the grid only when the source already has rows; the same check runs
			// each time a record set is loaded.
			if (source.CurrentView != null && source.CurrentView.Count > 0)
			{
				gridView.Focus();
			}
			InitializeColumns();
			InitializeData();
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			source.SourceEvents.RecordLoaded -= SourceRecordLoaded;
			base.OnFormClosed(e);
		}

		private void SourceRecordLoaded(object sender, SourceEventArgs e)
		{
			if (source.CurrentView != null && source.CurrentView.Count > 0)
			{
				gridView.Focus();
			}
		}

		public void InitializeColumns()
		{
			var count = 0;
			var collectionNew = new List<GridColumn>();
			// Columns follow the order of the display collection; VisibleIndex counts 0, 1, 2 and
			// so on, and the column's name and field both use ColumnName.
			foreach (var columnDisplayProperty in displays)
			{
				var column = new GridColumn
					{
						Caption = columnDisplayProperty.ColumnTitle,
						Name = columnDisplayProperty.ColumnName,
						FieldName = columnDisplayProperty.ColumnName,
						Visible = true,
						VisibleIndex = count++,
					};
				column.OptionsColumn.AllowEdit = false;
				column.OptionsColumn.AllowFocus = false;
				column.OptionsColumn.ReadOnly = false;
				collectionNew.Add(column);
			}
			gridView.Columns.AddRange(collectionNew.ToArray());

			// Focus decides what Enter does: while the grid has focus Enter presses the select
			// button, elsewhere the form has no accept button.
			gridView.GotFocus += gridView_GotFocus;
			gridView.LostFocus += gridView_LostFocus;

			if (gridView.DataRowCount > 1)
			{
				// Posted with BeginInvoke, so it runs on the UI thread after the current message;
				// the 200 ms sleep blocks that thread before the first row handle is focused.
				ThreadStart ts = delegate
				                 	{
				                 		System.Threading.Thread.Sleep(200);
										gridView.SetFocusedValue(gridView.GetRowHandle(0));
				                 	};
				BeginInvoke(ts);
			}
			gridControl.DataSource = source;

			var searchFieldList = new List<string>(searchFields);
			searchPanel.RegisterQuickSearchFields(searchFieldList.ToArray());
			gridView.BestFitColumns();
		}

		private void gridView_LostFocus(object sender, System.EventArgs e)
		{
			AcceptButton = null;
		}

		private void gridView_GotFocus(object sender, System.EventArgs e)
		{
			AcceptButton = btnOk;
		}

		public void InitializeData()
		{
			searchPanel.DataSource = source;
			// Each call adds one more OnSearched handler; OnLoad calls it once.
			searchPanel.OnSearched += searchPanel_OnSearched;
		}

		private void searchPanel_OnSearched(object sender, EventArgs e)
		{
			gridView.BestFitColumns();
		}

		/// <summary>
		/// Copies every column of the underlying row, keyed by column name; a row with columns Code
		/// and Name gives two entries holding their cell values.
		/// </summary>
		private static IgnoreCaseHashtable GetHashtableByRowView(DataRowView rowView)
		{
			var result = new IgnoreCaseHashtable();
			foreach (DataColumn dataColumn in rowView.Row.Table.Columns)
			{
				result.Add(dataColumn.ColumnName, rowView.Row[dataColumn.ColumnName]);
			}
			return result;
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			var rowView = source.CurrentRowView;
			// None keeps the dialog open when no row is current, so OK never returns empty Results
			// from this button.
			if (rowView == null)
			{
				DialogResult = DialogResult.None;
				return;
			}
			results = GetHashtableByRowView(rowView);
			DialogResult = DialogResult.OK;
		}

		private void gridView_RowCellClick(object sender, DevExpress.XtraGrid.Views.Grid.RowCellClickEventArgs e)
		{
			// Single clicks only move the selection; a double click inside a row accepts that row,
			// taken from the grid rather than the source's current row.
			if (e.Clicks < 2)
			{
				return;
			}
			GridHitInfo info = gridView.CalcHitInfo(e.Location);
			if (!info.InRow)
				return;
			var rowView = (DataRowView) gridView.GetRow(e.RowHandle);
			results = GetHashtableByRowView(rowView);
			DialogResult = DialogResult.OK;
		}

		#endregion 
	}
}
