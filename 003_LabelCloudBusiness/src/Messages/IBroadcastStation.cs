using System.Collections.Generic;
using Selvirio.Common;

namespace LabelCloud.Business.Messages
{
    /// <summary>
    /// 消息广播站
    /// 
    /// 负责将消息分发至订阅者
    /// </summary>
    public interface IBroadcastStation
    {
        /// <summary>
        /// 按照域广播
        /// </summary>
        /// <param name="domainNumber">域编号</param>
        /// <param name="notice">通知消息</param>
        void CastByDomain(string domainNumber, IgnoreCaseHashtable notice);

        /// <summary>Casts the by domain.</summary>
        /// <param name="domainNumbers">The domain numbers.</param>
        /// <param name="notice">The notice.</param>
        void CastByDomains(IList<string> domainNumbers, IgnoreCaseHashtable notice);

        /// <summary>
        /// 向单一操作员广播
        /// </summary>
        void CaseByUser(string loginMail, IgnoreCaseHashtable noitice);

        /// <summary>
        /// 向指定操作员列表广播
        /// </summary>
        /// <param name="domainNumber">域编号</param>
        /// <param name="loginMails">登录邮箱列表(登录邮箱实际是用户编号)</param>
        /// <param name="noitice">通知消息</param>
        void CaseByUsers(string domainNumber, IList<string> loginMails, IgnoreCaseHashtable noitice);

        /// <summary>
        /// 面向单一登录客户端广播
        /// </summary>
        /// <param name="clientId">登录客户端Id</param>
        /// <param name="noitice">通知消息</param>
        void CaseByClient(string clientId, IgnoreCaseHashtable noitice);
    }
}
