// Stands in for DevExpress WinForms (DevExpress.XtraVerticalGrid, .Rows, .Events, DevExpress.XtraNavBar): written from
// the project's callers only. A vertical grid shows its rows (caption, value) in a DataGridView; a row's value is its
// field of the first record of the DataSource, or its own Value when there is none. A nav bar shows groups of links.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraVerticalGrid.Events;
using DevExpress.XtraVerticalGrid.Rows;

namespace DevExpress.XtraVerticalGrid.Rows
{
    /// <summary>
    /// Vertical grid rows, their change events and a nav bar of groups and links, drawn with stock
    /// Windows Forms controls. The grid fills a two-column DataGridView (caption, value) from its
    /// rows and writes an edited cell back through RowProperties.Value. The nav bar rebuilds a
    /// column of group buttons and link labels whenever a group or link is added. Unlike
    /// DevExpress, which paints these controls itself, the grid here shows and edits only the first
    /// record of its DataSource.
    /// </summary>
    public class RowProperties
    {
        private object value;
        internal BaseRow Row;
        public string FieldName { get; set; } = string.Empty;
        public string Caption { get; set; } = string.Empty;
        public bool ReadOnly { get; set; }
        public RepositoryItem RowEdit { get; set; }

        /// <summary>The row's value: its field of the grid's current record, or its own value when unbound.</summary>
        public object Value
        {
            get
            {
                var grid = Row?.Grid;
                var pd = grid?.Property(FieldName);
                return pd != null ? pd.GetValue(grid.Record) : value;
            }
            set
            {
                var grid = Row?.Grid;
                var pd = grid?.Property(FieldName);
                if (pd != null) pd.SetValue(grid.Record, value ?? (grid.Record is System.Data.DataRowView ? DBNull.Value : null));
                else this.value = value;
                grid?.OnRowValueChanged(Row, value);
            }
        }
    }

    public class BaseRow
    {
        internal VGridControl Grid;
        public BaseRow() { ChildRows = new VGridRows(this); Properties.Row = this; }
        public string Name { get; set; } = string.Empty;
        public int Height { get; set; }
        public object Tag { get; set; }
        public bool Visible { get; set; } = true;
        public RowProperties Properties { get; } = new RowProperties();
        public VGridRows ChildRows { get; }
    }

    public class EditorRow : BaseRow
    {
        public EditorRow() { }
        public EditorRow(string fieldName) { Properties.FieldName = fieldName; Properties.Caption = fieldName; }
    }

    public class CategoryRow : BaseRow
    {
        public CategoryRow() { }
        public CategoryRow(string caption) { Properties.Caption = caption; }
    }

    public class VGridRows : IEnumerable<BaseRow>
    {
        private readonly List<BaseRow> rows = new List<BaseRow>();
        private readonly VGridControl grid;
        private readonly BaseRow parent;
        internal VGridRows(VGridControl grid) { this.grid = grid; }
        internal VGridRows(BaseRow parent) { this.parent = parent; }
        private VGridControl Grid { get { return grid ?? parent?.Grid; } }
        public int Count { get { return rows.Count; } }
        public BaseRow this[int index] { get { return rows[index]; } }
        public BaseRow this[string name] { get { return rows.FirstOrDefault(r => r.Name == name); } }
        public void Add(BaseRow row) { rows.Add(row); Grid?.OnRowsChanged(); }
        public void AddRange(BaseRow[] rows) { this.rows.AddRange(rows); Grid?.OnRowsChanged(); }
        public void Remove(BaseRow row) { rows.Remove(row); Grid?.OnRowsChanged(); }
        public void Clear() { rows.Clear(); Grid?.OnRowsChanged(); }
        public IEnumerator<BaseRow> GetEnumerator() { return rows.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}

namespace DevExpress.XtraVerticalGrid
{
    public enum RowChangeTypeEnum { Value, Caption, FieldName, Visible, Expanded, Height, RowEdit, Add, Delete, CellValueChanged }
}

namespace DevExpress.XtraVerticalGrid.Events
{

