/*
 * Reads and writes a key-to-value table kept as HashtableSet child elements, each with a Key
 * attribute, a ValueType attribute and the value as its text. ReadConfig builds an
 * IgnoreCaseHashtable from those elements and converts each text to the named type with the base
 * class converter. WriteConfig works in one of two modes. When the table holds a true __OnlyUpdate
 * entry, it rewrites the text of existing elements in place; otherwise it clears the node. In both
 * modes, entries not yet written are appended through CreateElement, which records each value's
 * type name after GetSaveTypeName cuts out the version details.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Xml;
using Furious.Common;
using Selvirio.Business.Properties;

namespace Selvirio.Business.SystemParameter
{
    /// <summary>
    /// Hashtable存储的系统参数仓储.
    /// </summary>
    public class IgHashtableSystemParameterStore : SystemParameterStoreBase
    {
        /// <summary>
        /// 读取系统参数的配置信息.
        /// </summary>
        /// <param name="parentNode">配置文件的xml节点.</param>
        /// <returns>读到的配置信息.</returns>
        public override object ReadConfig(XmlNode parentNode)
        {
            // Children that are not HashtableSet elements are skipped, as are elements with a
            // missing or empty Key. An empty or unrelated node therefore yields an empty table.
            IgnoreCaseHashtable hashtable = new IgnoreCaseHashtable();
            foreach (XmlNode node in parentNode.ChildNodes)
            {
                if (node.NodeType==XmlNodeType.Element &&
                    node.Name.Equals("HashtableSet",StringComparison.InvariantCultureIgnoreCase))
                {
                    if (node.Attributes["Key"] == null)
                    {
                        continue;
                    }
                    string key = node.Attributes["Key"].Value;
                    if (string.IsNullOrEmpty(key))
                    {
                        continue;
                    }

                    // A missing or empty ValueType is how CreateElement writes a null value, so
                    // such entries are read back as null whatever their text is.
                    string valueTypeName = node.Attributes["ValueType"] != null ? node.Attributes["ValueType"].Value : "";
                    Type valueType = string.IsNullOrEmpty(valueTypeName)
                                          ? typeof (string)
                                          : Type.GetType(valueTypeName);
                    if (string.IsNullOrEmpty(valueTypeName))
                    {
                        hashtable[key] = null;
                    }
                    else
                    {
                        // Only the element's direct text and CDATA content count as the value;
                        // nested elements are ignored.
                        string s = ConvertInnerXml(node);
                        bool canConvert;
                        hashtable[key] = ConvertToValue(s, valueType, out canConvert);

                        // A type the base converter does not handle, such as Guid, leaves
                        // canConvert false and aborts the whole read with an exception naming the
                        // text and type. Badly formed numbers throw earlier, from Convert inside
                        // ConvertToValue.
                        if (!canConvert)
                        {
                            throw new Exception(string.Format(MsgResources.IgHashtableSystemParameterStore_ConvertError, s, valueType.FullName));
                        }
                    }
                }
            }

            return hashtable;
        }

        /// <summary>
        /// 保存系统参数的配置信息.
        /// </summary>
        /// <param name="parentNode">配置文件中用于指定配置位置的xml节点.</param>
        /// <param name="configValue">需要保存为配置信息的值.</param>
        public override void WriteConfig(XmlNode parentNode, object configValue)
        {
            // Only an exact IgnoreCaseHashtable is written. Null, any other type and even a
            // subclass return at once and leave the node unchanged.
            if (configValue ==null ||
                configValue.GetType() != typeof (IgnoreCaseHashtable))
            {
                return;
            }

            IgnoreCaseHashtable source = (IgnoreCaseHashtable) configValue;
            List<string> updatedKeys = new List<string>();
            // The (bool) cast requires __OnlyUpdate to hold a boxed bool; any other value there
            // throws InvalidCastException.
            if (source.ContainsKey("__OnlyUpdate") && (bool)source["__OnlyUpdate"])
            {
                // Update mode keeps existing elements and their ValueType attributes. Elements
                // whose key is absent from the table stay in the file untouched.
                foreach (XmlNode node in parentNode.ChildNodes)
                {
                    if (node.NodeType == XmlNodeType.Element &&
                        node.Name.Equals("HashtableSet", StringComparison.InvariantCultureIgnoreCase))
                    {
                        if (node.Attributes["Key"] == null)
                        {
                            continue;
                        }
                        string key = node.Attributes["Key"].Value;
                        if (!string.IsNullOrEmpty(key))
                        {
                            // 之前的Key存在于现在的Hashtable中.
                            // 只修改它的值.
                            foreach (KeyValuePair<string, object> pair in (IgnoreCaseHashtable)configValue)
                            {
                                if (key.Equals(pair.Key, StringComparison.InvariantCultureIgnoreCase))
                                {
                                    // The new text is the value's ToString, or empty for null.
                                    // Keys match without case, so a stored key "Port" is updated
                                    // by a table key "PORT".
                                    node.InnerText = pair.Value != null ? pair.Value.ToString() : "";
                                    // Recording the key lets the append loop below skip this
                                    // entry, so it is not written twice.
                                    updatedKeys.Add(key);
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // Children are copied to a list first because removing them while enumerating the
                // live ChildNodes would disturb the loop. All children are dropped, comments and
                // text included.
                List<XmlNode> nodesToRemove=new List<XmlNode>();
                foreach (XmlNode node in parentNode.ChildNodes)
                {
                    nodesToRemove.Add(node);
                }
                foreach (XmlNode node in nodesToRemove)
                {
                    parentNode.RemoveChild(node);
                }
            }

            // 添加不存在的条目.
            foreach (KeyValuePair<string, object> pair in (IgnoreCaseHashtable) configValue)
            {
                // Keys already updated in place are skipped, compared without case. The
                // __OnlyUpdate control key is never appended as a regular entry.
                if (!pair.Key.Equals("__OnlyUpdate", StringComparison.InvariantCultureIgnoreCase) &&
                    updatedKeys.Find(x=>x.Equals(pair.Key,StringComparison.InvariantCultureIgnoreCase ))==null )
                {
                    // Each remaining entry becomes a new element at the end of the node, so after
                    // a full rewrite the element order follows the table's enumeration order.
                    parentNode.AppendChild(CreateElement(parentNode.OwnerDocument, pair.Key, pair.Value));
                }
            }
        }

        /// <summary>
        /// 创建一个Hashtable的条目的Xml节点.
        /// </summary>
        /// <param name="document">Xml文档对象.</param>
        /// <param name="key">Hashtable的Key.</param>
        /// <param name="value">Hashtable的Value</param>
        /// <returns>一个条目的Xml节点.</returns>
        private XmlElement CreateElement(XmlDocument document, string key, object value)
        {
            XmlElement element = document.CreateElement("HashtableSet");
            element.Attributes.Append(document.CreateAttribute("Key"));
            element.Attributes.Append(document.CreateAttribute("ValueType"));
            element.Attributes["Key"].Value = key;
            // For a null value, ValueType and text are both empty (string.Concat of null gives
            // ""), and ReadConfig maps that back to null.
            element.Attributes["ValueType"].Value = value == null ? "" : GetSaveTypeName(value.GetType());
            element.InnerText = string.Concat(value);
            return element;
        }

        /// <summary>
        /// 获取一个程序集限定名，其中已删除版的版本程序集字符串、区域性、公钥。
        /// </summary>
        private string GetSaveTypeName(Type t)
        {
            string name = t.AssemblyQualifiedName;
            
            Regex reg=new Regex(", Version[^\\]]*[PublicKeyToken]?=[a-zA-Z0-9]*");
            var matches = reg.Matches(name);
            foreach (Match match in matches)
            {
                name = name.Replace(match.Value, "");
            }
            return name;
        }
    }
}
