using Selvirio.Common;
using Selvirio.UI;
using Selvirio.UI.Utils;
using LabelCloud.Business.AppPlugs;
using LabelCloud.Business.DataServices;
using Microsoft.Practices.Unity;
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;

namespace Selvirio.LabelCloudApp.KingdeeCommon
{
    /// <summary>
    /// 金蝶通用的hook扩展类型
    /// </summary>
    public abstract class KdAppClientHookExpendBase : IAppClientHookExpend
    {
        /// <summary>
        /// Set when the instance named by initedInstanceKey is configured; checks for other
        /// instance keys still load their configuration.
        /// </summary>
        private bool isInited = false;
        private string initedInstanceKey = null;
        /// <summary>
        /// 云应用Key
        /// </summary>
        public abstract string AppKey { get; }

        /// <summary>
        /// 创建配置界面
        /// </summary>
        /// <param name="appPlugInfo"></param>
        /// <returns></returns>
        public abstract Form CreateConfigFrom(IgnoreCaseHashtable appPlugInfo);

        /// <summary>
        /// 当选中账套发生改变时,有权限使用的应用
        /// </summary>
        /// <param name="channelInfo">移至账套的云</param>
        /// <param name="appPlugInfo">插件信息</param>
        public void OnFocusChannelChanged(IgnoreCaseHashtable channelInfo, IgnoreCaseHashtable appPlugInfo)
        {
            // Only the plugin whose FAppKey equals AppKey reacts, and it prompts only while its
            // instance is unconfigured and the user agrees.
            if (channelInfo == null || appPlugInfo == null) return;
            if(!AppKey.Equals(appPlugInfo.GetString("FAppKey"))) return;
            if (CheckConfigIsReadly(appPlugInfo.GetString("FInstanceKey"))) return;
            if(!LtMessageBox.MessageQuestion("该云应用需要初始化后才能使用，是否现在初始化？")) return;
            // CreateConfigFrom may return null, in which case no dialog is shown.
            CreateConfigFrom(appPlugInfo)?.ShowDialog();
        }

        /// <summary>
        /// 检查应用实例是否要初始化
        /// </summary>
        /// <param name="instanceKey"></param>
        /// <returns></returns>
        public virtual bool CheckConfigIsReadly(string instanceKey)
        {
            if (isInited && string.Equals(initedInstanceKey, instanceKey)) return true;
            IAppServicePortal svr = Global.Instance.Container.Resolve<IAppServicePortal>("ServerObj");
            IgnoreCaseHashtable ht = svr.LoadConfig(Global.Instance.GetDomainNumber(), instanceKey,
                "AccountSetting");
            // A configuration counts as ready only when it has more than two entries; null or two
            // entries or fewer means setup is still needed.
            isInited = ht != null && ht.Count > 2;
            initedInstanceKey = instanceKey;
            return isInited;
        }
    }
}
