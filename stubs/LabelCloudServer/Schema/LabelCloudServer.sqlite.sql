-- The LabelCloud server stand-in's own tables (run at every start; existing rows stay).
CREATE TABLE IF NOT EXISTS t_domains (FNumber TEXT PRIMARY KEY, FName TEXT, FHonors TEXT,
    FLogDebug INTEGER NOT NULL DEFAULT 0, FLogInfo INTEGER NOT NULL DEFAULT 1, FLogWarn INTEGER NOT NULL DEFAULT 1, FLogError INTEGER NOT NULL DEFAULT 1,
    FAppendLog4Net INTEGER NOT NULL DEFAULT 0, FLabelUseCount INTEGER NOT NULL DEFAULT 0);
-- A user's login mail is FUserId, the name FUserName (IMemberShip hands them on as FLoginMail and FName).
CREATE TABLE IF NOT EXISTS t_users (FUserId TEXT PRIMARY KEY COLLATE NOCASE, FDomainNumber TEXT NOT NULL, FUserName TEXT, FPassword TEXT NOT NULL, FIsAdmin INTEGER NOT NULL DEFAULT 0,
    FRowId GUID, FLoginMobile TEXT, FIsCreator INTEGER NOT NULL DEFAULT 0, FEnable INTEGER NOT NULL DEFAULT 1, FCreateTime DATETIME, FLastLoginTime DATETIME);
-- An app instance's FRowId is what the domain's functions and nodes name it by (t_functional/t_functionalnode FInstanceId).
-- An active instance is a channel of the domain's users (its FCaption a JSON object of language → text, as are the captions below).
CREATE TABLE IF NOT EXISTS t_appinstances (FInstanceKey TEXT PRIMARY KEY, FRowId GUID, FDomainNumber TEXT NOT NULL, FAppKey TEXT NOT NULL, FVersion TEXT, FCaption TEXT, FIsActive INTEGER NOT NULL DEFAULT 1, FIsEnable INTEGER NOT NULL DEFAULT 1, FOrderIndex INTEGER NOT NULL DEFAULT 0);
-- A user's RSA key (a private CSP blob), made at its first sign-in: the client remembers the password encoded with it.
CREATE TABLE IF NOT EXISTS t_rsakeys (FUserId TEXT PRIMARY KEY COLLATE NOCASE, FKey BLOB NOT NULL);
CREATE TABLE IF NOT EXISTS t_tokens (FToken TEXT PRIMARY KEY, FAppName TEXT NOT NULL, FAuthInfo TEXT NOT NULL);
CREATE TABLE IF NOT EXISTS t_containers (FDomainNumber TEXT NOT NULL, FServerId TEXT NOT NULL, FClientId TEXT NOT NULL, PRIMARY KEY (FDomainNumber, FServerId));
CREATE TABLE IF NOT EXISTS t_documents (FDatabase TEXT NOT NULL, FCollection TEXT NOT NULL, FId TEXT NOT NULL, FBody TEXT NOT NULL, PRIMARY KEY (FDatabase, FCollection, FId));
-- Roles of a domain, their members (login mails) and the function permissions they hold (t_functionpermissions.FRowId).
CREATE TABLE IF NOT EXISTS t_roles (FRowId GUID PRIMARY KEY, FDomainNumber TEXT NOT NULL, FName TEXT NOT NULL COLLATE NOCASE, FDescription TEXT,
    FIsSystem INTEGER NOT NULL DEFAULT 0, FIsDisabled INTEGER NOT NULL DEFAULT 0, UNIQUE (FDomainNumber, FName));
CREATE TABLE IF NOT EXISTS t_rolemembers (FRoleId GUID NOT NULL, FUserId TEXT NOT NULL COLLATE NOCASE, PRIMARY KEY (FRoleId, FUserId));
CREATE TABLE IF NOT EXISTS t_rolepermissions (FRoleId GUID NOT NULL, FPermissionId GUID NOT NULL, PRIMARY KEY (FRoleId, FPermissionId));
-- What IChannelManager.AppendFunctional is given beside the function's row: its permissions and the captions of functions and groups.
CREATE TABLE IF NOT EXISTS t_functionpermissions (FRowId GUID PRIMARY KEY, FFunctionalId GUID NOT NULL, FPermissionKey TEXT NOT NULL, FCaption TEXT);
CREATE TABLE IF NOT EXISTS t_captions (FRowId GUID PRIMARY KEY, FCaption TEXT);
-- A function's helper scripts (IronPython, run by 030 MdiChildControl.CreateFormHelper).
CREATE TABLE IF NOT EXISTS t_functionhelpers (FDomainNumber TEXT NOT NULL, FFunctionalKey TEXT NOT NULL, FScriptKey TEXT NOT NULL, FScript BLOB,
    PRIMARY KEY (FDomainNumber, FFunctionalKey, FScriptKey));
-- The system menus every user gets (010's user and role windows, opened as WPF dialogs: FOpenMode 2).
CREATE TABLE IF NOT EXISTS t_systemmenus (FRowID GUID PRIMARY KEY, FNumber TEXT NOT NULL, FCaption TEXT, FOpenMode INTEGER NOT NULL, FFullTypeName TEXT, FOrder INTEGER NOT NULL);
INSERT OR IGNORE INTO t_systemmenus (FRowID, FNumber, FCaption, FOpenMode, FFullTypeName, FOrder) VALUES
    ('5b1c2a0e-0d6f-4f4e-9a51-000000000001', 'SysUserManager', '{"zh-CN":"用户管理","en-US":"Users"}', 2, 'LabelCloud.WPFUI.UserManagerWindow, LabelCloud.WPFUI', 1),
    ('5b1c2a0e-0d6f-4f4e-9a51-000000000002', 'SysRoleManager', '{"zh-CN":"角色管理","en-US":"Roles"}', 2, 'LabelCloud.WPFUI.RoleManagerWindow, LabelCloud.WPFUI', 2);
