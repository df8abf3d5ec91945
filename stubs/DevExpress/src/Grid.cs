// Stands in for DevExpress WinForms (DevExpress.XtraGrid and its Views.Base, Views.Grid, Columns, Views.Grid.ViewInfo):
// written from the project's callers only. GridControl shows its DataSource in a DataGridView; the view answers
// rows, columns, focus and selection over that data source (a row handle is the row's index in the bound list).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.Internal
{
    /// <summary>Options whose change is reported to their owner.</summary>
    public class OptionsBase
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();
        internal Action Changed;
        protected T Get<T>(T defaultValue, [CallerMemberName] string name = null)
        {
            return values.TryGetValue(name, out var v) ? (T)v : defaultValue;
        }
        protected void Set<T>(T value, [CallerMemberName] string name = null)
        {
            values[name] = value;
            Changed?.Invoke();
        }
    }
}

namespace DevExpress.XtraGrid
{
    /// <summary>Shows the data source through its MainView.</summary>
    public class GridControl : UserControl, ISupportInitialize
    {
        public const int InvalidRowHandle = int.MinValue;
        internal readonly DataGridView Grid = new DataGridView
        {
            Dock = DockStyle.Fill, AutoGenerateColumns = false, AllowUserToAddRows = false, AllowUserToDeleteRows = false,
            SelectionMode = DataGridViewSelectionMode.FullRowSelect, BackgroundColor = SystemColors.Window,
        };
        private object dataSource;
        private string dataMember = string.Empty;
        private BaseView mainView;

        public GridControl()
        {
            Controls.Add(Grid);
            Grid.DataError += (s, e) => e.ThrowException = false;
            Grid.PreviewKeyDown += (s, e) => OnPreviewKeyDown(e);
            Grid.KeyDown += (s, e) => OnKeyDown(e);
            Grid.KeyUp += (s, e) => OnKeyUp(e);
            Grid.DoubleClick += (s, e) => OnDoubleClick(e);
            Grid.MouseDown += (s, e) => OnMouseDown(e);
            Grid.MouseUp += (s, e) => OnMouseUp(e);
            // Views added to ViewCollection only get their GridControl set; binding and display go
            // through MainView alone, so a view that is not MainView never shows rows, while
            // DevExpress shows such views as detail levels under master rows.
            ViewCollection.Changed += (s, e) => { foreach (var v in ViewCollection) v.GridControl = this; };
        }

        public object DataSource
        {
            get { return dataSource; }
            set { dataSource = value; MainView?.OnDataSourceChanged(); }
        }

        public string DataMember
        {
            get { return dataMember; }
            set { dataMember = value ?? string.Empty; MainView?.OnDataSourceChanged(); }
        }

        public BaseView MainView
        {
            get { return mainView; }
            set
            {
                mainView = value;
                if (value != null) { value.GridControl = this; value.OnDataSourceChanged(); }
            }
        }

        /// <summary>
        /// Always MainView, whichever view was used last, while in DevExpress the focused view can
        /// be an open detail view.
        /// </summary>
        public BaseView FocusedView { get { return mainView; } }
        public BaseView DefaultView { get { return mainView; } }
        public ViewRepositoryCollection ViewCollection { get; } = new ViewRepositoryCollection();
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
        public object MenuManager { get; set; }
        /// <summary>
        /// UseEmbeddedNavigator is only stored and the navigator holds nothing but a margin, so no
        /// record navigator appears, unlike DevExpress, where setting it shows navigation buttons
        /// under the grid.
        /// </summary>
        public bool UseEmbeddedNavigator { get; set; }
        public ControlNavigator EmbeddedNavigator { get; } = new ControlNavigator();

        /// <summary>Reads the data source again.</summary>
        public void RefreshDataSource() { MainView?.OnDataSourceChanged(); }

        /// <summary>While a designer initializes the grid, binding waits for EndInit (the columns come later).</summary>
        internal bool Initializing { get; private set; }
        public void BeginInit() { Initializing = true; }
        public void EndInit() { Initializing = false; MainView?.OnDataSourceChanged(); }
    }

    public class ControlNavigator
    {
        public Padding Margin { get; set; }
    }

    public class ViewRepositoryCollection : DevExpress.Internal.NotifyingCollection<BaseView>
    {
        public void AddRange(BaseView[] views) { foreach (var v in views) Add(v); }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    /// <summary>A view of a GridControl's data: row handles are indexes into the bound list.</summary>
    public class BaseView : Component, ISupportInitialize
    {
        private GridControl gridControl;

        public BaseView() { }

        public string Name { get; set; }

        public GridControl GridControl
        {
            get { return gridControl; }
            set
            {
                if (gridControl == value) return;
                gridControl = value;
                if (value != null) AttachGrid(value.Grid);
            }
        }

        public bool IsFocusedView { get { return gridControl != null && gridControl.FocusedView == this; } }

        /// <summary>The data source shown (the grid control's).</summary>
        public object DataSource { get { return gridControl?.DataSource; } }

        public void Focus() { gridControl?.Grid.Focus(); }

        /// <summary>The rows shown: the bound list of the grid's data source.</summary>
        internal IList List
        {
            get
            {
                if (gridControl?.DataSource == null) return null;
                return ListBindingHelper.GetList(gridControl.DataSource, gridControl.DataMember) as IList;
            }
        }

        internal int RowCount { get { return List?.Count ?? 0; } }
        public int DataRowCount { get { return RowCount; } }

        internal bool IsValidRowHandle(int rowHandle) { return rowHandle >= 0 && rowHandle < RowCount; }

