using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using LabelCloud.Business.AppPlugs;
using LabelCloud.Business.Authentication;
using LabelCloud.Business.Messages;
using LabelCloud.Server;
using LabelCloud.WPFUI;
using NUnit.Framework;
using Selvirio.Authentication;
using Selvirio.Business;
using Selvirio.Common;
using Selvirio.Communication;
using Selvirio.Cryptography;
using Selvirio.Data;
using Unity;

namespace Selvirio.UI.Tests
{
    /// <summary>
    /// The LabelCloud client's sign-in (014 LoginWindow) and the steps of its start after it (Program.Main: module notices,
    /// the plug-in install — ClientUpdate's common components, which LabelCloudUpdate.exe puts in place, then each active
    /// app's files —, texts, mails), against the server stand-in's services in this process. The client keeps its plug-ins in
    /// the machine's data folder (Global.CurrentPlugsDir), its downloads and language file in the user's (XDG_DATA_HOME, a
    /// temp folder here).
    /// </summary>
    [TestFixture, NonParallelizable]
    public class LabelCloudClientStartTests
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
            // LoginWindow's sign-in in the language it offers; the server then runs the client's calls in its session.
            string lang = Global.Instance.Container.Resolve<ILangService>("LocalObj").GetSuportLanguages().Keys.First();
            Global.Instance["Lang"] = lang;
            Global.Instance["Passport"] = Server<ISessionManager>().Login("Client", "admin@demo", "secret", lang);
            // The client's request context on this thread.
            LabelScreensTests.ServeThisThread();
        }

        private static T Server<T>() { return Global.Instance.Container.Resolve<T>("ServerObj"); }

        [TearDown]
        public void StopServer()
        {
            string plugins = Global.CurrentPlugsDir;
            LabelScreensTests.StopLabelCloudServer(server, folder, Domain);
            Directory.Delete(Path.GetDirectoryName(plugins), true);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", userDataHome);
            Global.Instance.Properties.Remove("Lang");
        }

        [Test, Timeout(60000)]
        public void ThePassportNamesTheDomainAndHoldsThePasswordTheLoginWindowRemembers()
        {
            var passport = (Passport)Global.Instance["Passport"];

            Assert.That(passport.Properties.GetString("DomainName"), Is.EqualTo("Demo"));
            // At the next start LoginWindow decodes the remembered RsaPassword with the key the domain service gives.
            var key = Server<IDomainService>().GetRsaPrivateKey("admin@demo");
            Assert.That(RsaVerifyHelper.Decode(key, passport.Properties.GetString("RsaPassword")), Is.EqualTo("secret"));
        }

        [Test, Timeout(60000)]
        public void AWrongPasswordIsAnsweredWithTheTextTheLoginWindowClearsThePasswordFor()
        {
            var error = Assert.Throws<SelvirioException>(() => Server<ISessionManager>().Login("Client", "admin@demo", "wrong", "zh-CN"));
            Assert.That(error.Message, Is.EqualTo(Global.GetLangAtClient("Global_Service_DomainLoginPasswordError")));
        }

        [Test, Timeout(60000)]
        public void TextsAfterSignInInTheLanguageTheLoginWindowOffersAreTexts()
        {
            Assert.That(Global.GetLangAtClient("Global_LoginForm_lbLocalLang"), Is.EqualTo("Language"));
        }

        [Test, Timeout(60000)]
        public void AModuleOfTheDomainReadsAsTheStartReadsIt()
        {
            var moduleId = Guid.NewGuid();
            Global.Instance.Container.Resolve<MongoAccessBase>().SaveDocument(Domain, "Modules", new IgnoreCaseHashtable { { "_id", "printLabelModule" },
                { "FModuleId", moduleId }, { "FModuleKey", "printLabelModule" }, { "FCaption", "{\"zh-CN\":\"Labels\"}" },
                { "FExpDate", DateTime.Today.AddDays(40) }, { "FAuthExpDate", DateTime.Today.AddDays(20) } });

            var module = Server<IModulePortal>().GetModuleInfos(Domain, new IgnoreCaseHashtable()).Rows.Cast<DataRow>().Single();
            Assert.That(module.Field<Guid>("FModuleId"), Is.EqualTo(moduleId));
            Assert.That(module.Field<DateTime>("FAuthExpDate"), Is.EqualTo(DateTime.Today.AddDays(20)));
        }

        [Test, Timeout(60000)]
        public void AnAppsFilesReachTheClientWhenTheDomainHasNoSharedComponent()
        {
            Server<IAppServicePortal>().SaveFileData(Domain, Instance, "appInfo.xml", Encoding.UTF8.GetBytes("<appInfo />"));

            // Program.InitAppPlugs: the shared components, then each app's files.
            ClientUpdate.DownloadAppPlugCommonFiles();
            ClientUpdate.DownloadAppPlugFiles(Domain, Instance);
            Assert.That(File.Exists(Path.Combine(Global.CurrentPlugsDir, Instance, "appInfo.xml")), Is.True);
        }

        [Test, Timeout(60000)]
        public void TheStartListsTheUsersMailsAndTheMailButtonMarksOneRead()
        {
            var mailBox = Server<IMailBox>();
            mailBox.PostMail(Domain, "admin@demo", Domain, "功能新增通知", "Admin 新增了 Labels 功能");

            // MessageController.LoadDefaultMessage, then the main window's button of the mail.
            var mail = new MessageState(mailBox.GetTopMails(Domain, "admin@demo", 10).Single());
            Assert.That(mail.CurrentInfo.GetString("FTitle"), Is.EqualTo("功能新增通知"));
            MessageButtonCommand.Instance.Execute(mail);
            Assert.That(new MessageState(mailBox.GetTopMails(Domain, "admin@demo", 10).Single()).IsReaded, Is.True);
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
