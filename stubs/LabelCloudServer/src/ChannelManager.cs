// Stand-in for the LabelCloud server's channel manager (IChannelManager), the part the client and its screens call.
// A channel is an active app instance of the domain (t_appinstances: FRowId, FCaption, FOrderIndex; shown while
// FIsEnable), its groups the t_functionalnode rows under it (FParentID, else the instance's own nodes), their functions
// the t_functional rows of each group. A function an app adds is a row of t_functional under its group (the group's
// row made when missing, both naming the app instance by its FRowId), with the columns of its function info and the
// next order in the group, its captions (t_captions) and permissions (t_functionpermissions); the permissions its
// default role setting allows go to every role of the domain. A user sees a function when an admin, when it has no
// permissions, or when one of the user's enabled roles holds one of them; "Permiss" tells which (key → allowed).
// Captions are JSON objects of language → text, as the client reads them. The system menus are t_systemmenus.
// Helper scripts are kept per domain and function (t_functionhelpers). Channel groups, visibility and orders are
// not changed here (nothing in the build calls those members), nor are modules kept.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using LabelCloud.Business.AppPlugs;
using Newtonsoft.Json;
using Selvirio.Business;
using Selvirio.Common;

namespace LabelCloud.Server
{
    public class ChannelManager : IChannelManager
    {
        private const string InstanceId = "(select FRowId from t_appinstances where FInstanceKey = @instance)";
        private readonly ServerData data;

        public ChannelManager(ServerData data)
        {
            this.data = data;
        }

        public void AppendFunctional(string domainNumber, string instanceKey, Guid groupId, string functionalKey, IgnoreCaseHashtable functionalCaptions,
            IgnoreCaseHashtable funcInfoArgs, IList<IgnoreCaseHashtable> permissionSchema, DataTable defaultRolePermission, IList<IgnoreCaseHashtable> modules)
        {
            var arguments = new IgnoreCaseHashtable { { "@instance", instanceKey }, { "@group", groupId }, { "@number", functionalKey } };
            foreach (var column in new[] { "FRowID", "FFullTypeName", "FOpenMode", "FIsGroupExt", "FImageKey", "FOverImageKey" })
                arguments["@" + column] = funcInfoArgs.TryGetValue(column, out var value) ? value : null;
            data.Db.ExecuteNonQuery("insert or ignore into t_functionalnode (FRowID, FInstanceId) values (@group, " + InstanceId + ");" +
                "insert into t_functional (FRowID, FNumber, FNodeID, FInstanceId, FFullTypeName, FOpenMode, FIsGroupExt, FImageKey, FOverImageKey, FOrder) " +
                "values (@FRowID, @number, @group, " + InstanceId + ", @FFullTypeName, @FOpenMode, @FIsGroupExt, @FImageKey, @FOverImageKey, " +
                "(select ifnull(max(FOrder), 0) + 1 from t_functional where FNodeID = @group))", arguments);
            var functionId = funcInfoArgs.GetValue<Guid>("FRowID");
            data.Db.ExecuteNonQuery("insert or replace into t_captions (FRowId, FCaption) values (@id, @caption)",
                new IgnoreCaseHashtable { { "@id", functionId }, { "@caption", JsonConvert.SerializeObject(functionalCaptions ?? new IgnoreCaseHashtable()) } });
            foreach (var permission in permissionSchema ?? new List<IgnoreCaseHashtable>())
            {
                var key = permission.GetString("FPermissionKey");
                var allowed = defaultRolePermission?.Rows.Cast<DataRow>().Any(r => key.Equals(r.GetValue<string>("FPermissionKey")) && r.GetValue<bool>("FIsAllow")) ?? false;
                data.Db.ExecuteNonQuery("insert into t_functionpermissions (FRowId, FFunctionalId, FPermissionKey, FCaption) values (@id, @function, @key, @caption);" +
                    (allowed ? "insert into t_rolepermissions (FRoleId, FPermissionId) select FRowId, @id from t_roles where FDomainNumber = @domain" : ""),
                    new IgnoreCaseHashtable { { "@id", Guid.NewGuid() }, { "@function", functionId }, { "@key", key }, { "@domain", domainNumber },
                        { "@caption", JsonConvert.SerializeObject(permission.GetValue<IgnoreCaseHashtable>("FCaptions") ?? new IgnoreCaseHashtable()) } });
            }
        }