        public object GetRow(int rowHandle) { return IsValidRowHandle(rowHandle) ? List[rowHandle] : null; }

        public event KeyEventHandler KeyDown;
        public event KeyEventHandler KeyUp;
        public event KeyPressEventHandler KeyPress;
        public event EventHandler Click;
        public event EventHandler DoubleClick;
        public event MouseEventHandler MouseDown;
        public event MouseEventHandler MouseUp;
        public event EventHandler GotFocus;
        public event EventHandler LostFocus;

        internal virtual void AttachGrid(DataGridView grid)
        {
            grid.KeyDown += (s, e) => { if (IsFocusedView) KeyDown?.Invoke(this, e); };
            grid.KeyUp += (s, e) => { if (IsFocusedView) KeyUp?.Invoke(this, e); };
            grid.KeyPress += (s, e) => { if (IsFocusedView) KeyPress?.Invoke(this, e); };
            grid.Click += (s, e) => { if (IsFocusedView) Click?.Invoke(this, e); };
            grid.DoubleClick += (s, e) => { if (IsFocusedView) DoubleClick?.Invoke(this, e); };
            grid.MouseDown += (s, e) => { if (IsFocusedView) MouseDown?.Invoke(this, e); };
            grid.MouseUp += (s, e) => { if (IsFocusedView) MouseUp?.Invoke(this, e); };
            grid.GotFocus += (s, e) => { if (IsFocusedView) GotFocus?.Invoke(this, e); };
            grid.LostFocus += (s, e) => { if (IsFocusedView) LostFocus?.Invoke(this, e); };
        }

        internal virtual void OnDataSourceChanged() { }

        public virtual void RefreshData() { OnDataSourceChanged(); }

        private int updating;
        public void BeginUpdate() { updating++; }
        public void EndUpdate() { if (updating > 0) updating--; if (updating == 0) OnLayoutChanged(); }
        internal bool IsUpdating { get { return updating > 0; } }
        internal virtual void OnLayoutChanged() { }

        public void BeginInit() { BeginUpdate(); }
        public void EndInit() { EndUpdate(); }
    }

    public class FocusedRowChangedEventArgs : EventArgs
    {
        /// <summary>
        /// prevFocusedRowHandle is dropped here; DevExpress exposes it as PrevFocusedRowHandle,
        /// which this stub lacks.
        /// </summary>
        public FocusedRowChangedEventArgs(int prevFocusedRowHandle, int focusedRowHandle) { FocusedRowHandle = focusedRowHandle; }
        public int FocusedRowHandle { get; }
    }
    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);

    public class CustomColumnDisplayTextEventArgs : EventArgs
    {
        public CustomColumnDisplayTextEventArgs(GridColumn column, object value, string displayText, int rowHandle)
        {
            Column = column; Value = value; DisplayText = displayText; RowHandle = rowHandle;
        }
        public GridColumn Column { get; }
        public object Value { get; }
        public string DisplayText { get; set; }
        public int RowHandle { get; }
    }
    public delegate void CustomColumnDisplayTextEventHandler(object sender, CustomColumnDisplayTextEventArgs e);

    public class CellValueChangedEventArgs : EventArgs
    {
        public CellValueChangedEventArgs(int rowHandle, GridColumn column, object value) { RowHandle = rowHandle; Column = column; Value = value; }
        public int RowHandle { get; }
        public GridColumn Column { get; }
        public object Value { get; }
    }
    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

    public enum ShowFilterPanelMode { Default, ShowAlways, Never }

    /// <summary>A view with columns and selectable rows.</summary>
    public abstract class ColumnView : BaseView
    {
        public abstract int[] GetSelectedRows();
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public class OptionsColumn : DevExpress.Internal.OptionsBase
    {
        public bool AllowEdit { get { return Get(true); } set { Set(value); } }
        public bool ReadOnly { get { return Get(false); } set { Set(value); } }
        /// <summary>
        /// AllowFocus is never read, so such a column can still take the focus, unlike DevExpress.
        /// </summary>
        public bool AllowFocus { get { return Get(true); } set { Set(value); } }
    }

    public class GridSummaryItem
    {
        public string FieldName { get; set; } = string.Empty;
        public SummaryItemType SummaryType { get; set; }
        public string DisplayFormat { get; set; } = string.Empty;
    }

    /// <summary>A column of a grid view: the data field it shows and how.</summary>
    public class GridColumn : Component
    {
        private bool visible;
        private int visibleIndex = -1;
        private int width = 75;
        private string caption = string.Empty;
        private string fieldName = string.Empty;
        private RepositoryItem columnEdit;
        private RepositoryItem defaultEdit;

        public GridColumn()
        {
            OptionsColumn.Changed = Changed;
        }

        public string Name { get; set; } = string.Empty;
        public object Tag { get; set; }
        public string FieldName { get { return fieldName; } set { fieldName = value ?? string.Empty; Changed(); } }
        public string Caption { get { return caption; } set { caption = value ?? string.Empty; Changed(); } }
        public int Width { get { return width; } set { width = value; Changed(); } }
        /// <summary>
        /// MinWidth, AppearanceHeader and SummaryItem are stored but never read by BuildColumns or
        /// the formatting handler, so headers keep the DataGridView's look and no summary footer
        /// appears, unlike DevExpress.
        /// </summary>
        public int MinWidth { get; set; }
        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();
        public GridSummaryItem SummaryItem { get; } = new GridSummaryItem();
        /// <summary>
        /// Only stored: a cell value always comes from the data source property named by FieldName,
        /// so an unbound column reads null, while DevExpress fills unbound columns through its
        /// CustomUnboundColumnData event, which this stub lacks.
        /// </summary>
        public UnboundColumnType UnboundType { get; set; }
        public GridView View { get; internal set; }

