using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using System.Xml;
using Furious;
using Furious.Authentication;
using Furious.Common;
using Furious.Communication;
using Furious.Data;
using NUnit.Framework;
using Selvirio.Business;

namespace Selvirio.AppServer.Tests
{
    /// <summary>
    /// The application server as Program.Main runs it in console mode (ApplicationRun.Start with the shipped
    /// Core/Communication/ErpLink.config beside Furious.Core), called by a client as 001 calls it
    /// (SocketProxy + RemoteInvoke). The business database is SQLite in a temp folder (|DataDirectory|),
    /// made from 023's Schema/Selvirio.sqlite.sql; no License.licx, so the no-licence rules apply.
    /// </summary>
    [TestFixture, NonParallelizable]
    public class AppServerJobTests
    {
        private string folder;
        private ApplicationRun run;
        private SocketProxy proxy;

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>Sets a port of a shipped file beside the server to one this test may use.</summary>
        private static void SetPort(string file, string xpath, string attribute, int port)
        {
            string path = Path.Combine(Global.CurrentDirectory, file);
            var document = new XmlDocument();
            document.Load(path);
            ((XmlElement)document.SelectSingleNode(xpath)).SetAttribute(attribute, port.ToString());
            document.Save(path);
        }

        [SetUp]
        public void Start()
        {
            folder = Path.Combine(Path.GetTempPath(), "appserver-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            AppDomain.CurrentDomain.SetData("DataDirectory", folder);
            var db = new SingleDbAccess("Data Source=" + Path.Combine(folder, "Selvirio.db3") + ";BinaryGUID=False;", new DbAccess(new SqliteDbFactory()));
            db.ExecuteNonQuery(File.ReadAllText(Path.Combine(Global.CurrentDirectory, "Schema", "Selvirio.sqlite.sql")));
            Guid instance = Guid.NewGuid();
            db.ExecuteNonQuery("Insert Into T_ErpInstance (FRowID, FNumber) Values (@id, 'A01')", new IgnoreCaseHashtable { { "@id", instance.ToString() } });
            db.ExecuteNonQuery("Insert Into T_User (FRowID, FInstanceID, FName) Values (@id, @instance, 'admin')",
                new IgnoreCaseHashtable { { "@id", Guid.NewGuid().ToString() }, { "@instance", instance.ToString() } });

            int port = FreePort();
            SetPort("Communication.config", "//param[@name='port']", "value", port);
            SetPort("AutoUpdate.xml", "/AutoUpdate/ServerSetting", "port", FreePort());

            run = new ApplicationRun();
            run.Start();

            IContainerAdapter adapter = Global.Instance.ContainerAdapter;
            proxy = new SocketProxy(adapter.Resolve<IStreamUtility>(), "127.0.0.1", port);
            RemoteInvoke.Initialize(proxy, adapter);
        }

        [TearDown]
        public void Stop()
        {
            proxy.Stop();
            run.Dispose();
            Global.Instance.ContainerAdapter.CleanAll();
            GC.Collect();
            GC.WaitForPendingFinalizers();
            Directory.Delete(folder, true);
        }

        private static object Call<T>(string method, params object[] arguments)
        {
            var call = Task.Run(() => RemoteInvoke.Current.Invoke(null, typeof(T).GetMethod(method), arguments));
            Assert.That(call.Wait(TimeSpan.FromSeconds(30)), Is.True, "no response within 30 s");
            return call.Result;
        }

        private static Exception CallError<T>(string method, params object[] arguments)
        {
            return Assert.Throws<AggregateException>(() => Call<T>(method, arguments)).InnerException;
        }

        private static SelvirioAuthInfo User(string userId)
        {
            return new SelvirioAuthInfo { UserId = userId, ErpAccountNumber = "A01", LoginType = (int)LoginType.Normal };
        }

        [Test, Timeout(120000)]
        public void UserLogsInAndWithoutLicenceOnlyOneSessionIsAllowed()
        {
            var passport = (Passport)Call<ISessionManager>("Login", User("admin"));
            Assert.That(((SelvirioAuthInfo)passport.AuthInfo).UserId, Is.EqualTo("admin"));
            Assert.That(Call<ISessionManager>("IsOnline", passport.Session.SessionId), Is.True);

            var refused = CallError<ISessionManager>("Login", User("admin"));
            Assert.That(refused, Is.InstanceOf<FuriousException>());
            Assert.That(refused.Message, Does.Contain("授权"), "the no-licence connection limit");

            Call<ISessionManager>("Logout", passport.PassportId);
            Assert.That(Call<ISessionManager>("Login", User("admin")), Is.InstanceOf<Passport>());
        }

        [Test, Timeout(120000)]
        public void UserUnknownToTheAccountIsRefused()
        {
            var refused = CallError<ISessionManager>("Login", User("guest"));
            Assert.That(refused, Is.InstanceOf<FuriousException>());
            Assert.That(refused.Message, Does.Contain("guest"));

            refused = CallError<ISessionManager>("Login", new SelvirioAuthInfo { UserId = "admin", ErpAccountNumber = "B02" });
            Assert.That(refused.Message, Does.Contain("B02"));
        }
    }
}
