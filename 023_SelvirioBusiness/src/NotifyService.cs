/*
 * Passes notification arguments straight to whoever has subscribed to the OnNotify event.
 */
namespace Selvirio.Business
{
    using Selvirio.Common;
    using System.Net.Mail;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class NotifyService : INotifyService
    {
        #region implement of INotifyService 接口实现

        #region Notify 消息通知
        /// <summary>
        /// Does nothing when no handler is attached; otherwise all subscribers receive the same
        /// hashtable.
        /// </summary>
        public void Notify(IgnoreCaseHashtable arguments)
        {
            if (OnNotify != null)
                OnNotify(arguments);
        }
        #endregion
        #region event NotifyHandler 定义的事件
        /// <summary>
        /// 消息通知事件
        /// </summary>
        public event NotifyHandler OnNotify;
        #endregion

        #endregion
    }

    
}
