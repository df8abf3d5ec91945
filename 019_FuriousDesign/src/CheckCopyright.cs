/*
 * Decides whether the program is activated by treating a stored activation code as an RSA
 * signature over a hash of the local machine code and verifying it with a public key from
 * resources. The code is read from a per-user registry value. Check returns a cached success, then
 * tries the stored code, and can show a RegistrationForm. After that form returns OK, Check
 * re-reads the registry, so the form is expected to save the code through WriteActiveCode.
 */
using System;
using System.Windows.Forms;
using System.Security.Cryptography;
using Microsoft.Win32;

namespace Furious.Design
{
    public static class CheckCopyright
    {
        /// <summary>
        /// Set only by CheckCode; once true, Check returns at once without reading the registry.
        /// </summary>
        private static bool isActived;

        public static bool Check(bool showForm)
        {
            if (isActived)
            {
                return true;
            }
            string activeCode = ReadActiveCode();
            if (!string.IsNullOrEmpty(activeCode))
            {
                if (CheckCode(activeCode))
                {
                    return true;
                }
            }
            // When showForm is false and no stored code verified, the method still returns true,
            // while isActived stays false so the next call checks again.
            if (showForm)
            {//还没有激活
                RegistrationForm form = new RegistrationForm();
                if (form.ShowDialog() == DialogResult.OK)
                {
                    return CheckCode(ReadActiveCode());
                }
                return false;
            }
            return true;
        }

        internal static bool CheckCode(string activeCode)
        {
            //通过活动码得到机器特征码登记表进行比较，确认是否合法活动码
            string localCode = Cryptography.RsaVerifyHelper.GetLocalMachineCode().Replace("-", "");
            // Dashes are stripped so the machine code parses as hex; those bytes are hashed, and
            // the activation code, also hex, is the signature checked against that hash with the
            // resource public key.
            byte[] hashvalue = Cryptography.RsaVerifyHelper.ComputeHash(Cryptography.RsaVerifyHelper.HexStringToByteArray(localCode));
            byte[] inArray = Cryptography.RsaVerifyHelper.HexStringToByteArray(activeCode);
            byte[] xmlKey = Cryptography.RsaVerifyHelper.HexStringToByteArray(Furious.Design.Properties.Resources.publicKey);
            isActived = Cryptography.RsaVerifyHelper.VerifySignature(xmlKey, hashvalue, inArray);
            return isActived;
        }

        internal static string ReadActiveCode()
        {
            try
            {
                // Any registry error or a missing subkey yields an empty string, which Check
                // treats as no stored code.
                RegistryKey key = Registry.CurrentUser;
                RegistryKey hkml = key.OpenSubKey(@"SOFTWARE\Syronix", false);
                return hkml == null ? string.Empty : hkml.GetValue("ActiveCode", string.Empty).ToString();
            }
            catch
            {
                return string.Empty;
            }
        }

        internal static void WriteActiveCode(string activeCode)
        {
            RegistryKey key = Registry.CurrentUser;
            RegistryKey hkml = key.OpenSubKey(@"SOFTWARE\Syronix", true);
            // A missing subkey is created under SOFTWARE; failing to open SOFTWARE or to create
            // the subkey is reported as AccessViolationException, and other registry errors
            // propagate to the caller.
            if (hkml == null)
            {
                RegistryKey software = key.OpenSubKey("SOFTWARE", true);
                if (software == null)
                {
                    throw new System.AccessViolationException();
                }
                hkml = software.CreateSubKey("Syronix");
                if (hkml == null)
                {
                    throw new System.AccessViolationException();
                }
            }
            hkml.SetValue("ActiveCode", activeCode);
        }
    }
}
