// Stand-in for Microsoft.Practices.Unity.InterceptionExtension 2.x: a call handler of a pipeline.
namespace Microsoft.Practices.Unity.InterceptionExtension
{
    public interface ICallHandler
    {
        IMethodReturn Invoke(IMethodInvocation input, GetNextHandlerDelegate getNext);

        int Order { get; set; }
    }
}
