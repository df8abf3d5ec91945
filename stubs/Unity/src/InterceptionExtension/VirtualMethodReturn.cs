// Stand-in for Microsoft.Practices.Unity.InterceptionExtension 2.x: the result a handler gives back
// for an intercepted call: a return value with the ref/out values, or an exception.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Microsoft.Practices.Unity.InterceptionExtension
{
    public class VirtualMethodReturn : IMethodReturn
    {
        private readonly ParameterCollection outputs;
        private readonly IDictionary<string, object> invocationContext;

        /// <param name="originalInvocation">The call this answers.</param>
        /// <param name="returnValue">The value the proxy returns.</param>
        /// <param name="outputs">The values of the ref and out parameters in their order (all the call's
        /// arguments stay as they are when null).</param>
        public VirtualMethodReturn(IMethodInvocation originalInvocation, object returnValue, object[] outputs)
        {
            invocationContext = originalInvocation.InvocationContext;
            ReturnValue = returnValue;
            ParameterInfo[] parameters = originalInvocation.MethodBase.GetParameters();
            object[] values = new object[parameters.Length];
            for (int i = 0; i < values.Length; i++)
                values[i] = originalInvocation.Arguments[i];
            int k = 0;
            for (int i = 0; i < parameters.Length && outputs != null; i++)
            {
                if (parameters[i].ParameterType.IsByRef && k < outputs.Length)
                    values[i] = outputs[k++];
            }
            this.outputs = new ParameterCollection(values, parameters, p => p.ParameterType.IsByRef);
        }

        /// <param name="originalInvocation">The call this answers.</param>
        /// <param name="exception">The exception the proxy throws to its caller.</param>
        public VirtualMethodReturn(IMethodInvocation originalInvocation, Exception exception)
        {
            invocationContext = originalInvocation.InvocationContext;
            Exception = exception;
            ParameterInfo[] parameters = originalInvocation.MethodBase.GetParameters();
            this.outputs = new ParameterCollection(new object[parameters.Length], parameters, p => false);
        }

        public IParameterCollection Outputs
        {
            get { return outputs; }
        }

        public object ReturnValue { get; set; }

        public Exception Exception { get; set; }

        public IDictionary<string, object> InvocationContext
        {
            get { return invocationContext; }
        }
    }
}
