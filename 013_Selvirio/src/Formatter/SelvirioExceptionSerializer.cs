/*
 * Writes a SelvirioException as its error key, message and stack trace, and reads them back in
 * that order into a new exception. The stack trace is restored through its stackTrace field. The
 * exception links to no other objects, so both reference hooks are empty.
 */
using System.Collections.Generic;
using System.IO;
using Selvirio.Common;

namespace Selvirio.Formatter
{
    public class SelvirioExceptionSerializer : RefSerializerBase
    {
        public override void WriteLite(BinaryWriter writer, Stream stream, object obj)
        {
            SelvirioException e = (SelvirioException) obj;

            Serialization.Instance.WriteToSteam(stream, e.errorKey);
            Serialization.Instance.WriteToSteam(stream, e.Message);
            // StackTrace is null for an exception that was never thrown.
            Serialization.Instance.WriteToSteam(stream, e.StackTrace);
        }

        public override object ReadLite(BinaryReader reader, Stream stream)
        {
            // The unboxing cast needs the key to have been written as an int.
            int errorKey = (int)Serialization.Instance.ReadToObject(stream);
            string message = (string)Serialization.Instance.ReadToObject(stream);
            string stackTrace = (string) Serialization.Instance.ReadToObject(stream);

            SelvirioException e = new SelvirioException(errorKey, message)
            {
                stackTrace = stackTrace
            };
            return e;
        }

        public override void WriteRefObjects(Dictionary<int, RefMapping> mappings, object obj)
        {
            
        }

        public override void ReadRefObjects(Dictionary<int, RefMapping> mappings, RefMapping mapping)
        {
            
        }
    }
}
