/*
 * Gathers host details through DNS and WMI and loads the license file for Global, which forwards
 * its machine and license calls here. The machine code is an MD5 of the BIOS serial number and CPU
 * id, cut into four slices that GetItemValue reduces to fixed-length decimal groups.
 * GetCurrLicense verifies license.lic against an RSA public key from the resources: first a
 * signature over the three field signatures together, then one signature per field, before the
 * field values are used. CheckLicense combines the two by comparing the license's machine code
 * with the one computed now.
 */
using System;
using System.Text;
using System.Management;
using log4net;
using System.IO;
using Selvirio.Cryptography;
using Selvirio.Properties;
using System.Xml;
using System.Net;
using System.Globalization;

namespace Selvirio.Common
{
    /// <summary>
    /// 运行时环境检查
    /// </summary>
    internal sealed class RuntimeCheck
    {
        /// <summary>
        /// 日志
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(typeof(RuntimeCheck));

        /// <summary>
        /// 获取IP地址
        /// </summary>
        public static string GetIpAddress()
        {
            try
            {
                StringBuilder sbAddresses = new StringBuilder();
                // Addresses are joined with ';' and the trailing separator is removed, e.g. two
                // addresses give "a;b"; a lookup failure is logged and the loopback address is
                // returned.
                foreach (IPAddress address in Dns.GetHostAddresses(Environment.MachineName))
                {
                    sbAddresses.Append(address);
                    sbAddresses.Append(";");
                }

                string ret = sbAddresses.ToString();
                return ret.Length > 0 ? ret.Substring(0, ret.Length - 1) : ret;
            }
            catch (Exception e)
            {
                logger.Error(e);
                return "127.0.0.1";
            }
        }

        /// <summary>
        /// 获取MAC地址
        /// </summary>
        public static string GetMacAddress()
        {
            try
            {
                string ret = "";
                // Queries WMI for adapter configurations and keeps only the IP-enabled ones. Each
                // MAC is followed by ';', and Trim removes only whitespace, so the result keeps
                // its trailing ';'; on failure a fixed placeholder string is returned.
                var mc = new ManagementClass("Win32_NetworkAdapterConfiguration");
                var moc = mc.GetInstances();
                foreach (var item in moc)
                {
                    if ((bool)item["IPEnabled"] == true)
                    {
                        ret += item["MacAddress"] + ";";
                    }
                }
                return ret.Trim();
            }
            catch (Exception e)
            {
                logger.Error(e);
                return "uMnIk";
            }
        }

        /// <summary>
        /// 计算机器码
        /// </summary>
        public static string GetMachineCode()
        {
            // The four slices take 8, 5, 11 and 8 characters, covering characters 0 through 31, so
            // the signature must be at least 32 characters long. Each slice is reduced to 5, 3, 7
            // and 5 digits, giving a code of the form 00000-000-0000000-00000. If the WMI queries
            // fail, both parts are empty and the code depends only on the hash of an empty string.
            string key = Global.Md5Signature($"{GetMasterId()}{GetCpuId()}");

            string item1 = key.Substring(0, 8);
            string item2 = key.Substring(8, 5);
            string item3 = key.Substring(13, 11);
            string item4 = key.Substring(24, 8);

            return $"{GetItemValue(item1, 5)}-{GetItemValue(item2, 3)}-{GetItemValue(item3, 7)}-{GetItemValue(item4, 5)}";
        }

