// Stand-in for the LabelCloud server program's host: 013's AppHostBase holding the Ice hub (IceService serving
// ByteServiceCenterObject, requests run by ServicePortal) and the server's services under the names the clients
// resolve them by (017 DomainContainerHost, 014 AppClientHost): 023's and 003's where they exist, this folder's
// classes for the contracts nothing implements. Registered in code; the data live in one folder (ServerData).
using LabelCloud.Business.AppPlugs;
using LabelCloud.Business.Authentication;
using LabelCloud.Business.LabelServices;
using LabelCloud.Business.Logger;
using LabelCloud.Business.Messages;
using LabelCloud.Business.DataServices;
using Selvirio.Application;
using Selvirio.Authentication;
using Selvirio.Business;
using Selvirio.Common;
using Selvirio.Communication;
using Selvirio.Data;
using Microsoft.Practices.Unity;

namespace LabelCloud.Server
{
    public class ServerHost : AppHostBase
    {
        private readonly string dataFolder;
        private readonly IceService service;

        public ServerHost(string adapterName, string address, int port, string dataFolder)
        {
            this.dataFolder = dataFolder;
            service = new IceService(adapterName, address, port);
            OnInitializeHost = host => service.Listen();
            OnDisposeHost = host => service.Close();
        }

        public ServerData Data { get; private set; }

        protected override void InitializeComponent()
        {
            var container = Global.Instance.Container;
            Data = new ServerData(dataFolder);
            var store = new DocumentStore(Data);
            container.RegisterInstance<MongoAccessBase>(store);
            container.RegisterInstance<ICacheAccess>(new CacheAccess());
            container.RegisterInstance<ILogWriter>(new LogWriter(store));
            container.RegisterInstance<IDbAccess>(new DbAccess(new SqliteDbFactory()));
            container.RegisterInstance<ITerminalInfo>(new TerminalInfo());
            container.RegisterInstance<IMethodInvoke>(new MethodInvoke());
            container.RegisterInstance<IServicePortal>(new ServicePortal(container));

            container.RegisterInstance<ISessionManager>("ServerObj", new SessionManager(Data));
            container.RegisterInstance<IAppServicePortal>("ServerObj", new AppServicePortal(Data, store));
            container.RegisterType<IMongoAccess, MongoAccess>("ServerObj");
            container.RegisterInstance<IAppStore>("ServerObj", new AppStore(Data));
            container.RegisterInstance<IQuerySourceStoreCenter>("ServerObj", new QuerySourceStoreCenter(store));
            container.RegisterInstance<IMailBox>("ServerObj", new MailBox(Data, store));
            container.RegisterInstance<IBroadcastStation>("ServerObj", new BroadcastStation());
            container.RegisterInstance<IModulePortal>("ServerObj", new ModulePortal(store));
            container.RegisterInstance<IDomainService>("ServerObj", new DomainService(Data, store));
            container.RegisterInstance<IQuerySourceEditService>("ServerObj", new QuerySourceEditService(store));
            container.RegisterInstance<ICooperationService>("ServerObj", new CooperationService(store));
            container.RegisterInstance<IAntiFakePortal>("ServerObj", new AntiFakePortal(store));
            var channels = new ChannelManager(Data);
            container.RegisterInstance<IChannelManager>("ServerObj", channels);
            container.RegisterInstance<IMemberShip>("ServerObj", new MemberShip(Data, channels));
            container.RegisterInstance<IOrderModeService>("ServerObj", new OrderModeService(channels, store));

            // The domain's database of the request's DomainNumber, by the settings' template (ServerData's database).
            container.RegisterType<ISingleDbAccess, DomainDbAccess>("ServerObj");
            container.RegisterType<IGlobalEnvironment, GlobalEnvironment>("ServerObj");
            container.RegisterType<IAutoUpdate, AutoUpdate>("ServerObj");
            container.RegisterType<ILangService, RemoteLangService>("ServerObj");
            container.RegisterType<ILangService, TemplateLangService>("TemplateLangService");
            container.RegisterType<IDomainLogService, DomainLogService>("ServerObj");
            container.RegisterType<IMessageCenter, MessageCenter>("ServerObj");
            container.RegisterType<IPartnerShip, PartnerShip>("ServerObj");
            container.RegisterType<IAttachmentManager, AttachmentManager>("ServerObj");
            container.RegisterType<IFileServices, WinFileServices>("ServerObj");
            container.RegisterType<IShortCode, ShortCode>("ServerObj");
            container.RegisterType<IPrintLabelController, SerialLabelController>("SerialLabelController");
            container.RegisterType<IPrintLabelController, AntiFakeLabelController>("AntiFakeLabelController");
            // The serial-label functions' providers (their type string names them; 023 LabelControllerBase's defaults).
            container.RegisterType<QueryDataProvider, LocalQueryDataProvider>("localReader");
            container.RegisterType<StoreDataProvider, LocalStoreDataProvider>("localWriter");
            container.RegisterType<IStoreDataProvider, StandardStoreDataProvider>("StandardStoreDataProvider");
            container.RegisterType<IStoreDataProvider, AntiFakeStoreDataProvider>("AntiFakeStoreDataProvider");
            // The domain log (DomainLogService writes it) is handled by 023's handlers; AppHostBase starts the add-ins.
            container.RegisterType<IDomainLogHandler, ActiveDomainLogHandler>("ActiveDomainLogHandler");
            container.RegisterType<IDomainLogHandler, BuildLabelLogHandler>("BuildLabelLogHandler");
            var logStream = new DomainLogStream("ActiveDomainLogHandler", "BuildLabelLogHandler");
            container.RegisterInstance<IServiceAddin>("DomainLogStream", logStream);
            container.RegisterInstance<IServiceAddinManager>(new ServiceAddinManager(new object[] { logStream }, null));

            container.RegisterInstance<ByteServicePortal>(new HubCenter(30));
        }

        protected override void InitializeComponentProxy()
        {
        }
    }
}
