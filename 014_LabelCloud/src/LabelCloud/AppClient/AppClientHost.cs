/*
 * Sets up the client-side application host on the Unity container shared through Global.Instance.
 * The constructor hands two callbacks to the base class, which decides when they run:
 * InitializeHost stores a client token and connects the ServiceCenterPrx proxy, and DisposeHost
 * closes it. InitializeComponent loads four configuration files into the same container.
 * InitializeComponentProxy registers named remote proxies for the server interfaces the client
 * calls.
 */
using Selvirio.Application;
using Selvirio.Common;
using Selvirio.Communication;
using Selvirio.Authentication;
using Microsoft.Practices.Unity;
using Selvirio.Business;
using Selvirio.Data;
using System.Windows;


namespace LabelCloud.AppClient
{
    /// <summary>
    /// 客户端初始化
    /// </summary>
    class AppClientHost : AppHostBase
    {
        public AppClientHost()
            : base()
        {
            // Only the callbacks are assigned here; invoking them is left to AppHostBase.
            OnInitializeHost = InitializeHost;
            OnDisposeHost = DisposeHost;
        }

        void InitializeHost(IAppHost obj)
        {
            // The token entry is written before Connect is called, so it is already in
            // Global.Instance when the connection is opened.
            Global.Instance["TokenId"] = "Client";
            Container.Resolve<ServiceCenterPrx>().Connect(true);
        }

        void DisposeHost(IAppHost obj)
        {
            // Resolves the proxy again from the shared container rather than keeping a reference
            // from InitializeHost.
            Container.Resolve<ServiceCenterPrx>().Close();
        }

        /// <summary>
        /// Reads Global.Instance.Container on every access, so every method here works on the one
        /// container held by Global.
        /// </summary>
        protected IUnityContainer Container
        {
            get
            {
                return Global.Instance.Container;
            }
        }
        /// <summary>
        /// Reads the four files in a fixed order into the shared container.
        /// </summary>
        protected override void InitializeComponent()
        {
            ReadConfiguration("serverportal.config", Container);
            ReadConfiguration("servicemanager.config", Container);
            ReadConfiguration("core.config", Container);
            ReadConfiguration("serveraddins.config", Container);
        }
        protected override void InitializeComponentProxy()
        {
            // Each call registers a remote proxy for an interface under a name, and most of them
            // use "ServerObj".
            RemoteCallHandler.RegisterRemoteProxy<IGlobalEnvironment>("ServerObj");
            RemoteCallHandler.RegisterRemoteProxy<IAutoUpdate>("ServerObj");
            RemoteCallHandler.RegisterRemoteProxy<ILangService>("ServerObj");
            RemoteCallHandler.RegisterRemoteProxy<IDomainService>("ServerObj");
            RemoteCallHandler.RegisterRemoteProxy<IDomainLogService>("ServerObj");
            RemoteCallHandler.RegisterRemoteProxy<IMessageCenter>("ServerObj");
            RemoteCallHandler.RegisterRemoteProxy<ISessionManager>("ServerObj");
            RemoteCallHandler.RegisterRemoteProxy<IMongoAccess>("ServerObj");
            RemoteCallHandler.RegisterRemoteProxy<ISingleDbAccess>("ServerObj");
            // IPrintLabelController is registered twice, here and on the next line, under two
            // different names, so the name is what tells its two remote implementations apart.
            RemoteCallHandler.RegisterRemoteProxy<IPrintLabelController>("SerialLabelController");
            RemoteCallHandler.RegisterRemoteProxy<IPrintLabelController>("AntiFakeLabelController");
            RemoteCallHandler.RegisterRemoteProxy<IPartnerShip>("ServerObj");
            RemoteCallHandler.RegisterRemoteProxy<IAttachmentManager>("ServerObj");
            RemoteCallHandler.RegisterRemoteProxy<IAntiFakePortal>("ServerObj");
            RemoteCallHandler.RegisterRemoteProxy<IFileServices>("ServerObj");
            RemoteCallHandler.RegisterRemoteProxy<LabelCloud.Business.AppPlugs.IAppStore>("ServerObj");
            RemoteCallHandler.RegisterRemoteProxy<LabelCloud.Business.AppPlugs.IAppServicePortal>("ServerObj");
            RemoteCallHandler.RegisterRemoteProxy<LabelCloud.Business.AppPlugs.IChannelManager>("ServerObj");
            RemoteCallHandler.RegisterRemoteProxy<LabelCloud.Business.Messages.IBroadcastStation>("ServerObj");
            RemoteCallHandler.RegisterRemoteProxy<LabelCloud.Business.Messages.IMailBox>("ServerObj");
            // IStoreDataProvider is likewise registered under two names, one here and one on the
            // next line.
            RemoteCallHandler.RegisterRemoteProxy<LabelCloud.Business.DataServices.IStoreDataProvider>("StandardStoreDataProvider");
            RemoteCallHandler.RegisterRemoteProxy<LabelCloud.Business.DataServices.IStoreDataProvider>("AntiFakeStoreDataProvider");
            RemoteCallHandler.RegisterRemoteProxy<LabelCloud.Business.DataServices.IQuerySourceStoreCenter>("ServerObj");
            RemoteCallHandler.RegisterRemoteProxy<LabelCloud.Business.Authentication.IMemberShip>("ServerObj");
            RemoteCallHandler.RegisterRemoteProxy<LabelCloud.Business.Authentication.IModulePortal>("ServerObj");
            RemoteCallHandler.RegisterRemoteProxy<LabelCloud.Business.LabelServices.ICooperationService>("ServerObj");
            RemoteCallHandler.RegisterRemoteProxy<LabelCloud.Business.LabelServices.IOrderModeService>("ServerObj");
            RemoteCallHandler.RegisterRemoteProxy<LabelCloud.Business.LabelServices.IQuerySourceEditService>("ServerObj");
        }
    }
}
