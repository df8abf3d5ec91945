/*
 * Holds an XmlDocument, either loaded from a file or passed in, for reading and editing
 * configuration. The OnlyGet* members hand the XPath straight to SelectSingleNode or SelectNodes.
 * GetSelectSingleNode and GetAttribute create whatever is absent, so callers can write settings
 * without first building the tree. Save writes the document back to the file it was loaded from,
 * so it needs the file-name constructor; the document constructor leaves fileName null.
 */
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;

namespace Selvirio.Business
{
    /// <summary>
    /// 配置文档的管理器: Get* members create the nodes and attributes they do not find,
    /// OnlyGet* members only look them up.
    /// </summary>
    public class XmlContainer
    {
        private static readonly Regex StepRegex = new Regex(@"^(?<name>[^\[]+)(?<preds>(\[@[^=\]]+=('[^']*'|""[^""]*"")\])*)$");
        private static readonly Regex PredRegex = new Regex(@"\[@(?<attr>[^=\]]+)=('(?<value>[^']*)'|""(?<value>[^""]*)"")\]");

        private readonly string fileName;

        public XmlContainer(XmlDocument document)
        {
            Document = document;
        }

        public XmlContainer(string fileName)
        {
            this.fileName = fileName;
            Document = new XmlDocument();
            Document.Load(fileName);
        }

        public XmlDocument Document { get; private set; }

        /// <summary>
        /// The value as an XPath string literal: single-quoted, double-quoted when it holds an apostrophe,
        /// concat(...) when it holds both.
        /// </summary>
        public static string XPathLiteral(string value)
        {
            // Example: a'b"c holds both quote kinds and becomes concat('a',"'",'b"c'); it's holds
            // only an apostrophe and becomes "it's".
            if (!value.Contains("'")) return "'" + value + "'";
            if (!value.Contains("\"")) return "\"" + value + "\"";
            return "concat('" + value.Replace("'", "',\"'\",'") + "')";
        }

        public XmlElement DocumentElement
        {
            get { return Document.DocumentElement; }
        }

        public string OuterXml
        {
            get { return Document.OuterXml; }
        }

        public XmlNode OnlyGetSelectSingleNode(string xpath)
        {
            return Document.SelectSingleNode(xpath);
        }

        public XmlNodeList OnlyGetSelectNodes(string xpath)
        {
            return Document.SelectNodes(xpath);
        }

        public XmlNodeList OnlyGetSelectNodesByNode(XmlNode node, string xpath)
        {
            return node.SelectNodes(xpath);
        }

        /// <summary>
        /// 获取节点, 路径上不存在的节点(连同路径中[@name='value']形式的属性)被创建
        /// </summary>
        public XmlNode GetSelectSingleNode(string xpath)
        {
            XmlNode node = Document.SelectSingleNode(xpath);
            if (node != null)
            {
                return node;
            }
            // Each step is looked up under the node reached so far, so existing nodes are reused
            // and only missing ones are appended. For example, with config present,
            // config/a[@k='x']/b appends a with k="x" and then b under it.
            XmlNode parent = Document;
            foreach (string step in xpath.Split(new[] { '/' }, System.StringSplitOptions.RemoveEmptyEntries))
            {
                XmlNode child = parent.SelectSingleNode(step);
                if (child == null)
                {
                    Match match = StepRegex.Match(step);
                    // When the step does not match the pattern, the whole step text becomes the
                    // element name; the empty preds group then adds no attributes.
                    XmlElement element = Document.CreateElement(match.Success ? match.Groups["name"].Value : step);
                    foreach (Match pred in PredRegex.Matches(match.Groups["preds"].Value))
                    {
                        element.SetAttribute(pred.Groups["attr"].Value, pred.Groups["value"].Value);
                    }
                    parent.AppendChild(element);
                    child = element;
                }
                parent = child;
            }
            return parent;
        }

        /// <summary>
        /// 获取属性, 不存在时在节点上创建空属性
        /// </summary>
        public XmlAttribute GetAttribute(XmlNode node, string name)
        {
            XmlAttribute attribute = node.Attributes[name];
            if (attribute == null)
            {
                // The new attribute gets an empty value, so callers can read or assign Value at
                // once without a null check.
                attribute = Document.CreateAttribute(name);
                attribute.Value = string.Empty;
                node.Attributes.Append(attribute);
            }
            return attribute;
        }

        /// <summary>
        /// The element belongs to this document but is not attached; the caller must append it
        /// where it belongs.
        /// </summary>
        public XmlNode CreateXmlNode(string name)
        {
            return Document.CreateElement(name);
        }

        public void Save()
        {
            Document.Save(fileName);
        }
    }
}
