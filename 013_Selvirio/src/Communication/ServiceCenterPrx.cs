/*
 * An Ice client that sends serialized Requests as byte arrays through ByteServiceCenterPrx and
 * decodes the returned bytes into Responses. Connect creates the communicator and proxy. In duplex
 * mode it also hosts the container's ByteServicePortal under an identity equal to the terminal id,
 * so the server can call back over the same connection. A timer started by Connect attaches that
 * callback adapter and registers the client whenever the connection has none, and pings otherwise.
 * Every outgoing call first waits in CreateRequestBytes until Connect has set the proxy. Ice
 * failures are reported to the optional connection notifier before being rethrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Ice;
using Selvirio.Authentication;
using Selvirio.Common;
using Selvirio.Formatter;
using log4net;
using Microsoft.Practices.Unity;
using Exception = Ice.Exception;

namespace Selvirio.Communication
{
    public class ServiceCenterPrx : IServiceCenter, IServicePortal
    {
        /// <summary>
        /// Chooses the GZip formatter both for encoding requests and decoding responses, and sets
        /// the flag byte in front of each request.
        /// </summary>
        private readonly bool enableGzip;
        /// <summary>
        /// Read once at construction from ITerminalInfo; it serves as the callback identity, the
        /// registration key and the ping context value.
        /// </summary>
        private readonly string currClientId;

        private bool isStarted;
        private Identity identity;
        private Communicator communicator;
        private ObjectAdapter objectAdapter;
        private ByteServiceCenterPrx servicePrx;
        private Timer onlineCheckTimer;
        /// <summary>
        /// Set while a check runs, so a timer tick that arrives during a slow check returns at
        /// once.
        /// </summary>
        private bool isOnlineChecking;
        private readonly IFormatter formatter = new Formatter.Formatter();
        private readonly IFormatter gzipFormatter = new GZipFormatter();
        private readonly ILog logger = LogManager.GetLogger(typeof(ServiceCenterPrx));
        private readonly IConnectionStatusNotify connectionNotify;

        /// <summary>
        /// When false, timer ticks do nothing, which pauses registration and pings without stopping
        /// the timer.
        /// </summary>
        public bool CanRunCheck { get; set; } = true;

        public ServiceCenterPrx(string adapterName, string serverAddress, int serverPort, bool enableGzip, IConnectionStatusNotify connectionNotify)
        {
            AdapterName = adapterName;
            ServerAddress = serverAddress;
            ServerPort = serverPort;
            this.enableGzip = enableGzip;
            this.connectionNotify = connectionNotify;

            currClientId = Global.Instance.Container.Resolve<ITerminalInfo>().TerminalId;
        }

        #region EndPoint
        public string AdapterName { get; set; }

        public string ServerAddress { get; set; }

        public int ServerPort { get; set; }

        public string EndPoint
        {
            // For example, ServerAddress "host1" and ServerPort 10000 give "tcp -h host1 -p
            // 10000".
            get { return string.Format("tcp -h {0} -p {1}", ServerAddress, ServerPort); }
        }
        #endregion

        public void Connect(bool duplex = true)
        {
            // Calling Connect again while started does nothing; Close must run first before new
            // endpoint settings take effect.
            if (isStarted)
                return;

            communicator = CreateCommunicator();
            // In an Ice proxy string the part before the colon is the object identity, so
            // AdapterName is used as the server object's identity.
            ObjectPrx prx = communicator.stringToProxy(AdapterName + ":" + EndPoint);
            // uncheckedCast makes no remote call, so Connect succeeds even when the server is
            // unreachable; failures appear on the first call or timer tick.
            servicePrx = ByteServiceCenterPrxHelper.uncheckedCast(prx);
            if (duplex)
            {
                identity = communicator.stringToIdentity(currClientId);
                // An adapter created with an empty name has no endpoints of its own; OnlineCheck
                // attaches it to the outgoing connection so that callbacks arrive over that
                // connection.
                objectAdapter = communicator.createObjectAdapter("");
                objectAdapter.add(Global.Instance.Container.Resolve<ByteServicePortal>(), identity);
                objectAdapter.activate();

                TimeSpan tsTime = new TimeSpan(0, 0, 3);
                // The first check runs immediately and then every 3 seconds; without duplex no
                // timer exists, so the client is never registered or pinged.
                onlineCheckTimer = new Timer(OnlineCheck, null, new TimeSpan(0), tsTime);
            }

            isStarted = true;
        }

        public void Close()
        {
            if (!isStarted)
                return;

            try
            {
                onlineCheckTimer?.Dispose();

                // Unregistering is skipped when the notifier reports the connection as down; Ice
                // failures while unregistering are only logged, because Exception here is the Ice
                // exception type.
                if (connectionNotify == null || connectionNotify.IsConnected)
                {
                    try
                    {
                        servicePrx?.Unregister(currClientId, identity);
                    }
                    catch (Exception ex)
                    {
                        logger.Warn(ex);
                    }
                }
                objectAdapter?.destroy();
                communicator?.destroy();
            }
            finally
            {
                // Runs even if destroying the adapter or communicator throws, so a later Connect
                // can start over.
                isStarted = false;
            }
            logger.Debug("ServiceCenterPrx Connect Closed");
        }

        private Communicator CreateCommunicator()
        {
            var initData = new InitializationData();
            initData.properties = Util.createProperties();
            // The value is in kilobytes, which allows messages of up to 100 MB.
            initData.properties.setProperty("Ice.MessageSizeMax", "102400");
            return Util.initialize(initData);
        }

        private void OnlineCheck(object state)
        {
            try
            {
                if (!isStarted)
                    return;

                if (!CanRunCheck)
                    return;

                if (isOnlineChecking)
                    return;

                isOnlineChecking = true;
                if (servicePrx == null)
                    return;
                // A connection without an adapter is a new one, either the first or one
                // re-established after a failure, so the callback adapter is attached and the
                // client is registered again before Connected is raised.
                if (servicePrx.ice_getConnection().getAdapter() == null)
                {
                    servicePrx.ice_getConnection().setAdapter(objectAdapter);
                    servicePrx.Register(currClientId, identity);

                    try
                    {
                        connectionNotify?.Connected();
                    }
                    catch (System.Exception ex)
                    {
                        logger.Error(ex);
                    }
                }
                else
                {
                    // Each ping carries the client id in its context under "selvirio_clientid".
                    var context = servicePrx.ice_getContext() ?? new Dictionary<string, string>();
                    context["selvirio_clientid"] = currClientId;
                    servicePrx.ice_ping(context);
                }
            }
            catch (Exception ex)
            {
                // Notifier errors are caught separately so the original Ice failure is still
                // logged, as a warning here and as an error for non-Ice exceptions below.
                try
                {
                    connectionNotify?.Disconnected();
                }
                catch (System.Exception exc)
                {
                    logger.Error(exc);
                }
                logger.Warn(ex);
            }
            catch (System.Exception ex)
            {
                try
                {
                    connectionNotify?.Disconnected();
                }
                catch (System.Exception exc)
                {
                    logger.Error(exc);
                }
                logger.Error(ex);
            }
            finally
            {
                isOnlineChecking = false;
            }
        }

        /// <summary>
        /// The reply is decoded with the same formatter choice used for the request; a Response
        /// that carries an exception is thrown, not returned.
        /// </summary>
        public Response Invoke(Request request)
        {
            try
            {
                byte[] result = servicePrx.Invoke(CreateRequestBytes(request));
                var response = (Response)(enableGzip ? gzipFormatter.ToObject(result) : formatter.ToObject(result));
                return response.Exception == null ? response : throw response.exception;
            }
            catch (Exception)
            {
                connectionNotify?.Disconnected();
                throw;
            }
        }

        /// <summary>
        /// A successful forward raises Connected when the notifier last reported the connection as
        /// down; only Ice exceptions raise Disconnected before being rethrown.
        /// </summary>
        public Response Invoke(string clientId, Request request)
        {
            try
            {
                byte[] result = servicePrx.Forward(clientId, CreateRequestBytes(request));

                if (connectionNotify != null && !connectionNotify.IsConnected)
                    connectionNotify.Connected();

                var response = (Response)(enableGzip ? gzipFormatter.ToObject(result) : formatter.ToObject(result));
                return response.Exception == null ? response : throw response.exception;
            }
            catch (Exception)
            {
                connectionNotify?.Disconnected();
                throw;
            }
        }

        /// <summary>
        /// One-way: nothing is read back, so only transport errors can surface.
        /// </summary>
        public void InvokeOneway(string clientId, Request request)
        {
            try
            {
                servicePrx.ForwardOneway(clientId, CreateRequestBytes(request));

                if (connectionNotify != null && !connectionNotify.IsConnected)
                    connectionNotify.Connected();
            }
            catch (Exception)
            {
                connectionNotify?.Disconnected();
                throw;
            }
        }

        /// <summary>
        /// Broadcasts the request bytes; success and failure update the notifier the same way as
        /// Forward.
        /// </summary>
        public void Cast(Request request)
        {
            try
            {
                servicePrx.Cast(CreateRequestBytes(request));

                if (connectionNotify != null && !connectionNotify.IsConnected)
                    connectionNotify.Connected();
            }
            catch (Exception)
            {
                connectionNotify?.Disconnected();
                throw;
            }
        }

        /// <summary>
        /// Sends the same request bytes to each listed client in one remote call.
        /// </summary>
        public void CastFor(string[] clients, Request request)
        {
            try
            {
                servicePrx.CastFor(clients, CreateRequestBytes(request));

                if (connectionNotify != null && !connectionNotify.IsConnected)
                    connectionNotify.Connected();
            }
            catch (Exception)
            {
                connectionNotify?.Disconnected();
                throw;
            }
        }
        /// <summary>
        /// Polls every 50 ms until Connect has set servicePrx; if Connect is never called, the loop
        /// does not end.
        /// </summary>
        private byte[] CreateRequestBytes(Request request)
        {
            while (servicePrx == null)
            {
                Thread.Sleep(50);
            }

            using (var stream = new MemoryStream())
            {
                var writer = new StreamReWriter(stream);
                // The layout is one flag byte (1 for GZip, 0 for plain), then an Int32 length and
                // the payload; a 200-byte payload yields 1 + 4 + 200 = 205 bytes.
                writer.WriteByte((byte)(enableGzip ? 1 : 0));
                writer.WriteBytes(enableGzip ? gzipFormatter.ToBytes(request) : this.formatter.ToBytes(request));
                return stream.ToArray();
            }
        }
    }
}
