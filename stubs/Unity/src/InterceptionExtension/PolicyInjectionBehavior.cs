// Stand-in for Microsoft.Practices.Unity.InterceptionExtension 2.x: the behavior that runs the
// handler pipeline a PipelineManager holds for the called method.
using System;
using System.Collections.Generic;

namespace Microsoft.Practices.Unity.InterceptionExtension
{
    /// <summary>
    /// The handler pipeline found for the called method ends by calling the next behavior, so every
    /// handler runs before later behaviors and the target.
    /// </summary>
    public class PolicyInjectionBehavior : IInterceptionBehavior
    {
        private readonly PipelineManager pipelineManager;

        public PolicyInjectionBehavior(PipelineManager pipelineManager)
        {
            this.pipelineManager = pipelineManager;
        }

        public IMethodReturn Invoke(IMethodInvocation input, GetNextInterceptionBehaviorDelegate getNext)
        {
            HandlerPipeline pipeline = pipelineManager.GetPipeline(input.MethodBase);
            return pipeline.Invoke(input, (inner, ignored) => getNext()(inner, getNext));
        }

        public IEnumerable<Type> GetRequiredInterfaces()
        {
            return Type.EmptyTypes;
        }

        public bool WillExecute
        {
            get { return pipelineManager != null; }
        }
    }
}
