// Stand-in for PostSharp.Laos' OnMethodInvocationAspect and MethodInvocationEventArgs: an attribute whose
// OnInvocation handler takes the place of the method's body and may call on to it with Proceed. There is
// no weaver: OnInvocation runs only when some code calls it.
using System;
using System.Reflection;

namespace PostSharp.Laos
{
    [Serializable]
    public abstract class OnMethodInvocationAspect : Attribute
    {
        /// <summary>By default the call goes on to the method's own body.</summary>
        public virtual void OnInvocation(MethodInvocationEventArgs eventArgs)
        {
            eventArgs.Proceed();
        }
    }

    public class MethodInvocationEventArgs : EventArgs
    {
        private readonly object[] arguments;

        /// <param name="method">The method being invoked.</param>
        /// <param name="instance">The object it is invoked on (null for a static method).</param>
        /// <param name="arguments">The call's arguments.</param>
        public MethodInvocationEventArgs(MethodBase method, object instance, object[] arguments)
        {
            Method = method;
            Instance = instance;
            this.arguments = arguments ?? new object[0];
        }

        public MethodBase Method { get; private set; }

        public object Instance { get; private set; }

        /// <summary>The value the call returns; the handler sets it, or Proceed does.</summary>
        public object ReturnValue { get; set; }

        /// <summary>The call's arguments; changes to the array reach Proceed.</summary>
        public object[] GetArgumentArray()
        {
            return arguments;
        }

        /// <summary>Runs the method's own body with the current arguments and keeps its result.</summary>
        public void Proceed()
        {
            try
            {
                ReturnValue = Method.Invoke(Instance, arguments);
            }
            catch (TargetInvocationException ex)
            {
                throw ex.InnerException ?? ex;
            }
        }
    }
}
