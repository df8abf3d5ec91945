/*
 * Builds the table of context values sent with a remote call of a method.
 */
using System.Reflection;

namespace Selvirio.Common
{
    /// <summary>
    /// 远程调用的上下文信息工厂
    /// </summary>
    public interface IContextFactory
    {
        IgnoreCaseHashtable CreateContextRecord(MethodBase method);
    }
}
