/*
 * Resolves display strings on the client side. Each lookup tries an in-memory cache first, then a
 * per-user XML file, and finally the server-side ILangService registered as "ServerObj". Every
 * string the server returns goes into the cache. It is also written to the XML file when it
 * differs from the key. The file's location depends on whether a Passport is stored in Global.
 * InitXmlDoc runs before every file read or write so that the file always exists with a
 * langResources root. When the connection is down, lookups return the key and only zh-CN is
 * reported as supported.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using Selvirio.Common;
using Microsoft.Practices.Unity;

namespace Selvirio.Business
{
    public class LocalLangService : ILangService
    {
        /// <summary>
        /// Two-level cache: the outer level is keyed by resource key and the inner table by
        /// language code. No code here removes entries, so a value stays cached for the life of the
        /// instance.
        /// </summary>
        readonly IgnoreCaseDictionary<IgnoreCaseHashtable> langCache = new IgnoreCaseDictionary<IgnoreCaseHashtable>();

        /// <summary>
        /// Resolved from the container on every access rather than stored, so it reflects whatever
        /// status object is registered at the time of the call.
        /// </summary>
        protected Communication.IConnectionStatusNotify ConnStatus
        {
            get { return Global.Instance.Container.Resolve<Communication.IConnectionStatusNotify>(); }
        }

        protected log4net.ILog Logger
        {
            get { return log4net.LogManager.GetLogger(GetType()); }
        }

        /// <summary>
        /// Recomputed on every access and may create directories as a side effect. With a Passport
        /// whose DomainNumber is 1001, the path is &lt;user app
        /// data&gt;/Domains/1001/LangResources.xml. Without a Passport, the file sits directly in
        /// the user app-data folder.
        /// </summary>
        private string LocalLangResourcesFile
        {
            get
            {
                if (Global.Instance.ContainsKey("Passport"))
                {
                    var passport = Global.Instance["Passport"] as Authentication.Passport;
                    var domainNumber = passport.Properties["DomainNumber"].ToString();
                    var domainDir = Path.Combine(Global.CurrentUserAppDataDir, "Domains", domainNumber);

                    if (!Directory.Exists(domainDir)) Directory.CreateDirectory(domainDir);

                    return Path.Combine(domainDir, "LangResources.xml");
                }

                if (!Directory.Exists(Global.CurrentUserAppDataDir))
                {
                    Directory.CreateDirectory(Global.CurrentUserAppDataDir);
                }

                return Path.Combine(Global.CurrentUserAppDataDir, "LangResources.xml");
            }
        }


        /// <summary>
        /// This overload skips the cache and the local file and goes straight to the server. Its
        /// result is still cached and persisted. The file written is the one chosen from the
        /// logged-in Passport, not from the domainNumber argument.
        /// </summary>
        public string GetStringByLang(string domainNumber, string langCode, string key, bool throwError)
        {
            try
            {
                // 若未能连接服务器，则返回Key
                if (!ConnStatus.IsConnected) return key;

                var result = Global.Instance.Container.Resolve<ILangService>("ServerObj")
                                  .GetStringByLang(domainNumber, langCode, key, throwError);

                if (!langCache.ContainsKey(key)) langCache[key] = new IgnoreCaseHashtable();
                langCache[key][langCode] = result;

                // A result equal to the key is what the server returns when it finds no text. Such
                // a result is cached, but it is not written to the file.
                if (!string.Equals(result, key))
                {
                    WriteLoalStringByLang(langCode, key, result);
                }

                return result;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                // With throwError false, every failure, including a lost connection mid-call,
                // degrades to returning the key.
                if (throwError) throw;
                return key;
            }
        }

        /// <summary>
        /// The cache is updated before the server call, so the value stays visible in this process
        /// even if the server write fails. The local file is written only after the server accepts
        /// the value, and exceptions are logged but not rethrown.
        /// </summary>
        public void WriteStringByLang(string langCode, string key, string langString)
        {
            if (!langCache.ContainsKey(key)) langCache[key] = new IgnoreCaseHashtable();
            langCache[key][langCode] = langString;

            try
            {
                Global.Instance.Container.Resolve<ILangService>("ServerObj").WriteStringByLang(langCode, key, langString);
                WriteLoalStringByLang(langCode, key, langString);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Returns true only when the item has a non-empty attribute for langCode. On false, str
        /// holds the current-language text or the key, but callers here ignore it. For example, an
        /// item with only zh-CN, requested as en-US, yields false, and the caller moves on to the
        /// server.
        /// </summary>
        private bool GetLocalStringByLang(string langCode, string key, out string str)
        {
            str = key;
            // Creates the file if missing, so the FileMode.Open below cannot fail for a missing
            // file.
            InitXmlDoc();

            var xmlcode = string.Empty;
            using (var rs = new FileStream(LocalLangResourcesFile, FileMode.Open, FileAccess.Read))
            {
                var sr = new StreamReader(rs);
                xmlcode = sr.ReadToEnd();
                sr.Close();
                rs.Close();
            }

            var xmldoc = new XmlDocument();
            xmldoc.LoadXml(xmlcode);

            // XPathLiteral turns the key into a quoted XPath literal before it is placed into the
            // attribute predicate.
            var node = xmldoc.SelectSingleNode(string.Format("/langResources/item[@key={0}]", XmlContainer.XPathLiteral(key))) as XmlElement;
            if (node == null) return false;

            str = node.GetAttribute(langCode);

            if (!string.IsNullOrEmpty(str)) return true;

            if (string.IsNullOrEmpty(str))
                str = node.GetAttribute(Global.CurrentLangCode);

            if (string.IsNullOrEmpty(str))
                str = key;

            return false;
        }

        /// <summary>
        /// Each call reloads the whole file, finds or creates the item element for the key, sets
        /// the attribute named by langCode, and saves the entire document back.
        /// </summary>
        private void WriteLoalStringByLang(string langCode, string key, string value)
        {
            // 初始化Template文件
            InitXmlDoc();

            var xmldoc = new XmlDocument();
            xmldoc.Load(LocalLangResourcesFile);

            var root = xmldoc.SelectSingleNode("/langResources") as XmlElement;
            // If the root element is not langResources, nothing is written and the call returns
            // silently.
            if (root == null) return;

            var node = root.SelectSingleNode(string.Format("item[@key='{0}']", key)) as XmlElement;
            if (node == null)
            {
                node = xmldoc.CreateElement("item");
                node.SetAttribute("key", key);

                root.AppendChild(node);
            }

            node.SetAttribute(langCode, value);

            xmldoc.Save(LocalLangResourcesFile);
        }

        /// <summary>
        /// Offline, the list holds only the zh-CN entry; otherwise the server's list is returned
        /// unchanged.
        /// </summary>
        public IgnoreCaseHashtable GetSuportLanguages()
        {
            if (!ConnStatus.IsConnected)
            {
                return new IgnoreCaseHashtable() { { "zh-CN", "简体中文" } };
            }

            return Global.Instance.Container
                .Resolve<ILangService>("ServerObj").GetSuportLanguages();
        }

        /// <summary>
        /// Lookup order is cache, then local file, then server. A cache hit returns immediately
        /// even if the file or server has since changed.
        /// </summary>
        public string GetStringByLang(string langCode, string key, bool throwError)
        {
            if (langCache.ContainsKey(key) && langCache[key].ContainsKey(langCode))
            {
                return langCache[key][langCode].ToString();
            }

            {
                string value;
                // A file hit is cached so that later calls for the same key and language skip the
                // file read.
                if (GetLocalStringByLang(langCode, key, out value))
                {
                    if (!langCache.ContainsKey(key)) langCache[key] = new IgnoreCaseHashtable();
                    langCache[key][langCode] = value;
                    return value;
                }
            }

            try
            {
                // 若未能连接服务器，则返回Key
                if (!ConnStatus.IsConnected) return key;

                // 从服务器请求
                var result = Global.Instance.Container.Resolve<ILangService>("ServerObj").GetStringByLang(langCode, key, throwError);

                // Same caching and persistence rule as the domain overload: a result equal to the
                // key is cached but not written.
                if (!langCache.ContainsKey(key)) langCache[key] = new IgnoreCaseHashtable();
                langCache[key][langCode] = result;

                if (!string.Equals(result, key))
                {
                    WriteLoalStringByLang(langCode, key, result);
                }

                return result;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                if (throwError) throw;
                return key;
            }
        }

        /// <summary>
        /// The argument is used as the resource key, and Global.CurrentLangCode supplies the
        /// language.
        /// </summary>
        public string GetStringByLang(string langCode)
        {
            try
            {
                return GetStringByLang(Global.CurrentLangCode, langCode, false);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return langCode;
            }
        }

        /// <summary>
        /// Only an absent file is created: a UTF-8, indented document with an empty langResources
        /// root. An existing file is never touched.
        /// </summary>
        private void InitXmlDoc()
        {
            if (!File.Exists(LocalLangResourcesFile))
            {
                // 初始语言包
                var template = new XmlTextWriter(LocalLangResourcesFile, Encoding.UTF8) {Formatting = Formatting.Indented};
                template.WriteStartDocument();
                template.WriteStartElement("langResources");
                template.WriteEndDocument();
                template.Flush();
                template.Close();
            }
        }
    }
}
