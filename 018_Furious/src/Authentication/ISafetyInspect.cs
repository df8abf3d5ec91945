/*
 * Declares one inspection over a ContextInfoBase and a MethodInfo that returns nothing.
 */
using System.Reflection;

namespace Furious.Authentication
{
    public interface ISafetyInspect
    {
        void Inspect(ContextInfoBase contextInfo, MethodInfo methodInfo);
    }
}
