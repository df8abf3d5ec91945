// Written for the build from its callers (LogicalTableForm, which registers it for a table's columns node and hands it
// its sources, images, SourceTableRecords, IsRelationColumns and AvailableColumns — the columns of the source table
// behind the node; RelationColumnsFrame, which derives from it, lays its relation page beside the columns page and
// reads the sources, images and the node's row): the logical columns of the focused table or relation (ColumnSource as
// the form filtered it) beside the source columns not yet taken, a column added or removed between them, and the
// selected column edited in the frame CreateColumnFrame makes. The form saves ColumnSource.
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using Furious.Common;
using Furious.Data;

namespace Selvirio.UI
{
    public class LogicalColumnsFrame : FrameBase
    {
        protected GroupControl groupControl1;
        protected GroupControl groupControl2;
        protected GroupControl groupControl3;
        protected ImageListBoxControl ilbcSelectColumns;
        protected ImageListBoxControl ilbcUnSelectColumns;
        protected SplitContainerControl splitContainerControl1;
        protected DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        protected DevExpress.XtraTab.XtraTabPage xtraTabPage1;
        private PanelControl panelButtons;
        private SimpleButton btnAdd;
        private SimpleButton btnRemove;
        private LogicalColumnFrame columnFrame;

        public LogicalColumnsFrame()
        {
            InitializeComponent();
        }

        /// <summary>The node's row: the logical table's, or the relation table's (T_Metadata_LogicalTableRelation).</summary>
        public new DataRow Current
        {
            get { return (DataRow)base.Current; }
        }

        public ImageCollection Images
        {
            get { return GetProperitesObject<ImageCollection>("ImageList"); }
        }

        /// <summary>V_Erp: the owner levels.</summary>
        public SmartSource ErpSource
        {
            get { return GetProperitesObject<SmartSource>("ErpSource"); }
        }

        /// <summary>T_Metadata_LogicalTable rows.</summary>
        public SmartSource TableSource
        {
            get { return GetProperitesObject<SmartSource>("TableSource"); }
        }

        /// <summary>T_Metadata_LogicalColumn rows of the current logical table.</summary>
        public SmartSource ColumnSource
        {
            get { return GetProperitesObject<SmartSource>("ColumnSource"); }
        }

        /// <summary>T_Metadata_LogicalTableRelation rows of the current logical table.</summary>
        public SmartSource RelationTableSource
        {
            get { return GetProperitesObject<SmartSource>("RelationTableSource"); }
        }

        /// <summary>T_Metadata_LogicalColumnRelation rows (the key pairs) of the current relation table.</summary>
        public SmartSource RelationColumnSource
        {
            get { return GetProperitesObject<SmartSource>("RelationColumnSource"); }
        }

        /// <summary>True for a relation table's columns (their FRelationTableID is the node's row).</summary>
        protected bool IsRelationColumns
        {
            get { return GetProperitesObject<bool>("IsRelationColumns"); }
        }

        /// <summary>The metadata tables already read (V_MetadataTable), by id; shared by the form's frames.</summary>
        protected Dictionary<Guid, IgnoreCaseHashtable> SourceTableRecords
        {
            get { return GetProperitesObject<Dictionary<Guid, IgnoreCaseHashtable>>("SourceTableRecords"); }
        }

        public override bool HasChanged
        {
            get { return base.HasChanged || ColumnSource.HasChanged || (columnFrame != null && columnFrame.HasChanged); }
        }

        /// <summary>Makes the frame that edits the selected column.</summary>
        protected virtual LogicalColumnFrame CreateColumnFrame()
        {
            return new LogicalColumnFrame();
        }

        protected override void OnInitialization()
        {
            base.OnInitialization();
            ilbcSelectColumns.ImageList = Images;
            ilbcUnSelectColumns.ImageList = Images;
            ilbcSelectColumns.SelectedIndexChanged += (sender, e) => ShowColumn();
            btnAdd.Click += BtnAddClick;
            btnRemove.Click += BtnRemoveClick;
        }

        public override void UpdateEditorValues(object currentObject)
        {
            base.UpdateEditorValues(currentObject);
            RefrushColumns();
        }

        public override void AcceptChanges()
        {
            base.AcceptChanges();
            if (columnFrame != null) columnFrame.AcceptChanges();
        }

        public override void CancelChanges()
        {
            base.CancelChanges();
            if (columnFrame != null) columnFrame.CancelChanges();
            // The form has rolled the rows back: the lists follow them.
            RefrushColumns();
        }

