// Written for the build: the frames of ErpTerminalSettingForm written from their callers (RootFrame,
// BufferColumnFrame, BufferRelationColumnsFrame, BarcodeQueryFrame, LayoutEditorFrame, LayoutEditorCollectionFrame,
// BufferViewFrame, MappingInfoForm, StoreQueryFrame) edit the listed fields of their node's row: a check box for a
// Boolean column, the setting's buffer columns for a ...BufferColumnID, the owner's metadata tables for
// FLinkSourceID, the columns of the row's FLinkSourceID table for FLinkColumnID/FQueryLinkColumnID, a text box
// otherwise. A frame may add a grid of the rows under its node (a child source of the setting).
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Furious.Data;
using Selvirio.Business;

namespace Selvirio.UI.ErpTerminal
{
    public class TerminalRowFrame : ErpSettingFrameBase
    {
        private readonly string[] fields;
        private readonly Dictionary<string, BaseEdit> editors = new Dictionary<string, BaseEdit>(StringComparer.OrdinalIgnoreCase);
        private readonly TableLayoutPanel fieldsPanel = new TableLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
        private GridControl rowsGrid;
        private SmartSource rowsSource;

        protected TerminalRowFrame(params string[] fields)
        {
            this.fields = fields;
        }

        /// <summary>The grid of the rows under the node, when the frame shows one.</summary>
        protected GridView RowsView { get; private set; }

        /// <summary>Whether the node shows the row's local name (saved names are put on the node).</summary>
        protected virtual bool ShowsRowName { get { return false; } }

        protected DataRow Row
        {
            get { return Current is DataRowView ? ((DataRowView)Current).Row : Current as DataRow; }
        }

        protected override void OnInitialization()
        {
            base.OnInitialization();
            var captions = new List<string>();
            var controls = new List<Control>();
            foreach (string field in fields)
            {
                BaseEdit editor = CreateEditor(field);
                editors[field] = editor;
                captions.Add(field);
                controls.Add(editor);
            }
            PropertyFrameLayout.Build(fieldsPanel, captions.ToArray(), controls.ToArray());
            Controls.Add(fieldsPanel);
        }

        private BaseEdit CreateEditor(string field)
        {
            DataColumn column = Row == null ? null : Row.Table.Columns[field];
            if (column != null && column.DataType == typeof(bool))
                return new CheckEdit();
            if (field.EndsWith("BufferColumnID", StringComparison.OrdinalIgnoreCase)
                || field.EndsWith("SourceID", StringComparison.OrdinalIgnoreCase)
                || field.EndsWith("ColumnID", StringComparison.OrdinalIgnoreCase))
                return new ImageComboBoxEdit();
            return new TextEdit();
        }

        public override void RegisterEditors()
        {
            base.RegisterEditors();
            foreach (string field in fields)
                RegisterEditor(field, field, "EditValue", editors[field]);
        }

        public override void UpdateEditorValues(object currentObject)
        {
            Current = currentObject;
            foreach (var pair in editors)
            {
                var combo = pair.Value as ImageComboBoxEdit;
                if (combo == null) continue;
                combo.Properties.Items.Clear();
                foreach (KeyValuePair<object, string> item in GetChoices(pair.Key))
                    combo.Properties.Items.Add(new ImageComboBoxItem(item.Value, item.Key, -1));
            }
            base.UpdateEditorValues(currentObject);
            if (rowsGrid != null) rowsGrid.RefreshDataSource();
        }

