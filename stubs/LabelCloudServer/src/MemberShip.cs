// Stand-in for the LabelCloud server's users and roles (IMemberShip), the calls 010's user and role windows make.
// Users are rows of t_users (login mail FUserId, name FUserName, handed on as FLoginMail and FName), roles rows of
// t_roles by name in their domain, members rows of t_rolemembers, a role's permissions rows of t_rolepermissions
// naming the function permissions that the channel manager keeps. A role's record lists every user of the domain
// with FIsMember (1 or 0), its detail also the permission tree of the domain's channels (channel → group →
// function → permission, FIsCheck 1 or 0). Filters match fields by equality or {$regex, $options}, and "$or" lists.
// A user created here gets a password nobody knows until it is reset (passwords and OAuth clients are not served).
using System;
using System.Collections.Generic;
using System.Linq;
using LabelCloud.Business.Authentication;
using Selvirio.Common;

namespace LabelCloud.Server
{
    public class MemberShip : IMemberShip
    {
        private const string Users = "select FRowId as FRowID, FUserName as FName, FUserId as FLoginMail, FLoginMobile, FCreateTime, FLastLoginTime, " +
            "FIsAdmin, FIsCreator, FEnable from t_users where FDomainNumber = @domain";
        private const string RoleId = "(select FRowId from t_roles where FDomainNumber = @domain and FName = @role)";
        private readonly ServerData data;
        private readonly ChannelManager channels;

        public MemberShip(ServerData data, ChannelManager channels)
        {
            this.data = data;
            this.channels = channels;
        }

        /// <summary>A record matches each field of the filter (as the document store matches a field) and one record of each "$or" list.</summary>
        private static bool Matches(IgnoreCaseHashtable record, IgnoreCaseHashtable filter)
        {
            return (filter ?? new IgnoreCaseHashtable()).All(arg => arg.Key == "$or"
                ? ((IEnumerable<IgnoreCaseHashtable>)arg.Value).Any(any => Matches(record, any))
                : DocumentStore.Matches(record[arg.Key], arg.Value));
        }

        private static IList<IgnoreCaseHashtable> Typed(IList<IgnoreCaseHashtable> users)
        {
            foreach (var user in users)
            {
                user["FIsAdmin"] = user.GetValue<bool>("FIsAdmin");
                user["FIsCreator"] = user.GetValue<bool>("FIsCreator");
                user["FEnable"] = user.GetValue<int>("FEnable");
            }
            return users;
        }

        public IList<IgnoreCaseHashtable> GetUserList(string domainNumber, IgnoreCaseHashtable filter)
        {
            return Typed(data.Db.ExecuteDbRecords(Users + " order by FUserName", new IgnoreCaseHashtable("@domain", domainNumber))).Where(u => Matches(u, filter)).ToList();
        }

        public void CreateUser(string domainNumber, IgnoreCaseHashtable userInfo)
        {
            data.Db.ExecuteNonQuery("insert into t_users (FUserId, FDomainNumber, FUserName, FPassword, FIsAdmin, FRowId, FLoginMobile, FEnable, FCreateTime) " +
                "values (@FLoginMail, @domain, @FName, @password, @FIsAdmin, @FRowID, @FLoginMobile, @FEnable, @now)", UserArguments(domainNumber, userInfo));
        }

        public void UpdateUser(string domainNumber, IgnoreCaseHashtable userInfo)
        {
            data.Db.ExecuteNonQuery("update t_users set FUserName = @FName, FLoginMobile = @FLoginMobile, FIsAdmin = @FIsAdmin where FUserId = @FLoginMail and FDomainNumber = @domain",
                UserArguments(domainNumber, userInfo));
        }

        private static IgnoreCaseHashtable UserArguments(string domainNumber, IgnoreCaseHashtable userInfo)
        {
            return new IgnoreCaseHashtable
            {
                { "@domain", domainNumber }, { "@FLoginMail", userInfo.GetString("FLoginMail") }, { "@FName", userInfo.GetString("FName") },
                { "@FLoginMobile", userInfo.GetString("FLoginMobile") }, { "@FIsAdmin", userInfo.GetValue<bool>("FIsAdmin") ? 1 : 0 },
                { "@FEnable", userInfo.ContainsKey("FEnable") ? userInfo.GetValue<int>("FEnable") : 1 },
                { "@FRowID", userInfo.ContainsKey("FRowID") ? userInfo.GetValue<Guid>("FRowID") : Guid.NewGuid() },
                { "@password", Guid.NewGuid().ToString("N") }, { "@now", DateTime.Now }
            };
        }

        public void DeleteUser(string domainNumber, string loginMail)
        {
            data.Db.ExecuteNonQuery("delete from t_rolemembers where FUserId = @user and FRoleId in (select FRowId from t_roles where FDomainNumber = @domain);" +
                "delete from t_users where FUserId = @user and FDomainNumber = @domain", new IgnoreCaseHashtable { { "@domain", domainNumber }, { "@user", loginMail } });
        }

