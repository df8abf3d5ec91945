/*
 * Relays byte messages between terminals connected over Ice and tracks which clients are still
 * alive. Register and Unregister keep the clients table and connMapings in step under clientsLock.
 * They also mirror each client's presence into the shared cache under "client:" plus its id.
 * ice_ping, which Invoke also triggers, refreshes a client's last-seen time, and the timer-driven
 * ClientCheck drops clients silent longer than TimeOut. Forward, ForwardOneway, Cast and CastFor
 * deliver to local proxies and pass other traffic to ClusterCenter when it is set. Invoke and
 * InvokeOneway decode a request and hand it to IServicePortal.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using log4net;
using Selvirio.Authentication;
using Selvirio.Common;
using Selvirio.Data;
using Selvirio.Formatter;
using Microsoft.Practices.Unity;

namespace Selvirio.Communication
{
    /// <summary>
    /// 负责终端间的消息转发.
    /// </summary>
    public class ByteServiceCenterObject : ByteServiceCenterDisp_
    {
        /// <summary>
        /// Taken from Global in the constructor; Invoke and InvokeOneway resolve IServicePortal
        /// from it on every call.
        /// </summary>
        private readonly IUnityContainer container;
        /// <summary>
        /// Held in a field so the timer that drives ClientCheck stays referenced for the object's
        /// lifetime.
        /// </summary>
        private readonly Timer timer;
        private readonly ICacheAccess cacheAccess;
        /// <summary>
        /// This terminal's id, written as ServerId into each client's cache entry and passed to
        /// ClusterCenter.Cast as the sending server.
        /// </summary>
        private readonly string serverId;
        /// <summary>
        /// Lets a ClientCheck tick that starts while the previous pass is still running return at
        /// once instead of scanning in parallel.
        /// </summary>
        private bool isChecking;
        /// <summary>
        /// One record per client id, looked up without regard to case, holding ClientId, Ident,
        /// Proxy, OnewayProxy, LastOnTime, ConnObj and, under debug logging, updatecount.
        /// </summary>
        private readonly IgnoreCaseDictionary<IgnoreCaseHashtable> clients = new IgnoreCaseDictionary<IgnoreCaseHashtable>();

        /// <summary>
        /// Reverse lookup from an Ice connection to the client id registered on it, used by
        /// ice_ping when the call carries no id; it is pruned whenever a record is removed or
        /// re-registered on a new connection.
        /// </summary>
        private readonly Dictionary<Ice.Connection, string> connMapings =
            new Dictionary<Ice.Connection, string>();

        /// <summary>
        /// Guards clients and connMapings together, and is passed to every Global.LockOperation
        /// call so both tables change under one lock.
        /// </summary>
        private readonly object clientsLock = new object();

        private readonly ILog logger = LogManager.GetLogger(typeof(ByteServiceCenterObject));

        /// <summary>
        /// The first byte of each incoming request chooses between this plain formatter and the
        /// gzip one below, and the reply is encoded with the same one.
        /// </summary>
        private readonly IFormatter formatter = new Formatter.Formatter();
        private readonly IFormatter gzipFormatter = new GZipFormatter();

        public ByteServiceCenterObject(int timeOutSec)
        {
            container = Global.Instance.Container;
            cacheAccess = container.Resolve<ICacheAccess>();
            serverId = container.Resolve<ITerminalInfo>().TerminalId;
            // TimeOut is at least 5 seconds and the cache lifetime three times that: 3 gives 5 and
            // 15, and 30 gives 30 and 90.
            TimeOut = timeOutSec > 5 ? timeOutSec : 5;
            CacheTimeOut = TimeOut * 3;
            // First check after 1 second, then every 10 seconds, so a silent client can linger for
            // up to about TimeOut plus 10 seconds.
            timer = new Timer(ClientCheck, null, new TimeSpan(0, 0, 0, 1), new TimeSpan(0, 0, 0, 10));
        }

        /// <summary>
        /// The first block rewrites an existing record in place and the second builds and adds a
        /// fresh one; both refresh connMapings and the cache entry.
        /// </summary>
        public override void Register(string clientId, Ice.Identity ident, Ice.Current current__)
        {
            //断线重连
            Global.LockOperation(clients, clientId, true, () =>
            {
                var rec = clients[clientId];
                // A proxy back to the caller's object is built on the same connection the call
                // arrived on, so replies need no separate outgoing connection.
                var clientproxy = ByteServicePortalPrxHelper.uncheckedCast(current__.con.createProxy(ident)).ice_twoway();
                rec["ClientId"] = clientId;
                rec["Ident"] = ident;
                rec["Proxy"] = clientproxy;
                rec["OnewayProxy"] = clientproxy.ice_oneway();
                rec["LastOnTime"] = DateTime.Now;
                // Dropping the old connection's mapping keeps a reconnect over a new connection
                // from leaving an entry that still points at this id.
                var oldCo = (Ice.Connection)rec["ConnObj"];
                if (oldCo != null && connMapings.ContainsKey(oldCo))
                {
                    connMapings.Remove(oldCo);
                }
                rec["ConnObj"] = current__.con;
                if (connMapings.ContainsKey(current__.con))
                {
                    connMapings[current__.con] = clientId;
                }
                else
                {
                    connMapings.Add(current__.con, clientId);
                }
                var key = "client:" + clientId;
                cacheAccess.SetHashtableItem(key, "ServerId", serverId);
                // The cache entry outlives the local timeout by a factor of three, so it stays
                // present across a few missed pings.
                cacheAccess.UpdateExpireTime(key, CacheTimeOut);
                logger.InfoFormat("客户端[{0}]重连接成功.", clientId);
            }, clientsLock);
            //新连接
            Global.LockOperation(clients, clientId, false, () =>
            {
                // Proxies are stored in both forms: the two-way one for Forward and Android
                // clients, the oneway one for other broadcasts.
                var clientproxy = ByteServicePortalPrxHelper.uncheckedCast(current__.con.createProxy(ident)).ice_twoway();
                var newclient = new IgnoreCaseHashtable
                {
                    { "ClientId", clientId }, 
                    { "Ident", ident },
                    { "Proxy", clientproxy }, 
                    { "OnewayProxy", clientproxy.ice_oneway() },
                    { "LastOnTime", DateTime.Now }, 
                    { "ConnObj", current__.con } 
                };
                clients.Add(clientId, newclient);
                if (connMapings.ContainsKey(current__.con))
                {
                    connMapings[current__.con] = clientId;
                }
                else
                {
                    connMapings.Add(current__.con, clientId);
                }
                var key = "client:" + clientId;
                cacheAccess.SetHashtableItem(key, "ServerId", serverId);
                cacheAccess.UpdateExpireTime(key, CacheTimeOut);
                logger.InfoFormat("客户端[{0}]连接成功.", clientId);
            }, clientsLock);
        }

        /// <summary>
        /// Removes the mapping of the calling connection, the client record and the cache key, so
        /// the client disappears both locally and from the shared cache.
        /// </summary>
        public override void Unregister(string clientId, Ice.Identity ident, Ice.Current current__)
        {
            Global.LockOperation(clients, clientId, true, () =>
            {
                var conn = current__.con;
                if (connMapings.ContainsKey(conn))
                {
                    connMapings.Remove(conn);
                }
                clients.Remove(clientId);
                cacheAccess.DeleteKey("client:" + clientId);
                logger.InfoFormat("客户端[{0}]退出成功.", clientId);
            }, clientsLock);
        }

        /// <summary>
        /// 心跳检测.
        /// </summary>
        /// <param name="current"></param>
        public override void ice_ping(Ice.Current current)
        {
            base.ice_ping(current);
            // The id comes from the call context when the client supplies it, otherwise from the
            // connection it pinged on.
            var clientId = string.Empty;
            //如果没有提供客户端ID
            if (current.ctx != null && current.ctx.ContainsKey("selvirio_clientid"))
            {
                clientId = current.ctx["selvirio_clientid"];
            }
            if (clientId == string.Empty)
            {
                //检测当前通信链路是否已被记录.
                if (!connMapings.ContainsKey(current.con))
                {
                    //如果没有则忽略此次请求.
                    return;
                }
                lock (clientsLock)
                {
                    if (connMapings.ContainsKey(current.con))
                    {
                        clientId = connMapings[current.con];
                    }
                }
                if (string.IsNullOrEmpty(clientId))
                {
                    return;
                }
            }
            Global.LockOperation(clients, clientId, true, () =>
            {
                try
                {
                    var rec = clients[clientId];
                    // Refreshing LastOnTime is what keeps ClientCheck from removing this client.
                    rec["LastOnTime"] = DateTime.Now;
                    var key = "client:" + clientId;
                    cacheAccess.SetHashtableItem(key, "ServerId", serverId);
                    cacheAccess.UpdateExpireTime(key, CacheTimeOut);
                    if (logger.IsDebugEnabled)
                    {
                        // updatecount grows only while debug logging is on, and only the first
                        // five pings per record write a debug line.
                        if (!rec.ContainsKey("updatecount"))
                        {
                            rec["updatecount"] = 1;
                        }
                        else
                        {
                            rec["updatecount"] = (int)rec["updatecount"] + 1;
                        }
                        if ((int)rec["updatecount"] <= 5)
                        {
                            logger.Debug("客户端[" + clientId + "]更新最后连接时间成功.");
                        }
                    }
                }
                catch (Exception ex)
                {
                    logger.Error(ex);
                }
            }, clientsLock);
        }

        /// <summary>
        /// Seconds of silence after which ClientCheck removes a client.
        /// </summary>
        protected int TimeOut { get; set; }

        /// <summary>
        /// 应用服务连接的缓存时间.
        /// </summary>
        protected int CacheTimeOut { get; set; }

        protected internal IgnoreCaseDictionary<IgnoreCaseHashtable> Clients
        {
            get { return clients; }
        }

        private void ClientCheck(object state)
        {
            if (isChecking)
                return;
            try
            {
                isChecking = true;
                // The scan works on a copy taken under the lock, so the time checks run without
                // holding clientsLock for the whole pass.
                var clientsCopy = new IgnoreCaseDictionary<IgnoreCaseHashtable>();
                lock (clientsLock)
                {
                    foreach (var client in clients)
                    {
                        clientsCopy.Add(client.Key, client.Value);
                    }
                }
                foreach (var client in clientsCopy)
                {
                    var clientCopy = client;
                    var rec = clientCopy.Value;
                    // A record without LastOnTime is stamped now, so it survives at least one more
                    // TimeOut.
                    if (!rec.ContainsKey("LastOnTime"))
                    {
                        rec["LastOnTime"] = DateTime.Now;
                    }
                    // With TimeOut 30 and a client last seen at second 0, a check at second 30
                    // keeps it and one at second 31 removes it.
                    if (((DateTime)rec["LastOnTime"]).AddMilliseconds(TimeOut * 1000) >= DateTime.Now)
                        continue;
                    // Only the local record and connection mapping are removed here; the cache
                    // entry is not deleted.
                    Global.LockOperation(clients, client.Key, true, () =>
                    {
                        var conn = (Ice.Connection)rec["ConnObj"];
                        if (connMapings.ContainsKey(conn))
                        {
                            connMapings.Remove(conn);
                        }
                        clients.Remove(clientCopy.Key);
                    }, clientsLock);
                    logger.InfoFormat("客户端[{0}]连接丢失, 将被从通信链路中移除", clientCopy.Key);
                }
            }
            finally
            {
                isChecking = false;
            }
        }

        /// <summary>
        /// Optional; when null, messages for clients not held here are dropped and broadcasts reach
        /// local clients only.
        /// </summary>
        public IClusterCenter ClusterCenter { get; set; }

        /// <summary>
        /// 转发消息，如果是本机客户端则直接发送，如果超不是本地客户端则由集群服务器根据情况对本机客户端或非本机客户端消息进行转发
        /// </summary>
        protected byte[] ForwardNow(string clientId, byte[] request)
        {
            // Stays null unless a local proxy answers or the cluster forwards the message.
            byte[] responsedata = null;
            // This process's own client id from Global, compared below so a message addressed to
            // it is not sent out to the cluster.
            var cid = Global.Instance["_ClientId_"];
            IgnoreCaseHashtable rec = null;
            // rec stays null unless the lambda runs and reads a record, which selects the cluster
            // branch below.
            Global.LockOperation(clients, clientId, true, () =>
            {
                rec = clients[clientId];
            }, clientsLock);
            if (rec != null)
            {
                var ch = (ByteServicePortalPrx)rec["Proxy"];
                try
                {
                    responsedata = ch.Invoke(request);
                }
                catch (Exception ex)
                {
                    logger.Error(ex);
                    // A failure on a local client is logged and rethrown to the Forward caller,
                    // whereas a cluster failure below is only logged and yields null.
                    throw;
                }
            }
            else
            {
                try
                {
                    if (!Equals(clientId, cid) && ClusterCenter != null)
                    {
                        responsedata = ClusterCenter.ForwardNow(clientId, request);
                    }
                }
                catch (Exception ex)
                {
                    logger.Error(ex);
                }
            }
            return responsedata;
        }

        public override byte[] Forward(string client, byte[] request, Ice.Current current__)
        {
            // Two-way forwarding; the target's reply bytes, or null, go straight back to the
            // caller.
            return ForwardNow(client, request);
        }

        public override void ForwardOneway(string clientId, byte[] request, Ice.Current current__)
        {
            IgnoreCaseHashtable rec = null;
            Global.LockOperation(clients, clientId, true, () =>
            {
                rec = clients[clientId];
            }, clientsLock);
            if (rec != null)
            {
                // Clients whose id starts with "Android:" are reached through the two-way proxy;
                // all others use the oneway one.
                var rpc = clientId.StartsWith("Android:") ? (ByteServicePortalPrx)rec["Proxy"] : (ByteServicePortalPrx)rec["OnewayProxy"];
                try
                {
                    rpc.InvokeOneway(request);
                }
                catch (Exception ex)
                {
                    logger.Error(ex);
                }
            }
        }

        /// <summary>
        /// Sends to every local client and then asks the cluster to send to all servers.
        /// </summary>
        public override void Cast(byte[] request, Ice.Current current__)
        {
            KeyValuePair<string, IgnoreCaseHashtable>[] snapshot;
            lock (clientsLock)
            {
                // The snapshot is taken under the lock, so clients registering or leaving during
                // the sends do not disturb the loop.
                snapshot = clients.ToArray();
            }
            foreach (var c in snapshot)
            {
                var clientRec = c.Value;
                // Each send runs on a pool thread, so a blocking two-way call to one Android
                // client does not hold up the rest.
                ThreadPool.QueueUserWorkItem(state =>
                {
                    var android = clientRec["ClientId"].ToString().StartsWith("Android:");
                    var rpc = android ? (ByteServicePortalPrx)clientRec["Proxy"] : (ByteServicePortalPrx)clientRec["OnewayProxy"];
                    try
                    {
                        if (android)
                        {
                            // Android clients get a blocking two-way call whose reply is
                            // discarded.
                            rpc.Invoke(request);
                        }
                        else
                        {
                            rpc.InvokeOneway(request);
                        }
                    }
                    catch (Exception ex)
                    {
                        logger.Error(ex);
                    }
                });
            }
            if (ClusterCenter != null)
            {
                var allServerId = ClusterCenter.GetAllServerId();
                // This server's id goes with the list of all server ids.
                ClusterCenter.Cast(serverId, allServerId.ToArray(), request);
            }
        }

        /// <summary>
        /// The parameter hides the field of the same name, hence this.clients below.
        /// </summary>
        public override void CastFor(string[] clients, byte[] request, Ice.Current current__)
        {
            foreach (var clientId in clients)
            {
                IgnoreCaseHashtable clientRec;
                // Ids not registered here are skipped locally.
                if (!this.clients.TryGetValue(clientId, out clientRec))
                    continue;
                ThreadPool.QueueUserWorkItem(state =>
                {
                    var android = clientId.StartsWith("Android:");
                    var rpc = android ? (ByteServicePortalPrx)clientRec["Proxy"] : (ByteServicePortalPrx)clientRec["OnewayProxy"];
                    try
                    {
                        if (android)
                        {
                            rpc.Invoke(request);
                        }
                        else
                        {
                            rpc.InvokeOneway(request);
                        }
                    }
                    catch (Exception ex)
                    {
                        logger.Error(ex);
                    }
                });
            }
            // The full id list goes to the cluster, including ids already delivered locally.
            ClusterCenter?.Cast(serverId, clients, request);
        }

        public override byte[] Invoke(byte[] request, Ice.Current current__)
        {
            // Each request also counts as a heartbeat, and running the ping on its own thread
            // keeps it from delaying the request.
            var t = new Thread(() => ice_ping(current__));
            t.Start();
            using (var stream = new MemoryStream(request))
            {
                var s = new StreamReWriter(stream);
                // Framing: one flag byte, where 1 means gzip, followed by the serialized Request
                // read by StreamReWriter.
                var gzip = s.ReadByte() == 1;
                var buffer = s.ReadBytes();
                var req = (Request)(gzip ? gzipFormatter.ToObject(buffer) : formatter.ToObject(buffer));
                if (req.contextInfo == null)
                {
                    req.contextInfo = new IgnoreCaseHashtable();
                }
                // The client address is the second element of the connection description split at
                // line breaks, with its "remote address = " label removed.
                req.ContextInfo["ClientIP"] = current__.con.ToString().Split('\r', '\n')[1].Replace("remote address = ", string.Empty);
                var ret = container.Resolve<IServicePortal>().Invoke(req);
                // The reply is encoded with the same formatter the request used, so a gzip request
                // gets a gzip reply.
                return gzip ? gzipFormatter.ToBytes(ret) : formatter.ToBytes(ret);
            }
        }

        /// <summary>
        /// Same decoding as Invoke, but no heartbeat thread is started and the result is discarded.
        /// </summary>
        public override void InvokeOneway(byte[] request, Ice.Current current__)
        {
            using (var stream = new MemoryStream(request))
            {
                var s = new StreamReWriter(stream);
                var gzip = s.ReadByte() == 1;
                var buffer = s.ReadBytes();
                var req = (Request)(gzip ? gzipFormatter.ToObject(buffer) : formatter.ToObject(buffer));
                if (req.contextInfo == null)
                {
                    req.contextInfo = new IgnoreCaseHashtable();
                }
                req.ContextInfo["ClientIP"] = current__.con.ToString().Split('\r', '\n')[1].Replace("remote address = ", string.Empty);
                container.Resolve<IServicePortal>().Invoke(req);
            }
        }
    }
}
