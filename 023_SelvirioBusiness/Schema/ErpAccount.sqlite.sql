-- ERP account database (SQLite): the counters of the code-rule sequences (script BarcodeService_GetBarcodeSequence).
Create Table T_MELNOMEX_Sequence (FRuleID GUID Not Null, FUniqueField nvarchar(500) Not Null, FUniqueValue nvarchar(100) Not Null,
    FExtendType INT Not Null, FExtendValue nvarchar(50) Not Null, FSequence INT Not Null,
    Primary Key (FRuleID, FUniqueField, FUniqueValue, FExtendType, FExtendValue));
-- The account's users (the names its clients log in with; 030 UserSelectForm lists them).
Create Table t_User (FUserID INT Not Null Primary Key, FName nvarchar(255));
