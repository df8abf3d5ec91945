// Stand-in for Microsoft.Practices.Unity.InterceptionExtension 2.x: the delegates that chain call
// handlers and interception behaviors.
namespace Microsoft.Practices.Unity.InterceptionExtension
{
    /// <summary>Calls the next handler in a pipeline, or the target when none is left.</summary>
    public delegate IMethodReturn InvokeHandlerDelegate(IMethodInvocation input, GetNextHandlerDelegate getNext);

    /// <summary>Gives a call handler the delegate that carries the call on.</summary>
    public delegate InvokeHandlerDelegate GetNextHandlerDelegate();

    /// <summary>Calls the next behavior of a proxy, or the target when none is left.</summary>
    public delegate IMethodReturn InvokeInterceptionBehaviorDelegate(IMethodInvocation input, GetNextInterceptionBehaviorDelegate getNext);

    /// <summary>Gives an interception behavior the delegate that carries the call on.</summary>
    public delegate InvokeInterceptionBehaviorDelegate GetNextInterceptionBehaviorDelegate();
}
