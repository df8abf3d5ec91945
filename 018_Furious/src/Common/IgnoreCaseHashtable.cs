/*
 * Gives the Selvirio case-insensitive dictionary and hashtable this framework's names, with each
 * constructor passing straight to the base, and lets the hashtable take part in a
 * DataExchangeDocument. Export writes every pair as text under the export node. Import reads the
 * Item nodes back into this instance, first asking the document's cache and id registry so that a
 * node already read yields the object made for it. Values survive the round trip only as their
 * ToString text.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml;

namespace Furious.Common
{
    /// <summary>
    /// Selvirio.Common.IgnoreCaseDictionary under this framework's name; all behaviour is the
    /// Selvirio one, so the two generations cannot diverge.
    /// </summary>
    [Serializable]
    public class IgnoreCaseDictionary<T> : Selvirio.Common.IgnoreCaseDictionary<T>
    {
        public IgnoreCaseDictionary()
        {
        }

        public IgnoreCaseDictionary(Int32 capacity)
            : base(capacity)
        {
        }

        public IgnoreCaseDictionary(IDictionary<String, T> dictionary)
            : base(dictionary)
        {
        }

        protected IgnoreCaseDictionary(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// Selvirio.Common.IgnoreCaseHashtable under this framework's name (type string
    /// "Furious.Common.IgnoreCaseHashtable, Furious.Core").
    /// </summary>
    [Serializable]
    public class IgnoreCaseHashtable : Selvirio.Common.IgnoreCaseHashtable, IDataExchange<IgnoreCaseHashtable>
    {
        public IgnoreCaseHashtable()
        {
        }

        public IgnoreCaseHashtable(Int32 capacity)
            : base(capacity)
        {
        }

        public IgnoreCaseHashtable(IDictionary<String, object> dictionary)
            : base(dictionary)
        {
        }

        protected IgnoreCaseHashtable(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Each pair is written as an Item node: its key in the Key attribute, its value as text.
        /// </summary>
        public void Export(DataExchangeDocument xmlDoc, XmlNode exportNode)
        {
            foreach (KeyValuePair<String, object> pair in this)
            {
                XmlNode itemNode = xmlDoc.AppendChild(exportNode, "Item");
                xmlDoc.AppendAttribute(itemNode, "Key", pair.Key);
                // A null value is written as empty text, so after Import it reads back as an empty
                // string, not null.
                itemNode.InnerText = pair.Value == null ? String.Empty : pair.Value.ToString();
            }
        }

        public IgnoreCaseHashtable Import(DataExchangeDocument xmlDoc, XmlNode importNode)
        {
            // A node already imported returns the instance made then, so shared references stay
            // one object.
            object cachedObj = xmlDoc.TryGetObjectionInCache(importNode);
            if (cachedObj != null)
                return (IgnoreCaseHashtable)cachedObj;

            int objectId = xmlDoc.GetObjectId(importNode);
            // A node the document gives no id comes back as null, and this instance stays
            // unfilled.
            if (objectId == -1)
                return null;

            // Registering before the items are read lets later lookups of this node find this
            // instance.
            xmlDoc.RegisterObject(objectId, this);
            foreach (XmlNode itemNode in importNode.SelectNodes("Item"))
            {
                // Every value comes back as a string, and a repeated Key keeps the last Item's
                // text.
                this[xmlDoc.GetAttributeValue(itemNode, "Key")] = itemNode.InnerText;
            }
            return this;
        }
    }
}
