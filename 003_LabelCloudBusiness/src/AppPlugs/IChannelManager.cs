/*
 * Declares channel and menu storage per domain. Per-user reads return channels, system menus, app
 * menus and one menu's details, filtered by login mail and language code. Edits add and remove
 * channel groups and functionals under an app instance key, reorder channels, and show or hide
 * them. It also stores helper scripts as bytes, one per functional and script key.
 */
namespace LabelCloud.Business.AppPlugs
{
    using Selvirio.Common;

    using System;
    using System.Collections.Generic;
    using System.Data;

    public interface IChannelManager
    {
        /// <summary>
        /// Details are selected by a functional Guid, while GetUserAppMenus selects by an app
        /// instance Guid; the edit methods below use string instance keys instead.
        /// </summary>
        IgnoreCaseHashtable GetUserAppMenuDetail(string domainNumber,
                                                 string loginMail,
                                                 string langCode,
                                                 Guid funcId);

        IList<IgnoreCaseHashtable> GetUserAppMenus(string domainNumber,
                                                   string loginMail,
                                                   string langCode,
                                                   Guid appInstanceId);

        IList<IgnoreCaseHashtable> GetUserSystemMenus(string domainNumber,
                                                      string loginMail,
                                                      string langCode);        

        IList<IgnoreCaseHashtable> GetUserChannels(string domainNumber,
                                                   string loginMail,
                                                   string langCode);

        /// <summary>
        /// Takes only the domain number, with no user or language filter.
        /// </summary>
        IList<IgnoreCaseHashtable> GetChannelHeads(string domainNumber);

        void ChangeChannelVisiable(string domainNumber, string channelKey, bool visiable);

        /// <summary>
        /// RemoveChannelGroup identifies a group by the same domain, instance key and group Guid
        /// passed here.
        /// </summary>
        void AppendChannelGroup(string domainNumber,
                                string instanceKey,
                                string channelKey,
                                Guid groupId,
                                string groupKey,
                                IgnoreCaseHashtable groupCaptions,
                                int orderIndex);

        void RemoveChannelGroup(string domainNumber, string instanceKey, Guid groupId);

        void UpdateChannelOrders(string domainNumber, string[] channelKeys);
        
        /// <summary>
        /// The functional is placed under a group Guid of the kind AppendChannelGroup takes, and
        /// removed later by its functional key.
        /// </summary>
        void AppendFunctional(string domainNumber,
                              string instanceKey,                              
                              Guid groupId,
                              string functionalKey,
                              IgnoreCaseHashtable functionalCaptions,
                              IgnoreCaseHashtable funcInfoArgs,
                              IList<IgnoreCaseHashtable> permissionSchema,
                              DataTable defaultRolePermission,
                              IList<IgnoreCaseHashtable> modules);

        void RemoveFunctional(string domainNumber, string instanceKey, string functionalKey);

        /// <summary>
        /// The script is stored as raw bytes under a functional key and a script key;
        /// GetFunctionalHelperScript returns bytes for the same three keys, and
        /// GetFunctionalHelpers returns the script keys of one functional.
        /// </summary>
        void RegisterFunctionalHelper(string domainNumber,
                                      string functionalKey,
                                      string scriptKey,
                                      byte[] pyScripts);

        void UnregisterFunctionalHelper(string domainNumber, string functionalKey, string scriptKey);

        IList<string> GetFunctionalHelpers(string domainNumber, string functionalKey);

        byte[] GetFunctionalHelperScript(string domainNumber, string functionalKey, string scriptKey);
    }
}
