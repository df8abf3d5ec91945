/*
 * Packs an object into a self-describing byte array and back, resolving the IFormatter by key from
 * the container each time. ParseStream takes the formatter key from the header, so data parses
 * without the caller naming its formatter.
 */
using System;
using System.Text;

namespace Furious
{
    /// <summary>
    /// Finds formatters in the container by key and writes the key before the data:
    /// one byte holding the key's length, the key in UTF-8, then the formatter's bytes.
    /// </summary>
    public class StreamUtility : IStreamUtility
    {
        private readonly IContainerAdapter containerAdapter;

        public StreamUtility(IContainerAdapter containerAdapter)
        {
            this.containerAdapter = containerAdapter;
        }

        public IFormatter SearchFormatter(string formatterKey)
        {
            return containerAdapter.Resolve<IFormatter>(formatterKey);
        }

        public byte[] CreateStream(string formatterKey, object obj)
        {
            byte[] key = Encoding.UTF8.GetBytes(formatterKey);
            byte[] body = SearchFormatter(formatterKey).ToBytes(obj);
            byte[] data = new byte[1 + key.Length + body.Length];
            // The checked cast throws OverflowException for a key over 255 UTF-8 bytes. For
            // GZipFormatter, which is 13 bytes, data[0] is 13 and the body starts at index 14.
            data[0] = checked((byte)key.Length);
            Buffer.BlockCopy(key, 0, data, 1, key.Length);
            Buffer.BlockCopy(body, 0, data, 1 + key.Length, body.Length);
            return data;
        }

        public object ParseStream(byte[] data, out string formatterKey)
        {
            int keyLength = data[0];
            formatterKey = Encoding.UTF8.GetString(data, 1, keyLength);
            // data must hold at least 1 + keyLength bytes, and everything after the key is the
            // body.
            byte[] body = new byte[data.Length - 1 - keyLength];
            Buffer.BlockCopy(data, 1 + keyLength, body, 0, body.Length);
            return SearchFormatter(formatterKey).ToObject(body);
        }

        public object ParseStream(byte[] data)
        {
            string formatterKey;
            return ParseStream(data, out formatterKey);
        }
    }
}
