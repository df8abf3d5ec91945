/*
 * Holds per-connection state for a TCP client: the client object, whether it has been verified,
 * and a last-activity time that starts at construction.
 */
using System;
using System.Net.Sockets;

namespace Furious.Communication
{
    public class ClientStatus
    {
        private TcpClient client;
        private bool verifyed;

        /// <summary>The client.</summary>
        public TcpClient Client
        {
            get { return client; }
            set { client = value; }
        }

        /// <summary>是否验证</summary>
        public bool Verifyed
        {
            get { return verifyed; }
            set { verifyed = value; }
        }

        private DateTime lastTime = DateTime.Now;

        public DateTime LastTime
        {
            get { return lastTime; }
            set { lastTime = value; }
        }

        public ClientStatus(TcpClient client)
        {
            this.client = client;
            this.verifyed = false;
            this.lastTime = DateTime.Now;
        }

        /// <summary>
        /// LastTime keeps its field initializer value, the moment of construction, as with the
        /// other constructor.
        /// </summary>
        public ClientStatus(TcpClient client, bool verifyed)
        {
            this.client = client;
            this.verifyed = verifyed;
        }
    }
}
