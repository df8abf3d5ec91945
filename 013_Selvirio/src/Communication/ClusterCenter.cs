/*
 * Routes byte requests across servers registered in a ByteServiceCenterObject's Clients map. A
 * target that is itself a key in that map is called directly. Any other target has its hosting
 * server looked up in the cache, under the hash "client:<id>" and field "ServerId", and is reached
 * by forwarding through that server's proxy. Cast groups its recipients by hosting server, so each
 * server gets one oneway CastFor carrying its whole client list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selvirio.Data;
using Microsoft.Practices.Unity;
using log4net;

namespace Selvirio.Communication
{
    public class ClusterCenter : IClusterCenter
    {        
        private readonly ByteServiceCenterObject serviceCenter;        
        private readonly ICacheAccess cacheAccess;
        private readonly ILog logger ;

        public ClusterCenter(ByteServicePortal center)
        {
            // The center passed in must really be a ByteServiceCenterObject; any other
            // ByteServicePortal throws InvalidCastException here.
            this.serviceCenter = (ByteServiceCenterObject)center;
            cacheAccess = Selvirio.Common.Global.Instance.Container.Resolve<ICacheAccess>();
            logger = LogManager.GetLogger(GetType());
        }

        public IList<string> GetAllServerId()
        {
            // Returns the keys of the center's Clients map, in the map's enumeration order.
            return serviceCenter.Clients.Select(client => client.Key).ToList();
        } 

        public byte[] ForwardNow(string clientId, byte[] request)
        {
            if (serviceCenter.Clients.ContainsKey(clientId))
            {
                // Each Clients entry is itself a keyed map, and its "Proxy" item is the two-way
                // proxy used for synchronous calls.
                var prx = (ByteServicePortalPrx)serviceCenter.Clients[clientId]["Proxy"];
                return prx.Invoke(request);
            }
            else
            {
                String key = "client:" + clientId;
                // The cache records which server the client is attached to. A null or empty value
                // ends the call with a SelvirioException.
                string serverId = (string)cacheAccess.GetHashtableItemValue(key, "ServerId") ;
                if (string.IsNullOrEmpty(serverId))
                {
                    throw new Common.SelvirioException("客户端已下线");
                }

                if (!serviceCenter.Clients.ContainsKey(serverId))
                {
                    throw new Common.SelvirioException("服务端[" + serverId + "]已在阵列中掉线，无法进行中转调用。");
                }
                var prx = (ByteServicePortalPrx)serviceCenter.Clients[serverId]["Proxy"];
                // The server's proxy is cast to a ByteServiceCenter proxy without a remote type
                // check, so that its Forward operation can relay the request to the client it
                // hosts.
                return (byte[])ByteServiceCenterPrxHelper.uncheckedCast(prx).Forward(clientId, request);
            }
            
        }

        public void Cast(string ignoreServerId, string[] clients, byte[] request)
        {
            // Buckets client ids by hosting server, with server-id keys compared ignoring case.
            // For example, clients a and b on S1 and c on S2, with ignoreServerId S2, give {S1:
            // [a, b]}.
            Common.IgnoreCaseDictionary<List<string>> castServers = new Common.IgnoreCaseDictionary<List<string>>();
            foreach(var clientId in clients)
            {
                string clientKey = "client:" + clientId;
                string serverId = (string)cacheAccess.GetHashtableItemValue(clientKey, "ServerId");

                // Skips clients that have no cached server and clients on ignoreServerId. This
                // Equals comparison is case-sensitive, while the bucket keys are not.
                if (string.IsNullOrEmpty(serverId) || serverId.Equals(ignoreServerId))
                    continue;

                if(!castServers.ContainsKey(serverId))
                {
                    castServers[serverId] = new List<string>();
                }

                castServers[serverId].Add(clientId);
            }


            foreach (var item in castServers)
            {
                var serverId = item.Key;
                var clientIds = item.Value;


                // Servers not present in the center's Clients map are skipped, so their clients
                // receive nothing.
                if (serviceCenter.Clients.ContainsKey(serverId))
                {
                    var prx = (ByteServicePortalPrx)serviceCenter.Clients[serverId]["OnewayProxy"];
                    try
                    {
                        // Each server gets one oneway call. A failure is logged and does not stop
                        // delivery to the remaining servers.
                        ByteServiceCenterPrxHelper.uncheckedCast(prx).CastFor(clientIds.ToArray(), request);
                    }
                    catch(System.Exception e)
                    {
                        logger.Error(e);
                    }
                }
            }
        }
    }
}
