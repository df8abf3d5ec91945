// Stand-in for Microsoft.Practices.Unity.InterceptionExtension 2.x: the call handlers that run, in
// the given order, around one method.
using System.Collections.Generic;

namespace Microsoft.Practices.Unity.InterceptionExtension
{
    public class HandlerPipeline
    {
        private readonly List<ICallHandler> handlers;

        /// <summary>A pipeline with no handler: the call goes straight on.</summary>
        public HandlerPipeline()
        {
            handlers = new List<ICallHandler>();
        }

        public HandlerPipeline(IEnumerable<ICallHandler> handlers)
        {
            this.handlers = new List<ICallHandler>(handlers);
        }

        public int Count
        {
            get { return handlers.Count; }
        }

        /// <summary>
        /// Runs the first handler; each handler's getNext gives the following handler, and after the
        /// last one the target delegate (a handler that doesn't call it ends the call there).
        /// </summary>
        public IMethodReturn Invoke(IMethodInvocation input, InvokeHandlerDelegate target)
        {
            return Step(0, target)(input, null);
        }

        private InvokeHandlerDelegate Step(int index, InvokeHandlerDelegate target)
        {
            if (index >= handlers.Count)
                return target;
            ICallHandler handler = handlers[index];
            return (input, ignored) => handler.Invoke(input, () => Step(index + 1, target));
        }
    }
}
