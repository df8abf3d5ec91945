// Stand-in for PostSharp.Laos' FlowBehavior: what the intercepted method does after an aspect handler.
namespace PostSharp.Laos
{
    public enum FlowBehavior
    {
        /// <summary>The handler's usual course: after OnEntry run the body, after OnException rethrow.</summary>
        Default,
        /// <summary>Go on as if nothing happened (after OnException: swallow the exception).</summary>
        Continue,
        /// <summary>Rethrow the exception held in the event arguments.</summary>
        RethrowException,
        /// <summary>Leave the method at once with the event arguments' ReturnValue.</summary>
        Return
    }
}
