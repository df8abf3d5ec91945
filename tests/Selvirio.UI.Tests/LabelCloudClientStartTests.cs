using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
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
    /// the apps' files, texts, mails), against the server stand-in's services in this process. The client's user data (its
    /// language file) go to a temp folder (XDG_DATA_HOME).
    /// </summary>
    [TestFixture, NonParallelizable]
    public class LabelCloudClientStartTests
    {
        private const string Domain = "90000034";
        private const string Instance = "lang-1";
        private readonly string folder = Path.Combine(Path.GetTempPath(), "lcstart-" + Guid.NewGuid().ToString("N"));
        private string userDataHome;
        private ServerHost server;

        private static T Server<T>() { return Global.Instance.Container.Resolve<T>("ServerObj"); }

        [SetUp]
        public void StartServer()
        {
            userDataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(folder, "user"));
            server = LabelScreensTests.StartLabelCloudServer(folder);
            server.Data.Db.ExecuteNonQuery("insert into t_domains (FNumber, FName) values (@d, 'Demo');" +
                "insert into t_users (FUserId, FDomainNumber, FUserName, FPassword, FIsAdmin) values ('admin@demo', @d, 'Admin', 'secret', 1);" +
                "insert into t_appinstances (FInstanceKey, FDomainNumber, FAppKey, FVersion) values (@i, @d, 'LangApp', '1.0')",
                new IgnoreCaseHashtable { { "@d", Domain }, { "@i", Instance } });
            var link = new ConnectionStatusNotify();
            link.Connected();
            Global.Instance.Container.RegisterInstance<IConnectionStatusNotify>(link);
        }

        [TearDown]
        public void StopServer()
        {
            string plugins = Global.Instance.ContainsKey("Passport") ? Path.GetDirectoryName(Global.CurrentPlugsDir) : null;
            LabelScreensTests.StopLabelCloudServer(server, folder, Domain);
            if (plugins != null)
                Directory.Delete(plugins, true);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", userDataHome);
            Global.Instance.Properties.Remove("Lang");
        }

        /// <summary>LoginWindow's sign-in in the language it chose; the server then runs the client's calls in its session.</summary>
        private static Passport SignIn(string lang = "zh-CN")
        {
            Global.Instance["Lang"] = lang;
            var passport = Server<ISessionManager>().Login("Client", "admin@demo", "secret", lang);
            Global.Instance["Passport"] = passport;
            LabelScreensTests.ServeThisThread();
            return passport;
        }

        [Test, Timeout(60000)]
        public void ThePassportNamesTheDomainAndHoldsThePasswordTheLoginWindowRemembers()
        {
            var passport = SignIn();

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
            SignIn(Global.Instance.Container.Resolve<ILangService>("LocalObj").GetSuportLanguages().Keys.First());

            Assert.That(Global.GetLangAtClient("Global_LoginForm_lbLocalLang"), Is.EqualTo("Language"));
        }

        [Test, Timeout(60000)]
        public void AModuleOfTheDomainReadsAsTheStartReadsIt()
        {
            var moduleId = Guid.NewGuid();
            Global.Instance.Container.Resolve<MongoAccessBase>().SaveDocument(Domain, "Modules", new IgnoreCaseHashtable { { "_id", "printLabelModule" },
                { "FModuleId", moduleId }, { "FModuleKey", "printLabelModule" }, { "FCaption", "{\"zh-CN\":\"Labels\"}" },
                { "FExpDate", DateTime.Today.AddDays(40) }, { "FAuthExpDate", DateTime.Today.AddDays(20) } });
            SignIn();

            var module = Server<IModulePortal>().GetModuleInfos(Domain, new IgnoreCaseHashtable()).Rows.Cast<DataRow>().Single();
            Assert.That(module.Field<Guid>("FModuleId"), Is.EqualTo(moduleId));
            Assert.That(module.Field<DateTime>("FAuthExpDate"), Is.EqualTo(DateTime.Today.AddDays(20)));
        }

        [Test, Timeout(60000)]
        public void AnAppsFilesReachTheClientWhenTheDomainHasNoSharedComponent()
        {
            Server<IAppServicePortal>().SaveFileData(Domain, Instance, "appInfo.xml", Encoding.UTF8.GetBytes("<appInfo />"));
            SignIn();

            // Program.InitAppPlugs: the shared components, then each app's files.
            ClientUpdate.DownloadAppPlugCommonFiles();
            ClientUpdate.DownloadAppPlugFiles(Domain, Instance);
            Assert.That(File.Exists(Path.Combine(Global.CurrentPlugsDir, Instance, "appInfo.xml")), Is.True);
        }

        [Test, Timeout(60000)]
        public void TheStartListsTheUsersMailsAndTheMailButtonMarksOneRead()
        {
            SignIn();
            var mailBox = Server<IMailBox>();
            mailBox.PostMail(Domain, "admin@demo", Domain, "功能新增通知", "Admin 新增了 Labels 功能");

            // MessageController.LoadDefaultMessage, then the main window's button of the mail.
            var mail = new MessageState(mailBox.GetTopMails(Domain, "admin@demo", 10).Single());
            Assert.That(mail.CurrentInfo.GetString("FTitle"), Is.EqualTo("功能新增通知"));
            MessageButtonCommand.Instance.Execute(mail);
            Assert.That(new MessageState(mailBox.GetTopMails(Domain, "admin@demo", 10).Single()).IsReaded, Is.True);
        }
    }
}
