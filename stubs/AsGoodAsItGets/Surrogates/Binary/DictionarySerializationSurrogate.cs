// Stand-in for AsGoodAsItGets' DictionarySerializationSurrogate<TKey, TValue>: writes a dictionary as its keys
// and values and rebuilds the dictionary the formatter allocated, through its type's parameterless constructor
// (so a case-insensitive dictionary gets its comparer back), from them.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace AsGoodAsItGets.System.Runtime.Serialization.Surrogates.Binary
{
    public class DictionarySerializationSurrogate<TKey, TValue> : ISerializationSurrogate, IDeferredSurrogate
    {
        public void GetObjectData(object obj, SerializationInfo info, StreamingContext context)
        {
            var dictionary = (IDictionary<TKey, TValue>)obj;
            var keys = new TKey[dictionary.Count];
            var values = new TValue[dictionary.Count];
            int i = 0;
            foreach (KeyValuePair<TKey, TValue> pair in dictionary)
            {
                keys[i] = pair.Key;
                values[i] = pair.Value;
                i++;
            }
            info.AddValue("Keys", keys);
            info.AddValue("Values", values);
        }

        public object SetObjectData(object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
        {
            var keys = (TKey[])info.GetValue("Keys", typeof(TKey[]));
            var values = (TValue[])info.GetValue("Values", typeof(TValue[]));
            var dictionary = (IDictionary<TKey, TValue>)DictionarySurrogates.Construct(obj);
            for (int i = 0; i < keys.Length; i++)
                dictionary.Add(keys[i], values[i]);
            return dictionary;
        }
    }

    /// <summary>A surrogate that fills the object it is given, which the formatter may therefore do last.</summary>
    internal interface IDeferredSurrogate
    {
    }

    internal static class DictionarySurrogates
    {
        /// <summary>
        /// Runs the parameterless constructor of <paramref name="obj"/>'s type on the object itself, so the
        /// object the formatter allocated (and may already have handed to others in the graph) becomes a
        /// working, empty collection.
        /// </summary>
        internal static object Construct(object obj)
        {
            Type type = obj.GetType();
            ConstructorInfo constructor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                                                              null, Type.EmptyTypes, null);
            if (constructor == null)
                throw new global::System.Runtime.Serialization.SerializationException(type.FullName + " has no parameterless constructor.");
            constructor.Invoke(obj, null);
            return obj;
        }
    }
}
