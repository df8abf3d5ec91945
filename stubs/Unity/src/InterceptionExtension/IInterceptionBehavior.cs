// Stand-in for Microsoft.Practices.Unity.InterceptionExtension 2.x: a behavior a proxy runs around
// each call, and the proxy that takes behaviors.
using System;
using System.Collections.Generic;

namespace Microsoft.Practices.Unity.InterceptionExtension
{
    public interface IInterceptionBehavior
    {
        IMethodReturn Invoke(IMethodInvocation input, GetNextInterceptionBehaviorDelegate getNext);

        /// <summary>Interfaces the proxy must implement besides the intercepted one.</summary>
        IEnumerable<Type> GetRequiredInterfaces();

        /// <summary>False when the behavior does nothing, so the proxy skips it.</summary>
        bool WillExecute { get; }
    }

    public interface IInterceptingProxy
    {
        void AddInterceptionBehavior(IInterceptionBehavior interceptor);
    }
}
