/*
 * Serializes a Request in two passes. WriteLite writes the service key, the context table and the
 * argument collection inline, and ReadLite must read them back in exactly that order. The method
 * descriptor travels separately as a reference property named "MethodDescriptor". That property is
 * written by WriteRefObjects and restored by ReadRefObjects.
 */
using System.Collections.Generic;
using System.IO;
using Selvirio.Common;
using Selvirio.Formatter;

namespace Selvirio.Communication
{
    internal class RequestSerializer : RefSerializerBase
    {
        public override void WriteLite(BinaryWriter writer, Stream stream, object obj)
        {
            var writeData = (Request)obj;

            //write service key
            Serialization.Instance.WriteToSteam(stream, writeData.serviceKey);

            //write context info
            Serialization.Instance.WriteToSteam(stream, writeData.contextInfo);

            //write params
            Serialization.Instance.WriteCollection<object>(writer, stream, writeData.arguments);
        }

        /// <summary>
        /// The Request returned here still has a null methodDescriptor; it is filled in only when
        /// ReadRefObjects runs for the same object.
        /// </summary>
        public override object ReadLite(BinaryReader reader, Stream stream)
        {
            var readData = new Request
            {
                serviceKey = (string)Serialization.Instance.ReadToObject(stream),
                contextInfo = (IgnoreCaseHashtable)Serialization.Instance.ReadToObject(stream),
                arguments = Serialization.Instance.ReadCollection<object>(reader, stream)
            };
            return readData;
        }

        /// <summary>
        /// The property name "MethodDescriptor" is the lookup key on both sides and must match the
        /// name used in ReadRefObjects.
        /// </summary>
        public override void WriteRefObjects(Dictionary<int, RefMapping> mappings, object obj)
        {
            var writeData = (Request)obj;

            //write method info
            WriteRefProperty(mappings, obj, "MethodDescriptor", writeData.methodDescriptor);
        }

        public override void ReadRefObjects(Dictionary<int, RefMapping> mappings, RefMapping mapping)
        {
            var readData = (Request)mapping.CurrentObject;

            //read method info
            readData.methodDescriptor = this.ReadSingleRefProperty<MethodDescriptor>(mappings, mapping, "MethodDescriptor");
        }
    }
}
