/*
 * Builds and runs the application server's dependency container, either as an NUnit fixture or
 * when called from the console or service host. Start registers framework and business types in
 * code, publishes the container through Global, then applies the unity sections of three config
 * files before resolving the helper, local sources and adapter creator and starting the update and
 * socket servers. Stop halts the update server and the ERP proxy, then disposes the container.
 * Dispose wraps Stop so repeated calls stop once, and sets the flag that ends the proxy's
 * connection retries.
 */
using System;
using System.Configuration;
using System.IO;
using System.Threading;
using Furious;
using Furious.Authentication;
using Furious.Authorize;
using Furious.Common;
using Furious.Communication;
using Furious.Data;
using Selvirio.AsGoodAsItGets;
using Selvirio.Business;
using Selvirio.Business.PrintService;
using Selvirio.K3ErpBusiness;
using Selvirio.AutoUpdate;
using log4net;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Unity.Configuration;
using NUnit.Framework;

namespace Selvirio.AppServer
{
    [TestFixture]
    public class ApplicationRun : IDisposable
    {
        private readonly ILog logger = LogManager.GetLogger(typeof (ApplicationRun));
        private readonly IUnityContainer container = new UnityContainer();
  
        /// <summary>
        /// Returns a new lifetime manager on every get, because Unity rejects one manager instance
        /// shared by several registrations; each registration below gets its own container-owned
        /// singleton.
        /// </summary>
        public LifetimeManager Singleton
        {
            get { return new ContainerControlledLifetimeManager(); }
        }

        public IUnityContainer Container
        {
            get { return container; }
        }

        /// <summary>
        /// Opens the named file under Global.CurrentDirectory as an exe config and applies every
        /// container element of its unity section to the given container. A file without a unity
        /// section leaves section null and the loop throws, which Start logs and rethrows.
        /// </summary>
        private static void ReadConfiguration(string configName, IUnityContainer container)
        {
            string configPath = Path.Combine(Global.CurrentDirectory, configName);
            var configFileMap = new ExeConfigurationFileMap {ExeConfigFilename = configPath};
            var config = ConfigurationManager.OpenMappedExeConfiguration(configFileMap, ConfigurationUserLevel.None);
            var section = (UnityConfigurationSection) config.GetSection("unity");
            foreach (UnityContainerElement containerElement in section.Containers)
            {
                containerElement.Configure(container);
            }
        }

