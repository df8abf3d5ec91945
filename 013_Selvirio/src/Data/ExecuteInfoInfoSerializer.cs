/*
 * Binary serializer for ExecuteInfo that writes its command text and then its argument table
 * through Serialization.Instance, then reads them back in that same order into a new instance; the
 * reference-mapping hooks do nothing.
 */
using System.Collections.Generic;
using Selvirio.Common;
using System.IO;
using Selvirio.Formatter;

namespace Selvirio.Data
{
    class ExecuteInfoInfoSerializer : RefSerializerBase
    {
        public override void WriteLite(BinaryWriter writer, Stream stream, object obj)
        {
            var info = (ExecuteInfo)obj;
            Serialization.Instance.WriteToSteam(stream, info.CommandText);
            Serialization.Instance.WriteToSteam(stream, info.Arguments);
        }

        /// <summary>
        /// Reads must mirror WriteLite's order; swapping them would cast the argument table to
        /// string.
        /// </summary>
        public override object ReadLite(BinaryReader reader, Stream stream)
        {
            var info = new ExecuteInfo();
            info.commandText = (string)Serialization.Instance.ReadToObject(stream);
            info.arguments = (IgnoreCaseHashtable)Serialization.Instance.ReadToObject(stream);
            return info;
        }

        public override void WriteRefObjects(Dictionary<int, RefMapping> mappings, object obj)
        {

        }

        public override void ReadRefObjects(Dictionary<int, RefMapping> mappings, RefMapping mapping)
        {

        }
    }
}
