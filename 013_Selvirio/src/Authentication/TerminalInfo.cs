/*
 * Gives each instance a new Guid string as its terminal id, which stays fixed for the instance's
 * lifetime.
 */
using System;

namespace Selvirio.Authentication
{
    /// <summary>
    /// 本进程的终端信息：每个实例一个新的标识（在容器中按单例注册）
    /// </summary>
    public class TerminalInfo : ITerminalInfo
    {
        public string TerminalId { get; } = Guid.NewGuid().ToString();
    }
}
