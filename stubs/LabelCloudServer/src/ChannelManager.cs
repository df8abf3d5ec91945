// Stand-in for the LabelCloud server's channel manager (IChannelManager), the part the screens call: a function an
// app adds is a row of t_functional under its group (FNodeID, the group's t_functionalnode row made when missing,
// both naming the app instance by its FRowId), with the columns of its function info and the next order in the
// group; removing deletes the instance's row of that number. No function has helper scripts here (nothing in the
// build registers one). Captions, permissions, role settings and modules are not kept.
using System;
using System.Collections.Generic;
using System.Data;
using LabelCloud.Business.AppPlugs;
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
        }

        public void RemoveFunctional(string domainNumber, string instanceKey, string functionalKey)
        {
            data.Db.ExecuteNonQuery("delete from t_functional where FNumber = @number and FInstanceId is " + InstanceId,
                new IgnoreCaseHashtable { { "@instance", instanceKey }, { "@number", functionalKey } });
        }

        public IList<string> GetFunctionalHelpers(string domainNumber, string functionalKey)
        {
            return new List<string>();
        }

        public byte[] GetFunctionalHelperScript(string domainNumber, string functionalKey, string scriptKey)
        {
            return null;
        }

        public IgnoreCaseHashtable GetUserAppMenuDetail(string domainNumber, string loginMail, string langCode, Guid funcId) { throw new NotSupportedException(); }
        public IList<IgnoreCaseHashtable> GetUserAppMenus(string domainNumber, string loginMail, string langCode, Guid appInstanceId) { throw new NotSupportedException(); }
        public IList<IgnoreCaseHashtable> GetUserSystemMenus(string domainNumber, string loginMail, string langCode) { throw new NotSupportedException(); }
        public IList<IgnoreCaseHashtable> GetUserChannels(string domainNumber, string loginMail, string langCode) { throw new NotSupportedException(); }
        public IList<IgnoreCaseHashtable> GetChannelHeads(string domainNumber) { throw new NotSupportedException(); }
        public void ChangeChannelVisiable(string domainNumber, string channelKey, bool visiable) { throw new NotSupportedException(); }
        public void AppendChannelGroup(string domainNumber, string instanceKey, string channelKey, Guid groupId, string groupKey, IgnoreCaseHashtable groupCaptions, int orderIndex) { throw new NotSupportedException(); }
        public void RemoveChannelGroup(string domainNumber, string instanceKey, Guid groupId) { throw new NotSupportedException(); }
        public void UpdateChannelOrders(string domainNumber, string[] channelKeys) { throw new NotSupportedException(); }
        public void RegisterFunctionalHelper(string domainNumber, string functionalKey, string scriptKey, byte[] pyScripts) { throw new NotSupportedException(); }
        public void UnregisterFunctionalHelper(string domainNumber, string functionalKey, string scriptKey) { throw new NotSupportedException(); }
    }
}