        /// <summary>
        /// NUnit calls this before each test; Program and ServiceHost call it directly. Steps run
        /// in order: code registrations, then Global, then config files, then resolution and
        /// startup.
        /// </summary>
        [SetUp]
        public void Start()
        {
            LogManager.GetCurrentLoggers();
            try
            {
                SerializationTypeBuilder.Instance.CreateSerializationTypes();

                #region Framework register

                container.RegisterType<IContainerAdapter, UnityContainerAdapter>(Singleton);
                // Both the default and the MsSql-named IDbAccess take the IDbFactory named MsSql;
                // that factory is looked up when an IDbAccess is first resolved, not here.
                container.RegisterType<IDbAccess, DbAccess>(Singleton, new InjectionConstructor(new ResolvedParameter(typeof (IDbFactory), "MsSql")));
                container.RegisterType<IDbAccess, DbAccess>("MsSql", Singleton, new InjectionConstructor(new ResolvedParameter(typeof(IDbFactory), "MsSql")));
                container.RegisterType<IServicePortal, ServicePortal>(Singleton);
                container.RegisterType<IStreamUtility, StreamUtility>(Singleton);
                container.RegisterType<IFormatter, BasicFormatter>("BasicFormatter", Singleton);
                container.RegisterType<IFormatter, GZipFormatter>("GZipFormatter", Singleton);

                #endregion

                #region Business register

                container.RegisterType<ISessionManager, SessionManager>(Singleton);
                container.RegisterType<ISafetyInspect, SessionInspect>(Singleton);

                container.RegisterType<IRemotePrintService, RemotePrintService>(Singleton);
                container.RegisterType<IBarcodeService, BarcodeService>(Singleton);

                container.RegisterType<ISelvirioService, SelvirioService>(Singleton);
                container.RegisterType<AutoUpdateServer, AutoUpdateServer>(Singleton);
                container.RegisterType<OfflineInspect, OfflineInspect>(Singleton);


                container.RegisterType<ICustomQueryService, CustomQueryService>(Singleton);
                #endregion

                // Global receives the adapter and container before the config files are read and
                // before any later type is resolved.
                IContainerAdapter adapter = container.Resolve<IContainerAdapter>();
                Global.Instance.ContainerAdapter = adapter;
                Global.Instance.UnityContainer = container;  
                   
                // Order matters: a registration in a later file replaces one with the same type
                // and name from an earlier file or from the code above.
                ReadConfiguration("Core.config", container);
                ReadConfiguration("Communication.config", container);
                ReadConfiguration("ErpLink.config", container); 

                IHelper helper = container.Resolve<IHelper>();
                Thread.CurrentThread.CurrentUICulture = helper.CurrentCultureInfo;
                // Unity's ResolveAll returns only named registrations, so an ILocalSource
                // registered without a name is not initialised here.
                var localSources = container.ResolveAll<ILocalSource>();
                if (localSources != null)
                {
                    foreach (var localSource in localSources)
                    {
                        localSource.InitSource();
                    }
                }

                IAdapterCreator adapterCreator = container.Resolve<IAdapterCreator>();
                adapterCreator.CreateAdapter();

                // Subscribing on a separate thread keeps Start from waiting on resolution of the
                // ERP proxy.
                new Thread(RegisterConnectErrorHandler).Start();
                AppDomain.CurrentDomain.UnhandledException += CurrentDomainUnhandledException;

                container.Resolve<AutoUpdateServer>().Start();  
                    
                container.Resolve<SocketService>().Start();  
                
                 
                logger.InfoFormat("\tAppServer DeviceID:{0}\r\n\tSelvirio Melnomex Server Started!", MachineInfo.GetSystemInfo());
            }
            catch (Exception e)
            {
                // Startup failures are logged and rethrown; Program prints them and ServiceHost
                // lets them escape OnStart.
                logger.Error(e);
                throw;
            }
        }
        
        /// <summary>
        /// Set only by Dispose; while false, the ERP proxy is told to retry after a connect error,
        /// so calling Stop alone does not end retries.
        /// </summary>
        bool isDisposing = false;

        private void RegisterConnectErrorHandler()
        {
            container.Resolve<SocketProxy>("ErpServiceProxy").OnConnectError += SockeyProxyOnConnectError;
        }

        private void SockeyProxyOnConnectError(Exception exception, ref bool tryAgain)
        {
            // For example, a connect error during normal running sets tryAgain to true; once
            // Dispose has begun it becomes false.
            tryAgain = !isDisposing;
        }

        private void CurrentDomainUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            if (e.ExceptionObject != null)
            {
                logger.Error(e.ExceptionObject);
            }
        }

        [TearDown]
        public void Stop()
        {
            // Failures stopping either server are logged and swallowed so the container is still
            // disposed, which also disposes the disposable singletons it owns.
            try
            {
                container.Resolve<AutoUpdateServer>().Stop();
                container.Resolve<SocketProxy>("ErpServiceProxy").Stop();

            }
            catch (Exception e)
            {
                logger.Error(e);
            }
             
            container.Dispose();
        }

        public void Dispose()
        {
            try
            {
                // Double-checked under a lock so concurrent or repeated calls run Stop once; the
                // flag is set before Stop so connect errors raised during shutdown no longer ask
                // for a retry.
                if (!isDisposing)
                {
                    lock (this)
                    {
                        if (!isDisposing)
                        {
                            isDisposing = true;
                            Stop();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                logger.Error(e);
            }
        }
    }
}
