/*
 * Contracts for converting objects to byte arrays and back, and for writing or reading single
 * values on streams under a short type tag.
 */
using System.IO;

namespace Selvirio.Formatter
{
    public interface IFormatter
    {
        byte[] ToBytes(object obj);
        object ToObject(byte[] bytes);
    }

    public interface ISerializer
    {
        void WriteToStream(BinaryWriter writer, short typeTag, Stream stream, object value);
        object ReadToObject(BinaryReader reader, short typeTag, Stream stream);
    }
}