        /// <summary>The type of the column's field in the data source.</summary>
        public Type ColumnType
        {
            get
            {
                var list = View?.List;
                var pd = list == null ? null : ListBindingHelper.GetListItemProperties(list).Find(fieldName, true);
                return pd?.PropertyType ?? typeof(object);
            }
        }

        public RepositoryItem ColumnEdit { get { return columnEdit; } set { columnEdit = value; Changed(); } }

        /// <summary>The editor settings in use: ColumnEdit, or the column's own text settings.</summary>
        public RepositoryItem RealColumnEdit { get { return columnEdit ?? (defaultEdit ?? (defaultEdit = new RepositoryItemTextEdit())); } }

        public bool Visible
        {
            get { return visible; }
            set
            {
                if (visible == value) return;
                visible = value;
                if (!value) visibleIndex = -1;
                else if (visibleIndex < 0) visibleIndex = View == null ? 0 : View.Columns.Count(c => c != this && c.visible);
                Changed();
            }
        }

        public int VisibleIndex
        {
            get { return visibleIndex; }
            set { visibleIndex = value < 0 ? -1 : value; visible = value >= 0; Changed(); }
        }

        /// <summary>The text shown for a value of this column.</summary>
        internal string GetDisplayText(object value)
        {
            if (DisplayFormat.FormatType != FormatType.None) return DisplayFormat.GetDisplayText(value);
            return RealColumnEdit.GetDisplayText(value);
        }

        private void Changed() { View?.OnLayoutChanged(); }

        public override string ToString() { return string.IsNullOrEmpty(caption) ? fieldName : caption; }
    }

    public class GridColumnCollection : DevExpress.Internal.NotifyingCollection<GridColumn>
    {
        private readonly GridView view;
        internal GridColumnCollection(GridView view) { this.view = view; }

        public void AddRange(GridColumn[] columns) { BeginUpdate(); foreach (var c in columns) Add(c); EndUpdate(); }

        public GridColumn Add()
        {
            var column = new GridColumn();
            Add(column);
            return column;
        }

        public GridColumn AddField(string fieldName)
        {
            var column = new GridColumn { FieldName = fieldName, Name = "col" + fieldName };
            Add(column);
            return column;
        }

        public GridColumn ColumnByFieldName(string fieldName)
        {
            return this.FirstOrDefault(c => string.Equals(c.FieldName, fieldName, StringComparison.OrdinalIgnoreCase));
        }

        public GridColumn this[string fieldName] { get { return ColumnByFieldName(fieldName); } }

        protected override void InsertItem(int index, GridColumn item) { item.View = view; base.InsertItem(index, item); }
        protected override void OnChanged() { base.OnChanged(); view.OnLayoutChanged(); }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public enum DrawFocusRectStyle { None, CellFocus, RowFocus, RowFullFocus }
    public enum NewItemRowPosition { None, Top, Bottom }
    public enum GridMultiSelectMode { RowSelect, CellSelect, CheckBoxRowSelect }
    public enum GroupFooterShowMode { Hidden, VisibleIfExpanded, VisibleAlways }

    public class GridOptionsView : DevExpress.Internal.OptionsBase
    {
        /// <summary>
        /// BuildColumns reads only ColumnAutoWidth, ShowIndicator, the two line settings and
        /// NewItemRowPosition; the group panel, footer, auto filter row, even and odd row colors
        /// and filter panel never appear, unlike DevExpress, though changing any of them still
        /// rebuilds the columns through Changed.
        /// </summary>
        public bool ShowGroupPanel { get { return Get(true); } set { Set(value); } }
        public bool ColumnAutoWidth { get { return Get(true); } set { Set(value); } }
        public bool ShowFooter { get { return Get(false); } set { Set(value); } }
        public bool ShowIndicator { get { return Get(true); } set { Set(value); } }
        public bool ShowVertLines { get { return Get(true); } set { Set(value); } }
        public bool ShowHorzLines { get { return Get(true); } set { Set(value); } }
        public bool ShowAutoFilterRow { get { return Get(false); } set { Set(value); } }
        public bool EnableAppearanceEvenRow { get { return Get(false); } set { Set(value); } }
        public bool EnableAppearanceOddRow { get { return Get(false); } set { Set(value); } }
        public NewItemRowPosition NewItemRowPosition { get { return Get(NewItemRowPosition.None); } set { Set(value); } }
        public ShowFilterPanelMode ShowFilterPanelMode { get { return Get(ShowFilterPanelMode.Default); } set { Set(value); } }
    }

    public class GridOptionsSelection : DevExpress.Internal.OptionsBase
    {
        public bool MultiSelect { get { return Get(false); } set { Set(value); } }
        /// <summary>
        /// Only MultiSelect takes effect, as the DataGridView's MultiSelect in its fixed full-row
        /// mode; MultiSelectMode, including CellSelect and CheckBoxRowSelect, and the
        /// focused-appearance flags are never read, so selection is by whole rows, unlike
        /// DevExpress.
        /// </summary>
        public GridMultiSelectMode MultiSelectMode { get { return Get(GridMultiSelectMode.RowSelect); } set { Set(value); } }
        public bool EnableAppearanceFocusedCell { get { return Get(true); } set { Set(value); } }
        public bool EnableAppearanceFocusedRow { get { return Get(true); } set { Set(value); } }
        public bool EnableAppearanceHideSelection { get { return Get(true); } set { Set(value); } }
    }

