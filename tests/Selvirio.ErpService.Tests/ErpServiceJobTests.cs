/*
 * Starts the ERP adapter server in-process on a fresh port with a throwaway SQLite database. It
 * then calls IErpAdapter methods remotely through a SocketProxy and checks the account lists they
 * return. SetUp must keep its order: the data folder, the schema and the new port in
 * Communication.config all exist before ApplicationRun.Start, and RemoteInvoke is bound to the
 * proxy only after Start has filled the container. TearDown undoes each step, including clearing
 * the static container adapter so the next start begins empty.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using System.Xml;
using Furious;
using Furious.Common;
using Furious.Communication;
using Furious.Data;
using NUnit.Framework;
using Selvirio.Tests;
using Selvirio.Business;

namespace Selvirio.ErpService.Tests
{
    /// <summary>
    /// The ERP adapter server as Program.Main runs it in console mode (ApplicationRun.Start with the shipped
    /// Core.config and Communication.config beside the program), called as the application server (033)
    /// calls it through its ErpServiceProxy (SocketProxy + RemoteInvoke). The ERP is its stand-in: the accounts
    /// come from this test's App.config; the MELNOMEX database is SQLite in a temp folder (|DataDirectory|).
    /// </summary>
    [TestFixture, NonParallelizable]
    public class ErpServiceJobTests
    {
        private string folder;
        private ApplicationRun run;
        private SocketProxy proxy;

        [SetUp]
        public void Start()
        {
            folder = Path.Combine(Path.GetTempPath(), "erpservice-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // |DataDirectory| in connection strings resolves to this AppDomain value, which puts
            // the server's database in the per-test folder.
            AppDomain.CurrentDomain.SetData("DataDirectory", folder);
            // BinaryGUID=False stores Guid values as text, which matches the string FRowID values
            // inserted below.
            var db = new SingleDbAccess("Data Source=" + Path.Combine(folder, "Selvirio.db3") + ";BinaryGUID=False;", new DbAccess(new SqliteDbFactory()));
            db.ExecuteNonQuery(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Schema", "Selvirio.sqlite.sql")));
            // Only account 001 is registered as an ERP instance, so GetAvailableAccounts must
            // leave out 002.
            db.ExecuteNonQuery("Insert Into T_ErpInstance (FRowID, FNumber) Values (@id, '001')", new IgnoreCaseHashtable { { "@id", Guid.NewGuid().ToString() } });

            int port = ServerHost.FreePort();
            // This edits the Communication.config beside the test binary in place, before Start
            // runs.
            ServerHost.SetValue(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Communication.config"), "//param[@name='port']", "value", port);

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
            // Finalizers are run so that SQLite file handles held by collected objects are
            // released before the folder is deleted.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            Directory.Delete(folder, true);
        }

        private static IList<ErpAccountInfo> Accounts(string method)
        {
            // The call runs on a worker task so that a hung remote call is bounded by the 30 s
            // Wait and does not stall the test.
            var call = Task.Run(() => RemoteInvoke.Current.Invoke(null, typeof(IErpAdapter).GetMethod(method)));
            Assert.That(call.Wait(TimeSpan.FromSeconds(30)), Is.True, "no response within 30 s");
            return (IList<ErpAccountInfo>)call.Result;
        }

        [Test, Timeout(120000)]
        public void ErpAccountsAreServedAndOnlyThoseSetUpAreAvailable()
        {
            var all = Accounts("GetAllErpAccountsInSystem");
            // The accounts come from this test's App.config, and the expected order is by account
            // id.
            Assert.That(all.Select(a => a.AccountId), Is.EqualTo(new[] { "001", "002" }), "ordered by FAcctID");
            var head = all[0];
            Assert.That(head.AccountName, Is.EqualTo("Head office"));
            Assert.That(head.ErpConnectParam, Is.EqualTo("3"));
            Assert.That(head.ConnectionString, Is.EqualTo("Data Source=head.db3;"), "without the OLE DB provider");
            Assert.That(head.AccountProperts.GetString("FErpType"), Is.EqualTo("wise"), "an empty ERP version counts as wise");

            var available = Accounts("GetAvailableAccounts");
            Assert.That(available.Select(a => a.AccountId), Is.EqualTo(new[] { "001" }), "only the accounts in T_ErpInstance");
        }
    }
}
