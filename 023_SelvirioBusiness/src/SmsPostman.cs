/*
 * Sends a templated SMS through an HTTP GET to the "SmsUrl" setting. The request carries the sid
 * and appId settings, a millisecond timestamp and a lowercase MD5 signature. The messageTemplate
 * argument is passed as the provider's templateId. Only the values of the template arguments are
 * sent, joined into one comma-separated param. The reply is parsed as JSON and a non-success code
 * is raised as SelvirioException. The plain-body overload is not supported.
 */
using System;
using System.Text;
using Selvirio.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Selvirio.Business
{
    public class SmsPostman:IPostman
    {
        public void SendMessage(string address, string subject, string messageBody)
        {
            throw new NotSupportedException();
        }
        public void SendMessage(string address, string subject, string messageTemplate, IgnoreCaseHashtable templteArgs)
        {
            //sign=sid+系统时间(格式为yyyyMMddHHmmssfff)+auth的md5串
            var timeStr = DateTime.Now.ToString("yyyyMMddHHmmssfff");
            var postUrl = GlobalSetting.GetParamValue("SmsUrl");
            var sid = GlobalSetting.GetParamValue("SmsSid");
            var appId = GlobalSetting.GetParamValue("SmsAddId");
            var auth = GlobalSetting.GetParamValue("SmsAuth");
            // The same timeStr string is both signed and sent as "time", so the two always match.
            var appSign = Global.Md5Signature(sid + timeStr + auth).ToLower();

            var sbArgs = new StringBuilder();
            // Keys are dropped and values are appended in the hashtable's enumeration order, so
            // the provider receives them by position.
            foreach (var templteArg in templteArgs)
            {
                sbArgs.Append(string.Format("{0},",templteArg.Value));
            }
            // Removes the trailing comma: values "1234" and "5" give "1234,5", and no arguments
            // give an empty string.
            var arg = sbArgs.Length > 0 ? sbArgs.ToString().Substring(0, sbArgs.Length - 1) : string.Empty;
            var httpClient = new HttpHelper();
            var paremters=new IgnoreCaseHashtable{{"sid",sid},{"appId",appId},{"time",timeStr},{"sign",appSign},
                            {"to",address},{"templateId",messageTemplate},{"param",arg}};
            var resobj = JsonConvert.DeserializeObject<JObject>(httpClient.GetWebData(postUrl, paremters));
            // A reply without a "resp" object makes this indexer chain throw
            // NullReferenceException instead of SelvirioException.
            string resultCode = resobj["resp"]["respCode"].ToString();
            // Any code other than "000000" is treated as failure and surfaced through
            // SelvirioException.
            if (!"000000".Equals(resultCode))
            {
                // The provider's respMsg becomes the exception message.
                throw new SelvirioException(resobj["resp"]["respMsg"].ToString());
            }
        }
    }
}
