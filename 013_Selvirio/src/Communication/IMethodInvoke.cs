/*
 * Reflective-call contract whose Invoke carries the EnabledProxy tag, so Unity tag-matching
 * interception rules can select it.
 */
using System.Reflection;
using Microsoft.Practices.Unity.InterceptionExtension;

namespace Selvirio.Communication
{
    public interface IMethodInvoke
    {
        [Tag("EnabledProxy")]
        object Invoke(object target, MethodInfo methodInfo, object[] arguments);
    }
}
