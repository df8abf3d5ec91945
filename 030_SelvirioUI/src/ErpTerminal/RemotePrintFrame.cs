/*
 * Lets a user pick a remote print configuration and map its parameters to column names. Unmapped
 * parameters are listed on the left, and a grid bound to PrintFilter sits on the right.
 * RefurhsColumns loads the configurations and, for the selected one, its filter parameters,
 * keeping them in records by primary key. The add and remove buttons move a parameter between the
 * list and PrintFilter rows keyed by FFilterID, and each move rebuilds the container's actions.
 * The configuration combo is enabled only while PrintFilter has no current row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

using Furious.Common;

using Selvirio.Business;
using Selvirio.Common;
using IgnoreCaseHashtable = Furious.Common.IgnoreCaseHashtable;

namespace Selvirio.UI.ErpTerminal {
    /// <summary>
    /// 远程打印时所选参数列表
    /// </summary>
    public class RemotePrintFrame : ErpSettingFrameBase {
        #region Designer
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.ImageComboBoxEdit icbeRemotePrint;
        private DevExpress.XtraEditors.LabelControl labelControl1;

        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
        private DevExpress.XtraEditors.PanelControl panelControl2;
        private DevExpress.XtraEditors.GroupControl groupControl3;
        private DevExpress.XtraGrid.GridControl gcSelectColumns;
        private DevExpress.XtraGrid.Views.Grid.GridView gvSelectColumns;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox riicColumn;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
        private DevExpress.XtraEditors.SimpleButton btnRemove;
        private DevExpress.XtraEditors.SimpleButton btnAdd;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.ImageListBoxControl ilbcParams;
        #endregion
        /// <summary>
        /// 记录可用的记录字段信息
        /// </summary>
        private readonly Dictionary<Guid, RecordInfo> records = new Dictionary<Guid, RecordInfo>();

        public RemotePrintFrame() {
            InitializeComponent();
        }
        /// <summary>
        /// 刷新列数据
        /// </summary>
        private void RefurhsColumns() {
            icbeRemotePrint.Properties.Items.Clear();
            ilbcParams.Items.Clear();
            // records is cleared along with both lists, so a lookup by id finds only parameters of
            // the configuration loaded now.
            records.Clear();
            icbeRemotePrint.Properties.SmallImages = Images;
            ilbcParams.ImageList = Images;
            IList<IgnoreCaseHashtable> configs = DbSelvirio.ExecuteDbRecords("Select * From T_PrintSetting_Config");
            foreach (IgnoreCaseHashtable row in configs) {
                RecordInfo record = new RecordInfo(row);
                icbeRemotePrint.Properties.Items.Add(new ImageComboBoxItem(record.ToString(), record.PrimaryKey,
                                                                           GetImageIndex("RemotePrint")));
            }
            // Once a mapping row is current, the configuration can no longer be changed from the
            // combo.
            icbeRemotePrint.Enabled = PrintFilter.CurrentRowView == null;
            // With no configuration chosen, the combo is filled but the parameter list stays
            // empty.
            if (icbeRemotePrint.EditValue == null || icbeRemotePrint.EditValue == DBNull.Value) {
                return;
            }
            Guid configId = (Guid) icbeRemotePrint.EditValue;
            IList<IgnoreCaseHashtable> params0 =
                DbSelvirio.ExecuteDbRecords(
                    string.Format(
                        "Select t1.*,t2.FChsName,t2.FChtName,t2.FEnName From T_PrintSetting_Config_Filter t1 Left Join V_MetadataColumn t2 On t1.FLinkColumnID = t2.FRowID Left Join T_PrintSetting_Config_Source t3 On t3.FRowID = t1.FSourceID Where t3.FConfigID ='{0}'",
                        configId));
            // One title handler is created on the first row and shared by every record. It shows
            // the localized column name followed by the parameter name, e.g. a column named Name
            // with parameter p1 reads "Name[p1]".
            RecordInfoTitleHandler handler = null;

            foreach (IgnoreCaseHashtable row in params0) {
                RecordInfo record = new RecordInfo(row);
                record.Handler = handler ??
                                 (handler =
                                  col => string.Format("{0}[{1}]", CommonHelper.GetLocalName(col), col["FParamName"]));
                // Parameters already mapped in PrintFilter are kept out of the available list.
                // They still go into riicColumn, so the grid's FFilterID column can show their
                // titles.
                if (PrintFilter.Find("FFilterID", record.PrimaryKey) < 0) {
                    ilbcParams.Items.Add(record, GetImageIndex("Column"));
                }
                riicColumn.Items.Add(new ImageComboBoxItem(record.ToString(), record.PrimaryKey, GetImageIndex("Column")));
                // Dictionary.Add throws if two parameter rows share a primary key.
                records.Add((Guid) record.PrimaryKey, record);
            }
        }

        protected override void OnInitialization() {
            base.OnInitialization();
            //添加事件
            icbeRemotePrint.EditValueChanged += IcbeRemotePrintEditValueChanged;
            // The grid edits PrintFilter directly; its rows are what HasChanged and both buttons
            // work on.
            gcSelectColumns.DataSource = PrintFilter;
            btnAdd.Click += BtnAddClick;
            btnRemove.Click += BtnRemoveClick;
            foreach (GridColumn column in gvSelectColumns.Columns) {
                column.RealColumnEdit.Modified += RealColumnEditModified;
            }
        }

        private void BtnRemoveClick(object sender, EventArgs e) {
            if (PrintFilter.CurrentRowView == null) {
                return;
            }
            // The id is taken before the row is deleted and is then used to put the parameter back
            // into the available list.
            Guid filterId = (Guid) PrintFilter.CurrentRowView["FFilterID"];
            PrintFilter.CurrentRowView.Delete();
            // An id not found in records, such as one from another configuration, is not listed
            // again.
            if (records.ContainsKey(filterId)) {
                RecordInfo record = records[filterId];
                // The restored item is selected, so pressing add at once moves it back.
                ilbcParams.SelectedIndex = ilbcParams.Items.Add(record, GetImageIndex("Column"));
            }
            icbeRemotePrint.Enabled = PrintFilter.CurrentRowView == null;
            FrameContainer.ReBuildActions();
        }

        private void BtnAddClick(object sender, EventArgs e) {
            if (ilbcParams.SelectedValue == null) {
                return;
            }
            RecordInfo record = (RecordInfo) ilbcParams.SelectedValue;
            // AddNew followed by EndEdit commits the row to PrintFilter with only FFilterID set;
            // FColumnName is left for the user to fill in the grid.
            DataRowView newRow = PrintFilter.AddNew();
            newRow["FFilterID"] = record.PrimaryKey;
            newRow.EndEdit();
            // The item leaves the available list so the same parameter cannot be mapped twice.
            ilbcParams.Items.RemoveAt(ilbcParams.SelectedIndex);
            icbeRemotePrint.Enabled = PrintFilter.CurrentRowView == null;
            FrameContainer.ReBuildActions();
        }

        private void IcbeRemotePrintEditValueChanged(object sender, EventArgs e) {
            RefurhsColumns();
        }

        public override void UpdateEditorValues(object currentObject) {
            base.UpdateEditorValues(currentObject);
            // The lists are rebuilt after the base call, from the combo's value as it stands then.
            RefurhsColumns();
        }

        public override void RegisterEditors() {
            base.RegisterEditors();
            // Binds FPrintConfigID to the combo's EditValue, which holds the primary key stored in
            // each combo item.
            RegisterEditor("FPrintConfigID", "FPrintConfigID", "EditValue", icbeRemotePrint);
        }

        public override bool HasChanged {
            // Grid-only edits to mapping rows also count as changes.
            get { return base.HasChanged || PrintFilter.HasChanged; }
        }

        private void RealColumnEditModified(object sender, EventArgs e) {
            if (!CanRaiseEditorValueChangedEvent) {
                return;
            }
            // PostEditor writes the cell's pending value into PrintFilter before ReBuildActions
            // runs, so the actions see the edit while the cell is still open.
            gvSelectColumns.PostEditor();
            FrameContainer.ReBuildActions();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The FFilterID column is read-only and displayed through riicColumn, so FColumnName is
        /// the only value edited in the grid.
        /// </summary>
        private void InitializeComponent() {
            panelControl1 = new DevExpress.XtraEditors.PanelControl();
            icbeRemotePrint = new DevExpress.XtraEditors.ImageComboBoxEdit();
            labelControl1 = new DevExpress.XtraEditors.LabelControl();
            splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            panelControl2 = new DevExpress.XtraEditors.PanelControl();
            btnRemove = new DevExpress.XtraEditors.SimpleButton();
            btnAdd = new DevExpress.XtraEditors.SimpleButton();
            groupControl3 = new DevExpress.XtraEditors.GroupControl();
            gcSelectColumns = new DevExpress.XtraGrid.GridControl();
            gvSelectColumns = new DevExpress.XtraGrid.Views.Grid.GridView();
            gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            riicColumn = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
            groupControl1 = new DevExpress.XtraEditors.GroupControl();
            ilbcParams = new DevExpress.XtraEditors.ImageListBoxControl();
            ((ISupportInitialize) panelControl1).BeginInit();
            panelControl1.SuspendLayout();
            ((ISupportInitialize) icbeRemotePrint.Properties).BeginInit();
            ((ISupportInitialize) splitContainerControl1).BeginInit();
            splitContainerControl1.SuspendLayout();
            ((ISupportInitialize) panelControl2).BeginInit();
            panelControl2.SuspendLayout();
            ((ISupportInitialize) groupControl3).BeginInit();
            groupControl3.SuspendLayout();
            ((ISupportInitialize) gcSelectColumns).BeginInit();
            ((ISupportInitialize) gvSelectColumns).BeginInit();
            ((ISupportInitialize) riicColumn).BeginInit();
            ((ISupportInitialize) groupControl1).BeginInit();
            groupControl1.SuspendLayout();
            ((ISupportInitialize) ilbcParams).BeginInit();
            SuspendLayout();
            // panelControl1
            panelControl1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            panelControl1.BorderStyle = BorderStyles.NoBorder;
            panelControl1.Controls.Add(icbeRemotePrint);
            panelControl1.Controls.Add(labelControl1);
            panelControl1.Location = new Point(12, 11);
            panelControl1.Name = "panelControl1";
            panelControl1.Size = new Size(564, 38);
            panelControl1.TabIndex = 0;
            // icbeRemotePrint
            icbeRemotePrint.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            icbeRemotePrint.Location = new Point(107, 8);
            icbeRemotePrint.Name = "icbeRemotePrint";
            icbeRemotePrint.Properties.Buttons.AddRange(new EditorButton[] {
                new EditorButton(ButtonPredefines.Combo)
            });
            icbeRemotePrint.Size = new Size(452, 21);
            icbeRemotePrint.TabIndex = 1;
            // labelControl1
            labelControl1.Location = new Point(5, 11);
            labelControl1.Name = "labelControl1";
            labelControl1.Size = new Size(96, 14);
            labelControl1.TabIndex = 0;
            labelControl1.Text = "选择远程打印配置";
            // splitContainerControl1
            splitContainerControl1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            splitContainerControl1.Location = new Point(12, 57);
            splitContainerControl1.Name = "splitContainerControl1";
            splitContainerControl1.Panel1.BorderStyle = BorderStyles.Default;
            splitContainerControl1.Panel1.Controls.Add(groupControl1);
            splitContainerControl1.Panel1.Controls.Add(panelControl2);
            splitContainerControl1.Panel1.Text = "Panel1";
            splitContainerControl1.Panel2.Controls.Add(groupControl3);
            splitContainerControl1.Panel2.Text = "Panel2";
            splitContainerControl1.Size = new Size(564, 418);
            splitContainerControl1.SplitterPosition = 262;
            splitContainerControl1.TabIndex = 1;
            splitContainerControl1.Text = "splitContainerControl1";
            // panelControl2
            panelControl2.BorderStyle = BorderStyles.NoBorder;
            panelControl2.Controls.Add(btnRemove);
            panelControl2.Controls.Add(btnAdd);
            panelControl2.Dock = DockStyle.Right;
            panelControl2.Location = new Point(215, 0);
            panelControl2.Name = "panelControl2";
            panelControl2.Size = new Size(43, 414);
            panelControl2.TabIndex = 0;
            // btnRemove
            btnRemove.Location = new Point(6, 67);
            btnRemove.Name = "btnRemove";
            btnRemove.Size = new Size(31, 25);
            btnRemove.TabIndex = 4;
            btnRemove.Text = "<";
            // btnAdd
            btnAdd.Location = new Point(6, 23);
            btnAdd.Name = "btnAdd";
            btnAdd.Size = new Size(31, 25);
            btnAdd.TabIndex = 3;
            btnAdd.Text = ">";
            // groupControl3
            groupControl3.Controls.Add(gcSelectColumns);
            groupControl3.Dock = DockStyle.Fill;
            groupControl3.Location = new Point(0, 0);
            groupControl3.Name = "groupControl3";
            groupControl3.Size = new Size(296, 418);
            groupControl3.TabIndex = 0;
            groupControl3.Text = "远程打印参数映射";
            // gcSelectColumns
            gcSelectColumns.Dock = DockStyle.Fill;
            gcSelectColumns.Location = new Point(2, 23);
            gcSelectColumns.MainView = gvSelectColumns;
            gcSelectColumns.Name = "gcSelectColumns";
            gcSelectColumns.RepositoryItems.AddRange(new RepositoryItem[] {
                riicColumn
            });
            gcSelectColumns.Size = new Size(292, 393);
            gcSelectColumns.TabIndex = 4;
            gcSelectColumns.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
                gvSelectColumns
            });
            // gvSelectColumns
            gvSelectColumns.BorderStyle = BorderStyles.NoBorder;
            gvSelectColumns.Columns.AddRange(new GridColumn[] {
                gridColumn1,
                gridColumn2
            });
            gvSelectColumns.FocusRectStyle = DrawFocusRectStyle.RowFocus;
            gvSelectColumns.GridControl = gcSelectColumns;
            gvSelectColumns.Name = "gvSelectColumns";
            gvSelectColumns.OptionsCustomization.AllowFilter = false;
            gvSelectColumns.OptionsCustomization.AllowSort = false;
            gvSelectColumns.OptionsMenu.EnableColumnMenu = false;
            gvSelectColumns.OptionsMenu.EnableFooterMenu = false;
            gvSelectColumns.OptionsMenu.EnableGroupPanelMenu = false;
            gvSelectColumns.OptionsSelection.EnableAppearanceFocusedCell = false;
            gvSelectColumns.OptionsView.EnableAppearanceEvenRow = true;
            gvSelectColumns.OptionsView.ShowGroupPanel = false;
            gvSelectColumns.OptionsView.ShowIndicator = false;
            gvSelectColumns.OptionsView.ShowVertLines = false;
            // gridColumn1
            gridColumn1.Caption = "远程打印参数";
            gridColumn1.ColumnEdit = riicColumn;
            gridColumn1.FieldName = "FFilterID";
            gridColumn1.Name = "gridColumn1";
            gridColumn1.OptionsColumn.AllowEdit = false;
            gridColumn1.Visible = true;
            gridColumn1.VisibleIndex = 0;
            // riicColumn
            riicColumn.AutoHeight = false;
            riicColumn.Buttons.AddRange(new EditorButton[] {
                new EditorButton(ButtonPredefines.Combo)
            });
            riicColumn.Name = "riicColumn";
            // gridColumn2
            gridColumn2.Caption = "映射列名";
            gridColumn2.FieldName = "FColumnName";
            gridColumn2.Name = "gridColumn2";
            gridColumn2.Visible = true;
            gridColumn2.VisibleIndex = 1;
            // groupControl1
            groupControl1.Controls.Add(ilbcParams);
            groupControl1.Dock = DockStyle.Fill;
            groupControl1.Location = new Point(0, 0);
            groupControl1.Name = "groupControl1";
            groupControl1.Size = new Size(215, 414);
            groupControl1.TabIndex = 1;
            groupControl1.Text = "远程打印参数";
            // ilbcParams
            ilbcParams.BorderStyle = BorderStyles.NoBorder;
            ilbcParams.Dock = DockStyle.Fill;
            ilbcParams.Location = new Point(2, 23);
            ilbcParams.Name = "ilbcParams";
            ilbcParams.Size = new Size(211, 389);
            ilbcParams.TabIndex = 0;
            // RemotePrintFrame
            AutoScaleDimensions = new SizeF(7F, 14F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(splitContainerControl1);
            Controls.Add(panelControl1);
            Name = "RemotePrintFrame";
            Size = new Size(588, 488);
            ((ISupportInitialize) panelControl1).EndInit();
            panelControl1.ResumeLayout(false);
            panelControl1.PerformLayout();
            ((ISupportInitialize) icbeRemotePrint.Properties).EndInit();
            ((ISupportInitialize) splitContainerControl1).EndInit();
            splitContainerControl1.ResumeLayout(false);
            ((ISupportInitialize) panelControl2).EndInit();
            panelControl2.ResumeLayout(false);
            ((ISupportInitialize) groupControl3).EndInit();
            groupControl3.ResumeLayout(false);
            ((ISupportInitialize) gcSelectColumns).EndInit();
            ((ISupportInitialize) gvSelectColumns).EndInit();
            ((ISupportInitialize) riicColumn).EndInit();
            ((ISupportInitialize) groupControl1).EndInit();
            groupControl1.ResumeLayout(false);
            ((ISupportInitialize) ilbcParams).EndInit();
            ResumeLayout(false);
        }
    }
}
