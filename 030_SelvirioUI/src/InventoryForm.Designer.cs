namespace Selvirio.UI
{
    partial class InventoryForm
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InventoryForm));
            this.ds_Column = new Furious.Data.SmartSource();
            this.smartColumn1 = new Furious.Data.SmartColumn();
            this.dsColumnFSettingID = new Furious.Data.SmartColumn();
            this.dsColumnFIsDataColumn = new Furious.Data.SmartColumn();
            this.dsColumnFIsGroupColumn = new Furious.Data.SmartColumn();
            this.dsColumnFOrder = new Furious.Data.SmartColumn();
            this.dsColumnFChsName = new Furious.Data.SmartColumn();
            this.ds_Setting = new Furious.Data.SmartSource();
            this.dsColumnFRowID = new Furious.Data.SmartColumn();
            this.dsColumnFFunctionalID = new Furious.Data.SmartColumn();
            this.dsColumnFSourceID = new Furious.Data.SmartColumn();
            this.dsColumnFQtyLinkColumnID = new Furious.Data.SmartColumn();
            ((System.ComponentModel.ISupportInitialize)(this.imageSmall)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
            this.splitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gpTree)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ds_Column)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ds_Setting)).BeginInit();
            this.SuspendLayout();
            // 
            // imageSmall
            // 
            this.imageSmall.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageSmall.ImageStream")));
            // 
            // splitContainer
            // 
            this.splitContainer.Size = new System.Drawing.Size(746, 473);
            this.splitContainer.SplitterPosition = 138;
            // 
            // gpTree
            // 
            this.gpTree.ShowCaption = false;
            this.gpTree.Size = new System.Drawing.Size(138, 473);
            // 
            // ds_Column
            // 
            this.ds_Column.Columns.AddRange(new Furious.Data.SmartColumn[] {
            this.smartColumn1,
            this.dsColumnFSettingID,
            this.dsColumnFIsDataColumn,
            this.dsColumnFIsGroupColumn,
            this.dsColumnFOrder,
            this.dsColumnFChsName});
            this.ds_Column.Key = "ds_Column";
            this.ds_Column.OwnerControl = null;
            this.ds_Column.ParentSource = this.ds_Setting;
            this.ds_Column.PrimaryColumns.Add(this.smartColumn1);
            this.ds_Column.Relation.CurrentColumns.Add(this.dsColumnFSettingID);
            this.ds_Column.Relation.ParentColumns.Add(this.dsColumnFRowID);
            this.ds_Column.SourceScript = new Furious.Data.SqlScript("SELECT FRowID\r\n      ,FSettingID\r\n      ,FIsDataColumn\r\n      ,FIsGroupColumn\r\n      ,FOrder\r\n      ,FChsName\r\nFROM T_Fa_DataColumn", ((string)(null)), "FOrder");
            this.ds_Column.TableCaption = "数据列";
            this.ds_Column.TableName = "T_Fa_DataColumn";
            // 
            // smartColumn1
            // 
            this.smartColumn1.FieldAlias = null;
            this.smartColumn1.FieldName = "FRowID";
            this.smartColumn1.FullName = "FRowID";
            // 
            // dsColumnFSettingID
            // 
            this.dsColumnFSettingID.FieldAlias = null;
            this.dsColumnFSettingID.FieldName = "FSettingID";
            this.dsColumnFSettingID.FullName = "FSettingID";
            // 
            // dsColumnFIsDataColumn
            // 
            this.dsColumnFIsDataColumn.FieldAlias = null;
            this.dsColumnFIsDataColumn.FieldName = "FIsDataColumn";
            this.dsColumnFIsDataColumn.FullName = "FIsDataColumn";
            // 
            // dsColumnFIsGroupColumn
            // 
            this.dsColumnFIsGroupColumn.FieldAlias = null;
            this.dsColumnFIsGroupColumn.FieldName = "FIsGroupColumn";
            this.dsColumnFIsGroupColumn.FullName = "FIsGroupColumn";
            // 
            // dsColumnFOrder
            // 
            this.dsColumnFOrder.FieldAlias = null;
            this.dsColumnFOrder.FieldName = "FOrder";
            this.dsColumnFOrder.FullName = "FOrder";
            // 
            // dsColumnFChsName
            // 
            this.dsColumnFChsName.FieldAlias = null;
            this.dsColumnFChsName.FieldName = "FChsName";
            this.dsColumnFChsName.FullName = "FChsName";
            // 
            // ds_Setting
            // 
            this.ds_Setting.Childs.Add(this.ds_Column);
            this.ds_Setting.Columns.AddRange(new Furious.Data.SmartColumn[] {
            this.dsColumnFRowID,
            this.dsColumnFFunctionalID,
            this.dsColumnFSourceID,
            this.dsColumnFQtyLinkColumnID});
            this.ds_Setting.Key = "ds_Setting";
            this.ds_Setting.OwnerControl = null;
            this.ds_Setting.ParentSource = null;
            this.ds_Setting.PrimaryColumns.Add(this.dsColumnFRowID);
            this.ds_Setting.SourceScript = new Furious.Data.SqlScript("SELECT FRowID\r\n      ,FFunctionalID\r\n      ,FSourceID\r\n      ,FQtyLinkColumnID\r\nFROM T_Fa_Setting", "", ((string)(null)));
            this.ds_Setting.TableCaption = "用户表";
            this.ds_Setting.TableName = "T_Fa_Setting";
            // 
            // dsColumnFRowID
            // 
            this.dsColumnFRowID.FieldAlias = null;
            this.dsColumnFRowID.FieldName = "FRowID";
            this.dsColumnFRowID.FullName = "FRowID";
            // 
            // dsColumnFFunctionalID
            // 
            this.dsColumnFFunctionalID.FieldAlias = null;
            this.dsColumnFFunctionalID.FieldName = "FFunctionalID";
            this.dsColumnFFunctionalID.FullName = "FFunctionalID";
            // 
            // dsColumnFSourceID
            // 
            this.dsColumnFSourceID.FieldAlias = null;
            this.dsColumnFSourceID.FieldName = "FSourceID";
            this.dsColumnFSourceID.FullName = "FSourceID";
            // 
            // dsColumnFQtyLinkColumnID
            // 
            this.dsColumnFQtyLinkColumnID.FieldAlias = null;
            this.dsColumnFQtyLinkColumnID.FieldName = "FQtyLinkColumnID";
            this.dsColumnFQtyLinkColumnID.FullName = "FQtyLinkColumnID";
            // 
            // InventoryForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(746, 473);
            this.Name = "InventoryForm";
            this.Text = "InventoryForm";
            ((System.ComponentModel.ISupportInitialize)(this.imageSmall)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
            this.splitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gpTree)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ds_Column)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ds_Setting)).EndInit();
            this.ResumeLayout(false);

        }

        private Furious.Data.SmartSource ds_Column;
        private Furious.Data.SmartSource ds_Setting;
        private Furious.Data.SmartColumn smartColumn1;
        private Furious.Data.SmartColumn dsColumnFSettingID;
        private Furious.Data.SmartColumn dsColumnFIsDataColumn;
        private Furious.Data.SmartColumn dsColumnFIsGroupColumn;
        private Furious.Data.SmartColumn dsColumnFOrder;
        private Furious.Data.SmartColumn dsColumnFChsName;
        private Furious.Data.SmartColumn dsColumnFRowID;
        private Furious.Data.SmartColumn dsColumnFFunctionalID;
        private Furious.Data.SmartColumn dsColumnFSourceID;
        private Furious.Data.SmartColumn dsColumnFQtyLinkColumnID;
    }
}
