using Selvirio.Common;

namespace LabelCloud.Business.Messages
{
    /// <summary>
    /// 消息解析器接口
    /// </summary>
    public interface IDecoder
    {
        /// <summary>
        /// 接收通知
        /// </summary>
        void ReceiveNotify(IgnoreCaseHashtable message);
    }
}
