using System.Collections.Generic;
using Selvirio.Common;
using Selvirio.Data;
using Microsoft.Practices.Unity;

namespace Selvirio.LabelCloudApp.K3CloudApp
{
    /// <summary>
    /// 配置帮助接口
    /// </summary>
    public interface ISettingHelper
    {
        /// <summary>
        /// 获取账套
        /// </summary>
        /// <returns>账套集合</returns>
        IList<IgnoreCaseHashtable> GetAccounts();

        /// <summary>
        /// 根据账号ID和用户名密码获取组织对象集合
        /// </summary>
        /// <param name="accountId">账套ID</param>
        /// <param name="userName">用户名</param>
        /// <param name="password">密码</param>
        /// <returns>组织对象集合</returns>
        IList<IgnoreCaseHashtable> GetUserOrgs(string accountId, string userName, string password);
    }
}
