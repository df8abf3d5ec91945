/*
 * Calls the method by reflection; an exception thrown inside it arrives wrapped in a
 * TargetInvocationException.
 */
using System.Reflection;
using Selvirio.Common;

namespace Selvirio.Communication
{
    public class MethodInvoke:IMethodInvoke
    {
        public object Invoke(object target, MethodInfo methodInfo, object[] arguments)
        {
            return methodInfo.Invoke(target, arguments);
        }
    }
}
