namespace Selvirio.Authentication
{
    /// <summary>
    /// 终端信息：TerminalId 为本终端在服务中心的唯一标识
    /// </summary>
    public interface ITerminalInfo
    {
        string TerminalId { get; }
    }
}
