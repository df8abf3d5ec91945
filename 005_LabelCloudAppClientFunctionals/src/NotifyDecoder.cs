/*
 * Applies server push notifications to the client's open tabs: it adds, removes, reorders, shows
 * or hides channels, their functional groups and their functions. ReceiveNotify queues the work on
 * the WPF dispatcher, reads the numeric actionId and calls one private handler. The handlers run
 * only from that queued work, so they change the shared MainWindowState.Instance collections on
 * the UI thread. Handlers that need fresh data resolve the server object registered as "ServerObj"
 * in Global.Instance.Container. They query it with the current domain number and, for per-user
 * lookups, the passport's login mail and language.
 */
using LabelCloud.Business;
using LabelCloud.Business.AppPlugs;
using LabelCloud.Business.Messages;
using LabelCloud.WPFUI;
using Selvirio.Common;
using Microsoft.Practices.Unity;
using System;
using System.Linq;
using System.Windows;
using System.Data;
using log4net;
using Selvirio.UI;
using Selvirio.UI.Utils;

namespace LabelCloud.AppClient.Functionals
{
    /// <summary>
    /// Keeps no notification state of its own beyond the logger field, so every effect of a message
    /// lands in MainWindowState.Instance.
    /// </summary>
    public class NotifyDecoder : IDecoder
    {
        private ILog logger = LogManager.GetLogger(typeof(NotifyDecoder));

