/*
 * Boots the handheld client as an NUnit test fixture. Start loads log4net settings and four Unity
 * configuration files into one shared container, builds serialization types, wires the socket
 * proxy into RemoteInvoke and registers proxies of the server's services. It then starts the
 * barcode devices that support this platform, initializes local sources, shows the login dialog,
 * registers adapter types read from the database and runs the main form. Global.Instance is the
 * shared state: it holds the container, passport, offline flag and main form that the static
 * remote-error handlers read. After devices start, every way out of Start stops them, and Dispose
 * always runs last, disposing the container and exiting the application.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Selvirio.AsGoodAsItGets;
using log4net;
using Furious.Authentication;
using Furious.Common;
using Furious.Communication;
using Furious.Data;
using Furious.Unity;
using Furious.Unity.Configuration;
using Furious;
using Furious.Proxys;
using NUnit.Framework;
using Selvirio.Business;
using Selvirio.Common;
using Selvirio.Device;
using Selvirio.Business.PrintService;
using Selvirio.UI;

namespace Selvirio.AppClient
{
    [TestFixture]
    public class ApplicationRun : IDisposable
    {
        /// <summary>
        /// The single container that all configuration files load into and that every resolve in
        /// Start draws from; Stop disposes it.
        /// </summary>
        readonly IUnityContainer container = new UnityContainer();
        readonly ILog logger = LogManager.GetLogger(typeof(ApplicationRun));

        /// <summary>
        /// Returns the name as given if that file exists, else the same name under
        /// Global.CurrentDirectory; e.g. "Core.config" absent from the working directory but
        /// present there returns the combined path, and absent from both throws FuriousException
        /// naming the combined path.
        /// </summary>
        private static String GetFullFileName(String fileName)
        {
            if (!File.Exists(fileName))
            {
                if (!File.Exists(Path.Combine(Global.CurrentDirectory, fileName)))
                {
                    throw new FuriousException("Can't Found file '{0}'!", Path.Combine(Global.CurrentDirectory, fileName));
                }
                return Path.Combine(Global.CurrentDirectory, fileName);
            }
            return fileName;
        }

        /// <summary>
        /// Applies the first unity element found anywhere in the file to the shared container under
        /// containerKey; SelectSingleNode yields null when the file has none, and that null is
        /// passed on to Load.
        /// </summary>
        private void ConfigurationXmlFile(String fileName, String containerKey)
        {
            XmlDocument reconfigurationDocument = new XmlDocument();
            reconfigurationDocument.Load(GetFullFileName(fileName));

            XmlNode xmlElement = reconfigurationDocument.SelectSingleNode("//unity");

            UnityConfiguration unityConfiguration = new UnityConfiguration();
            unityConfiguration.Load((XmlElement)xmlElement);
            unityConfiguration.Configuration(container, containerKey);

        }

        /// <summary>
        /// Round-trips a Response holding an int and a DBNull value through BasicFormatter bytes
        /// and back, printing the result without assertions.
        /// </summary>
        [Test]
        public void FormatterTest()
        {
            IFormatter f = new BasicFormatter();

            IgnoreCaseHashtable hp = new IgnoreCaseHashtable();
            hp.Add("FErpType", 1);
            hp.Add("FParentErpID", System.DBNull.Value);
            Response r = new Response(hp);
            byte[] rh = f.ToBytes(r);
            Object o = f.ToObject(rh);
            Console.WriteLine(o);
        }

        [Test]
        public void Start()
        {
            try
            {
                // Hooked before any configuration loads, so an exception that nothing catches on
                // any thread is logged and shown before the application closes.
                AppDomain.CurrentDomain.UnhandledException += CurrentDomainUnhandledException;

                log4net.Config.XmlConfigurator.Configure(new FileInfo(GetFullFileName("Logger.config")));
                // All four files register into the one container before anything is resolved from
                // it.
                ConfigurationXmlFile("Core.config", "Core");
                ConfigurationXmlFile("Communication.config", "Communication");
                ConfigurationXmlFile("Device.config", "Device");
                ConfigurationXmlFile("ErpInstance.config", "ErpInstance"); //动态类型

                SerializationTypeBuilder.Instance.CreateSerializationTypes();

                SocketProxy serviceProxy = container.Resolve<SocketProxy>();
                IContainerAdapter containerAdapter = container.Resolve<IContainerAdapter>();
                // Must run before RemoteInvoke.Current is used further down.
                RemoteInvoke.Initialize(serviceProxy, containerAdapter);

                IContainerAdapter clientContainerAdapter = container.Resolve<IContainerAdapter>();
                // Remote proxies of the server's services: each call goes through RemoteInvoke.Current.
                // The session, ERP and functional services the login and main windows resolve have no
                // client class, so they are registered here too.
                var proxyFactory = new ProxyFactory(null, containerAdapter);
                // RegisterInstance makes each proxy the single object later Resolve calls on this
                // container return for that interface; the barcode portal is a local object, not a
                // proxy.
                container.RegisterInstance<IProxyFactory>(proxyFactory);
                container.RegisterInstance<ISessionManager>(proxyFactory.ResolveProxy<ISessionManager>());
                container.RegisterInstance<IErpAdapter>(proxyFactory.ResolveProxy<IErpAdapter>());
                container.RegisterInstance<ISelvirioService>(proxyFactory.ResolveProxy<ISelvirioService>());
                container.RegisterInstance<ISingleDbAccess>(proxyFactory.ResolveProxy<ISingleDbAccess>());
                container.RegisterInstance<IBarcodePortal>(new BarcodePortal());
                container.RegisterInstance<Selvirio.Business.PrintService.IRemotePrintService>(proxyFactory.ResolveProxy<Selvirio.Business.PrintService.IRemotePrintService>());
                container.RegisterInstance<ICustomQueryService>(proxyFactory.ResolveProxy<ICustomQueryService>());

                // Published globally so forms and the static handlers reach the container through
                // Global.Instance.
                Global.Instance.ContainerAdapter = clientContainerAdapter;
                Global.Instance.UnityContainer = container;
                //远程调用异常处理
                serviceProxy.OnConnectError += SocketProxyOnConnectError;
                RemoteInvoke.Current.OnResponseException += OnResponseException;
                // Resolved once; the start and stop delegates both close over this same list.
                var devices = container.ResolveAll<IBarcodeDevice>();

                // Starts each device that supports the current OS platform against the shared
                // barcode portal. The first exception is logged and ends the loop with false, so
                // later devices are never started, and the caller then stops the whole list.
                var startDevice = new Selvirio.UI.Func<bool>(() =>
                {
                    var bp = container.Resolve<IBarcodePortal>();

                    foreach (var device in devices)
                    {
                        try
                        {
                            if (!device.SupportPlatform(Environment.OSVersion.Platform))
                                continue;

                            device.Initialize(bp);
                            bp.RegisterDevice(device);
                            device.Start();
                        }
                        catch (Exception e)
                        {
                            logger.Error(e);
                            return false;
                        }
                    }
                    return true;
                });

                // Stops every resolved device, whether or not it supports this platform or was
                // started.
                Selvirio.UI.Func<bool> stopDevice = () =>
                {
                    foreach (var device in devices)
                    {
                        device.Stop();
                    }
                    return true;
                };

                // SocketProxyOnConnectError casts UseOffline straight to bool, so this key must be
                // set before any connect error can occur.
                Global.Instance["ApplicationTitle"] = Constants.ApplicationTitle;
                Global.Instance["UseOffline"] = false;
                Global.Instance["ProgramType"] = ClientProgramType.ErpPocketPC;
                Global.Instance["Icon"] = Properties.Resources.MELNOMEX;

                IHelper helper = container.Resolve<IHelper>();
                // The resource culture follows the helper's culture before any form is shown.
                Selvirio.AppClient.Properties.Resources.Culture = helper.CurrentCultureInfo;

                if (!startDevice())
                {
                    stopDevice();
                    MessageBox.Show("扫描设备资源创建失败!");
                    return;
                }

                var localSources = container.ResolveAll<ILocalSource>();
                var localSourceManager = container.Resolve<ILoacalSourceManager>();
                // Each local source is initialized before the manager registers it.
                foreach (var ls in localSources)
                {
                    ls.InitSource();
                    localSourceManager.RegisterLocalSource(ls);
                }

                try
                {
                    var frm = new LoginForm();
                    // Any result but OK ends startup here; the finally block below still runs its
                    // logout check and device stop.
                    if (frm.ShowDialog() != DialogResult.OK)
                    {
                        stopDevice();
                        return;
                    }
                    frm.Dispose();


                    ISingleDbAccess ds = containerAdapter.Resolve<ISingleDbAccess>();
                    // Adapter rows of type 2 are read after login. Type.GetType with throwOnError
                    // true throws for any FFullTypeName that cannot be loaded, which ends in the
                    // outer catch; each loaded type is registered as a singleton named by its
                    // FRowID.
                    IList<IgnoreCaseHashtable> newAdapters = ds.ExecuteDbRecords("Select * From T_LoadAdapter Where FAdapterType=2");
                    foreach (var newAdapter in newAdapters)
                    {
                        Type clientClass = Type.GetType(newAdapter["FFullTypeName"].ToString(), true);
                        container.RegisterType(clientClass, LifetimePolicy.Singleton, newAdapter["FRowID"].ToString());
                    }
                    // Blocks until the main form closes.
                    System.Windows.Forms.Application.Run(new MainForm());
                }
                finally
                {

                    // A stored passport means a login happened, so the session is logged out; a
                    // logout failure is only logged so the devices still stop.
                    if (Global.Instance["Passport"] != null)
                    {
                        try
                        {
                            //尝试登出
                            container.Resolve<ISessionManager>().Logout(((Passport)Global.Instance["Passport"]).PassportId);
                        }
                        catch (Exception e)
                        {
                            logger.Error(e);
                        }
                    }

                    stopDevice();
                }
                // With MainForm cleared, SocketProxyOnConnectError no longer offers retries and
                // OnResponseException leaves tryAgain untouched.
                Global.Instance["MainForm"] = null;

            }
            catch (Exception e)
            {
                // Any startup or run failure is logged and shown; the finally then calls Dispose,
                // which ends the process.
                logger.Error(e);
                LtMessageBox.MessageError(e.Message);
            }
            finally
            {
                Dispose();
            }
        }

        /// <summary>
        /// In offline mode tryAgain keeps the value the caller passed. Otherwise a retry happens
        /// only while MainForm is set and the user answers yes to the prompt.
        /// </summary>
        private static void SocketProxyOnConnectError(Exception exception, ref bool tryAgain)
        {
            var useOffline = (bool)Global.Instance["UseOffline"];
            if (useOffline)
            {
                return;
            }

            tryAgain = Global.Instance["MainForm"] != null && LtMessageBox.MessageQuestion("连接到服务端时发生网络异常，是否重试？");
        }

        /// <summary>
        /// Logs and reports the error, then kills the process outright on Windows CE, and otherwise
        /// asks Windows Forms to exit.
        /// </summary>
        private void CurrentDomainUnhandledException(object sender, System.UnhandledExceptionEventArgs e)
        {
            logger.Error(e.ExceptionObject);
            if (e.ExceptionObject != null)
            {
                MessageBox.Show(string.Format("系统错误:{0},程序即将关闭!", ((Exception)e.ExceptionObject).Message));
            }
            if (Environment.OSVersion.Platform == PlatformID.WinCE)
            {
                Process.GetCurrentProcess().Kill();
            }
            System.Windows.Forms.Application.Exit();
        }

        /// <summary>
        /// Acts only while MainForm is set. An InvalidSessionException with a stored passport
        /// triggers a silent re-login with the passport's AuthInfo, which replaces Passport and
        /// Session and retries; if that login throws, the login dialog's result decides the retry.
        /// Any other exception sets tryAgain to false, and an InvalidSessionException without a
        /// passport leaves it unchanged.
        /// </summary>
        private static void OnResponseException(Exception exception, ref bool tryAgain)
        {
            if (Global.Instance["MainForm"] != null)
            {
                if (exception is InvalidSessionException)
                {
                    // 在主窗口中的请求
                    if (Global.Instance.ContainsKey("Passport"))
                    {
                        var passport = (Passport)Global.Instance["Passport"];

                        ISessionManager sessionManager = Global.Instance.ContainerAdapter.Resolve<ISessionManager>();
                        //如果会话失效
                        try
                        {
                            //尝试重新登录
                            AuthenticationInfo authInfo = passport.AuthInfo;
                            Passport newPassport = sessionManager.Login(authInfo);
                            Global.Instance["Passport"] = newPassport;
                            Global.Instance["Session"] = newPassport.Session;
                            tryAgain = true;
                        }
                        catch (Exception)
                        {
                            //重新登录失败则弹窗让登录
                            tryAgain = (new LoginForm()).ShowDialog() == DialogResult.OK;
                        }
                    }
                }
                else
                {
                    tryAgain = false;
                }
            }
        }

        /// <summary>
        /// NUnit calls this after each test, and Dispose calls it too, so either path can dispose
        /// the container.
        /// </summary>
        [TearDown]
        public void Stop()
        {
            this.container.Dispose();
        }

        /// <summary>
        /// Set once the first Dispose begins and never reset.
        /// </summary>
        private bool isDisposing;

        public void Dispose()
        {
            try
            {
                //防止重复执行Dispose
                if (!isDisposing)
                {
                    // Checked again under the lock so that concurrent callers run Stop at most
                    // once.
                    lock (this)
                    {
                        if (!isDisposing)
                        {
                            isDisposing = true;
                            this.Stop();
                        }
                    }
                }
            }
            finally
            {
                // Runs even if Stop throws: Windows CE processes are killed outright, and on other
                // platforms the application is asked to exit.
                if (Environment.OSVersion.Platform == PlatformID.WinCE)
                {
                    Process.GetCurrentProcess().Kill();
                }
                System.Windows.Forms.Application.Exit();
            }
        }
    }
}