        /// <summary>The values an id field may take, with their captions.</summary>
        protected virtual IEnumerable<KeyValuePair<object, string>> GetChoices(string field)
        {
            if (field.EndsWith("BufferColumnID", StringComparison.OrdinalIgnoreCase))
            {
                foreach (DataRow column in BufferColumn.CurrentTable.Rows)
                    if (column.RowState != DataRowState.Deleted)
                        yield return new KeyValuePair<object, string>(column["FRowID"], string.Format("{0}({1})", CommonHelper.GetLocalName(column), column["FColumnName"]));
            }
            else if (field.Equals("FLinkSourceID", StringComparison.OrdinalIgnoreCase))
            {
                string filter = CommonHelper.GetSupportOwnerFilter(SettingForm.ErpTable, OwnerId, "FOwnerID");
                foreach (DataRow table in DbSelvirio.ExecuteTable("SELECT FRowID, FChsName, FChtName, FEnName FROM V_MetadataTable WHERE " + filter + " ORDER BY FOrder").Rows)
                    yield return new KeyValuePair<object, string>(table["FRowID"], CommonHelper.GetLocalName(table));
            }
            else if (Row != null && Row.Table.Columns.Contains("FLinkSourceID") && Row["FLinkSourceID"] is Guid)
            {
                foreach (RecordInfo column in GetMetadataColumns((Guid)Row["FLinkSourceID"]) ?? new List<RecordInfo>())
                    yield return new KeyValuePair<object, string>(column.PrimaryKey, column.ToString());
            }
        }

        protected override void OnWriteMemberValue(EditorInfo editorInfo, object oldValue, object newValue)
        {
            base.OnWriteMemberValue(editorInfo, oldValue, newValue);
            // The columns offered depend on the source.
            if (editorInfo.Key.Equals("FLinkSourceID", StringComparison.OrdinalIgnoreCase) && !Equals(oldValue, newValue))
                UpdateEditorValues(Current);
            FrameContainer.ReBuildActions();
        }

        /// <summary>Shows the rows of <paramref name="source"/> under the fields, with the given columns.</summary>
        protected void ShowRows(object source, params string[] columns)
        {
            rowsGrid = new GridControl { Dock = DockStyle.Fill };
            rowsSource = source as SmartSource;
            RowsView = new GridView { GridControl = rowsGrid };
            rowsGrid.MainView = RowsView;
            RowsView.OptionsView.ShowGroupPanel = false;
            foreach (string column in columns)
                RowsView.Columns.Add(new GridColumn { FieldName = column, Caption = column, Visible = true, VisibleIndex = RowsView.Columns.Count });
            RowsView.CellValueChanged += (sender, e) => FrameContainer.ReBuildActions();
            rowsGrid.DataSource = source;
            Controls.Add(rowsGrid);
            rowsGrid.BringToFront();
        }

        public override bool HasChanged
        {
            get { return base.HasChanged || rowsSource != null && rowsSource.HasChanged; }
        }

        public override void AcceptChanges()
        {
            base.AcceptChanges();
            if (ShowsRowName && Row != null)
                CurrentNode["FCaption"] = CommonHelper.GetLocalName(Row);
        }
    }

    /// <summary>The setting's bill (FBillKey, FBillType).</summary>
    public class RootFrame : TerminalRowFrame
    {
        public RootFrame() : base("FBillKey", "FBillType") { }
    }

    /// <summary>A column of the scan buffer.</summary>
    public class BufferColumnFrame : TerminalRowFrame
    {
        public BufferColumnFrame()
            : base("FColumnName", "FChsName", "FChtName", "FEnName", "FSummaryType", "FIsMustInput", "FIsCommit", "FIsNewTriggerColumn",
                "FDisplayInSearchView", "FCanInhertedValue", "FIsMatchColumn", "FCanBatchModifyInPackage", "FCanModifyContainerBarcode",
                "FCanModifyDeductedBarcode", "FMasterBufferColumnID", "FExpressionOnChanged") { }

        public override void AcceptChanges()
        {
            base.AcceptChanges();
            CurrentNode["FCaption"] = string.Format("{0}({1})", CommonHelper.GetLocalName(Row), Row["FColumnName"]);
        }
    }

    /// <summary>A table joined to the buffer; its columns are the buffer columns linked to it.</summary>
    public class BufferRelationColumnsFrame : TerminalRowFrame
    {
        public BufferRelationColumnsFrame()
            : base("FLinkSourceID", "FChsName", "FChtName", "FEnName", "FCanInhertedValue", "FCanBatchModifyInPackage", "FFilter") { }

