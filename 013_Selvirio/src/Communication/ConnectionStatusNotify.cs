/*
 * Tracks a connected flag and raises OnStatusChanged only when the flag actually flips, so
 * repeated Connected or Disconnected calls raise no duplicate events; handlers receive the new
 * state.
 */
using Selvirio.Common;

namespace Selvirio.Communication
{
    public class ConnectionStatusNotify:IConnectionStatusNotify
    {
        public bool IsConnected { get; private set; }
        public event ConnectionStatusNotifyEventHandler OnStatusChanged;

        public void Connected()
        {
            if(!IsConnected)
            {
                IsConnected = true;
                if(OnStatusChanged!=null)
                    OnStatusChanged(IsConnected);
            }
        }

        public void Disconnected()
        {
            if(IsConnected)
            {
                IsConnected = false;
                if(OnStatusChanged!=null)
                    OnStatusChanged(IsConnected);
            }
        }
    }
}
