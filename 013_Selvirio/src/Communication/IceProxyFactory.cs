/*
 * Builds interface proxies whose methods all route through one IceCallHandler set to a single
 * delivery mode: broadcast, oneway to a client list, two-way forward to one client, or oneway
 * forward to one client. Each factory method creates an interface-interceptor proxy and assigns
 * one shared handler pipeline to every method GetMethods returns for T. It then attaches that
 * pipeline with a PolicyInjectionBehavior. The ByteServiceCenter comes from the constructor or, if
 * that was null, is resolved from the global container on first use.
 */
using Microsoft.Practices.Unity.InterceptionExtension;
using System.Reflection;
using Microsoft.Practices.Unity;
using Selvirio.Common;

namespace Selvirio.Communication
{
    public class IceProxyFactory
    {
        private ByteServiceCenter _center;
        /// <summary>
        /// Resolves the center from the global container when none was supplied. The resolved
        /// portal must be a ByteServiceCenter, or the cast throws.
        /// </summary>
        private ByteServiceCenter Center
        {
            get
            {
                if (_center == null)
                {
                    _center = (ByteServiceCenter) Global.Instance.Container.Resolve<ByteServicePortal>();
                }
                return _center;
            }
        }

        public IceProxyFactory(ByteServicePortal center)
        {
            // A portal that is not a ByteServiceCenter fails here at construction. A null portal
            // passes and leaves resolution to Center.
            this._center = (ByteServiceCenter)center;
        }

        public T Cast<T>()
        {
            // The null target means there is no local implementation behind the proxy; the
            // pipeline produces every result.
            var proxy = new InterfaceInterceptor().CreateProxy(typeof(T), null);
            var pipeline = new HandlerPipeline(new IceCallHandler[] { 
                    new IceCallHandler(Center) { IsCast = true } 
                });

            var manager = new PipelineManager();
            // On an interface type, GetMethods returns only that interface's own members, so
            // methods declared on a base interface get no pipeline from this loop.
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
            // The clients array is kept by reference, so later changes to the caller's array
            // affect calls made through this proxy.
            var pipeline = new HandlerPipeline(new IceCallHandler[] { 
                    new IceCallHandler(Center) { IsForward = true, IsOneway = true, Clients=clients} 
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

        public T Forward<T>(string clientId, string serviceKey = "")
        {
            var proxy = new InterfaceInterceptor().CreateProxy(typeof(T), null);
            var callHandler = new IceCallHandler(Center) { IsForward = true, ClientId = clientId };
            // An empty serviceKey leaves the handler's ServiceKey null, so the requests carry no
            // service key.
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

        public T ForwardOneway<T>(string clientId)
        {
            var proxy = new InterfaceInterceptor().CreateProxy(typeof(T), null);
            // Calls through this proxy return a null result immediately, without waiting for the
            // client.
            var pipeline = new HandlerPipeline(new IceCallHandler[] { 
                    new IceCallHandler(Center) { IsForward = true, ClientId = clientId, IsOneway=true } 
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
    }
}
