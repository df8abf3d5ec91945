namespace Selvirio.UI
{
    partial class BarcodeReportMappingForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BarcodeReportMappingForm));
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.cbbReportTemplates = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.imageCollection1 = new DevExpress.Utils.ImageCollection(this.components);
            this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
            this.cbbMappingColumns = new DevExpress.XtraEditors.ImageListBoxControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.btnRemoveMapping = new DevExpress.XtraEditors.SimpleButton();
            this.btnAddMapping = new DevExpress.XtraEditors.SimpleButton();
            this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.cbbReportColumns = new DevExpress.XtraEditors.ImageListBoxControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.cbbStoreColumns = new DevExpress.XtraEditors.ImageListBoxControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.dsMaster = new Furious.Data.SmartSource();
            this.dsEntry = new Furious.Data.SmartSource();
            this.smartColumn1 = new Furious.Data.SmartColumn();
            this.dsColumnFMappingID = new Furious.Data.SmartColumn();
            this.dsColumnFSchemaEntryID = new Furious.Data.SmartColumn();
            this.dsColumnFLinkColumnID = new Furious.Data.SmartColumn();
            this.dsColumnFRowID = new Furious.Data.SmartColumn();
            this.dsColumnFSchemaID = new Furious.Data.SmartColumn();
            this.dsColumnFFunctionalID = new Furious.Data.SmartColumn();
            this.dsColumnFIsActive = new Furious.Data.SmartColumn();
            this.dsTemplate = new Furious.Data.SmartSource();
            this.dsTemplateEntry = new Furious.Data.SmartSource();
            this.smartColumn3 = new Furious.Data.SmartColumn();
            this.smartColumn4 = new Furious.Data.SmartColumn();
            this.smartColumn5 = new Furious.Data.SmartColumn();
            this.smartColumn6 = new Furious.Data.SmartColumn();
            this.smartColumn7 = new Furious.Data.SmartColumn();
            this.dsColumnFType = new Furious.Data.SmartColumn();
            this.dsColumnFOrder = new Furious.Data.SmartColumn();
            this.smartColumn2 = new Furious.Data.SmartColumn();
            this.dsColumnFChsName = new Furious.Data.SmartColumn();
            this.dsColumnFChtName = new Furious.Data.SmartColumn();
            this.dsColumnFEnName = new Furious.Data.SmartColumn();
            this.dsColumnFDescription = new Furious.Data.SmartColumn();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbbReportTemplates.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
            this.groupControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbbMappingColumns)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            this.splitContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbbReportColumns)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbbStoreColumns)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsMaster)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsEntry)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsTemplate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsTemplateEntry)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.cbbReportTemplates);
            this.groupControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupControl1.Location = new System.Drawing.Point(0, 0);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(583, 57);
            this.groupControl1.TabIndex = 0;
            this.groupControl1.Text = "公用报表模板";
            // 
            // cbbReportTemplates
            // 
            this.cbbReportTemplates.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cbbReportTemplates.Location = new System.Drawing.Point(13, 27);
            this.cbbReportTemplates.Name = "cbbReportTemplates";
            this.cbbReportTemplates.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbbReportTemplates.Properties.SmallImages = this.imageCollection1;
            this.cbbReportTemplates.Size = new System.Drawing.Size(558, 21);
            this.cbbReportTemplates.TabIndex = 0;
            this.cbbReportTemplates.SelectedIndexChanged += new System.EventHandler(this.cbbReportTemplates_SelectedIndexChanged);
            // 
            // imageCollection1
            // 
            this.imageCollection1.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection1.ImageStream")));
            this.imageCollection1.Images.SetKeyName(0, "bullet_orange.png");
            this.imageCollection1.Images.SetKeyName(1, "bullet_pink.png");
            this.imageCollection1.Images.SetKeyName(2, "bullet_purple.png");
            this.imageCollection1.Images.SetKeyName(3, "bullet_green.png");
            // 
            // groupControl2
            // 
            this.groupControl2.Controls.Add(this.cbbMappingColumns);
            this.groupControl2.Controls.Add(this.labelControl1);
            this.groupControl2.Controls.Add(this.btnRemoveMapping);
            this.groupControl2.Controls.Add(this.btnAddMapping);
            this.groupControl2.Controls.Add(this.splitContainerControl1);
            this.groupControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControl2.Location = new System.Drawing.Point(0, 57);
            this.groupControl2.Name = "groupControl2";
            this.groupControl2.Size = new System.Drawing.Size(583, 384);
            this.groupControl2.TabIndex = 1;
            this.groupControl2.Text = "字段映射设置";
            // 
            // cbbMappingColumns
            // 
            this.cbbMappingColumns.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cbbMappingColumns.ImageList = this.imageCollection1;
            this.cbbMappingColumns.Location = new System.Drawing.Point(275, 46);
            this.cbbMappingColumns.Name = "cbbMappingColumns";
            this.cbbMappingColumns.Size = new System.Drawing.Size(308, 333);
            this.cbbMappingColumns.TabIndex = 4;
            // 
            // labelControl1
            // 
            this.labelControl1.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.labelControl1.Appearance.Options.UseFont = true;
            this.labelControl1.Location = new System.Drawing.Point(275, 26);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(130, 14);
            this.labelControl1.TabIndex = 3;
            this.labelControl1.Text = "已设置的数据映射字段";
            // 
            // btnRemoveMapping
            // 
            this.btnRemoveMapping.Location = new System.Drawing.Point(230, 113);
            this.btnRemoveMapping.Name = "btnRemoveMapping";
            this.btnRemoveMapping.Size = new System.Drawing.Size(39, 23);
            this.btnRemoveMapping.TabIndex = 2;
            this.btnRemoveMapping.Text = "←";
            this.btnRemoveMapping.Click += new System.EventHandler(this.btnRemoveMapping_Click);
            // 
            // btnAddMapping
            // 
            this.btnAddMapping.Location = new System.Drawing.Point(230, 68);
            this.btnAddMapping.Name = "btnAddMapping";
            this.btnAddMapping.Size = new System.Drawing.Size(39, 23);
            this.btnAddMapping.TabIndex = 1;
            this.btnAddMapping.Text = "→";
            this.btnAddMapping.Click += new System.EventHandler(this.btnAddMapping_Click);
            // 
            // splitContainerControl1
            // 
            this.splitContainerControl1.Dock = System.Windows.Forms.DockStyle.Left;
            this.splitContainerControl1.Horizontal = false;
            this.splitContainerControl1.Location = new System.Drawing.Point(2, 23);
            this.splitContainerControl1.Name = "splitContainerControl1";
            this.splitContainerControl1.Panel1.Controls.Add(this.cbbReportColumns);
            this.splitContainerControl1.Panel1.Controls.Add(this.labelControl2);
            this.splitContainerControl1.Panel1.Text = "Panel1";
            this.splitContainerControl1.Panel2.Controls.Add(this.cbbStoreColumns);
            this.splitContainerControl1.Panel2.Controls.Add(this.labelControl3);
            this.splitContainerControl1.Panel2.Text = "Panel2";
            this.splitContainerControl1.Size = new System.Drawing.Size(222, 359);
            this.splitContainerControl1.SplitterPosition = 149;
            this.splitContainerControl1.TabIndex = 0;
            this.splitContainerControl1.Text = "splitContainerControl1";
            // 
            // cbbReportColumns
            // 
            this.cbbReportColumns.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cbbReportColumns.ImageList = this.imageCollection1;
            this.cbbReportColumns.Location = new System.Drawing.Point(0, 23);
            this.cbbReportColumns.Name = "cbbReportColumns";
            this.cbbReportColumns.Size = new System.Drawing.Size(219, 123);
            this.cbbReportColumns.TabIndex = 0;
            this.cbbReportColumns.SelectedIndexChanged += new System.EventHandler(this.cbbReportColumns_SelectedIndexChanged);
            // 
            // labelControl2
            // 
            this.labelControl2.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.labelControl2.Appearance.Options.UseFont = true;
            this.labelControl2.Location = new System.Drawing.Point(11, 3);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(130, 14);
            this.labelControl2.TabIndex = 1;
            this.labelControl2.Text = "未设置的数据映射字段";
            // 
            // cbbStoreColumns
            // 
            this.cbbStoreColumns.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cbbStoreColumns.ImageList = this.imageCollection1;
            this.cbbStoreColumns.Location = new System.Drawing.Point(0, 28);
            this.cbbStoreColumns.Name = "cbbStoreColumns";
            this.cbbStoreColumns.Size = new System.Drawing.Size(219, 173);
            this.cbbStoreColumns.TabIndex = 1;
            this.cbbStoreColumns.SelectedIndexChanged += new System.EventHandler(this.cbbStoreColumns_SelectedIndexChanged);
            // 
            // labelControl3
            // 
            this.labelControl3.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.labelControl3.Appearance.Options.UseFont = true;
            this.labelControl3.Location = new System.Drawing.Point(11, 8);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(130, 14);
            this.labelControl3.TabIndex = 0;
            this.labelControl3.Text = "未设置的数据映射字段";
            // 
            // dsMaster
            // 
            this.dsMaster.Childs.Add(this.dsEntry);
            this.dsMaster.Columns.AddRange(new Furious.Data.SmartColumn[] {
            this.dsColumnFRowID,
            this.dsColumnFSchemaID,
            this.dsColumnFFunctionalID,
            this.dsColumnFIsActive});
            this.dsMaster.Key = "dsMaster";
            this.dsMaster.OwnerControl = this;
            this.dsMaster.ParentSource = null;
            this.dsMaster.PrimaryColumns.Add(this.dsColumnFRowID);
            this.dsMaster.SourceScript = new Furious.Data.SqlScript("SELECT FRowID\r\n      ,FSchemaID\r\n      ,FFunctionalID\r\n      ,FIsActive\r\n  FROM T_ReportTemplate_SchemaMapping\r\n  ", ((string)(null)), ((string)(null)));
            this.dsMaster.TableCaption = "T_ReportTemplate_SchemaMapping";
            this.dsMaster.TableName = "T_ReportTemplate_SchemaMapping";
            // 
            // dsEntry
            // 
            this.dsEntry.Columns.AddRange(new Furious.Data.SmartColumn[] {
            this.smartColumn1,
            this.dsColumnFMappingID,
            this.dsColumnFSchemaEntryID,
            this.dsColumnFLinkColumnID});
            this.dsEntry.Key = "smartSource1";
            this.dsEntry.OwnerControl = this;
            this.dsEntry.ParentSource = this.dsMaster;
            this.dsEntry.PrimaryColumns.Add(this.smartColumn1);
            this.dsEntry.Relation.CurrentColumns.Add(this.dsColumnFMappingID);
            this.dsEntry.Relation.ParentColumns.Add(this.dsColumnFRowID);
            this.dsEntry.SourceScript = new Furious.Data.SqlScript("SELECT FRowID\r\n      ,FMappingID\r\n      ,FSchemaEntryID\r\n      ,FLinkColumnID\r\n  FROM T_ReportTemplate_SchemaMappingEntry", ((string)(null)), ((string)(null)));
            this.dsEntry.TableCaption = "T_ReportTemplate_SchemaMappingEntry";
            this.dsEntry.TableName = "T_ReportTemplate_SchemaMappingEntry";
            // 
            // smartColumn1
            // 
            this.smartColumn1.FieldAlias = null;
            this.smartColumn1.FieldName = "FRowID";
            this.smartColumn1.FullName = "FRowID";
            // 
            // dsColumnFMappingID
            // 
            this.dsColumnFMappingID.FieldAlias = null;
            this.dsColumnFMappingID.FieldName = "FMappingID";
            this.dsColumnFMappingID.FullName = "FMappingID";
            // 
            // dsColumnFSchemaEntryID
            // 
            this.dsColumnFSchemaEntryID.FieldAlias = null;
            this.dsColumnFSchemaEntryID.FieldName = "FSchemaEntryID";
            this.dsColumnFSchemaEntryID.FullName = "FSchemaEntryID";
            // 
            // dsColumnFLinkColumnID
            // 
            this.dsColumnFLinkColumnID.FieldAlias = null;
            this.dsColumnFLinkColumnID.FieldName = "FLinkColumnID";
            this.dsColumnFLinkColumnID.FullName = "FLinkColumnID";
            // 
            // dsColumnFRowID
            // 
            this.dsColumnFRowID.FieldAlias = null;
            this.dsColumnFRowID.FieldName = "FRowID";
            this.dsColumnFRowID.FullName = "FRowID";
            // 
            // dsColumnFSchemaID
            // 
            this.dsColumnFSchemaID.FieldAlias = null;
            this.dsColumnFSchemaID.FieldName = "FSchemaID";
            this.dsColumnFSchemaID.FullName = "FSchemaID";
            // 
            // dsColumnFFunctionalID
            // 
            this.dsColumnFFunctionalID.FieldAlias = null;
            this.dsColumnFFunctionalID.FieldName = "FFunctionalID";
            this.dsColumnFFunctionalID.FullName = "FFunctionalID";
            // 
            // dsColumnFIsActive
            // 
            this.dsColumnFIsActive.FieldAlias = null;
            this.dsColumnFIsActive.FieldName = "FIsActive";
            this.dsColumnFIsActive.FullName = "FIsActive";
            // 
            // dsTemplate
            // 
            this.dsTemplate.Childs.Add(this.dsTemplateEntry);
            this.dsTemplate.Columns.AddRange(new Furious.Data.SmartColumn[] {
            this.smartColumn2,
            this.dsColumnFChsName,
            this.dsColumnFChtName,
            this.dsColumnFEnName,
            this.dsColumnFDescription});
            this.dsTemplate.Key = "smartSource1";
            this.dsTemplate.OwnerControl = this;
            this.dsTemplate.ParentSource = null;
            this.dsTemplate.PrimaryColumns.Add(this.smartColumn2);
            this.dsTemplate.SourceScript = new Furious.Data.SqlScript("SELECT FRowID\r\n      ,FChsName\r\n      ,FChtName\r\n      ,FEnName\r\n      ,FDescription\r\n  FROM T_ReportTemplate_Schema", ((string)(null)), ((string)(null)));
            this.dsTemplate.TableCaption = "T_ReportTemplate_Schema";
            this.dsTemplate.TableName = "T_ReportTemplate_Schema";
            // 
            // dsTemplateEntry
            // 
            this.dsTemplateEntry.Columns.AddRange(new Furious.Data.SmartColumn[] {
            this.smartColumn3,
            this.smartColumn4,
            this.smartColumn5,
            this.smartColumn6,
            this.smartColumn7,
            this.dsColumnFType,
            this.dsColumnFOrder});
            this.dsTemplateEntry.Key = "smartSource1";
            this.dsTemplateEntry.OwnerControl = this;
            this.dsTemplateEntry.ParentSource = this.dsTemplate;
            this.dsTemplateEntry.PrimaryColumns.Add(this.smartColumn3);
            this.dsTemplateEntry.Relation.CurrentColumns.Add(this.smartColumn4);
            this.dsTemplateEntry.Relation.ParentColumns.Add(this.smartColumn2);
            this.dsTemplateEntry.SourceScript = new Furious.Data.SqlScript("SELECT FRowID\r\n      ,FSchemaID\r\n      ,FChsName\r\n      ,FChtName\r\n      ,FEnName\r\n      ,FType\r\n      ,FOrder\r\n  FROM T_ReportTemplate_SchemaEntry", ((string)(null)), ((string)(null)));
            this.dsTemplateEntry.TableCaption = "T_ReportTemplate_SchemaEntry";
            this.dsTemplateEntry.TableName = "T_ReportTemplate_SchemaEntry";
            // 
            // smartColumn3
            // 
            this.smartColumn3.FieldAlias = null;
            this.smartColumn3.FieldName = "FRowID";
            this.smartColumn3.FullName = "FRowID";
            // 
            // smartColumn4
            // 
            this.smartColumn4.FieldAlias = null;
            this.smartColumn4.FieldName = "FSchemaID";
            this.smartColumn4.FullName = "FSchemaID";
            // 
            // smartColumn5
            // 
            this.smartColumn5.FieldAlias = null;
            this.smartColumn5.FieldName = "FChsName";
            this.smartColumn5.FullName = "FChsName";
            // 
            // smartColumn6
            // 
            this.smartColumn6.FieldAlias = null;
            this.smartColumn6.FieldName = "FChtName";
            this.smartColumn6.FullName = "FChtName";
            // 
            // smartColumn7
            // 
            this.smartColumn7.FieldAlias = null;
            this.smartColumn7.FieldName = "FEnName";
            this.smartColumn7.FullName = "FEnName";
            // 
            // dsColumnFType
            // 
            this.dsColumnFType.FieldAlias = null;
            this.dsColumnFType.FieldName = "FType";
            this.dsColumnFType.FullName = "FType";
            // 
            // dsColumnFOrder
            // 
            this.dsColumnFOrder.FieldAlias = null;
            this.dsColumnFOrder.FieldName = "FOrder";
            this.dsColumnFOrder.FullName = "FOrder";
            // 
            // smartColumn2
            // 
            this.smartColumn2.FieldAlias = null;
            this.smartColumn2.FieldName = "FRowID";
            this.smartColumn2.FullName = "FRowID";
            // 
            // dsColumnFChsName
            // 
            this.dsColumnFChsName.FieldAlias = null;
            this.dsColumnFChsName.FieldName = "FChsName";
            this.dsColumnFChsName.FullName = "FChsName";
            // 
            // dsColumnFChtName
            // 
            this.dsColumnFChtName.FieldAlias = null;
            this.dsColumnFChtName.FieldName = "FChtName";
            this.dsColumnFChtName.FullName = "FChtName";
            // 
            // dsColumnFEnName
            // 
            this.dsColumnFEnName.FieldAlias = null;
            this.dsColumnFEnName.FieldName = "FEnName";
            this.dsColumnFEnName.FullName = "FEnName";
            // 
            // dsColumnFDescription
            // 
            this.dsColumnFDescription.FieldAlias = null;
            this.dsColumnFDescription.FieldName = "FDescription";
            this.dsColumnFDescription.FullName = "FDescription";
            // 
            // barManager1
            // 
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.MaxItemId = 0;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(583, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 441);
            this.barDockControlBottom.Size = new System.Drawing.Size(583, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 441);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(583, 0);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 441);
            // 
            // BarcodeReportMappingForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(583, 441);
            this.Controls.Add(this.groupControl2);
            this.Controls.Add(this.groupControl1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "BarcodeReportMappingForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "设置与公用报表模板的数据字段映射";
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbbReportTemplates.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
            this.groupControl2.ResumeLayout(false);
            this.groupControl2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbbMappingColumns)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbbReportColumns)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbbStoreColumns)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsMaster)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsEntry)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsTemplateEntry)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.ImageComboBoxEdit cbbReportTemplates;
        private DevExpress.Utils.ImageCollection imageCollection1;
        private DevExpress.XtraEditors.GroupControl groupControl2;
        private DevExpress.XtraEditors.SimpleButton btnAddMapping;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
        private DevExpress.XtraEditors.SimpleButton btnRemoveMapping;
        private DevExpress.XtraEditors.ImageListBoxControl cbbMappingColumns;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.ImageListBoxControl cbbReportColumns;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.ImageListBoxControl cbbStoreColumns;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private Furious.Data.SmartSource dsMaster;
        private Furious.Data.SmartSource dsEntry;
        private Furious.Data.SmartColumn dsColumnFRowID;
        private Furious.Data.SmartColumn dsColumnFSchemaID;
        private Furious.Data.SmartColumn dsColumnFFunctionalID;
        private Furious.Data.SmartColumn dsColumnFIsActive;
        private Furious.Data.SmartColumn smartColumn1;
        private Furious.Data.SmartColumn dsColumnFMappingID;
        private Furious.Data.SmartColumn dsColumnFSchemaEntryID;
        private Furious.Data.SmartColumn dsColumnFLinkColumnID;
        private Furious.Data.SmartSource dsTemplateEntry;
        private Furious.Data.SmartSource dsTemplate;
        private Furious.Data.SmartColumn smartColumn2;
        private Furious.Data.SmartColumn dsColumnFChsName;
        private Furious.Data.SmartColumn dsColumnFChtName;
        private Furious.Data.SmartColumn dsColumnFEnName;
        private Furious.Data.SmartColumn dsColumnFDescription;
        private Furious.Data.SmartColumn smartColumn3;
        private Furious.Data.SmartColumn smartColumn4;
        private Furious.Data.SmartColumn smartColumn5;
        private Furious.Data.SmartColumn smartColumn6;
        private Furious.Data.SmartColumn smartColumn7;
        private Furious.Data.SmartColumn dsColumnFType;
        private Furious.Data.SmartColumn dsColumnFOrder;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarManager barManager1;
    }
}
