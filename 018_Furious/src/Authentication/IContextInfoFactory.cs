/*
 * Declares one operation that builds a ContextInfoBase from a reflected MethodInfo.
 */
using System.Reflection;
using Furious.Communication;

namespace Furious.Authentication
{
    public interface IContextInfoFactory
    {
        ContextInfoBase Create(MethodInfo methodInfo);
    }
}
