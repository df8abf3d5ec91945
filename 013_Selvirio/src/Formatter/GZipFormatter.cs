/*
 * Works like the plain formatter but compresses with GZip. The object is first serialized into a
 * memory buffer, and that buffer is compressed into a second buffer. On read, the whole payload is
 * decompressed into memory, and only then is the object deserialized.
 */
using System.IO;
using System.IO.Compression;

namespace Selvirio.Formatter
{
    public class GZipFormatter : IFormatter
    {
        public byte[] ToBytes(object obj)
        {
            using (MemoryStream readStream = new MemoryStream())
            {
                Serialization.Instance.WriteToSteam(readStream, obj);
                readStream.Seek(0, SeekOrigin.Begin);
                using (MemoryStream stream = new MemoryStream())
                using (GZipStream gfs = new GZipStream(stream, CompressionMode.Compress))
                {
                    var bytes = readStream.ToArray();
                    gfs.Write(bytes, 0, bytes.Length);
                    // Closing the GZip stream writes the last compressed block and the footer.
                    // Without it the returned bytes would be incomplete. ToArray still works on
                    // the closed MemoryStream.
                    gfs.Close();
                    return stream.ToArray();
                }
            }
        }
        public object ToObject(byte[] bytes)
        {
            using (MemoryStream ms = new MemoryStream(bytes))
            using (GZipStream gfs = new GZipStream(ms, CompressionMode.Decompress))
            using (MemoryStream stream = new MemoryStream())
            {
                // The whole payload is decompressed into memory before reading begins.
                gfs.CopyTo(stream);

                gfs.Close();
                // Rewinds so that reading starts at the first decompressed byte, not at the end
                // left by CopyTo.
                stream.Seek(0, SeekOrigin.Begin);
                return Serialization.Instance.ReadToObject(stream);
            }


        }
    }
}
