using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Furious;
using Furious.Authentication;
using Furious.Common;
using Furious.Data;
using Furious.Proxys;
using Furious.Unity.Configuration;
using log4net;
using log4net.Config;
using Selvirio.AsGoodAsItGets;
using Selvirio.Business;
using IUnityContainer = Furious.Unity.IUnityContainer;
using UnityContainer = Furious.Unity.UnityContainer;

namespace Selvirio.UI
{
    /// <summary>
    /// The start of the desktop programs (the desktop client of AppClient/MainForm, 024's dev shell), as 001's
    /// and 028's ApplicationRun start theirs: log4net from Logger.config, the Furious container from the
    /// program's config beside the exe (the link to the application server: SocketProxy and ProxyFactory, and
    /// the functions its menu resolves by key), remote proxies of the server's services the windows resolve,
    /// the program's sign-in, then its main window until it closes; the session is logged out at the end.
    /// </summary>
    public abstract class DesktopApplicationRun
    {
        protected readonly IUnityContainer Container = new UnityContainer();
        private readonly ILog logger = LogManager.GetLogger(typeof(DesktopApplicationRun));

        /// <summary>
        /// As given (working directory), else under Global.CurrentDirectory (beside the program).
        /// </summary>
        private static string GetFullFileName(string fileName)
        {
            if (File.Exists(fileName))
            {
                return fileName;
            }
            string path = Path.Combine(Global.CurrentDirectory, fileName);
            if (!File.Exists(path))
            {
                throw new FuriousException("Can't Found file '{0}'!", path);
            }
            return path;
        }

        /// <summary>
        /// Signs in; false when the user gives up (the program then ends).
        /// </summary>
        protected abstract bool SignIn();

        /// <summary>
        /// The main window, created after the sign-in.
        /// </summary>
        protected abstract Form CreateMainForm();

        /// <summary>
        /// Runs the program: configFile's &lt;unity&gt; container named containerKey is read into the container.
        /// </summary>
        public void Start(string configFile, string containerKey, ClientProgramType programType)
        {
            try
            {
                XmlConfigurator.Configure(new FileInfo(GetFullFileName("Logger.config")));
                var document = new XmlDocument();
                document.Load(GetFullFileName(configFile));
                var configuration = new UnityConfiguration();
                configuration.Load((XmlElement)document.SelectSingleNode("//unity"));
                configuration.Configuration(Container, containerKey);

                SerializationTypeBuilder.Instance.CreateSerializationTypes();

                var adapter = Container.Resolve<IContainerAdapter>();
                // The services the sign-in and the windows resolve have no client class: remote proxies.
                var proxyFactory = adapter.Resolve<IProxyFactory>();
                Container.RegisterInstance(proxyFactory.ResolveProxy<ISessionManager>())
                    .RegisterInstance(proxyFactory.ResolveProxy<IErpAdapter>())
                    .RegisterInstance(proxyFactory.ResolveProxy<ISelvirioService>())
                    .RegisterInstance(proxyFactory.ResolveProxy<ISingleDbAccess>());
                Global.Instance.ContainerAdapter = adapter;
                Global.Instance.UnityContainer = Container;
                Global.Instance["ApplicationTitle"] = Selvirio.Common.Constants.ApplicationTitle;
                Global.Instance["ProgramType"] = programType;

                if (!SignIn())
                {
                    return;
                }
                System.Windows.Forms.Application.Run(CreateMainForm());
            }
            catch (Exception e)
            {
                logger.Error(e);
                LtMessageBox.MessageError(e.Message);
            }
            finally
            {
                if (Global.Instance["Passport"] != null)
                {
                    try
                    {
                        Container.Resolve<ISessionManager>().Logout(((Passport)Global.Instance["Passport"]).PassportId);
                    }
                    catch (Exception e)
                    {
                        logger.Error(e);
                    }
                }
                Container.Dispose();
            }
        }
    }
}
