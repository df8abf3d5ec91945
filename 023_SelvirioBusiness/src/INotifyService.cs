/*
 * Declares Notify, which takes an argument table, and an OnNotify event of type NotifyHandler.
 */
using Selvirio.Common;

namespace Selvirio.Business
{
    /// <summary>
    /// 消息通知服务
    /// </summary>
    public interface INotifyService
    {
        void Notify(IgnoreCaseHashtable arguments);

        event NotifyHandler OnNotify;
    }
}
