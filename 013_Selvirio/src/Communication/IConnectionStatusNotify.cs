/*
 * Connection-state contract: IsConnected reads the state, Connected and Disconnected report
 * transitions, and OnStatusChanged hands subscribers a bool through the delegate below.
 */
namespace Selvirio.Communication
{
    public interface IConnectionStatusNotify
    {
        event ConnectionStatusNotifyEventHandler OnStatusChanged;
        bool IsConnected { get; }
        void Connected();
        void Disconnected();
    }

    /// <summary>
    /// 连线状态通知
    /// </summary>
    /// <param name="connectionStatus">True表示连线，False表示断线</param>
    public delegate void ConnectionStatusNotifyEventHandler(bool connectionStatus);
}
