/*
 * Each test gets a fresh setup. It makes a temp folder used as DataDirectory, builds a SQLite
 * database with account A01 and the users admin and clerk, and starts the ERP server holding only
 * admin. It then writes free ports into the shared configs in the test directory, starts the
 * application server in this process, and connects a SocketProxy through RemoteInvoke. Tests call
 * ISessionManager methods by name through Call, and CallError returns the error the client
 * receives. TearDown undoes these steps in reverse.
 */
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
using Selvirio.Tests;
using Selvirio.AppClient.Tests;
using Selvirio.Business;

namespace Selvirio.AppServer.Tests
{
    /// <summary>
    /// The application server as Program.Main runs it in console mode (ApplicationRun.Start with the shipped
    /// Core/Communication/ErpLink.config beside Furious.Core), called by a client as 001 calls it
    /// (SocketProxy + RemoteInvoke). The business database is SQLite in a temp folder (|DataDirectory|),
    /// made from 023's Schema/Selvirio.sqlite.sql; no License.licx, so the no-licence rules apply. The ERP adapter
    /// server (032) runs as a process; its ERP stand-in holds account A01 and its user admin (password "secret").
    /// </summary>
    [TestFixture, NonParallelizable]
    public class AppServerJobTests
    {
        private string folder;
        private ApplicationRun run;
        private SocketProxy proxy;
        private ServerProcess erpService;

