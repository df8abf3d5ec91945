/*
 * Runs a real Ice server host and two client hosts on a loopback port to check remote calls end to
 * end. IceServerHost registers the greeting service, an in-memory cache and a
 * ByteServiceCenterObject, then starts listening in its init hook. Each IceClientHost registers
 * its own NoticeBoard and a ServiceCenterPrx, and the proxy's status notification sets or resets
 * Connected; tests wait on Connected before making calls. The first test covers client-to-server
 * calls with error transport, forwarding to one client by terminal id, and casting to all clients.
 * The second test stops and restarts the server, then polls until the client is reachable again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using NUnit.Framework;
using Selvirio.Application;
using Selvirio.Authentication;
using Selvirio.Common;
using Selvirio.Communication;
using Selvirio.Data;
using Unity;

namespace Selvirio.Core.Tests
{
    public interface IGreetingService
    {
        string Greet(string name);
    }

    public class GreetingService : IGreetingService
    {
        public string Greet(string name)
        {
            // The name nobody makes the service throw, so the test can check that the error key
            // and message cross the wire intact.
            if (name == "nobody")
                throw new SelvirioException(3001, "nobody to greet");
            return "hello " + name + " at " + ServicePortal.GetCurrentThreadRequest().ContextInfo.GetString("ClientIP");
        }
    }

    /// <summary>A service each client hosts, reached from the server by Forward and Cast.</summary>
    public interface INoticeBoard
    {
        string Post(string notice);
    }

    public class NoticeBoard : INoticeBoard
    {
        /// <summary>
        /// Every Post reply includes the owner, so a caller can tell which client answered.
        /// </summary>
        public readonly string Owner;
        /// <summary>
        /// Calls can add to this list on dispatch threads while the test thread reads it. The list
        /// is guarded by locking on itself, and it is also the monitor that WaitFor waits on.
        /// </summary>
        public readonly List<string> Posted = new List<string>();

        public NoticeBoard(string owner)
        {
            Owner = owner;
        }

        public string Post(string notice)
        {
            lock (Posted)
            {
                Posted.Add(notice);
                // Wakes any WaitFor blocked on the list so it checks again for its notice.
                Monitor.PulseAll(Posted);
            }
            return Owner + " posted " + notice;
        }

        /// <summary>
        /// Blocks until the notice is in Posted or the time runs out, and returns whether it
        /// arrived. A cast gives no reply, so tests wait here instead of checking Posted right
        /// away.
        /// </summary>
        public bool WaitFor(string notice, int milliseconds)
        {
            var until = DateTime.Now.AddMilliseconds(milliseconds);
            lock (Posted)
            {
                while (!Posted.Contains(notice))
                {
                    // The remaining time is worked out again after each wake-up, so unrelated
                    // pulses do not extend the deadline. For example, with 20000 ms and a wake-up
                    // after 5000 ms, the next wait is about 15000 ms.
                    var left = until - DateTime.Now;
                    if (left <= TimeSpan.Zero)
                        return false;
                    Monitor.Wait(Posted, left);
                }
                return true;
            }
        }
    }

    /// <summary>The cluster cache ByteServiceCenterObject writes; in memory, expiry ignored.</summary>
    public class MemoryCacheAccess : ICacheAccess
    {
        /// <summary>
        /// Holds entries of every type in one dictionary, and each access locks it.
        /// </summary>
        private readonly Dictionary<string, object> items = new Dictionary<string, object>();

        /// <summary>
        /// Returns null both for a missing key and for an entry of another type, because as yields
        /// null on a type mismatch.
        /// </summary>
        private T Get<T>(string key) where T : class
        {
            lock (items)
                return items.TryGetValue(key, out var v) ? v as T : null;
        }

        private void Set(string key, object value)
        {
            lock (items)
                items[key] = value;
        }

        public void SetString(string key, string value) => Set(key, value);
        /// <summary>
        /// The expiry argument is accepted and dropped, so entries stay until they are deleted.
        /// </summary>
        public void SetString(string key, string value, int expireSeconds) => Set(key, value);
        public string GetString(string key) => Get<string>(key);
        public void SetHashtable(string key, IgnoreCaseHashtable value) => Set(key, value);
        public void SetHashtable(string key, IgnoreCaseHashtable value, int expireSeconds) => Set(key, value);
        public IgnoreCaseHashtable GetHashtable(string key) => Get<IgnoreCaseHashtable>(key);

        public void SetHashtableItem(string cacheKey, string hashKey, object value)
        {
            // The lock is held across the whole read-modify-write so concurrent item updates on
            // one key do not lose each other. Get takes the same lock again, which Monitor allows
            // on the same thread.
            lock (items)
            {
                // The first item under a key creates its table.
                var table = Get<IgnoreCaseHashtable>(cacheKey) ?? new IgnoreCaseHashtable();
                table[hashKey] = value;
                items[cacheKey] = table;
            }
        }

        public void RemoveHashtableItem(string cacheKey, string hashKey)
        {
            lock (items)
                Get<IgnoreCaseHashtable>(cacheKey)?.Remove(hashKey);
        }

        public object GetHashtableItemValue(string cacheKey, string hashKey)
        {
            lock (items)
                return Get<IgnoreCaseHashtable>(cacheKey)?[hashKey];
        }

        public void SetList(string key, IList<string> value) => Set(key, value);
        public void SetList(string key, IList<string> value, int expireSeconds) => Set(key, value);

        public void AppendListItem(string key, string item)
        {
            lock (items)
            {
                var list = Get<IList<string>>(key) ?? new List<string>();
                list.Add(item);
                items[key] = list;
            }
        }

        public void RemoveListItem(string key, string item)
        {
            lock (items)
                Get<IList<string>>(key)?.Remove(item);
        }

        public IList<string> GetList(string key) => Get<IList<string>>(key);

        /// <summary>
        /// Expiry is ignored here, so there is nothing to refresh.
        /// </summary>
        public void UpdateExpireTime(string key, int expireSeconds)
        {
        }

        public void DeleteKey(string key)
        {
            lock (items)
                items.Remove(key);
        }
    }

    /// <summary>The hub as the cloud server hosts it: ByteServiceCenterObject under IceService, ServicePortal behind it.</summary>
    class IceServerHost : AppHostBase
    {
        private readonly int port;
        private IceService service;

        public IceServerHost(int port)
        {
            this.port = port;
            // Listening happens in the init hook and closing in the dispose hook, so each host
            // object binds the port when it is started and releases it in its dispose hook.
            OnInitializeHost = host =>
            {
                // Clients must use this same name and port in their ServiceCenterPrx to reach the
                // service.
                service = new IceService("ServiceCenter", "127.0.0.1", port);
                service.Listen();
            };
            OnDisposeHost = host => service.Close();
        }

        public IUnityContainer Container { get; private set; }

        /// <summary>
        /// Registers into Global.Instance.Container. The greeting service is registered under
        /// ServerObj, the name the clients' proxies target. The center object receives 30 through
        /// its constructor.
        /// </summary>
        protected override void InitializeComponent()
        {
            Container = Global.Instance.Container;
            Container.RegisterInstance<ICacheAccess>(new MemoryCacheAccess());
            Container.RegisterInstance<ITerminalInfo>(new TerminalInfo());
            Container.RegisterInstance<IMethodInvoke>(new MethodInvoke());
            Container.RegisterInstance<IServicePortal>(new ServicePortal(Container));
            Container.RegisterInstance<IGreetingService>("ServerObj", new GreetingService());
            Container.RegisterInstance<ByteServicePortal>(new ByteServiceCenterObject(30));
        }

        /// <summary>
        /// The server calls no remote services of its own, so it registers no proxies.
        /// </summary>
        protected override void InitializeComponentProxy()
        {
        }
    }

    /// <summary>A client as 014's AppClientHost starts one: ServiceCenterPrx.Connect(true) hosts its ByteServicePortal for callbacks.</summary>
    class IceClientHost : AppHostBase
    {
        private readonly int port;
        private readonly bool gzip;
        /// <summary>
        /// Exposed so tests can inspect what reached this particular client.
        /// </summary>
        public readonly NoticeBoard Board;
        /// <summary>
        /// Starts unset. It is set when the status notification reports connected and reset when it
        /// reports the connection lost.
        /// </summary>
        public readonly ManualResetEvent Connected = new ManualResetEvent(false);

        public IceClientHost(string owner, int port, bool gzip)
        {
            this.port = port;
            this.gzip = gzip;
            Board = new NoticeBoard(owner);
            // Both hooks resolve ServiceCenterPrx from the container, so they depend on
            // InitializeComponent having registered it.
            OnInitializeHost = host => Container.Resolve<ServiceCenterPrx>().Connect(true);
            OnDisposeHost = host => Container.Resolve<ServiceCenterPrx>().Close();
        }

        public IUnityContainer Container { get; private set; }

        /// <summary>
        /// This is the id by which the server routes calls to this client; tests pass it to
        /// GetRemoteProxy.
        /// </summary>
        public string TerminalId => Container.Resolve<ITerminalInfo>().TerminalId;

        protected override void InitializeComponent()
        {
            Container = Global.Instance.Container;
            Container.RegisterInstance<ITerminalInfo>(new TerminalInfo());
            Container.RegisterInstance<IContextFactory>(new ContextFactory());
            Container.RegisterInstance<IMethodInvoke>(new MethodInvoke());
            Container.RegisterInstance<IServicePortal>(new ServicePortal(Container));
            Container.RegisterInstance<ByteServicePortal>(new ByteServicePortalObject(Container));
            Container.RegisterInstance<INoticeBoard>(Board);
            var notify = new ConnectionStatusNotify();
            notify.OnStatusChanged += connected =>
            {
                if (connected) Connected.Set(); else Connected.Reset();
            };
            var center = new ServiceCenterPrx("ServiceCenter", "127.0.0.1", port, gzip, notify);
            Container.RegisterInstance(center);
            Container.RegisterInstance<IServiceCenter>(center);
        }

        protected override void InitializeComponentProxy()
        {
            // Lets Resolve<IGreetingService>("ServerObj") on the client return a proxy whose calls
            // go to the server.
            RemoteCallHandler.RegisterRemoteProxy<IGreetingService>("ServerObj");
        }
    }

    [TestFixture]
    public class IceRemoteCallTests
    {
        /// <summary>
        /// The number of milliseconds for each wait on connection or delivery. The restart polling
        /// allows twice this long.
        /// </summary>
        private const int Timeout = 20000;

        /// <summary>
        /// Binding port 0 lets the operating system choose a free loopback port. The listener is
        /// then stopped so the Ice service can bind that port.
        /// </summary>
        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        [Test]
        public void ClientsCallTheServerReachEachOtherByForwardAndAllByCast()
        {
            var port = FreePort();
            using (var server = new IceServerHost(port))
            {
                server.Start();
                using (var second = new IceClientHost("second", port, false))
                {
                    second.Start();
                    // The first client uses gzip and the second does not, so both encodings are
                    // exercised in one test.
                    using (var first = new IceClientHost("first", port, true))
                    {
                        first.Start();
                        Assert.IsTrue(second.Connected.WaitOne(Timeout) && first.Connected.WaitOne(Timeout), "clients registered");

                        var greeting = first.Container.Resolve<IGreetingService>("ServerObj");
                        // The reply ends with the client's address and port as the server saw
                        // them.
                        StringAssert.StartsWith("hello first at 127.0.0.1:", greeting.Greet("first"));

                        var error = Assert.Throws<SelvirioException>(() => greeting.Greet("nobody"));
                        Assert.AreEqual(3001, error.ErrorKey);
                        Assert.AreEqual("nobody to greet", error.Message);

                        // The empty name combined with the second client's terminal id sends Post
                        // to that client only. The next assertion confirms that the first board
                        // did not get it.
                        var secondsBoard = RemoteCallHandler.GetRemoteProxy<INoticeBoard>("", second.TerminalId);
                        Assert.AreEqual("second posted forwarded", secondsBoard.Post("forwarded"));
                        CollectionAssert.DoesNotContain(first.Board.Posted, "forwarded");

                        var center = server.Container.Resolve<ByteServicePortal>();
                        // Cast sends Post to every connected client and returns no reply, so each
                        // board is polled with WaitFor.
                        new IceProxyFactory(center).Cast<INoticeBoard>().Post("to everyone");
                        Assert.IsTrue(first.Board.WaitFor("to everyone", Timeout), "cast reached the first client");
                        Assert.IsTrue(second.Board.WaitFor("to everyone", Timeout), "cast reached the second client");
                    }
                }
            }
        }

        [Test]
        public void ClientRegistersAgainAfterTheServerRestarts()
        {
            var port = FreePort();
            // This host is not in a using block because the variable is replaced by a new host
            // after the restart. The last host is stopped at the end.
            var server = new IceServerHost(port);
            server.Start();
            using (var second = new IceClientHost("second", port, false))
            {
                second.Start();
                using (var first = new IceClientHost("first", port, false))
                {
                    first.Start();
                    Assert.IsTrue(second.Connected.WaitOne(Timeout) && first.Connected.WaitOne(Timeout), "clients registered");
                    var secondsBoard = RemoteCallHandler.GetRemoteProxy<INoticeBoard>("", second.TerminalId);
                    Assert.AreEqual("second posted before", secondsBoard.Post("before"));

                    server.Stop();
                    // While the server is down, a forwarded call fails with an Ice exception.
                    Assert.Throws(Is.InstanceOf<Ice.Exception>(), () => secondsBoard.Post("while down"));
                    // A new host on the same port. The client must reconnect and register again
                    // before a forward can reach it.
                    server = new IceServerHost(port);
                    server.Start();

                    var until = DateTime.Now.AddMilliseconds(2 * Timeout);
                    string answer = null;
                    // Retries every 200 ms for up to twice Timeout. Failures in between are
                    // swallowed, and answer stays null until a call succeeds.
                    while (answer == null && DateTime.Now < until)
                    {
                        try
                        {
                            answer = secondsBoard.Post("after");
                        }
                        catch (Exception)
                        {
                            Thread.Sleep(200);
                        }
                    }
                    Assert.AreEqual("second posted after", answer);
                }
            }
            server.Stop();
        }
    }
}
