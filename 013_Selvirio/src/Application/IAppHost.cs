/*
 * Contract for an application host that is started and later stopped.
 */
namespace Selvirio.Application
{
    /// <summary>
    /// 应用宿主：启动时建立容器并连接服务，停止时断开
    /// </summary>
    public interface IAppHost
    {
        void Start();
        void Stop();
    }
}
