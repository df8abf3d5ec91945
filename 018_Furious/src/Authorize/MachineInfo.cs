/*
 * Reads hardware identifiers to build a machine code, and loads a license file whose values are
 * checked with RSA signatures. GetSystemInfo joins the BIOS serial number and the first processor
 * ID, takes an uppercase MD5 digest and folds four slices of it into groups of digits. ReadLicense
 * decodes the hex-encoded XML file, settles which public key verifies the rest, checks a signature
 * over the whole document, then fills a License from reflected optional properties, signed groups
 * chosen by the include flags, model items and the ERP type. Each signed value pairs a value
 * attribute with a hex SHA-1/PKCS#1 signature in the node's text.
 */
using System;
using System.IO;
using System.Management;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using Furious.Common;
using Furious.Cryptography;
using NUnit.Framework;
namespace Furious.Authorize
{
    /// <summary>
    /// 机器信息
    /// </summary>
    public static class MachineInfo
    {
        /// <summary>
        /// Shared by every call to Md5Signature; it is the class's only state.
        /// </summary>
        private static readonly Md5Cryptography Md5 = new Md5Cryptography();

        /// <summary>
        /// 获取CPUID
        /// </summary>
        private static string GetCpuId()
        {
            // Returns the ProcessorId of the first Win32_Processor instance only. With no
            // instances the result is null, and any WMI failure, including a missing ProcessorId
            // value, gives an empty string; GetSystemInfo formats either one as empty text.
            try
            {
                ManagementClass managementClass = new ManagementClass("Win32_Processor");
                ManagementObjectCollection managementObjectCollection = managementClass.GetInstances();
                string cpuId = null;
                foreach (ManagementObject managementObject in managementObjectCollection)
                {
                    cpuId = managementObject.Properties["ProcessorId"].Value.ToString();
                    break;
                }
                return cpuId;
            }
            catch { return string.Empty; }
        }