    public class GridOptionsBehavior : DevExpress.Internal.OptionsBase
    {
        public bool Editable { get { return Get(true); } set { Set(value); } }
        public bool ReadOnly { get { return Get(false); } set { Set(value); } }
        /// <summary>
        /// AllowAddRows left at Default counts as allowed, so a new-item row appears once the view
        /// is editable and NewItemRowPosition is not None, and it sits at the DataGridView's bottom
        /// even for Top, unlike DevExpress; AllowDeleteRows and AutoSelectAllInEditor are never
        /// read.
        /// </summary>
        public DefaultBoolean AllowAddRows { get { return Get(DefaultBoolean.Default); } set { Set(value); } }
        public DefaultBoolean AllowDeleteRows { get { return Get(DefaultBoolean.Default); } set { Set(value); } }
        public bool AutoSelectAllInEditor { get { return Get(true); } set { Set(value); } }
    }

    public class GridOptionsCustomization : DevExpress.Internal.OptionsBase
    {
        /// <summary>
        /// AllowFilter is never read and the DataGridView offers no filter UI, unlike DevExpress;
        /// AllowSort maps to the DataGridView columns' automatic sorting.
        /// </summary>
        public bool AllowFilter { get { return Get(true); } set { Set(value); } }
        public bool AllowSort { get { return Get(true); } set { Set(value); } }
    }

    public class GridOptionsMenu
    {
        public bool EnableColumnMenu { get; set; } = true;
        public bool EnableFooterMenu { get; set; } = true;
        public bool EnableGroupPanelMenu { get; set; } = true;
    }

    public class GridOptionsPrint
    {
        public bool AutoWidth { get; set; } = true;
        public bool PrintVertLines { get; set; } = true;
        public bool EnableAppearanceEvenRow { get; set; }
    }

    /// <summary>A table view of the data source: columns, focused and selected rows, cell values.</summary>
    public class GridView : ColumnView
    {
        private int focusedRowHandle = GridControl.InvalidRowHandle;
        private readonly SortedSet<int> selected = new SortedSet<int>();
        private DataGridView grid;
        private bool syncing;

        public GridView()
        {
            Columns = new GridColumnCollection(this);
            OptionsView.Changed = OptionsSelection.Changed = OptionsBehavior.Changed = OptionsCustomization.Changed = OnLayoutChanged;
        }

        public GridView(GridControl gridControl) : this() { GridControl = gridControl; }

        public GridColumnCollection Columns { get; }
        public GridOptionsView OptionsView { get; } = new GridOptionsView();
        public GridOptionsSelection OptionsSelection { get; } = new GridOptionsSelection();
        public GridOptionsBehavior OptionsBehavior { get; } = new GridOptionsBehavior();
        public GridOptionsCustomization OptionsCustomization { get; } = new GridOptionsCustomization();
        public GridOptionsMenu OptionsMenu { get; } = new GridOptionsMenu();
        public GridOptionsPrint OptionsPrint { get; } = new GridOptionsPrint();
        /// <summary>
        /// These four, like OptionsMenu and OptionsPrint, are only stored: nothing in GridView
        /// reads them, while DevExpress draws, sizes, prints and builds its menus by them.
        /// </summary>
        public DrawFocusRectStyle FocusRectStyle { get; set; }
        public BorderStyles BorderStyle { get; set; }
        public int IndicatorWidth { get; set; }
        public GroupFooterShowMode GroupFooterShowMode { get; set; }

        public event FocusedRowChangedEventHandler FocusedRowChanged;
        public event SelectionChangedEventHandler SelectionChanged;
        public event RowClickEventHandler RowClick;
        public event RowCellClickEventHandler RowCellClick;
        public event CustomColumnDisplayTextEventHandler CustomColumnDisplayText;
        public event CellValueChangedEventHandler CellValueChanged;
        public event RowStyleEventHandler RowStyle;
        public event RowCellStyleEventHandler RowCellStyle;
        public event RowIndicatorCustomDrawEventHandler CustomDrawRowIndicator;
        public event EventHandler ColumnPositionChanged;

        #region rows
        public int FocusedRowHandle
        {
            get { return IsValidRowHandle(focusedRowHandle) ? focusedRowHandle : (RowCount > 0 && focusedRowHandle != GridControl.InvalidRowHandle ? RowCount - 1 : GridControl.InvalidRowHandle); }
            set { SetFocusedRow(IsValidRowHandle(value) ? value : GridControl.InvalidRowHandle, true); }
        }

        private void SetFocusedRow(int rowHandle, bool showInGrid)
        {
            int previous = focusedRowHandle;
            focusedRowHandle = rowHandle;
            if (!OptionsSelection.MultiSelect) { selected.Clear(); if (rowHandle >= 0) selected.Add(rowHandle); }
            if (showInGrid) ShowFocusInGrid();
            if (previous != rowHandle) FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(previous, rowHandle));
        }

        public object GetFocusedRow() { return GetRow(FocusedRowHandle); }
        public DataRow GetDataRow(int rowHandle) { return (GetRow(rowHandle) as DataRowView)?.Row; }
        public DataRow GetFocusedDataRow() { return GetDataRow(FocusedRowHandle); }
        /// <summary>
        /// Handle and data source index are the same number here, as the stub has no grouping; in
        /// DevExpress they differ once the view is sorted or grouped, and group rows get negative
        /// handles.
        /// </summary>
        public int GetRowHandle(int dataSourceIndex) { return IsValidRowHandle(dataSourceIndex) ? dataSourceIndex : GridControl.InvalidRowHandle; }
        public int GetDataSourceRowIndex(int rowHandle) { return IsValidRowHandle(rowHandle) ? rowHandle : -1; }
        public int GetFocusedDataSourceRowIndex() { return GetDataSourceRowIndex(FocusedRowHandle); }

