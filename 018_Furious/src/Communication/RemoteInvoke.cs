/*
 * Sends a method call to the server through an IServicePortal, then returns the result or throws
 * the returned error. Invoke builds a Request from the service key, the method and its arguments.
 * It adds optional context info made by a factory that a ContextInfoFactoryAttribute names and the
 * container adapter resolves. Initialize sets up one shared instance, which Current returns.
 */
using System;
using System.Reflection;
using Furious.Authentication;
using Furious.Communication;

namespace Furious.Communication
{
    /// <summary>
    /// 调用服务端的服务
    /// </summary> 
    public class RemoteInvoke : IRemoteInvoke
    {
        private readonly IServicePortal servicePortal;
        private readonly IContainerAdapter containerAdapter;

        /// <summary>
        /// Raised when the server returns an exception, and handlers can set retry to run the whole
        /// call again.
        /// </summary>
        public event ExceptionEventHandler OnResponseException;

        private static IRemoteInvoke current;

        /// <summary>
        /// The invoker set up by <see cref="Initialize"/>; null before.
        /// </summary>
        public static IRemoteInvoke Current
        {
            get { return current; }
        }

        /// <summary>
        /// Sets up the invoker that proxies use to reach the server through the given portal.
        /// </summary>
        public static void Initialize(IServicePortal servicePortal, IContainerAdapter containerAdapter)
        {
            current = new RemoteInvoke(servicePortal, containerAdapter);
        }

        public RemoteInvoke(IServicePortal servicePortal, IContainerAdapter containerAdapter)
        {
            this.servicePortal = servicePortal;
            this.containerAdapter = containerAdapter;
        }

        public object Invoke(string serviceKey, MethodInfo methodInfo, params object[] arguments)
        {
            ContextInfoFactoryAttribute contextInfoFactoryAttribute = null;
            // The attribute is looked up first on the method itself, then on the method including
            // inherited definitions, then on its declaring type; the first one found wins.
            if (methodInfo.IsDefined(typeof(ContextInfoFactoryAttribute), false))
            {
                contextInfoFactoryAttribute = (ContextInfoFactoryAttribute)Attribute.GetCustomAttribute(methodInfo, typeof(ContextInfoFactoryAttribute), false);
            }
            if (contextInfoFactoryAttribute == null && methodInfo.IsDefined(typeof(ContextInfoFactoryAttribute), true))
            {
                contextInfoFactoryAttribute = (ContextInfoFactoryAttribute)Attribute.GetCustomAttribute(methodInfo, typeof(ContextInfoFactoryAttribute), true);
            }
            if (contextInfoFactoryAttribute == null && methodInfo.DeclaringType.IsDefined(typeof(ContextInfoFactoryAttribute), false))
            {
                contextInfoFactoryAttribute = (ContextInfoFactoryAttribute)Attribute.GetCustomAttribute(methodInfo.DeclaringType, typeof(ContextInfoFactoryAttribute), false);
            }
            // When no attribute is found, the request carries null context info.
            IContextInfoFactory contextInfoFactory = contextInfoFactoryAttribute == null ? null : (IContextInfoFactory)containerAdapter.Resolve(contextInfoFactoryAttribute.ContextInfoFactoryType);
            var contextInfo = contextInfoFactory != null ? contextInfoFactory.Create(methodInfo) : null;
            var request = new Request(serviceKey, contextInfo, new MethodDescriptor(methodInfo), arguments);
            var response = servicePortal.Invoke(request);
            if(response.Exception != null)
            {
                if(OnResponseException != null)
                {
                    var retry = false;

                    // retry starts false, so the call is repeated only when a handler sets it to
                    // true.
                    OnResponseException(response.Exception, ref retry);
                    if(retry)
                    {
                        // A retry is a nested call that resolves the attribute and factory again
                        // and sends a new Request. It recurses for as long as handlers keep
                        // asking.
                        return Invoke(serviceKey, methodInfo, arguments);
                    }
                }

                // Thrown when no handler is attached or none asks for a retry.
                throw response.Exception;
            }

            return response.ReturnValue;
        }
    }
}
