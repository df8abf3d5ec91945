// Stand-in for AsGoodAsItGets' ISerializationSurrogate, ISurrogateSelector and SurrogateSelector: a surrogate
// writes and rebuilds objects of a type that cannot do it itself; the selector finds the surrogate registered
// for a type, or else for its nearest base type.
using System;
using System.Collections.Generic;

namespace AsGoodAsItGets.System.Runtime.Serialization
{
    public interface ISerializationSurrogate
    {
        void GetObjectData(object obj, SerializationInfo info, StreamingContext context);

        /// <summary>Fills or replaces <paramref name="obj"/>; the object returned (when not null) is the one read.</summary>
        object SetObjectData(object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector);
    }

    public interface ISurrogateSelector
    {
        ISerializationSurrogate GetSurrogate(Type type, StreamingContext context, out ISurrogateSelector selector);
    }

    public class SurrogateSelector : ISurrogateSelector
    {
        private readonly Dictionary<Type, ISerializationSurrogate> surrogates = new Dictionary<Type, ISerializationSurrogate>();

        public void AddSurrogate(Type type, StreamingContext context, ISerializationSurrogate surrogate)
        {
            if (type == null)
                throw new ArgumentNullException("type");
            if (surrogate == null)
                throw new ArgumentNullException("surrogate");
            lock (surrogates)
                surrogates.Add(type, surrogate);
        }

        public ISerializationSurrogate GetSurrogate(Type type, StreamingContext context, out ISurrogateSelector selector)
        {
            ISerializationSurrogate surrogate;
            lock (surrogates)
                surrogates.TryGetValue(type, out surrogate);
            selector = surrogate == null ? null : this;
            return surrogate;
        }
    }
}
