/*
 * Builds interface proxies that route each call through a RemoteCallHandler created from the
 * global container. Each method makes an interface-interceptor proxy and assigns one shared
 * handler pipeline to every method of T. It then attaches the pipeline with a
 * PolicyInjectionBehavior. The handler's flags choose broadcast, oneway delivery to a client list,
 * or two-way or oneway forwarding to one client. The Forward variants can also attach a service
 * key and request context information.
 */
using Microsoft.Practices.Unity.InterceptionExtension;
using Selvirio.Common;
using Selvirio.Data;
using Microsoft.Practices.Unity;

namespace Selvirio.Communication
{
    public class ProxyFactory
    {
        /// <summary>
        /// 代理服务
        /// </summary>
        public T Cast<T>()
        {
            // The container is read when the proxy is built, and the handler keeps that instance
            // for every later call.
            var proxy = new InterfaceInterceptor().CreateProxy(typeof(T), null);
            var pipeline = new HandlerPipeline(new RemoteCallHandler[] { 
                    new RemoteCallHandler(Global.Instance.Container) { IsCast = true } 
                });

            var manager = new PipelineManager();
            foreach (var method in typeof(T).GetMethods())
            {
                manager.SetPipeline(method, pipeline);
            }

            var behavior = new PolicyInjectionBehavior(manager);
            proxy.AddInterceptionBehavior(behavior);
            return (T)proxy;
        }

        public T CastFor<T>(string[] clients)
        {
            var proxy = new InterfaceInterceptor().CreateProxy(typeof(T), null);
            // The clients array is kept by reference, so later changes to it affect calls made
            // through this proxy.
            var pipeline = new HandlerPipeline(new RemoteCallHandler[] { 
                    new RemoteCallHandler(Global.Instance.Container) { IsForward = true, IsOneway=true, Clients=clients} 
                });

            var manager = new PipelineManager();
            foreach (var method in typeof(T).GetMethods())
            {
                manager.SetPipeline(method, pipeline);
            }

            var behavior = new PolicyInjectionBehavior(manager);
            proxy.AddInterceptionBehavior(behavior);
            return (T)proxy;
        }

        public T Forward<T>(string clientId, string serviceKey = "", IgnoreCaseHashtable contextInfo = null)
        {
            var proxy = new InterfaceInterceptor().CreateProxy(typeof(T), null);
            // contextInfo is handed to the handler as RequestContextInfo and defaults to null.
            var callHandler = new RemoteCallHandler(Global.Instance.Container) { IsForward = true, ClientId = clientId, RequestContextInfo = contextInfo };
            // An empty serviceKey leaves the handler's ServiceKey at its own default.
            if (!string.IsNullOrEmpty(serviceKey))
            {
                callHandler.ServiceKey = serviceKey;
            }

            var pipeline = new HandlerPipeline(new[] { callHandler });

            var manager = new PipelineManager();
            // On an interface type, GetMethods lists only that interface's own members, not those
            // of its base interfaces.
            foreach (var method in typeof(T).GetMethods())
            {
                manager.SetPipeline(method, pipeline);
            }

            var behavior = new PolicyInjectionBehavior(manager);
            proxy.AddInterceptionBehavior(behavior);
            return (T)proxy;

        }

        public T ForwardOneway<T>(string clientId, string serviceKey = "", IgnoreCaseHashtable contextInfo = null)
        {
            var proxy = new InterfaceInterceptor().CreateProxy(typeof(T), null);
            // Identical to Forward except that IsOneway is set, so calls do not wait for a reply.
            var callHandler = new RemoteCallHandler(Global.Instance.Container) { IsForward = true, ClientId = clientId, IsOneway = true, RequestContextInfo = contextInfo };
            if (!string.IsNullOrEmpty(serviceKey))
            {
                callHandler.ServiceKey = serviceKey;
            }

            var pipeline = new HandlerPipeline(new[] { callHandler });

            var manager = new PipelineManager();
            foreach (var method in typeof(T).GetMethods())
            {
                manager.SetPipeline(method, pipeline);
            }

            var behavior = new PolicyInjectionBehavior(manager);
            proxy.AddInterceptionBehavior(behavior);
            return (T)proxy;

        }
    }
}
