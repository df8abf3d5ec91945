/*
 * Checks that a proxied remote call carries a hashtable, a DataTable with its row states and a
 * Passport through the formatter to the server and back. The test writes a Unity config that maps
 * IServiceCenter to LoopbackCenter with the gzip flag filled in. ConfigHost loads that config into
 * the global container and registers the proxy. Each call is then serialized, run on a private
 * ServicePortal hosting EchoService, and its response serialized back. The Passport placed in
 * Global.Instance supplies the session and domain that the server context is checked against, and
 * TearDown removes it.
 */
using System;
using System.Data;
using System.IO;
using NUnit.Framework;
using Selvirio.Application;
using Selvirio.Authentication;
using Selvirio.Common;
using Selvirio.Communication;
using Selvirio.Formatter;
using Unity;

namespace Selvirio.Core.Tests
{
    public interface IEchoService
    {
        IgnoreCaseHashtable Echo(IgnoreCaseHashtable record, DataTable table, Passport passport);
    }

    public class EchoService : IEchoService
    {
        public IgnoreCaseHashtable Echo(IgnoreCaseHashtable record, DataTable table, Passport passport)
        {
            // A fail key makes the service throw, so the test can check that the error key and
            // message survive the round trip.
            if (record.ContainsKey("fail"))
                throw new SelvirioException(2001, record.GetString("fail"));
            // Returns every argument together with the server-side request context, so the client
            // can compare what actually arrived.
            return new IgnoreCaseHashtable
            {
                { "record", record }, { "table", table }, { "passport", passport },
                { "context", ServicePortal.GetCurrentThreadRequest().ContextInfo }
            };
        }
    }

    /// <summary>The wire between client and server without Ice: each request and response goes through the formatter as bytes.</summary>
    public class LoopbackCenter : IServiceCenter
    {
        private readonly IFormatter formatter;
        private readonly ServicePortal server;

        public LoopbackCenter(bool gzip)
        {
            formatter = gzip ? (IFormatter)new GZipFormatter() : new Formatter.Formatter();
            // Uses a separate container, so the echo service exists only on this simulated server
            // side.
            var serverContainer = new UnityContainer();
            serverContainer.RegisterInstance<IEchoService>("ServerObj", new EchoService());
            server = new ServicePortal(serverContainer) { MethodInvoke = new MethodInvoke() };
        }

        public Response Invoke(Request request)
        {
            // The request and the response both go through ToBytes and ToObject, so anything the
            // formatter cannot carry fails here just as it would on the wire.
            var received = (Request)formatter.ToObject(formatter.ToBytes(request));
            var response = (Response)formatter.ToObject(formatter.ToBytes(server.Invoke(received)));
            // A server exception comes back inside the response and is rethrown to the proxy's
            // caller.
            if (response.Exception != null)
                throw response.Exception;
            return response;
        }

        /// <summary>
        /// Only plain client-to-server calls are simulated; the routed and broadcast forms throw
        /// NotSupportedException.
        /// </summary>
        public Response Invoke(string clientId, Request request) { throw new NotSupportedException(); }
        public void InvokeOneway(string clientId, Request request) { throw new NotSupportedException(); }
        public void Cast(Request request) { throw new NotSupportedException(); }
        public void CastFor(string[] clients, Request request) { throw new NotSupportedException(); }
    }

    /// <summary>Starts like 014's AppClientHost: reads a Unity config, then registers the remote proxy.</summary>
    class ConfigHost : AppHostBase
    {
        private readonly string configFile;

        public ConfigHost(string configFile)
        {
            this.configFile = configFile;
        }

        protected override void InitializeComponent()
        {
            ReadConfiguration(configFile, Global.Instance.Container);
        }

        protected override void InitializeComponentProxy()
        {
            RemoteCallHandler.RegisterRemoteProxy<IEchoService>("ServerObj");
        }
    }

