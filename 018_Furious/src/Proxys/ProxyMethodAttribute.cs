/*
 * Runs remote calls in place of the bodies of methods marked with this aspect, sending a service
 * key from the target instance, the matching proxy-type method and the call's arguments.
 */
using System;
using System.Reflection;

using PostSharp.Laos;

using Furious.Communication;

namespace Furious.Proxys
{
    public class ProxyMethodAttribute : OnMethodBoundaryAspect
    {
        #region 字段
        private readonly Type proxyType;
        private readonly IRemoteInvoke remoteInvoke = RemoteInvoke.Current;
        #endregion

        #region 构建
        /// <summary>
        /// 初始化
        /// </summary>
        public ProxyMethodAttribute(Type proxyType)
        {
            this.proxyType = proxyType;
        }
        #endregion

        #region 方法
        /// <summary>
        /// 方法执行前
        /// </summary>
        /// <param name="eventArgs">方法执行事件参数</param>
        public override void OnEntry(MethodExecutionEventArgs eventArgs)
        {
            Type instanceType = eventArgs.Instance.GetType();
            string serviceKeyStr = string.Empty;

            if (typeof(IProxyMethod).IsAssignableFrom(instanceType))
            {
                // Instances not implementing IProxyMethod keep the empty key.
                serviceKeyStr = ((IProxyMethod)eventArgs.Instance).ServiceKey;
            }

            MethodDescriptor md = new MethodDescriptor((MethodInfo)eventArgs.Method);
            // The descriptor maps the intercepted method to its counterpart on proxyType before
            // the remote call.
            eventArgs.ReturnValue = remoteInvoke.Invoke(serviceKeyStr, md.GetMethod(proxyType), eventArgs.GetReadOnlyArgumentArray());
            // Return skips the original method body and returns the remote result to the caller.
            eventArgs.FlowBehavior = FlowBehavior.Return;
        }
        #endregion
    }
}
