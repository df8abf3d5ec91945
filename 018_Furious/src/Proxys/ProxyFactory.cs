/*
 * Builds a target-less interface proxy and wires all its methods to one shared handler pipeline.
 * The generic and key-less overloads all end in the virtual ResolveProxy(Type, string), so a
 * subclass that overrides it changes every path.
 */
using System;
using System.Linq;
using System.Reflection;
using Furious.Communication;
using Microsoft.Practices.Unity.InterceptionExtension;

namespace Furious.Proxys
{
    /// <summary>
    /// Remote proxies of service interfaces: every call of a proxy is sent by a RemoteCallHandler to the
    /// server behind the given portal, or, without one, through RemoteInvoke.Current (the client's).
    /// </summary>
    public class ProxyFactory : IProxyFactory
    {
        private readonly IServicePortal servicePortal;
        private readonly IContainerAdapter containerAdapter;

        public ProxyFactory(IServicePortal servicePortal, IContainerAdapter containerAdapter)
        {
            this.servicePortal = servicePortal;
            this.containerAdapter = containerAdapter;
        }

        public virtual object ResolveProxy(Type t, string serviceKey)
        {
            // The proxy wraps no target, so calls are answered only by the pipeline set up below.
            var proxy = new InterfaceInterceptor().CreateProxy(t, null);
            var handler = servicePortal == null
                              ? new RemoteCallHandler(serviceKey, containerAdapter)
                              : new RemoteCallHandler(serviceKey, new RemoteInvoke(servicePortal, containerAdapter));
            var pipeline = new HandlerPipeline(new ICallHandler[] { handler });
            var manager = new PipelineManager();
            // The methods of t and of every interface it inherits get the pipeline, since
            // GetMethods on an interface leaves out inherited members.
            foreach (MethodInfo method in new[] { t }.Concat(t.GetInterfaces()).SelectMany(i => i.GetMethods()))
            {
                manager.SetPipeline(method, pipeline);
            }
            proxy.AddInterceptionBehavior(new PolicyInjectionBehavior(manager));
            return proxy;
        }

        public object ResolveProxy(Type t)
        {
            // With a null key, the handler's serviceKey is null for every call.
            return ResolveProxy(t, null);
        }

        public T ResolveProxy<T>(string serviceKey)
        {
            return (T)ResolveProxy(typeof(T), serviceKey);
        }

        public T ResolveProxy<T>()
        {
            return (T)ResolveProxy(typeof(T), null);
        }
    }
}