    [TestFixture]
    public class RemoteSerializationTests
    {
        /// <summary>
        /// The {0} placeholder takes the gzip flag as lowercase true or false.
        /// ContainerControlledLifetimeManager keeps a single LoopbackCenter per container.
        /// </summary>
        private const string Config = @"<?xml version='1.0' encoding='utf-8'?>
<configuration>
  <configSections>
    <section name='unity' type='Microsoft.Practices.Unity.Configuration.UnityConfigurationSection, Microsoft.Practices.Unity' />
  </configSections>
  <unity>
    <containers><container><types>
      <type type='Selvirio.Common.IContextFactory, Selvirio.Core' mapTo='Selvirio.Common.ContextFactory, Selvirio.Core' />
      <type type='Selvirio.Communication.IServiceCenter, Selvirio.Core' mapTo='Selvirio.Core.Tests.LoopbackCenter, Selvirio.Core.Tests'>
        <lifetime type='Microsoft.Practices.Unity.ContainerControlledLifetimeManager, Microsoft.Practices.Unity' />
        <typeConfig><constructor><param name='gzip' parameterType='System.Boolean'><value value='{0}' /></param></constructor></typeConfig>
      </type>
    </types></container></containers>
  </unity>
</configuration>";

        private string tempDir;

        [SetUp]
        public void SetUp()
        {
            tempDir = Path.Combine(Path.GetTempPath(), "selvirio-core-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(tempDir);
        }

        [TearDown]
        public void TearDown()
        {
            // Global is shared across the process, so the Passport is removed to keep it out of
            // other tests.
            Global.Instance.Properties.Remove("Passport");
            Directory.Delete(tempDir, true);
        }

        [TestCase(false)]
        [TestCase(true)]
        public void RemoteCallCarriesRecordTableAndPassportThroughTheFormatter(bool gzip)
        {
            var configFile = Path.Combine(tempDir, "serverportal.config");
            File.WriteAllText(configFile, string.Format(Config, gzip.ToString().ToLower()));

            var passport = new Passport();
            passport.Properties["DomainNumber"] = "D01";
            passport.Session.Properties["userName"] = "tester";
            // The server context's SessionId and DomainNumber are later asserted to match this
            // Passport.
            Global.Instance["Passport"] = passport;

            var table = new DataTable("T_Item");
            table.Columns.Add("FID", typeof(int));
            table.Columns.Add("FName", typeof(string));
            table.PrimaryKey = new[] { table.Columns["FID"] };
            table.Rows.Add(1, "kept");
            table.Rows.Add(2, "old");
            // After AcceptChanges, row 2 is edited and row 3 added. The table then holds
            // Unchanged, Modified and Added rows, plus an original value to check.
            table.AcceptChanges();
            table.Rows[1]["FName"] = "new";
            table.Rows.Add(3, "added");

            using (var host = new ConfigHost(configFile))
            {
                host.Start();
                var echo = Global.Instance.Container.Resolve<IEchoService>("ServerObj");

                var result = echo.Echo(new IgnoreCaseHashtable { { "FName", "a" }, { "FQty", 3 } }, table, passport);

                // The lookup ignores case: FQty was sent and fqty is read.
                Assert.AreEqual(3, result.GetValueByPath<int>("record.fqty"));
                var sent = result.GetValue<DataTable>("table");
                Assert.AreEqual(3, sent.Rows.Count);
                Assert.AreEqual("kept", sent.Rows.Find(1)["FName"]);
                Assert.AreEqual("new", sent.Rows.Find(2)["FName"]);
                Assert.AreEqual(DataRowState.Modified, sent.Rows.Find(2).RowState);
                // The Original version must survive serialization alongside the current value.
                Assert.AreEqual("old", sent.Rows.Find(2)["FName", DataRowVersion.Original]);
                Assert.AreEqual(DataRowState.Added, sent.Rows.Find(3).RowState);
                var received = result.GetValue<Passport>("passport");
                Assert.AreEqual(passport.PassportId, received.PassportId);
                Assert.AreEqual("D01", received.Properties.GetString("domainNumber"));
                Assert.AreEqual("tester", received.Session.Properties.GetString("userName"));
                Assert.AreEqual(passport.Session.SessionId, result.GetValueByPath<Guid>("context.SessionId"));
                Assert.AreEqual("D01", result.GetValueByPath<string>("context.DomainNumber"));

                var error = Assert.Throws<SelvirioException>(() => echo.Echo(new IgnoreCaseHashtable { { "fail", "busy" } }, table, passport));
                Assert.AreEqual(2001, error.ErrorKey);
                Assert.AreEqual("busy", error.Message);
            }
        }
    }
}