        private static string GetMasterId()
        {
            try
            {
                ManagementObjectSearcher mos = new ManagementObjectSearcher();
                mos.Query.QueryString = "Select SerialNumber From Win32_BIOS";
                string sNumber = string.Empty;
                // The loop has no break, so with several Win32_BIOS instances the last serial
                // number wins; with none the result stays empty.
                foreach (ManagementObject mo in mos.Get())
                {
                    sNumber = mo["SerialNumber"].ToString();
                }
                return sNumber;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

         private static string Md5Signature(string value)
        {
            // GetSystemInfo slices this uppercased digest, and GetItemValue then parses each of
            // its characters as a hex digit.
            return Md5.ComputeHash(value).ToUpper();
        }

        /// <summary>
        /// Folds a run of hex digits into a number by multiplying the nonzero digits, adding
        /// instead whenever a product would reach itemLen nines. For "A3B0" with itemLen 3 the
        /// limit is 999: 1×10=10, 10×3=30, 30×11=330, the 0 is skipped, giving "330". Shorter
        /// results are left-padded with zeros.
        /// </summary>
        private static string GetItemValue(string value, int itemLen)
        {
            int result = 1;
            // Builds itemLen nines, e.g. 5 gives 99999; an itemLen above 9 makes int.Parse throw
            // OverflowException.
            int limit = int.Parse(9.ToString().PadLeft(itemLen, '9'));            
            for (int i = 0; i < value.Length; i++)
            {
                int tempValue = int.Parse(value[i].ToString(), System.Globalization.NumberStyles.AllowHexSpecifier);

                // Zero digits are skipped because multiplying by them would reset the running
                // value to zero.
                if (tempValue != 0) 
                {
                    // Once the product would reach the limit the digit is added instead; the sum
                    // itself is not compared with the limit.
                    result = result * tempValue < limit ? result * tempValue : result + tempValue;                    
                }
            }
            return result.ToString().PadLeft(itemLen, '0');
        }

        /// <summary>
        /// Turns pairs of hex characters into bytes, e.g. "0A1F" becomes {0x0A, 0x1F}; null or
        /// empty input gives null, and an odd length makes the last Substring throw.
        /// </summary>
        private static byte[] HexStringToByteArray(string hexString)
        {
            if (string.IsNullOrEmpty(hexString)) return null;
            if (hexString.Length <= 0) return null;
            byte[] buffer = new byte[hexString.Length / 2];
            for (int i = 0; i < hexString.Length; i += 2)
            {
                string subString = hexString.Substring(i, 2);
                buffer[i / 2] = byte.Parse(subString, System.Globalization.NumberStyles.AllowHexSpecifier);
            }
            return buffer;
        }

        /// <summary>
        /// 获取系统信息摘要
        /// </summary>
        public static string GetSystemInfo()
        {
            // BIOS serial comes first and CPU id second, so the code changes if either identifier
            // changes or cannot be read.
            string value = Md5Signature(string.Format("{0}{1}", GetMasterId(), GetCpuId()));

            // The slices cover characters 0–7, 8–12, 13–23 and 24–31, so the digest must be at
            // least 32 characters long; they become 5-, 3-, 7- and 5-digit groups, giving a code
            // shaped like 00000-000-0000000-00000.
            var section1 = value.Substring(0, 8);
            var section2 = value.Substring(8, 5);
            var section3 = value.Substring(13, 11);
            var section4 = value.Substring(24, 8);

            return string.Format("{0}-{1}-{2}-{3}", GetItemValue(section1, 5), GetItemValue(section2, 3),
                                 GetItemValue(section3, 7), GetItemValue(section4, 5));
        }

        /// <summary>
        /// Every signature check here hashes the signed value this way first, so the signer must
        /// hash exactly the same string, including case and whitespace.
        /// </summary>
        private static byte[] CreateHash(string value)
        {
            byte[] buffer = Encoding.UTF8.GetBytes(value);
            HashAlgorithm ha = HashAlgorithm.Create("sha1");
            return ha.ComputeHash(buffer);
        }

        /// <summary>
        /// Imports the key from a CSP blob and checks a PKCS#1 v1.5 signature over the given SHA-1
        /// hash; a mismatch returns false, while a malformed key blob makes ImportCspBlob throw.
        /// </summary>
        private static bool VerifySignature(byte[] rsaBytes, byte[] hashBytes, byte[] signatureBytes)
        {
            RSACryptoServiceProvider serviceProvider = new RSACryptoServiceProvider();
            serviceProvider.ImportCspBlob(rsaBytes);
            RSAPKCS1SignatureDeformatter deformatter = new RSAPKCS1SignatureDeformatter(serviceProvider);
            deformatter.SetHashAlgorithm("SHA1");
            return deformatter.VerifySignature(hashBytes, signatureBytes);
        }

        /// <summary>
        /// With no child nodes or no other element the License keeps its defaults. Each non-comment
        /// child of other names a License property: names starting with list_, matched ignoring
        /// case, add elements to a list property, and the rest set a scalar property.
        /// </summary>
        private static void ReadLicenseInfo(XmlNode parentNode, License license)
        {
            if (parentNode.FirstChild == null) return;

            // 读取可选项
            XmlNode otherNode = parentNode.SelectSingleNode("other");
            if (otherNode == null) return;
            foreach (XmlNode node in otherNode.ChildNodes)
            {
                if (node.NodeType == XmlNodeType.Comment) continue;
                if (node.Name.StartsWith("list_", StringComparison.CurrentCultureIgnoreCase))
                {
                    ReadListProperty(license, node);
                }
                else
                {
                    ReadLicenseInfoProperty(license, node);
                }
            }
        }

        private static void ReadListProperty(License license, XmlNode xmlNode)
        {
            // E.g. list_ValidProgramTypes targets ValidProgramTypes; the rest of the name must
            // match a public instance property exactly, or a NullReferenceException carrying that
            // name is thrown.
            string propertyName = xmlNode.Name.Substring("list_".Length);
            var propertyInfo =
                license.GetType().GetProperty(propertyName,
                                              System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
            if (null == propertyInfo) throw new NullReferenceException(propertyName);
            // The property must be a generic list; its single type argument decides how each
            // child's text is converted, and Add is invoked on the existing list, so the property
            // needs no setter.
            Type elementType = propertyInfo.PropertyType.GetGenericArguments()[0];
            object listValue = propertyInfo.GetValue(license, null);
            var addMethod = propertyInfo.PropertyType.GetMethod("Add",
                                              System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
            foreach (XmlNode node in xmlNode.ChildNodes)
            {
                if (node.NodeType == XmlNodeType.Comment) continue;
                // Enum elements are parsed from a name or numeric text; other types go through
                // Convert.ChangeType with the current culture, so number and date formats follow
                // the machine's locale.
                object elementValue = elementType.IsEnum
                                          ? Enum.Parse(elementType, node.InnerText)
                                          : Convert.ChangeType(node.InnerText, elementType,
                                                               System.Globalization.CultureInfo.CurrentCulture);
                addMethod.Invoke(listValue, new object[] { elementValue });
            }
        }

        private static void ReadLicenseInfoProperty(License license, XmlNode xmlNode)
        {
            // The element name is the property name, e.g. <ErpType>text</ErpType> sets ErpType; an
            // unknown name throws, and the text is converted to the property's type with the
            // current culture.
            string propertyName = xmlNode.Name;
            var propertyInfo =
                license.GetType().GetProperty(propertyName,
                                              System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
            if (null == propertyInfo) throw new NullReferenceException(propertyName);
            object propertyValue = Convert.ChangeType(xmlNode.InnerText, propertyInfo.PropertyType,
                                                      System.Globalization.CultureInfo.CurrentCulture);
            propertyInfo.SetValue(license, propertyValue, null);
        }

        /// <summary>
        /// Builds one group from its group element, verifying each signed item against publicBytes
        /// and throwing FuriousException on any bad signature or missing required item; types not
        /// handled here return an empty group.
        /// </summary>
        private static LicenseGroup ReadLicenseGroup(LicenseType licenseType, XmlElement xmlNode, byte[] publicBytes)
        {
            LicenseGroup group = new LicenseGroup() { LicenseType = licenseType };
            switch (licenseType)
            {
                // Device and TerminalDevice read the same item name='device' entries, and zero
                // entries leave the group empty.
                case LicenseType.Device:
                    XmlNodeList deviceNodes = xmlNode.SelectNodes("./item[@name='device']");
                    if (deviceNodes != null && deviceNodes.Count > 0)
                    {
                        foreach (XmlElement elementNode in deviceNodes)
                        {
                            string value = elementNode.GetAttribute("value");
                            byte[] hashBytes = HexStringToByteArray(elementNode.InnerText);
                            if (!VerifySignature(publicBytes, CreateHash(value), hashBytes))
                            {
                                throw new FuriousException("无效的授权文件!");
                            }
                            LicenseItem item = new LicenseItem() { Name = "device", Value = value };
                            group.Items.Add(item);
                        }
                    }
                    break;
                case LicenseType.TerminalDevice:
                    XmlNodeList terminalDeviceNodes = xmlNode.SelectNodes("./item[@name='device']");
                    if (terminalDeviceNodes != null && terminalDeviceNodes.Count > 0)
                    {
                        foreach (XmlElement elementNode in terminalDeviceNodes)
                        {
                            string value = elementNode.GetAttribute("value");
                            byte[] hashBytes = HexStringToByteArray(elementNode.InnerText);
                            if (!VerifySignature(publicBytes, CreateHash(value), hashBytes))
                            {
                                throw new FuriousException("无效的授权文件!");
                            }
                            LicenseItem item = new LicenseItem() { Name = "device", Value = value };
                            group.Items.Add(item);
                        }
                    }
                    break;
                case LicenseType.LimitDate:
                    // Both start and end must be present and signed; they are kept as raw strings,
                    // with no date parsing or range check here.
                    XmlNode startNode = xmlNode.SelectSingleNode("./item[@name='start']");
                    XmlNode endNode = xmlNode.SelectSingleNode("./item[@name='end']");
                    if (startNode == null || endNode == null)
                    {
                        throw new FuriousException("无效的授权文件!");
                    }
                    string startDateString = ((XmlElement)startNode).GetAttribute("value");
                    string endDateString = ((XmlElement)endNode).GetAttribute("value");

                    if (!VerifySignature(publicBytes, CreateHash(startDateString), HexStringToByteArray(startNode.InnerText)))
                    {
                        throw new FuriousException("无效的授权文件!");
                    }
                    if (!VerifySignature(publicBytes, CreateHash(endDateString), HexStringToByteArray(endNode.InnerText)))
                    {
                        throw new FuriousException("无效的授权文件!");
                    }
                    LicenseItem dateItem1 = new LicenseItem() { Name = "start", Value = startDateString };
                    LicenseItem dateItem2 = new LicenseItem() { Name = "end", Value = endDateString };
                    group.Items.Add(dateItem1);
                    group.Items.Add(dateItem2);
                    break;

                case LicenseType.MaxConnections:
                    // Only the first matching item is read, and the limit is stored as text for
                    // callers to parse.
                    XmlNode maxConnectionsNode = xmlNode.SelectSingleNode("./item[@name='maxConnections']");
                    if (maxConnectionsNode == null)
                    {
                        throw new FuriousException("无效的授权文件!");
                    }
                    string maxConnectionsString = ((XmlElement)maxConnectionsNode).GetAttribute("value");
                    if (!VerifySignature(publicBytes, CreateHash(maxConnectionsString), HexStringToByteArray(maxConnectionsNode.InnerText)))
                    {
                        throw new FuriousException("无效的授权文件!");
                    }
                    LicenseItem item3 = new LicenseItem() { Name = "maxConnections", Value = maxConnectionsString };
                    group.Items.Add(item3);
                    break;
                case LicenseType.MaxRecords:
                    XmlNode maxRecordsNode = xmlNode.SelectSingleNode("./item[@name='maxRecords']");
                    if (maxRecordsNode == null)
                    {
                        throw new FuriousException("无效的授权文件!");
                    }
                    string maxRecordsString = ((XmlElement)maxRecordsNode).GetAttribute("value");
                    if (!VerifySignature(publicBytes, CreateHash(maxRecordsString), HexStringToByteArray(maxRecordsNode.InnerText)))
                    {
                        throw new FuriousException("无效的授权文件!");
                    }
                    LicenseItem item4 = new LicenseItem() { Name = "maxRecords", Value = maxRecordsString };
                    group.Items.Add(item4);
                    break;
                case LicenseType.Model:
                    // Each Funcation item is verified and kept; when there are none the group is
                    // empty.
                    XmlNodeList functionNodes = xmlNode.SelectNodes("./item[@name='Funcation']");//授权单元
                    if (functionNodes == null)
                    {
                        throw new FuriousException("无效的授权文件!");
                    }
                    foreach (XmlElement elementNode in functionNodes)
                    {
                        string value = elementNode.GetAttribute("value");
                        byte[] hashBytes = HexStringToByteArray(elementNode.InnerText);
                        if (!VerifySignature(publicBytes, CreateHash(value), hashBytes))
                        {
                            throw new FuriousException("无效的授权文件!");
                        }
                        LicenseItem item = new LicenseItem() { Name = "Funcation", Value = value };
                        group.Items.Add(item);
                    }
                    break;
            }
            return group;
        }



        public static License ReadLicense(string fileName, byte[] systemPublicKey)
        {
            // The file name is resolved against the executing assembly's folder rather than the
            // working directory, and a missing file throws before anything is read.
            string filePath = Path.Combine(Global.CurrentDirectory, fileName);
            if (!File.Exists(filePath))
            {
                throw new FuriousException("授权文件不存在:'{0}'", filePath);
            }
            XmlDocument licenseDocument = new XmlDocument();
            // With no resolver the parser does not fetch external DTDs or entities.
            licenseDocument.XmlResolver = null;
            try
            {
                // The file holds ASCII hex text that decodes, two characters per byte, into UTF-8
                // XML; any failure here, such as odd-length hex or malformed XML, surfaces as the
                // same invalid-license error.
                using (FileStream stream = new FileStream(filePath, FileMode.Open))
                {
                    byte[] xmlBuffer = new byte[stream.Length];
                    stream.Read(xmlBuffer, 0, xmlBuffer.Length);
                    string xmlString = Encoding.ASCII.GetString(xmlBuffer);
                    byte[] utf8Buffer = HexStringToByteArray(xmlString);

                    string literalXml = Encoding.UTF8.GetString(utf8Buffer);
                    licenseDocument.InnerXml = literalXml;
                }
            }
            catch (Exception)
            {
                throw new FuriousException("无效的授权文件!");
            }

            if (licenseDocument.DocumentElement == null) throw new FuriousException("无效的授权文件!");
            // If a publickey element is present, its value attribute must be signed by
            // systemPublicKey, and that base64 CSP blob then verifies everything else; without it,
            // systemPublicKey is used directly.
            XmlNode publicNode = licenseDocument.DocumentElement.SelectSingleNode("publickey");
            bool needVerifyValidPublicKey = publicNode != null;
            if (needVerifyValidPublicKey && !VerifySignature(systemPublicKey, CreateHash(publicNode.Attributes["value"].Value),
                                                             HexStringToByteArray(publicNode.InnerText)))
            {
                throw new FuriousException("无效的授权文件!");
            }
            byte[] publicBytes = needVerifyValidPublicKey
                                     ? Convert.FromBase64String(publicNode.Attributes["value"].Value)
                                     : systemPublicKey;
            // FileValidBytes is required. It is removed before InnerXml is read because a
            // signature cannot cover itself: the signed text is the whole document without that
            // element, so a change anywhere else fails this check.
            XmlNode validBytesNode = licenseDocument.DocumentElement.SelectSingleNode("FileValidBytes");
            if (validBytesNode != null)
            {
                string fileBytesString = validBytesNode.InnerText;
                licenseDocument.DocumentElement.RemoveChild(validBytesNode);
                string verifyFileString = licenseDocument.InnerXml;
                if (!VerifySignature(publicBytes, CreateHash(verifyFileString), HexStringToByteArray(fileBytesString)))
                {
                    throw new FuriousException("无效的授权文件!");
                }
            }
            else
            {
                throw new FuriousException("无效的授权文件!");
            }
            License license = new License();
            XmlNode descriptionNode = licenseDocument.DocumentElement.SelectSingleNode("description");
            // Optional properties are read before description is checked, and Memo is then
            // overwritten with description's text, so a Memo set under other does not survive.
            ReadLicenseInfo(licenseDocument.DocumentElement, license);

            if (descriptionNode == null)
            {
                throw new FuriousException("无效的授权文件!");
            }
            license.Memo = descriptionNode.InnerText;

            XmlNode includeNode = licenseDocument.DocumentElement.SelectSingleNode("include");
            if (includeNode == null)
            {
                throw new FuriousException("无效的授权文件!");
            }

            string includeTypes = ((XmlElement)includeNode).GetAttribute("type");
            if (string.IsNullOrEmpty(includeTypes))
            {
                throw new FuriousException("无效的授权文件!");
            }
            // The include type attribute is a |-separated flag list. Flag i selects the name at
            // i+1 in Enum.GetNames order, which is sorted by value, so the first name is never
            // selected and flags beyond the remaining names are ignored; for "1|0|1" the second
            // and fourth names are read.
            string[] includeFlagSets = includeTypes.Split('|');
            string[] licenseNames = Enum.GetNames(typeof(LicenseType));
            int perCount = includeFlagSets.Length < licenseNames.Length - 1 ? includeFlagSets.Length : licenseNames.Length - 1;

            for (int i = 0; i < perCount; i++)
            {
                // 0值表示不包含,忽略
                if (includeFlagSets[i] == "0") continue;

                string licenseName = licenseNames[i + 1];
                LicenseType licenseType =
                    (LicenseType)Enum.Parse(typeof(LicenseType), licenseName);

                // Each selected type needs a group element whose type attribute is the enum's
                // numeric value, found anywhere in the document; a missing one fails the load.
                string xPath = string.Format("//group[@type='{0}']", (int)licenseType);
                XmlNode groupNode = licenseDocument.DocumentElement.SelectSingleNode(xPath);
                if (groupNode == null)
                {
                    throw new FuriousException("无效的授权文件!");
                }
                LicenseGroup group = ReadLicenseGroup(licenseType, (XmlElement)groupNode, publicBytes);
                license.Groups.Add(group.LicenseType, group);
            }

            // 读取授权模块
            XmlNode modelNodes = licenseDocument.DocumentElement.SelectSingleNode("AllowModel");
            if (modelNodes != null)
            {
                // Model items are read from their value attributes alone; a present AllowModel
                // element replaces the list, an absent one leaves it as it is.
                XmlNodeList modelList = modelNodes.SelectNodes("./item[@name='model']");//授权模块单元打包
                if (modelList != null)
                {
                    license.AllowModel.Clear();
                    foreach (XmlElement elementNode in modelList)
                    {
                        string value = elementNode.GetAttribute("value");
                        LicenseItem item = new LicenseItem() { Name = "model", Value = value };
                        license.AllowModel.Add(item);
                    }
                }
            }

            XmlNode erpTypeNode = licenseDocument.DocumentElement.SelectSingleNode("ErpType");
            // Only a Type item value of 16 or 17 changes the default; any other number or
            // unparsable text keeps "wise".
            license.ErpType = "wise";
            if (erpTypeNode != null)
            {
                XmlNode typeNode = erpTypeNode.SelectSingleNode("./item[@name='Type']");
                int erpType;
                if (typeNode != null && typeNode.Attributes != null &&
                    int.TryParse(typeNode.Attributes["value"].Value, out erpType))
                {
                    switch (erpType)
                    {
                        case 16:
                            license.ErpType = "rise";
                            break;
                        case 17:
                            license.ErpType = "wise / rise";
                            break;
                    }
                }
            }
            return license;
        }

    }


    /// <summary>
    /// 示例：授权备样使用
    /// </summary>
    [TestFixture]
    public class MachineTest
    {
        /// <summary>
        /// Prints this machine's code for use when preparing a license; it asserts nothing and
        /// needs WMI to run.
        /// </summary>
        [Test]
        public void Test1()
        {            
            Console.WriteLine(MachineInfo.GetSystemInfo());
        }
    }
}