        /// <summary>
        /// 接收服务器通知服务的消息
        /// 该通知消息，无其他应用程序发送
        /// </summary>
        /// <param name="message">通知消息</param>
        public void ReceiveNotify(IgnoreCaseHashtable message)
        {
            // BeginInvoke queues the work and returns at once, so the sender does not wait for the
            // UI update. The lambda captures message and reads it later on the dispatcher thread,
            // where the tab collections the window shows can be changed.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                // Ids with no case, such as 304, fall to default and are ignored. 307 and 308
                // share one handler and differ only in the flag passed.
                switch (message.GetValue<int>("actionId"))
                {
                    //功能建立
                    case 301:
                        AppendFunctionalMenu(message.GetValue<Guid>("funcId"));
                        break;
                    case 302:
                        RemoveFunctionalMenu(message.GetValue<Guid>("funcId"));
                        break;
                    case 303:
                        //更新通道顺序
                        UpdateChannelIndex();
                        break;
                    case 307:
                        //更新通道可见性为可见
                        ChangeChannelVisiable(message.GetString("appKey"), true);
                        break;
                    case 308:
                        //更新通道可见性为不可见
                        ChangeChannelVisiable(message.GetString("appKey"), false);
                        break;
                    case 309:
                        //安装应用后，客户端界面更新为新的功能
                        InstallApp(message.GetValue<Guid>("instanceId"));
                        break;
                    case 310:
                        //卸载应用后，客户端界面更新为刷新
                        UninstallApp(message.GetValue<Guid>("instanceId"));
                        break;
                    default:
                        break;
                }
            }));
        }

        /// <summary>
        /// 更新通道顺序
        /// </summary>
        private void UpdateChannelIndex()
        {
            // The heads come back in the server's order, and that order is what the loop below
            // copies onto ChannelTabs.
            var channelHeads = Global.Instance.Container.Resolve<IChannelManager>("ServerObj")
                                        .GetChannelHeads(Global.Instance.GetDomainNumber());
            // i marks the next front slot. Each head with a local tab is swapped into slot i, so
            // matched tabs end up first in server order and unmatched tabs drift to the tail.
            // Example: tabs [A,B,C] and heads [C,A]: C is found at k=2 and swapped with slot 0,
            // giving [C,B,A]; A is found at k=2 and swapped with slot 1, giving [C,A,B].
            int i = 0;
            var mainWindowState = MainWindowState.Instance;
            foreach (var channelInfo in channelHeads)
            {
                var channel = mainWindowState.ChannelTabs.FirstOrDefault(c => c.FRowID == channelInfo.GetValue<Guid>("FRowID"));
                // A head with no local tab is skipped without advancing i, so it leaves no gap in
                // the front slots.
                if (channel != null)
                {
                    // k is the tab's current position. Because channel came from this same
                    // collection, the loop always breaks before k runs past the end.
                    int k = 0;
                    foreach (var item in mainWindowState.ChannelTabs)
                    {
                        if (item.FRowID == channel.FRowID)
                            break;
                        k++;
                    }

                    var tmpChannel = mainWindowState.ChannelTabs[k];

                    // Swapping keeps the count unchanged instead of removing and reinserting. When
                    // k equals i, the swap leaves the tab in place.
                    mainWindowState.ChannelTabs[k] = mainWindowState.ChannelTabs[i];
                    mainWindowState.ChannelTabs[i] = tmpChannel;

                    i++;
                }
            }
        }
        /// <summary>
        /// 安装应用
        /// </summary>
        private void InstallApp(Guid appInstanceId)
        {
            var passport = Global.Instance.GetPassport();
            var properties = passport.Properties;
            var domainNum = Global.Instance.GetDomainNumber();
            // Unlike the reorder, this asks for the user's channels together with their function
            // groups, using the passport's login mail and language.
            var channelHeads = Global.Instance.Container.Resolve<IChannelManager>("ServerObj")
                                        .GetUserChannels(domainNum, properties.GetString("LoginMail"), properties.GetString("Language"));
            var mainWindowState = MainWindowState.Instance;
            foreach (var channelInfo in channelHeads)
            {
                // Channels the server reports as not visible are skipped entirely, so a local tab
                // for one is left as it is.
                if (channelInfo.GetValue<bool>("FVisiable"))
                {
                    var channel = mainWindowState.ChannelTabs.Where(c => c.FRowID == channelInfo.GetValue<Guid>("FRowID")).FirstOrDefault();
                    if (channel == null)
                    {
                        //系统第一次创建该通道
                        if (channelInfo.ContainsKey("AppInstanceInfo"))
                        {
                            // Only channels with AppInstanceInfo need plug files. The work
                            // downloads the shared plug files, then this instance's files by its
                            // FInstanceKey, then reloads the loader for its FAppKey; the result
                            // callback does nothing with the empty table.
                            LoadingWindow.Show(() =>
                            {
                                string instanceKey = channelInfo.GetValueByPath<string>("AppInstanceInfo.FInstanceKey");

                                ClientUpdate.DownloadAppPlugCommonFiles();
                                ClientUpdate.DownloadAppPlugFiles(domainNum, instanceKey);
                                AppExpendLoader.Instance.Reload(channelInfo.GetValueByPath<string>("AppInstanceInfo.FAppKey"));

                                return new IgnoreCaseHashtable();
                            }, result =>
                            {

                            });
                        }
                        // The tab is appended as soon as Show returns, for channels with and
                        // without app instance info.
                        mainWindowState.AppendChannel(channelInfo);
                    }
                    else
                    {
                        // For a tab that already exists the update only adds: the tab is made
                        // visible and gains any group or function it lacks, while entries the
                        // server no longer lists stay in place.
                        channel.FVisiable = true;
                        //更新应用下的功能
                        var groupHeads = channelInfo.GetValue<System.Collections.Generic.IList<IgnoreCaseHashtable>>("FuncGroups");
                        foreach (var groupInfo in groupHeads)
                        {
                            var group = channel.FunctionalGroups.Where(g => g.FRowID == groupInfo.GetValue<Guid>("FRowId")).FirstOrDefault();
                            if (group == null)
                            {
                                // A new group is built from groupInfo and added with FOrder passed
                                // to Add; its functions are not checked by the inner loop.
                                channel.FunctionalGroups.Add<int>(new FunctionalGroupState(groupInfo, channel), "FOrder", true);
                            }
                            else
                            {
                                foreach (var funcInfo in groupInfo.GetValue<System.Collections.Generic.IList<IgnoreCaseHashtable>>("AppFuncs"))
                                {
                                    var func = group.Functionals.Where(f => f.FRowID == funcInfo.GetValue<Guid>("FRowID")).FirstOrDefault();
                                    if (func == null)
                                    {
                                        // The function is added under both its group and its
                                        // channel, again passing FOrder.
                                        group.Functionals.Add<int>(new FunctionalPageState(funcInfo, group, channel), "FOrder", true);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 卸载应用
        /// </summary>
        private void UninstallApp(Guid appInstanceId)
        {
            var mainWindowState = MainWindowState.Instance;
            // Matches are gathered in lists and removed only after each loop ends, so no
            // collection is changed while it is being enumerated.
            var delChannels = new System.Collections.Generic.List<ChannelPageState>();
            foreach (var channelPage in mainWindowState.ChannelTabs)
            {
                // A tab with no AppPlug gives null here, which never equals the id, so that tab
                // falls through to the group check.
                if (channelPage.AppPlug?.FRowID == appInstanceId)
                {
                    // A matching tab is removed as a whole, so its groups are not inspected.
                    delChannels.Add(channelPage);
                    if (channelPage.CurrentInfo.ContainsKey("AppInstanceInfo"))
                    {
                        AppExpendLoader.Instance.Reload(channelPage.CurrentInfo.GetValueByPath<string>("AppInstanceInfo.FAppKey"));
                    }
                }
                else
                {
                    var delGroups = new System.Collections.Generic.List<FunctionalGroupState>();
                    foreach (var groupPage in channelPage.FunctionalGroups)
                    {
                        // In other tabs the app may own whole groups or single functions. A
                        // matching group goes whole, and only the groups that do not match are
                        // searched for matching functions.
                        if (groupPage.CurrentInfo.GetValue<Guid>("FInstanceId") == appInstanceId)
                        {
                            delGroups.Add(groupPage);
                        }
                        else
                        {
                            var delFuncs = new System.Collections.Generic.List<FunctionalPageState>();
                            foreach (var funcPage in groupPage.Functionals)
                            {
                                if (funcPage.CurrentInfo.GetValue<Guid>("FInstanceId") == appInstanceId)
                                {
                                    delFuncs.Add(funcPage);
                                }
                            }

                            foreach (var funcPage in delFuncs)
                                groupPage.Functionals.Remove(funcPage);
                        }
                    }

                    foreach (var groupPage in delGroups)
                        channelPage.FunctionalGroups.Remove(groupPage);
                }
            }
            // Whole tabs are removed last, through RemoveChannel, after every other tab has been
            // cleaned.
            foreach (var channelPage in delChannels)
                mainWindowState.RemoveChannel(channelPage);
        }
        /// <summary>
        /// 创建功能菜单
        /// </summary>
        /// <param name="funcId">功能ID</param>
        private void AppendFunctionalMenu(Guid funcId)
        {
            var channelManager = Global.Instance.Container.Resolve<IChannelManager>("ServerObj");

            var passport = Global.Instance.GetPassport();
            var properties = passport.Properties;

            var funcInfo = channelManager.GetUserAppMenuDetail(Global.Instance.GetDomainNumber(), properties.GetString("LoginMail"),
                                                                properties.GetString("Language"), funcId);
            // An empty detail table means the server returned nothing for this function, user and
            // language, so there is no menu to add.
            if (funcInfo.Count == 0)
                return;

            // FNodeID is compared with group row ids below, so it names the group the function
            // goes under.
            var groupId = funcInfo.GetValue<Guid>("FNodeID");

            foreach (var chanelPage in MainWindowState.Instance.ChannelTabs)
            {
                foreach (var groupPage in chanelPage.FunctionalGroups)
                {
                    if (groupPage.FRowID == groupId)
                    {
                        groupPage.Functionals.Add<int>(new FunctionalPageState(funcInfo, groupPage, chanelPage), "FOrder", true);
                        // Returning after the first match adds the function once, even if the
                        // group id appears in several tabs. With no matching group, nothing is
                        // added.
                        return;
                    }
                }
            }
        }
        /// <summary>
        /// 删除功能菜单
        /// </summary>
        /// <param name="funcId">功能ID</param>
        private void RemoveFunctionalMenu(Guid funcId)
        {
            foreach (var chanelPage in MainWindowState.Instance.ChannelTabs)
            {
                foreach (var groupPage in chanelPage.FunctionalGroups)
                {
                    foreach (var funcPage in groupPage.Functionals)
                    {
                        if (funcPage.FRowID == funcId)
                        {
                            groupPage.Functionals.Remove(funcPage);
                            // Returning right after Remove ends the loop over the collection just
                            // changed and removes only the first function with this id.
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 改变应用通道的可见性
        /// false -> 通道被关闭
        /// true -> 通道被启动
        /// </summary>
        /// <param name="appKey">应用KEY</param>
        private void ChangeChannelVisiable(string appKey, bool isVisable)
        {
            IAppStore server = Global.Instance.Container.Resolve<IAppStore>("ServerObj");
            string domainNumber = Global.Instance.GetDomainNumber();
            // Looks up the active app with this key. Its FRowId is the value that the app's groups
            // carry as FInstanceId.
            DataTable channels = server.GetAppList(domainNumber, new IgnoreCaseHashtable { { "FIsActive", true }, { "FAppKey", appKey } });
            // When no active app is found, the id is Guid.Empty.
            Guid channelID = channels.Rows.Count > 0 ? (Guid)channels.Rows[0]["FRowId"] : Guid.Empty;

            foreach (var channel in MainWindowState.Instance.ChannelTabs)
            {
                // A null AppPlug makes the test null, which ?? turns into false, so tabs without a
                // plug go on to the group check.
                if (channel.AppPlug?.FAppKey.Equals(appKey) ?? false)
                {
                    channel.FVisiable = isVisable;
                    // With no active app found, the first tab for the key is the only change and
                    // the method stops. Otherwise the loop moves past this tab's groups to look
                    // for the app's groups in other tabs.
                    if (channelID == Guid.Empty)
                        return;
                    continue;
                }
                // Groups are matched through the static Equals, which compares two boxed Guids by
                // value.
                foreach (var group in channel.FunctionalGroups)
                {
                    // A group whose info has no FInstanceId (a built-in group) belongs to no app.
                    if (Equals(group.CurrentInfo["FInstanceId"], channelID))
                    {
                        group.FVisiable = isVisable;
                    }
                }
            }
        }
    }
}
