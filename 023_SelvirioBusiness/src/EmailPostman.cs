/*
 * Sends email by posting the address, subject and body to the URL in the "EmailUrl" setting
 * through HttpHelper. The template overload adds the current time and date to the arguments, fills
 * the placeholders and then calls the plain overload.
 */
using System.Text.RegularExpressions;
using Selvirio.Common;

namespace Selvirio.Business
{
    public class EmailPostman:IPostman
    {
        public void SendMessage(string address, string subject, string messageBody)
        {
            var emailUrl = GlobalSetting.GetParamValue("EmailUrl");
            var httpClient=new HttpHelper();
            httpClient.PostWebData(emailUrl, new IgnoreCaseHashtable{{"email",address},{"subject",subject},{"message",messageBody}});
        }
        public void SendMessage(string address, string subject, string messageTemplate, IgnoreCaseHashtable templteArgs)
        {
            // The caller's hashtable is modified in place.
            templteArgs["CurrTime"] = System.DateTime.Now.ToString("HH:mm:ss");
            templteArgs["CurrDate"] = System.DateTime.Now.ToString("yyyy-MM-dd");
            var messageBody = string.Copy(messageTemplate);
            foreach (var templteArg in templteArgs)
            {
                // Case-insensitive placeholder replacement: key "Name" with value "Li" turns "Hi
                // ($name)" into "Hi Li". A null value throws at ToString.
                var reg = new Regex("\\(\\$" + templteArg.Key + "\\)", RegexOptions.IgnoreCase);
                messageBody = reg.Replace(messageBody, templteArg.Value.ToString());
            }
            SendMessage(address, subject, messageBody);
        }
    }
}
