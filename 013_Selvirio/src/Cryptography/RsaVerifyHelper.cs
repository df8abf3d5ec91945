/*
 * Static RSA and hashing helpers built on the .NET crypto providers, with keys passed as CSP blobs
 * or as providers. SHA1 hashes are signed and checked with PKCS#1 signatures. Encode and Decode
 * wrap OAEP encryption of UTF-8 text in uppercase hex. Encrypt and Decrpyt split raw bytes into
 * key-sized blocks with PKCS#1 v1.5 padding, so input longer than one block can be handled. The
 * two hex helpers reverse each other, and GetLocalMachineCode turns the machine's processor ids
 * into a grouped MD5 code.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Management;
using System.Security.Cryptography;
using System.Text;

namespace Selvirio.Cryptography
{
    public static class RsaVerifyHelper
    {
        /// <summary>
        /// 验证文本值，生成160位hash值
        /// </summary>
        /// <param name="sources">验证文本值</param>
        /// <returns>返回hash值</returns>
        public static byte[] ComputeHash(byte[] sources)
        {
            // 创建hash值
            return HashAlgorithm.Create("sha1").ComputeHash(sources);
        }

        /// <summary>
        /// 创建签名
        /// </summary>
        /// <param name="rsaBytes">RSA算法密钥</param>
        /// <param name="hashBytes">hash值</param>
        /// <returns>签名值</returns>
        public static byte[] CreateSignature(byte[] rsaBytes, byte[] hashBytes)
        {
            // 用私钥对hash值签名
            var o = new RSACryptoServiceProvider(); // 申明一个RSA算法服务类
            o.ImportCspBlob(rsaBytes); // 把密钥导入指定RSA算法服务类o
            var signData = new RSAPKCS1SignatureFormatter(o); // 构建RSA算法签名类
            signData.SetHashAlgorithm("SHA1"); // 指定hash值类型
            return signData.CreateSignature(hashBytes); // 创建签名值
        }

        /// <summary>
        /// 验证签名
        /// </summary>
        /// <param name="rsaBytes">RSA算法密钥</param>
        /// <param name="hashBytes">hash值</param>
        /// <param name="signatureBytes">签名值</param>
        /// <returns>验证结果</returns>
        public static bool VerifySignature(byte[] rsaBytes, byte[] hashBytes, byte[] signatureBytes)
        {
            // 生成验证签名所需的RSA秘钥
            var o = new RSACryptoServiceProvider(); // 声明一个RSA算法服务类
            o.ImportCspBlob(rsaBytes); // 把密钥导入指定RSA算法服务类o
            var verify = new RSAPKCS1SignatureDeformatter(o); // 构建验证类verify
            verify.SetHashAlgorithm("SHA1"); // 指定hash值类型
            return verify.VerifySignature(hashBytes, signatureBytes); // 生成验证结果
        }

        /// <summary>
        /// 字节数组转换成16进制字符串
        /// </summary>
        /// <param name="buffer"></param>
        /// <returns></returns>
        public static string ByteArrayToHexString(byte[] buffer)
        {
            var sb = new StringBuilder();
            foreach (var b in buffer)
            {
                var hex = string.Format("{0:x}", b).PadLeft(2, '0');
                sb.Append(hex.ToUpper());
            }
            return sb.ToString();
        }

        /// <summary>
        /// 16进制字符串转化成字符数组
        /// </summary>
        /// <param name="hexString"></param>
        /// <returns></returns>
        public static byte[] HexStringToByteArray(string hexString)
        {
            if (string.IsNullOrEmpty(hexString))
            {
                return null;
            }
            if (hexString.Length <= 0)
            {
                return null;
            }
            var byteArray = new byte[hexString.Length / 2];
            for (var i = 0; i < hexString.Length; i += 2)
            {
                var tmp = hexString.Substring(i, 2);
                byteArray[i / 2] = byte.Parse(tmp, System.Globalization.NumberStyles.AllowHexSpecifier);
            }
            return byteArray;
        }

        /// <summary>
        /// The processor ids are concatenated, hashed with MD5 over their ASCII bytes and written
        /// as 32 uppercase hex digits.
        /// </summary>
        public static string GetLocalMachineCode()
        {
            var md5Txt = string.Empty;
            foreach (var m in GetMoc())
            {
                md5Txt += m;
            }
            md5Txt = ByteArrayToHexString(new Md5Cryptography().ComputeHash(Encoding.ASCII.GetBytes(md5Txt)));
            // The 32 digits are split into four groups of 8 joined by hyphens.
            return string.Format("{0}-{1}-{2}-{3}", md5Txt.Substring(0, 8), md5Txt.Substring(8, 8), md5Txt.Substring(16, 8), md5Txt.Substring(24, 8));
        }

        /// <summary>
        /// Queries WMI for processors and collects one ProcessorId per processor, in the order the
        /// instances come back.
        /// </summary>
        private static string[] GetMoc()
        {
            var mocList = new List<string>();
            var mc = new ManagementClass("win32_Processor");
            ManagementObjectCollection moc = mc.GetInstances();
            foreach (ManagementObject item in moc)
            {
                mocList.Add(item["ProcessorId"].ToString());
            }
            return mocList.ToArray();
        }

        /// <summary>
        /// Passing true selects OAEP padding; the ciphertext is returned as uppercase hex, which
        /// Decode turns back into bytes before decrypting with the matching private key.
        /// </summary>
        public static string Encode(byte[] publicKey, string message)
        {
            var csp = new RSACryptoServiceProvider();
            csp.ImportCspBlob(publicKey);
            return ByteArrayToHexString(csp.Encrypt(Encoding.UTF8.GetBytes(message), true));
        }

        public static string Decode(byte[] privateKey, string encodeData)
        {
            var csp = new RSACryptoServiceProvider();
            csp.ImportCspBlob(privateKey);
            return Encoding.UTF8.GetString(csp.Decrypt(HexStringToByteArray(encodeData), true));
        }

        /// <summary>
        /// 使用RSA公钥加密
        /// </summary>
        /// <param name="key"></param>
        /// <param name="context"></param>
        /// <returns></returns>
        public static byte[] Encrypt(RSACryptoServiceProvider key, byte[] context)
        {
            //如果加密字节长度大于秘钥长度待减去11则到用分组加密。
            var maxLength = key.KeySize / 8 - 11;
            if (context.Length <= maxLength)
            {
                return key.Encrypt(context, false);
            }
            using (var stream = new MemoryStream(context))
            {
                using (var destStream = new MemoryStream())
                {
                    var buffer = new byte[maxLength];
                    var bytesRead = stream.Read(buffer, 0, maxLength);
                    while (bytesRead > 0)
                    {
                        var temp = new byte[bytesRead];
                        Array.Copy(buffer, 0, temp, 0, bytesRead);
                        var encryptedTemp = key.Encrypt(temp, false);
                        destStream.Write(encryptedTemp, 0, encryptedTemp.Length);
                        bytesRead = stream.Read(buffer, 0, maxLength);
                    }
                    return destStream.ToArray();
                }
            }
        }


        /// <summary>
        ///  使用RSA私钥进行解密
        /// </summary>
        /// <param name="key"></param>
        /// <param name="context"></param>
        /// <returns></returns>
        public static byte[] Decrpyt(RSACryptoServiceProvider key, byte[] context)
        {
            //密文长度如果长度等于秘钥长度则按整块解密
            var blockSize = key.KeySize / 8;
            if (context.Length <= blockSize)
            {
                return key.Decrypt(context, false);
            }
            //密文长度如果大于秘钥长度则需要分组解密
            using (var stream = new MemoryStream(context))
            {
                using (var outStream = new MemoryStream())
                {
                    var buffer = new byte[blockSize];
                    var bytesRead = stream.Read(buffer, 0, blockSize);
                    //需要分块解密
                    while (bytesRead > 0)
                    {
                        var temp = new byte[bytesRead];
                        Array.Copy(buffer, 0, temp, 0, bytesRead);
                        var decryptedTemp = key.Decrypt(temp, false);
                        outStream.Write(decryptedTemp, 0, decryptedTemp.Length);
                        bytesRead = stream.Read(buffer, 0, blockSize);
                    }
                    return outStream.ToArray();
                }
            }
        }
    }
}