        private PropertyDescriptor GetProperty(string fieldName)
        {
            var list = List;
            if (list == null) return null;
            var props = ListBindingHelper.GetListItemProperties(list);
            return props.Find(fieldName, true);
        }

        public object GetRowCellValue(int rowHandle, string fieldName)
        {
            var row = GetRow(rowHandle);
            var pd = row == null ? null : GetProperty(fieldName);
            return pd?.GetValue(row);
        }

        public object GetRowCellValue(int rowHandle, GridColumn column) { return GetRowCellValue(rowHandle, column.FieldName); }

        public void SetRowCellValue(int rowHandle, string fieldName, object value) { SetRowCellValue(rowHandle, Columns.ColumnByFieldName(fieldName) ?? new GridColumn { FieldName = fieldName }, value); }

        public void SetRowCellValue(int rowHandle, GridColumn column, object value)
        {
            var row = GetRow(rowHandle);
            var pd = row == null ? null : GetProperty(column.FieldName);
            if (pd == null) return;
            pd.SetValue(row, value ?? (row is DataRowView ? DBNull.Value : null));
            grid?.InvalidateRow(rowHandle < grid.Rows.Count ? rowHandle : 0);
            CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(rowHandle, column, value));
        }

        /// <summary>Sets the value of the focused cell.</summary>
        public void SetFocusedValue(object value) { var column = FocusedColumn; if (column != null) SetRowCellValue(FocusedRowHandle, column, value); }

        /// <summary>Drops the edits of the focused row.</summary>
        public void CancelUpdateCurrentRow()
        {
            grid?.CancelEdit();
            if (grid?.BindingContext != null && List != null) grid.BindingContext[List].CancelCurrentEdit();
            if (GetFocusedRow() is DataRowView view && view.IsEdit) view.CancelEdit();
        }


        public void MoveBy(int delta) { if (RowCount > 0) FocusedRowHandle = Math.Max(0, Math.Min(RowCount - 1, Math.Max(0, FocusedRowHandle) + delta)); }
        public void MoveFirst() { if (RowCount > 0) FocusedRowHandle = 0; }
        public void MoveLast() { if (RowCount > 0) FocusedRowHandle = RowCount - 1; }
        public void MoveNext() { MoveBy(1); }
        public void MovePrev() { MoveBy(-1); }

        public void DeleteRow(int rowHandle)
        {
            var row = GetRow(rowHandle);
            if (row is DataRowView view) view.Delete();
            else if (row != null) List.RemoveAt(rowHandle);
            AfterRowsRemoved();
        }

        public void DeleteSelectedRows()
        {
            foreach (int handle in GetSelectedRows().OrderByDescending(h => h))
            {
                var row = GetRow(handle);
                if (row is DataRowView view) view.Delete();
                else if (row != null) List.RemoveAt(handle);
            }
            AfterRowsRemoved();
        }

        private void AfterRowsRemoved()
        {
            selected.RemoveWhere(h => !IsValidRowHandle(h));
            SetFocusedRow(RowCount == 0 ? GridControl.InvalidRowHandle : Math.Min(Math.Max(focusedRowHandle, 0), RowCount - 1), true);
            if (!OptionsSelection.MultiSelect) { selected.Clear(); if (FocusedRowHandle >= 0) selected.Add(FocusedRowHandle); }
            ShowSelectionInGrid();
        }
        #endregion

        #region selection
        public override int[] GetSelectedRows()
        {
            if (!OptionsSelection.MultiSelect) return IsValidRowHandle(FocusedRowHandle) ? new[] { FocusedRowHandle } : new int[0];
            return selected.Where(IsValidRowHandle).ToArray();
        }

        public int SelectedRowsCount { get { return GetSelectedRows().Length; } }

        public void SelectRow(int rowHandle)
        {
            if (!IsValidRowHandle(rowHandle)) return;
            if (!OptionsSelection.MultiSelect) { FocusedRowHandle = rowHandle; return; }
            if (selected.Add(rowHandle)) OnSelectionChanged(CollectionChangeAction.Add, rowHandle);
        }

        public void SelectRows(int startRowHandle, int endRowHandle)
        {
            if (!OptionsSelection.MultiSelect) { SelectRow(endRowHandle); return; }
            for (int h = Math.Min(startRowHandle, endRowHandle); h <= Math.Max(startRowHandle, endRowHandle); h++) if (IsValidRowHandle(h)) selected.Add(h);
            OnSelectionChanged(CollectionChangeAction.Refresh, GridControl.InvalidRowHandle);
        }

        public void SelectAll()
        {
            if (!OptionsSelection.MultiSelect) return;
            for (int h = 0; h < RowCount; h++) selected.Add(h);
            OnSelectionChanged(CollectionChangeAction.Refresh, GridControl.InvalidRowHandle);
        }

        public void ClearSelection()
        {
            selected.Clear();
            OnSelectionChanged(CollectionChangeAction.Refresh, GridControl.InvalidRowHandle);
        }

        private void OnSelectionChanged(CollectionChangeAction action, int rowHandle)
        {
            ShowSelectionInGrid();
            SelectionChanged?.Invoke(this, new SelectionChangedEventArgs(action, rowHandle));
        }
        #endregion