        private int ColumnImage
        {
            get { return Images.Images.IndexOf(Images.Images["Column"]); }
        }

        private IEnumerable<IgnoreCaseHashtable> AvailableColumns
        {
            get { return GetProperitesObject<IEnumerable<IgnoreCaseHashtable>>("AvailableColumns"); }
        }

        /// <summary>A logical column shown under its alias.</summary>
        private ColumnInfo SelectedColumnInfo(DataRowView row)
        {
            IgnoreCaseHashtable record = CommonHelper.GetHashtableByRow(row);
            record["FColumnName"] = record["FAlias"];
            return new ColumnInfo((Guid)row["FRowID"], record);
        }

        private DataRow ColumnRow(Guid columnId)
        {
            DataRow[] rows = ColumnSource.CurrentTable.Select(string.Format("FRowID = '{0}'", columnId));
            return rows.Length > 0 ? rows[0] : null;
        }

        /// <summary>
        /// Lists the node's logical columns (ColumnSource as filtered by the form) and, of the available source columns,
        /// those no logical column links yet.
        /// </summary>
        private void RefrushColumns()
        {
            ilbcSelectColumns.Items.Clear();
            ilbcUnSelectColumns.Items.Clear();
            var linked = new List<object>();
            foreach (DataRowView row in ColumnSource.CurrentView)
            {
                ilbcSelectColumns.Items.Add(SelectedColumnInfo(row), ColumnImage);
                linked.Add(row["FLinkColumnID"]);
            }
            foreach (IgnoreCaseHashtable column in AvailableColumns)
            {
                if (!linked.Contains(column["FRowID"]))
                {
                    ilbcUnSelectColumns.Items.Add(new ColumnInfo(column), ColumnImage);
                }
            }
            if (ilbcSelectColumns.Items.Count > 0) ilbcSelectColumns.SelectedIndex = 0;
            ShowColumn();
        }

        /// <summary>Shows the selected column in the column frame (none selected: no frame).</summary>
        private void ShowColumn()
        {
            DataRow row = ilbcSelectColumns.SelectedValue == null ? null : ColumnRow(((ColumnInfo)ilbcSelectColumns.SelectedValue).ColumnId);
            if (row == null)
            {
                if (columnFrame != null) columnFrame.Visible = false;
                return;
            }
            if (columnFrame == null)
            {
                columnFrame = CreateColumnFrame();
                columnFrame.Initialization(row, FrameContainer, groupControl3);
            }
            else
            {
                columnFrame.UpdateEditorValues(row);
            }
            columnFrame.Visible = true;
        }

        /// <summary>The metadata table a source column belongs to (read once, then kept in SourceTableRecords).</summary>
        private IgnoreCaseHashtable SourceTableRecord(Guid tableId)
        {
            IgnoreCaseHashtable record;
            if (!SourceTableRecords.TryGetValue(tableId, out record))
            {
                record = DbSelvirio.ExecuteDbRecord("Select FRowID, FTableName, FChsName, FChtName, FEnName From V_MetadataTable Where FRowID = '{0}'", tableId);
                SourceTableRecords[tableId] = record;
            }
            return record;
        }

        /// <summary>Takes the selected source column as a logical column of the node, after the table's last column.</summary>
        private void BtnAddClick(object sender, EventArgs e)
        {
            if (ilbcUnSelectColumns.SelectedValue == null) return;
            var column = (ColumnInfo)ilbcUnSelectColumns.SelectedValue;
            IgnoreCaseHashtable table = SourceTableRecord((Guid)column.Record["FTableID"]);
            DataRowView row = ColumnSource.AddNew();
            row["FRowID"] = Guid.NewGuid();
            row["FOwnerID"] = column.Record["FOwnerID"];
            if (IsRelationColumns) row["FRelationTableID"] = Current["FRowID"];
            row["FLinkColumnID"] = column.ColumnId;
            row["FAlias"] = column.Record["FColumnName"];
            row["FChsName"] = column.Record["FChsName"];
            row["FChtName"] = column.Record["FChtName"];
            row["FEnName"] = column.Record["FEnName"];
            row["FTableChsName"] = table["FChsName"];
            row["FTableChtName"] = table["FChtName"];
            row["FTableEnName"] = table["FEnName"];
            row["FOrder"] = CommonHelper.GetNextOrder(ColumnSource.CurrentTable, "FOrder", ColumnSource.CreateCurrentFilterByParentRow());
            row.EndEdit();
            ilbcUnSelectColumns.Items.RemoveAt(ilbcUnSelectColumns.SelectedIndex);
            ilbcSelectColumns.SelectedIndex = ilbcSelectColumns.Items.Add(SelectedColumnInfo(row), ColumnImage);
            FrameContainer.ReBuildActions();
        }

