/*
 * Abstract base for hash helpers: subclasses supply both ComputeHash overloads, and the shared
 * ByteArrayToHexString renders results as lowercase hex.
 */
using System.Security.Cryptography;
using System.Text;

namespace Furious.Cryptography
{
    /// <summary>
    /// 加密操作类
    /// </summary>
    public abstract class Cryptography :  ICryptography
    {
        public abstract byte[] ComputeHash(byte[] buffer);
        public abstract string ComputeHash(string buffer);
        public string ByteArrayToHexString(byte[] buffer)
        {
            StringBuilder builder = new StringBuilder();
            foreach (var b in buffer)
            {
                // Pads each byte to two digits, so 0x0A becomes "0a" rather than "a".
                string s = string.Format("{0:x}", b).PadLeft(2, '0');
                builder.Append(s);
            }
            return builder.ToString();
        }
    }
}
