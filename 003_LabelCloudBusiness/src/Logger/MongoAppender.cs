/*
 * A log4net appender that stores each logging event as a key/value record in "LcSysLogs" through
 * an ILogWriter taken from the Unity container. The writer is looked up lazily and cached once it
 * is registered; until then, events are dropped. The message and stack trace come from the message
 * object when it is an exception. Details of an attached exception are appended to them.
 */
using System;
using Microsoft.Practices.Unity;
using log4net.Appender;
using log4net.Core;
using Selvirio.Common;
using Selvirio.Authentication;

namespace LabelCloud.Business.Logger
{
    public class MongoAppender : AppenderSkeleton
    {
        #region Protected Properties

        ILogWriter writer = null;
        /// <summary>
        /// Returns null while no ILogWriter is registered, so Append skips the event. The first
        /// resolved writer is kept for later calls.
        /// </summary>
        protected ILogWriter LogWriter
        {
            get
            {
                if (writer != null)
                {
                    return writer;
                }

                if (!Global.Instance.Container.IsRegistered<ILogWriter>())
                {
                    return null;
                }

                writer = Global.Instance.Container.Resolve<ILogWriter>();

                return writer;
            }
        }

        protected string ServerId
        {
            // The terminal info is resolved again for every event.
            get { return Global.Instance.Container.Resolve<ITerminalInfo>().TerminalId; }
        }

        #endregion

        protected override void Append(LoggingEvent loggingEvent)
        {
            // DataStore没准备好时，不写日志。
            if (LogWriter == null)
            {
                return;
            }

            var insertValues = new IgnoreCaseHashtable()
            {
                { "level", loggingEvent.Level.Name },
                { "date", loggingEvent.TimeStamp },
                { "serverId", ServerId },
                { "threadId", loggingEvent.ThreadName },
            };

            // Example: log.Error("Save failed", ex) stores "Save failed", a newline and ex.Message
            // as the message, with ex's stack trace. If both objects are exceptions, the attached
            // one's stack trace replaces the first.
            if (loggingEvent.MessageObject is Exception)
            {
                insertValues["message"] = ((Exception)loggingEvent.MessageObject).Message;
                insertValues["stackTrace"] = ((Exception)loggingEvent.MessageObject).StackTrace;
            }
            else
            {
                insertValues["message"] = loggingEvent.MessageObject.ToString();
            }

            if (loggingEvent.ExceptionObject != null)
            {
                insertValues["message"] = insertValues["message"] + Environment.NewLine + loggingEvent.ExceptionObject.Message;
                insertValues["stackTrace"] = loggingEvent.ExceptionObject.StackTrace;
            }

            LogWriter.Write("LcSysLogs", insertValues);
        }
    }
}
