/*
 * Declares a factory that builds a Unity interception ICallHandler for a service key.
 */
using Microsoft.Practices.Unity.InterceptionExtension;

namespace Furious.Proxys
{
    public interface ICallHandlerFactory
    {
        ICallHandler Create(string serviceKey);
    }
}
