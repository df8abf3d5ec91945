/*
 * Declares calling a MethodInfo with arguments under a service key, plus an exception event whose
 * handlers can set tryAgain by reference.
 */
using System;
using System.Reflection;

namespace Furious.Communication
{
    public delegate void ExceptionEventHandler(Exception exception, ref bool tryAgain);

    public interface IRemoteInvoke
    {
        object Invoke(string serviceKey, MethodInfo methodInfo, params object[] arguments);

        event ExceptionEventHandler OnResponseException;
    }
}
