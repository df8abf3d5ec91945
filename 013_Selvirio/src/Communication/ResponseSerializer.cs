/*
 * Serializes a Response as a single flag byte followed by one object. The flag is 1 for a
 * successful call, and then the object is the return value, which may be null. The flag is 0 when
 * an exception is set, and then the object is that exception. Response has no reference
 * properties, so both reference hooks are empty.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Selvirio.Formatter;

namespace Selvirio.Communication
{
    internal class ResponseSerializer : RefSerializerBase
    {
        public override void WriteLite(BinaryWriter writer, Stream stream, object obj)
        {
            var data = (Response)obj;

            //write is exception
            writer.Write(data.exception == null ? (byte)1 : (byte)0);

            //write returnvalue or exception
            Serialization.Instance.WriteToSteam(stream, data.exception ?? data.returnValue);
        }

        /// <summary>
        /// Only a flag of exactly 1 means success; any other byte value is read as an exception.
        /// </summary>
        public override object ReadLite(BinaryReader reader, Stream stream)
        {
            var readData = new Response();
            if (reader.ReadByte() == 1)
                readData.returnValue = Serialization.Instance.ReadToObject(stream);
            else
                readData.exception = ((Exception)Serialization.Instance.ReadToObject(stream));
            return readData;
        }

        public override void WriteRefObjects(Dictionary<int, RefMapping> mappings, object obj)
        {
        }

        public override void ReadRefObjects(Dictionary<int, RefMapping> mappings, RefMapping mapping)
        {
        }
    }
}
