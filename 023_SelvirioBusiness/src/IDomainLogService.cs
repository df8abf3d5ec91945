/*
 * Declares the tenant log service. It has four level families, each with four overloads that
 * optionally add a domain number and a raw log object, plus SaveLog with an explicit type. Stored
 * logs are read back by ID, counted, paged and cleared through shared query arguments.
 */
using System;
using System.Data;
using Selvirio.Common;

namespace Selvirio.Business
{
    /// <summary>
    /// 租户日志服务
    /// </summary>
    public interface IDomainLogService
    {
        /// <summary>
        /// Overloads without domainNumber leave the tenant out of the call; those with rawLogObj
        /// carry a structured entry alongside the text.
        /// </summary>
        void Debug(int messageId, string message);
        void Debug(int messageId, string domainNumber, string message);
        void Debug(int messageId, string message, IgnoreCaseHashtable rawLogObj);
        void Debug(int messageId, string domainNumber, string message, IgnoreCaseHashtable rawLogObj);

        void Info(int messageId, string message);
        void Info(int messageId, string domainNumber, string message);
        void Info(int messageId, string message, IgnoreCaseHashtable rawLogObj);
        void Info(int messageId, string domainNumber, string message, IgnoreCaseHashtable rawLogObj);

        void Warn(int messageId, string message);
        void Warn(int messageId, string domainNumber, string message);
        void Warn(int messageId, string message, IgnoreCaseHashtable rawLogObj);
        void Warn(int messageId, string domainNumber, string message, IgnoreCaseHashtable rawLogObj);

        void Error(int messageId, string message);
        void Error(int messageId, string domainNumber, string message);
        void Error(int messageId, string message, IgnoreCaseHashtable rawLogObj);
        void Error(int messageId, string domainNumber, string message, IgnoreCaseHashtable rawLogObj);

        /// <summary>
        /// Takes messageType as a number, where the level methods fix the type by their name.
        /// </summary>
        void SaveLog(int messageType, int messageId, string domainNumber, string message, IgnoreCaseHashtable rawLogObj);

        IgnoreCaseHashtable GetLogDetail(string domainNumber, Guid logId);

        /// <summary>
        /// Takes the same queryArgs shape as QueryLogs and ClearLogs, so a count, a page and a
        /// clear can share one filter.
        /// </summary>
        long GetQueryLogCount(string domainNumber, IgnoreCaseHashtable queryArgs);

        DataTable QueryLogs(string domainNumber, IgnoreCaseHashtable queryArgs, int pageSize, int pageIndex);

        void ClearLogs(string domainNumber, IgnoreCaseHashtable queryArgs);
    }
}
