// Stand-in for AsGoodAsItGets' BinaryFormatter: serializes object graphs with the framework's BinaryFormatter,
// consulting this library's surrogate selector and calling this library's ISerializable members, so the
// surrogates and ISerializable types written against AsGoodAsItGets round-trip. Collections rebuilt by a
// surrogate and ISerializable constructors run once the framework has read the whole graph (in the order the
// framework completes them), so they see every element fixed up.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using AsGoodAsItGets.System.Runtime.Serialization.Surrogates.Binary;
using Sys = global::System.Runtime.Serialization;

namespace AsGoodAsItGets.System.Runtime.Serialization.Formatters.Binary
{
    public sealed class BinaryFormatter
    {
        private readonly ISurrogateSelector selector;
        private readonly StreamingContext context;

        public BinaryFormatter(ISurrogateSelector selector, StreamingContext context)
        {
            this.selector = selector;
            this.context = context;
            AssemblyFormat = FormatterAssemblyStyle.Full;
        }

        public FormatterAssemblyStyle AssemblyFormat { get; set; }

        public void Serialize(Stream serializationStream, object graph)
        {
            CreateFormatter(new SelectorAdapter(selector, context)).Serialize(serializationStream, graph);
        }

        public object Deserialize(Stream serializationStream)
        {
            var adapter = new SelectorAdapter(selector, context);
            object graph = CreateFormatter(adapter).Deserialize(serializationStream);
            foreach (Action action in adapter.Deferred)
                action();
            return graph;
        }

        private Sys.Formatters.Binary.BinaryFormatter CreateFormatter(SelectorAdapter adapter)
        {
            return new Sys.Formatters.Binary.BinaryFormatter(adapter, context)
            {
                AssemblyFormat = (Sys.Formatters.FormatterAssemblyStyle)(int)AssemblyFormat
            };
        }

        /// <summary>Gives the framework formatter a surrogate for each type this library handles.</summary>
        private sealed class SelectorAdapter : Sys.ISurrogateSelector
        {
            private readonly ISurrogateSelector selector;
            private readonly StreamingContext context;
            private Sys.ISurrogateSelector next;

            /// <summary>The rebuilding left to do once the framework has read the graph.</summary>
            public readonly List<Action> Deferred = new List<Action>();

            public SelectorAdapter(ISurrogateSelector selector, StreamingContext context)
            {
                this.selector = selector;
                this.context = context;
            }

            public void ChainSelector(Sys.ISurrogateSelector selector)
            {
                next = selector;
            }

            public Sys.ISurrogateSelector GetNextSelector()
            {
                return next;
            }

            public Sys.ISerializationSurrogate GetSurrogate(Type type, Sys.StreamingContext streamingContext, out Sys.ISurrogateSelector found)
            {
                found = this;
                ISurrogateSelector owner;
                ISerializationSurrogate surrogate = selector == null ? null : selector.GetSurrogate(type, context, out owner);
                if (surrogate != null)
                    return new SurrogateAdapter(surrogate, selector, context, Deferred);
                if (typeof(ISerializable).IsAssignableFrom(type))
                    return new SerializableAdapter(context, Deferred);
                if (next != null)
                    return next.GetSurrogate(type, streamingContext, out found);
                found = null;
                return null;
            }
        }

        /// <summary>Runs one of this library's surrogates for the framework formatter.</summary>
        private sealed class SurrogateAdapter : Sys.ISerializationSurrogate
        {
            private readonly ISerializationSurrogate surrogate;
            private readonly ISurrogateSelector selector;
            private readonly StreamingContext context;
            private readonly List<Action> deferred;

            public SurrogateAdapter(ISerializationSurrogate surrogate, ISurrogateSelector selector, StreamingContext context, List<Action> deferred)
            {
                this.surrogate = surrogate;
                this.selector = selector;
                this.context = context;
                this.deferred = deferred;
            }

            public void GetObjectData(object obj, Sys.SerializationInfo info, Sys.StreamingContext streamingContext)
            {
                surrogate.GetObjectData(obj, new SerializationInfo(info), context);
            }

            public object SetObjectData(object obj, Sys.SerializationInfo info, Sys.StreamingContext streamingContext, Sys.ISurrogateSelector ignored)
            {
                object resolved = FormatterServices.Resolve(obj.GetType());
                if (resolved == null && surrogate is IDeferredSurrogate)
                {
                    // The collection stays the object the framework allocated: it is made a working empty one
                    // now and filled once every element it holds is read.
                    DictionarySurrogates.Construct(obj);
                    deferred.Add(() => surrogate.SetObjectData(obj, new SerializationInfo(info), context, selector));
                    return obj;
                }
                object target = resolved ?? obj;
                return surrogate.SetObjectData(target, new SerializationInfo(info), context, selector) ?? target;
            }
        }

        /// <summary>Writes a type implementing this library's ISerializable through GetObjectData and reads it
        /// back through its (SerializationInfo, StreamingContext) constructor.</summary>
        private sealed class SerializableAdapter : Sys.ISerializationSurrogate
        {
            private static readonly Type[] constructorSignature = { typeof(SerializationInfo), typeof(StreamingContext) };
            private readonly StreamingContext context;
            private readonly List<Action> deferred;

            public SerializableAdapter(StreamingContext context, List<Action> deferred)
            {
                this.context = context;
                this.deferred = deferred;
            }

            public void GetObjectData(object obj, Sys.SerializationInfo info, Sys.StreamingContext streamingContext)
            {
                ((ISerializable)obj).GetObjectData(new SerializationInfo(info), context);
            }

            public object SetObjectData(object obj, Sys.SerializationInfo info, Sys.StreamingContext streamingContext, Sys.ISurrogateSelector selector)
            {
                Type type = obj.GetType();
                object resolved = FormatterServices.Resolve(type);
                if (resolved != null)
                    return resolved;
                ConstructorInfo constructor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                                                                  null, constructorSignature, null);
                if (constructor == null)
                    throw new Sys.SerializationException("The constructor to deserialize an object of type " + type.FullName + " was not found.");
                deferred.Add(() =>
                {
                    try
                    {
                        constructor.Invoke(obj, new object[] { new SerializationInfo(info), context });
                    }
                    catch (TargetInvocationException ex)
                    {
                        throw ex.InnerException ?? ex;
                    }
                });
                return obj;
            }
        }
    }
}
