using System;
using System.IO;
using System.Threading;
using LabelCloud.Business.AppPlugs;
using LabelCloud.Server;
using NUnit.Framework;
using Selvirio.Authentication;
using Selvirio.Common;
using Selvirio.Communication;

namespace Selvirio.UI.Tests
{
    /// <summary>
    /// The LabelCloud client's plug-in install at its start (014 Program.InitAppPlugs: ClientUpdate's common components, which
    /// LabelCloudUpdate.exe puts in place, then each active app's files), against the server stand-in's services in this
    /// process. The client keeps its plug-ins in the machine's data folder (Global.CurrentPlugsDir), its downloads in the
    /// user's (XDG_DATA_HOME, a temp folder here).
    /// </summary>
    [TestFixture, NonParallelizable]
    public class PluginInstallTests
    {
        private const string Domain = "90000028";
        private const string Instance = "k3w-1";
        private readonly string folder = Path.Combine(Path.GetTempPath(), "plugins-" + Guid.NewGuid().ToString("N"));
        private string userDataHome;
        private ServerHost server;

        [SetUp]
        public void StartServerAndSignIn()
        {
            userDataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(folder, "user"));
            server = LabelScreensTests.StartLabelCloudServer(folder);
            server.Data.Db.ExecuteNonQuery("insert into t_domains (FNumber, FName) values (@d, 'Demo');" +
                "insert into t_users (FUserId, FDomainNumber, FUserName, FPassword, FIsAdmin) values ('admin@demo', @d, 'Admin', 'secret', 1);" +
                "insert into t_appinstances (FInstanceKey, FDomainNumber, FAppKey, FVersion) values (@i, @d, 'K3WiseApp', '1.0')",
                new IgnoreCaseHashtable { { "@d", Domain }, { "@i", Instance } });
            var link = new ConnectionStatusNotify();
            link.Connected();
            Global.Instance.Container.RegisterInstance<IConnectionStatusNotify>(link);
            Global.Instance["Passport"] = Global.Instance.Container.Resolve<ISessionManager>("ServerObj").Login("Client", "admin@demo", "secret", "zh-CN");
            // The server runs the client's calls in its session (the client's request context on this thread).
            LabelScreensTests.ServeThisThread();
        }

        [TearDown]
        public void StopServer()
        {
            string plugins = Global.CurrentPlugsDir;
            LabelScreensTests.StopLabelCloudServer(server, folder, Domain);
            Directory.Delete(Path.GetDirectoryName(plugins), true);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", userDataHome);
        }

        /// <summary>
        /// The Kingdee apps' common component where the server keeps a domain's desktop components and the K3 Wise app's
        /// assembly published as its instance's file reach the client; the app's label screen type then resolves.
        /// </summary>
        [Test, Timeout(120000)]
        public void AppAssemblyPublishedAtTheServerReachesTheClientAndItsLabelScreenResolves()
        {
            PublishCommonComponent();
            string app = Path.Combine(Global.CurrentDirectory, "..", "..", "..", "..", "009_SelvirioLabelCloudAppK3WiseApp", "bin", "Debug", "Selvirio.LabelCloudApp.K3WiseApp.dll");
            Global.Instance.Container.Resolve<IAppServicePortal>("ServerObj").SaveFileData(Domain, Instance, "Selvirio.LabelCloudApp.K3WiseApp.dll", File.ReadAllBytes(app));

            ClientUpdate.DownloadAppPlugCommonFiles();
            ClientUpdate.DownloadAppPlugFiles(Domain, Instance);

            Assert.That(File.Exists(Path.Combine(Global.CurrentPlugsDir, "Selvirio.LabelCloudApp.KingdeeCommon.dll")), Is.True);
            var screen = Global.GetAssemblyType("Selvirio.LabelCloudApp.K3WiseApp.K3wMakingLabelControl, Selvirio.LabelCloudApp.K3WiseApp");
            Assert.That(screen, Is.Not.Null);
            Assert.That(screen.IsSubclassOf(typeof(MdiChildControl)), Is.True);
            Assert.That(screen.Assembly.Location, Is.EqualTo(Path.Combine(Global.CurrentPlugsDir, Instance, "Selvirio.LabelCloudApp.K3WiseApp.dll")));
        }

        /// <summary>A second start finds the desktop component where the first put it (the bin path) and downloads nothing.</summary>
        [Test, Timeout(120000)]
        public void SecondStartDownloadsNoDesktopComponent()
        {
            PublishCommonComponent();
            ClientUpdate.DownloadAppPlugCommonFiles();
            string installed = Path.Combine(Global.CurrentPlugsDir, "Selvirio.LabelCloudApp.KingdeeCommon.dll");
            var firstInstall = new DateTime(2020, 1, 1);
            File.SetLastWriteTime(installed, firstInstall);

            ClientUpdate.DownloadAppPlugCommonFiles();

            Assert.That(File.GetLastWriteTime(installed), Is.EqualTo(firstInstall));
        }

        /// <summary>
        /// The client's own files the server publishes (its AutoUpdate.config, here beside the client) reach the program folder:
        /// ClientUpdate.Start, as the login window calls it, downloads them and LabelCloudUpdate.exe puts them in place.
        /// </summary>
        [Test, Timeout(120000)]
        public void ProgramUpdatePutsTheClientsFilesInTheProgramFolder()
        {
            string name = "update-" + Guid.NewGuid().ToString("N") + ".txt";
            string published = Path.Combine(Global.CurrentDirectory, "UpdateFiles", "AppClient");
            string config = Path.Combine(Global.CurrentDirectory, "AutoUpdate.config");
            string installed = Path.Combine(Global.CurrentDirectory, name);
            string download = Path.Combine(folder, "user", "LabelCloud", "UpdateFiles", "AppClient");
            Directory.CreateDirectory(published);
            File.WriteAllText(Path.Combine(published, name), "new");
            File.WriteAllText(config, "<updates><update key=\"AppClient\" path=\"UpdateFiles/AppClient\"><file name=\"" + name + "\" /></update></updates>");
            try
            {
                ClientUpdate.Start();
                for (int i = 0; i < 300 && !(File.Exists(installed) && !Directory.Exists(download)); i++) Thread.Sleep(100);

                Assert.That(File.ReadAllText(installed), Is.EqualTo("new"));
            }
            finally
            {
                File.Delete(config);
                Directory.Delete(Path.Combine(Global.CurrentDirectory, "UpdateFiles"), true);
                File.Delete(installed);
            }
        }

        /// <summary>The Kingdee apps' common component where the server keeps a domain's desktop components.</summary>
        private static void PublishCommonComponent()
        {
            string common = Path.Combine(Global.CurrentDirectory, "Domains", Domain, "Plugins", "Common", "Desktop");
            Directory.CreateDirectory(common);
            File.Copy(Path.Combine(Global.CurrentDirectory, "Selvirio.LabelCloudApp.KingdeeCommon.dll"), Path.Combine(common, "Selvirio.LabelCloudApp.KingdeeCommon.dll"));
        }
    }
}
