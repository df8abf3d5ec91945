-- The LabelCloud server's function and label tables, as 023's label controllers and 030's label screens read them
-- (the server's ISingleDbAccess "ServerObj"); run beside the server's own tables, existing rows stay.
CREATE TABLE IF NOT EXISTS t_functionalnode (FRowID GUID NOT NULL PRIMARY KEY, FNumber nvarchar(100), FInstanceId GUID, FParentID GUID, FOrder INT);
CREATE TABLE IF NOT EXISTS t_functional (FRowID GUID NOT NULL PRIMARY KEY, FNumber nvarchar(100), FNodeID GUID, FInstanceId GUID, FFullTypeName nvarchar(1000),
    FOpenMode INT, FIsGroupExt BIT, FImageKey nvarchar(100), FOverImageKey nvarchar(100), FOrder INT, FExtConfig ntext);
CREATE TABLE IF NOT EXISTS T_BaseDataSchema (FRowID GUID NOT NULL PRIMARY KEY, FNumber nvarchar(100), FIsEnabled BIT, FIsPublished BIT, FCreator nvarchar(100),
    FCreateTime DATETIME, FLastModifier nvarchar(100), FLastModifyTime DATETIME, FMemo nvarchar(500), FStartup nvarchar(50), FLayoutFile IMAGE);
CREATE TABLE IF NOT EXISTS T_BaseDataSchemaEntity (FRowID GUID NOT NULL PRIMARY KEY, FSchemaID GUID, FNumber nvarchar(100), FFieldType INT, FOrder INT,
    FIsNotNull BIT, FIsLogicKey BIT);
CREATE TABLE IF NOT EXISTS T_SerialNumberLabelSchema (FRowID GUID NOT NULL PRIMARY KEY, FFunctionalID GUID, FNumber nvarchar(100), FImage IMAGE, FBasicDataSchemaID GUID,
    FBaseDataNumber nvarchar(100), FSourceNumber nvarchar(100), FCreator nvarchar(100), FCreateTime DATETIME, FLastModifier nvarchar(100), FLastModifyTime DATETIME,
    FIsEnabled BIT, FIsPublished BIT, FPublishTime DATETIME, FMemo nvarchar(500), FStartup nvarchar(50));
CREATE TABLE IF NOT EXISTS T_SerialNumberLabelColumn (FRowID GUID NOT NULL PRIMARY KEY, FSchemaID GUID, FNumber nvarchar(100), FIsAttchColumn BIT, FRefColumnNumber nvarchar(100),
    FSourceColumnNumber nvarchar(100), FDataType INT, FDefaultValue nvarchar(500), FCanSearch BIT, FMustInput BIT, FOrder INT, FIsSpliteTotal BIT, FIsSpliteValue BIT,
    FIsSystemColumn BIT, FLookupConfig ntext, FDisplayFormat nvarchar(100), FIsStoreGrid BIT, FStoreGridOrder INT, FIsEditorPage BIT, FEditorOrder INT, FIsReadonly BIT,
    FIsRaiseRectify BIT);
CREATE TABLE IF NOT EXISTS T_PartnerMapping (FRowID GUID NOT NULL PRIMARY KEY, FFunctionalId GUID, FDomainNumber nvarchar(100), FMappingValue nvarchar(500), FIsAutoShare BIT);
CREATE TABLE IF NOT EXISTS T_SerialLabelQuerySource (FRowID GUID NOT NULL PRIMARY KEY, FSchemaId GUID, FNumber nvarchar(100), FOrder INT, FIsQueryFilter BIT, FDisplayFormat nvarchar(100));
-- A serial-label scheme's lookup sources (030 SerialLabelConfigBuilder copies each FConfig, an XML fragment, into the published config).
CREATE TABLE IF NOT EXISTS T_SerialLabelLookupSources (FRowID GUID NOT NULL PRIMARY KEY, FSchemaID GUID, FConfig ntext);
-- The label generation's code-rule mappings of a function's store columns (023 StoreDataProvider reads them by its setting key).
CREATE TABLE IF NOT EXISTS T_Code_Rule_Mapping (FRowID GUID NOT NULL PRIMARY KEY, FFuncationalID GUID, FStoreColumn nvarchar(100), FCodeRuleID GUID, FIsDefaultUse BIT, FOrder INT);
CREATE TABLE IF NOT EXISTS T_Code_Rule (FRowID GUID NOT NULL PRIMARY KEY, FNumber nvarchar(100), FName nvarchar(255));
-- The label screens' print templates, by their print key (030 TemplateFrame reads them here in the LabelCloud client).
CREATE TABLE IF NOT EXISTS T_ReportTemplate (FRowID GUID NOT NULL PRIMARY KEY, FFolderID GUID, FOwnerID GUID, FNumber nvarchar(100), FName nvarchar(255), FBytes IMAGE);
