// Stand-in for PostSharp.Laos' MethodExecutionEventArgs: what an OnMethodBoundaryAspect handler sees of the
// call it wraps. Nothing weaves aspects here; whoever drives an aspect by hand builds these arguments.
using System;
using System.Reflection;

namespace PostSharp.Laos
{
    public class MethodExecutionEventArgs : EventArgs
    {
        private readonly object[] arguments;

        public MethodExecutionEventArgs(MethodBase method, object instance, object[] arguments)
        {
            Method = method;
            Instance = instance;
            this.arguments = arguments ?? new object[0];
        }

        /// <summary>The method being executed.</summary>
        public MethodBase Method { get; private set; }

        /// <summary>The object the method runs on (null for a static method).</summary>
        public object Instance { get; private set; }

        /// <summary>The value the method returns; a handler may replace it.</summary>
        public object ReturnValue { get; set; }

        /// <summary>The exception the method threw, in OnException.</summary>
        public Exception Exception { get; set; }

        /// <summary>What the method does once the handler returns.</summary>
        public FlowBehavior FlowBehavior { get; set; }

        /// <summary>A value a handler keeps from OnEntry to OnExit of the same call.</summary>
        public object MethodExecutionTag { get; set; }

        /// <summary>A copy of the call's arguments.</summary>
        public object[] GetReadOnlyArgumentArray()
        {
            return (object[])arguments.Clone();
        }
    }
}
