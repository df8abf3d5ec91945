// Stand-in for AsGoodAsItGets' StreamingContext: the context a formatter hands to ISerializable types and
// surrogates. It carries nothing the callers read; it converts to the framework's context (all states).
using Sys = global::System.Runtime.Serialization;

namespace AsGoodAsItGets.System.Runtime.Serialization
{
    public struct StreamingContext
    {
        public static implicit operator Sys.StreamingContext(StreamingContext context)
        {
            return new Sys.StreamingContext(Sys.StreamingContextStates.All);
        }
    }
}
