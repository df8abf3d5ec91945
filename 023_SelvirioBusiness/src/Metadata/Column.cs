/*
 * Column is a metadata field that belongs to a source and may link to a column it derives from,
 * forming a chain that Where and IsLinkFrom walk. When its own filter is empty, Where returns the
 * link column's filter, recursively up the chain. Export writes the fields, properties, source and
 * link column as child nodes through DataExchangeDocument. Import reads them back and registers
 * itself first, so the document's cache returns this instance for the same node.
 */
using System;
using System.Xml;
using Furious.Common;

namespace Selvirio.Business.Metadata
{
    /// <summary>
    /// 数据结果集中的字段对象.
    /// </summary>	
    [Serializable()]
    public class Column : Metadata, IColumn, IDataExchange<Column>
    {

        /// <summary>
        /// 字段对象所在的数据源
        /// </summary>
        private ISource source;
        /// <summary>
        /// The column this one is derived from; null ends the link chain.
        /// </summary>
        private IColumn linkColumn;
        /// <summary>
        /// The column's own filter text; null or empty means Where falls back to the link column.
        /// </summary>
        private string where;

        /// <summary>
        /// 构造函数
        /// </summary>
        public Column()
        {
        }

        /// <summary>
        /// The constructors differ only in which of id, name, alias and title reach the base.
        /// Source and linkColumn are stored as given, and Order, Where and LinkFilter stay unset.
        /// </summary>
        public Column(Guid id,
                      string name,
                      string alias,
                      string title,
                      ISource source, IColumn linkColumn)
            : base(id, name, alias, title)
        {
            this.source = source;
            this.linkColumn = linkColumn;
        }

        public Column(Guid id,
                      string name,
                      string alias,
                      ISource source, IColumn linkColumn)
            : base(id, name, alias)
        {
            this.source = source;
            this.linkColumn = linkColumn;
        }

        public Column(Guid id,
                      string name, ISource source, IColumn linkColumn)
            : base(id, name)
        {
            this.source = source;
            this.linkColumn = linkColumn;
        }

        public Column(ISource source, IColumn linkColumn)
        {
            this.source = source;
            this.linkColumn = linkColumn;
        }

        /// <summary>
        /// Leaves linkColumn null, so this column starts a chain and Where returns only its own
        /// filter.
        /// </summary>
        public Column(ISource source)
        {
            this.source = source;
        }

        /// <summary>
        /// 字段对象所在的数据源
        /// </summary>	
        public ISource Source
        {
            get
            {
                return source;
            }
        }

        public IColumn LinkColumn
        {
            get
            {
                return linkColumn;
            }
        }

        public int Order
        {
            get;
            set;
        }

        /// <summary>
        /// Example: when the own filter is empty and LinkColumn.Where is "A = 1", the getter
        /// returns "A = 1"; once "B = 2" is set, the own value wins. The setter stores only the raw
        /// value.
        /// </summary>
        public string Where
        {
            get
            {
                if (string.IsNullOrEmpty(where) && this.LinkColumn != null)
                    return this.LinkColumn.Where;

                return where;
            }
            set
            {
                where = value;
            }
        }

        public string LinkFilter
        {
            get;
            set;
        }

        /// <summary>
        /// Walks the chain starting from the link column, not from this column, and compares with
        /// Equals. For c linked to b linked to a, c.IsLinkFrom(a) and c.IsLinkFrom(b) are true, but
        /// c.IsLinkFrom(c) is false.
        /// </summary>
        public bool IsLinkFrom(IColumn column)
        {
            IColumn lnkC = this;
            while (lnkC.LinkColumn != null)
            {
                lnkC = lnkC.LinkColumn;
                if (lnkC.Equals(column))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Alias falls back to Name when empty, so a column without an alias prints its name.
        /// </summary>
        public override string ToString()
        {
            return this.Alias;
        }

        /// <summary>
        /// 附加筛选条件
        /// </summary>
        public void AppendWhere(string whereFilter)
        {
            where = string.IsNullOrEmpty(Where) ? whereFilter : string.Format("({0}) And {1}", Where, whereFilter);
        }

        #region IDataExchange<Column> 成员

        /// <summary>
        /// Source and LinkColumn are cast to the concrete Source and Column types, so an ISource or
        /// IColumn of another class throws InvalidCastException; a null reference passes the cast
        /// unchanged.
        /// </summary>
        public void Export(DataExchangeDocument xmlDoc, XmlNode exportNode)
        {
            xmlDoc.AppendChild(exportNode, "Id").InnerText = this.Id.ToString();
            xmlDoc.AppendChild(exportNode, "Name").InnerText = this.Name;
            xmlDoc.AppendChild(exportNode, "Title").InnerText = this.Title;
            xmlDoc.AppendChild(exportNode, "Alias").InnerText = this.Alias;
            XmlNode propertyNode = xmlDoc.AppendChild(exportNode, "Properties");
            xmlDoc.AppendObject(propertyNode, this.Properties);
            xmlDoc.AppendChild(exportNode, "Order").InnerText = Order.ToString();
            xmlDoc.AppendChild(exportNode, "Where").InnerText = this.Where;
            xmlDoc.AppendChild(exportNode, "LinkFilter").InnerText = this.LinkFilter;

            XmlNode sourceNode = xmlDoc.AppendChild(exportNode, "Source");
            xmlDoc.AppendObject(sourceNode, (Source)this.Source);

            XmlNode linkColumnNode = xmlDoc.AppendChild(exportNode, "LinkColumn");
            xmlDoc.AppendObject(linkColumnNode, (Column)LinkColumn);
        }

        /// <summary>
        /// A node that was already imported returns the cached instance, and an object id of -1
        /// yields null. Registering this instance before any child is read lets a nested reference
        /// to the same object id resolve to it instead of being imported again.
        /// </summary>
        public Column Import(DataExchangeDocument xmlDoc, XmlNode importNode)
        {
            object cachedObj = xmlDoc.TryGetObjectionInCache(importNode);
            if (cachedObj != null)
                return (Column)cachedObj;

            int objectId = xmlDoc.GetObjectId(importNode);

            if (objectId == -1)
                return null;

            xmlDoc.RegisterObject(objectId, this);

            this.Id = xmlDoc.GetPropertyValue<Guid>(importNode.SelectSingleNode("Id"));
            this.Name = xmlDoc.GetPropertyValue<string>(importNode.SelectSingleNode("Name"));
            this.Title = xmlDoc.GetPropertyValue<string>(importNode.SelectSingleNode("Title"));
            this.Alias = xmlDoc.GetPropertyValue<string>(importNode.SelectSingleNode("Alias"));

            // Imported properties are added to the existing table rather than replacing it.
            IgnoreCaseHashtable hashtable = new IgnoreCaseHashtable().Import(xmlDoc, importNode.SelectSingleNode("Properties"));
            if (hashtable != null)
                foreach (var pair in hashtable)
                    this.Properties.Add(pair.Key, pair.Value);

            Order = xmlDoc.GetPropertyValue<int>(importNode.SelectSingleNode("Order"));
            this.Where = xmlDoc.GetPropertyValue<string>(importNode.SelectSingleNode("Where"));
            this.LinkFilter = xmlDoc.GetPropertyValue<string>(importNode.SelectSingleNode("LinkFilter"));
            // The source and link column are imported last, each through a fresh instance that may
            // itself resolve to a cached object or to null.
            source = new Source().Import(xmlDoc, importNode.SelectSingleNode("Source"));
            linkColumn = new Column().Import(xmlDoc, importNode.SelectSingleNode("LinkColumn"));
            return this;
        }

        #endregion
    }
}
