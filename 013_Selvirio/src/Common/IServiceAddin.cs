/*
 * Declares start and stop for a service add-in, and a manager that takes add-ins and starts and
 * stops services.
 */
namespace Selvirio.Common
{
    /// <summary>
    /// 服务插件
    /// </summary>
    public interface IServiceAddin
    {
        void Start();
        void Stop();
    }

    /// <summary>
    /// 服务插件管理
    /// </summary>
    public interface IServiceAddinManager
    {
        void StartServers();
        void StopServices();
        void AppendService(IServiceAddin service);
    }
}