        public void RemoveFunctional(string domainNumber, string instanceKey, string functionalKey)
        {
            const string Function = "(select FRowID from t_functional where FNumber = @number and FInstanceId is " + InstanceId + ")";
            data.Db.ExecuteNonQuery("delete from t_rolepermissions where FPermissionId in (select FRowId from t_functionpermissions where FFunctionalId in " + Function + ");" +
                "delete from t_functionpermissions where FFunctionalId in " + Function + ";" +
                "delete from t_captions where FRowId in " + Function + ";" +
                "delete from t_functional where FNumber = @number and FInstanceId is " + InstanceId,
                new IgnoreCaseHashtable { { "@instance", instanceKey }, { "@number", functionalKey } });
        }

        public IList<string> GetFunctionalHelpers(string domainNumber, string functionalKey)
        {
            return data.Db.ExecuteDbRecords("select FScriptKey from t_functionhelpers where FDomainNumber = @domain and FFunctionalKey = @function order by FScriptKey",
                new IgnoreCaseHashtable { { "@domain", domainNumber }, { "@function", functionalKey } }).Select(r => r.GetString("FScriptKey")).ToList();
        }

        public byte[] GetFunctionalHelperScript(string domainNumber, string functionalKey, string scriptKey)
        {
            return data.Db.ExecuteScalar("select FScript from t_functionhelpers where FDomainNumber = @domain and FFunctionalKey = @function and FScriptKey = @script",
                new IgnoreCaseHashtable { { "@domain", domainNumber }, { "@function", functionalKey }, { "@script", scriptKey } }) as byte[];
        }

        public void RegisterFunctionalHelper(string domainNumber, string functionalKey, string scriptKey, byte[] pyScripts)
        {
            data.Db.ExecuteNonQuery("insert or replace into t_functionhelpers (FDomainNumber, FFunctionalKey, FScriptKey, FScript) values (@domain, @function, @script, @bytes)",
                new IgnoreCaseHashtable { { "@domain", domainNumber }, { "@function", functionalKey }, { "@script", scriptKey }, { "@bytes", pyScripts } });
        }

        public void UnregisterFunctionalHelper(string domainNumber, string functionalKey, string scriptKey)
        {
            data.Db.ExecuteNonQuery("delete from t_functionhelpers where FDomainNumber = @domain and FFunctionalKey = @function and FScriptKey = @script",
                new IgnoreCaseHashtable { { "@domain", domainNumber }, { "@function", functionalKey }, { "@script", scriptKey } });
        }

        public IList<IgnoreCaseHashtable> GetUserSystemMenus(string domainNumber, string loginMail, string langCode)
        {
            var menus = data.Db.ExecuteDbRecords("select FRowID, FNumber, FCaption, FOpenMode, FFullTypeName, FOrder from t_systemmenus order by FOrder", new IgnoreCaseHashtable());
            foreach (var menu in menus)
                menu["Permiss"] = new IgnoreCaseHashtable();
            return menus;
        }

        public IList<IgnoreCaseHashtable> GetChannelHeads(string domainNumber)
        {
            return data.Db.ExecuteDbRecords("select FRowId as FRowID, FAppKey as FNumber, FCaption, FOrderIndex as FOrder, FIsEnable as FVisiable " +
                "from t_appinstances where FDomainNumber = @domain and FIsActive = 1 order by FOrderIndex", new IgnoreCaseHashtable("@domain", domainNumber));
        }

        public IList<IgnoreCaseHashtable> GetUserChannels(string domainNumber, string loginMail, string langCode)
        {
            var user = new UserRights(data, domainNumber, loginMail);
            var channels = GetChannelHeads(domainNumber);
            foreach (var channel in channels)
            {
                channel["FVisiable"] = channel.GetValue<bool>("FVisiable");
                channel["AppInstanceInfo"] = data.Db.ExecuteDbRecord("select FRowId as FRowID, FInstanceKey, FAppKey, FVersion, FCaption, FIsActive, FIsEnable, " +
                    "FOrderIndex as FOrder from t_appinstances where FRowId = @id", new IgnoreCaseHashtable("@id", channel["FRowID"]));
                var groups = Groups(channel["FRowID"]);
                foreach (var group in groups)
                {
                    group["FVisiable"] = true;
                    group["AppFuncs"] = Functions("f.FNodeID = @group", new IgnoreCaseHashtable("@group", group["FRowID"])).Where(user.Sees).ToList();
                }
                channel["FuncGroups"] = groups;
            }
            return channels;
        }

