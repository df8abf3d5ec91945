/*
 * MD5 hashing; the string overload encodes text with Encoding.Default, hashes it to a 16-byte
 * digest and returns 32 lowercase hex characters.
 */
using System.Security.Cryptography;
using System.Text;

namespace Selvirio.Cryptography
{
    public class Md5Cryptography : Cryptography
    {
        public override byte[] ComputeHash(byte[] buffer)
        {
            using (var hashfun = new MD5CryptoServiceProvider())
            {
                return hashfun.ComputeHash(buffer);
            }
        }

        public override string ComputeHash(string buffer)
        {
            var bs = Encoding.Default.GetBytes(buffer);
            return ByteArrayToHexString(ComputeHash(bs));
        }
    }
}
