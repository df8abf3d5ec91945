/*
 * A WinForms control for picking a base-data schema: schemas appear as items in a left navigation
 * bar, and the chosen schema's field definitions appear in a read-only grid. dsMaster loads rows
 * from T_BaseDataSchema filtered by FIsPublished=1 AND FIsEnabled=1. dsEntity is its child source,
 * matching its FSchemaID to the master FRowID and ordering by FOrder. On Load the records are
 * reloaded, and RecordLoaded rebuilds the navigation items. Clicking an item moves dsMaster's
 * position, which refreshes the header label and the localized field names. The selector methods
 * then hand out the current schema row and its field rows as hashtables.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;

using Selvirio.Business;
using Selvirio.Common;
using Selvirio.Data;
using Selvirio.UI.Properties;

namespace Selvirio.UI
{
    /// <summary>
    /// Implements IBaseLabelSchemaSelector, so a host can validate the selection and read back the
    /// chosen schema.
    /// </summary>
    public class BaseLabelSourceForExitesControl : SelvirioControl,IBaseLabelSchemaSelector
    {
        public BaseLabelSourceForExitesControl()
        {
            InitializeComponent();
            // The data sources are only created inside InitializeComponent, so DbAccess can only
            // be set after it, and must be set before the Load handler calls ReloadRecords.
            this.dsMaster.DbAccess = this.DbSelvirio;

            // These handlers are attached in the constructor so they are already in place when the
            // Load event triggers the first reload.
            this.dsMaster.SourceEvents.RecordLoaded += new SourceEventHandler(this.dsMaster_RecordLoaded);
            this.dsMaster.PositionChanged += new EventHandler(this.dsMaster_PositionChanged);
            this.Load += new EventHandler(this.BaseLabelSourceForExitesControl_Load);
        }

        private void dsMaster_PositionChanged(object sender, EventArgs e)
        {
            // With an empty master view there is no current row, and the label and grid names are
            // left unchanged.
            if (this.dsMaster.CurrentRowView == null) return;
            this.labSelectedSchema.Text = Global.GetLangAtClient(this.dsMaster.CurrentRowView.GetValue<string>("FNumber"));


            //存储名称列
            if (this.dsEntity.CurrentView == null) return;
            foreach (DataRowView rv in this.dsEntity.CurrentView)
            {
                // The SQL selects FNumber AS FName, so FName starts as a copy of the storage
                // column name. Here it is replaced with the client-language text keyed by FNumber.
                rv["FName"] = Global.GetLangAtClient(rv.GetValue<string>("FNumber"));
                rv.EndEdit();
            }
            // AcceptChanges marks the rewritten rows Unchanged, so the display-name substitution
            // does not count as a pending edit.
            this.dsEntity.CurrentTable.AcceptChanges();
        }

        private void dsMaster_RecordLoaded(object sender, SourceEventArgs e)
        {
            // This repeats the position-change work for the record that is current right after
            // loading, since a reload may not raise PositionChanged.
            if (this.dsMaster.CurrentRowView != null)
            {
                this.labSelectedSchema.Text = Global.GetLangAtClient(this.dsMaster.CurrentRowView.GetValue<string>("FNumber"));

                //存储名称列
                if (this.dsEntity.CurrentView != null)
                {
                    foreach (DataRowView rv in this.dsEntity.CurrentView)
                    {
                        rv["FName"] = Global.GetLangAtClient(rv.GetValue<string>("FNumber"));
                        rv.EndEdit();
                    }
                    this.dsEntity.CurrentTable.AcceptChanges();
                }
            }

            //列表表头
            this.navBarControl1.BeginUpdate();
            // Clearing groups and items removes the designer's placeholder group and any items
            // from an earlier load, so reloading does not duplicate entries.
            this.navBarControl1.Groups.Clear();
            this.navBarControl1.Items.Clear();

            var superGroup = this.navBarControl1.Groups.Add(new DevExpress.XtraNavBar.NavBarGroup(Global.GetLangAtClient("BaseLabelSource_Caption")));
            superGroup.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.LargeIconsText;

            //表体数据
            foreach (DataRowView dr in this.dsMaster.CurrentView)
            {
                string title = Global.GetLangAtClient(dr.GetValue<string>("FNumber"));
                DevExpress.XtraNavBar.NavBarItem subItem = this.navBarControl1.Items.Add(new DevExpress.XtraNavBar.NavBarItem(title));
                // The DataRow is stored in Tag so the click handler can read its FRowID without
                // another lookup.
                subItem.Tag = dr.Row;
                subItem.LargeImage = Resources.Img_M_001G;
                subItem.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.subItem_LinkClicked);

                //添加显示项
                superGroup.ItemLinks.Add(subItem);
            }

            superGroup.Expanded = true;
            this.navBarControl1.EndUpdate();
        }

        private void subItem_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            DataRow row = (DataRow)e.Link.Item.Tag;
            // Find gives the index of the master row with this FRowID. Setting Position to it
            // raises PositionChanged, which updates the label and grid.
            this.dsMaster.Position = this.dsMaster.Find("FRowID", row["FRowID"]);
        }

        #region IBaseLabelSchemaSelector 成员

        private void BaseLabelSourceForExitesControl_Load(object sender, EventArgs e)
        {
            // The FFieldType column's combo editor is filled before the records load, so the type
            // values display through it.
            LabelDataTypeHelper.SetFieldSchemaEditor(this.rpiDataType);
            this.dsMaster.ReloadRecords();
        }

        public bool ValidateSchema()
        {
            // With no selection this throws instead of returning false, so a caller only ever
            // receives true.
            if (this.dsMaster.CurrentRowView == null) throw new SelvirioException(Global.GetLangAtClient("BaseLabelSource_Err1"));
            return true;
        }

        public IgnoreCaseHashtable SaveSchema(string sourceName, string sourceMemo, string startup)
        {
            // The three arguments are not read. The result comes only from the current master row,
            // which must exist; ValidateSchema checks that.
            return Global.ConvertRecord(this.dsMaster.CurrentRowView.Row);
        }

        public void SaveData(string functionalKey)
        {
        }

        public IgnoreCaseHashtable GetSchema()
        {
            IgnoreCaseHashtable result = new IgnoreCaseHashtable();
            // headInfo holds the selected schema row. entityInfo holds the field rows in
            // dsEntity's current view, with FName already localized.
            result.Add("headInfo", Global.ConvertRecord(this.dsMaster.CurrentRowView.Row));
            result.Add("entityInfo", Global.ConvertRecords(this.dsEntity.CurrentView));

            return result;
        }
        #endregion

        #region Component Designer generated code

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.navBarControl1 = new DevExpress.XtraNavBar.NavBarControl();
            this.navBarGroup1 = new DevExpress.XtraNavBar.NavBarGroup();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.dsEntity = new Selvirio.Data.SmartSource();
            this.smartColumn1 = new Selvirio.Data.SmartColumn();
            this.dsColumnFSchemaID = new Selvirio.Data.SmartColumn();
            this.smartColumn2 = new Selvirio.Data.SmartColumn();
            this.dsColumnFName = new Selvirio.Data.SmartColumn();
            this.dsColumnFFieldType = new Selvirio.Data.SmartColumn();
            this.dsColumnFOrder = new Selvirio.Data.SmartColumn();
            this.dsColumnFIsNotNull = new Selvirio.Data.SmartColumn();
            this.dsColumnFIsLogicKey = new Selvirio.Data.SmartColumn();
            this.dsMaster = new Selvirio.Data.SmartSource();
            this.dsColumnFRowID = new Selvirio.Data.SmartColumn();
            this.dsColumnFNumber = new Selvirio.Data.SmartColumn();
            this.dsColumnFIsEnabled = new Selvirio.Data.SmartColumn();
            this.dsColumnFIsPublished = new Selvirio.Data.SmartColumn();
            this.dsColumnFCreator = new Selvirio.Data.SmartColumn();
            this.dsColumnFCreateTime = new Selvirio.Data.SmartColumn();
            this.dsColumnFLastModifier = new Selvirio.Data.SmartColumn();
            this.dsColumnFLastModifyTime = new Selvirio.Data.SmartColumn();
            this.dsColumnFMemo = new Selvirio.Data.SmartColumn();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colFRowID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFSchemaID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFFieldType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiDataType = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.colFOrder = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFIsNotNull = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpCheck = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.colFIsLogicKey = new DevExpress.XtraGrid.Columns.GridColumn();
            this.labSelectedSchema = new DevExpress.XtraEditors.LabelControl();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            ((System.ComponentModel.ISupportInitialize)(this.navBarControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsEntity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsMaster)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiDataType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpCheck)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // navBarControl1
            // 
            this.navBarControl1.ActiveGroup = this.navBarGroup1;
            this.navBarControl1.Dock = System.Windows.Forms.DockStyle.Left;
            this.navBarControl1.Groups.AddRange(new DevExpress.XtraNavBar.NavBarGroup[] {
            this.navBarGroup1});
            this.navBarControl1.Location = new System.Drawing.Point(0, 0);
            this.navBarControl1.Name = "navBarControl1";
            this.navBarControl1.OptionsNavPane.ExpandedWidth = 140;
            this.navBarControl1.Size = new System.Drawing.Size(140, 550);
            this.navBarControl1.TabIndex = 0;
            this.navBarControl1.Text = "navBarControl1";
            // 
            // navBarGroup1
            // 
            this.navBarGroup1.Caption = "navBarGroup1";
            this.navBarGroup1.Expanded = true;
            this.navBarGroup1.Name = "navBarGroup1";
            // 
            // gridControl1
            // 
            this.gridControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridControl1.DataSource = this.dsEntity;
            this.gridControl1.Location = new System.Drawing.Point(146, 31);
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.rpCheck,
            this.rpiDataType});
            this.gridControl1.Size = new System.Drawing.Size(541, 516);
            this.gridControl1.TabIndex = 1;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // dsEntity
            // 
            this.dsEntity.Columns.AddRange(new Selvirio.Data.SmartColumn[] {
            this.smartColumn1,
            this.dsColumnFSchemaID,
            this.smartColumn2,
            this.dsColumnFName,
            this.dsColumnFFieldType,
            this.dsColumnFOrder,
            this.dsColumnFIsNotNull,
            this.dsColumnFIsLogicKey});
            this.dsEntity.Key = "smartSource1";
            this.dsEntity.OwnerControl = this;
            this.dsEntity.ParentSource = this.dsMaster;
            this.dsEntity.PrimaryColumns.Add(this.smartColumn1);
            this.dsEntity.Relation.CurrentColumns.Add(this.dsColumnFSchemaID);
            this.dsEntity.Relation.ParentColumns.Add(this.dsColumnFRowID);
            this.dsEntity.SourceScript = new Selvirio.Data.SqlScript("SELECT FRowID,FSchemaID\r\n,FNumber\r\n,FNumber AS FName\r\n,FFieldType,FOrder,FIsNotNull,FI" +
                    "sLogicKey\r\nFROM T_BaseDataSchemaEntity\r\n", null, "FOrder");
            this.dsEntity.TableCaption = null;
            this.dsEntity.TableName = "T_BaseDataSchemaEntity";
            // 
            // smartColumn1
            // 
            this.smartColumn1.FieldAlias = null;
            this.smartColumn1.FieldName = "FRowID";
            this.smartColumn1.FullName = "FRowID";
            // 
            // dsColumnFSchemaID
            // 
            this.dsColumnFSchemaID.FieldAlias = null;
            this.dsColumnFSchemaID.FieldName = "FSchemaID";
            this.dsColumnFSchemaID.FullName = "FSchemaID";
            // 
            // smartColumn2
            // 
            this.smartColumn2.FieldAlias = null;
            this.smartColumn2.FieldCaption = "存储列名";
            this.smartColumn2.FieldName = "FNumber";
            this.smartColumn2.FullName = "FNumber";
            // 
            // dsColumnFName
            // 
            this.dsColumnFName.FieldAlias = "FName";
            this.dsColumnFName.FieldCaption = "显示名称";
            this.dsColumnFName.FieldName = "FName";
            this.dsColumnFName.FullName = "FNumber";
            // 
            // dsColumnFFieldType
            // 
            this.dsColumnFFieldType.FieldAlias = null;
            this.dsColumnFFieldType.FieldCaption = "类型";
            this.dsColumnFFieldType.FieldName = "FFieldType";
            this.dsColumnFFieldType.FullName = "FFieldType";
            // 
            // dsColumnFOrder
            // 
            this.dsColumnFOrder.FieldAlias = null;
            this.dsColumnFOrder.FieldCaption = "序号";
            this.dsColumnFOrder.FieldName = "FOrder";
            this.dsColumnFOrder.FullName = "FOrder";
            // 
            // dsColumnFIsNotNull
            // 
            this.dsColumnFIsNotNull.FieldAlias = null;
            this.dsColumnFIsNotNull.FieldCaption = "必填";
            this.dsColumnFIsNotNull.FieldName = "FIsNotNull";
            this.dsColumnFIsNotNull.FullName = "FIsNotNull";
            // 
            // dsColumnFIsLogicKey
            // 
            this.dsColumnFIsLogicKey.FieldAlias = null;
            this.dsColumnFIsLogicKey.FieldCaption = "关键列";
            this.dsColumnFIsLogicKey.FieldName = "FIsLogicKey";
            this.dsColumnFIsLogicKey.FullName = "FIsLogicKey";
            // 
            // dsMaster
            // 
            this.dsMaster.Childs.Add(this.dsEntity);
            this.dsMaster.Columns.AddRange(new Selvirio.Data.SmartColumn[] {
            this.dsColumnFRowID,
            this.dsColumnFNumber,
            this.dsColumnFIsEnabled,
            this.dsColumnFIsPublished,
            this.dsColumnFCreator,
            this.dsColumnFCreateTime,
            this.dsColumnFLastModifier,
            this.dsColumnFLastModifyTime,
            this.dsColumnFMemo});
            this.dsMaster.Key = "smartSource1";
            this.dsMaster.OwnerControl = this;
            this.dsMaster.ParentSource = null;
            this.dsMaster.PrimaryColumns.Add(this.dsColumnFRowID);
            this.dsMaster.SourceScript = new Selvirio.Data.SqlScript("SELECT FRowID,FNumber,FIsEnabled,FIsPublished\r\n,FCreator,FCreateTime,FLastModifier," +
                    "FLastModifyTime\r\n,FMemo\r\nFROM T_BaseDataSchema", "FIsPublished=1 AND FIsEnabled=1", "FNumber DESC");
            this.dsMaster.TableCaption = null;
            this.dsMaster.TableName = "T_BaseDataSchema";
            // 
            // dsColumnFRowID
            // 
            this.dsColumnFRowID.FieldAlias = null;
            this.dsColumnFRowID.FieldName = "FRowID";
            this.dsColumnFRowID.FullName = "FRowID";
            // 
            // dsColumnFNumber
            // 
            this.dsColumnFNumber.FieldAlias = null;
            this.dsColumnFNumber.FieldName = "FNumber";
            this.dsColumnFNumber.FullName = "FNumber";
            // 
            // dsColumnFIsEnabled
            // 
            this.dsColumnFIsEnabled.FieldAlias = null;
            this.dsColumnFIsEnabled.FieldName = "FIsEnabled";
            this.dsColumnFIsEnabled.FullName = "FIsEnabled";
            // 
            // dsColumnFIsPublished
            // 
            this.dsColumnFIsPublished.FieldAlias = null;
            this.dsColumnFIsPublished.FieldName = "FIsPublished";
            this.dsColumnFIsPublished.FullName = "FIsPublished";
            // 
            // dsColumnFCreator
            // 
            this.dsColumnFCreator.FieldAlias = null;
            this.dsColumnFCreator.FieldName = "FCreator";
            this.dsColumnFCreator.FullName = "FCreator";
            // 
            // dsColumnFCreateTime
            // 
            this.dsColumnFCreateTime.FieldAlias = null;
            this.dsColumnFCreateTime.FieldName = "FCreateTime";
            this.dsColumnFCreateTime.FullName = "FCreateTime";
            // 
            // dsColumnFLastModifier
            // 
            this.dsColumnFLastModifier.FieldAlias = null;
            this.dsColumnFLastModifier.FieldName = "FLastModifier";
            this.dsColumnFLastModifier.FullName = "FLastModifier";
            // 
            // dsColumnFLastModifyTime
            // 
            this.dsColumnFLastModifyTime.FieldAlias = null;
            this.dsColumnFLastModifyTime.FieldName = "FLastModifyTime";
            this.dsColumnFLastModifyTime.FullName = "FLastModifyTime";
            // 
            // dsColumnFMemo
            // 
            this.dsColumnFMemo.FieldAlias = null;
            this.dsColumnFMemo.FieldName = "FMemo";
            this.dsColumnFMemo.FullName = "FMemo";
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colFRowID,
            this.colFSchemaID,
            this.colFNumber,
            this.colFName,
            this.colFFieldType,
            this.colFOrder,
            this.colFIsNotNull,
            this.colFIsLogicKey});
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridView1.OptionsView.ColumnAutoWidth = false;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            // 
            // colFRowID
            // 
            this.colFRowID.FieldName = "FRowID";
            this.colFRowID.Name = "colFRowID";
            this.colFRowID.OptionsColumn.ReadOnly = true;
            // 
            // colFSchemaID
            // 
            this.colFSchemaID.FieldName = "FSchemaID";
            this.colFSchemaID.Name = "colFSchemaID";
            this.colFSchemaID.OptionsColumn.ReadOnly = true;
            // 
            // colFNumber
            // 
            this.colFNumber.FieldName = "FNumber";
            this.colFNumber.Name = "colFNumber";
            this.colFNumber.OptionsColumn.ReadOnly = true;
            this.colFNumber.Visible = true;
            this.colFNumber.VisibleIndex = 5;
            // 
            // colFName
            // 
            this.colFName.FieldName = "FName";
            this.colFName.Name = "colFName";
            this.colFName.OptionsColumn.ReadOnly = true;
            this.colFName.Visible = true;
            this.colFName.VisibleIndex = 3;
            // 
            // colFFieldType
            // 
            this.colFFieldType.ColumnEdit = this.rpiDataType;
            this.colFFieldType.FieldName = "FFieldType";
            this.colFFieldType.Name = "colFFieldType";
            this.colFFieldType.OptionsColumn.ReadOnly = true;
            this.colFFieldType.Visible = true;
            this.colFFieldType.VisibleIndex = 4;
            this.colFFieldType.Width = 136;
            // 
            // rpiDataType
            // 
            this.rpiDataType.AutoHeight = false;
            this.rpiDataType.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.rpiDataType.Name = "rpiDataType";
            // 
            // colFOrder
            // 
            this.colFOrder.FieldName = "FOrder";
            this.colFOrder.Name = "colFOrder";
            this.colFOrder.OptionsColumn.ReadOnly = true;
            this.colFOrder.Visible = true;
            this.colFOrder.VisibleIndex = 0;
            this.colFOrder.Width = 42;
            // 
            // colFIsNotNull
            // 
            this.colFIsNotNull.ColumnEdit = this.rpCheck;
            this.colFIsNotNull.FieldName = "FIsNotNull";
            this.colFIsNotNull.Name = "colFIsNotNull";
            this.colFIsNotNull.OptionsColumn.ReadOnly = true;
            this.colFIsNotNull.Visible = true;
            this.colFIsNotNull.VisibleIndex = 2;
            this.colFIsNotNull.Width = 45;
            // 
            // rpCheck
            // 
            this.rpCheck.AutoHeight = false;
            this.rpCheck.Caption = "Check";
            this.rpCheck.Name = "rpCheck";
            this.rpCheck.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
            // 
            // colFIsLogicKey
            // 
            this.colFIsLogicKey.ColumnEdit = this.rpCheck;
            this.colFIsLogicKey.FieldName = "FIsLogicKey";
            this.colFIsLogicKey.Name = "colFIsLogicKey";
            this.colFIsLogicKey.OptionsColumn.ReadOnly = true;
            this.colFIsLogicKey.Visible = true;
            this.colFIsLogicKey.VisibleIndex = 1;
            this.colFIsLogicKey.Width = 55;
            // 
            // labSelectedSchema
            // 
            this.labSelectedSchema.Location = new System.Drawing.Point(3, 3);
            this.labSelectedSchema.Name = "labSelectedSchema";
            this.labSelectedSchema.Size = new System.Drawing.Size(106, 14);
            this.labSelectedSchema.TabIndex = 2;
            this.labSelectedSchema.Text = "labSelectedSchema";
            // 
            // panelControl1
            // 
            this.panelControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelControl1.Appearance.BackColor = System.Drawing.Color.Cornsilk;
            this.panelControl1.Appearance.Options.UseBackColor = true;
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.labSelectedSchema);
            this.panelControl1.Location = new System.Drawing.Point(146, 0);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(541, 25);
            this.panelControl1.TabIndex = 4;
            // 
            // BaseLabelSourceForExitesControl
            // 
            this.Appearance.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelControl1);
            this.Controls.Add(this.gridControl1);
            this.Controls.Add(this.navBarControl1);
            this.Name = "BaseLabelSourceForExitesControl";
            ((System.ComponentModel.ISupportInitialize)(this.navBarControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsEntity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsMaster)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiDataType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpCheck)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components;

        private DevExpress.XtraNavBar.NavBarControl navBarControl1;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        /// <summary>
        /// Master source: one row per schema, and the parent of dsEntity.
        /// </summary>
        private Selvirio.Data.SmartSource dsMaster;
        /// <summary>
        /// Child source: the field definitions of the current schema, shown in gridControl1.
        /// </summary>
        private Selvirio.Data.SmartSource dsEntity;
        private Selvirio.Data.SmartColumn dsColumnFRowID;
        private Selvirio.Data.SmartColumn dsColumnFNumber;
        private Selvirio.Data.SmartColumn dsColumnFIsEnabled;
        private Selvirio.Data.SmartColumn dsColumnFIsPublished;
        private Selvirio.Data.SmartColumn dsColumnFCreator;
        private Selvirio.Data.SmartColumn dsColumnFCreateTime;
        private Selvirio.Data.SmartColumn dsColumnFLastModifier;
        private Selvirio.Data.SmartColumn dsColumnFLastModifyTime;
        private Selvirio.Data.SmartColumn dsColumnFMemo;
        private Selvirio.Data.SmartColumn smartColumn1;
        private Selvirio.Data.SmartColumn dsColumnFSchemaID;
        private Selvirio.Data.SmartColumn smartColumn2;
        private Selvirio.Data.SmartColumn dsColumnFFieldType;
        private Selvirio.Data.SmartColumn dsColumnFOrder;
        private Selvirio.Data.SmartColumn dsColumnFIsNotNull;
        private Selvirio.Data.SmartColumn dsColumnFIsLogicKey;
        private DevExpress.XtraNavBar.NavBarGroup navBarGroup1;
        private DevExpress.XtraGrid.Columns.GridColumn colFRowID;
        private DevExpress.XtraGrid.Columns.GridColumn colFSchemaID;
        private DevExpress.XtraGrid.Columns.GridColumn colFNumber;
        private DevExpress.XtraGrid.Columns.GridColumn colFName;
        private DevExpress.XtraGrid.Columns.GridColumn colFFieldType;
        private DevExpress.XtraGrid.Columns.GridColumn colFOrder;
        private DevExpress.XtraGrid.Columns.GridColumn colFIsNotNull;
        private DevExpress.XtraGrid.Columns.GridColumn colFIsLogicKey;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox rpiDataType;
        private Selvirio.Data.SmartColumn dsColumnFName;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit rpCheck;
        private DevExpress.XtraEditors.LabelControl labSelectedSchema;
        private DevExpress.XtraEditors.PanelControl panelControl1;
    }
}
