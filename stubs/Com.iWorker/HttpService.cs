// Stand-in for the Com.iWorker SDK's HttpService: plain HTTP calls that return the reply's JSON text. The
// service's host is not fixed: every request goes to the address the appSetting "iWorker.ApiAddress" gives
// (e.g. http://127.0.0.1:8080/), keeping only the path of the URL the caller names. Sign-in posts the user
// name and password to apiv4/oauth/access_token.json; other requests carry oauth_token and their parameters
// in the query string (they are not OAuth-signed).
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Net;
using System.Text;

namespace Com.iWorker.Helper
{
    public static class HttpService
    {
        private const string AddressSetting = "iWorker.ApiAddress";
        private const string AccessTokenPath = "apiv4/oauth/access_token.json";

        public static string GetAccessToken(string userName, string password)
        {
            using (var client = CreateClient())
            {
                var form = new NameValueCollection { { "username", userName }, { "password", password } };
                byte[] reply = client.UploadValues(new Uri(BaseAddress(), AccessTokenPath), "POST", form);
                return Encoding.UTF8.GetString(reply);
            }
        }

        public static string GetRequest(string url, string oauthToken, string oauthTokenSecret)
        {
            return GetRequest(url, oauthToken, oauthTokenSecret, new Dictionary<string, string>());
        }

        public static string GetRequest(string url, string oauthToken, string oauthTokenSecret, Dictionary<string, string> parameters)
        {
            var query = new StringBuilder("oauth_token=").Append(Uri.EscapeDataString(oauthToken ?? string.Empty));
            foreach (KeyValuePair<string, string> parameter in parameters)
                query.Append('&').Append(Uri.EscapeDataString(parameter.Key)).Append('=').Append(Uri.EscapeDataString(parameter.Value ?? string.Empty));
            var target = new UriBuilder(new Uri(BaseAddress(), new Uri(url).AbsolutePath.TrimStart('/'))) { Query = query.ToString() };
            using (var client = CreateClient())
                return client.DownloadString(target.Uri);
        }

        private static Uri BaseAddress()
        {
            ConfigurationManager.RefreshSection("appSettings");
            string address = ConfigurationManager.AppSettings[AddressSetting];
            if (string.IsNullOrEmpty(address))
                throw new ConfigurationErrorsException("The appSetting " + AddressSetting + " must give the iWorker service's address.");
            return new Uri(address.EndsWith("/") ? address : address + "/");
        }

        private static WebClient CreateClient()
        {
            return new WebClient { Encoding = Encoding.UTF8 };
        }
    }
}
