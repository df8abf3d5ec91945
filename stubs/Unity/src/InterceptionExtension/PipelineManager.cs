// Stand-in for Microsoft.Practices.Unity.InterceptionExtension 2.x: which handler pipeline runs for
// which method.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Microsoft.Practices.Unity.InterceptionExtension
{
    public class PipelineManager
    {
        private static readonly HandlerPipeline EmptyPipeline = new HandlerPipeline();
        private readonly Dictionary<Tuple<Module, int>, HandlerPipeline> pipelines = new Dictionary<Tuple<Module, int>, HandlerPipeline>();

        // A method is known by its definition (module and metadata token), so the MethodInfo the
        // proxy sees for a call matches the one GetMethods gave, whatever type reflected it, and a
        // generic method's closed form matches its definition.
        private static Tuple<Module, int> Key(MethodBase method)
        {
            return Tuple.Create(method.Module, method.MetadataToken);
        }

        /// <summary>The pipeline set for the method, else an empty one.</summary>
        public HandlerPipeline GetPipeline(MethodBase method)
        {
            HandlerPipeline pipeline;
            lock (pipelines)
            {
                if (pipelines.TryGetValue(Key(method), out pipeline))
                    return pipeline;
            }
            return EmptyPipeline;
        }

        public void SetPipeline(MethodBase method, HandlerPipeline pipeline)
        {
            lock (pipelines)
            {
                pipelines[Key(method)] = pipeline;
            }
        }
    }
}
