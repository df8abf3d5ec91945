using System;
using System.Collections.Generic;
using Selvirio.Common;

namespace LabelCloud.Business.Messages
{
    /// <summary>
    /// 站内邮箱服务接口
    /// </summary>
    public interface IMailBox
    {
        /// <summary>
        /// 获取邮件数量
        /// </summary>
        long GetMailCount(string domainNumber, string loginMail, bool isNew, string keyword);

        /// <summary>
        /// 设置邮件为已读
        /// </summary>
        /// <param name="mailId">邮件编号</param>
        void SetMailReaded(string domainNumber, string loginMail, Guid mailId);

        /// <summary>
        /// 删除邮件
        /// </summary>
        void DeleteMail(string domainNumber, string loginMail, Guid mailId);

        /// <summary>
        /// 获取前N个邮件
        /// </summary>
        /// <param name="topCount">前N个邮件</param>
        IList<IgnoreCaseHashtable> GetTopMails(string domainNumber, string loginMail, int topCount);

        /// <summary>
        /// 分页获取邮件列表
        /// </summary>
        IList<IgnoreCaseHashtable> GetMailList(string domainNumber, string loginMail, bool isNew, string keyword, int pageIndex, int pageSize);

        /// <summary>
        /// 以指定域用户发送邮件
        /// </summary>
        /// <param name="receiver">接收者</param>
        /// <param name="title">邮件主题</param>
        /// <param name="targetDomain">发送域编号</param>
        /// <param name="message">邮件内容</param>
        void PostMail(string domainNumber, string loginMail, string targetDomain, IList<string> receiver, string title, string message);

        /// <summary>
        /// 以本地域发射消息至目标域
        /// </summary>
        /// <param name="title">消息标题</param>
        /// <param name="targetDomain">目标域</param>
        /// <param name="message">消息内容</param>
        void PostMail(string domainNumber, string loginMail, string targetDomain, string title, string message);
    }
}
