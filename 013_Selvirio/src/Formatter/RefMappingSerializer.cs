/*
 * Reads and writes the reference tables used by the reference serializers. Tag 1001 handles one
 * RefMapping: its hash code, then for each property its name, a count and the referenced hash
 * codes. Tag 1002 handles a dictionary of mappings: a count, then each mapping through
 * Serialization.Instance, with each read back as a RefMapping. CurrentObject is never written, so
 * the reader fills it in later.
 */
using System.Collections.Generic;
using System.IO;

namespace Selvirio.Formatter
{
    public class RefMappingSerializer : ISerializer
    {
        public object ReadToObject(BinaryReader reader, short typeTag, Stream stream)
        {
            if (typeTag == 1001)
            {
                RefMapping mapping = new RefMapping
                {
                    ObjectHahCode = reader.ReadInt32()
                };

                int propertyCount = reader.ReadInt32();

                for (int i = 0; i < propertyCount; i++)
                {
                    string propertyName = (string)Serialization.Instance.ReadToObject(stream);
                    List<int> refHashCodes = new List<int>();
                    int count = reader.ReadInt32();

                    for (int j = 0; j < count; j++)
                    {
                        refHashCodes.Add(reader.ReadInt32());
                    }
                    // Names are keys of a dictionary when written, so they arrive unique.
                    mapping.refObjects.Add(propertyName, refHashCodes);
                }

                return mapping;
            }
            if (typeTag == 1002)
            {
                Dictionary<int, RefMapping> mappings = new Dictionary<int, RefMapping>();
                int count = reader.ReadInt32();
                for (int i = 0; i < count; i++)
                {
                    RefMapping mapping = (RefMapping)Serialization.Instance.ReadToObject(stream);
                    // Mappings are keyed again by their stored hash code, the same key that
                    // ReadRefProperty looks up.
                    mappings.Add(mapping.ObjectHahCode, mapping);
                }
                return mappings;
            }
            // Any other tag yields null.
            return null;

        }


        public void WriteToStream(BinaryWriter writer, short typeTag, Stream stream, object value)
        {
            if (typeTag == 1001)
            {
                RefMapping mapping = (RefMapping)value;
                writer.Write(mapping.ObjectHahCode);
                writer.Write(mapping.refObjects.Count);
                foreach (KeyValuePair<string, List<int>> pair in mapping.refObjects)
                {
                    Serialization.Instance.WriteToSteam(stream, pair.Key);
                    writer.Write(pair.Value.Count);
                    foreach (int refValue in pair.Value)
                    {
                        writer.Write(refValue);
                    }
                }
                return;
            }
            // Any other tag writes nothing.
            if (typeTag == 1002)
            {
                Dictionary<int, RefMapping> mappings = (Dictionary<int, RefMapping>) value;
                writer.Write(mappings.Count);
                foreach (KeyValuePair<int, RefMapping> pair in mappings)
                {
                    Serialization.Instance.WriteToSteam(stream, pair.Value);
                }
            }
        }
    }
}