    public class RowChangedEventArgs : EventArgs
    {
        public RowChangedEventArgs(BaseRow row, RowChangeTypeEnum changeType) { Row = row; ChangeType = changeType; }
        public BaseRow Row { get; }
        public RowProperties Properties { get { return Row.Properties; } }
        public RowChangeTypeEnum ChangeType { get; }
    }
    public delegate void RowChangedEventHandler(object sender, RowChangedEventArgs e);

    public class CellValueChangedEventArgs : EventArgs
    {
        public CellValueChangedEventArgs(BaseRow row, int recordIndex, object value) { Row = row; RecordIndex = recordIndex; Value = value; }
        public BaseRow Row { get; }
        public int RecordIndex { get; }
        public object Value { get; }
    }
    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);
}

namespace DevExpress.XtraVerticalGrid
{
    public enum LayoutViewStyle { BandsView, SingleRecordView, MultiRecordView, SingleRecordWithRowCaptionAutoSpan }

    public class VGridOptionsView { public bool ShowButtons { get; set; } = true; }
    public class VGridOptionsBehavior { public bool AutoFocusNewRecord { get; set; } }

    /// <summary>Rows of caption and value, one record at a time.</summary>
    public class VGridControl : Control, ISupportInitialize
    {
        private readonly DataGridView grid = new DataGridView
        {
            Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false,
            ColumnHeadersVisible = false, SelectionMode = DataGridViewSelectionMode.CellSelect, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
            BackgroundColor = SystemColors.Window,
        };
        private object dataSource;
        private bool filling;
        private int updating;

        public VGridControl()
        {
            Rows = new VGridRows(this);
            grid.Columns.Add(new DataGridViewTextBoxColumn { ReadOnly = true, FillWeight = 40 });
            grid.Columns.Add(new DataGridViewTextBoxColumn { FillWeight = 60 });
            grid.DataError += (s, e) => e.ThrowException = false;
            grid.CellValueChanged += OnCellValueChanged;
            Controls.Add(grid);
        }

        public VGridRows Rows { get; }
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
        /// <summary>
        /// LayoutStyle, RecordWidth and RowHeaderWidth are only stored and never change the display
        /// in this stub, unlike DevExpress, where they set the grid's layout and widths.
        /// </summary>
        public LayoutViewStyle LayoutStyle { get; set; }
        public int RecordWidth { get; set; }
        public int RowHeaderWidth { get; set; }
        public BorderStyles BorderStyle { get; set; }
        public VGridOptionsView OptionsView { get; } = new VGridOptionsView();
        public VGridOptionsBehavior OptionsBehavior { get; } = new VGridOptionsBehavior();

        public event RowChangedEventHandler RowChanged;
        public event CellValueChangedEventHandler CellValueChanged;

        /// <summary>The records shown (the first one is edited).</summary>
        public object DataSource
        {
            get { return dataSource; }
            set { dataSource = value; Fill(); }
        }

        /// <summary>
        /// The edited record is always the first item of the list, unlike DevExpress, where several
        /// records can be shown and the focused record can be moved.
        /// </summary>
        internal object Record
        {
            get
            {
                var list = dataSource == null ? null : ListBindingHelper.GetList(dataSource) as IList;
                return list != null && list.Count > 0 ? list[0] : null;
            }
        }

        internal PropertyDescriptor Property(string fieldName)
        {
            if (Record == null || string.IsNullOrEmpty(fieldName)) return null;
            return ListBindingHelper.GetListItemProperties(dataSource).Find(fieldName, true);
        }

        public bool PostEditor() { return !grid.IsCurrentCellInEditMode || grid.EndEdit(); }

