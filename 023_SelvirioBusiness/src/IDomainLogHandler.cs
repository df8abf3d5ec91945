/*
 * Declares a log handler: CanFollow reports whether it takes a message type and ID, and HandleIt
 * receives the entry.
 */
using System;
using Selvirio.Common;

namespace Selvirio.Business
{
    /// <summary>
    /// 租户日志处理器
    /// </summary>
    public interface IDomainLogHandler
    {
        bool CanFollow(int messageType, int messageId);

        void HandleIt(int messageType, int messageId, DateTime eventTime, string domainNumber, string message, IgnoreCaseHashtable rawLogObj);
    }
}