        public void EnableUser(string domainNumber, string loginMail)
        {
            SetUserEnable(domainNumber, loginMail, 1);
        }

        public void DisableUser(string domainNumber, string loginMail)
        {
            SetUserEnable(domainNumber, loginMail, 0);
        }

        private void SetUserEnable(string domainNumber, string loginMail, int enable)
        {
            data.Db.ExecuteNonQuery("update t_users set FEnable = @enable where FUserId = @user and FDomainNumber = @domain",
                new IgnoreCaseHashtable { { "@domain", domainNumber }, { "@user", loginMail }, { "@enable", enable } });
        }

        /// <summary>The domain's roles the filter selects, each with the domain's users marked as members or not.</summary>
        public IList<IgnoreCaseHashtable> GetRoleList(string domainNumber, IgnoreCaseHashtable filter)
        {
            var roles = data.Db.ExecuteDbRecords("select FRowId, FName, FDescription, FIsSystem, FIsDisabled from t_roles where FDomainNumber = @domain order by FName",
                new IgnoreCaseHashtable("@domain", domainNumber)).Where(r => Matches(r, filter)).ToList();
            foreach (var role in roles)
            {
                role["FIsSystem"] = role.GetValue<bool>("FIsSystem");
                role["FIsDisabled"] = role.GetValue<bool>("FIsDisabled");
                var members = new HashSet<string>(data.Db.ExecuteDbRecords("select FUserId from t_rolemembers where FRoleId = @role",
                    new IgnoreCaseHashtable("@role", role["FRowId"])).Select(m => m.GetString("FUserId")), StringComparer.OrdinalIgnoreCase);
                var users = GetUserList(domainNumber, null);
                foreach (var user in users)
                    user["FIsMember"] = members.Contains(user.GetString("FLoginMail")) ? 1L : 0L;
                role["members"] = users;
            }
            return roles;
        }

        /// <summary>The role, its members and the permission tree of the domain's functions, those it holds checked; null when there is no such role.</summary>
        public IgnoreCaseHashtable GetRoleDetail(string domainNumber, string roleName)
        {
            var role = GetRoleList(domainNumber, new IgnoreCaseHashtable("FName", roleName)).FirstOrDefault();
            if (role == null)
                return null;
            var held = new HashSet<string>(data.Db.ExecuteDbRecords("select FPermissionId from t_rolepermissions where FRoleId = @role",
                new IgnoreCaseHashtable("@role", role["FRowId"])).Select(p => p.GetString("FPermissionId").ToLowerInvariant()));
            var tree = new List<IgnoreCaseHashtable>();
            foreach (var channel in channels.GetChannelHeads(domainNumber))
            {
                var groups = new List<IgnoreCaseHashtable>();
                foreach (var group in channels.Groups(channel["FRowID"]))
                {
                    var functions = channels.Functions("f.FNodeID = @group", new IgnoreCaseHashtable("@group", group["FRowID"]))
                        .Where(f => f.GetValue<IList<IgnoreCaseHashtable>>("Permissions").Count > 0)
                        .Select(f => new IgnoreCaseHashtable
                        {
                            { "FFunctionalId", f["FRowID"] }, { "FNumber", f["FNumber"] }, { "FCaption", f["FCaption"] },
                            { "permissions", f.GetValue<IList<IgnoreCaseHashtable>>("Permissions").Select(p => new IgnoreCaseHashtable
                                {
                                    { "FPermissionId", p.GetValue<Guid>("FRowId") }, { "FPermissionKey", p["FPermissionKey"] }, { "FNumber", p["FPermissionKey"] },
                                    { "FCaption", p["FCaption"] }, { "FDescription", p["FCaption"] },
                                    { "FIsCheck", held.Contains(p.GetString("FRowId").ToLowerInvariant()) ? 1L : 0L }
                                }).ToList() }
                        }).ToList();
                    if (functions.Count > 0)
                        groups.Add(new IgnoreCaseHashtable { { "FGroupId", group["FRowID"] }, { "FNumber", group["FNumber"] }, { "FCaption", group["FCaption"] }, { "functions", functions } });
                }
                if (groups.Count > 0)
                    tree.Add(new IgnoreCaseHashtable { { "FChannelId", channel["FRowID"] }, { "FNumber", channel["FNumber"] }, { "FCaption", channel["FCaption"] }, { "groups", groups } });
            }
            role["permissions"] = tree;
            return role;
        }

        public void CreateRole(string domainNumber, IgnoreCaseHashtable roleInfo)
        {
            data.Db.ExecuteNonQuery("insert into t_roles (FRowId, FDomainNumber, FName, FDescription, FIsSystem, FIsDisabled) values (@id, @domain, @name, @description, @system, @disabled)",
                RoleArguments(domainNumber, roleInfo));
        }