        protected override bool ShowsRowName { get { return true; } }

        protected override void OnInitialization()
        {
            base.OnInitialization();
            // The form filters the buffer columns to this table's.
            ShowRows(BufferColumn, "FColumnName", "FChsName", "FLinkColumnID");
        }
    }

    /// <summary>How a scanned barcode is looked up (source, its key column, filter) and which buffer columns take the result.</summary>
    public class BarcodeQueryFrame : TerminalRowFrame
    {
        public BarcodeQueryFrame() : base("FLinkSourceID", "FQueryLinkColumnID", "FFilter") { }

        protected override void OnInitialization()
        {
            base.OnInitialization();
            ShowRows(BarcodeMapping, "FLinkColumnID", "FBufferColumnID");
        }
    }

    /// <summary>An editor of the handheld's layout.</summary>
    public class LayoutEditorFrame : TerminalRowFrame
    {
        public LayoutEditorFrame()
            : base("FEditorKey", "FChsName", "FChtName", "FEnName", "FDisplayBufferColumnID", "FValueBufferColumnID", "FIsReadOnly",
                "FInputType", "FInputScaleLength") { }

        protected override bool ShowsRowName { get { return true; } }
    }

    /// <summary>The editors of one layout page, in order.</summary>
    public class LayoutEditorCollectionFrame : TerminalRowFrame
    {
        protected override void OnInitialization()
        {
            base.OnInitialization();
            ShowRows(LayoutEditor, "FEditorKey", "FChsName", "FOrder");
        }

        public override void AcceptChanges()
        {
            base.AcceptChanges();
            SettingForm.RefrushLayoutEditorNodes();
        }
    }

    /// <summary>The buffer columns the handheld's list shows, in order and alignment.</summary>
    public class BufferViewFrame : TerminalRowFrame
    {
        protected override void OnInitialization()
        {
            base.OnInitialization();
            ShowRows(BufferView, "FBufferColumnID", "FOrder", "FAlign");
        }
    }

    /// <summary>Where each buffer column's value comes from and where it shows (read only).</summary>
    public class MappingInfoForm : TerminalRowFrame
    {
        private readonly DataTable mappings = new DataTable("Mappings");

        public MappingInfoForm()
        {
            foreach (string column in new[] { "FColumnName", "FChsName", "FQueryColumn", "FEditor" })
                mappings.Columns.Add(column, typeof(string));
        }

        protected override void OnInitialization()
        {
            base.OnInitialization();
            ShowRows(mappings, "FColumnName", "FChsName", "FQueryColumn", "FEditor");
            RowsView.OptionsBehavior.Editable = false;
        }

        public override void UpdateEditorValues(object currentObject)
        {
            mappings.Rows.Clear();
            foreach (DataRow column in BufferColumn.CurrentTable.Rows)
            {
                if (column.RowState == DataRowState.Deleted) continue;
                string query = null, editor = null;
                foreach (DataRow mapping in BarcodeMapping.CurrentTable.Select(string.Format("FBufferColumnID = '{0}'", column["FRowID"])))
                    query = Convert.ToString(mapping["FLinkColumnID"]);
                foreach (DataRow layout in LayoutEditor.CurrentTable.Select(string.Format("FValueBufferColumnID = '{0}'", column["FRowID"])))
                    editor = CommonHelper.GetLocalName(layout);
                mappings.Rows.Add(column["FColumnName"], CommonHelper.GetLocalName(column), query, editor);
            }
            base.UpdateEditorValues(currentObject);
        }
    }

    /// <summary>The stock lookup: its source, the buffer columns it is matched by and the columns it shows.</summary>
    public class StoreQueryFrame : TerminalRowFrame
    {
        public StoreQueryFrame() : base("FLinkSourceID") { }

        protected override void OnInitialization()
        {
            base.OnInitialization();
            ShowRows(StoreMapping, "FLinkColumnID", "FBufferColumnID", "FOrder");
        }
    }
}