        public void BeginInit() { updating++; }
        public void EndInit() { if (updating > 0) updating--; Fill(); }
        public void BeginUpdate() { BeginInit(); }
        public void EndUpdate() { EndInit(); }

        internal void OnRowsChanged() { Fill(); }

        internal void OnRowValueChanged(BaseRow row, object value)
        {
            Fill();
            RowChanged?.Invoke(this, new RowChangedEventArgs(row, RowChangeTypeEnum.Value));
        }

        /// <summary>
        /// Child rows are listed right after their parent and always shown, with no way to expand
        /// or collapse them, unlike DevExpress, where a category row can fold its children away.
        /// </summary>
        private IEnumerable<BaseRow> AllRows(IEnumerable<BaseRow> rows)
        {
            foreach (var row in rows)
            {
                row.Grid = this;
                yield return row;
                foreach (var child in AllRows(row.ChildRows)) yield return child;
            }
        }

        private void Fill()
        {
            if (updating > 0 || filling) return;
            filling = true;
            try
            {
                grid.Rows.Clear();
                foreach (var row in AllRows(Rows).Where(r => r.Visible))
                {
                    int index = grid.Rows.Add(row.Properties.Caption, row is CategoryRow ? null : DisplayText(row));
                    var gridRow = grid.Rows[index];
                    gridRow.Tag = row;
                    gridRow.ReadOnly = row is CategoryRow || row.Properties.ReadOnly || (row.Properties.RowEdit?.ReadOnly ?? false);
                    if (row is CategoryRow) gridRow.DefaultCellStyle.Font = new Font(Font, FontStyle.Bold);
                }
            }
            finally { filling = false; }
        }

        private static string DisplayText(BaseRow row)
        {
            object value = row.Properties.Value;
            return row.Properties.RowEdit != null ? row.Properties.RowEdit.GetDisplayText(value) : value?.ToString();
        }

        private void OnCellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (filling || e.RowIndex < 0 || e.ColumnIndex != 1) return;
            var row = grid.Rows[e.RowIndex].Tag as BaseRow;
            if (row == null) return;
            object entered = grid.Rows[e.RowIndex].Cells[1].Value;
            object value = Convert(entered, row);
            row.Properties.Value = value;
            CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(row, 0, value));
        }

        /// <summary>Turns the entered text into the value an item stands for, or the type of the current value.</summary>
        private static object Convert(object entered, BaseRow row)
        {
            string text = entered?.ToString();
            if (row.Properties.RowEdit is RepositoryItemImageComboBox combo)
            {
                var item = combo.Items.FirstOrDefault(i => i.Description == text);
                if (item != null) return item.Value;
            }
            object current = row.Properties.Value;
            if (current == null || current == DBNull.Value || current is string || text == null) return text;
            try { return System.Convert.ChangeType(text, current.GetType()); }
            catch (FormatException) { return text; }
            catch (InvalidCastException) { return text; }
        }
    }

    /// <summary>A vertical grid whose rows are set in code.</summary>
    public class PropertyGridControl : VGridControl { }
}

namespace DevExpress.XtraNavBar
{
    public enum NavBarGroupStyle { Default, SmallIconsText, LargeIconsText, SmallIconsList, LargeIconsList, ControlContainer }

    public class NavBarLinkEventArgs : EventArgs
    {
        public NavBarLinkEventArgs(NavBarItemLink link) { Link = link; }
        public NavBarItemLink Link { get; }
    }
    public delegate void NavBarLinkEventHandler(object sender, NavBarLinkEventArgs e);

    public class NavBarItem
    {
        public NavBarItem() { }
        public NavBarItem(string caption) { Caption = caption; }
        public string Caption { get; set; } = string.Empty;
        public string Name { get; set; } = string.Empty;
        public Image SmallImage { get; set; }
        public Image LargeImage { get; set; }
        public object Tag { get; set; }
        public event NavBarLinkEventHandler LinkClicked;
        internal void RaiseLinkClicked(NavBarItemLink link) { LinkClicked?.Invoke(this, new NavBarLinkEventArgs(link)); }
    }

