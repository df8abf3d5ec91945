// Stand-in for PostSharp.Laos' OnMethodBoundaryAspect: an attribute whose handlers run at the entry, exit,
// success and exception of the methods it is put on. There is no weaver: the handlers run only when some
// code calls them, never merely because the attribute is present.
using System;

namespace PostSharp.Laos
{
    [Serializable]
    public abstract class OnMethodBoundaryAspect : Attribute
    {
        public virtual void OnEntry(MethodExecutionEventArgs eventArgs)
        {
        }

        public virtual void OnSuccess(MethodExecutionEventArgs eventArgs)
        {
        }

        public virtual void OnException(MethodExecutionEventArgs eventArgs)
        {
        }

        public virtual void OnExit(MethodExecutionEventArgs eventArgs)
        {
        }
    }
}
