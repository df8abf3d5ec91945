/*
 * Runs remote requests on the server side. Invoke resolves the service from the container by the
 * method's declaring type and optional key, looks up the method and calls it through
 * IMethodInvoke. It then wraps the result or the innermost exception into a Response. While the
 * call runs, the request is kept in a static table keyed by managed thread id, so code on that
 * thread can read it through GetCurrentThreadRequest. The entry is removed in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using Selvirio.Authentication;
using Selvirio.Common;
using log4net;
using Microsoft.Practices.Unity;

namespace Selvirio.Communication
{
    /// <summary>
    /// 服务端服务提供者实现
    /// </summary>
    public class ServicePortal : IServicePortal
    {
        /// <summary>
        /// Static, so the table is shared by every ServicePortal instance; entries are keyed by
        /// ManagedThreadId and accessed under InvokingLock.
        /// </summary>
        private static readonly Dictionary<int, Request> Invokings = new Dictionary<int, Request>();
        private static readonly object InvokingLock = new object();
        private readonly IUnityContainer _container;

        /// <summary>
        /// The logger
        /// </summary>
        private volatile ILog _logger;

        /// <summary>
        /// Gets the logger.
        /// </summary>
        /// <value>The logger.</value>
        public ILog Logger
        {
            // The logger is created lazily with a double check under a lock, so concurrent first
            // reads create it once.
            get
            {
                if (this._logger == null)
                {
                    lock (this)
                    {
                        if (this._logger == null)
                        {
                            this._logger = LogManager.GetLogger(this.GetType());
                        }
                    }
                }
                return this._logger;
            }
        }

        public IMethodInvoke MethodInvoke { get; set; }

        public ServicePortal(IUnityContainer container)
        {
            _container = container;
        }

        /// <summary>
        /// Stores the request under the current thread id through two LockOperation calls, one
        /// overwriting an existing entry and one adding a new one.
        /// </summary>
        public void AppendCurrentThreadRequest(Request request)
        {
            int threadId = Thread.CurrentThread.ManagedThreadId;
            //更改
            Global.LockOperation(Invokings, threadId, true, () => Invokings[threadId] = request, InvokingLock);
            //追加
            Global.LockOperation(Invokings, threadId, false, () => Invokings.Add(threadId, request), InvokingLock);
        }

        /// <summary>
        /// Returns null when the current thread is not running a request.
        /// </summary>
        public static Request GetCurrentThreadRequest()
        {
            int threadId = Thread.CurrentThread.ManagedThreadId;
            Request request = null;
            Global.LockOperation(Invokings, threadId, true, () => Invokings.TryGetValue(threadId, out request), InvokingLock);
            return request;
        }

        public void RemoveCurrentThreadRequest()
        {
            int threadId = Thread.CurrentThread.ManagedThreadId;
            Global.LockOperation(Invokings, threadId, true, () => Invokings.Remove(threadId), InvokingLock);
        }

        /// <summary>
        /// Service resolution and method lookup happen before the try block, so their exceptions
        /// reach the caller instead of becoming a Response.
        /// </summary>
        public Response Invoke(Request request)
        {
            //先创建类型
            var serviceType = request.MethodDescriptor.DeclaringType;
            // A null or empty ServiceKey resolves the default registration of the declaring type.
            var serviceProxy = string.IsNullOrEmpty(request.ServiceKey) ? _container.Resolve(serviceType) : _container.Resolve(serviceType, request.ServiceKey);
            var method = request.MethodDescriptor.GetMethodInfo(serviceType);

            try
            {
                if (method == null)
                    throw new Exception(string.Format("nofound method:{0}", request.MethodDescriptor.Name));

                //添加当前请求的线程
                this.AppendCurrentThreadRequest(request);

                var invoker = this.MethodInvoke ?? _container.Resolve<IMethodInvoke>();
                return new Response(invoker.Invoke(serviceProxy, method, request.arguments));
            }
            catch (Exception ex)
            {
                // Unwraps to the innermost exception; for example, an exception wrapping another
                // that wraps an ArgumentException yields the ArgumentException.
                while (ex.InnerException != null)
                {
                    ex = ex.InnerException;
                }
                Logger.Debug(ex);
                // A non-SelvirioException is wrapped in a SelvirioException with the same message
                // and the original as its inner exception.
                return ex is SelvirioException ? new Response(ex) : new Response(new SelvirioException(ex.Message, ex));
            }
            finally
            {
                this.RemoveCurrentThreadRequest();
            }
        }
    }
}