        #region editing and layout
        public GridColumn FocusedColumn
        {
            get { return grid?.CurrentCell == null ? null : grid.Columns[grid.CurrentCell.ColumnIndex].Tag as GridColumn; }
            set
            {
                if (grid == null || value == null || grid.CurrentCell == null) return;
                var col = grid.Columns.Cast<DataGridViewColumn>().FirstOrDefault(c => c.Tag == value);
                if (col != null) grid.CurrentCell = grid.Rows[grid.CurrentCell.RowIndex].Cells[col.Index];
            }
        }

        public bool IsEditing { get { return grid != null && grid.IsCurrentCellInEditMode; } }

        /// <summary>Puts the value being edited into the data source.</summary>
        public bool PostEditor()
        {
            if (grid == null || !grid.IsCurrentCellInEditMode) return true;
            return grid.EndEdit();
        }

        public bool UpdateCurrentRow()
        {
            bool ok = PostEditor();
            if (grid?.BindingContext != null && List != null) grid.BindingContext[List].EndCurrentEdit();
            if (GetFocusedRow() is DataRowView view && view.IsEdit) view.EndEdit();
            return ok;
        }

        public void RefreshRow(int rowHandle) { if (grid != null && rowHandle >= 0 && rowHandle < grid.Rows.Count) grid.InvalidateRow(rowHandle); }

        public void BestFitColumns() { if (grid != null && !OptionsView.ColumnAutoWidth) grid.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells); }

        /// <summary>Which row and column lie under a point of the grid control.</summary>
        public GridHitInfo CalcHitInfo(Point point)
        {
            var info = new GridHitInfo();
            if (grid == null) return info;
            var hit = grid.HitTest(point.X, point.Y);
            info.RowHandle = hit.RowIndex >= 0 ? hit.RowIndex : GridControl.InvalidRowHandle;
            info.Column = hit.ColumnIndex >= 0 ? grid.Columns[hit.ColumnIndex].Tag as GridColumn : null;
            info.HitTest = hit.Type == DataGridViewHitTestType.Cell ? GridHitTest.RowCell
                : hit.Type == DataGridViewHitTestType.RowHeader ? GridHitTest.RowIndicator
                : hit.Type == DataGridViewHitTestType.ColumnHeader ? GridHitTest.Column : GridHitTest.None;
            return info;
        }

        private void PopulateColumns()
        {
            Columns.BeginUpdate();
            Columns.Clear();
            var list = List;
            if (list != null)
            {
                int index = 0;
                foreach (PropertyDescriptor pd in ListBindingHelper.GetListItemProperties(list))
                    Columns.Add(new GridColumn { FieldName = pd.Name, Name = "col" + pd.Name, Caption = pd.DisplayName, VisibleIndex = index++ });
            }
            Columns.EndUpdate();
        }

        /// <summary>Writes the visible columns and the rows, as shown, to an Excel 97-2003 workbook.</summary>
        public void ExportToXls(string filePath)
        {
            var workbook = new NPOI.HSSF.UserModel.HSSFWorkbook();
            var sheet = workbook.CreateSheet(string.IsNullOrEmpty(Name) ? "Sheet1" : Name);
            var columns = VisibleColumns();
            var header = sheet.CreateRow(0);
            for (int c = 0; c < columns.Count; c++) header.CreateCell(c).SetCellValue(columns[c].ToString());
            for (int r = 0; r < RowCount; r++)
            {
                var row = sheet.CreateRow(r + 1);
                for (int c = 0; c < columns.Count; c++)
                {
                    object value = GetRowCellValue(r, columns[c]);
                    var cell = row.CreateCell(c);
                    if (value is IConvertible && !(value is string) && !(value is DateTime) && !(value is bool) && !(value is char) && value != DBNull.Value && columns[c].ColumnEdit == null)
                        cell.SetCellValue(Convert.ToDouble(value));
                    else cell.SetCellValue(DisplayText(r, columns[c], value));
                }
            }
            using (var stream = File.Create(filePath)) workbook.Write(stream);
        }

