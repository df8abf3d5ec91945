namespace Selvirio.Business
{
    /// <summary>
    /// The hub's anti-fake portal, reached as a remote proxy under "ServerObj" (registered by the
    /// domain container and the client hosts; 030 AntiFakeLabelManagerControl clears a function's
    /// anti-fake query settings through it when the function is deleted).
    /// </summary>
    public interface IAntiFakePortal
    {
        void ClearAntiFakeQuerySetting(string domainNumber, string funcKey);
    }
}
