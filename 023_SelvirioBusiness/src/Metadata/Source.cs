/*
 * Describes a data source: identity fields inherited from Metadata, an optional primary source,
 * its columns and join relations, plus XML export and import through DataExchangeDocument. Export
 * writes the primary source, scalar fields, properties, columns and relations under named child
 * nodes, and Import reads the same names back, so both must change together. Import checks the
 * document's object cache and registers itself before reading its children, so a source reached
 * twice in one document is built only once.
 */
using System;
using System.Collections.Generic;
using Furious.Common;
using System.Xml;

namespace Selvirio.Business.Metadata
{
    /// <summary>
    /// 数据源
    /// </summary>
    [Serializable]
    public class Source : Metadata, ISource, IMetadata, IDataExchange<Source>
    {
        /// <summary>
        /// Set only by constructors or Import; there is no setter.
        /// </summary>
        private ISource primarySource;
        private readonly IList<IColumn> columns = new List<IColumn>();
        private readonly IList<IJoinRelation> relations = new List<IJoinRelation>();


        public Source(Guid id, string name, string alias, string title, ISource primarySource)
            : base(id, name, alias, title)
        {
            this.primarySource = primarySource;
        }

        public Source(Guid id, string name, string alias, ISource primarySource)
            : base(id, name, alias)
        {
            this.primarySource = primarySource;
        }

        public Source(Guid id, string name, ISource primarySource)
            : base(id, name)
        {
            this.primarySource = primarySource;
        }

        public Source(Guid id, string name, string alias, string title)
            : base(id, name, alias, title)
        { }

        public Source(Guid id, string name, string alias)
            : base(id, name, alias)
        { }

        public Source(Guid id, string name)
            : base(id, name)
        { }

        public Source()
        { }

        public ISource PrimarySource
        {
            get
            {
                return primarySource;
            }
        }

        public IList<IColumn> Columns
        {
            get
            {
                return columns;
            }
        }

        public IList<IJoinRelation> Relations
        {
            get
            {
                return relations;
            }
        }

        /// <summary>
        /// First column whose Id equals columnId, or null.
        /// </summary>
        public IColumn FindColumn(Guid columnId)
        {
            foreach (IColumn column in Columns)
            {
                if (object.Equals(columnId, column.Id))
                {
                    return column;
                }
            }
            return null;
        }

        /// <summary>
        /// Shows "Alias (Name)" when they differ, e.g. alias Cust and name T_Customer give "Cust
        /// (T_Customer)"; otherwise the alias alone.
        /// </summary>
        public override string ToString()
        {
            if (!object.Equals(Alias, Name))
            {
                return string.Format("{0} ({1})", Alias, Name);
            }
            return Alias;
        }
        
        public void Export(DataExchangeDocument xmlDoc, System.Xml.XmlNode exportNode)
        {
            XmlNode primarySource = xmlDoc.AppendChild(exportNode, "PrimarySource");
            // An ISource that is not a Source is passed as null here.
            xmlDoc.AppendObject<Source>(primarySource, PrimarySource as Source);

            xmlDoc.AppendChild(exportNode, "Id").InnerText = Id.ToString();
            xmlDoc.AppendChild(exportNode, "Name").InnerText = Name;
            xmlDoc.AppendChild(exportNode, "Title").InnerText = Title;
            xmlDoc.AppendChild(exportNode, "Alias").InnerText = Alias;

            XmlNode properties = xmlDoc.AppendChild(exportNode, "Properties");
            xmlDoc.AppendObject<IgnoreCaseHashtable>(properties, this.Properties);

            XmlNode columns = xmlDoc.AppendChild(exportNode, "Columns");
            // The foreach casts each item, so Export requires every column to be a Column and,
            // below, every relation to be a JoinRelation.
            foreach (Column column in Columns)
	        {
                XmlNode itemNode = xmlDoc.AppendChild(columns, "Item");
                xmlDoc.AppendObject<Column>(itemNode, column);              
            }

            XmlNode relations = xmlDoc.AppendChild(exportNode, "Relations");            
            foreach (JoinRelation relation in Relations)
	        {
                XmlNode itemNode = xmlDoc.AppendChild(relations, "Item");   
                xmlDoc.AppendObject<JoinRelation>(itemNode, relation);             
            }
        }


        public Source Import(DataExchangeDocument xmlDoc, System.Xml.XmlNode importNode)
        {
            // A node already imported returns the cached object, keeping shared references as one
            // instance.
            Source outObj = xmlDoc.TryGetObjectionInCache(importNode) as Source;
            if (outObj != null)
            {
                return outObj;
            }

            // A node without an object id (-1) yields null.
            int objectId = xmlDoc.GetObjectId(importNode);
            if (objectId == -1)
            {
                return null;
            }

            // Registering before reading children lets nested references back to this node resolve
            // to this instance instead of being imported again.
            xmlDoc.RegisterObject(objectId, this);

            // The primary source is imported into a new Source and may come back null.
            primarySource = new Source().Import(xmlDoc, importNode.SelectSingleNode("PrimarySource"));

            Id = xmlDoc.GetPropertyValue<Guid>(importNode.SelectSingleNode("Id"));

            Name = xmlDoc.GetPropertyValue<string>(importNode.SelectSingleNode("Name"));
            Title = xmlDoc.GetPropertyValue<string>(importNode.SelectSingleNode("Title"));
            Alias = xmlDoc.GetPropertyValue<string>(importNode.SelectSingleNode("Alias"));

            IgnoreCaseHashtable properties = new IgnoreCaseHashtable().Import(xmlDoc, importNode.SelectSingleNode("Properties"));
            if (properties != null)
            {
                // Imported properties are added into the existing Properties table.
                foreach (KeyValuePair<string,object> item in properties)
	            {
                    this.Properties.Add(item.Key, item.Value);
	            }
            }

            XmlNode columns = importNode.SelectSingleNode("Columns");
            if (columns != null)
            {
                // Each child node of Columns is one Item node written by Export.
                foreach (XmlNode columnNode in columns.ChildNodes)
	            {
                    Column column = new Column().Import(xmlDoc, columnNode);
                    this.Columns.Add(column);
	            }                
            }

            XmlNode relations = importNode.SelectSingleNode("Relations");
            if (relations != null)
            {
                foreach (XmlNode relationNode in relations.ChildNodes)
                {
                    JoinRelation joinRelation = new JoinRelation().Import(xmlDoc, relationNode);
                    this.Relations.Add(joinRelation);
                }
            }
	  
            return this;
        }  
    }
}
