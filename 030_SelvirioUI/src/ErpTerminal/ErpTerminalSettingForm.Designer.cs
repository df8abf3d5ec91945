namespace Selvirio.UI.ErpTerminal
{
    partial class ErpTerminalSettingForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ErpTerminalSettingForm));
            dsMaster = new Furious.Data.SmartSource();
            dsBufferColumn = new Furious.Data.SmartSource();
            smartColumn1 = new Furious.Data.SmartColumn();
            dsColumnFSettingID = new Furious.Data.SmartColumn();
            dsColumnFIsHeaderColumn = new Furious.Data.SmartColumn();
            dsColumnFIsMustInput = new Furious.Data.SmartColumn();
            dsColumnFColumnName = new Furious.Data.SmartColumn();
            dsColumnFChsName = new Furious.Data.SmartColumn();
            dsColumnFChtName = new Furious.Data.SmartColumn();
            dsColumnFEnName = new Furious.Data.SmartColumn();
            dsColumnFSummaryType = new Furious.Data.SmartColumn();
            dsColumnFBufferRelationID = new Furious.Data.SmartColumn();
            dsColumnFLinkColumnID = new Furious.Data.SmartColumn();
            dsColumnFIsCommit = new Furious.Data.SmartColumn();
            dsColumnFIsNewTriggerColumn = new Furious.Data.SmartColumn();
            dsColumnFDisplayInSearchView = new Furious.Data.SmartColumn();
            dsColumnFCanInhertedValue = new Furious.Data.SmartColumn();
            dsColumnFExpressionOnChanged = new Furious.Data.SmartColumn();
            dsColumnFMasterBufferColumnID = new Furious.Data.SmartColumn();
            dsColumnFCanBatchModifyInPackage = new Furious.Data.SmartColumn();
            dsColumnFIsMatchColumn = new Furious.Data.SmartColumn();
            dsColumnFOrder = new Furious.Data.SmartColumn();
            dsColumnFRelationOrder = new Furious.Data.SmartColumn();
            dsColumnFCanModifyContainerBarcode = new Furious.Data.SmartColumn();
            dsColumnFCanModifyDeductedBarcode = new Furious.Data.SmartColumn();
            dsColumnFRowID = new Furious.Data.SmartColumn();
            dsBufferRelationTable = new Furious.Data.SmartSource();
            smartColumn2 = new Furious.Data.SmartColumn();
            smartColumn3 = new Furious.Data.SmartColumn();
            smartColumn44 = new Furious.Data.SmartColumn();
            dsColumnFLinkSourceID = new Furious.Data.SmartColumn();
            smartColumn4 = new Furious.Data.SmartColumn();
            smartColumn5 = new Furious.Data.SmartColumn();
            smartColumn6 = new Furious.Data.SmartColumn();
            smartColumn7 = new Furious.Data.SmartColumn();
            smartColumn45 = new Furious.Data.SmartColumn();
            dsColumnFFilter = new Furious.Data.SmartColumn();
            smartColumn8 = new Furious.Data.SmartColumn();
            dsQuery = new Furious.Data.SmartSource();
            dsQueryMapping = new Furious.Data.SmartSource();
            smartColumn12 = new Furious.Data.SmartColumn();
            dsColumnFQueryID = new Furious.Data.SmartColumn();
            smartColumn13 = new Furious.Data.SmartColumn();
            dsColumnFBufferColumnID = new Furious.Data.SmartColumn();
            smartColumn9 = new Furious.Data.SmartColumn();
            smartColumn10 = new Furious.Data.SmartColumn();
            smartColumn11 = new Furious.Data.SmartColumn();
            dsColumnFQueryLinkColumnID = new Furious.Data.SmartColumn();
            dsLayout = new Furious.Data.SmartSource();
            dsLayoutEditor = new Furious.Data.SmartSource();
            smartColumn16 = new Furious.Data.SmartColumn();
            dsColumnFLayoutID = new Furious.Data.SmartColumn();
            dsColumnFEditorKey = new Furious.Data.SmartColumn();
            smartColumn17 = new Furious.Data.SmartColumn();
            smartColumn18 = new Furious.Data.SmartColumn();
            smartColumn19 = new Furious.Data.SmartColumn();
            dsColumnFDisplayBufferColumnID = new Furious.Data.SmartColumn();
            dsColumnFValueBufferColumnID = new Furious.Data.SmartColumn();
            dsColumnFIsReadOnly = new Furious.Data.SmartColumn();
            dsColumnFInputType = new Furious.Data.SmartColumn();
            dsColumnFInputScaleLength = new Furious.Data.SmartColumn();
            smartColumn20 = new Furious.Data.SmartColumn();
            smartColumn14 = new Furious.Data.SmartColumn();
            smartColumn15 = new Furious.Data.SmartColumn();
            dsBufferView = new Furious.Data.SmartSource();
            smartColumn21 = new Furious.Data.SmartColumn();
            smartColumn22 = new Furious.Data.SmartColumn();
            smartColumn23 = new Furious.Data.SmartColumn();
            smartColumn24 = new Furious.Data.SmartColumn();
            dsColumnFAlign = new Furious.Data.SmartColumn();
            dsStore = new Furious.Data.SmartSource();
            dsStoreMapping = new Furious.Data.SmartSource();
            smartColumn28 = new Furious.Data.SmartColumn();
            smartColumn29 = new Furious.Data.SmartColumn();
            smartColumn30 = new Furious.Data.SmartColumn();
            smartColumn39 = new Furious.Data.SmartColumn();
            smartColumn31 = new Furious.Data.SmartColumn();
            smartColumn25 = new Furious.Data.SmartColumn();
            dsStoreColumn = new Furious.Data.SmartSource();
            smartColumn32 = new Furious.Data.SmartColumn();
            smartColumn33 = new Furious.Data.SmartColumn();
            smartColumn34 = new Furious.Data.SmartColumn();
            smartColumn35 = new Furious.Data.SmartColumn();
            smartColumn36 = new Furious.Data.SmartColumn();
            smartColumn37 = new Furious.Data.SmartColumn();
            smartColumn38 = new Furious.Data.SmartColumn();
            smartColumn26 = new Furious.Data.SmartColumn();
            smartColumn27 = new Furious.Data.SmartColumn();
            dsPrint = new Furious.Data.SmartSource();
            dsPrintFilter = new Furious.Data.SmartSource();
            smartColumn42 = new Furious.Data.SmartColumn();
            dsColumnFPrintID = new Furious.Data.SmartColumn();
            dsColumnFFilterID = new Furious.Data.SmartColumn();
            smartColumn43 = new Furious.Data.SmartColumn();
            smartColumn40 = new Furious.Data.SmartColumn();
            smartColumn41 = new Furious.Data.SmartColumn();
            dsColumnFPrintConfigID = new Furious.Data.SmartColumn();
            dsColumnFFunctionalID = new Furious.Data.SmartColumn();
            dsColumnFBillKey = new Furious.Data.SmartColumn();
            dsColumnFBillType = new Furious.Data.SmartColumn();
            ((System.ComponentModel.ISupportInitialize)imageSmall).BeginInit();
            ((System.ComponentModel.ISupportInitialize)splitContainer).BeginInit();
            splitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)gpTree).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dsMaster).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dsBufferColumn).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dsBufferRelationTable).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dsQuery).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dsQueryMapping).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dsLayout).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dsLayoutEditor).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dsBufferView).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dsStore).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dsStoreMapping).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dsStoreColumn).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dsPrint).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dsPrintFilter).BeginInit();
            SuspendLayout();
            // 
            // imageSmall
            // 
            imageSmall.ImageStream = (DevExpress.Utils.ImageCollectionStreamer)resources.GetObject("imageSmall.ImageStream");
            // 
            // splitContainer
            // 
            ((DevExpress.XtraEditors.PanelControl)splitContainer.Panel2).BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            splitContainer.Size = new System.Drawing.Size(775, 430);
            // 
            // gpTree
            // 
            gpTree.ShowCaption = false;
            gpTree.Size = new System.Drawing.Size(200, 430);
            // 
            // dsMaster
            // 
            dsMaster.Childs.Add(dsBufferColumn);
            dsMaster.Childs.Add(dsBufferRelationTable);
            dsMaster.Childs.Add(dsQuery);
            dsMaster.Childs.Add(dsLayout);
            dsMaster.Childs.Add(dsBufferView);
            dsMaster.Childs.Add(dsStore);
            dsMaster.Childs.Add(dsPrint);
            dsMaster.Columns.AddRange(new Furious.Data.SmartColumn[] { dsColumnFRowID, dsColumnFFunctionalID, dsColumnFBillKey, dsColumnFBillType });
            dsMaster.Key = "dsMaster";
            dsMaster.OwnerControl = this;
            dsMaster.ParentSource = null;
            dsMaster.PrimaryColumns.Add(dsColumnFRowID);
            dsMaster.SourceScript = new Furious.Data.SqlScript("SELECT \r\n  FRowID,\r\n  FFunctionalID,\r\n  FBillKey,\r\n  FBillType\r\nFROM \r\n  T_ErpTerminal_Setting", null, null);
            dsMaster.TableCaption = null;
            dsMaster.TableName = "T_ErpTerminal_Setting";
            // 
            // dsBufferColumn
            // 
            dsBufferColumn.Columns.AddRange(new Furious.Data.SmartColumn[] { smartColumn1, dsColumnFSettingID, dsColumnFIsHeaderColumn, dsColumnFIsMustInput, dsColumnFColumnName, dsColumnFChsName, dsColumnFChtName, dsColumnFEnName, dsColumnFSummaryType, dsColumnFBufferRelationID, dsColumnFLinkColumnID, dsColumnFIsCommit, dsColumnFIsNewTriggerColumn, dsColumnFDisplayInSearchView, dsColumnFCanInhertedValue, dsColumnFExpressionOnChanged, dsColumnFMasterBufferColumnID, dsColumnFCanBatchModifyInPackage, dsColumnFIsMatchColumn, dsColumnFOrder, dsColumnFRelationOrder, dsColumnFCanModifyContainerBarcode, dsColumnFCanModifyDeductedBarcode });
            dsBufferColumn.Key = "dsBufferColumn";
            dsBufferColumn.OwnerControl = this;
            dsBufferColumn.ParentSource = dsMaster;
            dsBufferColumn.PrimaryColumns.Add(smartColumn1);
            dsBufferColumn.Relation.CurrentColumns.Add(dsColumnFSettingID);
            dsBufferColumn.Relation.ParentColumns.Add(dsColumnFRowID);
            dsBufferColumn.SourceScript = new Furious.Data.SqlScript(resources.GetString("dsBufferColumn.SourceScript"), null, null);
            dsBufferColumn.TableCaption = null;
            dsBufferColumn.TableName = "T_ErpTerminal_BufferColumn";
            // 
            // smartColumn1
            // 
            smartColumn1.FieldAlias = null;
            smartColumn1.FieldName = "FRowID";
            smartColumn1.FullName = "FRowID";
            // 
            // dsColumnFSettingID
            // 
            dsColumnFSettingID.FieldAlias = null;
            dsColumnFSettingID.FieldName = "FSettingID";
            dsColumnFSettingID.FullName = "FSettingID";
            // 
            // dsColumnFIsHeaderColumn
            // 
            dsColumnFIsHeaderColumn.FieldAlias = null;
            dsColumnFIsHeaderColumn.FieldName = "FIsHeaderColumn";
            dsColumnFIsHeaderColumn.FullName = "FIsHeaderColumn";
            // 
            // dsColumnFIsMustInput
            // 
            dsColumnFIsMustInput.FieldAlias = null;
            dsColumnFIsMustInput.FieldName = "FIsMustInput";
            dsColumnFIsMustInput.FullName = "FIsMustInput";
            // 
            // dsColumnFColumnName
            // 
            dsColumnFColumnName.AllowEmpty = false;
            dsColumnFColumnName.AllowExists = false;
            dsColumnFColumnName.FieldAlias = null;
            dsColumnFColumnName.FieldCaption = "数据列名称";
            dsColumnFColumnName.FieldName = "FColumnName";
            dsColumnFColumnName.FullName = "FColumnName";
            // 
            // dsColumnFChsName
            // 
            dsColumnFChsName.AllowEmpty = false;
            dsColumnFChsName.FieldAlias = null;
            dsColumnFChsName.FieldCaption = "数据列标题(简体)";
            dsColumnFChsName.FieldName = "FChsName";
            dsColumnFChsName.FullName = "FChsName";
            // 
            // dsColumnFChtName
            // 
            dsColumnFChtName.AllowEmpty = false;
            dsColumnFChtName.FieldAlias = null;
            dsColumnFChtName.FieldCaption = "数据列标题(繁体)";
            dsColumnFChtName.FieldName = "FChtName";
            dsColumnFChtName.FullName = "FChtName";
            // 
            // dsColumnFEnName
            // 
            dsColumnFEnName.AllowEmpty = false;
            dsColumnFEnName.FieldAlias = null;
            dsColumnFEnName.FieldCaption = "数据列标题(英体)";
            dsColumnFEnName.FieldName = "FEnName";
            dsColumnFEnName.FullName = "FEnName";
            // 
            // dsColumnFSummaryType
            // 
            dsColumnFSummaryType.FieldAlias = null;
            dsColumnFSummaryType.FieldName = "FSummaryType";
            dsColumnFSummaryType.FullName = "FSummaryType";
            // 
            // dsColumnFBufferRelationID
            // 
            dsColumnFBufferRelationID.FieldAlias = null;
            dsColumnFBufferRelationID.FieldName = "FBufferRelationID";
            dsColumnFBufferRelationID.FullName = "FBufferRelationID";
            // 
            // dsColumnFLinkColumnID
            // 
            dsColumnFLinkColumnID.FieldAlias = null;
            dsColumnFLinkColumnID.FieldName = "FLinkColumnID";
            dsColumnFLinkColumnID.FullName = "FLinkColumnID";
            // 
            // dsColumnFIsCommit
            // 
            dsColumnFIsCommit.FieldAlias = null;
            dsColumnFIsCommit.FieldName = "FIsCommit";
            dsColumnFIsCommit.FullName = "FIsCommit";
            // 
            // dsColumnFIsNewTriggerColumn
            // 
            dsColumnFIsNewTriggerColumn.FieldAlias = null;
            dsColumnFIsNewTriggerColumn.FieldName = "FIsNewTriggerColumn";
            dsColumnFIsNewTriggerColumn.FullName = "FIsNewTriggerColumn";
            // 
            // dsColumnFDisplayInSearchView
            // 
            dsColumnFDisplayInSearchView.FieldAlias = null;
            dsColumnFDisplayInSearchView.FieldName = "FDisplayInSearchView";
            dsColumnFDisplayInSearchView.FullName = "FDisplayInSearchView";
            // 
            // dsColumnFCanInhertedValue
            // 
            dsColumnFCanInhertedValue.FieldAlias = null;
            dsColumnFCanInhertedValue.FieldName = "FCanInhertedValue";
            dsColumnFCanInhertedValue.FullName = "FCanInhertedValue";
            // 
            // dsColumnFExpressionOnChanged
            // 
            dsColumnFExpressionOnChanged.FieldAlias = null;
            dsColumnFExpressionOnChanged.FieldName = "FExpressionOnChanged";
            dsColumnFExpressionOnChanged.FullName = "FExpressionOnChanged";
            // 
            // dsColumnFMasterBufferColumnID
            // 
            dsColumnFMasterBufferColumnID.FieldAlias = null;
            dsColumnFMasterBufferColumnID.FieldName = "FMasterBufferColumnID";
            dsColumnFMasterBufferColumnID.FullName = "FMasterBufferColumnID";
            // 
            // dsColumnFCanBatchModifyInPackage
            // 
            dsColumnFCanBatchModifyInPackage.FieldAlias = null;
            dsColumnFCanBatchModifyInPackage.FieldName = "FCanBatchModifyInPackage";
            dsColumnFCanBatchModifyInPackage.FullName = "FCanBatchModifyInPackage";
            // 
            // dsColumnFIsMatchColumn
            // 
            dsColumnFIsMatchColumn.FieldAlias = null;
            dsColumnFIsMatchColumn.FieldName = "FIsMatchColumn";
            dsColumnFIsMatchColumn.FullName = "FIsMatchColumn";
            // 
            // dsColumnFOrder
            // 
            dsColumnFOrder.FieldAlias = null;
            dsColumnFOrder.FieldName = "FOrder";
            dsColumnFOrder.FullName = "FOrder";
            // 
            // dsColumnFRelationOrder
            // 
            dsColumnFRelationOrder.FieldAlias = null;
            dsColumnFRelationOrder.FieldName = "FRelationOrder";
            dsColumnFRelationOrder.FullName = "FRelationOrder";
            // 
            // dsColumnFCanModifyContainerBarcode
            // 
            dsColumnFCanModifyContainerBarcode.FieldAlias = null;
            dsColumnFCanModifyContainerBarcode.FieldName = "FCanModifyContainerBarcode";
            dsColumnFCanModifyContainerBarcode.FullName = "FCanModifyContainerBarcode";
            // 
            // dsColumnFCanModifyDeductedBarcode
            // 
            dsColumnFCanModifyDeductedBarcode.FieldAlias = null;
            dsColumnFCanModifyDeductedBarcode.FieldName = "FCanModifyDeductedBarcode";
            dsColumnFCanModifyDeductedBarcode.FullName = "FCanModifyDeductedBarcode";
            // 
            // dsColumnFRowID
            // 
            dsColumnFRowID.FieldAlias = null;
            dsColumnFRowID.FieldName = "FRowID";
            dsColumnFRowID.FullName = "FRowID";
            // 
            // dsBufferRelationTable
            // 
            dsBufferRelationTable.Columns.AddRange(new Furious.Data.SmartColumn[] { smartColumn2, smartColumn3, smartColumn44, dsColumnFLinkSourceID, smartColumn4, smartColumn5, smartColumn6, smartColumn7, smartColumn45, dsColumnFFilter, smartColumn8 });
            dsBufferRelationTable.Key = "dsBufferRelationTable";
            dsBufferRelationTable.OwnerControl = this;
            dsBufferRelationTable.ParentSource = dsMaster;
            dsBufferRelationTable.PrimaryColumns.Add(smartColumn2);
            dsBufferRelationTable.Relation.CurrentColumns.Add(smartColumn3);
            dsBufferRelationTable.Relation.ParentColumns.Add(dsColumnFRowID);
            dsBufferRelationTable.SourceScript = new Furious.Data.SqlScript(resources.GetString("dsBufferRelationTable.SourceScript"), null, null);
            dsBufferRelationTable.TableCaption = null;
            dsBufferRelationTable.TableName = "T_ErpTerminal_BufferRelationTable";
            // 
            // smartColumn2
            // 
            smartColumn2.FieldAlias = null;
            smartColumn2.FieldName = "FRowID";
            smartColumn2.FullName = "FRowID";
            // 
            // smartColumn3
            // 
            smartColumn3.FieldAlias = null;
            smartColumn3.FieldName = "FSettingID";
            smartColumn3.FullName = "FSettingID";
            // 
            // smartColumn44
            // 
            smartColumn44.FieldAlias = null;
            smartColumn44.FieldName = "FIsHeaderColumn";
            smartColumn44.FullName = "FIsHeaderColumn";
            // 
            // dsColumnFLinkSourceID
            // 
            dsColumnFLinkSourceID.FieldAlias = null;
            dsColumnFLinkSourceID.FieldName = "FLinkSourceID";
            dsColumnFLinkSourceID.FullName = "FLinkSourceID";
            // 
            // smartColumn4
            // 
            smartColumn4.FieldAlias = null;
            smartColumn4.FieldName = "FChsName";
            smartColumn4.FullName = "FChsName";
            // 
            // smartColumn5
            // 
            smartColumn5.FieldAlias = null;
            smartColumn5.FieldName = "FChtName";
            smartColumn5.FullName = "FChtName";
            // 
            // smartColumn6
            // 
            smartColumn6.FieldAlias = null;
            smartColumn6.FieldName = "FEnName";
            smartColumn6.FullName = "FEnName";
            // 
            // smartColumn7
            // 
            smartColumn7.FieldAlias = null;
            smartColumn7.FieldName = "FCanInhertedValue";
            smartColumn7.FullName = "FCanInhertedValue";
            // 
            // smartColumn45
            // 
            smartColumn45.FieldAlias = null;
            smartColumn45.FieldName = "FCanBatchModifyInPackage";
            smartColumn45.FullName = "FCanBatchModifyInPackage";
            // 
            // dsColumnFFilter
            // 
            dsColumnFFilter.FieldAlias = null;
            dsColumnFFilter.FieldName = "FFilter";
            dsColumnFFilter.FullName = "FFilter";
            // 
            // smartColumn8
            // 
            smartColumn8.FieldAlias = null;
            smartColumn8.FieldName = "FOrder";
            smartColumn8.FullName = "FOrder";
            // 
            // dsQuery
            // 
            dsQuery.Childs.Add(dsQueryMapping);
            dsQuery.Columns.AddRange(new Furious.Data.SmartColumn[] { smartColumn9, smartColumn10, smartColumn11, dsColumnFQueryLinkColumnID });
            dsQuery.Key = "dsQuery";
            dsQuery.OwnerControl = this;
            dsQuery.ParentSource = dsMaster;
            dsQuery.PrimaryColumns.Add(smartColumn9);
            dsQuery.Relation.CurrentColumns.Add(smartColumn10);
            dsQuery.Relation.ParentColumns.Add(dsColumnFRowID);
            dsQuery.SourceScript = new Furious.Data.SqlScript("SELECT \r\n  FRowID,\r\n  FSettingID,\r\n  FLinkSourceID,\r\n  FQueryLinkColumnID,\r\n  FFilter\r\nFROM \r\n  T_ErpTerminal_BarcodeQuery", null, null);
            dsQuery.TableCaption = null;
            dsQuery.TableName = "T_ErpTerminal_BarcodeQuery";
            // 
            // dsQueryMapping
            // 
            dsQueryMapping.Columns.AddRange(new Furious.Data.SmartColumn[] { smartColumn12, dsColumnFQueryID, smartColumn13, dsColumnFBufferColumnID });
            dsQueryMapping.Key = "dsQueryMapping";
            dsQueryMapping.OwnerControl = this;
            dsQueryMapping.ParentSource = dsQuery;
            dsQueryMapping.PrimaryColumns.Add(smartColumn12);
            dsQueryMapping.Relation.CurrentColumns.Add(dsColumnFQueryID);
            dsQueryMapping.Relation.ParentColumns.Add(smartColumn9);
            dsQueryMapping.SourceScript = new Furious.Data.SqlScript("SELECT \r\n  FRowID,\r\n  FQueryID,\r\n  FLinkColumnID,\r\n  FBufferColumnID\r\nFROM \r\n  T_ErpTerminal_BarcodeMapping", null, null);
            dsQueryMapping.TableCaption = null;
            dsQueryMapping.TableName = "T_ErpTerminal_BarcodeMapping";
            // 
            // smartColumn12
            // 
            smartColumn12.FieldAlias = null;
            smartColumn12.FieldName = "FRowID";
            smartColumn12.FullName = "FRowID";
            // 
            // dsColumnFQueryID
            // 
            dsColumnFQueryID.FieldAlias = null;
            dsColumnFQueryID.FieldName = "FQueryID";
            dsColumnFQueryID.FullName = "FQueryID";
            // 
            // smartColumn13
            // 
            smartColumn13.FieldAlias = null;
            smartColumn13.FieldName = "FLinkColumnID";
            smartColumn13.FullName = "FLinkColumnID";
            // 
            // dsColumnFBufferColumnID
            // 
            dsColumnFBufferColumnID.FieldAlias = null;
            dsColumnFBufferColumnID.FieldName = "FBufferColumnID";
            dsColumnFBufferColumnID.FullName = "FBufferColumnID";
            // 
            // smartColumn9
            // 
            smartColumn9.FieldAlias = null;
            smartColumn9.FieldName = "FRowID";
            smartColumn9.FullName = "FRowID";
            // 
            // smartColumn10
            // 
            smartColumn10.FieldAlias = null;
            smartColumn10.FieldName = "FSettingID";
            smartColumn10.FullName = "FSettingID";
            // 
            // smartColumn11
            // 
            smartColumn11.FieldAlias = null;
            smartColumn11.FieldName = "FLinkSourceID";
            smartColumn11.FullName = "FLinkSourceID";
            // 
            // dsColumnFQueryLinkColumnID
            // 
            dsColumnFQueryLinkColumnID.FieldAlias = null;
            dsColumnFQueryLinkColumnID.FieldName = "FQueryLinkColumnID";
            dsColumnFQueryLinkColumnID.FullName = "FQueryLinkColumnID";
            // 
            // dsLayout
            // 
            dsLayout.Childs.Add(dsLayoutEditor);
            dsLayout.Columns.AddRange(new Furious.Data.SmartColumn[] { smartColumn14, smartColumn15 });
            dsLayout.Key = "dsLayout";
            dsLayout.OwnerControl = this;
            dsLayout.ParentSource = dsMaster;
            dsLayout.PrimaryColumns.Add(smartColumn14);
            dsLayout.Relation.CurrentColumns.Add(smartColumn15);
            dsLayout.Relation.ParentColumns.Add(dsColumnFRowID);
            dsLayout.SourceScript = new Furious.Data.SqlScript("SELECT \r\n  FRowID,\r\n  FSettingID\r\nFROM \r\n  T_ErpTerminal_Layout", null, null);
            dsLayout.TableCaption = null;
            dsLayout.TableName = "T_ErpTerminal_Layout";
            // 
            // dsLayoutEditor
            // 
            dsLayoutEditor.Columns.AddRange(new Furious.Data.SmartColumn[] { smartColumn16, dsColumnFLayoutID, dsColumnFEditorKey, smartColumn17, smartColumn18, smartColumn19, dsColumnFDisplayBufferColumnID, dsColumnFValueBufferColumnID, dsColumnFIsReadOnly, dsColumnFInputType, dsColumnFInputScaleLength, smartColumn20 });
            dsLayoutEditor.Key = "dsLayoutEditor";
            dsLayoutEditor.OwnerControl = this;
            dsLayoutEditor.ParentSource = dsLayout;
            dsLayoutEditor.PrimaryColumns.Add(smartColumn16);
            dsLayoutEditor.Relation.CurrentColumns.Add(dsColumnFLayoutID);
            dsLayoutEditor.Relation.ParentColumns.Add(smartColumn14);
            dsLayoutEditor.SourceScript = new Furious.Data.SqlScript(resources.GetString("dsLayoutEditor.SourceScript"), null, null);
            dsLayoutEditor.TableCaption = null;
            dsLayoutEditor.TableName = "T_ErpTerminal_Layout_Editor";
            // 
            // smartColumn16
            // 
            smartColumn16.FieldAlias = null;
            smartColumn16.FieldName = "FRowID";
            smartColumn16.FullName = "FRowID";
            // 
            // dsColumnFLayoutID
            // 
            dsColumnFLayoutID.FieldAlias = null;
            dsColumnFLayoutID.FieldName = "FLayoutID";
            dsColumnFLayoutID.FullName = "FLayoutID";
            // 
            // dsColumnFEditorKey
            // 
            dsColumnFEditorKey.FieldAlias = null;
            dsColumnFEditorKey.FieldName = "FEditorKey";
            dsColumnFEditorKey.FullName = "FEditorKey";
            // 
            // smartColumn17
            // 
            smartColumn17.FieldAlias = null;
            smartColumn17.FieldName = "FChsName";
            smartColumn17.FullName = "FChsName";
            // 
            // smartColumn18
            // 
            smartColumn18.FieldAlias = null;
            smartColumn18.FieldName = "FChtName";
            smartColumn18.FullName = "FChtName";
            // 
            // smartColumn19
            // 
            smartColumn19.FieldAlias = null;
            smartColumn19.FieldName = "FEnName";
            smartColumn19.FullName = "FEnName";
            // 
            // dsColumnFDisplayBufferColumnID
            // 
            dsColumnFDisplayBufferColumnID.FieldAlias = null;
            dsColumnFDisplayBufferColumnID.FieldName = "FDisplayBufferColumnID";
            dsColumnFDisplayBufferColumnID.FullName = "FDisplayBufferColumnID";
            // 
            // dsColumnFValueBufferColumnID
            // 
            dsColumnFValueBufferColumnID.FieldAlias = null;
            dsColumnFValueBufferColumnID.FieldName = "FValueBufferColumnID";
            dsColumnFValueBufferColumnID.FullName = "FValueBufferColumnID";
            // 
            // dsColumnFIsReadOnly
            // 
            dsColumnFIsReadOnly.FieldAlias = null;
            dsColumnFIsReadOnly.FieldName = "FIsReadOnly";
            dsColumnFIsReadOnly.FullName = "FIsReadOnly";
            // 
            // dsColumnFInputType
            // 
            dsColumnFInputType.FieldAlias = null;
            dsColumnFInputType.FieldName = "FInputType";
            dsColumnFInputType.FullName = "FInputType";
            // 
            // dsColumnFInputScaleLength
            // 
            dsColumnFInputScaleLength.FieldAlias = null;
            dsColumnFInputScaleLength.FieldName = "FInputScaleLength";
            dsColumnFInputScaleLength.FullName = "FInputScaleLength";
            // 
            // smartColumn20
            // 
            smartColumn20.FieldAlias = null;
            smartColumn20.FieldName = "FOrder";
            smartColumn20.FullName = "FOrder";
            // 
            // smartColumn14
            // 
            smartColumn14.FieldAlias = null;
            smartColumn14.FieldName = "FRowID";
            smartColumn14.FullName = "FRowID";
            // 
            // smartColumn15
            // 
            smartColumn15.FieldAlias = null;
            smartColumn15.FieldName = "FSettingID";
            smartColumn15.FullName = "FSettingID";
            // 
            // dsBufferView
            // 
            dsBufferView.Columns.AddRange(new Furious.Data.SmartColumn[] { smartColumn21, smartColumn22, smartColumn23, smartColumn24, dsColumnFAlign });
            dsBufferView.Key = "dsBufferView";
            dsBufferView.OwnerControl = this;
            dsBufferView.ParentSource = dsMaster;
            dsBufferView.PrimaryColumns.Add(smartColumn21);
            dsBufferView.Relation.CurrentColumns.Add(smartColumn22);
            dsBufferView.Relation.ParentColumns.Add(dsColumnFRowID);
            dsBufferView.SourceScript = new Furious.Data.SqlScript("SELECT FRowID\r\n      ,FSettingID\r\n      ,FBufferColumnID\r\n      ,FOrder\r\n      ,FAlign\r\n  FROM T_ErpTerminal_BufferView", null, null);
            dsBufferView.TableCaption = null;
            dsBufferView.TableName = "T_ErpTerminal_BufferView";
            // 
            // smartColumn21
            // 
            smartColumn21.FieldAlias = null;
            smartColumn21.FieldName = "FRowID";
            smartColumn21.FullName = "FRowID";
            // 
            // smartColumn22
            // 
            smartColumn22.FieldAlias = null;
            smartColumn22.FieldName = "FSettingID";
            smartColumn22.FullName = "FSettingID";
            // 
            // smartColumn23
            // 
            smartColumn23.FieldAlias = null;
            smartColumn23.FieldName = "FBufferColumnID";
            smartColumn23.FullName = "FBufferColumnID";
            // 
            // smartColumn24
            // 
            smartColumn24.FieldAlias = null;
            smartColumn24.FieldName = "FOrder";
            smartColumn24.FullName = "FOrder";
            // 
            // dsColumnFAlign
            // 
            dsColumnFAlign.FieldAlias = null;
            dsColumnFAlign.FieldName = "FAlign";
            dsColumnFAlign.FullName = "FAlign";
            // 
            // dsStore
            // 
            dsStore.Childs.Add(dsStoreMapping);
            dsStore.Childs.Add(dsStoreColumn);
            dsStore.Columns.AddRange(new Furious.Data.SmartColumn[] { smartColumn25, smartColumn26, smartColumn27 });
            dsStore.Key = "dsStore";
            dsStore.OwnerControl = this;
            dsStore.ParentSource = dsMaster;
            dsStore.PrimaryColumns.Add(smartColumn25);
            dsStore.Relation.CurrentColumns.Add(smartColumn26);
            dsStore.Relation.ParentColumns.Add(dsColumnFRowID);
            dsStore.SourceScript = new Furious.Data.SqlScript("SELECT \r\n  FRowID,\r\n  FSettingID,\r\n  FLinkSourceID\r\nFROM \r\n  T_ErpTerminal_StoreQuery", null, null);
            dsStore.TableCaption = null;
            dsStore.TableName = "T_ErpTerminal_StoreQuery";
            // 
            // dsStoreMapping
            // 
            dsStoreMapping.Columns.AddRange(new Furious.Data.SmartColumn[] { smartColumn28, smartColumn29, smartColumn30, smartColumn39, smartColumn31 });
            dsStoreMapping.Key = "dsStoreMapping";
            dsStoreMapping.OwnerControl = this;
            dsStoreMapping.ParentSource = dsStore;
            dsStoreMapping.PrimaryColumns.Add(smartColumn28);
            dsStoreMapping.Relation.CurrentColumns.Add(smartColumn29);
            dsStoreMapping.Relation.ParentColumns.Add(smartColumn25);
            dsStoreMapping.SourceScript = new Furious.Data.SqlScript("SELECT \r\n  FRowID,\r\n  FQueryID,\r\n  FLinkColumnID,\r\n  FBufferColumnID,\r\n  FOrder\r\nFROM \r\n  T_ErpTerminal_StoreQueryMapping", null, null);
            dsStoreMapping.TableCaption = null;
            dsStoreMapping.TableName = "T_ErpTerminal_StoreQueryMapping";
            // 
            // smartColumn28
            // 
            smartColumn28.FieldAlias = null;
            smartColumn28.FieldName = "FRowID";
            smartColumn28.FullName = "FRowID";
            // 
            // smartColumn29
            // 
            smartColumn29.FieldAlias = null;
            smartColumn29.FieldName = "FQueryID";
            smartColumn29.FullName = "FQueryID";
            // 
            // smartColumn30
            // 
            smartColumn30.FieldAlias = null;
            smartColumn30.FieldName = "FLinkColumnID";
            smartColumn30.FullName = "FLinkColumnID";
            // 
            // smartColumn39
            // 
            smartColumn39.FieldAlias = null;
            smartColumn39.FieldName = "FBufferColumnID";
            smartColumn39.FullName = "FBufferColumnID";
            // 
            // smartColumn31
            // 
            smartColumn31.FieldAlias = null;
            smartColumn31.FieldName = "FOrder";
            smartColumn31.FullName = "FOrder";
            // 
            // smartColumn25
            // 
            smartColumn25.FieldAlias = null;
            smartColumn25.FieldName = "FRowID";
            smartColumn25.FullName = "FRowID";
            // 
            // dsStoreColumn
            // 
            dsStoreColumn.Columns.AddRange(new Furious.Data.SmartColumn[] { smartColumn32, smartColumn33, smartColumn34, smartColumn35, smartColumn36, smartColumn37, smartColumn38 });
            dsStoreColumn.Key = "dsStoreColumn";
            dsStoreColumn.OwnerControl = this;
            dsStoreColumn.ParentSource = dsStore;
            dsStoreColumn.PrimaryColumns.Add(smartColumn32);
            dsStoreColumn.Relation.CurrentColumns.Add(smartColumn33);
            dsStoreColumn.Relation.ParentColumns.Add(smartColumn25);
            dsStoreColumn.SourceScript = new Furious.Data.SqlScript("SELECT \r\n  FRowID,\r\n  FQueryID,\r\n  FLinkColumnID,\r\n  FChsName,\r\n  FChtName,\r\n  FEnName,\r\n  FOrder\r\nFROM \r\n  T_ErpTerminal_StoreQueryViewColumn", null, null);
            dsStoreColumn.TableCaption = null;
            dsStoreColumn.TableName = "T_ErpTerminal_StoreQueryViewColumn";
            // 
            // smartColumn32
            // 
            smartColumn32.FieldAlias = null;
            smartColumn32.FieldName = "FRowID";
            smartColumn32.FullName = "FRowID";
            // 
            // smartColumn33
            // 
            smartColumn33.FieldAlias = null;
            smartColumn33.FieldName = "FQueryID";
            smartColumn33.FullName = "FQueryID";
            // 
            // smartColumn34
            // 
            smartColumn34.FieldAlias = null;
            smartColumn34.FieldName = "FLinkColumnID";
            smartColumn34.FullName = "FLinkColumnID";
            // 
            // smartColumn35
            // 
            smartColumn35.FieldAlias = null;
            smartColumn35.FieldName = "FChsName";
            smartColumn35.FullName = "FChsName";
            // 
            // smartColumn36
            // 
            smartColumn36.FieldAlias = null;
            smartColumn36.FieldName = "FChtName";
            smartColumn36.FullName = "FChtName";
            // 
            // smartColumn37
            // 
            smartColumn37.FieldAlias = null;
            smartColumn37.FieldName = "FEnName";
            smartColumn37.FullName = "FEnName";
            // 
            // smartColumn38
            // 
            smartColumn38.FieldAlias = null;
            smartColumn38.FieldName = "FOrder";
            smartColumn38.FullName = "FOrder";
            // 
            // smartColumn26
            // 
            smartColumn26.FieldAlias = null;
            smartColumn26.FieldName = "FSettingID";
            smartColumn26.FullName = "FSettingID";
            // 
            // smartColumn27
            // 
            smartColumn27.FieldAlias = null;
            smartColumn27.FieldName = "FLinkSourceID";
            smartColumn27.FullName = "FLinkSourceID";
            // 
            // dsPrint
            // 
            dsPrint.Childs.Add(dsPrintFilter);
            dsPrint.Columns.AddRange(new Furious.Data.SmartColumn[] { smartColumn40, smartColumn41, dsColumnFPrintConfigID });
            dsPrint.Key = "dsPrint";
            dsPrint.OwnerControl = this;
            dsPrint.ParentSource = dsMaster;
            dsPrint.PrimaryColumns.Add(smartColumn40);
            dsPrint.Relation.CurrentColumns.Add(smartColumn41);
            dsPrint.Relation.ParentColumns.Add(dsColumnFRowID);
            dsPrint.SourceScript = new Furious.Data.SqlScript("SELECT \r\n  FRowID,\r\n  FSettingID,\r\n  FPrintConfigID\r\nFROM \r\n  T_ErpTerminal_Print", null, null);
            dsPrint.TableCaption = null;
            dsPrint.TableName = "T_ErpTerminal_Print";
            // 
            // dsPrintFilter
            // 
            dsPrintFilter.Columns.AddRange(new Furious.Data.SmartColumn[] { smartColumn42, dsColumnFPrintID, dsColumnFFilterID, smartColumn43 });
            dsPrintFilter.Key = "dsPrintFilter";
            dsPrintFilter.OwnerControl = this;
            dsPrintFilter.ParentSource = dsPrint;
            dsPrintFilter.PrimaryColumns.Add(smartColumn42);
            dsPrintFilter.Relation.CurrentColumns.Add(dsColumnFPrintID);
            dsPrintFilter.Relation.ParentColumns.Add(smartColumn40);
            dsPrintFilter.SourceScript = new Furious.Data.SqlScript("SELECT \r\n  FRowID,\r\n  FPrintID,\r\n  FFilterID,\r\n  FColumnName\r\nFROM \r\n  T_ErpTerminal_PrintFilter", null, null);
            dsPrintFilter.TableCaption = null;
            dsPrintFilter.TableName = "T_ErpTerminal_PrintFilter";
            // 
            // smartColumn42
            // 
            smartColumn42.FieldAlias = null;
            smartColumn42.FieldName = "FRowID";
            smartColumn42.FullName = "FRowID";
            // 
            // dsColumnFPrintID
            // 
            dsColumnFPrintID.FieldAlias = null;
            dsColumnFPrintID.FieldName = "FPrintID";
            dsColumnFPrintID.FullName = "FPrintID";
            // 
            // dsColumnFFilterID
            // 
            dsColumnFFilterID.FieldAlias = null;
            dsColumnFFilterID.FieldName = "FFilterID";
            dsColumnFFilterID.FullName = "FFilterID";
            // 
            // smartColumn43
            // 
            smartColumn43.FieldAlias = null;
            smartColumn43.FieldName = "FColumnName";
            smartColumn43.FullName = "FColumnName";
            // 
            // smartColumn40
            // 
            smartColumn40.FieldAlias = null;
            smartColumn40.FieldName = "FRowID";
            smartColumn40.FullName = "FRowID";
            // 
            // smartColumn41
            // 
            smartColumn41.FieldAlias = null;
            smartColumn41.FieldName = "FSettingID";
            smartColumn41.FullName = "FSettingID";
            // 
            // dsColumnFPrintConfigID
            // 
            dsColumnFPrintConfigID.FieldAlias = null;
            dsColumnFPrintConfigID.FieldName = "FPrintConfigID";
            dsColumnFPrintConfigID.FullName = "FPrintConfigID";
            // 
            // dsColumnFFunctionalID
            // 
            dsColumnFFunctionalID.FieldAlias = null;
            dsColumnFFunctionalID.FieldName = "FFunctionalID";
            dsColumnFFunctionalID.FullName = "FFunctionalID";
            // 
            // dsColumnFBillKey
            // 
            dsColumnFBillKey.FieldAlias = null;
            dsColumnFBillKey.FieldName = "FBillKey";
            dsColumnFBillKey.FullName = "FBillKey";
            // 
            // dsColumnFBillType
            // 
            dsColumnFBillType.FieldAlias = null;
            dsColumnFBillType.FieldName = "FBillType";
            dsColumnFBillType.FullName = "FBillType";
            // 
            // ErpTerminalSettingForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(775, 430);
            Name = "ErpTerminalSettingForm";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "ERP单据采集功能设置";
            ((System.ComponentModel.ISupportInitialize)imageSmall).EndInit();
            ((System.ComponentModel.ISupportInitialize)splitContainer).EndInit();
            splitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)gpTree).EndInit();
            ((System.ComponentModel.ISupportInitialize)dsMaster).EndInit();
            ((System.ComponentModel.ISupportInitialize)dsBufferColumn).EndInit();
            ((System.ComponentModel.ISupportInitialize)dsBufferRelationTable).EndInit();
            ((System.ComponentModel.ISupportInitialize)dsQuery).EndInit();
            ((System.ComponentModel.ISupportInitialize)dsQueryMapping).EndInit();
            ((System.ComponentModel.ISupportInitialize)dsLayout).EndInit();
            ((System.ComponentModel.ISupportInitialize)dsLayoutEditor).EndInit();
            ((System.ComponentModel.ISupportInitialize)dsBufferView).EndInit();
            ((System.ComponentModel.ISupportInitialize)dsStore).EndInit();
            ((System.ComponentModel.ISupportInitialize)dsStoreMapping).EndInit();
            ((System.ComponentModel.ISupportInitialize)dsStoreColumn).EndInit();
            ((System.ComponentModel.ISupportInitialize)dsPrint).EndInit();
            ((System.ComponentModel.ISupportInitialize)dsPrintFilter).EndInit();
            ResumeLayout(false);
        }

        private Furious.Data.SmartSource dsMaster;
        private Furious.Data.SmartColumn dsColumnFRowID;
        private Furious.Data.SmartColumn dsColumnFFunctionalID;
        private Furious.Data.SmartColumn dsColumnFBillKey;
        private Furious.Data.SmartSource dsBufferColumn;
        private Furious.Data.SmartColumn smartColumn1;
        private Furious.Data.SmartColumn dsColumnFSettingID;
        private Furious.Data.SmartColumn dsColumnFColumnName;
        private Furious.Data.SmartColumn dsColumnFChsName;
        private Furious.Data.SmartColumn dsColumnFChtName;
        private Furious.Data.SmartColumn dsColumnFEnName;
        private Furious.Data.SmartColumn dsColumnFSummaryType;
        private Furious.Data.SmartColumn dsColumnFBufferRelationID;
        private Furious.Data.SmartColumn dsColumnFLinkColumnID;
        private Furious.Data.SmartColumn dsColumnFIsCommit;
        private Furious.Data.SmartColumn dsColumnFIsNewTriggerColumn;
        private Furious.Data.SmartColumn dsColumnFCanInhertedValue;
        private Furious.Data.SmartColumn dsColumnFOrder;
        private Furious.Data.SmartSource dsBufferRelationTable;
        private Furious.Data.SmartColumn smartColumn2;
        private Furious.Data.SmartColumn smartColumn3;
        private Furious.Data.SmartColumn dsColumnFLinkSourceID;
        private Furious.Data.SmartColumn smartColumn4;
        private Furious.Data.SmartColumn smartColumn5;
        private Furious.Data.SmartColumn smartColumn6;
        private Furious.Data.SmartColumn smartColumn7;
        private Furious.Data.SmartColumn smartColumn8;
        private Furious.Data.SmartSource dsQuery;
        private Furious.Data.SmartSource dsQueryMapping;
        private Furious.Data.SmartColumn smartColumn9;
        private Furious.Data.SmartColumn smartColumn10;
        private Furious.Data.SmartColumn smartColumn11;
        private Furious.Data.SmartColumn dsColumnFQueryLinkColumnID;
        private Furious.Data.SmartColumn smartColumn12;
        private Furious.Data.SmartColumn dsColumnFQueryID;
        private Furious.Data.SmartColumn smartColumn13;
        private Furious.Data.SmartColumn dsColumnFBufferColumnID;
        private Furious.Data.SmartSource dsLayout;
        private Furious.Data.SmartSource dsLayoutEditor;
        private Furious.Data.SmartColumn smartColumn16;
        private Furious.Data.SmartColumn dsColumnFLayoutID;
        private Furious.Data.SmartColumn dsColumnFEditorKey;
        private Furious.Data.SmartColumn smartColumn17;
        private Furious.Data.SmartColumn smartColumn18;
        private Furious.Data.SmartColumn smartColumn19;
        private Furious.Data.SmartColumn dsColumnFDisplayBufferColumnID;
        private Furious.Data.SmartColumn dsColumnFValueBufferColumnID;
        private Furious.Data.SmartColumn dsColumnFIsReadOnly;
        private Furious.Data.SmartColumn dsColumnFInputType;
        private Furious.Data.SmartColumn dsColumnFInputScaleLength;
        private Furious.Data.SmartColumn smartColumn20;
        private Furious.Data.SmartColumn smartColumn15;
        private Furious.Data.SmartColumn smartColumn14;
        private Furious.Data.SmartSource dsBufferView;
        private Furious.Data.SmartColumn smartColumn21;
        private Furious.Data.SmartColumn smartColumn22;
        private Furious.Data.SmartColumn smartColumn23;
        private Furious.Data.SmartColumn smartColumn24;
        private Furious.Data.SmartColumn dsColumnFAlign;
        private Furious.Data.SmartSource dsStore;
        private Furious.Data.SmartSource dsStoreMapping;
        private Furious.Data.SmartColumn smartColumn28;
        private Furious.Data.SmartColumn smartColumn29;
        private Furious.Data.SmartColumn smartColumn30;
        private Furious.Data.SmartColumn smartColumn31;
        private Furious.Data.SmartColumn smartColumn25;
        private Furious.Data.SmartSource dsStoreColumn;
        private Furious.Data.SmartColumn smartColumn26;
        private Furious.Data.SmartColumn smartColumn27;
        private Furious.Data.SmartColumn smartColumn32;
        private Furious.Data.SmartColumn smartColumn33;
        private Furious.Data.SmartColumn smartColumn34;
        private Furious.Data.SmartColumn smartColumn35;
        private Furious.Data.SmartColumn smartColumn36;
        private Furious.Data.SmartColumn smartColumn37;
        private Furious.Data.SmartColumn smartColumn38;
        private Furious.Data.SmartColumn smartColumn39;
        private Furious.Data.SmartSource dsPrint;
        private Furious.Data.SmartSource dsPrintFilter;
        private Furious.Data.SmartColumn smartColumn42;
        private Furious.Data.SmartColumn dsColumnFPrintID;
        private Furious.Data.SmartColumn dsColumnFFilterID;
        private Furious.Data.SmartColumn smartColumn43;
        private Furious.Data.SmartColumn smartColumn40;
        private Furious.Data.SmartColumn smartColumn41;
        private Furious.Data.SmartColumn dsColumnFPrintConfigID;
        private Furious.Data.SmartColumn dsColumnFIsHeaderColumn;
        private Furious.Data.SmartColumn dsColumnFIsMustInput;
        private Furious.Data.SmartColumn dsColumnFDisplayInSearchView;
        private Furious.Data.SmartColumn dsColumnFExpressionOnChanged;
        private Furious.Data.SmartColumn dsColumnFMasterBufferColumnID;
        private Furious.Data.SmartColumn dsColumnFCanBatchModifyInPackage;
        private Furious.Data.SmartColumn dsColumnFIsMatchColumn;
        private Furious.Data.SmartColumn dsColumnFRelationOrder;
        private Furious.Data.SmartColumn smartColumn44;
        private Furious.Data.SmartColumn smartColumn45;
        private Furious.Data.SmartColumn dsColumnFFilter;
        private Furious.Data.SmartColumn dsColumnFCanModifyContainerBarcode;
        private Furious.Data.SmartColumn dsColumnFCanModifyDeductedBarcode;
        private Furious.Data.SmartColumn dsColumnFBillType;
    }
}
