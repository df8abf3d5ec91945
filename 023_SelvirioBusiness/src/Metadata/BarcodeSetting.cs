/*
 * Describes how barcode data maps between a query source and a store source. BarcodeSetting holds
 * the two sources, the template type, an append flag and several column lists; ColumnMapping pairs
 * one query column with one store column. Both classes export themselves into a
 * DataExchangeDocument as XML nodes and import back from it, writing each list as a named
 * container node with one "Item" child per entry. Import checks the document's cache, registers
 * the new instance under the node's id, then reads child objects by node name, so node names in
 * Export and Import must match.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Selvirio.Business.Metadata
{
    /// <summary>
    /// 描述列的映射
    /// </summary>
    [Serializable()]
    public class ColumnMapping : Furious.Common.IDataExchange<ColumnMapping>
    {
        /// <summary>
        /// 查询列
        /// </summary>    
        public IColumn QueryColumn { get; set; }

        /// <summary>
        /// 存储列
        /// </summary>  
        public IColumn StoreColumn { get; set; }

        /// <summary>
        /// 获取描述字符串
        /// </summary>
        /// <returns></returns> 
        public override string ToString()
        {
            // Puts the store column first, as "store <= query", using each column's own text. For
            // example, the result is "B <= A" when StoreColumn prints as B and QueryColumn as A.
            return string.Format("{0} <= {1}", StoreColumn, QueryColumn);
        }

        /// <summary>
        /// 导出联机数据
        /// </summary>
        /// <param name="xmlDoc">导出上下文辅助类</param>
        /// <param name="exportNode">用于存储该对象的节点</param>
        public void Export(Furious.Common.DataExchangeDocument xmlDoc, System.Xml.XmlNode exportNode)
        {
            // Each column goes under its own named child node, which Import reads back by the same
            // name. Both columns must implement IDataExchange<Column>, or these casts throw
            // InvalidCastException.
            XmlNode queryColumnNode = xmlDoc.AppendChild(exportNode, "QueryColumn");
            xmlDoc.AppendObject<Column>(queryColumnNode, (Furious.Common.IDataExchange<Column>)QueryColumn);

            XmlNode storeColumnNode = xmlDoc.AppendChild(exportNode, "StoreColumn");
            xmlDoc.AppendObject<Column>(storeColumnNode, (Furious.Common.IDataExchange<Column>)StoreColumn);
        }

        /// <summary>
        /// 导入联机数据
        /// </summary>
        /// <param name="xmlDoc">导入上下文辅助类</param>
        /// <param name="importNode">用于保存该对象的节点</param>
        public ColumnMapping Import(Furious.Common.DataExchangeDocument xmlDoc, XmlNode importNode)
        {
            // If the document's cache already holds an object for this node, that object is
            // returned and nothing is read again.
            object result = xmlDoc.TryGetObjectionInCache(importNode);

            if (result != null)
            {
                return (ColumnMapping)result;
            }

            // An id of -1 ends the import with null, and no property of this instance is set.
            int id = xmlDoc.GetObjectId(importNode);

            if (id == -1)
                return null;

            // Registration comes before the columns are read, so this instance is already known to
            // the document under its id while its nested objects are imported.
            xmlDoc.RegisterObject(id, this);


            // Each side is imported into a new Column. After import, both properties hold Column
            // instances, whatever IColumn types were exported.
            QueryColumn = new Column().Import(xmlDoc, importNode.SelectSingleNode("QueryColumn"));
            StoreColumn = new Column().Import(xmlDoc, importNode.SelectSingleNode("StoreColumn"));


            return this;
        }
    }

    /// <summary>
    /// 条码数据资料源对应存储结构的描述
    /// </summary>
    [Serializable()]
    public class BarcodeSetting : Furious.Common.IDataExchange<BarcodeSetting>
    {
        /// <summary>
        /// 查询源
        /// </summary>
        public ISource QuerySource { get; set; }

        /// <summary>
        /// 存储源
        /// </summary>
        public ISource StoreSource { get; set; }

        /// <summary>
        /// 模板对照关系是否能支持追加条码
        /// </summary>
        public bool CanAppendBarcodes { get; set; }

        /// <summary>
        /// 描述模板打印类型
        /// </summary>
        private ReportTemplateType reportTemplateType;

        /// <summary>
        /// 描述模板打印类型
        /// </summary>
        public ReportTemplateType ReportTemplateType
        {
            get { return reportTemplateType; }
            set { reportTemplateType = value; }
        }

        /// <summary>
        /// 查询辅助列集
        /// </summary>
        private readonly List<IColumn> querySearchColumns = new List<IColumn>();

        /// <summary>
        /// 查询辅助列集
        /// </summary>
        public List<IColumn> QuerySearchColumns
        {
            // The list instance is readonly. Callers and Import add to it in place, and the same
            // holds for each list property below.
            get { return querySearchColumns; }
        }

        /// <summary>
        /// 存储辅助列集
        /// </summary>
        private readonly List<IColumn> storeSearchColumns = new List<IColumn>();

        /// <summary>
        /// 存储辅助列集
        /// </summary>
        public List<IColumn> StoreSearchColumns
        {
            get { return storeSearchColumns; }
        }

        /// <summary>
        /// 列对列的映射关系描述
        /// </summary>
        private readonly List<ColumnMapping> columnMappings = new List<ColumnMapping>();

        /// <summary>
        /// 列对列的映射关系描述
        /// </summary>
        public List<ColumnMapping> ColumnMappings
        {
            get { return columnMappings; }
        }

        /// <summary>
        /// 内部资料适配中存储型的表的栏位信息
        /// </summary>
        private readonly List<IColumn> storeInGridColumns = new List<IColumn>();

        /// <summary>
        /// 内部资料适配中存储型的表的栏位信息
        /// </summary>
        public List<IColumn> StoreInGridColumns
        {
            get { return storeInGridColumns; }
        }

        /// <summary>
        /// 内部资料适配中查询型的表的栏位信息
        /// </summary>
        private readonly List<IColumn> queryInGridColumns = new List<IColumn>();

        /// <summary>
        /// 内部资料适配中查询型的表的栏位信息
        /// </summary>
        public List<IColumn> QueryInGridColumns
        {
            get { return queryInGridColumns; }
        }

        /// <summary>
        /// 存储表的栏位信息
        /// </summary>
        private readonly List<IColumn> storeInAppendColumns = new List<IColumn>();

        /// <summary>
        /// 料号按工单追加时存储到的表对应追加的栏位信息
        /// </summary>
        public List<IColumn> StoreInAppendColumns
        {
            get { return storeInAppendColumns; }
        }

        /// <summary>
        /// 内部资料适配中存储表除去内部单号与工单单头信息之外的其他栏位信息
        /// </summary>
        private readonly List<IColumnGroup> storeInPropertyColumns = new List<IColumnGroup>();

        /// <summary>
        /// 内部资料适配中存储表除去内部单号与工单单头信息之外的其他栏位信息
        /// </summary>
        public List<IColumnGroup> StoreInPropertyColumns
        {
            get { return storeInPropertyColumns; }
        }

        /// <summary>
        /// 内部资料适配中存储型对应辅助表内部单名称列信息
        /// </summary>
        private readonly List<IColumn> storeReportColumns = new List<IColumn>();

        /// <summary>
        /// 内部资料适配中存储型对应辅助表内部单名称列信息
        /// </summary>
        public List<IColumn> StoreReportColumns
        {
            get { return storeReportColumns; }
        }

        /// <summary>
        /// 获取描述字符串
        /// </summary>
        /// <returns></returns> 
        public override string ToString()
        {
            // Uses StoreSource's text. For example, the result is "X Barcode Setting" when the
            // store source prints as X.
            return string.Format("{0} Barcode Setting", StoreSource);
        }


        /// <summary>
        /// 导出联机数据
        /// </summary>
        /// <param name="xmlDoc">导出上下文辅助类</param>
        /// <param name="exportNode">用于存储该对象的节点</param>
        public void Export(Furious.Common.DataExchangeDocument xmlDoc, System.Xml.XmlNode exportNode)
        {
            // The enum is written by member name and the flag as "True" or "False", the forms that
            // Enum.Parse and bool.Parse read back in Import.
            xmlDoc.AppendChild(exportNode, "ReportTemplateType").InnerText = ReportTemplateType.ToString();
            xmlDoc.AppendChild(exportNode, "CanAppendBarcodes").InnerText = CanAppendBarcodes.ToString();

            //QuerySource
            XmlNode queryPluginNode = xmlDoc.AppendChild(exportNode, "QuerySource");
            // Each source is cast to IDataExchange<Source>. A source that does not implement it
            // throws InvalidCastException here.
            xmlDoc.AppendObject<Source>(queryPluginNode, (Furious.Common.IDataExchange<Source>)QuerySource);

            //StoreSource
            XmlNode storeNode = xmlDoc.AppendChild(exportNode, "StoreSource");
            xmlDoc.AppendObject<Source>(storeNode, (Furious.Common.IDataExchange<Source>)StoreSource);

            //QuerySearchColumns
            XmlNode queryColumnsNode = xmlDoc.AppendChild(exportNode, "QuerySearchColumns");
            // Each column list below uses the same layout: a container node named after the
            // property, with one "Item" child per column in list order. An empty list still writes
            // its empty container node.
            foreach (IColumn column in QuerySearchColumns)
            {
                XmlNode columnNode = xmlDoc.AppendChild(queryColumnsNode, "Item");
                xmlDoc.AppendObject<Column>(columnNode, (Furious.Common.IDataExchange<Column>)column);
            }

            //StoreSearchColumns
            XmlNode storeColumnsNode = xmlDoc.AppendChild(exportNode, "StoreSearchColumns");
            foreach (IColumn column in StoreSearchColumns)
            {
                XmlNode columnNode = xmlDoc.AppendChild(storeColumnsNode, "Item");
                xmlDoc.AppendObject<Column>(columnNode, (Furious.Common.IDataExchange<Column>)column);
            }

            //StoreInGridColumns
            XmlNode storeInGridColumnsNode = xmlDoc.AppendChild(exportNode, "StoreInGridColumns");
            foreach (IColumn column in StoreInGridColumns)
            {
                XmlNode columnNode = xmlDoc.AppendChild(storeInGridColumnsNode, "Item");
                xmlDoc.AppendObject<Column>(columnNode, (Furious.Common.IDataExchange<Column>)column);
            }

            //QueryInGridColumns
            XmlNode queryInGridColumnsNode = xmlDoc.AppendChild(exportNode, "QueryInGridColumns");
            foreach (IColumn column in QueryInGridColumns)
            {
                XmlNode columnNode = xmlDoc.AppendChild(queryInGridColumnsNode, "Item");
                xmlDoc.AppendObject<Column>(columnNode, (Furious.Common.IDataExchange<Column>)column);
            }

            //StoreInAppendColumns
            XmlNode storeInAppendColumnsNode = xmlDoc.AppendChild(exportNode, "StoreInAppendColumns");
            foreach (IColumn column in StoreInAppendColumns)
            {
                XmlNode columnNode = xmlDoc.AppendChild(storeInAppendColumnsNode, "Item");
                xmlDoc.AppendObject<Column>(columnNode, (Furious.Common.IDataExchange<Column>)column);
            }

            //StoreReportColumns
            XmlNode storeReportColumnsNode = xmlDoc.AppendChild(exportNode, "StoreReportColumns");
            foreach (IColumn column in StoreReportColumns)
            {
                XmlNode columnNode = xmlDoc.AppendChild(storeReportColumnsNode, "Item");
                xmlDoc.AppendObject<Column>(columnNode, (Furious.Common.IDataExchange<Column>)column);
            }

            //ColumnMappings
            XmlNode columnMappingsNode = xmlDoc.AppendChild(exportNode, "ColumnMappings");
            // The list already holds ColumnMapping objects, so each entry goes to
            // AppendObject<ColumnMapping> without a cast.
            foreach (ColumnMapping columnMapping in ColumnMappings)
            {
                XmlNode columnMappingNode = xmlDoc.AppendChild(columnMappingsNode, "Item");
                xmlDoc.AppendObject<ColumnMapping>(columnMappingNode, columnMapping);
            }

            //StoreInPropertyColumns
            XmlNode storeInPropertyColumnsNode = xmlDoc.AppendChild(exportNode, "StoreInPropertyColumns");
            foreach (IColumnGroup columnGroup in StoreInPropertyColumns)
            {
                XmlNode columnGroupNode = xmlDoc.AppendChild(storeInPropertyColumnsNode, "Item");
                // Column groups must implement IDataExchange<ColumnGroup>, the same precondition
                // that applies to the columns.
                xmlDoc.AppendObject<ColumnGroup>(columnGroupNode, (Furious.Common.IDataExchange<ColumnGroup>)columnGroup);
            }
        }

        /// <summary>
        /// 导入联机数据
        /// </summary>
        /// <param name="xmlDoc">导入上下文辅助类</param>
        /// <param name="importNode">用于保存该对象的节点</param>
        public BarcodeSetting Import(Furious.Common.DataExchangeDocument xmlDoc, System.Xml.XmlNode importNode)
        {
            // This follows the same sequence as ColumnMapping.Import: return the cached object if
            // there is one, return null for id -1, otherwise register and read.
            object result = xmlDoc.TryGetObjectionInCache(importNode);

            if (result != null)
            {
                return (BarcodeSetting)result;
            }

            int id = xmlDoc.GetObjectId(importNode);

            if (id == -1)
                return null;

            // Registration comes before any child import, so this instance is known under its id
            // while its sources and columns are read.
            xmlDoc.RegisterObject(id, this);

            // This node is required. If it is missing, reading InnerText on null throws
            // NullReferenceException, and text that names no member of ReportTemplateType makes
            // Enum.Parse throw.
            this.ReportTemplateType = (ReportTemplateType)Enum.Parse(typeof(ReportTemplateType), importNode.SelectSingleNode("ReportTemplateType").InnerText);

            // The flag is optional: when the node is absent the property keeps its default of
            // false. bool.Parse accepts "True" or "False" in any letter case and throws on other
            // text.
            XmlNode canAppendBarcodesNode = importNode.SelectSingleNode("CanAppendBarcodes");
            if (canAppendBarcodesNode != null)
                CanAppendBarcodes = bool.Parse(canAppendBarcodesNode.InnerText);

            // Each source is read into a new Source instance, located by the node name that Export
            // wrote.
            QuerySource = new Source().Import(xmlDoc, importNode.SelectSingleNode("QuerySource"));
            StoreSource = new Source().Import(xmlDoc, importNode.SelectSingleNode("StoreSource"));

            // Every column list is optional, and a missing container node leaves its list
            // unchanged. Entries are appended, so importing into an instance that already holds
            // columns adds to them rather than replacing them.
            XmlNode queryColumnsNode = importNode.SelectSingleNode("QuerySearchColumns");
            if (queryColumnsNode != null)
            {
                // Every child of the container is imported in document order, so the list order
                // matches the order Export wrote.
                foreach (XmlNode node in queryColumnsNode.ChildNodes)
                {
                    QuerySearchColumns.Add(new Column().Import(xmlDoc, node));
                }
            }

            XmlNode storeColumnsNode = importNode.SelectSingleNode("StoreSearchColumns");
            if (storeColumnsNode != null)
            {
                foreach (XmlNode node in storeColumnsNode.ChildNodes)
                {
                    StoreSearchColumns.Add(new Column().Import(xmlDoc, node));
                }
            }

            XmlNode storeInGridColumnsNode = importNode.SelectSingleNode("StoreInGridColumns");
            if (storeInGridColumnsNode != null)
            {
                foreach (XmlNode node in storeInGridColumnsNode.ChildNodes)
                {
                    StoreInGridColumns.Add(new Column().Import(xmlDoc, node));
                }
            }

            XmlNode queryInGridColumnsNode = importNode.SelectSingleNode("QueryInGridColumns");
            if (queryInGridColumnsNode != null)
            {
                foreach (XmlNode node in queryInGridColumnsNode.ChildNodes)
                {
                    QueryInGridColumns.Add(new Column().Import(xmlDoc, node));
                }
            }

            XmlNode storeInAppendColumnsNode = importNode.SelectSingleNode("StoreInAppendColumns");
            if (storeInAppendColumnsNode != null)
            {
                foreach (XmlNode node in storeInAppendColumnsNode.ChildNodes)
                {
                    StoreInAppendColumns.Add(new Column().Import(xmlDoc, node));
                }
            }

            XmlNode storeReportColumnsNode = importNode.SelectSingleNode("StoreReportColumns");
            if (storeReportColumnsNode != null)
            {
                foreach (XmlNode node in storeReportColumnsNode.ChildNodes)
                {
                    StoreReportColumns.Add(new Column().Import(xmlDoc, node));
                }
            }

            //ColumnMappings
            XmlNode columnMappingsNode = importNode.SelectSingleNode("ColumnMappings");
            if (columnMappingsNode != null)
            {
                foreach (XmlNode columnMappingNode in columnMappingsNode.ChildNodes)
                {
                    // Each mapping is imported through a new ColumnMapping. One already in the
                    // document's cache comes back as that cached object.
                    ColumnMappings.Add(new ColumnMapping().Import(xmlDoc, columnMappingNode));
                }
            }

            //StoreInPropertyColumns
            XmlNode storeInPropertyColumnsNode = importNode.SelectSingleNode("StoreInPropertyColumns");
            if (storeInPropertyColumnsNode != null)
            {
                foreach (XmlNode columnGroupNode in storeInPropertyColumnsNode.ChildNodes)
                {
                    // Column groups are read into new ColumnGroup instances, mirroring the
                    // AppendObject<ColumnGroup> call in Export.
                    StoreInPropertyColumns.Add(new ColumnGroup().Import(xmlDoc, columnGroupNode));
                }
            }

            // Returns this instance, the same one registered under the node's id.
            return this;
        }
    }
}
