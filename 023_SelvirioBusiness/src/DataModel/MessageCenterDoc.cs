using System.Collections.Generic;

namespace Selvirio.Business.DataModel
{
    /// <summary>
    /// 消息中心的文档定义
    /// </summary>
    public static class MessageCenterDoc
    {
        /// <summary>
        /// 发送方式(1 站内信, 16 短信, 256 邮件)对应的接收人地址参数名
        /// </summary>
        public static readonly Dictionary<int, string> AddressArgName = new Dictionary<int, string>
        {
            {1, "UserName"},
            {16, "Phone"},
            {256, "Email"},
        };
    }
}
