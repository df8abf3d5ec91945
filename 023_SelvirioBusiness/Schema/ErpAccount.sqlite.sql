-- ERP account database (SQLite): the counters of the code-rule sequences (script BarcodeService_GetBarcodeSequence).
Create Table T_MELNOMEX_Sequence (FRuleID GUID Not Null, FUniqueField nvarchar(500) Not Null, FUniqueValue nvarchar(100) Not Null,
    FExtendType INT Not Null, FExtendValue nvarchar(50) Not Null, FSequence INT Not Null,
    Primary Key (FRuleID, FUniqueField, FUniqueValue, FExtendType, FExtendValue));
-- The account's users (the names its clients log in with; 030 UserSelectForm lists them) and employees (030 LoginForm
-- takes a scanned employee number for the user name).
Create Table t_User (FUserID INT Not Null Primary Key, FName nvarchar(255), FEmpID INT);
Create Table t_Emp (FItemID INT Not Null Primary Key, FNumber nvarchar(100), FName nvarchar(255));
-- The account's fixed-asset stock-count plans (029 DefaultInventory lists those with FStatus 0, not yet counted, and
-- the inventory client downloads them into its tables of the same names): a plan, its asset entries, their department
-- splits (FEntryID an entry's FRowID) and the master data it names (FInterID the plan's FRowID throughout).
Create Table T_FaInventory (FRowID GUID Not Null Primary Key, FBillNo nvarchar(100), FWorkBookName nvarchar(255),
    FCreateUserName nvarchar(255), FCreateTime DATETIME, FStatus INT Not Null Default 0);
Create Table T_FaInventoryEntry (FRowID GUID Not Null Primary Key, FInterID GUID, FAssetNumber nvarchar(100), FAssetName nvarchar(255),
    FLocationID INT, FGroupID INT, FAlterID INT, FUnit nvarchar(100), FNum DECIMAL);
Create Table T_FaInventoryEntryAlterDept (FRowID GUID Not Null Primary Key, FInterID GUID, FEntryID GUID, FAlterID INT,
    FDeptID INT, FRate DECIMAL);
Create Table T_FaMasterData (FRowID GUID Not Null Primary Key, FInterID GUID, FType INT, FItemID INT, FItemName nvarchar(255),
    FItemNumber nvarchar(100));
-- The ERP's tables the handheld screens read (their given scripts, 032 ErpAdapterPlugin, 029 DefaultK3Business): items and
-- units, stocks (FIsStockMgr: kept by place) and their places (same FSPGroupID), auxiliary properties, stock-count sheets
-- (ICStockCheckProcess) and the stock they count (ICInvBackup, FInterID the sheet's FID).
Create Table t_ICItem (FItemID INT Not Null Primary Key, FNumber nvarchar(80), FName nvarchar(255), FModel nvarchar(255), FUnitGroupID INT,
    FUnitID INT, FSecUnitID INT, FDeleted INT Default 0);
Create Table t_MeasureUnit (FMeasureUnitID INT Not Null Primary Key, FItemID INT, FUnitGroupID INT, FNumber nvarchar(80), FName nvarchar(80),
    FCoefficient FLOAT, FStandard INT);
Create Table t_Stock (FItemID INT Not Null Primary Key, FNumber nvarchar(80), FName nvarchar(255), FSPGroupID INT, FIsStockMgr BIT);
Create Table t_StockPlace (FSPID INT Not Null Primary Key, FSPGroupID INT, FNumber nvarchar(80), FName nvarchar(255));
Create Table t_AuxItem (FItemID INT Not Null Primary Key, FItemClassID INT, FNumber nvarchar(80), FName nvarchar(255));
Create Table ICStockCheckProcess (FID INT Not Null Primary Key, FProcessID nvarchar(80));
Create Table ICInvBackup (FInterID INT, FItemID INT, FStockID INT, FStockPlaceID INT, FBatchNo nvarchar(80), FMtoNo nvarchar(80), FKFDate DATETIME,
    FKFPeriod INT, FAuxPropID INT, FUnitID INT, FAuxQty FLOAT, FAdjQty FLOAT, FMinus FLOAT, FOverQty FLOAT, FDownQty FLOAT, FCUUnitQty FLOAT);
-- The barcode system's tables in the account: item labels, boxes and what each box holds (FBarcodeID a label's or, with
-- FIsPackage, a box's FRowID).
Create Table T_MELNOMEX_BARCODE (FRowID GUID Not Null Primary Key, FBarcode nvarchar(80), FItemID INT, FUnitID INT, FBatchNo nvarchar(80),
    FQty FLOAT, FAuxQty FLOAT, FStatus INT, FBarcodeType INT, FKFDate DATETIME, FKFPeriod INT, FAuxClassID INT, FAuxPropID INT, FStockID INT, FSPID INT);
Create Table T_MELNOMEX_PACKAGE (FRowID GUID Not Null Primary Key, FBarcode nvarchar(80), FStatus INT, FBarcodeType INT, FConditionQty FLOAT,
    FConditionBatchNo nvarchar(80), FConditionItemID INT, FDescription nvarchar(255), FCreateDate DATETIME, FCreateUserName nvarchar(80));
Create Table T_MELNOMEX_PACKAGEENTRY (FRowID GUID Not Null Primary Key, FParentID GUID, FBarcodeID GUID, FIsPackage BIT, FQty FLOAT, FAuxQty FLOAT);
-- The ERP's bill links (032 GetAllBillLinks; a bill of type FDestBillKey made from one of FSourceBillKey, "0" for none;
-- FRobFlag 1 blue, 2 red, else both) and the bills it posts (the ERP stand-in's CommitBill: FTranType the bill's type,
-- FHeader and each entry's FValues the values the handheld screens commit, as JSON).
Create Table t_ErpBillLink (FDestBillKey nvarchar(50) Not Null, FDestBillTitle nvarchar(255), FSourceBillKey nvarchar(50) Not Null,
    FSourceBillTitle nvarchar(255), FRobFlag INT Default 0);
Create Table t_ErpBill (FInterID INTEGER Primary Key AutoIncrement, FBillNo nvarchar(50), FTranType nvarchar(50), FSourceTranType nvarchar(50),
    FROB INT, FDate DATETIME, FBillerName nvarchar(255), FHeader TEXT);
Create Table t_ErpBillEntry (FInterID INT Not Null, FEntryID INT Not Null, FValues TEXT, Primary Key (FInterID, FEntryID));