        public void UpdateRole(string domainNumber, IgnoreCaseHashtable roleInfo)
        {
            data.Db.ExecuteNonQuery("update t_roles set FName = @name, FDescription = @description where FRowId = @id and FDomainNumber = @domain", RoleArguments(domainNumber, roleInfo));
        }

        private static IgnoreCaseHashtable RoleArguments(string domainNumber, IgnoreCaseHashtable roleInfo)
        {
            return new IgnoreCaseHashtable
            {
                { "@domain", domainNumber }, { "@id", roleInfo.ContainsKey("FRowId") ? roleInfo.GetValue<Guid>("FRowId") : Guid.NewGuid() },
                { "@name", roleInfo.GetString("FName") }, { "@description", roleInfo.GetString("FDescription") },
                { "@system", roleInfo.GetValue<bool>("FIsSystem") ? 1 : 0 }, { "@disabled", roleInfo.GetValue<bool>("FIsDisabled") ? 1 : 0 }
            };
        }

        public void DeleteRole(string domainNumber, string roleName)
        {
            data.Db.ExecuteNonQuery("delete from t_rolemembers where FRoleId = " + RoleId + "; delete from t_rolepermissions where FRoleId = " + RoleId + ";" +
                "delete from t_roles where FDomainNumber = @domain and FName = @role", new IgnoreCaseHashtable { { "@domain", domainNumber }, { "@role", roleName } });
        }

        public void EnableRole(string domainNumber, string roleName)
        {
            data.Db.ExecuteNonQuery("update t_roles set FIsDisabled = 0 where FDomainNumber = @domain and FName = @role", new IgnoreCaseHashtable { { "@domain", domainNumber }, { "@role", roleName } });
        }

        public void DisableRole(string domainNumber, string roleName)
        {
            data.Db.ExecuteNonQuery("update t_roles set FIsDisabled = 1 where FDomainNumber = @domain and FName = @role", new IgnoreCaseHashtable { { "@domain", domainNumber }, { "@role", roleName } });
        }

        /// <summary>The user (of the role's domain) becomes a member of the role.</summary>
        public void RoleAddUser(string domainNumber, string roleName, string loginMail)
        {
            data.Db.ExecuteNonQuery("insert or ignore into t_rolemembers (FRoleId, FUserId) select " + RoleId + ", FUserId from t_users where FUserId = @user and FDomainNumber = @domain",
                new IgnoreCaseHashtable { { "@domain", domainNumber }, { "@role", roleName }, { "@user", loginMail } });
        }

        public void RoleRemoveUser(string domainNumber, string roleName, string loginMail)
        {
            data.Db.ExecuteNonQuery("delete from t_rolemembers where FRoleId = " + RoleId + " and FUserId = @user",
                new IgnoreCaseHashtable { { "@domain", domainNumber }, { "@role", roleName }, { "@user", loginMail } });
        }

        /// <summary>The role holds exactly the given permissions.</summary>
        public void RoleUpdatePermissions(string domainNumber, string roleName, IList<Guid> permissionKeys)
        {
            var arguments = new IgnoreCaseHashtable { { "@domain", domainNumber }, { "@role", roleName } };
            data.Db.ExecuteNonQuery("delete from t_rolepermissions where FRoleId = " + RoleId, arguments);
            foreach (var key in permissionKeys)
            {
                arguments["@permission"] = key;
                data.Db.ExecuteNonQuery("insert or ignore into t_rolepermissions (FRoleId, FPermissionId) select " + RoleId + ", @permission where " + RoleId + " is not null", arguments);
            }
        }

        public IgnoreCaseHashtable GetUserDetail(string domainNumber, string loginMail) { throw new NotSupportedException(); }
        public void ChangeUserLoginMail(string domainNumber, string loginMail, string newLoginMail) { throw new NotSupportedException(); }
        public void ResetUserPassword(string domainNumber, string loginMail, string newPassword) { throw new NotSupportedException(); }
        public void ChangeUserPassword(string domainNumber, string loginMail, string currPassword, string newPassword) { throw new NotSupportedException(); }
        public IList<IgnoreCaseHashtable> GetOAuthAuthList(string domainNumber) { throw new NotSupportedException(); }
        public bool ValidateOAuthClientKey(string clientId, string clientSecret) { throw new NotSupportedException(); }
        public IgnoreCaseHashtable GetOAuthClientScope(string clientId) { throw new NotSupportedException(); }
        public IgnoreCaseHashtable CreateOAuthClientAuthInfo(string domainNumber) { throw new NotSupportedException(); }
        public void DeleteOAuthClientAuthInfo(string domainNumber, string clientId, string clientSecret) { throw new NotSupportedException(); }
        public void RoleAddPermissions(string domainNumber, string roleName, IList<Guid> permissionKeys) { throw new NotSupportedException(); }
        public void RoleRemovePermissions(string domainNumber, string roleName, IList<Guid> permissionKeys) { throw new NotSupportedException(); }
    }
}
