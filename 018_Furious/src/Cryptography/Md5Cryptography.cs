/*
 * MD5 implementation of the hash base; the string overload returns 32 lowercase hex characters.
 */
using System.Security.Cryptography;
using System.Text;

namespace Furious.Cryptography
{
    /// <summary>
    /// Md5加密操作类
    /// </summary>
    public class Md5Cryptography : Cryptography
    {
        public override byte[] ComputeHash(byte[] buffer)
        {
            using (var hasher = new MD5CryptoServiceProvider())
            {
                return hasher.ComputeHash(buffer);
            }
        }

        public override string ComputeHash(string buffer)
        {
            // Encoding.Default depends on the platform and system settings, so non-ASCII text can
            // hash differently on different machines.
            byte[] buf = Encoding.Default.GetBytes(buffer);
            return ByteArrayToHexString(ComputeHash(buf));
        }
    }
}
