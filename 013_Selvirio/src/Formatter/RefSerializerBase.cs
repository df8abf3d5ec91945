/*
 * Base for serializers of object graphs. To write a root object, it first gathers every object
 * reachable through reference properties into a table keyed by GetHashCode. It then writes that
 * table, and after it the type tag and own values of each object. Reading runs in two passes:
 * first every object is rebuilt from its own values, then each serializer restores links through
 * the table, so shared or cyclic references come back as one instance. Subclasses write their own
 * values in WriteLite and ReadLite, and record and resolve links in WriteRefObjects and
 * ReadRefObjects through WriteRefProperty and ReadRefProperty.
 */
using System;
using log4net;
using Selvirio.Properties;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace Selvirio.Formatter
{
    public abstract class RefSerializerBase : ISerializer
    {
        private readonly object loggerLock = new object();
        /// <summary>
        /// Volatile so a thread that reads the field without the lock sees a fully assigned logger.
        /// </summary>
        private volatile ILog logger;

        protected ILog Logger
        {
            get
            {
                if (logger == null)
                {
                    lock (loggerLock)
                    {
                        // Checked again under the lock, so GetLogger runs only once per instance
                        // even when threads race.
                        if (logger == null)
                        {
                            ILog log = LogManager.GetLogger(GetType());
                            return logger = log;
                        }
                    }
                }
                return logger;
            }
        }

        public T[] GetArray<T>(ICollection<T> objects)
        {
            List<T> ts = new List<T>();
            ts.AddRange(objects);
            return ts.ToArray();
        }

        protected T MappingAs<T>(RefMapping mapping)
        {
            return (T) mapping.CurrentObject;
        }

        /// <summary>
        /// The mapping for instance must already be in mappings, or the indexer below throws
        /// KeyNotFoundException. A null property records nothing, so ReadRefProperty later returns
        /// an empty array for that name.
        /// </summary>
        protected void WriteRefProperty(Dictionary<int, RefMapping> mappings, object instance, string propertyName, object property)
        {
            if (property == null)
            {
                return;
            }
            int key = instance.GetHashCode();
            RefMapping mapping = mappings[key];

            int propertyHashCode = property.GetHashCode();

            // An object already in the table is only linked, not traversed again. This stops
            // recursion on cycles and shared objects.
            if (mappings.ContainsKey(propertyHashCode))
            {
                if (!mapping.RefObjects.ContainsKey(propertyName))
                {
                    mapping.refObjects.Add(propertyName, new List<int>());
                }
                // Links are recorded only when the list is empty, so writing the same property
                // twice adds no duplicates.
                if (mapping.RefObjects[propertyName].Count <= 0)
                {
                    if (property is IEnumerable)
                    {
                        foreach (var item in (IEnumerable)property)
                        {
                            if (item != null)
                            {
                                mapping.RefObjects[propertyName].Add(item.GetHashCode());
                            }
                        }
                    }
                    else
                    {
                        mapping.RefObjects[propertyName].Add(propertyHashCode);
                    }
                }
            }
            else
            {
                // A new object is registered before its children are visited, so a cycle back to
                // it takes the branch above.
                RefMapping refMapping = new RefMapping
                {
                    CurrentObject = property,
                    ObjectHahCode = propertyHashCode
                };
                mappings.Add(propertyHashCode, refMapping);
                // For a collection, the link lists its non-null items, not the collection itself.
                // A property holding nodes A and B records [hash(A), hash(B)], and the table gains
                // the collection, A and B.
                if (property is IEnumerable)
                {
                    IEnumerable enumerable = (IEnumerable)property;
                    List<int> refHashCodes = new List<int>();
                    foreach (var item in enumerable)
                    {
                        if (item == null)
                        {
                            continue;
                        }
                        Type type = item.GetType();
                        ISerializer serializer = Serialization.Instance.GetSerializer(type);
                        if (serializer == null)
                        {
                            Logger.ErrorFormat(LoggerResources.ERROR_0003, type);
                            throw new Exception(string.Format(LoggerResources.ERROR_0003, type));
                        }
                        int itemHashCode = item.GetHashCode();

                        if (!mappings.ContainsKey(itemHashCode))
                        {
                            mappings.Add(itemHashCode, new RefMapping
                            {
                                CurrentObject = item,
                                ObjectHahCode = itemHashCode
                            });
                        }
                        ((RefSerializerBase)serializer).WriteRefObjects(mappings, item);
                        refHashCodes.Add(item.GetHashCode());
                    }
                    mapping.RefObjects.Add(propertyName, refHashCodes);

                }
                else
                {
                    Type type = property.GetType();
                    var serializer1 = Serialization.Instance.GetSerializer(type);
                    if (serializer1 == null)
                    {
                        Logger.ErrorFormat(LoggerResources.ERROR_0003, type);
                        throw new Exception(string.Format(LoggerResources.ERROR_0003, type));
                    }
                    ((RefSerializerBase)serializer1).WriteRefObjects(mappings, property);
                    if (!mapping.RefObjects.ContainsKey(propertyName))
                    {
                        mapping.RefObjects.Add(propertyName, new List<int>(new[] { property.GetHashCode() }));
                    }
                }
            }
        }

        /// <summary>
        /// Returns the linked objects in the order they were recorded. A name with no entry, or
        /// with an empty list, gives an empty array. Each hash code must be in mappings, and each
        /// object must cast to T.
        /// </summary>
        protected T[] ReadRefProperty<T>(Dictionary<int, RefMapping> mappings, RefMapping mapping, string properyName) where T : class
        {
            if (mapping.RefObjects.ContainsKey(properyName))
            {
                List<int> objectHashCodes = mapping.RefObjects[properyName];
                if (objectHashCodes.Count <= 0)
                {
                    return new T[0];
                }
                else
                {
                    T[] ts = new T[objectHashCodes.Count];
                    for (int i = 0; i < objectHashCodes.Count; i++)
                    {
                        ts[i] = (T)mappings[objectHashCodes[i]].CurrentObject;
                    }
                    return ts;
                }
            }
            else
            {
                return new T[0];
            }


        }
        /// <summary>
        /// Returns the first linked object, or null when there is none.
        /// </summary>
        protected T ReadSingleRefProperty<T>(Dictionary<int, RefMapping> mappings, RefMapping mapping, string properyName) where T : class
        {
            var ts = ReadRefProperty<T>(mappings, mapping, properyName);
            if (ts != null && ts.Length > 0)
            {
                return ts[0];
            }
            return null;
        }

        protected void WriteFullMetadataObject(BinaryWriter writer, Stream stream, object obj)
        {
            // The root's hash code comes first, so the reader knows which table entry to return.
            writer.Write(obj.GetHashCode()); //first is write hash code

            Dictionary<int, RefMapping> mappings = new Dictionary<int, RefMapping>(); //write mappings

            int objHashCode = obj.GetHashCode();
            if (!mappings.ContainsKey(objHashCode))
            {
                mappings.Add(objHashCode, new RefMapping
                {
                    CurrentObject = obj,
                    ObjectHahCode = objHashCode
                });
            }

            // Fills the table with every object reachable from the root.
            WriteRefObjects(mappings, obj);

            // The table is written before any object data, because the reader needs it to know how
            // many objects follow.
            Serialization.Instance.WriteToSteam(stream, mappings);

            // Objects are written in the table's enumeration order. The reader walks its rebuilt
            // table in its own order, so both orders must match.
            foreach (KeyValuePair<int, RefMapping> pair in mappings)
            {
                Type type = pair.Value.CurrentObject.GetType();
                var serializer = Serialization.Instance.GetSerializer(type);
                if (serializer == null)
                {
                    Logger.ErrorFormat(LoggerResources.ERROR_0003, type);
                    throw new Exception(string.Format(LoggerResources.ERROR_0003, type));
                }

                // The reader reads this tag back as a 16-bit value and uses it to pick the
                // serializer for the next object.
                writer.Write(Serialization.Instance.GetTypeTag(type));
                ((RefSerializerBase)serializer).WriteLite(writer, stream, pair.Value.CurrentObject);
            }
        }

        private object ReadFullMetadataObject(BinaryReader reader, Stream stream)
        {
            int objectHashCode = reader.ReadInt32();


            // Entries come back with CurrentObject unset. The first pass below fills it in.
            Dictionary<int, RefMapping> mappings = (Dictionary<int, RefMapping>)Serialization.Instance.ReadToObject(stream);

            foreach (KeyValuePair<int, RefMapping> pair in mappings)
            {
                short typeTag = reader.ReadInt16();
                var serializer = Serialization.Instance.GetSerializer(typeTag);
                if (serializer == null)
                {
                    Logger.ErrorFormat(LoggerResources.ERROR_0004, typeTag);
                    throw new Exception(string.Format(LoggerResources.ERROR_0004, typeTag));
                }

                // Each ReadLite must consume exactly what the matching WriteLite wrote, or every
                // later object is read out of step.
                pair.Value.CurrentObject = ((RefSerializerBase)serializer).ReadLite(reader, stream);
            }

            // Links are restored only after every object exists, so a reference can point to any
            // entry, including a later one or the object itself.
            foreach (KeyValuePair<int, RefMapping> pair in mappings)
            {
                // Entries whose ReadLite returned null are skipped.
                if (pair.Value.CurrentObject != null)
                {
                    var serializer = Serialization.Instance.GetSerializer(pair.Value.CurrentObject.GetType());
                    ((RefSerializerBase)serializer).ReadRefObjects(mappings, pair.Value);
                }
            }


            // Throws KeyNotFoundException if the root hash is missing from the table.
            return mappings[objectHashCode].CurrentObject;
        }

        public virtual object ReadToObject(BinaryReader reader, short typeTag, Stream stream)
        {
            return ReadFullMetadataObject(reader, stream);
        }

        public virtual void WriteToStream(BinaryWriter writer, short typeTag, Stream stream, object value)
        {

            WriteFullMetadataObject(writer, stream, value);
        }

        /// <summary>
        /// Writes only the object's own values. Links to other objects belong in WriteRefObjects.
        /// </summary>
        public abstract void WriteLite(BinaryWriter writer, Stream stream, object obj);

        public abstract object ReadLite(BinaryReader reader, Stream stream);

        /// <summary>
        /// Registers the object's links through WriteRefProperty on the table of objects being
        /// written.
        /// </summary>
        public abstract void WriteRefObjects(Dictionary<int, RefMapping> mappings, object obj);

        /// <summary>
        /// Sets links on mapping.CurrentObject by reading them from the table through
        /// ReadRefProperty.
        /// </summary>
        public abstract void ReadRefObjects(Dictionary<int, RefMapping> mappings, RefMapping mapping);


    }
}
