/*
 * Builds and starts the adapter's server side inside a Unity container. Start registers the
 * communication and stream types, then applies the "Furious" section from Core.config and the
 * "Communication" section from Communication.config, both read from the application base
 * directory. It publishes the container and its adapter to Global.Instance, creates the adapter,
 * sets the UI culture and starts the socket service. Stop disposes the container, and Dispose
 * calls Stop at most once. The NUnit SetUp and TearDown attributes let a test runner use the same
 * start and stop pair.
 */
using System;
using System.Configuration;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using Furious;
using Furious.Communication;
using Furious.Common;
using Furious.Data;
using log4net;
using log4net.Config;
using log4net.Repository.Hierarchy;
using Selvirio.Business;
using Selvirio.AsGoodAsItGets;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Unity.Configuration;
using NUnit.Framework;

namespace Selvirio.ErpService
{
    [TestFixture ]
    public class ApplicationRun : IDisposable
    {
        /// <summary>
        /// Set inside the lock in Dispose, so repeated or concurrent Dispose calls run Stop only
        /// once.
        /// </summary>
        private bool isDisposing;
        [DllImport("ComActivator.dll", EntryPoint = "CreateComObj")]
        public static extern IntPtr CreateComObj(string progId);

        /// <summary>
        /// Returns a new manager on every read, because each registration needs its own
        /// container-controlled lifetime; this makes each registered type a single instance per
        /// container.
        /// </summary>
        public LifetimeManager Singleton
        {
            get { return new ContainerControlledLifetimeManager(); }
        }

        public IUnityContainer Container
        {
            get { return container; }
        }

        readonly IUnityContainer container=new UnityContainer();
        readonly ILog logger = LogManager.GetLogger(typeof (ApplicationRun));

        /// <summary>
        /// Opens the named file beside the executable as a standalone configuration and returns its
        /// "unity" section; if the section is missing, the null result makes the caller's
        /// Containers access throw.
        /// </summary>
        UnityConfigurationSection ReadConfiguration(string configName)
        {
            string configurationFilename = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, configName);
            logger.Debug(configurationFilename);
            var map = new ExeConfigurationFileMap {ExeConfigFilename = configurationFilename};
            Configuration config = ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None);
            return (UnityConfigurationSection)config.GetSection("unity");
        }

        [SetUp]
        public void Start()
        {
            try
            {
                 // Subscribed first, so that exceptions escaping on any thread are logged even if
                 // later startup steps fail; a handler is added on every Start call.
                 AppDomain.CurrentDomain.UnhandledException+=new UnhandledExceptionEventHandler(CurrentDomainUnhandledException);
                 LogManager.GetCurrentLoggers();
                SerializationTypeBuilder.Instance.CreateSerializationTypes();
                //配置通讯模块
                container.RegisterType<IServicePortal, ServicePortal>(Singleton);
                 //注册流工具
                container.RegisterType<IStreamUtility, StreamUtility>(Singleton);
                // Named registrations, so both formatters coexist under one interface and are
                // resolved by these names.
                container.RegisterType<IFormatter, BasicFormatter>("BasicFormatter", Singleton);
                container.RegisterType<IFormatter, GZipFormatter>("GZipFormatter", Singleton);
                //配置服务端
                ReadConfiguration("Core.config").Containers["Furious"].Configure(container);

                // Applied after the Furious section, so a mapping registered in both sections ends
                // up with this one.
                ReadConfiguration("Communication.config").Containers["Communication"].Configure(container);

                // IContainerAdapter must be mapped by one of the two sections; it is stored
                // globally before anything below resolves through Global.Instance.
                var containerAdapter = container.Resolve<IContainerAdapter>();
                Global.Instance.ContainerAdapter = containerAdapter;
                Global.Instance.UnityContainer = container;


                // The creator is resolved through the container adapter rather than directly from
                // the Unity container.
                var creator = containerAdapter.Resolve<IAdapterCreator>();
                creator.CreateAdapter();
                var helper = container.Resolve<IHelper>();
                Thread.CurrentThread.CurrentUICulture = helper.CurrentCultureInfo;

                // The socket service starts last, only after every registration and the adapter
                // exist.
                var socketServer = containerAdapter.Resolve<SocketService>();
                socketServer.Start();

                LogManager.GetLogger(GetType()).Info("Selvirio Erp Adapter Server Started!");
            }
            catch (Exception exception)
            {
                // Logs, then rethrows, so Program.AppRun and ServiceHost.OnStart still see the
                // failure.
                logger.Error(exception);
                throw;
            }
        }

        /// <summary>
        /// Only logs the exception object; it does not stop the process or change any state.
        /// </summary>
        private void CurrentDomainUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {

            logger.Error(e.ExceptionObject);

        }


        [TearDown]
        public void Stop()
        {
            try
            {
                // Disposing the container also disposes the container-controlled singletons it
                // owns.
                container.Dispose();
            }
            catch (Exception exception)
            {
                // Shutdown errors are logged and swallowed, so Dispose and OnStop never throw from
                // here.
                logger.Error(exception);
            }
        }

        public void Dispose()
        {
            // Double-checked test: the outer check skips the lock once disposal has begun, and the
            // inner check stops a second thread that waited on the lock.
            if (!isDisposing)
                lock (this)
                    if (!isDisposing)
                    {
                        isDisposing = true;
                        Stop();
                    }
        }
    }

    
}
