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
Create Table T_Role (FRowID GUID Not Null Primary Key, FChsName nvarchar(255), FChtName nvarchar(255), FEnName nvarchar(255));
Create Table T_RoleMapping (FRowID GUID Not Null Primary Key, FRoleID GUID, FUserID GUID);

Create Table T_ImageResource (FRowID GUID Not Null Primary Key, FImageKey nvarchar(100), FImage BLOB, FHashcode INT, FWidth INT, FHeight INT, FVersionID GUID);
-- FAdapterType: 1 desktop, 2 compact (handheld).
Create Table T_LoadAdapter (FRowID GUID Not Null Primary Key, FFullTypeName nvarchar(500), FAdapterType INT, FChsName nvarchar(255), FChtName nvarchar(255), FEnName nvarchar(255));
Create Table T_FunctionalNode (FRowID GUID Not Null Primary Key, FOwnerID GUID, FParentID GUID, FType INT, FImageID GUID, FOrder INT,
    FChsName nvarchar(255), FChtName nvarchar(255), FEnName nvarchar(255), FShowInNavBar BIT, FVersionID GUID);
Create Table T_Functional (FRowID GUID Not Null Primary Key, FOwnerID GUID, FNodeID GUID, FKey nvarchar(100), FFuncType GUID, FImageID GUID, FOrder INT,
    FChsName nvarchar(255), FChtName nvarchar(255), FEnName nvarchar(255), FFullTypeName nvarchar(500), FPythonScript TEXT, FVersionID GUID);
Create Table T_Permission_Schema (FRowID GUID Not Null Primary Key, FFunctionalID GUID, FPermissionKey nvarchar(100), FType INT, FDefaultAccess BIT, FOrder INT,
    FChsName nvarchar(255), FChtName nvarchar(255), FEnName nvarchar(255), FDescription nvarchar(500), FVersionID GUID);
-- Permission templates: sets of permissions a function can take at once (030 FunctionalFrame).
Create Table T_Permission_SchemaTemplate (FRowID GUID Not Null Primary Key, FChsName nvarchar(255), FChtName nvarchar(255), FEnName nvarchar(255), FOrder INT);
Create Table T_Permission_SchemaTemplateEntry (FRowID GUID Not Null Primary Key, FTemplateId GUID, FPermissionKey nvarchar(100), FDefaultAccess BIT, FOrder INT,
    FChsName nvarchar(255), FChtName nvarchar(255), FEnName nvarchar(255), FDescription nvarchar(500));
Create Table T_Permission_Setting (FRowID GUID Not Null Primary Key, FSchemaID GUID, FRoleID GUID, FCanUse BIT Not Null Default 1);

Create Table T_Report (FRowID GUID Not Null Primary Key, FFunctionalID GUID, FChsName nvarchar(255), FChtName nvarchar(255), FEnName nvarchar(255));
Create Table T_Report_Column (FRowID GUID Not Null Primary Key, FReportID GUID, FColumnName nvarchar(100), FOrder INT);
Create Table T_Report_Params (FRowID GUID Not Null Primary Key, FReportID GUID, FParamName nvarchar(100), FParamType INT, FOrder INT);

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
-- The metadata version new rows are stamped with (FVersionID): V_CurrentVersion gives the current one.
Create Table T_Version (FRowID GUID Not Null Primary Key, FName nvarchar(100));
Insert Into T_Version (FRowID, FName) Values ('10000000-0000-0000-0000-000000000001', '1.0');
Create View V_CurrentVersion As Select FRowID From T_Version;
-- Catalogs group the metadata tables; the default catalog always exists (030 SourceTableForm.DefaultCatalogId).
Create Table T_Metadata_Catalog (FRowID GUID Not Null Primary Key, FChsName nvarchar(255), FChtName nvarchar(255), FEnName nvarchar(255), FOrder INT, FVersionID GUID);
Insert Into T_Metadata_Catalog (FRowID, FChsName, FChtName, FEnName, FOrder, FVersionID)
    Values ('70000000-0000-0000-0000-000000000001', '默认分类', '默認分類', 'Default', 0, '10000000-0000-0000-0000-000000000001');
Create Table T_Metadata_SourceTable (FRowID GUID Not Null Primary Key, FTableType INT Not Null Default 1, FOwnerID GUID, FCatalogID GUID, FTableName nvarchar(100),
    FChsName nvarchar(255), FChtName nvarchar(255), FEnName nvarchar(255), FOrder INT, FVersionID GUID, FIsDesigner BIT);
Create Table T_Metadata_SourceColumn (FRowID GUID Not Null Primary Key, FOwnerID GUID, FTableID GUID, FColumnName nvarchar(100),
    FChsName nvarchar(255), FChtName nvarchar(255), FEnName nvarchar(255), FOrder INT, FVersionID GUID, FIsDesigner BIT, FFilter nvarchar(500), FJoinFilter nvarchar(500));
Create Table T_Metadata_LogicalTable (FRowID GUID Not Null Primary Key, FTableType INT Not Null Default 2, FOwnerID GUID, FCatalogID GUID, FPrimaryTableID GUID, FAlias nvarchar(100),
    FChsName nvarchar(255), FChtName nvarchar(255), FEnName nvarchar(255), FOrder INT, FVersionID GUID);
Create Table T_Metadata_LogicalColumn (FRowID GUID Not Null Primary Key, FOwnerID GUID, FLogicalTableID GUID, FLinkColumnID GUID, FRelationTableID GUID, FAlias nvarchar(100),
    FChsName nvarchar(255), FChtName nvarchar(255), FEnName nvarchar(255), FOrder INT, FFilter nvarchar(500), FJoinFilter nvarchar(500),
    FCanDisplayOnLookup BIT, FCanSearchOnLookup BIT);
Create Table T_Metadata_LogicalTableRelation (FRowID GUID Not Null Primary Key, FOwnerID GUID, FLogicalTableID GUID, FForeignTableID GUID, FParentID GUID, FJoinKey nvarchar(50), FOrder INT);
Create Table T_Metadata_LogicalColumnRelation (FRowID GUID Not Null Primary Key, FTableRelationID GUID, FPrimaryColumnID GUID, FForeignColumnID GUID);
Create View V_MetadataTable As
    Select FRowID, FTableType, FOwnerID, FTableName, Null As FPrimaryTableID, FChsName, FChtName, FEnName, FOrder From T_Metadata_SourceTable
    Union All
    Select FRowID, FTableType, FOwnerID, FAlias, FPrimaryTableID, FChsName, FChtName, FEnName, FOrder From T_Metadata_LogicalTable;
Create View V_MetadataColumn As
    Select FRowID, FOwnerID, FTableID, FColumnName, FChsName, FChtName, FEnName, FOrder From T_Metadata_SourceColumn
    Union All
    Select FRowID, FOwnerID, FLogicalTableID, FAlias, FChsName, FChtName, FEnName, FOrder From T_Metadata_LogicalColumn;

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
