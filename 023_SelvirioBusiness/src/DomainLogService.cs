/*
 * Routes leveled log calls into one SaveLog path. Level codes are 0 for Debug, 1 for Info, 2 for
 * Warn and 3 for Error. Overloads without a domain number take it from the caller's session
 * passport. SaveLog first hands every entry to the DomainLogStream add-in. It then reads the
 * domain's log options and, when that level is enabled, stores a document in the domain's "T_Logs"
 * collection, optionally copying it to log4net. The query methods read, count, page and delete
 * those same documents, matching on the fields SaveLog writes.
 */
using System;
using System.Data;
using System.Diagnostics;
using Selvirio.Authentication;
using Selvirio.Business.DataModel;
using Selvirio.Common;
using Selvirio.Communication;
using Selvirio.Data;
using log4net;
using Microsoft.Practices.Unity;

namespace Selvirio.Business
{
    public class DomainLogService : IDomainLogService
    {
        #region 属性
        /// <summary>
        /// Resolved from the container on every access and cast with "as", so a registration under
        /// "DomainLogStream" that is not a DomainLogStream yields null and makes Write in SaveLog
        /// throw NullReferenceException.
        /// </summary>
        private DomainLogStream LogStream
        {
            get { return Global.Instance.Container.Resolve<IServiceAddin>("DomainLogStream") as DomainLogStream; }
        }
        private ILog Logger
        {
            // A fresh lookup on each use, keyed by the runtime type, so a subclass logs under its
            // own name.
            get { return LogManager.GetLogger(GetType()); }
        }
        private MongoAccessBase _mgAccesss;
        /// <summary>
        /// Resolved lazily once and then cached in _mgAccesss; only the query methods use it, while
        /// SaveLog resolves its own instance from the container.
        /// </summary>
        private MongoAccessBase MgAccess
        {
            get { return _mgAccesss ?? (_mgAccesss = Global.Instance.Container.Resolve<MongoAccessBase>()); }
        }
        private Passport CallerPassport
        {
            get
            {
                // Requires a current thread request whose context has a "SessionId" entry; the
                // unboxing cast throws if that entry is missing or is not a Guid.
                var sessionId = (Guid)ServicePortal.GetCurrentThreadRequest().ContextInfo["SessionId"];
                var passport = Global.Instance.Container.Resolve<ISessionManager>("ServerObj").GetPassport(sessionId);
                // A session with no passport, for example one that has expired, is rejected with
                // SelvirioException instead of returning null.
                if (passport == null)
                {
                    throw new SelvirioException("非法请求或登录超时");
                }
                return passport;
            }
        }
        #endregion

        #region 打印一般调试信息
        /// <summary>
        /// 输出调试信息
        /// </summary>
        /// <param name="messageId">消息ID</param>
        /// <param name="message">消息内容</param>
        public void Debug(int messageId, string message)
        {
            // The domain comes from the passport property "DomainNumber", so every overload
            // without a domainNumber argument works only inside a request with a live session.
            Debug(messageId, CallerPassport.Properties.GetString("DomainNumber"), message);
        }

        /// <summary>
        /// 输出调试信息
        /// </summary>
        /// <param name="messageId">消息ID</param>
        /// <param name="domainNumber">专区编号</param>
        /// <param name="message">消息内容</param>
        public void Debug(int messageId, string domainNumber, string message)
        {
            Debug(messageId, domainNumber, message, null);
        }

        /// <summary>
        /// 输出带原始数据的调试信息
        /// </summary>
        /// <param name="messageId">消息ID</param>
        /// <param name="message">消息内容</param>
        /// <param name="rawLogObj">原始数据</param>
        public void Debug(int messageId, string message, IgnoreCaseHashtable rawLogObj)
        {
            Debug(messageId, CallerPassport.Properties.GetString("DomainNumber"), message, rawLogObj);
        }

