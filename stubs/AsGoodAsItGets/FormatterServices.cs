// Stand-in for AsGoodAsItGets' FormatterServices: before the formatter builds an object of a type that a
// surrogate or ISerializable rebuilds, ResolveObjectConstruction lets the program hand over the object to
// use instead (e.g. the current culture's StringComparer for a comparer type of another runtime).
using System;

namespace AsGoodAsItGets.System.Runtime.Serialization
{
    public static class FormatterServices
    {
        public static event EventHandler<ResolveObjectConstructionEventArgs> ResolveObjectConstruction;

        /// <summary>The object a ResolveObjectConstruction handler gives for <paramref name="type"/>, or null.</summary>
        internal static object Resolve(Type type)
        {
            var handler = ResolveObjectConstruction;
            if (handler == null)
                return null;
            var e = new ResolveObjectConstructionEventArgs(type);
            handler(null, e);
            return e.Result;
        }
    }

    public class ResolveObjectConstructionEventArgs : EventArgs
    {
        public ResolveObjectConstructionEventArgs(Type type)
        {
            Type = type;
        }

        /// <summary>The type the formatter is about to build.</summary>
        public Type Type { get; private set; }

        /// <summary>The object to use instead; left null, the formatter builds one.</summary>
        public object Result { get; set; }
    }
}