        /// <summary>
        /// 获取当前授权对象
        /// </summary>
        public static License GetCurrLicense()
        {
            string licFile = Path.Combine(Global.CurrentDirectory, "license.lic");
            if (!File.Exists(licFile))
            {
                // Without a license file a license is built in memory: it starts at the last write
                // time of Selvirio.Core.dll, ends one month after that day at midnight and carries
                // the current machine code, so CheckLicense's machine-code comparison passes for
                // it.
                DateTime updateTime = File.GetLastWriteTime(Path.Combine(Global.CurrentDirectory, "Selvirio.Core.dll"));
                return new License
                {
                    StartDate = updateTime,
                    EndDate = updateTime.Date.AddMonths(1),
                    MachineCode = GetMachineCode(),
                    MaxProtocol = 5
                };
            }

            License license = new License();
            byte[] publicKeyBuf = RsaVerifyHelper.HexStringToByteArray(Resources.publicKey);
            XmlDocument licDoc = new XmlDocument();
            // Clearing the resolver keeps the loader from fetching external resources such as DTDs
            // referenced by the file.
            licDoc.XmlResolver = null;
            licDoc.Load(licFile);

            XmlNode activeDateNode = licDoc.SelectSingleNode("//activeDate");
            XmlNode machNode = licDoc.SelectSingleNode("//machineCode");
            XmlNode maxProtocolNode = licDoc.SelectSingleNode("//maxProtocol");
            XmlNode summaryNode = licDoc.SelectSingleNode("//summary");

            //VERIFY SUMMARY
            string dataKey = $"{activeDateNode.InnerText}{machNode.InnerText}{maxProtocolNode.InnerText}";
            // The summary signature covers the three field signatures concatenated in this order,
            // so replacing any field signature fails here before the individual checks. Each of
            // the four nodes, and the value attributes read below, must exist, or the code fails
            // with an exception other than SelvirioException.
            if (!RsaVerifyHelper.VerifySignature(publicKeyBuf, RsaVerifyHelper.ComputeHash(RsaVerifyHelper.HexStringToByteArray(dataKey)), RsaVerifyHelper.HexStringToByteArray(summaryNode.InnerText)))
            {
                throw new SelvirioException("非法授权文件");
            }

            // ACTIVEDATE
            string activeDateValue = activeDateNode.Attributes["value"].Value;
            string activeDateValueSignature = activeDateNode.InnerText;

            if (!RsaVerifyHelper.VerifySignature(
                publicKeyBuf,
                RsaVerifyHelper.ComputeHash(RsaVerifyHelper.HexStringToByteArray(activeDateValue)),
                RsaVerifyHelper.HexStringToByteArray(activeDateValueSignature)))
            {
                throw new SelvirioException("日期授权被非法修改");
            }

            // The activeDate value is read as two eight-digit blocks, year(4) month(2) day(2) for
            // the start and then the same for the end, so it must have at least 16 characters.
            license.StartDate = new DateTime(Convert.ToInt32(activeDateValue.Substring(0, 4)), Convert.ToInt32(activeDateValue.Substring(4, 2)), Convert.ToInt32(activeDateValue.Substring(6, 2)));
            license.EndDate = new DateTime(Convert.ToInt32(activeDateValue.Substring(8, 4)), Convert.ToInt32(activeDateValue.Substring(12, 2)), Convert.ToInt32(activeDateValue.Substring(14, 2)));

            // MACHINECODE
            string machValue = machNode.Attributes["value"].Value;
            string machValueSignature = machNode.InnerText;

            if (!RsaVerifyHelper.VerifySignature(
                publicKeyBuf,
                RsaVerifyHelper.ComputeHash(RsaVerifyHelper.HexStringToByteArray(machValue.Replace("-", ""))),
                RsaVerifyHelper.HexStringToByteArray(machValueSignature)))
            {
                throw new SelvirioException("授权机器码被非法修改");
            }
            license.MachineCode = machValue;

            // MAXPROTOCOL
            string maxProtocol = maxProtocolNode.Attributes["value"].Value;
            string maxProtocolSignature = maxProtocolNode.InnerText;

            if (!RsaVerifyHelper.VerifySignature(
                publicKeyBuf,
                RsaVerifyHelper.ComputeHash(RsaVerifyHelper.HexStringToByteArray(maxProtocol.PadLeft(6, '0'))),
                RsaVerifyHelper.HexStringToByteArray(maxProtocolSignature)))
            {
                throw new SelvirioException("并发连接数被非法修改");
            }
            license.MaxProtocol = Convert.ToInt32(maxProtocol);

            return license;
        }

        /// <summary>
        /// 检验Selvirio.Core授权
        /// </summary>
        public static bool CheckLicense()
        {
            //检查License

            License license = GetCurrLicense();
            if (license == null)
            {
                logger.ErrorFormat("获取授权失败");
                return false;
            }

            // Static object.Equals on two strings compares their text, so the stored code must
            // match the freshly computed one exactly, dashes included.
            if (!Equals(license.MachineCode, GetMachineCode()))
            {
                logger.ErrorFormat("非法授权文件，机器码不一致，请与您的服务提供商联系。");
                return false;
            }

            return true;
        }

        /// <summary>
        /// CPU号
        /// </summary>
        private static string GetCpuId()
        {
            try
            {
                ManagementClass managementClass = new ManagementClass("Win32_Processor");
                ManagementObjectCollection managementObjectCollection = managementClass.GetInstances();
                string cpuId = null;
                foreach (ManagementObject managementObject in managementObjectCollection)
                {
                    // Only the first processor's ProcessorId is used; with no processor entries
                    // the result is null, and any WMI failure gives an empty string.
                    cpuId = managementObject.Properties["ProcessorId"].Value.ToString();
                    break;
                }
                return cpuId;
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// 主板号
        /// </summary>
        private static string GetMasterId()
        {
            try
            {
                ManagementObjectSearcher searcher = new ManagementObjectSearcher("Select SerialNumber From Win32_BIOS");
                string masterIdStr = string.Empty;
                foreach (ManagementObject info in searcher.Get())
                {
                    // Every BIOS entry overwrites the previous one, so the last serial number
                    // wins; an empty result or a WMI failure gives an empty string.
                    masterIdStr = info["SerialNumber"].ToString();
                }
                return masterIdStr;
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// 补齐CODE
        /// </summary>
        private static string GetItemValue(string value, int itemLen)
        {
            int ret = 1;
            // Builds the largest number with itemLen digits, e.g. 5 gives 99999.
            int maxVal = int.Parse(9.ToString().PadLeft(itemLen, '9'));

            for (int i = 0; i < value.Length; i++)
            {
                int itemValue = int.Parse(value[i].ToString(), NumberStyles.AllowHexSpecifier);
                if (itemValue != 0)
                {
                    // Each non-zero hex digit multiplies the running value while the product stays
                    // below maxVal and is added once it would not, e.g. "1A3" gives 1, then 10,
                    // then 30, padded to "00030" for length 5. Zero digits are skipped, and the
                    // result never exceeds itemLen digits.
                    ret = ret * itemValue < maxVal ? ret * itemValue : ret + itemValue;
                }
            }

            return ret.ToString().PadLeft(itemLen, '0');
        }
    }
}