        private List<GridColumn> VisibleColumns() { return Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex).ToList(); }

        private string DisplayText(int rowHandle, GridColumn column, object value)
        {
            string text = column.GetDisplayText(value);
            if (CustomColumnDisplayText == null) return text;
            var e = new CustomColumnDisplayTextEventArgs(column, value, text, rowHandle);
            CustomColumnDisplayText(this, e);
            return e.DisplayText;
        }
        #endregion

        #region the DataGridView
        internal override void OnDataSourceChanged()
        {
            if (GridControl == null || GridControl.MainView != this || GridControl.Initializing) return;
            grid = GridControl.Grid;
            if (Columns.Count == 0 && List != null) PopulateColumns();
            selected.Clear();
            syncing = true;
            try
            {
                grid.DataSource = null;
                BuildColumns();
                grid.DataSource = List;
            }
            finally { syncing = false; }
            SetFocusedRow(RowCount > 0 ? 0 : GridControl.InvalidRowHandle, true);
        }

        internal override void OnLayoutChanged()
        {
            if (grid == null || IsUpdating) return;
            syncing = true;
            try { BuildColumns(); } finally { syncing = false; }
            ShowFocusInGrid();
        }

        private void BuildColumns()
        {
            bool editable = OptionsBehavior.Editable && !OptionsBehavior.ReadOnly;
            grid.Columns.Clear();
            foreach (var column in VisibleColumns())
            {
                // Only a RepositoryItemCheckEdit gets its own column type; any other ColumnEdit,
                // such as a combo box or button editor, is edited as plain text, while DevExpress
                // uses the repository item's own in-place editor.
                DataGridViewColumn col = column.ColumnEdit is RepositoryItemCheckEdit ? (DataGridViewColumn)new DataGridViewCheckBoxColumn() : new DataGridViewTextBoxColumn();
                col.DataPropertyName = column.FieldName;
                col.HeaderText = column.ToString();
                col.Name = string.IsNullOrEmpty(column.Name) ? column.FieldName : column.Name;
                col.Width = Math.Max(column.Width, 5);
                col.ReadOnly = !editable || !column.OptionsColumn.AllowEdit || column.OptionsColumn.ReadOnly || (column.ColumnEdit?.ReadOnly ?? false);
                col.SortMode = OptionsCustomization.AllowSort ? DataGridViewColumnSortMode.Automatic : DataGridViewColumnSortMode.NotSortable;
                col.Tag = column;
                grid.Columns.Add(col);
            }
            grid.AutoSizeColumnsMode = OptionsView.ColumnAutoWidth ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
            grid.RowHeadersVisible = OptionsView.ShowIndicator && grid.Columns.Count > 0; // Mono's DataGridView without columns fails to paint a row header wider than itself
            grid.MultiSelect = OptionsSelection.MultiSelect;
            grid.ReadOnly = !editable;
            grid.AllowUserToAddRows = editable && OptionsView.NewItemRowPosition != NewItemRowPosition.None && OptionsBehavior.AllowAddRows != DefaultBoolean.False;
            grid.CellBorderStyle = OptionsView.ShowVertLines && OptionsView.ShowHorzLines ? DataGridViewCellBorderStyle.Single
                : OptionsView.ShowHorzLines ? DataGridViewCellBorderStyle.SingleHorizontal
                : OptionsView.ShowVertLines ? DataGridViewCellBorderStyle.SingleVertical : DataGridViewCellBorderStyle.None;
        }

        private void ShowFocusInGrid()
        {
            if (grid == null || grid.DataSource == null) return;
            syncing = true;
            try
            {
                int handle = FocusedRowHandle;
                if (handle >= 0 && handle < grid.Rows.Count && grid.Columns.Count > 0)
                {
                    var current = grid.CurrentCell;
                    int column = current != null && current.ColumnIndex < grid.Columns.Count ? current.ColumnIndex : FirstVisibleColumn();
                    if (column >= 0 && (current == null || current.RowIndex != handle)) grid.CurrentCell = grid.Rows[handle].Cells[column];
                }
                ShowSelectionInGrid();
            }
            catch (InvalidOperationException) { }
            finally { syncing = false; }
        }

        private int FirstVisibleColumn()
        {
            foreach (DataGridViewColumn c in grid.Columns) if (c.Visible) return c.Index;
            return -1;
        }

        private void ShowSelectionInGrid()
        {
            if (grid == null) return;
            bool was = syncing;
            syncing = true;
            try
            {
                var handles = new HashSet<int>(GetSelectedRows());
                foreach (DataGridViewRow row in grid.Rows) if (!row.IsNewRow && row.Selected != handles.Contains(row.Index)) row.Selected = handles.Contains(row.Index);
            }
            finally { syncing = was; }
        }

        internal override void AttachGrid(DataGridView grid)
        {
            base.AttachGrid(grid);
            grid.CurrentCellChanged += (s, e) =>
            {
                if (syncing || GridControl?.MainView != this || grid.CurrentCell == null) return;
                SetFocusedRow(grid.CurrentCell.RowIndex, false);
            };
            grid.SelectionChanged += (s, e) =>
            {
                if (syncing || GridControl?.MainView != this || !OptionsSelection.MultiSelect) return;
                selected.Clear();
                foreach (DataGridViewRow row in grid.SelectedRows) if (!row.IsNewRow) selected.Add(row.Index);
                SelectionChanged?.Invoke(this, new SelectionChangedEventArgs(CollectionChangeAction.Refresh, GridControl.InvalidRowHandle));
            };
            grid.CellMouseClick += (s, e) =>
            {
                if (GridControl?.MainView != this || e.RowIndex < 0) return;
                var column = e.ColumnIndex >= 0 ? grid.Columns[e.ColumnIndex].Tag as GridColumn : null;
                var location = grid.PointToClient(Control.MousePosition);
                RowClick?.Invoke(this, new RowClickEventArgs(new MouseEventArgs(e.Button, e.Clicks, location.X, location.Y, e.Delta), e.RowIndex));
                if (column != null)
                    RowCellClick?.Invoke(this, new RowCellClickEventArgs(new MouseEventArgs(e.Button, e.Clicks, location.X, location.Y, e.Delta), e.RowIndex, column, GetRowCellValue(e.RowIndex, column)));
            };
            grid.CellValueChanged += (s, e) =>
            {
                if (syncing || GridControl?.MainView != this || e.RowIndex < 0 || e.ColumnIndex < 0) return;
                var column = grid.Columns[e.ColumnIndex].Tag as GridColumn;
                if (column == null) return;
                object value = GetRowCellValue(e.RowIndex, column);
                column.RealColumnEdit.RaiseModified(this, EventArgs.Empty);
                column.RealColumnEdit.RaiseEditValueChanged(this, EventArgs.Empty);
                CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(e.RowIndex, column, value));
            };
            grid.ColumnDisplayIndexChanged += (s, e) => { if (!syncing && GridControl?.MainView == this) ColumnPositionChanged?.Invoke(e.Column.Tag, EventArgs.Empty); };
            grid.CellFormatting += (s, e) =>
            {
                if (GridControl?.MainView != this || e.RowIndex < 0 || e.ColumnIndex < 0 || e.RowIndex >= RowCount) return;
                var column = grid.Columns[e.ColumnIndex].Tag as GridColumn;
                if (column == null) return;
                if (!(column.ColumnEdit is RepositoryItemCheckEdit))
                {
                    e.Value = DisplayText(e.RowIndex, column, GetRowCellValue(e.RowIndex, column));
                    e.FormattingApplied = true;
                }
                if (RowStyle != null)
                {
                    var rowStyle = new RowStyleEventArgs(e.RowIndex);
                    RowStyle(this, rowStyle);
                    Apply(rowStyle.Appearance, e.CellStyle);
                }
                if (RowCellStyle != null)
                {
                    var cellStyle = new RowCellStyleEventArgs(e.RowIndex, column);
                    RowCellStyle(this, cellStyle);
                    Apply(cellStyle.Appearance, e.CellStyle);
                }
                // Only Info.DisplayText is used, written into the row header cell as its value
                // when the first visible column's cell is formatted; Handled and the appearance
                // are ignored and the handler cannot paint, while in DevExpress it can draw the
                // indicator itself and Handled stops the default painting.
                if (e.ColumnIndex == FirstVisibleColumn() && CustomDrawRowIndicator != null && OptionsView.ShowIndicator)
                {
                    var draw = new RowIndicatorCustomDrawEventArgs(e.RowIndex);
                    CustomDrawRowIndicator(this, draw);
                    grid.Rows[e.RowIndex].HeaderCell.Value = draw.Info.DisplayText;
                }
            };
        }

        private static void Apply(AppearanceObject appearance, DataGridViewCellStyle style)
        {
            if (appearance.BackColor != Color.Empty) style.BackColor = appearance.BackColor;
            if (appearance.ForeColor != Color.Empty) style.ForeColor = appearance.ForeColor;
            if (appearance.Font != null) style.Font = appearance.Font;
        }
        #endregion
    }

    public class RowClickEventArgs : MouseEventArgs
    {
        public RowClickEventArgs(MouseEventArgs e, int rowHandle) : base(e.Button, e.Clicks, e.X, e.Y, e.Delta) { RowHandle = rowHandle; }
        public int RowHandle { get; }
        public bool Handled { get; set; }
    }
    public delegate void RowClickEventHandler(object sender, RowClickEventArgs e);

    public class RowCellClickEventArgs : MouseEventArgs
    {
        public RowCellClickEventArgs(MouseEventArgs e, int rowHandle, GridColumn column, object cellValue) : base(e.Button, e.Clicks, e.X, e.Y, e.Delta)
        {
            RowHandle = rowHandle; Column = column; CellValue = cellValue;
        }
        public int RowHandle { get; }
        public GridColumn Column { get; }
        public object CellValue { get; }
    }
    public delegate void RowCellClickEventHandler(object sender, RowCellClickEventArgs e);

    public class RowStyleEventArgs : EventArgs
    {
        public RowStyleEventArgs(int rowHandle) { RowHandle = rowHandle; }
        public int RowHandle { get; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }
    public delegate void RowStyleEventHandler(object sender, RowStyleEventArgs e);

    public class RowCellStyleEventArgs : EventArgs
    {
        public RowCellStyleEventArgs(int rowHandle, GridColumn column) { RowHandle = rowHandle; Column = column; }
        public int RowHandle { get; }
        public GridColumn Column { get; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }
    public delegate void RowCellStyleEventHandler(object sender, RowCellStyleEventArgs e);

    /// <summary>What the row indicator (row header) of a row shows.</summary>
    public class IndicatorObjectInfoArgs
    {
        public string DisplayText { get; set; }
        public bool IsRowIndicator { get; internal set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }

    public class RowIndicatorCustomDrawEventArgs : EventArgs
    {
        public RowIndicatorCustomDrawEventArgs(int rowHandle) { RowHandle = rowHandle; Info.IsRowIndicator = true; }
        public int RowHandle { get; }
        public IndicatorObjectInfoArgs Info { get; } = new IndicatorObjectInfoArgs();
        public AppearanceObject Appearance { get { return Info.Appearance; } }
        public bool Handled { get; set; }
    }
    public delegate void RowIndicatorCustomDrawEventHandler(object sender, RowIndicatorCustomDrawEventArgs e);
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    internal enum GridHitTest { None, RowCell, RowIndicator, Column }

    /// <summary>What lies under a point of a grid view.</summary>
    public class GridHitInfo
    {
        internal GridHitTest HitTest { get; set; }
        public int RowHandle { get; internal set; } = GridControl.InvalidRowHandle;
        public GridColumn Column { get; internal set; }
        public bool InRow { get { return RowHandle >= 0 && (HitTest == GridHitTest.RowCell || HitTest == GridHitTest.RowIndicator); } }
        public bool InRowCell { get { return RowHandle >= 0 && HitTest == GridHitTest.RowCell; } }
    }
}

namespace DevExpress.Data
{
    public enum UnboundColumnType { Bound, Integer, Decimal, DateTime, String, Boolean, Object }
    public enum SummaryItemType { Sum, Min, Max, Count, Average, Custom, None }

    public class SelectionChangedEventArgs : EventArgs
    {
        /// <summary>
        /// controllerRow is dropped; DevExpress exposes it as ControllerRow, which this stub lacks,
        /// so a handler cannot learn which row was added.
        /// </summary>
        public SelectionChangedEventArgs(CollectionChangeAction action, int controllerRow) { Action = action; }
        public CollectionChangeAction Action { get; }
    }
    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);
}
