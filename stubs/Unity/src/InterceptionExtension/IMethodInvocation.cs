// Stand-in for Microsoft.Practices.Unity.InterceptionExtension 2.x: one intercepted call and its result.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace Microsoft.Practices.Unity.InterceptionExtension
{
    /// <summary>The arguments of an intercepted call, by position or by parameter name.</summary>
    public interface IParameterCollection : IList
    {
        object this[string parameterName] { get; set; }

        string ParameterName(int index);

        ParameterInfo GetParameterInfo(int index);

        bool ContainsParameter(string parameterName);
    }

    public interface IMethodInvocation
    {
        /// <summary>Every argument, in the method's parameter order.</summary>
        IParameterCollection Arguments { get; }

        /// <summary>The arguments that go in (not the out parameters).</summary>
        IParameterCollection Inputs { get; }

        IDictionary<string, object> InvocationContext { get; }

        /// <summary>The object the call is made on (null for a proxy made without a target).</summary>
        object Target { get; }

        MethodBase MethodBase { get; }

        IMethodReturn CreateMethodReturn(object returnValue, params object[] outputs);

        IMethodReturn CreateExceptionMethodReturn(Exception ex);
    }

    public interface IMethodReturn
    {
        /// <summary>The values of the ref and out parameters after the call.</summary>
        IParameterCollection Outputs { get; }

        object ReturnValue { get; set; }

        /// <summary>Thrown by the proxy to its caller when not null.</summary>
        Exception Exception { get; set; }

        IDictionary<string, object> InvocationContext { get; }
    }
}
