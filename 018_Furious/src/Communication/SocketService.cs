/*
 * Runs a TCP server that sends each accepted connection a numeric id, waits for the client to echo
 * it, then reads framed commands on one background thread per client. Requests are decoded by the
 * stream utility, handed to the service portal on a thread-pool delegate, and answered on the same
 * stream with a response byte, the request GUID and the serialized response. Three dictionaries
 * guarded by lockClients track each client's status, hash code and endpoint text. A timer started
 * in OnStart drops idle clients, and OnStop closes every client and stops the listener.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Furious.Communication
{
    public class SocketService : SocketBase
    {
        #region Fields

        private readonly IServicePortal servicePortal;
        private readonly IStreamUtility streamUtility;
        private int port;
        private TcpListener listener;
        /// <summary>
        /// Created in OnStart; its callback is the idle-client sweep.
        /// </summary>
        private Timer timer;
        private int checkOnlineDueSeconds;
        private int checkOnlinePeriodSeconds;
        private int timeOutSeconds;

        #endregion

        /// <summary>
        /// Read only when OnStart creates the timer, so changing it after start has no effect; a
        /// zero or negative value is replaced by 30 and stored.
        /// </summary>
        public int CheckOnlineDueSeconds
        {
            get
            {
                if (checkOnlineDueSeconds<=0)
                {
                    checkOnlineDueSeconds = 30;
                }
                return checkOnlineDueSeconds;
            }
            set { checkOnlineDueSeconds = value; }
        }

        /// <summary>
        /// Same 30-second fallback as CheckOnlineDueSeconds, and likewise read only when the timer
        /// is created.
        /// </summary>
        public int CheckOnlinePeriodSeconds
        {
            get
            {
                if (checkOnlinePeriodSeconds <= 0)
                {
                    checkOnlinePeriodSeconds = 30;
                }
                return checkOnlinePeriodSeconds;
            }
            set { checkOnlinePeriodSeconds = value; }
        }

        /// <summary>
        /// Unlike the two timer settings, this is read on every timer tick, so a new value takes
        /// effect at the next check; the non-positive fallback is 300 seconds.
        /// </summary>
        public int TimeOutSeconds
        {
            get
            {
                if (timeOutSeconds <= 0)
                {
                    timeOutSeconds = 30*10;//5分钟
                }
                return timeOutSeconds;
            }
            set { timeOutSeconds = value; }
        }

        /// <summary>
        /// Status per live client. This dictionary and the two below are kept in step and are only
        /// modified while lockClients is held.
        /// </summary>
        private readonly Dictionary<TcpClient, ClientStatus> clients = new Dictionary<TcpClient, ClientStatus>();
        /// <summary>
        /// Keyed by TcpClient.GetHashCode(), the same value AcceptCallback sends to the client as
        /// its id.
        /// </summary>
        private readonly Dictionary<int, TcpClient> clientIndexs = new Dictionary<int, TcpClient>();
        /// <summary>
        /// The endpoint text is captured when the client is added. Removal logging can then still
        /// print it after the socket has been closed and RemoteEndPoint can no longer be read.
        /// </summary>
        private readonly Dictionary<int, string> clientEndPoints = new Dictionary<int, string>();
        private readonly object lockClients = new object();

        /// <summary>
        /// Resolves both dependencies from the container. An out-of-range port is only logged and
        /// still stored: a non-positive one becomes 3773 through Port, while one above 65535 makes
        /// the TcpListener constructor throw in OnStart, which then returns false.
        /// </summary>
        public SocketService(IContainerAdapter containerAdapter, int port)
        {
            streamUtility = containerAdapter.Resolve<IStreamUtility>();
            servicePortal = containerAdapter.Resolve<IServicePortal>();
            if (port <= 0 || port >= 65535)
            {
                Logger.ErrorFormat("param port '{0}' error!", port);
            }
            this.port = port;
        }

        /// <summary>
        /// Null dependencies and a bad port are only logged and construction still completes. A
        /// null stream utility or portal then throws while a request is handled, and the read loop
        /// drops that client.
        /// </summary>
        public SocketService(IStreamUtility streamUtility, IServicePortal servicePortal, int port)
        {
            if (streamUtility == null)
                Logger.Error("param streamUtility is null!");
            if (servicePortal == null)
                Logger.Error("param servicePortal is null!");
            if (port <= 0 || port >= 65535)
            {
                Logger.ErrorFormat("param port '{0}' error!", port);
            }
            this.streamUtility = streamUtility;
            this.port = port;
            this.servicePortal = servicePortal;
        }

        /// <summary>
        /// Falls back to 3773 for an unset or negative port and stores it, so OnStart and its log
        /// line use the same value.
        /// </summary>
        public int Port
        {
            get
            {
                if (port <= 0)
                {
                    port = 3773;
                }
                return port;
            }
        }

        protected Timer Timer
        {
            get { return timer;  }
        }

        /// <summary>
        /// Returns the live dictionary rather than a copy; the accept callback, the read threads
        /// and the timer modify it under lockClients.
        /// </summary>
        public Dictionary<TcpClient, ClientStatus> Clients
        {
            get { return clients; }
        }
        /// <summary>
        /// Adds the client to all three dictionaries under one lock. The hash code is a key, so
        /// registering the same TcpClient twice throws ArgumentException from Dictionary.Add, which
        /// AcceptCallback catches and logs.
        /// </summary>
        private void AddClient(TcpClient client, bool isVerifyed)
        {
            lock (lockClients)
            {
                clients.Add(client, new ClientStatus(client, isVerifyed));
                clientIndexs.Add(client.GetHashCode(), client);
                clientEndPoints.Add(client.GetHashCode(),client.Client.RemoteEndPoint.ToString());
                Logger.DebugFormat("{0} client online, current clients count: {1}.", client.Client.RemoteEndPoint, clients.Count);
            }
        }

        /// <summary>
        /// The check outside the lock lets a call for an already removed client return without
        /// locking. The second check inside the lock covers a removal by the timer or OnStop in
        /// between.
        /// </summary>
        private void RemoveClient(TcpClient client)
        {
            if (clients.ContainsKey(client))
            {
                lock (lockClients)
                {
                    if (clients.ContainsKey(client))
                    {
                        clients.Remove(client);
                        clientIndexs.Remove(client.GetHashCode());
                        // This log line reads clientEndPoints, so that entry may only be removed
                        // after it.
                        Logger.DebugFormat("{0} client offline, current clients count: {1}.",
                                           clientEndPoints[client.GetHashCode()], clients.Count);
                        clientEndPoints.Remove(client.GetHashCode());
                    }
                }
            }
        }

        /// <summary>
        /// Starts listening with a backlog of 50, arms the first asynchronous accept and starts the
        /// idle-client timer. It returns true on success; on any exception it logs, stops a
        /// listener that was already created and returns false.
        /// </summary>
        protected override bool OnStart()
        {
            try
            {
                listener = new TcpListener(IPAddress.Any, Port);
                listener.Start(50);
                Logger.InfoFormat("\tlisten on port {0}\r\n\tCheckOnlineDueSeconds:{1}\r\n\tCheckOnlinePeriodSeconds:{2}\r\n\tTimeOutSeconds:{3}.", Port, CheckOnlineDueSeconds, CheckOnlinePeriodSeconds, TimeOutSeconds);
                // Each AcceptCallback re-arms the next accept, so this single call keeps the
                // listener accepting for the life of the service.
                listener.BeginAcceptTcpClient(AcceptCallback, null);
                timer=new Timer(state =>
                                    {
                                        // A cheap check before locking, repeated inside the lock
                                        // because OnStop may run in between.
                                        if (!IsStarted || IsDisposing)
                                        {
                                            return;
                                        }
                                        lock (lockClients)
                                        {
                                            if (IsStarted && !IsDisposing)
                                            {
                                                // Expired clients are collected first and removed
                                                // afterwards, because a Dictionary cannot be
                                                // modified while it is being enumerated.
                                                List<TcpClient> removes = new List<TcpClient>();
                                                foreach (var kv in clients)
                                                {
                                                    // Example: with TimeOutSeconds 300, a client whose
                                                    // LastTime is t becomes eligible at the first tick
                                                    // after t + 300 s; with a 30-second period it may
                                                    // stay up to 30 seconds longer.
                                                    if (kv.Value.LastTime + new TimeSpan(0, 0, TimeOutSeconds) <
                                                        DateTime.Now)
                                                    {
                                                        removes.Add(kv.Key);
                                                    }
                                                }
                                                // An exception here is logged and ends this tick's
                                                // removals; expired clients not yet reached stay in
                                                // the dictionary and are found again at the next
                                                // tick.
                                                try
                                                {
                                                    foreach (var client in removes)
                                                    {
                                                        clients.Remove(client);
                                                        clientIndexs.Remove(client.GetHashCode());
                                                        Logger.DebugFormat(
                                                            "{0} client timeout, removed! current clients count: {1}.",
                                                            clientEndPoints[client.GetHashCode()], clients.Count);
                                                        clientEndPoints.Remove(client.GetHashCode());
                                                        client.Close();
                                                    }
                                                }
                                                catch (Exception exc)
                                                {
                                                    Logger.Error(exc);
                                                }
                                            }
                                        }

                                    }, null, new TimeSpan(0, 0, 0, CheckOnlineDueSeconds),
                                   new TimeSpan(0, 0, 0, CheckOnlinePeriodSeconds));
                return true;
            }
            catch (Exception e)
            {
                Logger.Error(e);
                // The listener is still null if the TcpListener constructor itself threw.
                if (listener!=null)
                {
                    listener.Stop();
                }
                return false;
            }
        }


        /// <summary>
        /// Runs on a thread-pool thread started by DispatchReviceCommand. It stamps the request
        /// with the client's hash code, invokes the service portal and writes the response. It
        /// skips the write only when the client has been dropped and the service is also shutting
        /// down; both conditions must hold.
        /// </summary>
        private void DispatchRequest(TcpClient client, StreamReWriter reWriter, Guid requestId, Request request, IFormatter formatter)
        {
            if (!clients.ContainsKey(client) && IsDisposing)
            {
                return;
            }
            request.CommunicationId = client.GetHashCode();
            Response response = servicePortal.Invoke(request);
            if (!clients.ContainsKey(client) && IsDisposing)
            {
                return;
            }
            // AcceptCallback also holds LockDispose while it writes a new client's id. Because
            // every write goes through this lock, responses finishing at the same time cannot
            // interleave their command byte, GUID and payload on a stream.
            lock (LockDispose)
            {
                if (clients.ContainsKey(client) ||!IsDisposing)
                {
                    // The response is serialized with the formatter whose name ParseStream
                    // reported for the request.
                    byte[] buffer = formatter.ToBytes(response);
                    reWriter.WriteByte((byte)CommunicationCmd.Command_Response);
                    // WriteBytes prefixes the array with its Int32 length, so the GUID goes out as
                    // 4 + 16 bytes, framed the same way the request GUID is read with ReadBytes.
                    reWriter.WriteBytes(requestId.ToByteArray());
                    reWriter.WriteBytes(buffer);
                }
            }
        }

        /// <summary>
        /// Interprets one command byte read by ReciveClientData. A byte matching none of the three
        /// cases is ignored, and the stream stays positioned just after it.
        /// </summary>
        private void DispatchReviceCommand(TcpClient client,StreamReWriter reWriter, byte command)
        {
            CommunicationCmd cmd = (CommunicationCmd)command;
            switch (cmd)
            {
                case CommunicationCmd.Command_Shutdown:
                    // Closing first works because RemoveClient logs the endpoint text cached in
                    // clientEndPoints, not the closed socket's RemoteEndPoint.
                    client.Close();
                    RemoveClient(client);
                    break;
                case CommunicationCmd.Command_Request:
                    //读取请求
                    byte[] guidBuffer = reWriter.ReadBytes();
                    Guid requestGuid = new Guid(guidBuffer);
                    byte[] requestBuffer = reWriter.ReadBytes();
                    string formatName;
                    // ParseStream fills formatName, which is used below to pick the formatter for
                    // the reply.
                    Request request = (Request) streamUtility.ParseStream(requestBuffer, out formatName);
                    request.Endpoint = client.Client.RemoteEndPoint.ToString();
                    IFormatter formatter = streamUtility.SearchFormatter(formatName);
                    // The delegate's BeginInvoke hands the request off so this thread can go on
                    // reading. Several requests from one client can be in flight at once, and
                    // their responses may be written in any order, each carrying its request GUID.
                    ThreadStart start = () => DispatchRequest(client, reWriter, requestGuid, request, formatter);
                    IAsyncResult ar = start.BeginInvoke(null, null);
                    // A request also counts as activity for the idle timer, as Command_SayOnline
                    // does.
                    UpdateClientLastTime(client);
                    break;
                case CommunicationCmd.Command_SayOnline:
                    UpdateClientLastTime(client);
                    break;
            }
        }

        /// <summary>
        /// Double-checked in the same way as RemoveClient; a client that has already been removed
        /// is ignored.
        /// </summary>
        private void UpdateClientLastTime(TcpClient client)
        {
            if (clients.ContainsKey(client))
            {
                lock (lockClients)
                {
                    if (clients.ContainsKey(client))
                    {
                        clients[client].LastTime = DateTime.Now;
                    }
                }
            }
        }

        /// <summary>
        /// Body of the per-client background thread. The first Int32 a client sends must equal the
        /// id written to it in AcceptCallback; after that, each iteration reads one command byte
        /// and dispatches it. Any exception removes and closes the client and ends the thread,
        /// including the EndOfStreamException raised when the peer closes.
        /// </summary>
        private void ReciveClientData(TcpClient client,StreamReWriter reWriter)
        {
            while (!IsDisposing && client.Connected)
            {
                if (IsDisposing)
                {
                    break;
                }
                if (!client.Connected)
                {
                    return;
                }

                // After OnStop or the timer has removed the client, the next iteration leaves
                // here. A read that is waiting at that moment ends with an exception, because
                // those paths also close the client.
                if (!clients.ContainsKey(client))
                {
                    return;
                }
                try
                {
                    if (!clients.ContainsKey(client))
                    {
                        client.Close();
                        break;
                    }
                    if (!clients[client].Verifyed)
                    {
                        // Example: if AcceptCallback sent 12345678, the client must reply with the
                        // same four bytes in the same byte order; any other value closes the
                        // connection.
                        int verification = reWriter.ReadInt32();
                        if (verification != client.GetHashCode())
                        {
                            RemoveClient(client);
                            client.Close();
                            break;
                        }
                        clients[client].Verifyed = true;
                        // continue skips the command read, so the verification Int32 is never
                        // taken as a command byte.
                        continue;
                    }

                    byte command;
                    if (IsDisposing)
                    {
                        break;
                    }
                    if (!client.Connected)
                    {
                        break;
                    }
                    
                    command = reWriter.ReadByte();
                    DispatchReviceCommand(client, reWriter, command);
                    // Pauses after every command, so a client sending 100 commands back to back
                    // needs at least 5 seconds before all of them have been read.
                    Thread.Sleep(50);
                }
                catch (Exception err)
                {
                    Logger.Error(err);
                    // Every path that removes a client also closes it, so when the client is
                    // already gone only this thread needs to end.
                    if (!clients.ContainsKey(client))
                    {
                        break;
                    }
                    RemoveClient(client);
                    client.Close();
                    break;
                }
             
            }
        }

        /// <summary>
        /// Runs for each completed asynchronous accept. It re-arms the next accept before finishing
        /// this one, so a failure while setting up this client does not stop the listener. The
        /// client is registered as unverified before its thread starts, because ReciveClientData
        /// exits at once for a client missing from the dictionary.
        /// </summary>
        private void AcceptCallback(IAsyncResult ar)
        {
            if (IsDisposing)
            {
                return;
            }
            lock (LockDispose)
            {
                if (IsDisposing)
                {
                    return;
                }
                listener.BeginAcceptTcpClient(AcceptCallback, null);
                lock (LockTrans)
                {
                    if (IsDisposing)
                    {
                        return;
                    }
                    try
                    {
                        // EndAcceptTcpClient throws if the listener has been stopped; that
                        // exception is logged like any other setup failure.
                        var client = listener.EndAcceptTcpClient(ar);
                        int clientId = client.GetHashCode();
                        AddClient(client,false);
                        NetworkStream stream = client.GetStream();
                        StreamReWriter reWriter = new StreamReWriter(stream);
                        // The id goes out as 4 bytes in this machine's BitConverter byte order,
                        // and the client must echo it as its first Int32 (see ReciveClientData).
                        reWriter.WriteInt32(clientId);
                        // A background thread, so an open connection does not keep the process
                        // alive.
                        new Thread(()=>ReciveClientData(client,reWriter)){IsBackground = true}.Start();
                    }
                    catch (Exception e)
                    {
                        Logger.Error(e);
                    }
                }
            }
        }

        /// <summary>
        /// Acts only if OnStart created a listener. Closing each client under lockClients makes any
        /// read waiting on it fail, and clearing the maps makes every read loop exit; the listener
        /// is stopped last.
        /// </summary>
        protected override void OnStop()
        {
            if (listener != null)
            {
                lock (lockClients)
                {
                    foreach (var client in clients)
                    {
                        client.Key.Close();
                    }
                    clients.Clear();
                    clientEndPoints.Clear();
                    clientIndexs.Clear();
                }
                listener.Stop();
            }
        }
    }
}