        /// <summary>
        /// 输出带原始数据的调试信息
        /// </summary>
        /// <param name="messageId">消息ID</param>
        /// <param name="domainNumber">专区编号</param>
        /// <param name="message">消息内容</param>
        /// <param name="rawLogObj">原始数据</param>
        public void Debug(int messageId, string domainNumber, string message, IgnoreCaseHashtable rawLogObj)
        {
            // Code 0 is what SaveLog tests against the "Debug" option and maps to log4net Debug;
            // Info, Warn and Error pass 1, 2 and 3 in the same way.
            SaveLog(0, messageId, domainNumber, message, rawLogObj);
        } 

        /// <summary>
        /// 输出一般信息
        /// </summary>
        /// <param name="messageId">消息ID</param>
        /// <param name="message">消息内容</param>
        public void Info(int messageId, string message)
        {
            Info(messageId, CallerPassport.Properties.GetString("DomainNumber"), message);
        }

        /// <summary>
        /// 输出一般信息
        /// </summary>
        /// <param name="messageId">消息ID</param>
        /// <param name="domainNumber">专区编号</param>
        /// <param name="message">消息内容</param>
        public void Info(int messageId, string domainNumber, string message)
        {
            Info(messageId, domainNumber, message, null);
        }

        /// <summary>
        /// 输出带原始数据的一般信息
        /// </summary>
        /// <param name="messageId">消息ID</param>
        /// <param name="message">消息内容</param>
        /// <param name="rawLogObj">原始数据</param>
        public void Info(int messageId, string message, IgnoreCaseHashtable rawLogObj)
        {
            Info(messageId, CallerPassport.Properties.GetString("DomainNumber"), message, rawLogObj);
        }

        /// <summary>
        /// 输出带原始数据的一般信息
        /// </summary>
        /// <param name="messageId">消息ID</param>
        /// <param name="domainNumber">专区编号</param>
        /// <param name="message">消息内容</param>
        /// <param name="rawLogObj">原始数据</param>
        public void Info(int messageId, string domainNumber, string message, IgnoreCaseHashtable rawLogObj)
        {
            SaveLog(1, messageId, domainNumber, message, rawLogObj);
        }

        /// <summary>
        /// 输出警告信息
        /// </summary>
        /// <param name="messageId">消息ID</param>
        /// <param name="message">消息内容</param>
        public void Warn(int messageId, string message)
        {
            Warn(messageId, CallerPassport.Properties.GetString("DomainNumber"), message);
        }

        /// <summary>
        /// 输出警告信息
        /// </summary>
        /// <param name="messageId">消息ID</param>
        /// <param name="domainNumber">专区编号</param>
        /// <param name="message">消息内容</param>
        public void Warn(int messageId, string domainNumber, string message)
        {
            Warn(messageId, domainNumber, message, null);
        }

        /// <summary>
        /// 输出带原始数据的警告信息
        /// </summary>
        /// <param name="messageId">消息ID</param>
        /// <param name="message">消息内容</param>
        /// <param name="rawLogObj">原始数据</param>
        public void Warn(int messageId, string message, IgnoreCaseHashtable rawLogObj)
        {
            Warn(messageId, CallerPassport.Properties.GetString("DomainNumber"), message, rawLogObj);
        }

        /// <summary>
        /// 输出带原始数据的警告信息
        /// </summary>
        /// <param name="messageId">消息ID</param>
        /// <param name="domainNumber">专区编号</param>
        /// <param name="message">消息内容</param>
        /// <param name="rawLogObj">原始数据</param>
        public void Warn(int messageId, string domainNumber, string message, IgnoreCaseHashtable rawLogObj)
        {
            SaveLog(2, messageId, domainNumber, message, rawLogObj);
        }

        /// <summary>
        /// 输出错误信息
        /// </summary>
        /// <param name="messageId">消息ID</param>
        /// <param name="message">消息内容</param>
        public void Error(int messageId, string message)
        {
            Error(messageId, CallerPassport.Properties.GetString("DomainNumber"), message);
        }

        /// <summary>
        /// 输出错误信息
        /// </summary>
        /// <param name="messageId">消息ID</param>
        /// <param name="domainNumber">专区编号</param>
        /// <param name="message">消息内容</param>
        public void Error(int messageId, string domainNumber, string message)
        {
            Error(messageId, domainNumber, message, null);
        }

