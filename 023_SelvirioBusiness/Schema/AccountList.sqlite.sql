-- LabelCloud account-list database (SQLite): domains and the partner relations between them.
Create Table T_Domains (FRowID GUID Not Null Primary Key, FNumber nvarchar(50), FName nvarchar(255), FDomainVersion INT Default 0);
Create Table T_DomainRelationship (FRowID GUID Not Null Primary Key, FOwnerID GUID, FPartnerID GUID, FIsFreezing BIT Not Null Default 0,
    FFreezingTime DATETIME, FPartnerType INT, FCreateTime DATETIME);
Create Table T_DomainRelationshipRequest (FRowID GUID Not Null Primary Key, FOwnerID GUID, FPartnerDomainName nvarchar(255), FLinkmanName nvarchar(100),
    FLinkmanTel nvarchar(50), FLinkmanMail nvarchar(255), FSendTime DATETIME, FState INT, FStateTime DATETIME, FCheckCode nvarchar(10));
