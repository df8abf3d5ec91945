/*
 * Answers lookups from one global LangResources.xml, loaded through IFileServices from configs/ of
 * "LabelCloud_System". Every call reloads and parses the file, and nothing is cached. Supported
 * languages come from SupportList/lang elements, and strings come from item elements with one
 * attribute per language code. The domain overload and writes are not supported.
 */
using System;
using System.IO;
using System.Xml;
using Selvirio.Common;
using Microsoft.Practices.Unity;

namespace Selvirio.Business
{
    public class TemplateLangService : ILangService
    {
        protected IFileServices FileService
        {
            get { return Global.Instance.Container.Resolve<IFileServices>("ServerObj"); }
        }

        protected log4net.ILog Logger
        {
            get { return log4net.LogManager.GetLogger(this.GetType()); }
        }

        /// <summary>
        /// Returns the raw file bytes; callers treat null as "file missing".
        /// </summary>
        protected byte[] GetGlobalLanguageData()
        {
            return FileService.LoadFile("LabelCloud_System", "configs/", "LangResources.xml");
        }

        public string GetStringByLang(string key)
        {
            // Looks up the key in Global.CurrentLangCode without throwing.
            return GetStringByLang(Global.CurrentLangCode, key, false);
        }

        public string GetStringByLang(string domainNumber, string langCode, string key, bool throwError)
        {
            throw new NotSupportedException();
        }

        public IgnoreCaseHashtable GetSuportLanguages()
        {
            // 先读出模板里的全部语言
            var xmldoc = new XmlDocument();
            var data = GetGlobalLanguageData();
            if (data == null)
            {
                throw new SelvirioException("LangService - 语言配置文件[LangResources.xml]不存在，请检查.");
            }
            xmldoc.Load(new MemoryStream(data));

            var result = new IgnoreCaseHashtable();
            var nodeList = xmldoc.DocumentElement?.SelectNodes("SupportList/lang");
            // Also reached when the document has no root element, because of ?. on
            // DocumentElement.
            if (nodeList == null)
            {
                throw new SelvirioException("LangService - 语言配置文件[LangResources.xml]中没有任何支持语言，请检查.");
            }

            foreach (XmlElement node in nodeList)
            {
                // A lang element lacking a key or caption attribute makes .Value throw
                // NullReferenceException, which is not caught here.
                result.Add(node.Attributes["key"].Value, node.Attributes["caption"].Value);
            }

            return result;
        }

        /// <summary>
        /// Fallback order: the item's langCode attribute, then the attribute named by the root's
        /// defaultLang, then zh-CN if defaultLang is empty. For example, requesting en-US for an
        /// item with only zh-CN, under a root without defaultLang, returns the zh-CN text.
        /// </summary>
        public string GetStringByLang(string langCode, string key, bool throwError)
        {
            try
            {
                var data = GetGlobalLanguageData();
                if (data == null)
                {
                    throw new SelvirioException("LangService - 全局语言配置文件[LangResources.xml]不存在，请检查.");
                }

                var xmldoc = new XmlDocument();
                xmldoc.Load(new MemoryStream(data));
                var root = xmldoc.DocumentElement;

                if (root == null)
                {
                    throw new SelvirioException("LangService - 语言配置文件[LangResources.xml]中存在无效的根节点，请检查.");
                }

                var itemNode = root.SelectSingleNode("item[@key='" + key + "']") as XmlElement;
                if (itemNode == null)
                {
                    throw new SelvirioException("LangService - ItemKey:{0},LangCode{1},配置不存在!", key, langCode);
                }

                var labelValue = itemNode.GetAttribute(langCode);

                if (string.IsNullOrEmpty(labelValue))
                {
                    var defauleLang = root.GetAttribute("defaultLang");
                    if (string.IsNullOrEmpty(defauleLang))
                    {
                        defauleLang = "zh-CN";
                    }

                    labelValue = itemNode.GetAttribute(defauleLang);

                    if (string.IsNullOrEmpty(labelValue))
                    {
                        throw new SelvirioException("LangService - ItemKey:{0},LangCode{1},配置不存在!", key, langCode);
                    }
                }

                return labelValue;
            }
            catch (SelvirioException ex)
            {
                // Configuration gaps raised above are logged as warnings and other failures as
                // errors. In both cases the exception is rethrown when throwError is set;
                // otherwise the key is returned.
                Logger.Warn(ex);
                if (throwError) throw;
                return key;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                if (throwError) throw;
                return key;
            }
        }

        public void WriteStringByLang(string langCode, string key, string langString)
        {
            throw new NotSupportedException();
        }
    }
}