        /// <summary>A function as its channel lists it, or an empty record when the user does not see it (or it is gone).</summary>
        public IgnoreCaseHashtable GetUserAppMenuDetail(string domainNumber, string loginMail, string langCode, Guid funcId)
        {
            var user = new UserRights(data, domainNumber, loginMail);
            return Functions("f.FRowID = @id and a.FDomainNumber = @domain", new IgnoreCaseHashtable { { "@id", funcId }, { "@domain", domainNumber } })
                .FirstOrDefault(user.Sees) ?? new IgnoreCaseHashtable();
        }

        /// <summary>A channel's groups, with their captions, in their order.</summary>
        internal IList<IgnoreCaseHashtable> Groups(object channelId)
        {
            return data.Db.ExecuteDbRecords("select n.FRowID, n.FNumber, n.FInstanceId, n.FOrder, c.FCaption from t_functionalnode n " +
                "left join t_captions c on c.FRowId = n.FRowID where n.FParentID = @channel or (n.FParentID is null and n.FInstanceId = @channel) order by n.FOrder",
                new IgnoreCaseHashtable("@channel", channelId));
        }

        /// <summary>The functions of the domain's instances that the condition (over f, the function, and a, its instance) selects, with their captions and permissions.</summary>
        internal IList<IgnoreCaseHashtable> Functions(string condition, IgnoreCaseHashtable arguments)
        {
            var functions = data.Db.ExecuteDbRecords("select f.*, c.FCaption from t_functional f join t_appinstances a on a.FRowId = f.FInstanceId " +
                "left join t_captions c on c.FRowId = f.FRowID where " + condition + " order by f.FOrder", arguments);
            foreach (var function in functions)
            {
                function["FVisiable"] = true;
                function["Permissions"] = data.Db.ExecuteDbRecords("select FRowId, FPermissionKey, FCaption from t_functionpermissions where FFunctionalId = @id order by FPermissionKey",
                    new IgnoreCaseHashtable("@id", function["FRowID"]));
            }
            return functions;
        }

        /// <summary>What one user of a domain may use: all when an admin, else the permissions of the user's enabled roles.</summary>
        internal class UserRights
        {
            private readonly bool isAdmin;
            private readonly HashSet<string> held;

            public UserRights(ServerData data, string domainNumber, string loginMail)
            {
                isAdmin = Convert.ToInt32(data.Db.ExecuteScalar("select ifnull(max(FIsAdmin), 0) from t_users where FUserId = @user and FDomainNumber = @domain",
                    new IgnoreCaseHashtable { { "@user", loginMail }, { "@domain", domainNumber } })) != 0;
                held = new HashSet<string>(data.Db.ExecuteDbRecords("select p.FPermissionId from t_rolepermissions p join t_roles r on r.FRowId = p.FRoleId " +
                    "join t_rolemembers m on m.FRoleId = r.FRowId where m.FUserId = @user and r.FDomainNumber = @domain and r.FIsDisabled = 0",
                    new IgnoreCaseHashtable { { "@user", loginMail }, { "@domain", domainNumber } }).Select(r => r.GetString("FPermissionId").ToLowerInvariant()));
            }

            /// <summary>True when the user sees the function; its record then gets "Permiss" (permission key → allowed) in place of its permission rows.</summary>
            public bool Sees(IgnoreCaseHashtable function)
            {
                var permissions = function.GetValue<IList<IgnoreCaseHashtable>>("Permissions");
                var permiss = new IgnoreCaseHashtable();
                foreach (var permission in permissions)
                    permiss[permission.GetString("FPermissionKey")] = isAdmin || held.Contains(permission.GetString("FRowId").ToLowerInvariant());
                function.Remove("Permissions");
                function["Permiss"] = permiss;
                return isAdmin || permissions.Count == 0 || permiss.Values.Any(allowed => (bool)allowed);
            }
        }

        public IList<IgnoreCaseHashtable> GetUserAppMenus(string domainNumber, string loginMail, string langCode, Guid appInstanceId) { throw new NotSupportedException(); }
        public void ChangeChannelVisiable(string domainNumber, string channelKey, bool visiable) { throw new NotSupportedException(); }
        public void AppendChannelGroup(string domainNumber, string instanceKey, string channelKey, Guid groupId, string groupKey, IgnoreCaseHashtable groupCaptions, int orderIndex) { throw new NotSupportedException(); }
        public void RemoveChannelGroup(string domainNumber, string instanceKey, Guid groupId) { throw new NotSupportedException(); }
        public void UpdateChannelOrders(string domainNumber, string[] channelKeys) { throw new NotSupportedException(); }
    }
}
