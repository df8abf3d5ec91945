/*
 * Hosts the container's runtime. Component registrations are read from four config files into the
 * shared Unity container. The server interfaces the container calls are registered as remote
 * proxies, all but one under "ServerObj", the name other classes resolve them by. The constructor
 * wires the start and stop hooks: start records the token id and connects the service center
 * proxy, and stop closes that proxy.
 */
using Selvirio.Application;
using Selvirio.Authentication;
using Selvirio.Business;
using Selvirio.Common;
using Selvirio.Communication;
using Selvirio.Data;
using log4net;
using LabelCloud.Business;
using LabelCloud.Business.AppPlugs;
using LabelCloud.Business.DataServices;
using LabelCloud.Business.DomainContainer;
using LabelCloud.Business.LabelServices;
using LabelCloud.Business.Messages;
using Microsoft.Practices.Unity;

namespace LabelCloud.DomainContainer
{
    class DomainContainerHost : AppHostBase {
        /// <summary>
        /// The process-wide Unity container from Global, shared with every other class that
        /// resolves services.
        /// </summary>
        protected IUnityContainer Container {
            get { return Selvirio.Common.Global.Instance.Container; }
        }

        public DomainContainerHost() {
            OnInitializeHost = InitializeHost;
            OnDisposeHost = DisposeHost;
        }

        private void InitializeHost(IAppHost obj) {
            // Program reads "TokenId" to log in and to validate credentials. In both modes where
            // it does, it first creates an AppPlugContainer, which starts this host.
            Global.Instance["TokenId"] = "DomainContainer";
            // Connects through the service center proxy resolved from the container. This is the
            // link the "ServerObj" proxies below rely on.
            Container.Resolve<ServiceCenterPrx>().Connect(true);
        }

        private void DisposeHost(IAppHost obj) {
            Container.Resolve<ServiceCenterPrx>().Close();
        }

        /// <summary>
        /// Loads registrations from the four config files, in this order, into the shared
        /// container.
        /// </summary>
        protected override void InitializeComponent() {
            ReadConfiguration("serverportal.config", Container);
            ReadConfiguration("servicemanager.config", Container);
            ReadConfiguration("core.config", Container);
            ReadConfiguration("serveraddins.config", Container);
        }

        /// <summary>
        /// Each call makes the named interface resolvable as a proxy that forwards calls to the
        /// server.
        /// </summary>
        protected override void InitializeComponentProxy() {
            RemoteCallHandler.RegisterRemoteProxy<IGlobalEnvironment>("ServerObj");
            RemoteCallHandler.RegisterRemoteProxy<IAutoUpdate>("ServerObj");
            RemoteCallHandler.RegisterRemoteProxy<ILangService>("ServerObj");
            RemoteCallHandler.RegisterRemoteProxy<IDomainService>("ServerObj");
            RemoteCallHandler.RegisterRemoteProxy<IDomainLogService>("ServerObj");
            RemoteCallHandler.RegisterRemoteProxy<IMessageCenter>("ServerObj");
            RemoteCallHandler.RegisterRemoteProxy<ISessionManager>("ServerObj");
            RemoteCallHandler.RegisterRemoteProxy<ISingleDbAccess>("ServerObj");
            RemoteCallHandler.RegisterRemoteProxy<IMongoAccess>("ServerObj");
            RemoteCallHandler.RegisterRemoteProxy<IPartnerShip>("ServerObj");
            RemoteCallHandler.RegisterRemoteProxy<IAttachmentManager>("ServerObj");
            RemoteCallHandler.RegisterRemoteProxy<IAntiFakePortal>("ServerObj");
            RemoteCallHandler.RegisterRemoteProxy<IFileServices>("ServerObj");

            RemoteCallHandler.RegisterRemoteProxy<IAppStore>("ServerObj");
            RemoteCallHandler.RegisterRemoteProxy<IAppServicePortal>("ServerObj");
            RemoteCallHandler.RegisterRemoteProxy<IChannelManager>("ServerObj");
            RemoteCallHandler.RegisterRemoteProxy<IBroadcastStation>("ServerObj");
            // This provider is registered under "StandardStoreDataProvider" rather than
            // "ServerObj", so it must be resolved by that name.
            RemoteCallHandler.RegisterRemoteProxy<IStoreDataProvider>("StandardStoreDataProvider");
            RemoteCallHandler.RegisterRemoteProxy<IQuerySourceStoreCenter>("ServerObj");
            RemoteCallHandler.RegisterRemoteProxy<ICooperationService>("ServerObj");
            RemoteCallHandler.RegisterRemoteProxy<IOrderModeService>("ServerObj");
            RemoteCallHandler.RegisterRemoteProxy<IQuerySourceEditService>("ServerObj");
        }
    }
}
