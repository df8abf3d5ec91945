/*
 * Ends a Unity interception pipeline by sending the intercepted interface call to a remote service
 * under serviceKey, then turning the answer, or the failure, into the method's return.
 */
using System;
using System.Reflection;
using Microsoft.Practices.Unity.InterceptionExtension;

namespace Furious.Communication
{
    /// <summary>
    /// 远程处理回调：把被拦截的调用交给服务端执行
    /// </summary>
    public class RemoteCallHandler : ICallHandler
    {
        private readonly string serviceKey;
        private readonly IContainerAdapter adapter;
        private readonly IRemoteInvoke remoteInvoke;

        public RemoteCallHandler(string serviceKey, IContainerAdapter adapter)
        {
            this.serviceKey = serviceKey;
            this.adapter = adapter;
        }

        /// <summary>
        /// Sends the calls through the given invoker (a server reaching another server).
        /// </summary>
        public RemoteCallHandler(string serviceKey, IRemoteInvoke remoteInvoke)
        {
            this.serviceKey = serviceKey;
            this.remoteInvoke = remoteInvoke;
        }

        public int Order { get; set; }

        public IMethodReturn Invoke(IMethodInvocation input, GetNextHandlerDelegate getNext)
        {
            // The invoker given at construction wins, then RemoteInvoke.Current, and only then one
            // built from the adapter's IServicePortal. That last choice needs the adapter from the
            // first constructor.
            IRemoteInvoke remoteInvoke = this.remoteInvoke ?? RemoteInvoke.Current ?? new RemoteInvoke(adapter.Resolve<IServicePortal>(), adapter);
            object[] arguments = new object[input.Arguments.Count];
            input.Arguments.CopyTo(arguments, 0);
            try
            {
                // getNext is never called, because the remote result is the whole result of the
                // call.
                return input.CreateMethodReturn(remoteInvoke.Invoke(serviceKey, (MethodInfo)input.MethodBase, arguments));
            }
            catch (Exception exception)
            {
                // A failure becomes an exception return, which the proxy raises to its caller.
                return input.CreateExceptionMethodReturn(exception);
            }
        }
    }
}
