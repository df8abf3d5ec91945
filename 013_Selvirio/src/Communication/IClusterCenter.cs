/*
 * Cluster contract: list server ids, forward one client's bytes for a byte reply, and cast bytes
 * to clients.
 */
using System.Collections.Generic;

namespace Selvirio.Communication
{
    public interface IClusterCenter
    {
        IList<string> GetAllServerId();
        byte[] ForwardNow(string clientId, byte[] request);
        void Cast(string ignoreServerId, string[] clients, byte[] request);
    }
}
