// Stand-in for Microsoft.Practices.Unity.InterceptionExtension 2.x: an intercepted call on a target
// (or on no target), holding its arguments.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Microsoft.Practices.Unity.InterceptionExtension
{
    /// <summary>
    /// Arguments and Inputs index one shared array, which ArgumentValues also exposes, so a write
    /// through either shows in both. Inputs leaves out only out parameters and keeps ref ones.
    /// </summary>
    public class VirtualMethodInvocation : IMethodInvocation
    {
        private readonly object target;
        private readonly MethodBase methodBase;
        private readonly ParameterCollection arguments;
        private readonly ParameterCollection inputs;
        private readonly Dictionary<string, object> invocationContext = new Dictionary<string, object>();

        internal object[] ArgumentValues { get; private set; }

        public VirtualMethodInvocation(object target, MethodBase targetMethod, params object[] parameterValues)
        {
            this.target = target;
            this.methodBase = targetMethod;
            ArgumentValues = parameterValues ?? new object[0];
            ParameterInfo[] parameters = targetMethod.GetParameters();
            arguments = new ParameterCollection(ArgumentValues, parameters, p => true);
            inputs = new ParameterCollection(ArgumentValues, parameters, p => !p.IsOut);
        }

        public IParameterCollection Arguments
        {
            get { return arguments; }
        }

        public IParameterCollection Inputs
        {
            get { return inputs; }
        }

        public IDictionary<string, object> InvocationContext
        {
            get { return invocationContext; }
        }

        public object Target
        {
            get { return target; }
        }

        public MethodBase MethodBase
        {
            get { return methodBase; }
        }

        public IMethodReturn CreateMethodReturn(object returnValue, params object[] outputs)
        {
            return new VirtualMethodReturn(this, returnValue, outputs);
        }

        public IMethodReturn CreateExceptionMethodReturn(Exception ex)
        {
            return new VirtualMethodReturn(this, ex);
        }
    }
}
