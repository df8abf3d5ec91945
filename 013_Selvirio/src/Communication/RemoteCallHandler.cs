/*
 * Turns a call on an interface proxy into a Request and sends it through an IServiceCenter instead
 * of running local code. Invoke copies the call's arguments, builds a MethodDescriptor from the
 * intercepted method and attaches context info. It then picks one of three routes from the
 * handler's flags: a broadcast through Cast, a forward to one client by ClientId (with or without
 * a reply), or a regular call through IServicePortal.Invoke. The static GetRemoteProxy methods
 * build a target-less interface proxy that sends each of its methods through one shared handler
 * instance. RegisterRemoteProxy stores such a proxy in the global container as a
 * container-controlled instance, so every method of that proxy follows the same route.
 */
using System.Linq;
using Selvirio.Authentication;
using Selvirio.Common;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Unity.InterceptionExtension;

namespace Selvirio.Communication
{
    public class RemoteCallHandler : ICallHandler
    {
        private readonly IUnityContainer unityContainer;

        public string ServiceKey { get; set; }

        public IContextFactory ContextFactory { get; set; }

        /// <summary>
        /// 不通过container获取实例
        /// </summary>
        public IServiceCenter ServicePortal { get; set; }

        internal bool IsCast { get; set; }

        internal bool IsForward { get; set; }

        internal bool IsOneway { get; set; }

        internal string ClientId { get; set; }

        internal string[] Clients { get; set; }

        internal IgnoreCaseHashtable RequestContextInfo { get; set; }

        public RemoteCallHandler(IUnityContainer unityContainer)
        {
            this.unityContainer = unityContainer;
        }

        public IMethodReturn Invoke(IMethodInvocation input, GetNextHandlerDelegate getNext)
        {
            // An explicitly set ServicePortal takes precedence; otherwise the service center is
            // resolved from the container on every call.
            IServiceCenter servicePortal = ServicePortal ?? unityContainer.Resolve<IServiceCenter>();

            // The arguments are copied into a plain object array because Request carries its
            // arguments as object[].
            object[] arguments = new object[input.Arguments.Count];
            for (int i = 0; i < arguments.Length; i++)
                arguments[i] = input.Arguments[i];

            var methodDescriptor = new MethodDescriptor(input.MethodBase);
            var request = new Request
            {
                arguments = arguments,
                serviceKey = ServiceKey,
                methodDescriptor = methodDescriptor
            };
            // RequestContextInfo is assigned after the factory's record, so when both are present
            // the fixed RequestContextInfo replaces the generated one.
            if (ContextFactory != null)
                request.contextInfo = ContextFactory.CreateContextRecord(input.MethodBase);
            if (RequestContextInfo != null)
                request.contextInfo = RequestContextInfo;

            //广播
            if (IsCast)
            {
                // A broadcast has no reply, so the proxy call completes with a null return value.
                servicePortal.Cast(request);
                return new VirtualMethodReturn(input, null);
            }

            //转发请求
            if (IsForward)
            {
                //需要返回值
                if (!IsOneway)
                {
                    // The forwarded call waits for the client's reply; an exception carried in the
                    // reply is turned into an exception return, so the proxy caller sees it
                    // thrown.
                    var rep = servicePortal.Invoke(ClientId, request);
                    return rep.exception != null ? input.CreateExceptionMethodReturn(rep.exception) : new VirtualMethodReturn(input, rep.ReturnValue, null);
                }

                //单向请求
                if (Clients != null && Clients.Length > 0)
                    servicePortal.CastFor(Clients, request);
                else
                    servicePortal.InvokeOneway(ClientId, request);
                // Both one-way branches complete with a null return value: CastFor is used when
                // Clients has at least one entry, otherwise InvokeOneway goes to ClientId alone.
                return new VirtualMethodReturn(input, null);
            }

            //常规请求
            var response = ((IServicePortal)servicePortal).Invoke(request);
            // The regular route casts the service center to IServicePortal, so the resolved
            // instance must implement both interfaces, as ServiceCenterPrx does.
            return response.exception != null ? input.CreateExceptionMethodReturn(response.exception) : new VirtualMethodReturn(input, response.ReturnValue, null);
        }

        public int Order { get; set; }

        #region Unity RemoteProxy

        /// <summary>
        /// CreateProxy receives null as its target, which works only because Invoke never calls
        /// getNext and always builds the return itself.
        /// </summary>
        public static T GetRemoteProxy<T>(string serviceKey)
        {
            var type = typeof(T);
            var remoteHandler = new RemoteCallHandler(Global.Instance.Container)
            {
                ContextFactory = Global.Instance.Container.Resolve<IContextFactory>(),
                ServiceKey = serviceKey
            };

            var interceptor = new InterfaceInterceptor();
            var policy = new PipelineManager();
            var handlers = new HandlerPipeline(new[] { remoteHandler });
            // For an interface type, GetMethods lists only the methods declared on T itself, so
            // only those methods get the remote pipeline.
            foreach (var method in type.GetMethods())
                policy.SetPipeline(method, handlers);

            var proxy = interceptor.CreateProxy(type, null);
            proxy.AddInterceptionBehavior(new PolicyInjectionBehavior(policy));

            return (T)proxy;
        }

        /// <summary>
        /// Same construction as the overload above, but IsForward is set and IsOneway stays false,
        /// so every call goes to Invoke(ClientId, request) and waits for that client's reply.
        /// </summary>
        public static T GetRemoteProxy<T>(string serviceKey, string clientId)
        {
            var type = typeof(T);
            var remoteHandler = new RemoteCallHandler(Global.Instance.Container)
            {
                ContextFactory = Global.Instance.Container.Resolve<IContextFactory>(),
                ServiceKey = serviceKey,
                IsForward = true,
                ClientId = clientId
            };

            var interceptor = new InterfaceInterceptor();
            var policy = new PipelineManager();
            var handlers = new HandlerPipeline(new[] { remoteHandler });
            foreach (var method in type.GetMethods())
                policy.SetPipeline(method, handlers);

            var proxy = interceptor.CreateProxy(type, null);
            proxy.AddInterceptionBehavior(new PolicyInjectionBehavior(policy));

            return (T)proxy;
        }

        public static void RegisterRemoteProxy<T>(string serviceKey)
        {
            // The service key doubles as the container registration name.
            RegisterRemoteProxy<T>(serviceKey, serviceKey);
        }

        public static void RegisterRemoteProxy<T>(string serviceKey, string localKey)
        {
            T proxy = GetRemoteProxy<T>(serviceKey);
            // A null or empty localKey registers the proxy as the default, unnamed instance of T;
            // otherwise it is registered under that name.
            if (string.IsNullOrEmpty(localKey))
            {
                Global.Instance.Container.RegisterInstance<T>(proxy, new ContainerControlledLifetimeManager());
            }
            else
            {
                Global.Instance.Container.RegisterInstance<T>(localKey, proxy, new ContainerControlledLifetimeManager());
            }
        }
        #endregion
    }
}