        [SetUp]
        public void Start()
        {
            folder = Path.Combine(Path.GetTempPath(), "appserver-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // |DataDirectory| in connection strings resolves to this folder.
            AppDomain.CurrentDomain.SetData("DataDirectory", folder);
            var db = new SingleDbAccess("Data Source=" + Path.Combine(folder, "Selvirio.db3") + ";BinaryGUID=False;", new DbAccess(new SqliteDbFactory()));
            db.ExecuteNonQuery(File.ReadAllText(Path.Combine(Global.CurrentDirectory, "Schema", "Selvirio.sqlite.sql")));
            Guid instance = Guid.NewGuid();
            db.ExecuteNonQuery("Insert Into T_ErpInstance (FRowID, FNumber) Values (@id, 'A01')", new IgnoreCaseHashtable { { "@id", instance.ToString() } });
            db.ExecuteNonQuery("Insert Into T_User (FRowID, FInstanceID, FName) Values (@id, @instance, 'admin')",
                new IgnoreCaseHashtable { { "@id", Guid.NewGuid().ToString() }, { "@instance", instance.ToString() } });
            // clerk exists in the business database but not in the ERP server's users, so logging
            // in as clerk reaches the ERP refusal rather than the unknown-user one.
            db.ExecuteNonQuery("Insert Into T_User (FRowID, FInstanceID, FName) Values (@id, @instance, 'clerk')",
                new IgnoreCaseHashtable { { "@id", Guid.NewGuid().ToString() }, { "@instance", instance.ToString() } });

            erpService = new ServerProcess("032_SelvirioErpService", "Selvirio.ErpService.exe");
            // The database is copied before the ERP server starts, so it runs with the same rows.
            File.Copy(Path.Combine(folder, "Selvirio.db3"), Path.Combine(erpService.Folder, "Selvirio.db3"));
            erpService.AddSetting("KDLogin.Account.1", "A01|Account A01|Data Source=|DataDirectory|A01.db3;BinaryGUID=False;");
            erpService.AddSetting("KDLogin.User.1", "A01|admin|secret");
            int erpPort = ServerHost.FreePort();
            ServerHost.SetValue(Path.Combine(erpService.Folder, "Communication.config"), "//param[@name='port']", "value", erpPort);
            // The application server runs in this process, so its configs are the ones in the test
            // directory; each SetUp overwrites them with new ports.
            ServerHost.SetValue(Path.Combine(Global.CurrentDirectory, "ErpLink.config"), "//param[@name='serverPort']", "value", erpPort);
            erpService.Start(erpPort);

            int port = ServerHost.FreePort();
            ServerHost.SetValue(Path.Combine(Global.CurrentDirectory, "Communication.config"), "//param[@name='port']/value", "value", port);
            ServerHost.SetValue(Path.Combine(Global.CurrentDirectory, "AutoUpdate.xml"), "/AutoUpdate/ServerSetting", "port", ServerHost.FreePort());

            run = new ApplicationRun();
            run.Start();

            IContainerAdapter adapter = Global.Instance.ContainerAdapter;
            // Connects to the port just written into Communication.config.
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
            // Pending finalizers run before the folder is deleted, so any file handle released
            // only by a finalizer is closed by then.
            GC.WaitForPendingFinalizers();
            Directory.Delete(folder, true);
            erpService.Dispose();
        }

        private static object Call<T>(string method, params object[] arguments)
        {
            // The method is looked up by name on T and invoked with no target. If no result comes
            // back within 30 seconds the assert fails, and a faulted call surfaces as
            // AggregateException.
            var call = Task.Run(() => RemoteInvoke.Current.Invoke(null, typeof(T).GetMethod(method), arguments));
            Assert.That(call.Wait(TimeSpan.FromSeconds(30)), Is.True, "no response within 30 s");
            return call.Result;
        }

        private static Exception CallError<T>(string method, params object[] arguments)
        {
            // Unwraps the AggregateException to get the error as the server reported it.
            return Assert.Throws<AggregateException>(() => Call<T>(method, arguments)).InnerException;
        }

        private static SelvirioAuthInfo User(string userId, string password = "secret")
        {
            return new SelvirioAuthInfo { UserId = userId, Password = password, ErpAccountNumber = "A01", LoginType = (int)LoginType.Normal };
        }

        [Test, Timeout(120000)]
        public void UserLogsInAndWithoutLicenceOnlyOneSessionIsAllowed()
        {
            // The first login takes the one session allowed without a licence.
            var passport = (Passport)Call<ISessionManager>("Login", User("admin"));
            Assert.That(((SelvirioAuthInfo)passport.AuthInfo).UserId, Is.EqualTo("admin"));
            Assert.That(Call<ISessionManager>("IsOnline", passport.Session.SessionId), Is.True);

            // A second login while that session is open is refused; the asserted text is what the
            // test takes as the no-licence limit.
            var refused = CallError<ISessionManager>("Login", User("admin"));
            Assert.That(refused, Is.InstanceOf<FuriousException>());
            Assert.That(refused.Message, Does.Contain("授权"), "the no-licence connection limit");

            // Logging out by PassportId frees the slot, so the next login succeeds.
            Call<ISessionManager>("Logout", passport.PassportId);
            Assert.That(Call<ISessionManager>("Login", User("admin")), Is.InstanceOf<Passport>());
        }

        [Test, Timeout(120000)]
        public void UserUnknownToTheAccountIsRefused()
        {
            var refused = CallError<ISessionManager>("Login", User("guest"));
            Assert.That(refused, Is.InstanceOf<FuriousException>());
            Assert.That(refused.Message, Does.Contain("guest"));

            // Account B02 has no T_ErpInstance row, so the refusal names that account.
            refused = CallError<ISessionManager>("Login", new SelvirioAuthInfo { UserId = "admin", ErpAccountNumber = "B02" });
            Assert.That(refused.Message, Does.Contain("B02"));
        }

        [Test, Timeout(120000)]
        public void TheErpAccountRefusesAWrongPasswordAndAUserItDoesNotHold()
        {
            var refused = CallError<ISessionManager>("Login", User("admin", "WRONG-password"));
            Assert.That(refused.Message, Does.Contain("Invalid user name or password of ERP account 'A01'"));

            // A user known to the business database but not held by the ERP account gets the same
            // message as a wrong password.
            refused = CallError<ISessionManager>("Login", User("clerk"));
            Assert.That(refused.Message, Does.Contain("Invalid user name or password of ERP account 'A01'"));
        }
    }
}
