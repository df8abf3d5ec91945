-- ERP account database (SQLite): the counters of the code-rule sequences (script BarcodeService_GetBarcodeSequence).
Create Table T_MELNOMEX_Sequence (FRuleID GUID Not Null, FUniqueField nvarchar(500) Not Null, FUniqueValue nvarchar(100) Not Null,
    FExtendType INT Not Null, FExtendValue nvarchar(50) Not Null, FSequence INT Not Null,
    Primary Key (FRuleID, FUniqueField, FUniqueValue, FExtendType, FExtendValue));
-- The account's users (the names its clients log in with; 030 UserSelectForm lists them).
Create Table t_User (FUserID INT Not Null Primary Key, FName nvarchar(255));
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
