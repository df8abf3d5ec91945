/*
 * Base for hash providers: subclasses supply ComputeHash, and ByteArrayToHexString writes two
 * lowercase hex digits per byte, so 0x0A becomes "0a".
 */
using System.Text;

namespace Selvirio.Cryptography
{
    public abstract class Cryptography : ICryptography
    {
        public abstract byte[] ComputeHash(byte[] buffer);
        public abstract string ComputeHash(string buffer);

        public string ByteArrayToHexString(byte[] buffer)
        {
            var sb = new StringBuilder();
            foreach (var b in buffer)
            {
                var hex = string.Format("{0:x}", b).PadLeft(2, '0');
                sb.Append(hex);
            }
            return sb.ToString();
        }
    }
}
