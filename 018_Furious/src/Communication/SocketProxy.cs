/*
 * Client side of a request/response link to a server over one TCP connection, serving as the
 * IServicePortal that remote calls go through. Invoke serialises a Request and sends it as a
 * command byte, a request Guid and the payload. It then blocks on a ManualResetEvent stored in
 * Events under that Guid. A background receive thread reads response frames, matches them by Guid
 * and signals the waiting thread. A timer sends keep-alive bytes. When the receive thread hits an
 * IO, socket or disposed-object error, the proxy reconnects and resends every request still
 * waiting. Stop sends a shutdown byte, closes the connection and wakes all waiting callers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using Furious;
using Furious.Authentication;
using Furious.Common;
using log4net;

namespace Furious.Communication
{
    public class SocketProxy : SocketBase,  IServicePortal
    {
        /// <summary>
        /// Keyed by managed thread id, read and changed under its own lock; Add throws when the same
        /// thread re-enters Invoke.
        /// </summary>
        private readonly Dictionary<int, Request> invokings = new Dictionary<int, Request>();
        private ExceptionEventHandler onConnectError = null;
        /// <summary>
        /// True from just after connecting until the connection is dropped or a read fails, and the
        /// receive loop exits once it is false.
        /// </summary>
        private bool isActive = false;
        /// <summary>
        /// Set while DispachNetworkException is reconnecting, so a second failure during that time
        /// does not start another reconnect.
        /// </summary>
        private bool isDispachExcepting = false;
        private TcpClient client;
        private StreamReWriter reWriter;
        private NetworkStream stream;
        private Timer timer = null;

        private readonly IStreamUtility streamUtility;
        private readonly string serverAddress;
        private readonly int serverPort;
        private string formatterKey;
        private IFormatter formatter;
        /// <summary>
        /// Both intervals are in seconds, and values of zero or less read back as 10.
        /// </summary>
        private int sayOnlineDueSeconds;
        private int sayOnlinePeriodSeconds;

        // 用于存储调用方法返回的信息
        private readonly object lockEvents = new object();
        /// <summary>
        /// Requests still waiting for a response, keyed by the Guid sent with them. An entry lives
        /// from just before its request is written until Invoke removes it after waking.
        /// </summary>
        private readonly Dictionary<Guid, EventStatus> events = new Dictionary<Guid, EventStatus>();
        protected class EventStatus
        {
            public ManualResetEvent CurrentEvent;
            /// <summary>
            /// The serialised request, kept so SendRequestAgain can send the same bytes after a
            /// reconnect.
            /// </summary>
            public byte[] RequestBytes;
            /// <summary>
            /// Stays null until a matching response is read, and Invoke treats null after waking as
            /// an error.
            /// </summary>
            public Response CurrentResponse;

            public EventStatus(ManualResetEvent currentEvent, byte[] requestBytes)
            {
                this.CurrentEvent= currentEvent;
                this.RequestBytes = requestBytes;
            }
        }

        /// <summary>
        /// Error from a failed reconnect after the proxy had started, cleared by every successful
        /// connect.
        /// </summary>
        private Exception networkException = null;

        protected Timer Timer { get { return this.timer; } }

        public object LockEvents { get { return this.lockEvents; } }

        public string FormatterKey
        {
            get
            {
                // A null or empty key falls back to "BasicFormatter", and the fallback is stored.
                if(string.IsNullOrEmpty(this.formatterKey))
                {
                    this.formatterKey = "BasicFormatter";
                }

                return this.formatterKey;
            }
            set { this.formatterKey = value; }
        }

        public IFormatter Formatter
        {
            get
            {
                // Looked up once under a lock. If the key is unknown the field stays null, so the
                // lookup and the error log repeat on each access.
                if (this.formatter == null)
                {
                    lock (this)
                    {
                        if (this.formatter == null)
                        {
                            this.formatter = this.streamUtility.SearchFormatter(this.FormatterKey);

                            if (this.formatter == null)
                            {
                                this.Logger.ErrorFormat("formatterKey '{0}' invalid!", this.FormatterKey);
                            }
                        }
                    }
                }

                return this.formatter;
            }
        }

        public int SayOnlineDueSeconds
        {
            get
            {
                if (this.sayOnlineDueSeconds <= 0)
                {
                    this.sayOnlineDueSeconds = 10;
                }

                return this.sayOnlineDueSeconds;
            }
            set { this.sayOnlineDueSeconds = value; }
        }

        public int SayOnlinePeriodSeconds
        {
            get
            {
                if (this.sayOnlinePeriodSeconds <= 0)
                {
                    this.sayOnlinePeriodSeconds = 10;
                }

                return this.sayOnlinePeriodSeconds;
            }
            set { this.sayOnlinePeriodSeconds = value; }
        }

        protected Dictionary<Guid, EventStatus> Events { get { return this.events; } }

        public event ExceptionEventHandler OnConnectError
        {
            add
            {
                this.onConnectError += value;
            }
            remove
            {
                this.onConnectError -= value;
            }
        }

        public SocketProxy(IStreamUtility streamUtility, string serverAddress, int serverPort)
        {
            // Bad arguments are only logged; the values are still stored, and any failure shows up
            // later when connecting.
            if (streamUtility == null)
            {
                this.Logger.Error("param streamUtility is null!");
            }

            if (string.IsNullOrEmpty(serverAddress))
            {
                this.Logger.Error("param serverAddress is empty!");
            }

            if (serverPort <= 0 || serverPort >= 65535)
            {
                this.Logger.ErrorFormat("param serverPort '{0}' error!", serverPort);
            }

            this.streamUtility = streamUtility;
            this.serverPort = serverPort;
            this.serverAddress = serverAddress;
        }

        #region 服务端调用的方法
        /// <summary>
        /// 获取当前方法调用的信息
        /// </summary>
        public Request GetCurrentThreadRequest()
        {
            // The Dictionary indexer throws KeyNotFoundException when the current thread is not
            // inside Invoke.
            lock (this.invokings)
                return this.invokings[Thread.CurrentThread.ManagedThreadId];
        }

        /// <summary>
        /// 请求方法调用
        /// </summary>
        /// <param name="request">请求信息</param>
        /// <returns>方法调用返回对象</returns>
        public Response Invoke(Request request)
        {
            try
            {
                // Registered first so GetCurrentThreadRequest works for the whole call, and the
                // finally block removes it even on early return or exception.
                lock (this.invokings)
                    this.invokings.Add(Thread.CurrentThread.ManagedThreadId, request);

                try
                {
                    // The first call connects. A connect failure rethrown by OnStart comes back as
                    // a Response carrying the error instead of as an exception.
                    if (!this.IsStarted)
                    {
                        this.Start();
                    }
                }
                catch (Exception exception)
                {
                    return new Response(new FuriousException(exception));
                }

                byte[] requestBytes = this.streamUtility.CreateStream(this.FormatterKey, request);
                // A fresh Guid for each call lets the receive thread match each response to its
                // waiting caller.
                Guid requestId = Guid.NewGuid();
                ManualResetEvent e = new ManualResetEvent(false);
                lock (this.lockEvents)
                {
                    // The entry is added before the request is written, so a response that arrives
                    // at once still finds it.
                    this.Events.Add(requestId, new EventStatus(e, requestBytes));
                }

                // 发送请求信息
                try
                {
                    // LockTrans keeps the three writes of one frame together when several threads
                    // send at once.
                    lock (this.LockTrans)
                    {
                        this.reWriter.WriteByte((byte)CommunicationCmd.Command_Request);
                        this.reWriter.WriteBytes(requestId.ToByteArray());
                        this.reWriter.WriteBytes(requestBytes);
                    }
                }
                catch (Exception ex)
                {
                    // A failed send is only logged. The entry stays in Events, so the request is
                    // sent again after a reconnect or released by Stop.
                    this.Logger.Error(ex);
                }

                // 等待返回结果
                e.WaitOne();

                // 获取返回结果
                if (this.Events.ContainsKey(requestId))
                {
                    lock (this.lockEvents)
                    {
                        // Checked again under the lock because the first check ran without it.
                        if (!this.Events.ContainsKey(requestId))
                        {
                            throw new FuriousException("Invalid Request Event");
                        }

                        EventStatus status = this.Events[requestId];
                        // Invoke is the only place that removes entries, so after this the event
                        // is no longer reachable by the receive thread or OnStop.
                        status.CurrentEvent.Close();
                        this.Events.Remove(requestId);

                        // OnStop wakes every waiting call without setting a response, and such a
                        // call ends up here.
                        if (status.CurrentResponse == null)
                        {
                            throw new FuriousException("Response is null");
                        }

                        return status.CurrentResponse;
                    }
                }
                else if (this.networkException != null)
                {
                    // Reached only when the entry is gone; a network error recorded by a failed
                    // reconnect is then returned as the response.
                    return new Response(this.networkException);
                }
                else
                {
                    throw new ObjectDisposedException("SocketProxy");
                }
            }
            finally
            {
                lock (this.invokings)
                    this.invokings.Remove(Thread.CurrentThread.ManagedThreadId);
            }
        }
        #endregion

        #region Socket通信的方法
        /// <summary>
        /// 接收服务器信息
        /// </summary>
        private void ReciveClientData()
        {
            try
            {
                // Runs on its own background thread for each connection, until disposal or until
                // isActive drops.
                while (!this.IsDisposing)
                {
                    #region 释放资源
                    if (this.IsDisposing)
                        return;
                    #endregion

                    if (!this.isActive)
                        return;

                    // Each message starts with one command byte; for any command other than a
                    // response, only that byte is read.
                    CommunicationCmd cmd = (CommunicationCmd)this.reWriter.ReadByte();
                    if (cmd == CommunicationCmd.Command_Response)
                    {
                        byte[] guidBytes = this.reWriter.ReadBytes();
                        Guid requestId = new Guid(guidBytes);
                        // The id and the body are both read before the lookup, so a response for
                        // an unknown id is skipped without losing frame alignment.
                        byte[] requestBytes = this.reWriter.ReadBytes();

                        lock (this.lockEvents)
                        {
                            if (this.Events.ContainsKey(requestId))
                            {
                                EventStatus e = this.Events[requestId];

                                try
                                {
                                    Response response = (Response)this.Formatter.ToObject(requestBytes);
                                    e.CurrentResponse = response;
                                }
                                catch (Exception exception)
                                {
                                    this.Logger.Error(exception);
                                    // A response that cannot be deserialised ends the receive loop
                                    // through the catch below.
                                    throw new FuriousException(exception);
                                }

                                e.CurrentEvent.Set();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Marking the link inactive first lets DispachNetworkException go ahead, since it
                // returns while isActive is true.
                this.isActive = false;
                if (!this.IsDisposing)
                {
                    // Serialises reconnect attempts with Start and Stop; a stopped proxy stays stopped.
                    lock (this)
                    {
                        if (!this.IsDisposing && this.IsStarted)
                            this.DispachNetworkException(ex);
                    }
                }
            }
        }

        private void DispachNetworkException(Exception ex)
        {
            #region 释放资源
            if (this.IsDisposing)
                return;
            #endregion

            // 如果已在重新连接中则直接返回，否则标识为正在重新连接，如连接后仍无法连接则进入循环重新连接
            if (this.isDispachExcepting)
                return;

            // A connection that is already active again needs no reconnect.
            if (this.isActive)
                return;

            try
            {
                this.isDispachExcepting = true;

                // Only IO, socket and disposed-object errors lead to a reconnect; any other error
                // is rethrown. OnStart then retries if a handler asks, and otherwise records the
                // error and stops the proxy.
                if (ex is IOException || ex is SocketException || ex is ObjectDisposedException)
                {
                    this.DisconnectServer();
                    this.OnStart();
                }
                else
                {
                    throw ex;
                }
            }
            finally
            {
                this.isDispachExcepting = false;
            }
        }

        /// <summary>
        /// 重新发送请求(在链接重新建立是调用)
        /// </summary>
        private void SendRequestAgain()
        {
            Logger.DebugFormat("SendRequestAgain called, Event Count:{0}.", this.Events.Count);
            // Holding lockEvents for the whole resend keeps Invoke from adding or removing entries
            // during the enumeration, and LockTrans is taken for each frame.
            lock (this.lockEvents)
            {
                try
                {
                    foreach (KeyValuePair<Guid, EventStatus> current in this.Events)
                    {
                        lock (this.LockTrans)
                        {
                            Logger.DebugFormat("send request again,requestId:{0}", current.Key);
                            this.reWriter.WriteByte((byte)CommunicationCmd.Command_Request);
                            // The original Guid is reused, so the reply still reaches the thread
                            // already waiting on it.
                            this.reWriter.WriteBytes(current.Key.ToByteArray());
                            this.reWriter.WriteBytes(current.Value.RequestBytes);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // As a first send: only logged; the requests stay in Events for the next reconnect.
                    this.Logger.Error(ex);
                }
            }
        }

        protected override bool OnStart()
        {
            while (true)
            {
                try
                {
                    // Each attempt builds a fresh connection, and a successful one clears any
                    // earlier network error.
                    this.ConnectServer();
                    this.networkException = null;
                    return true;
                }
                catch (Exception ex)
                {
                    bool retry = false;
                    if (this.onConnectError != null)
                    {
                        try
                        {
                            // The handler can set retry to true to connect again at once, with no
                            // delay between attempts.
                            this.onConnectError(ex, ref retry);
                        }
                        catch(Exception innerEx)
                        {
                            // A handler that throws is treated like a failed connect without
                            // retry, and its own exception is recorded or rethrown.
                            if (this.IsStarted)
                            {
                                this.networkException = innerEx;
                                this.Stop();

                                return false;
                            }
                            else
                            {
                                throw;
                            }
                        }

                        if (retry)
                        {
                            // Retries as long as the handler keeps asking for it.
                            continue;
                        }
                    }

                    // IsStarted separates the two cases. During the first Start it is still false,
                    // so the error reaches the caller. During a reconnect it is true, so the proxy
                    // stops, and Stop wakes the waiting calls.
                    if (this.IsStarted)
                    {
                        this.networkException = ex;
                        this.Stop();

                        return false;
                    }
                    else
                    {
                        throw;
                    }

                }
            }
        }

        private void DisconnectServer()
        {
            // Clearing isActive first makes the receive loop stop at its next check.
            this.isActive = false;
            this.stream.Close();
            this.client.Close();

            if (this.timer != null)
            {
                // Ends the keep-alive of this connection, and ConnectServer creates a new timer.
                this.timer.Dispose();
            }
        }

        private void ConnectServer()
        {
            this.client = new TcpClient();
            this.client.Connect(this.serverAddress, this.serverPort);
            this.client.ReceiveBufferSize = this.ReadPageSize;
            this.stream = this.client.GetStream();
            this.reWriter = new StreamReWriter(this.stream);
            // Set before the handshake and before the receive thread starts, since that loop
            // returns at once while isActive is false.
            this.isActive = true;
            //第一次链接验证
            int iVer = this.reWriter.ReadInt32();
            // The handshake reads a 32-bit value from the server and writes the same value back
            // before any request is sent.
            this.reWriter.WriteInt32(iVer);

            ThreadStart starter = new ThreadStart(ReciveClientData);
            Thread thread = new Thread(starter) { IsBackground = true };
            // The receive thread starts before the resend, so replies to resent requests can be
            // read.
            thread.Start();

            // Requests still waiting from the previous connection are sent again on a separate
            // thread.
            if (this.Events.Count > 0)
            {
                // 灾难重建
                ThreadStart ts = new ThreadStart(SendRequestAgain);
                new Thread(ts) { IsBackground = true }.Start();
            }

            // 保持通信
            this.CreateTimer();
        }

        private void CreateTimer()
        {
            // Fires first after SayOnlineDueSeconds and then every SayOnlinePeriodSeconds; for
            // example, new TimeSpan(0, 0, 0, 10) is ten seconds.
            this.timer = new Timer(state =>
            {
                if (this.IsStarted && !this.IsDisposing)
                {
                    lock (this.LockDispose)
                    {
                        // Checked again under LockDispose, so no keep-alive is written while
                        // Dispose is stopping the proxy. The write takes LockTrans to stay between
                        // request frames.
                        if (this.IsStarted && !this.IsDisposing)
                        {
                            try
                            {
                                lock (this.LockTrans)
                                    this.reWriter.WriteByte((byte)CommunicationCmd.Command_SayOnline);
                            }
                            catch (ObjectDisposedException ex)
                            {
                                // A failed keep-alive only closes the connection and logs. The
                                // receive thread's read on the closed stream then fails and goes
                                // through its catch block.
                                this.stream.Close();
                                this.client.Close();
                                this.Logger.Error("Socket error [ObjectDisposedException],error name:" + ex.ObjectName, ex);
                            }
                            catch (IOException ex)
                            {
                                this.stream.Close();
                                this.client.Close();
                                this.Logger.Error("Socket error [IOException],error msg:" + ex.Message, ex);
                            }
                            catch (Exception ex)
                            {
                                this.stream.Close();
                                this.client.Close();
                                this.Logger.Error(ex);
                            }
                        }
                    }
                }
            }, null, new TimeSpan(0, 0, 0, this.SayOnlineDueSeconds), new TimeSpan(0, 0, 0, this.SayOnlinePeriodSeconds));
        }

        protected override void OnStop()
        {
            if (this.client != null)
            {
                try
                {
                    lock (this.LockEvents)
                    {
                        // Every waiting Invoke is woken, and those without a response then throw
                        // "Response is null".
                        foreach (KeyValuePair<Guid, EventStatus> current in this.Events)
                        {
                            current.Value.CurrentEvent.Set();
                        }
                    }

                    // Stop already holds LockTrans when it calls OnStop, so the shutdown byte
                    // cannot split a request frame.
                    this.reWriter.WriteByte((byte)CommunicationCmd.Command_Shutdown);
                    this.DisconnectServer();
                }
                catch (Exception ex)
                {
                    this.Logger.Error(ex);
                }
                // Closes the client again outside the try, so it is closed even if a step above
                // failed.
                client.Close();
            }
        }
        #endregion
    }
}
