/*
 * Serializes a MethodDescriptor as three items in a fixed order: the name, the declaring type,
 * then the collection of argument types. ReadLite reads them back in the same order, so the write
 * and read steps must change together.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Selvirio.Formatter;

namespace Selvirio.Communication
{
    internal class MethodDescriptorSerializer : RefSerializerBase
    {
        public override void WriteLite(BinaryWriter writer, Stream stream, object obj)
        {
            MethodDescriptor descriptor = (MethodDescriptor)obj;
            Serialization.Instance.WriteToSteam(stream, descriptor.name);
            Serialization.Instance.WriteToSteam(stream, descriptor.declaringType);
            Serialization.Instance.WriteCollection<Type>(writer, stream, descriptor.argumentTypes);
        }
        public override object ReadLite(BinaryReader reader, Stream stream)
        {
            return new MethodDescriptor()
                        {
                            name = (String)Serialization.Instance.ReadToObject(stream),
                            declaringType=(Type)Serialization.Instance.ReadToObject(stream),
                            argumentTypes=Serialization.Instance.ReadCollection<Type>(reader, stream)
                        };
        }

        /// <summary>
        /// Both reference-mapping overrides do nothing, so descriptors add no entries to the
        /// mappings.
        /// </summary>
        public override void WriteRefObjects(Dictionary<int, RefMapping> mappings, object obj)
        {
        }

        public override void ReadRefObjects(Dictionary<int, RefMapping> mappings, RefMapping mapping)
        {
        }
    }
}
