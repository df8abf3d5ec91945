-- Selvirio configuration database (SQLite): the tables the server's business services read.
-- GUID columns hold the text form of a Guid (connection string BinaryGUID=False), BIT columns 0/1.

Create Table T_Erp (FRowID GUID Not Null Primary Key, FParentErpID GUID, FErpType INT, FName nvarchar(255), FAdapterID INT);
Create Table T_ErpInstance (FRowID GUID Not Null Primary Key, FErpID GUID, FNumber nvarchar(100), FName nvarchar(255), FAdapterID INT);
-- Accounts and ERP types form one owner tree: an instance's parent is its ERP.
Create View V_Erp As
    Select FErpType, FRowID, FParentErpID, FName, FAdapterID From T_Erp
    Union All
    Select Null, FRowID, FErpID, FName, FAdapterID From T_ErpInstance;

Create Table T_User (FRowID GUID Not Null Primary Key, FInstanceID GUID, FName nvarchar(100));
Create Table T_Role (FRowID GUID Not Null Primary Key, FChsName nvarchar(255), FChtName nvarchar(255), FEnName nvarchar(255),
    FChsDescription nvarchar(500), FChtDescription nvarchar(500), FEnDescription nvarchar(500), FIsSystem BIT Default 0, FIsDisabled BIT Default 0, FVersionID GUID);
Create Table T_RoleMapping (FRowID GUID Not Null Primary Key, FRoleID GUID, FUserID GUID);

Create Table T_ImageResource (FRowID GUID Not Null Primary Key, FImageKey nvarchar(100), FImage BLOB, FHashcode BLOB, FWidth INT, FHeight INT, FVersionID GUID);
-- FAdapterType: 1 desktop (030 AppClient MainForm), 2 compact (the handheld client).
Create Table T_LoadAdapter (FRowID GUID Not Null Primary Key, FFullTypeName nvarchar(500), FAdapterType INT, FChsName nvarchar(255), FChtName nvarchar(255), FEnName nvarchar(255));
Create Table T_FunctionalNode (FRowID GUID Not Null Primary Key, FOwnerID GUID, FParentID GUID, FType INT, FImageID GUID, FOrder INT,
    FChsName nvarchar(255), FChtName nvarchar(255), FEnName nvarchar(255), FShowInNavBar BIT, FVersionID GUID);
Create Table T_Functional (FRowID GUID Not Null Primary Key, FOwnerID GUID, FNodeID GUID, FKey nvarchar(100), FFuncType GUID, FImageID GUID, FOrder INT,
    FChsName nvarchar(255), FChtName nvarchar(255), FEnName nvarchar(255), FFullTypeName nvarchar(500), FPythonScript TEXT, FVersionID GUID);
Create Table T_Permission_Schema (FRowID GUID Not Null Primary Key, FFunctionalID GUID, FPermissionKey nvarchar(100), FType INT, FDefaultAccess BIT, FOrder INT,
    FChsName nvarchar(255), FChtName nvarchar(255), FEnName nvarchar(255), FDescription nvarchar(500), FVersionID GUID);
-- Permission templates: sets of permissions a function can take at once (030 FunctionalFrame).
Create Table T_Permission_SchemaTemplate (FRowID GUID Not Null Primary Key, FChsName nvarchar(255), FChtName nvarchar(255), FEnName nvarchar(255), FOrder INT,
    FDescription nvarchar(500));
Create Table T_Permission_SchemaTemplateEntry (FRowID GUID Not Null Primary Key, FTemplateId GUID, FPermissionKey nvarchar(100), FDefaultAccess BIT, FOrder INT,
    FChsName nvarchar(255), FChtName nvarchar(255), FEnName nvarchar(255), FDescription nvarchar(500));
Create Table T_Permission_Setting (FRowID GUID Not Null Primary Key, FSchemaID GUID, FRoleID GUID, FCanUse BIT Not Null Default 1);

