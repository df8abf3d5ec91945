/*
 * Issues random short codes and stores each one, with its domain, app key, expiry and arguments,
 * as a document in the ShortCode collection of the LabelCloud_System store. GetCode draws
 * characters from a 62-symbol table using a cryptographic generator and retries when the code
 * already exists. The other methods save, delete or fetch these documents by code.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using Selvirio.Common;
using Selvirio.Data;
using Microsoft.Practices.Unity;
using Selvirio.Communication;
using System.Data;

namespace Selvirio.Business
{
    /// <summary>
    /// 短码解析/获取
    /// </summary>
    public class ShortCode : IShortCode
    {
        private const string StoreDoc = "ShortCode";//文档表名

        private MongoAccessBase MgAccess
        {
            get { return Global.Instance.Container.Resolve<MongoAccessBase>(); }
        }

        private readonly char[] CharLib = new char[62];      //62位的随机字符

        public ShortCode()
        {
            // The table holds digits, then upper case, then lower case: 0 to 9 map to '0'-'9', 10
            // to 35 map to 'A'-'Z' (e.g. 14 + 55 = 69, 'E'), and 36 to 61 map to 'a'-'z'.
            for (int i = 0; i < 62; i++)
            {
                if (i <= 9)
                {
                    CharLib[i] = (char)(i + 48);
                    continue;
                }
                if (i <= 35)
                {
                    CharLib[i] = (char)(i + 65 - 10);
                    continue;
                }
                CharLib[i] = (char)(i + 97 - 36);
            }
        }

        private string GetCode()
        {
            var r = new RNGCryptoServiceProvider();
            var b = new byte[1];
            // The code length comes from the ShortCodeLength setting, with 7 passed to ConvertTo.
            char[] s = new char[GlobalSetting.GetParamValue("ShortCodeLength").ConvertTo(7)];
            for (int i = 0; i < s.Length; i++)
            {
                do
                {
                    r.GetBytes(b);
                } while (b[0] >= 248);
                int x = b[0] % 62;
                s[i] = CharLib[x];
            }
            var code = new string(s);
            // A code that is already stored is discarded, and a new one is drawn by recursion.
            if (MgAccess.GetDocumentCount("LabelCloud_System", StoreDoc, new IgnoreCaseHashtable { { "code", code } }) != 0)
                return GetCode();
            return code;
        }

        /// <summary>
        /// 请求操作授权短码
        /// </summary>
        /// <param name="domainNumber">租户编号</param>
        /// <param name="appInstanceKey">应用实例Key</param>
        /// <param name="expSeconds">授权过期秒数(0永不过期)</param>
        /// <param name="actionArgs">操作参数(如果客户端有参数编辑界面，则不应该设置操作参数)</param>
        /// <returns></returns>
        public string RequestActionCode(string domainNumber, string appInstanceKey, long expSeconds, IgnoreCaseHashtable actionArgs)
        {
            var code = GetCode();
            // An expiry of 0 stores a null exp; any other value stores the local time plus
            // expSeconds.
            var obj = new IgnoreCaseHashtable
            {
                {"domain", domainNumber},
                {"code", code},
                {"app", appInstanceKey},
                {"exp", expSeconds == 0 ? null : (object)System.DateTime.Now.AddSeconds(expSeconds)},
                {"actionArgs", actionArgs}
            };
            MgAccess.SaveDocument("LabelCloud_System", StoreDoc, obj);
            return code;
        }

        /// <summary>
        /// 释放操作授权短码
        /// </summary>
        /// <param name="domainNumber">租户编号</param>
        /// <param name="appInstanceKey">应用实例Key</param>
        /// <param name="actionCode">操作授权码</param>
        public void ReleaseActionCode(string domainNumber, string appInstanceKey, string actionCode)
        {
            // Every document matching both the app key and the code is fetched for deletion.
            var dt = MgAccess.GetTable("LabelCloud_System", StoreDoc, new IgnoreCaseHashtable { { "app", appInstanceKey }, { "code", actionCode } }, 0);
            if (dt == null || dt.Rows.Count == 0) return;
            // Rows are deleted from the end backwards, and SaveTable then applies the deletions to
            // the store.
            for (int i = dt.Rows.Count - 1; i >= 0; i--)
            {
                dt.Rows[i].Delete();
            }
            MgAccess.SaveTable("LabelCloud_System", StoreDoc, dt);
        }

        /// <summary>
        /// 获取操作授权短码信息
        /// </summary>
        /// <param name="actionCode">操作授权码</param>
        /// <returns>操作授权码信息</returns>
        public IgnoreCaseHashtable GetActionInfo(string actionCode)
        {
            // The code alone is the lookup key, and the stored document is returned as is.
            var ht = MgAccess.GetDocument("LabelCloud_System", StoreDoc, new IgnoreCaseHashtable { { "code", actionCode } });
            return ht;
        }
    }
}
