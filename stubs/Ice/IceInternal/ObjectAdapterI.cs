// Part of the ZeroC Ice stand-in: an object adapter (servants by identity; listening on its tcp
// endpoints once activated; or none, to be set on outgoing connections for callbacks).
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using Ice;

namespace IceInternal
{
    internal sealed class ObjectAdapterI : ObjectAdapter
    {
        private readonly CommunicatorI communicator;
        private readonly string name;
        private readonly Dictionary<Identity, Ice.Object> servants = new Dictionary<Identity, Ice.Object>();
        private readonly List<TcpListener> listeners = new List<TcpListener>();
        private readonly List<ConnectionI> accepted = new List<ConnectionI>();
        private readonly object sync = new object();
        private bool active;
        private bool destroyed;

        /// <summary>Binds the endpoints now (a port in use fails here); accepts once activated.</summary>
        public ObjectAdapterI(CommunicatorI communicator, string name, Endpoint[] endpoints)
        {
            this.communicator = communicator;
            this.name = name;
            try
            {
                foreach (var endpoint in endpoints)
                {
                    var listener = new TcpListener(endpoint.bindAddress(), endpoint.port);
                    listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                    listener.Start();
                    listeners.Add(listener);
                }
            }
            catch (System.Net.Sockets.SocketException ex)
            {
                foreach (var listener in listeners)
                    listener.Stop();
                throw new Ice.SocketException("object adapter `" + name + "' cannot listen: " + ex.Message, ex);
            }
        }

        public void add(Ice.Object servant, Identity id)
        {
            // This stub does not check the destroyed flag here, so a destroyed adapter still takes
            // servants, though find never returns them. Ice's add throws
            // ObjectAdapterDeactivatedException in that case.
            lock (sync)
            {
                if (servants.ContainsKey(id))
                    throw new AlreadyRegisteredException("servant", Util.identityToString(id));
                servants.Add(id, servant);
            }
        }

        public void activate()
        {
            lock (sync)
            {
                // Activating a destroyed adapter silently does nothing here, whereas Ice throws
                // ObjectAdapterDeactivatedException.
                if (active || destroyed)
                    return;
                active = true;
            }
            foreach (var listener in listeners)
            {
                var l = listener;
                new Thread(() => acceptLoop(l)) { IsBackground = true, Name = "Ice.Accept." + name }.Start();
            }
        }

        public void destroy()
        {
            List<ConnectionI> connections;
            lock (sync)
            {
                if (destroyed)
                    return;
                destroyed = true;
                servants.Clear();
                connections = accepted.ToList();
                accepted.Clear();
            }
            foreach (var listener in listeners)
                listener.Stop();
            foreach (var connection in connections)
                connection.close(new ConnectionLostException("object adapter `" + name + "' destroyed"));
            // This returns without waiting for dispatches already running on the thread pool,
            // unlike Ice's destroy, which blocks until they have finished.
            communicator.removeAdapter(this);
        }

        internal Ice.Object find(Identity id)
        {
            lock (sync)
            {
                Ice.Object servant;
                return !destroyed && servants.TryGetValue(id, out servant) ? servant : null;
            }
        }

        private void acceptLoop(TcpListener listener)
        {
            while (true)
            {
                System.Net.Sockets.Socket socket;
                try
                {
                    socket = listener.AcceptSocket();
                }
                catch (System.Exception)
                {
                    return;
                }
                var connection = new ConnectionI(communicator, socket, this, communicator.serverThreadPool, closed =>
                {
                    lock (sync)
                        accepted.Remove(closed);
                });
                lock (sync)
                {
                    if (destroyed)
                    {
                        socket.Close();
                        return;
                    }
                    accepted.Add(connection);
                }
                connection.start();
            }
        }
    }
}
