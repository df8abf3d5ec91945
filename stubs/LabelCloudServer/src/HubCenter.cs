// Part of the LabelCloud server stand-in: 013's hub (ByteServiceCenterObject) that also tells which registered
// client a request came from, by the remote address its ServicePortal request carries as "ClientIP".
using System;
using System.Linq;
using System.Threading;
using Selvirio.Common;
using Selvirio.Communication;

namespace LabelCloud.Server
{
    public class HubCenter : ByteServiceCenterObject
    {
        public HubCenter(int timeOutSec) : base(timeOutSec)
        {
        }

        private static string RemoteAddress(object connection)
        {
            return connection.ToString().Split('\r', '\n')[1].Replace("remote address = ", string.Empty);
        }

        /// <summary>
        /// The client registered over the connection of the current request. A client registers right after it
        /// connects, on its own thread, so a first call may come before it: that waits a few seconds.
        /// A call made in this process (not over the hub) has none.
        /// </summary>
        public string CurrentClientId()
        {
            var address = ServicePortal.GetCurrentThreadRequest()?.ContextInfo.GetString("ClientIP");
            if (address == null)
                return null;
            for (var wait = 0; wait < 50; wait++)
            {
                var client = Clients.Values.ToList().FirstOrDefault(c => RemoteAddress(c["ConnObj"]) == address);
                if (client != null)
                    return client.GetString("ClientId");
                Thread.Sleep(100);
            }
            throw new SelvirioException("客户端未在服务中心登记: " + address);
        }
    }
}