-- A function's report (FScript: its query), its columns and parameters, as the report builder edits them.
Create Table T_Report (FRowID GUID Not Null Primary Key, FFunctionalID GUID, FChsName nvarchar(255), FChtName nvarchar(255), FEnName nvarchar(255),
    FNumber nvarchar(100), FScript TEXT);
Create Table T_Report_Column (FRowID GUID Not Null Primary Key, FReportID GUID, FColumnName nvarchar(100), FOrder INT,
    FName nvarchar(100), FChsName nvarchar(255), FChtName nvarchar(255), FEnName nvarchar(255), FIsDisplayColumn BIT);
Create Table T_Report_Params (FRowID GUID Not Null Primary Key, FReportID GUID, FParamName nvarchar(100), FParamType INT, FOrder INT,
    FName nvarchar(100), FChsName nvarchar(255), FChtName nvarchar(255), FEnName nvarchar(255), FParamEnumGroupID GUID, FParamDataType INT);

Create Table T_Sql_Script (FRowID GUID Not Null Primary Key, FKey nvarchar(200), FScript TEXT);
-- Runs on the account database (ErpAccount.sqlite.sql) with @RuleId, @UniqueField, @UniqueValue, @ExtendType, @ExtendValue.
Insert Into T_Sql_Script (FRowID, FKey, FScript) Values ('0b6b6f7e-3c55-4f0e-9a1e-7a4d2b8c0001', 'BarcodeService_GetBarcodeSequence',
'Insert Or Ignore Into T_MELNOMEX_Sequence (FRuleID, FUniqueField, FUniqueValue, FExtendType, FExtendValue, FSequence) Values (@RuleId, @UniqueField, @UniqueValue, @ExtendType, @ExtendValue, 0);
Update T_MELNOMEX_Sequence Set FSequence = FSequence + 1 Where FRuleID = @RuleId And FUniqueField = @UniqueField And FUniqueValue = @UniqueValue And FExtendType = @ExtendType And FExtendValue = @ExtendValue;
Select FSequence From T_MELNOMEX_Sequence Where FRuleID = @RuleId And FUniqueField = @UniqueField And FUniqueValue = @UniqueValue And FExtendType = @ExtendType And FExtendValue = @ExtendValue;');

Create Table T_Code_Rule (FRowID GUID Not Null Primary Key, FNumber nvarchar(100), FChsName nvarchar(255), FChtName nvarchar(255), FEnName nvarchar(255),
    FChsDescription nvarchar(500), FChtDescription nvarchar(500), FEnDescription nvarchar(500));
Create Table T_Code_RuleEntry (FRowID GUID Not Null Primary Key, FRuleID GUID, FItemType INT, FExtendedType INT, FChsName nvarchar(255), FChtName nvarchar(255), FEnName nvarchar(255),
    FAlginType INT, FFormatString nvarchar(100), FLength INT, FConstValue nvarchar(100), FFillChar nvarchar(1), FOrder INT);
Create Table T_Code_Rule_Mapping (FRowID GUID Not Null Primary Key, FRuleID GUID, FCodeInstanceID GUID, FFuncationalID GUID, FOrder INT, FStoreColumn nvarchar(100),
    FIsAppendCheckCode BIT, FIsDefaultUse BIT, FCheckCodeLength INT);
Create Table T_Code_Rule_MappingEntry (FRowID GUID Not Null Primary Key, FMappingID GUID, FRuleEntryID GUID, FSequenceBinaryType INT, FUniqueColumns nvarchar(500), FMappingColumn nvarchar(100));

-- Metadata: source tables and columns of the ERP database, logical tables built on them.
-- Catalogs group the metadata tables; the default catalog always exists (030 SourceTableForm.DefaultCatalogId).
Create Table T_Metadata_Catalog (FRowID GUID Not Null Primary Key, FChsName nvarchar(255), FChtName nvarchar(255), FEnName nvarchar(255), FOrder INT, FVersionID GUID);
Insert Into T_Metadata_Catalog (FRowID, FChsName, FChtName, FEnName, FOrder, FVersionID)
    Values ('70000000-0000-0000-0000-000000000001', '默认分类', '默認分類', 'Default', 0, '10000000-0000-0000-0000-000000000001');
Create Table T_Metadata_SourceTable (FRowID GUID Not Null Primary Key, FTableType INT Default 1, FOwnerID GUID, FCatalogID GUID, FTableName nvarchar(100),
    FChsName nvarchar(255), FChtName nvarchar(255), FEnName nvarchar(255), FOrder INT, FVersionID GUID, FIsDesigner BIT);
-- 030 DbInfoForm saves its physical tables without FTableType (its source selects no such column): a source table is type 1.
Create Trigger TR_Metadata_SourceTable_Type After Insert On T_Metadata_SourceTable When New.FTableType Is Null
Begin Update T_Metadata_SourceTable Set FTableType = 1 Where FRowID = New.FRowID; End;
Create Table T_Metadata_SourceColumn (FRowID GUID Not Null Primary Key, FOwnerID GUID, FTableID GUID, FColumnName nvarchar(100),
    FChsName nvarchar(255), FChtName nvarchar(255), FEnName nvarchar(255), FOrder INT, FVersionID GUID, FIsDesigner BIT, FFilter nvarchar(500), FJoinFilter nvarchar(500));
Create Table T_Metadata_LogicalTable (FRowID GUID Not Null Primary Key, FTableType INT Default 2, FOwnerID GUID, FCatalogID GUID, FPrimaryTableID GUID, FAlias nvarchar(100),
    FChsName nvarchar(255), FChtName nvarchar(255), FEnName nvarchar(255), FOrder INT, FVersionID GUID);
-- 030 LogicalTableForm saves its rows without FTableType (its source selects no such column): a logical table is type 2.
Create Trigger TR_Metadata_LogicalTable_Type After Insert On T_Metadata_LogicalTable When New.FTableType Is Null
Begin Update T_Metadata_LogicalTable Set FTableType = 2 Where FRowID = New.FRowID; End;
Create Table T_Metadata_LogicalColumn (FRowID GUID Not Null Primary Key, FOwnerID GUID, FLogicalTableID GUID, FLinkColumnID GUID, FRelationTableID GUID, FAlias nvarchar(100),
    FChsName nvarchar(255), FChtName nvarchar(255), FEnName nvarchar(255), FOrder INT, FFilter nvarchar(500), FJoinFilter nvarchar(500),
    FCanDisplayOnLookup BIT, FCanSearchOnLookup BIT, FVersionID GUID);
-- A relation joins FForeignTableID to the logical table or, nested, to the relation FPrimaryTableID names (030 LogicalTableForm).
Create Table T_Metadata_LogicalTableRelation (FRowID GUID Not Null Primary Key, FOwnerID GUID, FLogicalTableID GUID, FPrimaryTableID GUID, FForeignTableID GUID,
    FChsName nvarchar(255), FChtName nvarchar(255), FEnName nvarchar(255), FJoinKey nvarchar(50), FOrder INT);
Create Table T_Metadata_LogicalColumnRelation (FRowID GUID Not Null Primary Key, FTableRelationID GUID, FPrimaryColumnID GUID, FForeignColumnID GUID);
Create View V_MetadataTable As
    Select FRowID, FTableType, FOwnerID, FCatalogID, FTableName, Null As FPrimaryTableID, FChsName, FChtName, FEnName, FOrder, FVersionID From T_Metadata_SourceTable
    Union All
    Select FRowID, FTableType, FOwnerID, FCatalogID, FAlias, FPrimaryTableID, FChsName, FChtName, FEnName, FOrder, FVersionID From T_Metadata_LogicalTable;
Create View V_MetadataColumn As
    Select FRowID, FOwnerID, FTableID, FColumnName, FChsName, FChtName, FEnName, FOrder From T_Metadata_SourceColumn
    Union All
    Select FRowID, FOwnerID, FLogicalTableID, FAlias, FChsName, FChtName, FEnName, FOrder From T_Metadata_LogicalColumn;

-- Physical tables and fields as the dev client designs them (030 DbInfoForm; 023 SmartDbAccess builds them from these).
-- FFieldType: a Furious.Data.FieldType (new fields start at 6, String); each table and field has its T_Metadata_Source* row of the same FRowID.
Create Table T_TableInfo (FRowID GUID Not Null Primary Key, FTableName nvarchar(100), FOwnerID GUID, FChsName nvarchar(255), FChtName nvarchar(255), FEnName nvarchar(255));
Create Table T_FieldInfo (FRowID GUID Not Null Primary Key, FFieldName nvarchar(100), FTableID GUID, FOwnerID GUID, FChsName nvarchar(255), FChtName nvarchar(255),
    FEnName nvarchar(255), FFieldType INT, FIsPrimary BIT Default 0, FIsIdentity BIT Default 0, FIsUnique BIT Default 0, FIsNotNull BIT Default 0, FMaxLength INT, FPrecisionLength INT, FScaleLength INT, FOrder INT);

-- Smart sources: a tree of sources over metadata tables, their columns and the child-to-parent joins.
Create Table T_SmartSource (FRowID GUID Not Null Primary Key, FOwnerID GUID, FLinkSourceID GUID, FParentSourceID GUID,
    FChsName nvarchar(255), FChtName nvarchar(255), FEnName nvarchar(255), FOrder INT);
Create Table T_SmartSource_Column (FRowID GUID Not Null Primary Key, FSourceID GUID, FOwnerID GUID, FLinkColumnID GUID,
    FChsName nvarchar(255), FChtName nvarchar(255), FEnName nvarchar(255), FIsDisplayColumn BIT, FDisplayOrder INT,
    FIsSearchColumn BIT, FSearchOrder INT, FIsReadOnly BIT, FIsPrimary BIT, FPrimaryOrder INT);
Create Table T_SmartSource_Relation (FRowID GUID Not Null Primary Key, FChildSourceID GUID, FParentLinkColumnID GUID, FChildLinkColumnID GUID);

Create Table T_CustomQuerySetting (FRowID GUID Not Null Primary Key, FFunctionalID GUID, FQuerySourceID GUID);
Create Table T_CustomQueryColumns (FRowID GUID Not Null Primary Key, FSettingID GUID, FLinkColumnID GUID, FIsDisplayColumn BIT, FIsQueryColumn BIT, FOrder INT,
    FCaption nvarchar(255), FChsName nvarchar(255), FChtName nvarchar(255), FEnName nvarchar(255));

-- The data version new metadata rows are stamped with (030 SqlResources.Metadata_SqlVersion reads V_CurrentVersion).
Create Table T_Version (FRowID GUID Not Null Primary Key, FCreateTime DATETIME);
Create View V_CurrentVersion As Select FRowID From T_Version Order By FCreateTime Desc Limit 1;
Insert Into T_Version (FRowID, FCreateTime) Values ('5d1a4c3e-0b7f-4a52-9c1e-2f6b8d3a0001', '2014-08-08 00:00:00');

-- System parameters as the dev client defines them (030 SystemParameterForm, SystemParamTypeForm): a tree of modules, the
-- value types (built-in ones FIsSystemType 1, which SystemParamTypeForm keeps from edits) and each module's parameters.
-- The server's ISystemParameterManager (023) keeps function settings in SystemParameters.config instead, not here.
Create Table T_SystemParameters_Model (FRowID GUID Not Null Primary Key, FParentID GUID, FModelKey nvarchar(100),
    FChsName nvarchar(255), FChtName nvarchar(255), FEnName nvarchar(255), FVersionID GUID);
Create Table T_SystemParameters_ParaType (FRowID GUID Not Null Primary Key, FChsName nvarchar(255), FChtName nvarchar(255), FEnName nvarchar(255),
    FIsSystemType BIT Default 0, FValueTypeFullName nvarchar(500), FEditorTypeFullName nvarchar(500), FVersionID GUID);
Insert Into T_SystemParameters_ParaType (FRowID, FChsName, FChtName, FEnName, FIsSystemType, FValueTypeFullName, FEditorTypeFullName, FVersionID)
    Values ('80000000-0000-0000-0000-000000000001', '文本', '文本', 'Text', 1, 'System.String', 'DevExpress.XtraEditors.TextEdit', '5d1a4c3e-0b7f-4a52-9c1e-2f6b8d3a0001');
Create Table T_SystemParameters_ParaValue (FRowID GUID Not Null Primary Key, FModelID GUID, FParameterKey nvarchar(100), FOwnerID GUID,
    FChsName nvarchar(255), FChtName nvarchar(255), FEnName nvarchar(255), FChsDescription nvarchar(500), FChtDescription nvarchar(500),
    FEnDescription nvarchar(500), FParaTypeID GUID, FVersionID GUID, FParaValue nvarchar(2000), FParaValueTips nvarchar(500));
-- Barcode sources of a function: the query source (ERP data) and the store source (its barcodes) over metadata tables,
-- their columns (flags and orders say where each shows), the store's property groups and the query-to-store copy mappings.
Create Table T_BarcodeSource (FRowID GUID Not Null Primary Key, FFunctionalID GUID, FQuerySourceID GUID, FStoreSourceID GUID,
    FChsName nvarchar(255), FChtName nvarchar(255), FEnName nvarchar(255), FReportType INT Default 0, FCanAppendBarcodes BIT Default 1);
Create Table T_BarcodeSource_QueryColumn (FRowID GUID Not Null Primary Key, FBarcodeSourceID GUID, FLinkColumnID GUID,
    FChsName nvarchar(255), FChtName nvarchar(255), FEnName nvarchar(255), FAlias nvarchar(100),
    FIsQueryColumn BIT, FQueryOrder INT, FIsDisplayColumn BIT, FDisplayOrder INT);
Create Table T_BarcodeSource_StoreColumn (FRowID GUID Not Null Primary Key, FBarcodeSourceID GUID, FPropertyGroupID GUID, FLinkColumnID GUID,
    FChsName nvarchar(255), FChtName nvarchar(255), FEnName nvarchar(255), FAlias nvarchar(100), FIsReadonly BIT,
    FIsQueryColumn BIT Default 0, FQueryOrder INT, FIsDisplayColumn BIT, FDisplayOrder INT, FIsReportColumn BIT, FReportOrder INT,
    FIsPropertyColumn BIT, FPropertyOrder INT, FIsStoreColumn BIT, FStoreOrder INT);
Create Table T_BarcodeSource_ProperyGroup (FRowID GUID Not Null Primary Key, FBarcodeSourceID GUID,
    FChsName nvarchar(255), FChtName nvarchar(255), FEnName nvarchar(255), FOrder INT);
Create Table T_BarcodeSource_CopyMapping (FRowID GUID Not Null Primary Key, FBarcodeSourceID GUID, FQueryColumnID GUID, FStoreColumnID GUID);

-- Print templates (FBytes: the report), the common template schemas with their fields, and a function's mapping of
-- those fields to metadata columns.
Create Table T_ReportTemplate (FRowID GUID Not Null Primary Key, FFolderID GUID, FOwnerID GUID, FNumber nvarchar(100), FName nvarchar(255), FBytes BLOB);
Create Table T_ReportTemplate_Schema (FRowID GUID Not Null Primary Key, FChsName nvarchar(255), FChtName nvarchar(255), FEnName nvarchar(255), FDescription nvarchar(500));
Create Table T_ReportTemplate_SchemaEntry (FRowID GUID Not Null Primary Key, FSchemaID GUID, FChsName nvarchar(255), FChtName nvarchar(255), FEnName nvarchar(255),
    FType INT, FOrder INT);
Create Table T_ReportTemplate_SchemaMapping (FRowID GUID Not Null Primary Key, FSchemaID GUID, FFunctionalID GUID, FIsActive BIT);
Create Table T_ReportTemplate_SchemaMappingEntry (FRowID GUID Not Null Primary Key, FMappingID GUID, FSchemaEntryID GUID, FLinkColumnID GUID);
-- TemplateSourceBuilder: every mapping's template fields with the metadata column each takes its value from.
Insert Into T_Sql_Script (FRowID, FKey, FScript) Values ('0b6b6f7e-3c55-4f0e-9a1e-7a4d2b8c0002', 'TemplateSourceBuilder_MappingSchemas',
'Select e.FMappingID, s.FChsName As FFieldName, c.FColumnName From T_ReportTemplate_SchemaMappingEntry e
     Inner Join T_ReportTemplate_SchemaEntry s On s.FRowID = e.FSchemaEntryID
     Inner Join V_MetadataColumn c On c.FRowID = e.FLinkColumnID
Order By s.FOrder');

-- Dynamic documents: a function's document over a smart source, its queries (a master and its children), their columns
-- and the master's card layout.
Create Table T_DynamicSource (FRowID GUID Not Null Primary Key, FFunctionalID GUID, FReportType INT Default 1);
Create Table T_Dynamic_LayoutControl (FRowID GUID Not Null Primary Key, FDynamicID GUID, FSmartSourceID GUID, FLayoutStream BLOB, FBaseEditType TEXT);
Create Table T_Dynamic_Query (FRowID GUID Not Null Primary Key, FDynamicID GUID, FSmartSourceID GUID, FParentQuery GUID,
    FChsName nvarchar(255), FChtName nvarchar(255), FEnName nvarchar(255), FOrder INT);
Create Table T_Dynamic_QueryColumn (FRowID GUID Not Null Primary Key, FQueryID GUID, FSmartColumnID GUID,
    FChsName nvarchar(255), FChtName nvarchar(255), FEnName nvarchar(255), FAlias nvarchar(100),
    FIsDisplayColumn BIT, FDisplayOrder INT, FIsSearchColumn BIT, FSearchOrder INT);
-- Serial-number documents: a function's source (a metadata table) and its columns.
Create Table T_Dynamic_Serial (FRowID GUID Not Null Primary Key, FFunctionalID GUID, FLinkSourceID GUID, FReportType INT Default 1);
Create Table T_Dynamic_SerialColumn (FRowID GUID Not Null Primary Key, FSerialID GUID, FLinkColumnID GUID,
    FChsName nvarchar(255), FChtName nvarchar(255), FEnName nvarchar(255), FAlias nvarchar(100),
    FIsDisplayColumn BIT, FDisplayOrder INT, FIsSearchColumn BIT, FSearchOrder INT, FCanWrite BIT);

-- Remote printing: the server's printers and the print items (an owner's source, its request filters, its templates
-- and the printers it prints on).
Create Table T_PrintSetting_Root (FRowID GUID Not Null Primary Key);
Create Table T_PrintSetting_Printer (FRowID GUID Not Null Primary Key, FRootID GUID, FPrinterNumber nvarchar(100), FPrinterName nvarchar(255),
    FChsName nvarchar(255), FChtName nvarchar(255), FEnName nvarchar(255), FOrder INT);
Create Table T_PrintSetting_Config (FRowID GUID Not Null Primary Key, FOwnerID GUID, FRootID GUID, FSourceType INT, FTemplateType INT,
    FNumber nvarchar(100), FChsName nvarchar(255), FChtName nvarchar(255), FEnName nvarchar(255));
Create Table T_PrintSetting_Config_Printer (FRowID GUID Not Null Primary Key, FConfigID GUID, FPrinterID GUID, FOrder INT);
Create Table T_PrintSetting_Config_Source (FRowID GUID Not Null Primary Key, FConfigID GUID, FSourceID GUID);
Create Table T_PrintSetting_Config_Filter (FRowID GUID Not Null Primary Key, FSourceID GUID, FLinkColumnID GUID, FParamName nvarchar(100), FOrder INT);
Create Table T_PrintSetting_Config_Template (FRowID GUID Not Null Primary Key, FConfigID GUID, FTemplateID GUID, FOrder INT);

-- Handheld bill set-up of a function (ErpTerminalSettingForm): the scan buffer's columns and joined tables, the barcode
-- lookup and its mapping into the buffer, the layout's editors, the buffer's list view, the stock lookup and remote printing.
Create Table T_ErpTerminal_Setting (FRowID GUID Not Null Primary Key, FFunctionalID GUID, FBillKey nvarchar(100), FBillType INT);
Create Table T_ErpTerminal_BufferColumn (FRowID GUID Not Null Primary Key, FSettingID GUID, FIsHeaderColumn BIT, FIsMustInput BIT, FColumnName nvarchar(100),
    FChsName nvarchar(255), FChtName nvarchar(255), FEnName nvarchar(255), FSummaryType INT, FBufferRelationID GUID, FLinkColumnID GUID, FIsCommit BIT,
    FIsNewTriggerColumn BIT, FDisplayInSearchView BIT, FCanInhertedValue BIT, FExpressionOnChanged nvarchar(500), FMasterBufferColumnID GUID,
    FCanBatchModifyInPackage BIT, FIsMatchColumn BIT, FOrder INT, FRelationOrder INT, FCanModifyContainerBarcode BIT, FCanModifyDeductedBarcode BIT);
Create Table T_ErpTerminal_BufferRelationTable (FRowID GUID Not Null Primary Key, FSettingID GUID, FIsHeaderColumn BIT, FLinkSourceID GUID,
    FChsName nvarchar(255), FChtName nvarchar(255), FEnName nvarchar(255), FCanInhertedValue BIT, FCanBatchModifyInPackage BIT, FFilter nvarchar(500), FOrder INT);
Create Table T_ErpTerminal_BarcodeQuery (FRowID GUID Not Null Primary Key, FSettingID GUID, FLinkSourceID GUID, FQueryLinkColumnID GUID, FFilter nvarchar(500));
Create Table T_ErpTerminal_BarcodeMapping (FRowID GUID Not Null Primary Key, FQueryID GUID, FLinkColumnID GUID, FBufferColumnID GUID);
Create Table T_ErpTerminal_Layout (FRowID GUID Not Null Primary Key, FSettingID GUID);
Create Table T_ErpTerminal_Layout_Editor (FRowID GUID Not Null Primary Key, FLayoutID GUID, FEditorKey nvarchar(100), FChsName nvarchar(255), FChtName nvarchar(255),
    FEnName nvarchar(255), FDisplayBufferColumnID GUID, FValueBufferColumnID GUID, FIsReadOnly BIT, FInputType INT, FInputScaleLength INT, FOrder INT,
    FIsHeaderColumn BIT);
Create Table T_ErpTerminal_BufferView (FRowID GUID Not Null Primary Key, FSettingID GUID, FBufferColumnID GUID, FOrder INT, FAlign INT);
Create Table T_ErpTerminal_StoreQuery (FRowID GUID Not Null Primary Key, FSettingID GUID, FLinkSourceID GUID);
Create Table T_ErpTerminal_StoreQueryMapping (FRowID GUID Not Null Primary Key, FQueryID GUID, FLinkColumnID GUID, FBufferColumnID GUID, FOrder INT);
Create Table T_ErpTerminal_StoreQueryViewColumn (FRowID GUID Not Null Primary Key, FQueryID GUID, FLinkColumnID GUID,
    FChsName nvarchar(255), FChtName nvarchar(255), FEnName nvarchar(255), FOrder INT);
Create Table T_ErpTerminal_Print (FRowID GUID Not Null Primary Key, FSettingID GUID, FPrintConfigID GUID);
Create Table T_ErpTerminal_PrintFilter (FRowID GUID Not Null Primary Key, FPrintID GUID, FFilterID GUID, FColumnName nvarchar(100));

-- Fixed-asset inventory of a function: its asset source, the counting column, and the source's columns (FRowID the
-- metadata column's id) marked as shown or grouped by.
Create Table T_Fa_Setting (FRowID GUID Not Null Primary Key, FFunctionalID GUID, FSourceID GUID, FQtyLinkColumnID GUID);
Create Table T_Fa_DataColumn (FRowID GUID Not Null, FSettingID GUID Not Null, FIsDataColumn BIT, FIsGroupColumn BIT, FOrder INT, FChsName nvarchar(255),
    Primary Key (FRowID, FSettingID));

-- SQL reports (030 ReportDesignForm designs them, SqlReportLoadAdapter lists them, ReportSystemForm runs them on the ERP
-- account): the report's script, its query parameters (FParamType 0 value, 1 enum, 2 script, 3 metadata; FValueType a
-- Furious FieldType) with their enum values, Python script or metadata source and shown columns, and the shown result columns.
Create Table T_ReportSystem_Config (FRowID GUID Not Null Primary Key, FChsName nvarchar(255), FChtName nvarchar(255), FEnName nvarchar(255),
    FScript TEXT, FCreateUser nvarchar(100), FCreateTime DATETIME, FModifyUser nvarchar(100), FModifyTime DATETIME, FOrder INT);