    public class NavBarItemLink
    {
        internal NavBarItemLink(NavBarItem item) { Item = item; }
        public NavBarItem Item { get; }
    }

    public class NavLinkCollection : List<NavBarItemLink>
    {
        internal Action Changed;
        public NavBarItemLink Add(NavBarItem item) { var link = new NavBarItemLink(item); base.Add(link); Changed?.Invoke(); return link; }
    }

    public class NavBarGroup
    {
        public NavBarGroup() { ItemLinks = new NavLinkCollection(); }
        public NavBarGroup(string caption) : this() { Caption = caption; }
        public string Caption { get; set; } = string.Empty;
        public string Name { get; set; } = string.Empty;
        public bool Expanded { get; set; }
        public Image SmallImage { get; set; }
        public Image LargeImage { get; set; }
        public NavBarGroupStyle GroupStyle { get; set; }
        public NavLinkCollection ItemLinks { get; }
    }

    public class NavGroupCollection : List<NavBarGroup>
    {
        internal Action Changed;
        public NavBarGroup Add() { var g = new NavBarGroup(); Add(g); return g; }
        public new NavBarGroup Add(NavBarGroup group) { group.ItemLinks.Changed = Changed; if (!Contains(group)) base.Add(group); Changed?.Invoke(); return group; }
        public new void AddRange(IEnumerable<NavBarGroup> groups) { foreach (var g in groups.ToList()) Add(g); }
        public new void Clear() { base.Clear(); Changed?.Invoke(); }
    }

    public class NavItemCollection : List<NavBarItem>
    {
        public NavBarItem Add() { return Add(new NavBarItem()); }
        public new NavBarItem Add(NavBarItem item) { base.Add(item); return item; }
    }

    public class OptionsNavPane { public int ExpandedWidth { get; set; } }

    /// <summary>Groups of links: a header button per group and a link per item.</summary>
    public class NavBarControl : Control, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
        private readonly FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true };
        private int updating;

        public NavBarControl()
        {
            Groups = new NavGroupCollection { Changed = Rebuild };
            Controls.Add(panel);
        }

        public NavGroupCollection Groups { get; }
        public NavItemCollection Items { get; } = new NavItemCollection();
        public NavBarGroup ActiveGroup { get; set; }
        public BorderStyles BorderStyle { get; set; }
        public OptionsNavPane OptionsNavPane { get; } = new OptionsNavPane();
        public event NavBarLinkEventHandler LinkClicked;

        public void BeginUpdate() { updating++; }
        public void EndUpdate() { if (updating > 0) updating--; Rebuild(); }

        private void Rebuild()
        {
            if (updating > 0) return;
            panel.SuspendLayout();
            panel.Controls.Clear();
            int width = Math.Max(OptionsNavPane.ExpandedWidth, Width) - 8;
            foreach (var group in Groups)
            {
                var header = new Button { Text = group.Caption, Image = group.SmallImage, ImageAlign = ContentAlignment.MiddleLeft, Width = width, TextAlign = ContentAlignment.MiddleCenter };
                var links = new List<Control>();
                var g = group;
                header.Click += (s, e) => { g.Expanded = !g.Expanded; foreach (var l in links) l.Visible = g.Expanded; ActiveGroup = g; };
                panel.Controls.Add(header);
                foreach (var link in group.ItemLinks)
                {
                    var l = link;
                    var label = new LinkLabel { Text = link.Item.Caption, AutoSize = false, Width = width, Visible = group.Expanded };
                    label.LinkClicked += (s, e) => { l.Item.RaiseLinkClicked(l); LinkClicked?.Invoke(this, new NavBarLinkEventArgs(l)); };
                    links.Add(label);
                    panel.Controls.Add(label);
                }
            }
            panel.ResumeLayout();
        }
    }
}
