/*
 * Turns objects into a tagged binary stream and back. Every value starts with an Int16 tag: 0 for
 * null, 1 for DBNull, 2 for a Type, short.MaxValue for a BinaryFormatter fallback, and otherwise a
 * number registered in the constructor that maps to a CLR type and its ISerializer. WriteToSteam
 * picks the tag by exact runtime type and hands the body to that type's serializer, which may call
 * back into the shared Instance for nested values; ReadToObject reverses this. Three dictionaries
 * hold tag-to-type, type-to-serializer and a lazily built type-to-tag cache, and all three are
 * written under one lock.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using Selvirio.Authentication;
using Selvirio.Common;
using Selvirio.Communication;
using Selvirio.Data;

namespace Selvirio.Formatter
{
    public class Serialization
    {
        /// <summary>
        /// Single shared instance; serializers reach it through Instance to read and write nested
        /// values.
        /// </summary>
        public static readonly Serialization Instance = new Serialization();

        /// <summary>
        /// The numbers here are the wire tags, so the reading and writing sides must register the
        /// same number for each type. Field initializers run before this body, so the serializer
        /// fields are already set when they are passed in. Tags 3xx are scalars, 4xx arrays and 5xx
        /// lists of matching element types, e.g. 303 int, 403 int[], 503 List&lt;int&gt;.
        /// </summary>
        private Serialization()
        {
            AddType(301, typeof (sbyte), valueSerializer);
            AddType(302, typeof (short), valueSerializer);
            AddType(303, typeof (int), valueSerializer);
            AddType(304, typeof (long), valueSerializer);
            AddType(305, typeof (byte), valueSerializer);
            AddType(306, typeof (ushort), valueSerializer);
            AddType(307, typeof (uint), valueSerializer);
            AddType(308, typeof (ulong), valueSerializer);
            AddType(309, typeof (float), valueSerializer);
            AddType(310, typeof (double), valueSerializer);
            AddType(311, typeof (decimal), valueSerializer);
            AddType(312, typeof (bool), valueSerializer);
            AddType(313, typeof (char), valueSerializer);
            AddType(314, typeof (DateTime), valueSerializer);
            AddType(315, typeof (string), valueSerializer);
            AddType(316, typeof (Guid), valueSerializer);
            AddType(317, typeof (IsolationLevel), valueSerializer);

            AddType(401, typeof (sbyte[]), valueSerializer);
            AddType(402, typeof (short[]), valueSerializer);
            AddType(403, typeof (int[]), valueSerializer);
            AddType(404, typeof (long[]), valueSerializer);
            AddType(405, typeof (byte[]), valueSerializer);
            AddType(406, typeof (ushort[]), valueSerializer);
            AddType(407, typeof (uint[]), valueSerializer);
            AddType(408, typeof (ulong[]), valueSerializer);
            AddType(409, typeof (float[]), valueSerializer);
            AddType(410, typeof (double[]), valueSerializer);
            AddType(411, typeof (decimal[]), valueSerializer);
            AddType(412, typeof (bool[]), valueSerializer);
            AddType(413, typeof (char[]), valueSerializer);
            AddType(414, typeof (DateTime[]), valueSerializer);
            AddType(415, typeof (string[]), valueSerializer);
            AddType(416, typeof (Guid[]), valueSerializer);
            AddType(417, typeof (object[]), valueSerializer);

            AddType(501, typeof (List<sbyte>), valueSerializer);
            AddType(502, typeof (List<short>), valueSerializer);
            AddType(503, typeof (List<int>), valueSerializer);
            AddType(504, typeof (List<long>), valueSerializer);
            AddType(505, typeof (List<byte>), valueSerializer);
            AddType(506, typeof (List<ushort>), valueSerializer);
            AddType(507, typeof (List<uint>), valueSerializer);
            AddType(508, typeof (List<ulong>), valueSerializer);
            AddType(509, typeof (List<float>), valueSerializer);
            AddType(510, typeof (List<double>), valueSerializer);
            AddType(511, typeof (List<decimal>), valueSerializer);
            AddType(512, typeof (List<bool>), valueSerializer);
            AddType(513, typeof (List<char>), valueSerializer);
            AddType(514, typeof (List<DateTime>), valueSerializer);
            AddType(515, typeof (List<string>), valueSerializer);
            AddType(516, typeof (List<Guid>), valueSerializer);
            AddType(517, typeof (List<object>), valueSerializer);

            AddType(1001, typeof (RefMapping), refMappingSerializer);
            AddType(1002, typeof (Dictionary<int, RefMapping>), refMappingSerializer);

            AddType(1003, typeof (IgnoreCaseHashtable), valueSerializer);
            AddType(1004, typeof (MethodDescriptor), new MethodDescriptorSerializer());
            AddType(1005, typeof (Request), new RequestSerializer());
            AddType(1006, typeof (Response), new ResponseSerializer());
            AddType(1007, typeof (List<IgnoreCaseHashtable>), valueSerializer);
            AddType(1008, typeof (IgnoreCaseHashtable[]), valueSerializer);

            // One serializer instance can serve several types because each call receives the tag
            // being read or written.
            AddType(1501, typeof (Session), sessionSerializer);
            AddType(1502, typeof (Session[]), sessionSerializer);
            AddType(1503, typeof (List<Session>), sessionSerializer);
            AddType(1504, typeof (Passport), new PassportSerializer());

            AddType(1505, typeof (SelvirioException), new SelvirioExceptionSerializer());

            AddType(2001, typeof (DataTable), dataTableSerializer);
            AddType(2002, typeof (TableInfo), new TableInfoSerializer());
            AddType(2003, typeof (ExecuteInfo), new ExecuteInfoInfoSerializer());
            AddType(2004, typeof (UpdateCollection), new UpdateCollectionSerializer());
        }

        /// <summary>
        /// Tag to type; the first registration of a tag wins.
        /// </summary>
        private readonly Dictionary<short, Type> typeTags = new Dictionary<short, Type>();
        /// <summary>
        /// Type to serializer; a type can be registered under only one tag, since Dictionary.Add
        /// throws on a repeated key.
        /// </summary>
        private readonly Dictionary<Type, ISerializer> typeSerializers = new Dictionary<Type, ISerializer>();
        /// <summary>
        /// Filled by GetTypeTag so later lookups skip the scan of typeTags.
        /// </summary>
        private readonly Dictionary<Type, short> tagMappings = new Dictionary<Type, short>();
        private readonly object typeLock = new object();

        private readonly SessionSerializer sessionSerializer = new SessionSerializer();

        private readonly log4net.ILog logger = log4net.LogManager.GetLogger(typeof (Serialization));

        private readonly DataTableSerializer dataTableSerializer = new DataTableSerializer();
        private readonly RefMappingSerializer refMappingSerializer = new RefMappingSerializer();
        private readonly ValueSerializer valueSerializer = new ValueSerializer();
        private readonly BinaryFormatter formatter = new BinaryFormatter();

        /// <summary>
        /// A null type or serializer is logged and raised as NullReferenceException. A tag already
        /// present is logged at debug level and ignored, leaving the earlier type in place.
        /// </summary>
        public void AddType(short typeTag, Type type, ISerializer serializer)
        {
            if (type == null)
            {
                var exByType = string.Format(Properties.LoggerResources.ERROR_0001, typeTag);
                logger.Error(exByType);
                throw new NullReferenceException(exByType);
            }

            if (serializer == null)
            {
                var exByNull = string.Format(Properties.LoggerResources.ERROR_0002, typeTag, type);
                logger.Error(exByNull);
                throw new NullReferenceException(exByNull);
            }

            if (typeTags.ContainsKey(typeTag))
            {
                logger.DebugFormat(Properties.LoggerResources.DEBUG_0001, typeTag, type, typeTags[typeTag]);
                return;
            }
            // The tag is checked again inside the lock because another thread may have added it
            // between the first check and taking the lock.
            lock (typeLock)
            {
                if (typeTags.ContainsKey(typeTag))
                {
                    logger.DebugFormat(Properties.LoggerResources.DEBUG_0001, typeTag, type, typeTags[typeTag]);
                    return;
                }
                typeTags.Add(typeTag, type);
                typeSerializers.Add(type, serializer);
            }
        }

        /// <summary>
        /// Matches only the exact Type, not base types or interfaces, so a subclass of a registered
        /// type gets -1 and takes the BinaryFormatter path in WriteToSteam. The first hit is cached
        /// in tagMappings under the lock.
        /// </summary>
        public short GetTypeTag(Type type)
        {
            if (tagMappings.ContainsKey(type))
            {
                return tagMappings[type];
            }

            foreach (var pair in typeTags.Where(pair => pair.Value == type))
            {
                if (!tagMappings.ContainsKey(pair.Value))
                {
                    lock (typeLock)
                    {
                        if (!tagMappings.ContainsKey(pair.Value))
                        {
                            tagMappings.Add(pair.Value, pair.Key);
                        }
                    }
                }
                return pair.Key;
            }
            return -1;
        }

        public Type GetTypeByTag(short typeTag)
        {
            return typeTags.ContainsKey(typeTag)
                       ? typeTags[typeTag]
                       : null;
        }

        /// <summary>
        /// Resolves the tag to a type, then the type to a serializer; null when the tag is unknown.
        /// </summary>
        public ISerializer GetSerializer(short typeTag)
        {
            if (typeTags.ContainsKey(typeTag) && typeTags.ContainsKey(typeTag))
            {
                var type = typeTags[typeTag];
                return typeSerializers[type];
            }
            return null;
        }

        public ISerializer GetSerializer(Type type)
        {
            if (typeSerializers.ContainsKey(type) && typeSerializers.ContainsKey(type))
            {
                return typeSerializers[type];
            }
            return null;
        }

        /// <summary>
        /// Reads the Int16 tag first and dispatches on it. Nested serializers get both this reader
        /// and the stream so they can recurse through Instance on the same stream.
        /// </summary>
        public object ReadToObject(Stream stream)
        {
            var reader = new BinaryReader(stream, Encoding.UTF8);

            var typeTag = reader.ReadInt16();

            if (typeTag == 0)
            {
                return null;
            }

            if (typeTag == 1)
            {
                return DBNull.Value;
            }

            // A Type is stored either as a registered tag after a 1 byte, or as a type name string
            // after any other byte; Type.GetType returns null when the name cannot be resolved.
            if (typeTag == 2)
            {
                if (reader.ReadByte() == 1)
                {
                    var customTag = reader.ReadInt16();
                    // An unknown custom tag is logged and thrown rather than returned as null.
                    if (!typeTags.ContainsKey(customTag))
                    {
                        var exByTag = string.Format(Properties.LoggerResources.ERROR_0004, customTag);
                        logger.Error(exByTag);
                        throw new Exception(exByTag);
                    }

                    var customType = GetTypeByTag(customTag);
                    return customType;
                }
                var typeName = reader.ReadString();
                var type = Type.GetType(typeName);
                return type;
            }

            var valueType = GetTypeByTag(typeTag);
            // short.MaxValue marks a value with no registered serializer. It is followed by an
            // Int32 byte count and that many BinaryFormatter bytes, which are read into their own
            // MemoryStream.
            if (valueType == null && typeTag == short.MaxValue)
            {
                var length = reader.ReadInt32();
                var buffer = reader.ReadBytes(length);
                using (var ms = new MemoryStream(buffer))
                {
                    return formatter.Deserialize(ms);
                }
            }

            // Any other unregistered tag leaves valueType null; GetSerializer then calls
            // Dictionary.ContainsKey with null, which throws ArgumentNullException.
            var serializer = GetSerializer(valueType);
            return serializer.ReadToObject(reader, typeTag, stream);
        }

        /// <summary>
        /// Writes the tag before the body so ReadToObject can choose the serializer. Nested values
        /// are written by further calls on the same stream.
        /// </summary>
        public void WriteToSteam(Stream stream, object value)
        {
            var writer = new BinaryWriter(stream, Encoding.UTF8);

            if (value == null)
            {
                writer.Write((short) 0);
                return;
            }
            if (value == DBNull.Value)
            {
                writer.Write((short) 1);
                return;
            }

            // Checked before GetType below, since a Type object's own runtime type has no tag and
            // would otherwise fall back to BinaryFormatter.
            if (value is Type)
            {
                writer.Write((short) 2);
                var type = value as Type;
                var customTag = GetTypeTag(type);
                if (customTag > -1)
                {
                    writer.Write((byte) 1);
                    writer.Write(customTag);
                }
                else
                {
                    writer.Write((byte) 0);
                    // AssemblyQualifiedName lets Type.GetType on the reading side find the type
                    // outside the calling assembly; FullName is used only when that is null.
                    writer.Write(type.AssemblyQualifiedName ?? type.FullName);
                }
                return;
            }

            var valueType = value.GetType();
            var typeTag = GetTypeTag(valueType);

            // Example: a type with no tag, such as a subclass of a registered type, is written as
            // 32767, then its BinaryFormatter length and bytes.
            if (typeTag == -1)
            {
                writer.Write(short.MaxValue);
                using (var ms = new MemoryStream())
                {
                    formatter.Serialize(ms, value);
                    var buffer = ms.ToArray();
                    writer.Write(buffer.Length);
                    writer.Write(buffer);
                }
                return;
            }

            // Throws SelvirioException naming the type when no serializer is registered for it.
            if (!typeSerializers.ContainsKey(valueType))
            {
                throw new SelvirioException("找不到类型的序列化器：'{0}'", valueType);
            }
            var serializer = typeSerializers[valueType];

            writer.Write(typeTag);
            serializer.WriteToStream(writer, typeTag, stream, value);
        }

        /// <summary>
        /// Reads an Int32 count, then that many tagged values through ReadToObject, casting each to
        /// T. A value of another type throws InvalidCastException, and tag 0 gives null, which
        /// casts only when T is a reference or nullable type.
        /// </summary>
        public T[] ReadCollection<T>(BinaryReader reader, Stream stream)
        {
            var count = reader.ReadInt32();
            var collections = new T[count];
            for (int i = 0; i < count; i++)
            {
                collections[i] = (T) ReadToObject(stream);
            }
            return collections;
        }

        /// <summary>
        /// Writes the count through writer, then each element with its own tag through
        /// WriteToSteam, matching ReadCollection; objects must be non-null.
        /// </summary>
        public void WriteCollection<T>(BinaryWriter writer, Stream stream, List<T> objects)
        {
            writer.Write(objects.Count);
            foreach (var o in objects)
            {
                WriteToSteam(stream, o);
            }
        }

        /// <summary>
        /// Array form of the same count-then-tagged-elements layout.
        /// </summary>
        public void WriteCollection<T>(BinaryWriter writer, Stream stream, T[] objects)
        {
            writer.Write(objects.Length);
            foreach (var o in objects)
            {
                WriteToSteam(stream, o);
            }
        }
    }
}
