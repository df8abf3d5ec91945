using Furious.Proxys;
using Microsoft.Practices.Unity.InterceptionExtension;

namespace Furious.Communication
{
    /// <summary>
    /// 提供远程处理回调工厂实现
    /// </summary>
    public class RemoteCallHandlerFactory : ICallHandlerFactory
    {
        private readonly IContainerAdapter adapter;

        /// <summary>
        /// 初始化 <see cref="RemoteCallHandlerFactory"/> 类的实例
        /// </summary>
        /// <param name="adapter">用于通信的容器适配器</param>
        public RemoteCallHandlerFactory(IContainerAdapter adapter)
        {
            this.adapter = adapter;
        }

        /// <summary>
        /// 创建回调处理实例
        /// </summary>
        /// <param name="serviceKey">服务键</param>
        /// <returns>回调处理</returns>
        public ICallHandler Create(string serviceKey)
        {
            // Each call gets its own handler, bound to the given service key and sharing one
            // container adapter.
            return new RemoteCallHandler(serviceKey, adapter);
        }
    }
}
