/*
 * Computes MD5 digests and renders them as lowercase hex, used to compare installed files with the
 * server's copies.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace Selvirio.AutoUpdate
{
    public class Md5Cryptography
    {
        public static string ByteArrayToHexString(byte[] buffer)
        {
            StringBuilder returnString = new StringBuilder();

            foreach (byte b in buffer)
            {
                // {0:x} drops the leading zero, so PadLeft makes each byte two digits: 0x0A
                // becomes "0a". A 16-byte MD5 gives 32 characters.
                string temp = String.Format("{0:x}", b).PadLeft(2, '0');
                returnString.Append(temp);
            }
            return returnString.ToString();

        }
        public static byte[] ComputeHash(byte[] buffer)
        {
            using (MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider())
            {
                return md5.ComputeHash(buffer);
            }
        }
        public static string ComputeFileHash(string fileName)
        {
            using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                // The whole file is loaded into memory before hashing.
                byte[] buffer = new byte[stream.Length];
                stream.Read(buffer, 0, (int)stream.Length);
                byte[] hashCode = ComputeHash(buffer);
                return ByteArrayToHexString(hashCode);
            }
        }
    }
}
