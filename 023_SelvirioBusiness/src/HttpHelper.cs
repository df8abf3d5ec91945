/*
 * Sends GET and POST requests with HttpWebRequest and returns the response decoded as text. One
 * instance keeps a cookie container, request headers and the last successful URL, which is sent as
 * Referer on the next request. Calls on the same instance therefore behave like one browsing
 * session. The user agent is static and shared by all instances. GET and form POSTs retry on HTTP
 * error statuses up to six attempts, 300 ms apart, unless Dispose has been called.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Selvirio.Common;
using log4net;
using Newtonsoft.Json.Linq;

namespace Selvirio.Business
{
    public class HttpHelper
    {
        private readonly ILog logger = LogManager.GetLogger(typeof(HttpHelper));
        public HttpHelper()
        {           
        }

        public int ReqTimeout
        {
            get { return _reqTimeout; }
            set { _reqTimeout = value; }
        }

        public bool ReqAllowAutoRedirect
        {
            get { return _reqAllowAutoRedirect; }
            set { _reqAllowAutoRedirect = value; }
        }

        public string ReqEncoding
        {
            get { return _reqEncoding; }
            set { _reqEncoding = value; }
        }

        /// <summary>
        /// Static, so setting it changes the User-Agent for every instance.
        /// </summary>
        public static string ReqUserAgent
        {
            get 
            {
                return _reqUserAgent;
            }
            set { _reqUserAgent = value; }
        }

        public string ReqAccept
        {
            get { return _reqAccept; }
            set { _reqAccept = value; }
        }


        public CookieContainer CurrentCookie
        {
            get { return _currentCookie; }
            set { _currentCookie = value; }
        }

        public WebHeaderCollection ReqHeaders
        {
            get { return _reqHeaders; }
            set { _reqHeaders = value; }
        }

        /// <summary>
        /// Updated only after a successful request, and sent as Referer on the next one.
        /// </summary>
        protected string LastRequestUrl { get; set; }

        public string GetWebData(string url)
        {
            // A null stream means the request failed, and the caller gets an empty string instead
            // of an error.
            Stream stream = GetWebStream(url);
            if (stream == null)
            {
                return string.Empty;
            }
            // Decoded with ReqEncoding regardless of the charset the response declares.
            using (StreamReader reader = new StreamReader(stream, Encoding.GetEncoding(ReqEncoding)))
            {
                var result = reader.ReadToEnd();
                reader.Close();
                stream.Close();
                return result;
            }
        }

        public string GetWebData(string url, IgnoreCaseHashtable args)
        {
            // Keys are used as given and values are UTF-8 URL-encoded, in the enumeration order of
            // args. For example, q="a b" and p=1 give "q=a+b&p=1". A '?' is added before the query
            // unless url already ends with one.
            var reqArgs = new StringBuilder();
            var i = 0;
            foreach (var kv in args)
            {
                reqArgs.AppendFormat(i == 0 ? "{0}={1}" : "&{0}={1}", kv.Key,
                                        System.Web.HttpUtility.UrlEncode(kv.Value.ToString(), Encoding.UTF8));
                i++;
            }
            return GetWebData(url.EndsWith("?") ? string.Format("{0}{1}", url, reqArgs) : string.Format("{0}?{1}", url, reqArgs));
        }

        /// <summary>
        /// Returns the open response stream, which the caller must close, or null after failure.
        /// tryTime counts attempts from 0, and attempts 0 to 5 are allowed, so at most six requests
        /// are sent.
        /// </summary>
        public Stream GetWebStream(string url, int tryTime = 0)
        {
            if (tryTime > 5)
            {
                return null;
            }
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
            req.Referer = LastRequestUrl;
            req.UserAgent = ReqUserAgent;
            req.Accept = ReqAccept;
            req.Timeout = ReqTimeout;
            req.AllowAutoRedirect = ReqAllowAutoRedirect;
            req.Method = "GET";

            req.CookieContainer = CurrentCookie;

            try
            {
                HttpWebResponse response = (HttpWebResponse)req.GetResponse();
                // The request's container already receives the response cookies. The response's
                // cookie collection is then replaced by the container's cookies for this URI, and
                // those are added back to the container.
                response.Cookies = CurrentCookie.GetCookies(req.RequestUri);
                foreach (Cookie cookie in response.Cookies)
                {
                    CurrentCookie.Add(cookie);
                }
                Regex regex = new Regex(@"ASP.NET_SessionId=(.+?);");
                // Counts ASP.NET_SessionId entries in the Set-Cookie header, and more than one is
                // logged at debug level. A response without that header gives no matches.
                var matches = regex.Matches(response.GetResponseHeader("Set-Cookie"));
                if (matches.Count > 1)
                {                   
                    logger.DebugFormat("NewSessionID\tUrl:{0}", url);
                }
                LastRequestUrl = url;
                return response.GetResponseStream();
            }
            catch (WebException ex)
            {
                // The error response is closed so its connection is released before any retry.
                if (ex.Response != null)
                {
                    ex.Response.Close();
                }
                // Only HTTP error statuses are retried. Timeouts and name or connection failures
                // are logged and return null at once.
                if (ex.Status == WebExceptionStatus.ProtocolError)
                {
                    if (isDispose)
                    {
                        return null;
                    }
                    Thread.Sleep(300);
                    return GetWebStream(url, tryTime + 1);
                }
                logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// This method has no retry and no catch, so a failed request throws to the caller.
        /// </summary>
        public string PostWebJson(string url, JObject jsonObj)
        {
            var req = (HttpWebRequest)WebRequest.Create(url);
            req.Method = "POST";

            req.CookieContainer = CurrentCookie;

            req.Referer = LastRequestUrl;
            req.Timeout = ReqTimeout;
            req.AllowAutoRedirect = ReqAllowAutoRedirect;

            // Custom headers are applied only when at least one is set.
            if (ReqHeaders.Count > 0)
            {
                req.Headers = ReqHeaders;
            }

            req.Accept = "*.*";
            req.ContentType = "application/json";
            string jsonData = jsonObj.ToString(Newtonsoft.Json.Formatting.None);
            // The body uses ReqEncoding, and ContentLength is its byte count rather than its
            // character count. For example, "中文" is 6 bytes in UTF-8.
            byte[] postData = Encoding.GetEncoding(_reqEncoding).GetBytes(jsonData);
            req.ContentLength = postData.Length;
            using (Stream stream = req.GetRequestStream())
            {
                stream.Write(postData, 0, postData.Length);
                stream.Close();
            }
            using (Stream stream = req.GetResponse().GetResponseStream())
            {
                if (stream == null)
                {
                    return string.Empty;
                }

                using (StreamReader reader = new StreamReader(stream, Encoding.GetEncoding(ReqEncoding)))
                {
                    var result = reader.ReadToEnd();
                    reader.Close();
                    stream.Close();
                    LastRequestUrl = url;
                    return result;
                }
            }
        }

        /// <summary>
        /// postData must already be form-encoded. Returns null once all attempts fail, and empty
        /// text when there is no response stream.
        /// </summary>
        public string PostWebData(string url, string postData, int tryTime = 0)
        {
            if (tryTime > 5)
            {
                return null;
            }
            var req = (HttpWebRequest)WebRequest.Create(url);
            req.Method = "POST";
            req.CookieContainer = CurrentCookie;

            req.Referer = LastRequestUrl;
            req.Timeout = ReqTimeout;
            req.AllowAutoRedirect = ReqAllowAutoRedirect;
            if (ReqHeaders.Count > 0)
            {
                req.Headers = ReqHeaders;
            }
            req.Accept = "*.*";
            req.ContentType = "application/x-www-form-urlencoded";
            byte[] data = Encoding.GetEncoding(_reqEncoding).GetBytes(postData);
            req.ContentLength = data.Length;
            try
            {
                using (Stream stream = req.GetRequestStream())
                {
                    stream.Write(data, 0, data.Length);
                    stream.Close();
                }
                using (Stream stream = req.GetResponse().GetResponseStream())
                {
                    if (stream == null)
                    {
                        return string.Empty;
                    }

                    using (StreamReader reader = new StreamReader(stream, Encoding.GetEncoding(ReqEncoding)))
                    {
                        var result = reader.ReadToEnd();
                        reader.Close();
                        stream.Close();
                        LastRequestUrl = url;
                        return result;
                    }
                }
            }
            catch (WebException ex)
            {
                if (ex.Response != null)
                {
                    ex.Response.Close();
                }
                if (ex.Status == WebExceptionStatus.ProtocolError)
                {
                    if (isDispose)
                    {
                        return null;
                    }
                    Thread.Sleep(300);
                    return PostWebData(url, postData, tryTime + 1);
                }
                logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Builds "k1=v1&amp;k2=v2" with values UTF-8 URL-encoded and keys as given, then passes it
        /// to the string overload.
        /// </summary>
        public string PostWebDataByUrl(string url, IgnoreCaseHashtable postArgs)
        {
            var postData = new StringBuilder();
            foreach (var kv in postArgs)
            {
                postData.Append(postData.Length == 0
                                    ? kv.Key + "=" +
                                      System.Web.HttpUtility.UrlEncode(kv.Value.ToString(), Encoding.UTF8)
                                    : "&" + kv.Key + "=" +
                                      System.Web.HttpUtility.UrlEncode(kv.Value.ToString(), Encoding.UTF8));
            }
            return PostWebDataByUrl(url, postData.ToString());
        }

        public string PostWebDataByUrl(string url, string postData, int tryTime = 0)
        {
            if (tryTime > 5)
            {
                return null;
            }
            // The data goes into both the query string and the request body.
            var req = (HttpWebRequest)WebRequest.Create(url + "?" + postData);
            req.Method = "POST";
            req.CookieContainer = CurrentCookie;

            req.Referer = LastRequestUrl;
            req.Timeout = ReqTimeout;
            req.AllowAutoRedirect = ReqAllowAutoRedirect;
            if (ReqHeaders.Count > 0)
            {
                req.Headers = ReqHeaders;
            }
            req.Accept = "*.*";
            req.ContentType = "application/x-www-form-urlencoded";
            byte[] data = Encoding.GetEncoding(_reqEncoding).GetBytes(postData);
            req.ContentLength = data.Length;
            try
            {
                using (Stream stream = req.GetRequestStream())
                {
                    stream.Write(data, 0, data.Length);
                    stream.Close();
                }
                using (Stream stream = req.GetResponse().GetResponseStream())
                {
                    if (stream == null)
                    {
                        return string.Empty;
                    }

                    using (StreamReader reader = new StreamReader(stream, Encoding.GetEncoding(ReqEncoding)))
                    {
                        var result = reader.ReadToEnd();
                        reader.Close();
                        stream.Close();
                        LastRequestUrl = url;
                        return result;
                    }
                }
            }
            catch (WebException ex)
            {
                if (ex.Response != null)
                {
                    ex.Response.Close();
                }
                if (ex.Status == WebExceptionStatus.ProtocolError)
                {
                    if (isDispose)
                    {
                        return null;
                    }
                    Thread.Sleep(300);
                    return PostWebDataByUrl(url, postData, tryTime + 1);
                }
                logger.Error(ex);
                return null;
            }       
        }

        public string PostWebData(string url, IgnoreCaseHashtable postArgs)
        {
            var postData = new StringBuilder();
            foreach (var kv in postArgs)
            {
                postData.Append(postData.Length == 0
                                    ? kv.Key + "=" +
                                      System.Web.HttpUtility.UrlEncode(kv.Value.ToString(), Encoding.UTF8)
                                    : "&" + kv.Key + "=" +
                                      System.Web.HttpUtility.UrlEncode(kv.Value.ToString(), Encoding.UTF8));
            }
            return PostWebData(url, postData.ToString());
        }

        /// <summary>
        /// The timeout is in milliseconds, 30 seconds here.
        /// </summary>
        private int _reqTimeout = 30 * 1000;
        private bool _reqAllowAutoRedirect = true;
        private string _reqEncoding = "utf-8";
        private static string _reqUserAgent = "";
        private string _reqAccept = "*/*";
        private CookieContainer _currentCookie = new CookieContainer();
        private WebHeaderCollection _reqHeaders = new WebHeaderCollection();
        /// <summary>
        /// Set by Dispose. It only stops further retries, and new requests still run.
        /// </summary>
        private bool isDispose;

        /// <summary>
        /// Only marks the instance so that retry paths return null. It closes nothing.
        /// </summary>
        public void Dispose()
        {
            isDispose = true;
        }
    }
}
