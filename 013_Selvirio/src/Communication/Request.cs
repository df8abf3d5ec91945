using Selvirio.Common;

namespace Selvirio.Communication
{
    /// <summary>
    /// One remote call. Only ReadLite and the proxy handler fill the internal fields; arguments
    /// starts as an empty array.
    /// </summary>
    public class Request
    {
        /// <summary>
        /// 服务唯一值
        /// </summary>
        internal string serviceKey;

        /// <summary>
        /// 要访问的方法信息
        /// </summary>
        internal MethodDescriptor methodDescriptor;

        /// <summary>
        /// 上下文信息
        /// </summary>
        internal IgnoreCaseHashtable contextInfo;

        /// <summary>
        /// 服务唯一值
        /// </summary>
        public string ServiceKey { get { return serviceKey; } }

        /// <summary>
        /// 要访问的方法信息
        /// </summary>
        public MethodDescriptor MethodDescriptor { get { return methodDescriptor; } }

        /// <summary>
        /// 当前调用的参数
        /// </summary>
        public object[] Arguments { get { return arguments; } }

        /// <summary>
        /// 请求上下文信息
        /// </summary>
        public IgnoreCaseHashtable ContextInfo
        {
            get { return contextInfo; }
        }

        /// <summary>
        /// Defaults to empty rather than null, so a parameterless call still has a collection to
        /// serialize.
        /// </summary>
        internal object[] arguments = new object[] { };
    }
}