Create Table T_ReportSystem_Param (FRowID GUID Not Null Primary Key, FConfigID GUID, FParamName nvarchar(100),
    FChsName nvarchar(255), FChtName nvarchar(255), FEnName nvarchar(255), FParamType INT, FValueType INT, FDefaultValue nvarchar(255), FOrder INT);
Create Table T_ReportSystem_Param_Enum (FRowID GUID Not Null Primary Key, FParamID GUID, FValue nvarchar(255),
    FChsName nvarchar(255), FChtName nvarchar(255), FEnName nvarchar(255));
Create Table T_ReportSystem_Param_Python (FRowID GUID Not Null Primary Key, FParamID GUID, FScript TEXT);
Create Table T_ReportSystem_Param_Meta (FRowID GUID Not Null Primary Key, FParamID GUID, FLinkSourceID GUID, FLinkColumnID GUID, FFilter nvarchar(500));
Create Table T_ReportSystem_Param_MetaColumn (FRowID GUID Not Null Primary Key, FMetaID GUID, FLinkColumnID GUID,
    FChsName nvarchar(255), FChtName nvarchar(255), FEnName nvarchar(255), FOrder INT);
Create Table T_ReportSystem_Column (FRowID GUID Not Null Primary Key, FConfigID GUID, FColumnName nvarchar(100),
    FChsName nvarchar(255), FChtName nvarchar(255), FEnName nvarchar(255), FDisplayFormat nvarchar(100), FOrder INT);
