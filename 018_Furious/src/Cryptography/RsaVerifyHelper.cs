/*
 * Static helpers for SHA-1 hashing, PKCS#1 v1.5 RSA signing and verification with keys imported
 * from CSP blobs, conversion between bytes and uppercase hex, and a machine code derived from
 * processor IDs. Signing and verifying expect a hash from ComputeHash, not the raw data.
 */
using System;
using System.Collections.Generic;
using System.Management;
using System.Security.Cryptography;
using System.Text;

namespace Furious.Cryptography
{
    public static class RsaVerifyHelper
    {
        public static byte[] ComputeHash(byte[] sources)
        {
            // Creates a new SHA-1 instance by name on each call; the result is 20 bytes.
            return  HashAlgorithm.Create("sha1").ComputeHash(sources);
        } 

        /// <summary>
        /// The blob must contain the private key. hashBytes must be the 20-byte SHA-1 hash, since
        /// the formatter is set to SHA-1 and signs the hash exactly as given.
        /// </summary>
        public static byte[] CreateSignature(byte[] rsaBytes,byte[] hashBytes)
        {
            //ImportCspBlob 导入公钥／私钥信息
            RSACryptoServiceProvider rsaCsp = new RSACryptoServiceProvider();
            rsaCsp.ImportCspBlob(rsaBytes);

           //创建签名
            RSAPKCS1SignatureFormatter formatter = new RSAPKCS1SignatureFormatter(rsaCsp);
            formatter.SetHashAlgorithm("SHA1");
            return formatter.CreateSignature(hashBytes);
        }

        /// <summary>
        /// A blob holding only the public key is enough here. The method returns false when the
        /// signature does not match the hash.
        /// </summary>
        public static bool VerifySignature(byte[] rsaBytes, byte[] hashBytes, byte[] signatureBytes)
        {
            RSACryptoServiceProvider rsaCsp = new RSACryptoServiceProvider();
            rsaCsp.ImportCspBlob(rsaBytes);

            // 验证
            RSAPKCS1SignatureDeformatter deFormatter = new RSAPKCS1SignatureDeformatter(rsaCsp);
            deFormatter.SetHashAlgorithm("SHA1");
            return deFormatter.VerifySignature(hashBytes, signatureBytes);
        }

        /// <summary>
        /// 字节数组转换成16进制表示
        /// </summary>
        /// <param name="buffer"></param>
        /// <returns></returns>
        public static string ByteArrayToHexString(byte[] buffer)
        {
            StringBuilder builder = new StringBuilder();
            foreach (var b in buffer)
            {
                string s = string.Format("{0:x}", b).PadLeft(2, '0');
                // Unlike Cryptography.ByteArrayToHexString this produces uppercase, so 0xAB
                // becomes "AB" here and "ab" there.
                builder.Append(s.ToUpper());
            }
            return builder.ToString();
        }

        /// <summary>
        /// 16进制字符串转换成字节数组
        /// </summary>
        /// <param name="hexString"></param>
        /// <returns></returns>
        public static byte[] HexStringToByteArray(string hexString)
        {
            // Null or empty input returns null, not an empty array.
            if (string.IsNullOrEmpty(hexString))
            {
                return null;
            }
            if (hexString.Length <= 0)
            {
                return null;
            }
            // Each pair of characters becomes one byte, so "A1ff" gives 0xA1, 0xFF. An odd length
            // makes the last Substring call throw, and AllowHexSpecifier does not accept a "0x"
            // prefix.
            byte[] buffer = new byte[hexString.Length / 2];
            for (int i = 0; i < hexString.Length; i = i + 2)
            {
                string s = hexString.Substring(i,2);
                buffer[i / 2] = byte.Parse(s, System.Globalization.NumberStyles.AllowHexSpecifier);
            }
            return buffer;
        }

        public static string GetLocalMachineCode()
        {
            string result=string.Empty;
            // Processor IDs are concatenated in the order WMI returns them.
            foreach (var moc in GetMoc())
            {
                result += moc;
            }
            Md5Cryptography md5 = new Md5Cryptography();
            // The ASCII bytes go through MD5's byte overload, so Encoding.Default plays no part.
            // The 16-byte hash becomes 32 uppercase hex characters, which are split into four
            // groups of 8 joined by hyphens.
            result = ByteArrayToHexString(md5.ComputeHash(Encoding.ASCII.GetBytes(result)));
            return string.Format("{0}-{1}-{2}-{3}",
                                 result.Substring(0, 8),
                                 result.Substring(8, 8),
                                 result.Substring(16, 8),
                                 result.Substring(24, 8));
        }

        private static string[] GetMoc()
        {
            List<string> infos = new List<string>();

            //CPU序列号 (none when WMI fails, e.g. under Mono, as MachineInfo.GetCpuId)
            try
            {
                // Any WMI failure is swallowed, including a missing ProcessorId, leaving whatever
                // IDs were added before it.
                ManagementClass osMc = new ManagementClass("win32_Processor");
                ManagementObjectCollection colObjs = osMc.GetInstances();
                foreach (ManagementObject  moc in colObjs)
                    infos.Add(moc["ProcessorId"].ToString());
            }
            catch { }
            return infos.ToArray();
        }
    }
}
