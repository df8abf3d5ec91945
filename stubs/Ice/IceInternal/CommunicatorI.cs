// Part of the ZeroC Ice stand-in: the communicator (its properties, thread pools, object adapters
// and the outgoing connections its proxies share, one per endpoint).
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using Ice;

namespace IceInternal
{
    internal sealed class CommunicatorI : Communicator
    {
        private readonly object sync = new object();
        private readonly Dictionary<string, ConnectionI> connections = new Dictionary<string, ConnectionI>();
        private readonly List<ObjectAdapterI> adapters = new List<ObjectAdapterI>();
        private bool destroyed;

        internal readonly Properties properties;
        internal readonly ThreadPool serverThreadPool;
        internal readonly ThreadPool clientThreadPool;

        /// <summary>Largest message accepted, in bytes (Ice.MessageSizeMax is in KB; 0: no limit).</summary>
        internal readonly long messageSizeMax;

        public CommunicatorI(Properties properties)
        {
            this.properties = properties;
            var kb = properties.getPropertyAsIntWithDefault("Ice.MessageSizeMax", 1024);
            messageSizeMax = kb <= 0 ? long.MaxValue : kb * 1024L;
            serverThreadPool = createThreadPool("Ice.ThreadPool.Server");
            clientThreadPool = createThreadPool("Ice.ThreadPool.Client");
        }

        private ThreadPool createThreadPool(string prefix)
        {
            var size = properties.getPropertyAsIntWithDefault(prefix + ".Size", 1);
            var sizeMax = properties.getPropertyAsIntWithDefault(prefix + ".SizeMax", size);
            return new ThreadPool(prefix, size, sizeMax);
        }

        public ObjectAdapter createObjectAdapterWithEndpoints(string name, string endpoints)
        {
            var parsed = Endpoint.parseList(endpoints ?? "");
            lock (sync)
            {
                checkDestroyed();
                // Adapter names are not checked here, so a name already in use gives a second
                // adapter, whereas Ice raises AlreadyRegisteredException.
                var adapter = new ObjectAdapterI(this, name, parsed);
                adapters.Add(adapter);
                return adapter;
            }
        }

        public ObjectAdapter createObjectAdapter(string name)
        {
            return createObjectAdapterWithEndpoints(name,
                string.IsNullOrEmpty(name) ? "" : properties.getProperty(name + ".Endpoints"));
        }

        public ObjectPrx stringToProxy(string str)
        {
            if (string.IsNullOrWhiteSpace(str))
                return null;
            var colon = str.IndexOf(':');
            var ident = (colon < 0 ? str : str.Substring(0, colon)).Trim();
            // Any whitespace in the identity part is rejected, so a proxy string with options
            // before the colon, such as "-t" or "-f", fails here although Ice accepts it.
            if (ident.Length == 0 || ident.Any(char.IsWhiteSpace))
                throw new ProxyParseException(str);
            var endpoints = colon < 0 ? new Endpoint[0] : Endpoint.parseList(str.Substring(colon + 1));
            var proxy = new ObjectPrxHelperBase();
            proxy.setup__(new Reference(this, Util.stringToIdentity(ident), "", true, null, endpoints, null));
            return proxy;
        }

        public Identity stringToIdentity(string str)
        {
            return Util.stringToIdentity(str);
        }

        public void destroy()
        {
            List<ObjectAdapterI> adaptersCopy;
            List<ConnectionI> connectionsCopy;
            lock (sync)
            {
                if (destroyed)
                    return;
                destroyed = true;
                adaptersCopy = adapters.ToList();
                connectionsCopy = connections.Values.ToList();
                connections.Clear();
            }
            foreach (var adapter in adaptersCopy)
                adapter.destroy();
            foreach (var connection in connectionsCopy)
                connection.close(new CommunicatorDestroyedException());
            serverThreadPool.destroy();
            clientThreadPool.destroy();
        }

        internal void checkDestroyed()
        {
            if (destroyed)
                throw new CommunicatorDestroyedException();
        }

        internal void removeAdapter(ObjectAdapterI adapter)
        {
            lock (sync)
                adapters.Remove(adapter);
        }

        /// <summary>The open connection to the first endpoint that answers; opened if needed.</summary>
        internal ConnectionI getConnection(Endpoint[] endpoints)
        {
            if (endpoints.Length == 0)
                throw new ConnectFailedException("the proxy has no endpoint");
            lock (sync)
            {
                checkDestroyed();
                foreach (var endpoint in endpoints)
                {
                    ConnectionI existing;
                    if (connections.TryGetValue(endpoint.ToString(), out existing) && existing.isOpen())
                        return existing;
                }
                ConnectFailedException failure = null;
                // Endpoints are tried in the order they are listed, whereas Ice's default endpoint
                // selection tries them in random order.
                foreach (var endpoint in endpoints)
                {
                    try
                    {
                        var connection = connect(endpoint);
                        connections[endpoint.ToString()] = connection;
                        return connection;
                    }
                    catch (ConnectFailedException ex)
                    {
                        failure = ex;
                    }
                }
                throw failure;
            }
        }

        private ConnectionI connect(Endpoint endpoint)
        {
            var address = endpoint.resolve();
            var socket = new Socket(address.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
            try
            {
                socket.Connect(address, endpoint.port);
            }
            catch (System.Net.Sockets.SocketException ex)
            {
                socket.Close();
                if (ex.SocketErrorCode == SocketError.ConnectionRefused)
                    throw new ConnectionRefusedException("connection refused: " + endpoint, ex);
                throw new ConnectFailedException("cannot connect to " + endpoint + ": " + ex.Message, ex);
            }
            var key = endpoint.ToString();
            var connection = new ConnectionI(this, socket, null, clientThreadPool, closed =>
            {
                lock (sync)
                {
                    ConnectionI current;
                    if (connections.TryGetValue(key, out current) && current == closed)
                        connections.Remove(key);
                }
            });
            connection.start();
            return connection;
        }
    }
}
