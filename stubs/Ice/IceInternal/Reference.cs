// Part of the ZeroC Ice stand-in: what a proxy points at (identity, facet, mode, context, and
// endpoints or one fixed connection), and tcp endpoints ("tcp -h host -p port").
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using Ice;

namespace IceInternal
{
    internal sealed class Endpoint
    {
        public readonly string host;
        public readonly int port;

        public Endpoint(string host, int port)
        {
            this.host = host;
            this.port = port;
        }

        public static Endpoint[] parseList(string str)
        {
            return str.Split(':').Where(s => s.Trim().Length > 0).Select(parse).ToArray();
        }

        public static Endpoint parse(string str)
        {
            var args = str.Split(new[] { ' ', '\t' }, System.StringSplitOptions.RemoveEmptyEntries);
            if (args.Length == 0 || args[0] != "tcp")
                throw new EndpointParseException(str);
            string host = null;
            int port = 0;
            for (var i = 1; i < args.Length; i += 2)
            {
                if (i + 1 >= args.Length)
                    throw new EndpointParseException(str);
                switch (args[i])
                {
                    case "-h":
                        host = args[i + 1].Trim('"');
                        break;
                    case "-p":
                        if (!int.TryParse(args[i + 1], NumberStyles.Integer, CultureInfo.InvariantCulture, out port)
                            || port < 0 || port > 65535)
                            throw new EndpointParseException(str);
                        break;
                    // Only the tcp transport with -h and -p is understood here. Ice also accepts
                    // other options, such as -t for a timeout and -z for compression, and those
                    // make this parser throw EndpointParseException.
                    default:
                        throw new EndpointParseException(str);
                }
            }
            return new Endpoint(host, port);
        }

        /// <summary>Where a server binds: no host or "*"/"0.0.0.0" is every interface.</summary>
        public IPAddress bindAddress()
        {
            if (string.IsNullOrEmpty(host) || host == "*" || host == "0.0.0.0")
                return IPAddress.Any;
            return resolve();
        }

        /// <summary>Where a client connects: no host is this machine.</summary>
        public IPAddress resolve()
        {
            if (string.IsNullOrEmpty(host))
                return IPAddress.Loopback;
            IPAddress address;
            if (IPAddress.TryParse(host, out address))
                return address;
            try
            {
                var addresses = Dns.GetHostAddresses(host);
                return addresses.FirstOrDefault(a => a.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                       ?? addresses.First();
            }
            catch (System.Exception ex)
            {
                throw new ConnectFailedException("cannot resolve host `" + host + "'", ex);
            }
        }

        public override string ToString()
        {
            return string.IsNullOrEmpty(host) ? "tcp -p " + port : "tcp -h " + host + " -p " + port;
        }
    }

    internal sealed class Reference
    {
        private static readonly Dictionary<string, string> emptyContext = new Dictionary<string, string>();

        public readonly CommunicatorI communicator;
        public readonly Identity identity;
        public readonly string facet;
        public readonly bool twoway;
        public readonly Dictionary<string, string> context;
        public readonly Endpoint[] endpoints;
        public readonly ConnectionI fixedConnection;

        public Reference(CommunicatorI communicator, Identity identity, string facet, bool twoway,
                         Dictionary<string, string> context, Endpoint[] endpoints, ConnectionI fixedConnection)
        {
            this.communicator = communicator;
            this.identity = identity;
            this.facet = facet ?? "";
            this.twoway = twoway;
            this.context = context ?? emptyContext;
            this.endpoints = endpoints ?? new Endpoint[0];
            this.fixedConnection = fixedConnection;
        }

        public Reference changeMode(bool newTwoway)
        {
            return new Reference(communicator, identity, facet, newTwoway, context, endpoints, fixedConnection);
        }

        public Reference changeFacet(string newFacet)
        {
            return new Reference(communicator, identity, newFacet, twoway, context, endpoints, fixedConnection);
        }

        public ConnectionI getConnection()
        {
            if (fixedConnection != null)
            {
                fixedConnection.checkOpen();
                return fixedConnection;
            }
            return communicator.getConnection(endpoints);
        }
    }
}
