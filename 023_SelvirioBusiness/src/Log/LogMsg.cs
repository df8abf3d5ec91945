/*
 * Defines a four-level log enum numbered 0 to 3 and an enum of two event message IDs.
 */
namespace Selvirio.Log
{
    /// <summary>
    /// 日志级别(与IDomainLogService的级别代码一致)
    /// </summary>
    public enum LogMsgType
    {
        Debug = 0,
        Normal = 1,
        Warn = 2,
        Error = 3
    }

    /// <summary>
    /// 事件日志的消息ID
    /// </summary>
    public enum LogMsgID
    {
        EVENT_BILL_POST = 990000,
        PRINT_LOG_UPLOAD = 990001
    }
}