        /// <summary>
        /// 输出带原始数据的错误信息
        /// </summary>
        /// <param name="messageId">消息ID</param>
        /// <param name="message">消息内容</param>
        /// <param name="rawLogObj">原始数据</param>
        public void Error(int messageId, string message, IgnoreCaseHashtable rawLogObj)
        {
            Error(messageId, CallerPassport.Properties.GetString("DomainNumber"), message, rawLogObj);
        }

        /// <summary>
        /// 输出带原始数据的错误信息
        /// </summary>
        /// <param name="messageId">消息ID</param>
        /// <param name="domainNumber">专区编号</param>
        /// <param name="message">消息内容</param>
        /// <param name="rawLogObj">原始数据</param>
        public void Error(int messageId, string domainNumber, string message, IgnoreCaseHashtable rawLogObj)
        {
            SaveLog(3, messageId, domainNumber, message, rawLogObj);
        }
        #endregion

        #region 保存日志
        /// <summary>
        /// 保存日志
        /// </summary>
        /// <param name="messageType">消息类型</param>
        /// <param name="messageId">消息ID</param>
        /// <param name="domainNumber">专区编号</param>
        /// <param name="message">消息体</param>
        /// <param name="rawLogObj">原始数据</param>
        public void SaveLog(int messageType, int messageId, string domainNumber, string message, IgnoreCaseHashtable rawLogObj)
        {
            // The stream gets the entry before any option check, so stream handlers see every
            // level even when storage of that level is turned off for the domain.
            LogStream.Write(messageType, messageId, domainNumber, message, rawLogObj);
            // Options are rebuilt on every call; for any domain other than the system domain this
            // means a domain detail lookup per log entry.
            var logOption = GetLogOptions(domainNumber);
            // A messageType outside 0 to 3 matches no branch, so it is neither stored nor sent to
            // log4net, although it has already been written to the stream.
            if (((messageType == 0) && logOption.GetValue<bool>("Debug"))
                || (messageType == 1 && logOption.GetValue<bool>("Info"))
                || (messageType == 2 && logOption.GetValue<bool>("Warn"))
                || (messageType == 3 && logOption.GetValue<bool>("Error")))
            {
                // __ROWID__ is a new Guid per entry and is the key GetLogDetail searches on; FTime
                // uses local server time.
                var docArgs = new IgnoreCaseHashtable{
                    {"__ROWID__", Guid.NewGuid()},
                    {"FDomainNum", domainNumber},
                    {"FMessageId", messageId},
                    {"FLType", messageType},
                    {"FTime", DateTime.Now},
                    {"FMsg", message}
                };
                // FRawObj is added only when raw data was given, so stored documents may or may
                // not contain that field.
                if (rawLogObj != null)
                {
                    docArgs["FRawObj"] = rawLogObj;
                }
                // The document is saved under the domainNumber argument and the "T_Logs"
                // collection, the same pair the query methods use.
                Global.Instance.Container.Resolve<MongoAccessBase>().SaveDocument(domainNumber, "T_Logs", docArgs);
                // The log4net copy happens only for entries that were stored. With domain "D01",
                // id 42 and message "x", the text is "D01[42]:x".
                if (logOption.GetValue<bool>("AppendLog4Net"))
                {
                    switch (messageType)
                    {
                        case 0:
                            Logger.Debug(string.Format("{0}[{1}]:{2}", domainNumber, messageId, message));
                            break;
                        case 1:
                            Logger.Info(string.Format("{0}[{1}]:{2}", domainNumber, messageId, message));
                            break;
                        case 2:
                            Logger.Warn(string.Format("{0}[{1}]:{2}", domainNumber, messageId, message));
                            break;
                        case 3:
                            Logger.Error(string.Format("{0}[{1}]:{2}", domainNumber, messageId, message));
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Builds the five switches SaveLog reads. Both branches assign all five keys, so the
        /// initial values are always replaced. A null domainNumber throws at the Equals call.
        /// </summary>
        private IgnoreCaseHashtable GetLogOptions(string domainNumber)
        {
            var rtObj = new IgnoreCaseHashtable { { "AppendLog4Net", false }, { "Debug", false }, { "Info", true }, { "Warn", true }, { "Error", true }};
            if (domainNumber.Equals("LabelCloud_System"))
            {
                // For the system domain each switch comes from a global setting and is true only
                // when that setting equals "true", ignoring case.
                rtObj["AppendLog4Net"] = GlobalSetting.GetParamValue("Log_AppendLog4Net").Equals("true", StringComparison.CurrentCultureIgnoreCase);
                rtObj["Debug"] = GlobalSetting.GetParamValue("Log_LogDebug").Equals("true", StringComparison.CurrentCultureIgnoreCase);
                rtObj["Info"] = GlobalSetting.GetParamValue("Log_LogInfo").Equals("true", StringComparison.CurrentCultureIgnoreCase);
                rtObj["Warn"] = GlobalSetting.GetParamValue("Log_LogWarn").Equals("true", StringComparison.CurrentCultureIgnoreCase);
                rtObj["Error"] = GlobalSetting.GetParamValue("Log_LogError").Equals("true", StringComparison.CurrentCultureIgnoreCase);
            }
            else
            {
                // For other domains the switches are copied unconverted from the domain detail
                // record, and SaveLog reads them through GetValue<bool>.
                var domainObj = Global.Instance.Container.Resolve<IDomainService>("ServerObj").GetDomainDetailByNumber(domainNumber);
                rtObj["AppendLog4Net"] = domainObj["FAppendLog4Net"];
                rtObj["Debug"] = domainObj["FLogDebug"];
                rtObj["Info"] = domainObj["FLogInfo"];
                rtObj["Warn"] = domainObj["FLogWarn"];
                rtObj["Error"] = domainObj["FLogError"];
            }
            return rtObj;
        }
        #endregion

        #region 日志查询
        /// <summary>
        /// 获取日志详情
        /// </summary>
        /// <param name="domainNumber">专区编号</param>
        /// <param name="logId">日志Id</param>
        /// <returns>日志详情</returns>
        public IgnoreCaseHashtable GetLogDetail(string domainNumber, Guid logId)
        {
            // Matches the __ROWID__ Guid that SaveLog generated for the entry.
            return MgAccess.GetDocument(domainNumber, "T_Logs", new IgnoreCaseHashtable { { "__ROWID__", logId } });
        }

        /// <summary>
        /// 获取查询日志的数量
        /// </summary>
        /// <param name="domainNumber">专区编号</param>
        /// <param name="queryArgs">查询条件</param>
        /// <returns>符合条件的日志的数量</returns>
        public long GetQueryLogCount(string domainNumber, IgnoreCaseHashtable queryArgs)
        {
            // queryArgs is passed through as the filter, so the count matches what QueryLogs would
            // page over with the same arguments.
            return MgAccess.GetDocumentCount(domainNumber, "T_Logs", queryArgs);
        }

        /// <summary>
        /// 查询日志
        /// </summary>
        /// <param name="domainNumber">专区编号</param>
        /// <param name="queryArgs">查询条件</param>
        /// <param name="pageSize">每页条数</param>
        /// <param name="pageIndex">当前页码，从0开始</param>
        public DataTable QueryLogs(string domainNumber, IgnoreCaseHashtable queryArgs, int pageSize, int pageIndex)
        {
            // The DomainLogDoc schema sets the columns of the returned table.
            var schema = DomainLogDoc.GetSchema();
            // The page index is passed before the page size here, the reverse of this method's
            // parameter order; pageIndex is zero-based.
            return MgAccess.GetTableBySchema(domainNumber,"T_Logs", schema, queryArgs, pageIndex, pageSize);
        }

        /// <summary>
        /// 清除日志
        /// </summary>
        /// <param name="domainNumber">专区编号</param>
        /// <param name="queryArgs">查询条件</param>
        public void ClearLogs(string domainNumber, IgnoreCaseHashtable queryArgs)
        {
            // Deletes every document in the domain's "T_Logs" collection that matches queryArgs.
            MgAccess.DeleteDocuments(domainNumber, "T_Logs", queryArgs);
        }

        #endregion
    }
}
