/*
 * Declares sending to a receiver table, either from a named template with arguments or with a
 * ready body. Also declares reads of a tenant's sent and received message logs through a filter
 * table.
 */
using System.Data;
using Selvirio.Common;

namespace Selvirio.Business
{
    /// <summary>
    /// 消息中心
    /// </summary>
    public interface IMessageCenter
    {
        void SendMessage(IgnoreCaseHashtable receiver, int sendType, string subject, string templateName, IgnoreCaseHashtable templateArgs);

        void SendMessage(IgnoreCaseHashtable receiver, int sendType, string subject, string messageBody);

        DataTable GetSendMessageLog(string domainNumber, IgnoreCaseHashtable filter);

        DataTable GetReceiveMessageLog(string domainNumber, IgnoreCaseHashtable filter);
    }
}
