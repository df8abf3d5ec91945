/*
 * ColumnGroup is a named, ordered set of columns tied back to the BarcodeSetting that owns it.
 * BarcodeSettingBuilder creates one per property-group row and fills Columns with the matching
 * store columns. Export writes the group's fields, properties, owning setting and each column as
 * an Item node. Import rebuilds them with the same cache-then-register steps as Column.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Furious.Common;

namespace Selvirio.Business.Metadata
{
    [Serializable()]
    public class ColumnGroup : IColumnGroup, IDataExchange<ColumnGroup>
    {
        private Guid id;
        private string name;
        private string alias;
        private string title;
        /// <summary>
        /// Not readonly, because Import swaps in the imported table instead of merging into the
        /// existing one.
        /// </summary>
        private IgnoreCaseHashtable properties = new IgnoreCaseHashtable();
        /// <summary>
        /// Back reference to the owning setting; its setter is internal, so only this assembly can
        /// attach a group.
        /// </summary>
        private BarcodeSetting barcodeSetting;
        /// <summary>
        /// The list instance never changes; callers add or remove columns through the getter.
        /// </summary>
        private readonly List<IColumn> columns = new List<IColumn>();
        /// <summary>
        /// Position of the group among its siblings; BarcodeSettingBuilder takes it from FOrder.
        /// </summary>
        private int order;

        public Guid Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }

        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        public string Alias
        {
            get
            {
                return alias;
            }
            set
            {
                alias = value;
            }
        }

        public string Title
        {
            get
            {
                return title;
            }
            set
            {
                title = value;
            }
        }

        public IgnoreCaseHashtable Properties
        {
            get
            {
                return properties;
            }
        }

        public BarcodeSetting BarcodeSetting
        {
            get
            {
                return barcodeSetting;
            }
            internal set
            {
                barcodeSetting = value;
            }
        }

        public List<IColumn> Columns
        {
            get
            {
                return columns;
            }
        }

        public int Order
        {
            get
            {
                return order;
            }
            internal set
            {
                order = value;
            }
        }

        public ColumnGroup()
        {
        }

        /// <summary>
        /// Every entry of Columns is cast to Column in the loop, so a list holding another IColumn
        /// type throws InvalidCastException during export.
        /// </summary>
        public void Export(DataExchangeDocument xmlDoc, XmlNode exportNode)
        {
            xmlDoc.AppendChild(exportNode, "Id").InnerText = this.Id.ToString();
            xmlDoc.AppendChild(exportNode, "Name").InnerText = this.Name;
            xmlDoc.AppendChild(exportNode, "Alias").InnerText = this.Alias;
            xmlDoc.AppendChild(exportNode, "Title").InnerText = this.Title;
            xmlDoc.AppendChild(exportNode, "Order").InnerText = this.Order.ToString();
            XmlNode propertiesNode = xmlDoc.AppendChild(exportNode, "Properties");
            xmlDoc.AppendObject(propertiesNode, (IgnoreCaseHashtable)this.Properties);

            XmlNode bsNode = xmlDoc.AppendChild(exportNode, "BarcodeSetting");
            xmlDoc.AppendObject(bsNode, (BarcodeSetting)this.BarcodeSetting);

            XmlNode columnsNode = xmlDoc.AppendChild(exportNode, "Columns");

            XmlNode eachColumn;
            foreach (Column column in this.Columns)
            {
                eachColumn = xmlDoc.AppendChild(columnsNode, "Item");
                xmlDoc.AppendObject(eachColumn, column);
            }
        }

        /// <summary>
        /// Returns the cached group for a node that was already imported, and null for object id
        /// -1. Registering before the setting and columns are read lets nested references back to
        /// this group find it.
        /// </summary>
        public ColumnGroup Import(DataExchangeDocument xmlDoc, XmlNode importNode)
        {
            object cachedObj = xmlDoc.TryGetObjectionInCache(importNode);
            if (cachedObj != null)
                return (ColumnGroup)cachedObj;

            int objectId = xmlDoc.GetObjectId(importNode);

            if (objectId == -1)
                return null;

            xmlDoc.RegisterObject(objectId, this);

            this.Id = xmlDoc.GetPropertyValue<Guid>(importNode.SelectSingleNode("Id"));
            this.Name = xmlDoc.GetPropertyValue<string>(importNode.SelectSingleNode("Name"));
            this.Alias = xmlDoc.GetPropertyValue<string>(importNode.SelectSingleNode("Alias"));
            this.Title = xmlDoc.GetPropertyValue<string>(importNode.SelectSingleNode("Title"));
            this.Order = xmlDoc.GetPropertyValue<int>(importNode.SelectSingleNode("Order"));

            // Properties is replaced by the imported table rather than merged with the current
            // contents.
            this.properties = new IgnoreCaseHashtable().Import(xmlDoc, importNode.SelectSingleNode("Properties"));
            this.barcodeSetting = new BarcodeSetting().Import(xmlDoc, importNode.SelectSingleNode("BarcodeSetting"));

            // A missing Columns node leaves the list empty. Each child node becomes a Column
            // through Column.Import, which returns null for object id -1, and that null is added
            // as is.
            XmlNode columnsNode = importNode.SelectSingleNode("Columns");
            if (columnsNode != null)
                foreach (XmlNode columnNode in columnsNode.ChildNodes)
                    Columns.Add(new Column().Import(xmlDoc, columnNode));

            return this;
        }
    }
}
