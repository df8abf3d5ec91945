namespace Selvirio.UI
{
    partial class SerialNumberBuilderForm
    {
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SerialNumberBuilderForm));
            this.treeList = new DevExpress.XtraTreeList.TreeList();
            this.tlcNodeType = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcCaption = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcObject = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.imageSmall = new DevExpress.Utils.ImageCollection(this.components);
            this.barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.toolBar = new DevExpress.XtraBars.Bar();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.dsSerial = new Furious.Data.SmartSource();
            this.dsSerialColumn = new Furious.Data.SmartSource();
            this.smartColumn1 = new Furious.Data.SmartColumn();
            this.dsColumnFSerialID = new Furious.Data.SmartColumn();
            this.dsColumnFLinkColumnID = new Furious.Data.SmartColumn();
            this.smartColumn2 = new Furious.Data.SmartColumn();
            this.smartColumn3 = new Furious.Data.SmartColumn();
            this.smartColumn4 = new Furious.Data.SmartColumn();
            this.dsColumnFAlias = new Furious.Data.SmartColumn();
            this.dsColumnFIsDisplayColumn = new Furious.Data.SmartColumn();
            this.dsColumnFDisplayOrder = new Furious.Data.SmartColumn();
            this.dsColumnFIsSearchColumn = new Furious.Data.SmartColumn();
            this.dsColumnFSearchOrder = new Furious.Data.SmartColumn();
            this.dsColumnFCanWrite = new Furious.Data.SmartColumn();
            this.dsColumnFRowID = new Furious.Data.SmartColumn();
            this.dsColumnFFunctionalID = new Furious.Data.SmartColumn();
            this.dsColumnFLinkSourceID = new Furious.Data.SmartColumn();
            this.dsColumnFReportType = new Furious.Data.SmartColumn();
            this.dsColumnFTableName = new Furious.Data.SmartColumn();
            this.dsColumnFTableType = new Furious.Data.SmartColumn();
            this.dsColumnFChsName = new Furious.Data.SmartColumn();
            this.dsColumnFChtName = new Furious.Data.SmartColumn();
            this.dsColumnFEnName = new Furious.Data.SmartColumn();
            this.dsColumnFOwnerID = new Furious.Data.SmartColumn();
            this.dsColumnFuncChsName = new Furious.Data.SmartColumn();
            this.dsColumnFuncChtName = new Furious.Data.SmartColumn();
            this.dsColumnFuncEnName = new Furious.Data.SmartColumn();
            this.dsColumnFuncImageID = new Furious.Data.SmartColumn();
            ((System.ComponentModel.ISupportInitialize)(this.treeList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageSmall)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            this.splitContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dsSerial)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsSerialColumn)).BeginInit();
            this.SuspendLayout();

            this.treeList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlcNodeType,
            this.tlcCaption,
            this.tlcObject});
            this.treeList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeList.Location = new System.Drawing.Point(0, 0);
            this.treeList.Name = "treeList";
            this.treeList.BeginUnboundLoad();
            this.treeList.AppendNode(new object[] {
            null,
            null,
            null}, -1);
            this.treeList.AppendNode(new object[] {
            null,
            null,
            null}, 0);
            this.treeList.AppendNode(new object[] {
            null,
            null,
            null}, 1);
            this.treeList.EndUnboundLoad();
            this.treeList.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.treeList.OptionsView.ShowColumns = false;
            this.treeList.OptionsView.ShowHorzLines = false;
            this.treeList.OptionsView.ShowIndentAsRowStyle = true;
            this.treeList.OptionsView.ShowIndicator = false;
            this.treeList.OptionsView.ShowVertLines = false;
            this.treeList.SelectImageList = this.imageSmall;
            this.treeList.Size = new System.Drawing.Size(233, 538);
            this.treeList.TabIndex = 0;
            this.treeList.TreeLineStyle = DevExpress.XtraTreeList.LineStyle.Solid;
            this.treeList.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.treeList_FocusedNodeChanged);
            this.treeList.BeforeCollapse += new DevExpress.XtraTreeList.BeforeCollapseEventHandler(this.treeList_BeforeCollapse);
            this.treeList.BeforeFocusNode += new DevExpress.XtraTreeList.BeforeFocusNodeEventHandler(this.treeList_BeforeFocusNode);

            this.tlcNodeType.Caption = "节点类型";
            this.tlcNodeType.FieldName = "FNodeType";
            this.tlcNodeType.Name = "tlcNodeType";

            this.tlcCaption.Caption = "名称";
            this.tlcCaption.FieldName = "FCaption";
            this.tlcCaption.MinWidth = 73;
            this.tlcCaption.Name = "tlcCaption";
            this.tlcCaption.OptionsColumn.AllowEdit = false;
            this.tlcCaption.OptionsColumn.ReadOnly = true;
            this.tlcCaption.Visible = true;
            this.tlcCaption.VisibleIndex = 0;

            this.tlcObject.Caption = "数据";
            this.tlcObject.FieldName = "FObject";
            this.tlcObject.Name = "tlcObject";

            this.imageSmall.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageSmall.ImageStream")));
            this.imageSmall.Images.SetKeyName(0, "MasterNode");
            this.imageSmall.Images.SetKeyName(1, "QueryColumnListNode");
            this.imageSmall.Images.SetKeyName(2, "QueryColumnNode");
            this.imageSmall.Images.SetKeyName(3, "StoreSettingNode");
            this.imageSmall.Images.SetKeyName(4, "StoreGroupNode");
            this.imageSmall.Images.SetKeyName(5, "StoreColumnNode");
            this.imageSmall.Images.SetKeyName(6, "AddGroup");
            this.imageSmall.Images.SetKeyName(7, "DeleteGroup");
            this.imageSmall.Images.SetKeyName(8, "MoveUp");
            this.imageSmall.Images.SetKeyName(9, "MoveDown");
            this.imageSmall.Images.SetKeyName(10, "Save");
            this.imageSmall.Images.SetKeyName(11, "Undo");
            this.imageSmall.Images.SetKeyName(12, "Exit");

            this.barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.toolBar});
            this.barManager.DockControls.Add(this.barDockControlTop);
            this.barManager.DockControls.Add(this.barDockControlBottom);
            this.barManager.DockControls.Add(this.barDockControlLeft);
            this.barManager.DockControls.Add(this.barDockControlRight);
            this.barManager.Form = this;
            this.barManager.Images = this.imageSmall;
            this.barManager.MaxItemId = 0;
            this.toolBar.BarName = "Tools";
            this.toolBar.DockCol = 0;
            this.toolBar.DockRow = 0;
            this.toolBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.toolBar.Text = "Tools";

            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(784, 24);

            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 562);
            this.barDockControlBottom.Size = new System.Drawing.Size(784, 0);

            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 24);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 538);

            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(784, 24);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 538);

            this.splitContainerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl1.Location = new System.Drawing.Point(0, 24);
            this.splitContainerControl1.Name = "splitContainerControl1";
            this.splitContainerControl1.Panel1.Controls.Add(this.treeList);
            this.splitContainerControl1.Panel1.Text = "Panel1";
            this.splitContainerControl1.Panel2.Text = "Panel2";
            this.splitContainerControl1.Size = new System.Drawing.Size(784, 538);
            this.splitContainerControl1.SplitterPosition = 233;
            this.splitContainerControl1.TabIndex = 5;
            this.splitContainerControl1.Text = "splitContainerControl1";

            this.dsSerial.Childs.Add(this.dsSerialColumn);
            this.dsSerial.Columns.AddRange(new Furious.Data.SmartColumn[] {
            this.dsColumnFRowID,
            this.dsColumnFFunctionalID,
            this.dsColumnFLinkSourceID,
            this.dsColumnFReportType,
            this.dsColumnFTableName,
            this.dsColumnFTableType,
            this.dsColumnFChsName,
            this.dsColumnFChtName,
            this.dsColumnFEnName,
            this.dsColumnFOwnerID,
            this.dsColumnFuncChsName,
            this.dsColumnFuncChtName,
            this.dsColumnFuncEnName,
            this.dsColumnFuncImageID});
            this.dsSerial.Key = "dsSerial";
            this.dsSerial.LimitLoadRecords = 200000;
            this.dsSerial.OwnerControl = this;
            this.dsSerial.ParentSource = null;
            this.dsSerial.PrimaryColumns.Add(this.dsColumnFRowID);
            this.dsSerial.SourceScript = new Furious.Data.SqlScript(resources.GetString("dsSerial.SourceScript"), null, null);
            this.dsSerial.TableCaption = "T_Dynamic_Serial ";
            this.dsSerial.TableName = "T_Dynamic_Serial ";

            this.dsSerialColumn.Columns.AddRange(new Furious.Data.SmartColumn[] {
            this.smartColumn1,
            this.dsColumnFSerialID,
            this.dsColumnFLinkColumnID,
            this.smartColumn2,
            this.smartColumn3,
            this.smartColumn4,
            this.dsColumnFAlias,
            this.dsColumnFIsDisplayColumn,
            this.dsColumnFDisplayOrder,
            this.dsColumnFIsSearchColumn,
            this.dsColumnFSearchOrder,
            this.dsColumnFCanWrite});
            this.dsSerialColumn.Key = "dsSerialColumn";
            this.dsSerialColumn.LimitLoadRecords = 200000;
            this.dsSerialColumn.OwnerControl = this;
            this.dsSerialColumn.ParentSource = this.dsSerial;
            this.dsSerialColumn.PrimaryColumns.Add(this.smartColumn1);
            this.dsSerialColumn.Relation.CurrentColumns.Add(this.dsColumnFSerialID);
            this.dsSerialColumn.Relation.ParentColumns.Add(this.dsColumnFRowID);
            this.dsSerialColumn.SourceScript = new Furious.Data.SqlScript(resources.GetString("dsSerialColumn.SourceScript"), null, "FDisplayOrder");
            this.dsSerialColumn.TableCaption = "T_Dynamic_SerialColumn";
            this.dsSerialColumn.TableName = "T_Dynamic_SerialColumn";

            this.smartColumn1.FieldAlias = "FRowID";
            this.smartColumn1.FieldName = "FRowID";
            this.smartColumn1.FullName = "FRowID";

            this.dsColumnFSerialID.FieldAlias = null;
            this.dsColumnFSerialID.FieldName = "FSerialID";
            this.dsColumnFSerialID.FullName = "FSerialID";

            this.dsColumnFLinkColumnID.FieldAlias = null;
            this.dsColumnFLinkColumnID.FieldName = "FLinkColumnID";
            this.dsColumnFLinkColumnID.FullName = "FLinkColumnID";

            this.smartColumn2.FieldAlias = null;
            this.smartColumn2.FieldName = "FChsName";
            this.smartColumn2.FullName = "FChsName";

            this.smartColumn3.FieldAlias = null;
            this.smartColumn3.FieldName = "FChtName";
            this.smartColumn3.FullName = "FChtName";

            this.smartColumn4.FieldAlias = null;
            this.smartColumn4.FieldName = "FEnName";
            this.smartColumn4.FullName = "FEnName";

            this.dsColumnFAlias.FieldAlias = null;
            this.dsColumnFAlias.FieldName = "FAlias";
            this.dsColumnFAlias.FullName = "FAlias";

            this.dsColumnFIsDisplayColumn.FieldAlias = null;
            this.dsColumnFIsDisplayColumn.FieldName = "FIsDisplayColumn";
            this.dsColumnFIsDisplayColumn.FullName = "FIsDisplayColumn";

            this.dsColumnFDisplayOrder.FieldAlias = null;
            this.dsColumnFDisplayOrder.FieldName = "FDisplayOrder";
            this.dsColumnFDisplayOrder.FullName = "FDisplayOrder";

            this.dsColumnFIsSearchColumn.FieldAlias = null;
            this.dsColumnFIsSearchColumn.FieldName = "FIsSearchColumn";
            this.dsColumnFIsSearchColumn.FullName = "FIsSearchColumn";

            this.dsColumnFSearchOrder.FieldAlias = null;
            this.dsColumnFSearchOrder.FieldName = "FSearchOrder";
            this.dsColumnFSearchOrder.FullName = "FSearchOrder";

            this.dsColumnFCanWrite.FieldAlias = null;
            this.dsColumnFCanWrite.FieldName = "FCanWrite";
            this.dsColumnFCanWrite.FullName = "FCanWrite";

            this.dsColumnFRowID.FieldAlias = "FRowID";
            this.dsColumnFRowID.FieldName = "FRowID";
            this.dsColumnFRowID.FullName = "t1.FRowID";

            this.dsColumnFFunctionalID.FieldAlias = null;
            this.dsColumnFFunctionalID.FieldName = "FFunctionalID";
            this.dsColumnFFunctionalID.FullName = "t1.FFunctionalID";

            this.dsColumnFLinkSourceID.FieldAlias = null;
            this.dsColumnFLinkSourceID.FieldName = "FLinkSourceID";
            this.dsColumnFLinkSourceID.FullName = "t1.FLinkSourceID";

            this.dsColumnFReportType.FieldAlias = null;
            this.dsColumnFReportType.FieldName = "FReportType";
            this.dsColumnFReportType.FullName = "t1.FReportType";

            this.dsColumnFTableName.FieldAlias = null;
            this.dsColumnFTableName.FieldName = "FTableName";
            this.dsColumnFTableName.FullName = "t2.FTableName";

            this.dsColumnFTableType.FieldAlias = null;
            this.dsColumnFTableType.FieldName = "FTableType";
            this.dsColumnFTableType.FullName = "t2.FTableType";

            this.dsColumnFChsName.FieldAlias = null;
            this.dsColumnFChsName.FieldName = "FChsName";
            this.dsColumnFChsName.FullName = "t2.FChsName";

            this.dsColumnFChtName.FieldAlias = null;
            this.dsColumnFChtName.FieldName = "FChtName";
            this.dsColumnFChtName.FullName = "t2.FChtName";

            this.dsColumnFEnName.FieldAlias = null;
            this.dsColumnFEnName.FieldName = "FEnName";
            this.dsColumnFEnName.FullName = "t2.FEnName";

            this.dsColumnFOwnerID.FieldAlias = null;
            this.dsColumnFOwnerID.FieldName = "FOwnerID";
            this.dsColumnFOwnerID.FullName = "t2.FOwnerID";

            this.dsColumnFuncChsName.FieldAlias = "FuncChsName";
            this.dsColumnFuncChsName.FieldName = "FuncChsName";
            this.dsColumnFuncChsName.FullName = "t3.FChsName";

            this.dsColumnFuncChtName.FieldAlias = "FuncChtName";
            this.dsColumnFuncChtName.FieldName = "FuncChtName";
            this.dsColumnFuncChtName.FullName = "t3.FChtName";

            this.dsColumnFuncEnName.FieldAlias = "FuncEnName";
            this.dsColumnFuncEnName.FieldName = "FuncEnName";
            this.dsColumnFuncEnName.FullName = "t3.FEnName";

            this.dsColumnFuncImageID.FieldAlias = "FuncImageID";
            this.dsColumnFuncImageID.FieldName = "FuncImageID";
            this.dsColumnFuncImageID.FullName = "t3.FImageID";

            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 562);
            this.Controls.Add(this.splitContainerControl1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "SerialNumberBuilderForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "序列号功能点设定";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BarcodeSourceForm_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.treeList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageSmall)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dsSerial)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsSerialColumn)).EndInit();
            this.ResumeLayout(false);

        }

        private DevExpress.XtraTreeList.TreeList treeList;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcNodeType;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcCaption;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcObject;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarManager barManager;
        private DevExpress.XtraBars.Bar toolBar;
        private DevExpress.Utils.ImageCollection imageSmall;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
        private Furious.Data.SmartSource dsSerial;
        private Furious.Data.SmartSource dsSerialColumn;
        private Furious.Data.SmartColumn smartColumn1;
        private Furious.Data.SmartColumn dsColumnFLinkColumnID;
        private Furious.Data.SmartColumn smartColumn2;
        private Furious.Data.SmartColumn smartColumn3;
        private Furious.Data.SmartColumn smartColumn4;
        private Furious.Data.SmartColumn dsColumnFAlias;
        private Furious.Data.SmartColumn dsColumnFIsDisplayColumn;
        private Furious.Data.SmartColumn dsColumnFDisplayOrder;
        private Furious.Data.SmartColumn dsColumnFIsSearchColumn;
        private Furious.Data.SmartColumn dsColumnFSearchOrder;
        private Furious.Data.SmartColumn dsColumnFCanWrite;
        private Furious.Data.SmartColumn dsColumnFRowID;
        private Furious.Data.SmartColumn dsColumnFFunctionalID;
        private Furious.Data.SmartColumn dsColumnFLinkSourceID;
        private Furious.Data.SmartColumn dsColumnFReportType;
        private Furious.Data.SmartColumn dsColumnFTableName;
        private Furious.Data.SmartColumn dsColumnFTableType;
        private Furious.Data.SmartColumn dsColumnFChsName;
        private Furious.Data.SmartColumn dsColumnFChtName;
        private Furious.Data.SmartColumn dsColumnFEnName;
        private Furious.Data.SmartColumn dsColumnFOwnerID;
        private Furious.Data.SmartColumn dsColumnFuncChsName;
        private Furious.Data.SmartColumn dsColumnFuncChtName;
        private Furious.Data.SmartColumn dsColumnFuncEnName;
        private Furious.Data.SmartColumn dsColumnFuncImageID;
        private Furious.Data.SmartColumn dsColumnFSerialID;

        #endregion

    }
}
