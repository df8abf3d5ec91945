/*
 * Builds or loads an XML document that carries object graphs, plus an id-to-object map shared by
 * writing and reading. On export, AppendObject marks each object node as Null, as Src with an Id,
 * or as Ref with a RefId, and calls the object's Export only for its first occurrence. On import,
 * callers ask TryGetObjectionInCache about a node, build Src objects themselves and RegisterObject
 * them under GetObjectId, so a Src node has to be read before any Ref to it. Documents travel as
 * files or as gzip-compressed hex text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Furious.Cryptography;

namespace Furious.Common
{
    /// <summary>
    /// An XML exchange document rooted at MelnomexExchangeData. Objects are exported once and referenced
    /// by id after that.
    /// </summary>
    public class DataExchangeDocument
    {
        private readonly XmlDocument document;
        private readonly XmlElement rootNode;
        /// <summary>
        /// One map per document instance: ids written by AppendObject and keys added by
        /// RegisterObject live in the same map, so a key already taken by either makes
        /// RegisterObject throw.
        /// </summary>
        private readonly Dictionary<int, object> handledObjects = new Dictionary<int, object>();
        /// <summary>
        /// Set by the stream constructor and by Save(path); Save() throws while it is null or
        /// empty, as after CreateDocument or LoadDocumentByHex.
        /// </summary>
        private string filePath;

        public static DataExchangeDocument CreateDocument(string adapterKey)
        {
            return new DataExchangeDocument(adapterKey);
        }

        public static DataExchangeDocument LoadDocument(string filePath)
        {
            // Disposing the stream after the constructor returns is fine because XmlDocument.Load
            // has read it by then.
            using (FileStream stream = new FileStream(filePath, FileMode.Open))
            {
                return LoadDocument(stream, filePath);
            }
        }

        public static DataExchangeDocument LoadDocument(Stream fileStream, string filePath)
        {
            return new DataExchangeDocument(fileStream, filePath);
        }

        /// <summary>
        /// Reads the text GetDocumentDataByHex produces: hex to bytes, GZipFormatter back to the
        /// XML bytes, then parsed with an empty file path.
        /// </summary>
        public static DataExchangeDocument LoadDocumentByHex(string hexString)
        {
            byte[] buffer = RsaVerifyHelper.HexStringToByteArray(hexString);
            GZipFormatter formatter = new GZipFormatter();
            byte[] gzipBuffer = (byte[])formatter.ToObject(buffer);
            using (MemoryStream ms = new MemoryStream(gzipBuffer))
            {
                return new DataExchangeDocument(ms, string.Empty);
            }
        }

        /// <summary>
        /// Starts a document with an XML declaration, a MelnomexExchangeData root with Version 1.0,
        /// and a LoadAdapter child holding the adapter key that LoadAdapterKey reads back.
        /// </summary>
        internal DataExchangeDocument(string adapterKey)
        {
            document = new XmlDocument();
            document.AppendChild(document.CreateXmlDeclaration("1.0", "utf-8", ""));
            rootNode = (XmlElement)document.AppendChild(document.CreateElement("MelnomexExchangeData"));
            rootNode.SetAttribute("Version", "1.0");
            XmlNode loadAdapterNode = AppendChild(RootNode, "LoadAdapter");
            AppendAttribute(loadAdapterNode, "FuncAdapterKey", adapterKey);
        }

        internal DataExchangeDocument(Stream dataStream, string filePath)
        {
            this.filePath = filePath;
            document = new XmlDocument();
            document.XmlResolver = null;
            document.Load(dataStream);
            // Whatever root the stream has is used. Nothing checks that it is MelnomexExchangeData.
            rootNode = document.DocumentElement;
        }

        public string LoadAdapterKey
        {
            get
            {
                // The absolute path matches only a MelnomexExchangeData root; another root or a
                // missing LoadAdapter node gives null here, and the next line then throws
                // NullReferenceException.
                XmlNode adapterNode = document.SelectSingleNode("MelnomexExchangeData/LoadAdapter");
                return adapterNode.Attributes["FuncAdapterKey"].Value;
            }
        }

        public XmlElement RootNode
        {
            get { return rootNode; }
        }

        public XmlNode SelectNode(string xPath)
        {
            return document.SelectSingleNode(xPath);
        }

        public XmlNode AppendChild(XmlNode parentNode, string name)
        {
            XmlNode xmlNode = parentNode.AppendChild(document.CreateElement(name));
            return xmlNode;
        }

        public XmlAttribute AppendAttribute(XmlNode node, string name)
        {
            return AppendAttribute(node, name, string.Empty);
        }

        public XmlAttribute AppendAttribute(XmlNode node, string name, object value)
        {
            // SetNamedItem replaces an attribute of the same name, so the last value written wins;
            // a null value becomes empty text. Only element nodes have an Attributes collection.
            XmlAttribute xmlAttr = document.CreateAttribute(name);
            xmlAttr.Value = value == null ? "" : value.ToString();
            node.Attributes.SetNamedItem(xmlAttr);
            return xmlAttr;
        }

        public void Save(string saveFilePath)
        {
            filePath = saveFilePath;
            Save();
        }

        public void Save()
        {
            if (string.IsNullOrEmpty(filePath))
            {
                throw new ArgumentException("");
            }
            document.Save(filePath);
        }

        public void AppendObject<T>(XmlNode objectNode, IDataExchange<T> target)
        {
            if (target == null)
            {
                AppendAttribute(objectNode, "FType", "Null");
                return;
            }
            // The id starts at GetHashCode and moves on past ids held by other objects. A target
            // that was already exported is written as a Ref to itself.
            int id = target.GetHashCode();
            // E.g. hash 100 with id 100 held by another object: the id moves to 101, which is
            // free, so the target is written as Src with Id 101 and exported. Exported again, the
            // loop stops at 101 because that entry is the target itself, and a Ref with RefId 101
            // is written.
            while (handledObjects.ContainsKey(id) && !ReferenceEquals(handledObjects[id], target))
            {
                id++;
            }
            if (handledObjects.ContainsKey(id))
            {
                AppendAttribute(objectNode, "FType", "Ref");
                AppendAttribute(objectNode, "RefId", id);
                return;
            }
            handledObjects.Add(id, target);
            AppendAttribute(objectNode, "FType", "Src");
            AppendAttribute(objectNode, "Id", id);
            // The target is registered before Export runs, so a cycle that reaches it again during
            // its own export is written as a Ref instead of recursing.
            target.Export(this, objectNode);
        }

        public XmlNode AppendObject<T>(XmlNode parentNode, string nodeName, IDataExchange<T> target)
        {
            XmlNode objectNode = AppendChild(parentNode, nodeName);
            AppendObject(objectNode, target);
            return objectNode;
        }

        public int GetObjectId(XmlNode objectNode)
        {
            // Null and Ref nodes carry no Id, so they give -1.
            if (objectNode.Attributes == null || objectNode.Attributes["Id"] == null)
            {
                return -1;
            }
            return int.Parse(objectNode.Attributes["Id"].Value);
        }

        public void RegisterObject(int key, object targetObj)
        {
            if (handledObjects.ContainsKey(key))
            {
                throw new ArgumentException("key");
            }
            handledObjects.Add(key, targetObj);
        }

        public object TryGetObjectionInCache(XmlNode objectNode)
        {
            if (objectNode.Attributes == null || objectNode.Attributes["FType"] == null)
            {
                throw new ArgumentException("objectNode");
            }
            // Null and Src both return null: for Src the caller builds the object and registers it
            // under GetObjectId, and for Null there is nothing to build. A Ref whose id is not yet
            // registered throws NullReferenceException.
            switch (objectNode.Attributes["FType"].Value)
            {
                case "Null":
                case "Src":
                    {
                        return null;
                    }
                case "Ref":
                    {
                        int refId = int.Parse(objectNode.Attributes["RefId"].Value);
                        if (handledObjects.ContainsKey(refId))
                        {
                            return handledObjects[refId];
                        }
                        else
                        {
                            throw new NullReferenceException();
                        }
                    }
            }
            throw new ArgumentException("Unknow FType");
        }

        public object GetRegisterObject(int key)
        {
            if (!handledObjects.ContainsKey(key))
            {
                throw new ArgumentException("key");
            }
            return handledObjects[key];
        }

        /// <summary>
        /// Handles only Guid, int, string and DateTime; any other T returns default(T) without
        /// reading the text. int and DateTime parse with the current culture and throw on bad text.
        /// </summary>
        public T GetPropertyValue<T>(XmlNode propertyNode)
        {
            string stringValue = propertyNode.InnerText;
            if (typeof(T) == typeof(Guid))
            {
                object value = new Guid(stringValue);
                return (T)value;
            }
            if (typeof(T) == typeof(int))
            {
                object value = int.Parse(stringValue);
                return (T)value;
            }

            if (typeof(T) == typeof(string))
            {
                object value = stringValue;
                return (T)value;
            }
            if (typeof(T) == typeof(DateTime))
            {
                object value = DateTime.Parse(stringValue);
                return (T)value;
            }
            return default(T);
        }

        public string GetAttributeValue(XmlNode node, string attributeName)
        {
            // A missing attribute reads as empty text, not null.
            if (node.Attributes == null || node.Attributes[attributeName] == null)
            {
                return string.Empty;
            }
            return node.Attributes[attributeName].Value;
        }

        public byte[] GetDocumentData()
        {
            using (MemoryStream ms = new MemoryStream())
            {
                document.Save(ms);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Compresses the bytes of the whole saved document with GZipFormatter and writes them as
        /// hex, the form LoadDocumentByHex reads.
        /// </summary>
        public string GetDocumentDataByHex()
        {
            GZipFormatter formatter = new GZipFormatter();
            return RsaVerifyHelper.ByteArrayToHexString(formatter.ToBytes(GetDocumentData()));
        }
    }
}