        /// <summary>Drops the selected logical column; its source column is offered again.</summary>
        private void BtnRemoveClick(object sender, EventArgs e)
        {
            if (ilbcSelectColumns.SelectedValue == null) return;
            DataRow row = ColumnRow(((ColumnInfo)ilbcSelectColumns.SelectedValue).ColumnId);
            object linkId = row["FLinkColumnID"];
            row.Delete();
            ilbcSelectColumns.Items.RemoveAt(ilbcSelectColumns.SelectedIndex);
            foreach (IgnoreCaseHashtable column in AvailableColumns)
            {
                if (Equals(column["FRowID"], linkId))
                {
                    ilbcUnSelectColumns.SelectedIndex = ilbcUnSelectColumns.Items.Add(new ColumnInfo(column), ColumnImage);
                }
            }
            ShowColumn();
            FrameContainer.ReBuildActions();
        }

        private void InitializeComponent()
        {
            xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
            splitContainerControl1 = new SplitContainerControl();
            groupControl1 = new GroupControl();
            ilbcUnSelectColumns = new ImageListBoxControl();
            groupControl2 = new GroupControl();
            ilbcSelectColumns = new ImageListBoxControl();
            panelButtons = new PanelControl();
            btnAdd = new SimpleButton();
            btnRemove = new SimpleButton();
            groupControl3 = new GroupControl();
            SuspendLayout();

            ilbcUnSelectColumns.Dock = DockStyle.Fill;
            ilbcUnSelectColumns.Name = "ilbcUnSelectColumns";
            groupControl1.Controls.Add(ilbcUnSelectColumns);
            groupControl1.Dock = DockStyle.Fill;
            groupControl1.Name = "groupControl1";
            groupControl1.Text = "未选择的数据列";

            btnAdd.Location = new System.Drawing.Point(4, 40);
            btnAdd.Name = "btnAdd";
            btnAdd.Size = new System.Drawing.Size(40, 23);
            btnAdd.Text = ">";
            btnRemove.Location = new System.Drawing.Point(4, 70);
            btnRemove.Name = "btnRemove";
            btnRemove.Size = new System.Drawing.Size(40, 23);
            btnRemove.Text = "<";
            panelButtons.Controls.Add(btnAdd);
            panelButtons.Controls.Add(btnRemove);
            panelButtons.Dock = DockStyle.Left;
            panelButtons.Width = 50;
            ilbcSelectColumns.Dock = DockStyle.Fill;
            ilbcSelectColumns.Name = "ilbcSelectColumns";
            groupControl2.Controls.Add(ilbcSelectColumns);
            groupControl2.Controls.Add(panelButtons);
            groupControl2.Dock = DockStyle.Fill;
            groupControl2.Name = "groupControl2";
            groupControl2.Text = "已选择的数据列";

            groupControl3.Dock = DockStyle.Bottom;
            groupControl3.Name = "groupControl3";
            groupControl3.Size = new System.Drawing.Size(454, 291);
            groupControl3.Text = "数据列属性";

            splitContainerControl1.Dock = DockStyle.Fill;
            splitContainerControl1.Name = "splitContainerControl1";
            splitContainerControl1.Panel1.Controls.Add(groupControl1);
            splitContainerControl1.Panel2.Controls.Add(groupControl2);
            splitContainerControl1.Panel2.Controls.Add(groupControl3);
            splitContainerControl1.Size = new System.Drawing.Size(643, 441);
            splitContainerControl1.SplitterPosition = 183;

            xtraTabPage1.Controls.Add(splitContainerControl1);
            xtraTabPage1.Name = "xtraTabPage1";
            xtraTabPage1.Text = "数据列设置";
            xtraTabControl1.Dock = DockStyle.Fill;
            xtraTabControl1.Name = "xtraTabControl1";
            xtraTabControl1.TabPages.Add(xtraTabPage1);

            Controls.Add(xtraTabControl1);
            Name = "LogicalColumnsFrame";
            Size = new System.Drawing.Size(650, 505);
            ResumeLayout(false);
        }
    }
}