-- DbInfoForm's delete checks: how many logical tables, relations and smart sources use a physical table (@FTableID); a
-- physical column (@FColumnID) taken by a logical column (1) or joined in a relation (2), with that logical table's names.
Insert Into T_Sql_Script (FRowID, FKey, FScript) Values ('0b6b6f7e-3c55-4f0e-9a1e-7a4d2b8c0003', 'DevClient_Metadata_PhysicalSourceCanDelete',
'Select (Select Count(*) From T_Metadata_LogicalTable Where FPrimaryTableID = @FTableID)
     + (Select Count(*) From T_Metadata_LogicalTableRelation Where FForeignTableID = @FTableID)
     + (Select Count(*) From T_SmartSource Where FLinkSourceID = @FTableID) As UseCount');
Insert Into T_Sql_Script (FRowID, FKey, FScript) Values ('0b6b6f7e-3c55-4f0e-9a1e-7a4d2b8c0004', 'DevClient_Metadata_ColumnCanDelete',
'Select 1 As ErrorCode, t.FChsName, t.FChtName, t.FEnName From T_Metadata_LogicalColumn c
     Inner Join T_Metadata_LogicalTable t On t.FRowID = c.FLogicalTableID Where c.FLinkColumnID = @FColumnID
Union All
Select 2, t.FChsName, t.FChtName, t.FEnName From T_Metadata_LogicalColumnRelation r
     Inner Join T_Metadata_LogicalTableRelation tr On tr.FRowID = r.FTableRelationID
     Inner Join T_Metadata_LogicalTable t On t.FRowID = tr.FLogicalTableID Where r.FForeignColumnID = @FColumnID');
