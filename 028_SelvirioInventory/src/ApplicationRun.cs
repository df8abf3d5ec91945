/*
 * Boots the inventory client from inside an NUnit run. SetUp configures logging, registers data
 * access, ERP proxies and the barcode portal, loads two Unity XML files into the container,
 * publishes the container and adapter on Global, wraps the offline SQLite file in a single
 * database access object, and then starts the barcode devices. Test shows the main form. TearDown
 * stops the devices and disposes the container.
 */
using System;
using System.Xml;
using System.IO;
using Furious;
using Furious.Unity;
using NUnit.Framework;
using System.Windows.Forms;
using Furious.Common;
using Furious.Unity.Configuration;
using Furious.Data;
using Furious.Authentication;
using Selvirio.AsGoodAsItGets;
using Selvirio.Device;
using log4net;
using log4net.Config;
using Selvirio.K3ErpBusiness;

namespace Selvirio.Inventory
{
    [TestFixture]
    public class ApplicationRun
    {
        /// <summary>
        /// One container per fixture instance, shared by SetUp, Test and TearDown. TearDown
        /// disposes it through Global.Instance.
        /// </summary>
        private readonly IUnityContainer container = new UnityContainer();
        readonly ILog logger = LogManager.GetLogger(typeof(ApplicationRun));

        /// <summary>
        /// Tries the name as given first, which is resolved against the process working directory
        /// unless absolute, then under Global.CurrentDirectory. For example, "Logger.config"
        /// missing from the working directory but present in Global.CurrentDirectory returns the
        /// combined path. If neither exists it throws, which aborts SetUp.
        /// </summary>
        static string GetFullFileName(string fileName)
        {
            if (!File.Exists(fileName))
            {
                if (!File.Exists(Path.Combine(Global.CurrentDirectory, fileName)))
                    throw new FuriousException("Can't Found file '{0}'!",
                        Path.Combine(Global.CurrentDirectory, fileName));

                return Path.Combine(Global.CurrentDirectory, fileName);
            }

            return fileName;
        }

        private void ConfigurationXmlFile(string fileName, string containerKey)
        {
            var xmlDocument = new XmlDocument();
            xmlDocument.Load(GetFullFileName(fileName));

            // Takes the first unity element found anywhere in the document.
            var xmlNode = xmlDocument.SelectSingleNode("//unity");
            var unityConfiguraton = new UnityConfiguration();
            unityConfiguraton.Load((XmlElement)xmlNode);
            unityConfiguraton.Configuration(container, containerKey);
        }

        [SetUp]
        public void SetUp()
        {
            //配置日志记录器
            XmlConfigurator.Configure(new FileInfo(GetFullFileName("Logger.config")));

            //... DbAccess，Sqlite DbFactory
            container.RegisterType<IDbAccess, DbAccess>()
                .RegisterType<IDbFactory, SqliteDbFactory>();

            // Registered as instances, so every resolve returns these same proxy objects.
            container.RegisterInstance<IK3Business>(new K3ErpBusiness.Proxy.K3Business())
                .RegisterInstance<IInventory>(new K3ErpBusiness.Proxy.Inventory());

            //... BarcodePortal
            container.RegisterInstance<IBarcodePortal>(new BarcodePortal());

            //Selvirio.AsGoodAsItGets
            SerializationTypeBuilder.Instance.CreateSerializationTypes();

            //配置UnityContainer...
            ConfigurationXmlFile("Inventory.config", "Inventory");
            // Both files are loaded before IContainerAdapter and the barcode devices are resolved
            // below.
            ConfigurationXmlFile("Device.config", "Device");

            //创建container适配器
            var adapter = container.Resolve<IContainerAdapter>();
            // DownLoadForm resolves the ERP adapter, which has no client class: a remote proxy of it (sent, as the
            // 029 client proxies send theirs, through the container's IServicePortal).
            container.RegisterInstance(new Furious.Proxys.ProxyFactory(null, adapter).ResolveProxy<Selvirio.Business.IErpAdapter>());

            //为Global容器赋值
            Global.Instance.UnityContainer = container;
            // The container is kept in Global as well; TearDown disposes it through
            // Global.Instance.
            Global.Instance.ContainerAdapter = adapter;

            //程序运行环境...
            Global.Instance["ProgramType"] = ClientProgramType.InventoryClient;

            //创建单个的DbAccess，作为主要数据库访问接口
            var singleDbAccess = new SingleDbAccess(
                string.Format("Data Source={0}", GetFullFileName("OfflineData.db")),
                adapter.Resolve<IDbAccess>());

            // Wraps the adapter-resolved IDbAccess with a connection string for OfflineData.db. A
            // missing database file throws before this registration.
            container.RegisterInstance(typeof(ISingleDbAccess), singleDbAccess);

            #region 初始化现场中所有设备

            var allBarcodeDevice = container.ResolveAll<IBarcodeDevice>();
            //初始化设备代理
            var barcodeProxy = container.Resolve<IBarcodePortal>();
            // For each device the order is platform check, Initialize with the portal,
            // RegisterDevice, then Start. If Start throws, the device stays registered but is not
            // running.
            foreach (var barcodeDevice in allBarcodeDevice)
            {
                // A failing device is logged and skipped, so the remaining devices still start.
                try
                {
                    //判断该设备是否支持当前系统平台
                    if (!barcodeDevice.SupportPlatform(System.Environment.OSVersion.Platform))
                        continue;

                    barcodeDevice.Initialize(barcodeProxy);
                    barcodeProxy.RegisterDevice(barcodeDevice);
                    barcodeDevice.Start();
                }
                catch (Exception ex)
                {
                    logger.Error(ex);
                }
            }

            #endregion
        }

        /// <summary>
        /// Application.Run blocks until MainForm closes, so TearDown runs only after the window is
        /// closed.
        /// </summary>
        [Test,MTAThread]
        public void Test()
        {
            System.Windows.Forms.Application.Run(new MainForm());
        }

        [TearDown]
        public void TearDown()
        {
            //释放该现场中存在的所有设备
            var allBarcodeDevice = container.ResolveAll<IBarcodeDevice>();
            // Stop is called on every device the container returns, without the platform check
            // SetUp applied.
            foreach (var barcodeDevice in allBarcodeDevice)
            {
                barcodeDevice.Stop();
            }
            Global.Instance.UnityContainer.Dispose();
        }
    }
}
