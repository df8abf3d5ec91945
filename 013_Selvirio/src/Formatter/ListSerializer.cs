/*
 * Registers List<T> as a reference serializer but skips the reference-graph path. ReadToObject and
 * WriteToStream are overridden to hand the list straight to Serialization's collection read and
 * write. The lite and reference methods that the base class requires are left empty, and ReadLite
 * returns null.
 */
using System.Collections.Generic;
using System.IO;

namespace Selvirio.Formatter
{
    public class ListSerializer<T> : RefSerializerBase
    {
        public override void WriteLite(BinaryWriter writer, Stream stream, object obj)
        {

        }

        public override object ReadLite(BinaryReader reader, Stream stream)
        {
            return null;
        }

        public override void WriteRefObjects(Dictionary<int, RefMapping> mappings, object obj)
        {
        }

        public override void ReadRefObjects(Dictionary<int, RefMapping> mappings, RefMapping mapping)
        {
        }

        public override object ReadToObject(BinaryReader reader, short typeTag, Stream stream)
        {
            return Serialization.Instance.ReadCollection<T>(reader, stream);
        }

        public override void WriteToStream(BinaryWriter writer, short typeTag, Stream stream, object value)
        {
            Serialization.Instance.WriteCollection(writer, stream, (List<T>)value);
        }
    }
}
