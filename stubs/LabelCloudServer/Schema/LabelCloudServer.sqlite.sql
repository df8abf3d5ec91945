-- The LabelCloud server stand-in's own tables (run at every start; existing rows stay).
CREATE TABLE IF NOT EXISTS t_domains (FNumber TEXT PRIMARY KEY, FName TEXT, FHonors TEXT,
    FLogDebug INTEGER NOT NULL DEFAULT 0, FLogInfo INTEGER NOT NULL DEFAULT 1, FLogWarn INTEGER NOT NULL DEFAULT 1, FLogError INTEGER NOT NULL DEFAULT 1,
    FAppendLog4Net INTEGER NOT NULL DEFAULT 0, FLabelUseCount INTEGER NOT NULL DEFAULT 0);
CREATE TABLE IF NOT EXISTS t_users (FUserId TEXT PRIMARY KEY COLLATE NOCASE, FDomainNumber TEXT NOT NULL, FUserName TEXT, FPassword TEXT NOT NULL, FIsAdmin INTEGER NOT NULL DEFAULT 0);
-- An app instance's FRowId is what the domain's functions and nodes name it by (t_functional/t_functionalnode FInstanceId).
CREATE TABLE IF NOT EXISTS t_appinstances (FInstanceKey TEXT PRIMARY KEY, FRowId GUID, FDomainNumber TEXT NOT NULL, FAppKey TEXT NOT NULL, FVersion TEXT, FIsActive INTEGER NOT NULL DEFAULT 1, FIsEnable INTEGER NOT NULL DEFAULT 1, FOrderIndex INTEGER NOT NULL DEFAULT 0);
CREATE TABLE IF NOT EXISTS t_tokens (FToken TEXT PRIMARY KEY, FAppName TEXT NOT NULL, FAuthInfo TEXT NOT NULL);
CREATE TABLE IF NOT EXISTS t_containers (FDomainNumber TEXT NOT NULL, FServerId TEXT NOT NULL, FClientId TEXT NOT NULL, PRIMARY KEY (FDomainNumber, FServerId));
CREATE TABLE IF NOT EXISTS t_documents (FDatabase TEXT NOT NULL, FCollection TEXT NOT NULL, FId TEXT NOT NULL, FBody TEXT NOT NULL, PRIMARY KEY (FDatabase, FCollection, FId));
