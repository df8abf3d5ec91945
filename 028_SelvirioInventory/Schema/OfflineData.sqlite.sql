-- The inventory client's local database (OfflineData.db beside the program, SQLite through SqliteDbFactory):
-- the stock-count plans DownLoadForm downloads from the ERP. FInterID is the plan's FRowID; FEntryID an entry's.

Create Table T_FaInventory (FRowID GUID Not Null Primary Key, FBillNo nvarchar(100), FAccountNumber nvarchar(100),
    FWorkBookName nvarchar(255), FCreateUserName nvarchar(255), FCreateTime DATETIME);
Create Table T_FaInventoryEntry (FRowID GUID Not Null Primary Key, FInterID GUID, FAssetNumber nvarchar(100), FAssetName nvarchar(255),
    FLocationID INT, FGroupID INT, FAlterID INT, FUnit nvarchar(100), FNum DECIMAL, FCurNum DECIMAL, FLimitCount INT);
Create Table T_FaInventoryEntryAlterDept (FRowID GUID Not Null Primary Key, FInterID GUID, FEntryID GUID, FAlterID INT,
    FDeptID INT, FRate DECIMAL);
Create Table T_FaMasterData (FRowID GUID Not Null Primary Key, FInterID GUID, FType INT, FItemID INT, FItemName nvarchar(255),
    FItemNumber nvarchar(100));
