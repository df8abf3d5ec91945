/*
 * Builds the XML configuration string for one serial-number label function from its schema rows.
 * BuildConfig looks up the schema record, and BuildSerialLabelConfigDoc lays out a fixed skeleton,
 * a serialNumberLabel root holding dataSource and uiLayout, then fills it from several tables
 * keyed by the record's FRowID and FBasicDataSchemaID. The store column table is read once and
 * reused through filtered, sorted DataViews for the store grid and editor page. Every attribute
 * goes through CreateAttribute, and lookup definitions kept as XML text are parsed straight into
 * the same document.
 */
using System;
using System.Linq;
using System.Text;
using Selvirio.Common;
using Selvirio.Data;
using System.Xml;
using System.Data;
using System.IO;

namespace Selvirio.Business
{
    /// <summary>
    /// 构建序列号标签的配置文档
    /// </summary>
    internal class SerialLabelConfigBuilder
    {
        protected ISingleDbAccess DbAccess { get; }

        public SerialLabelConfigBuilder(ISingleDbAccess dbAccess)
        {
            this.DbAccess = dbAccess;
        }

        /// <summary>
        /// 构建某个功能下的配置文件
        /// </summary>
        /// <param name="functionalKey"></param>
        /// <returns></returns>
        public string BuildConfig(string functionalKey)
        {
            // LIKE is given the key unchanged, with no wildcards added, so it matches exactly
            // unless the key itself contains % or _.
            var funcInfo = DbAccess.ExecuteDbRecord("select * from t_SerialNumberLabelSchema where FNumber like @schemaKey",
                 new IgnoreCaseHashtable() { { "@schemaKey", functionalKey } });

            if (null == funcInfo || funcInfo.Count == 0)
            {
                return string.Empty;
            }

            var config = BuildSerialLabelConfigDoc(funcInfo);

            using (var ms = new MemoryStream())
            {
                // The declaration names utf-8, and the saved bytes are decoded with UTF-8 to
                // match.
                config.Save(ms);
                ms.Flush();
                return System.Text.Encoding.UTF8.GetString(ms.ToArray());
            }
        }

        /// <summary>
        /// 构建序列号标签的配置
        /// </summary>
        /// <param name="funcInfo"></param>
        /// <returns></returns>
        private XmlDocument BuildSerialLabelConfigDoc(IgnoreCaseHashtable funcInfo)
        {
            //获取系列号标签的数据库对象并读取出配置信息返回

            XmlDocument serailLabelConfig = new XmlDocument();

            //xml head
            XmlDeclaration xmldecl = serailLabelConfig.CreateXmlDeclaration("1.0", "utf-8", String.Empty);
            serailLabelConfig.AppendChild(xmldecl);

            //root node
            XmlNode rootNode = serailLabelConfig.CreateNode(XmlNodeType.Element, "serialNumberLabel", string.Empty);
            // Resulting order: root > dataSource > querySource, storeSource, then any lookup nodes
            // appended later; root > uiLayout > queryGrid, storeGrid, editorPage.
            serailLabelConfig.AppendChild(rootNode);

            //数据源节点
            XmlNode dataSourceNode = serailLabelConfig.CreateNode(XmlNodeType.Element, "dataSource", string.Empty);
            XmlNode querySourceNode = serailLabelConfig.CreateNode(XmlNodeType.Element, "querySource", string.Empty);
            dataSourceNode.AppendChild(querySourceNode);
            XmlNode storeSourceNode =serailLabelConfig.CreateNode(XmlNodeType.Element, "storeSource", string.Empty);
            dataSourceNode.AppendChild(storeSourceNode);
            rootNode.AppendChild(dataSourceNode);

            //ui布局节点
            XmlNode uiLayoutNode = serailLabelConfig.CreateNode(XmlNodeType.Element, "uiLayout", string.Empty);

            XmlNode queryGridNode = serailLabelConfig.CreateNode(XmlNodeType.Element, "queryGrid", string.Empty);
            uiLayoutNode.AppendChild(queryGridNode);

            XmlNode storeGridNode = serailLabelConfig.CreateNode(XmlNodeType.Element, "storeGrid", string.Empty);
            uiLayoutNode.AppendChild(storeGridNode);

            XmlNode editPageNode = serailLabelConfig.CreateNode(XmlNodeType.Element, "editorPage", string.Empty);
            uiLayoutNode.AppendChild(editPageNode);


            rootNode.AppendChild(uiLayoutNode);

            //根据每个节点的配置，生成xml配置文件
            CreateQuerySourceXml(funcInfo, querySourceNode,serailLabelConfig);
            //获取查询符合主入库数据源的字段定义，插入到dataTable中
            var storeColInfos = DbAccess.ExecuteTable("SELECT * FROM T_SerialNumberLabelColumn WHERE FSchemaID=@rid ORDER BY FOrder", 
                new IgnoreCaseHashtable() { { "@rid", funcInfo["FRowID"] } });

            //生成存储数据源的配置
            CreateStoreSourceXml(storeColInfos, storeSourceNode, serailLabelConfig);

            // Lookup nodes are appended after storeSource, so they follow the two fixed children
            // of dataSource.
            CreateLookupSourceXml(funcInfo, serailLabelConfig, dataSourceNode);

            //生成查询界面的配置
            CreateQueryGridXml(funcInfo, serailLabelConfig, queryGridNode);

            //生成存储界面的配置
            DataView storeGirdview = new DataView(storeColInfos, "FIsStoreGrid=1", "FStoreGridOrder", DataViewRowState.CurrentRows);
            // The store grid takes only rows with FIsStoreGrid=1, sorted by FStoreGridOrder, so
            // its order can differ from the FOrder order used in storeSource.
            CreateStoreGridXml(storeGirdview, storeGridNode, serailLabelConfig);

            //生成存储编辑界面的配置
            var editorView = new DataView(storeColInfos, "FIsEditorPage=1", "FEditorOrder", DataViewRowState.CurrentRows);
            // The editor page uses the same column table filtered by FIsEditorPage=1 and sorted by
            // FEditorOrder.
            CreateStoreEditorXml(editorView, editPageNode, serailLabelConfig);

            return serailLabelConfig;
        }

        /// <summary>
        /// Writes one column element per entity of the linked base-data schema; interfaceTag comes
        /// from the joined schema number of the first row, and isPrimaryKey and isNotNull are
        /// written only when set, as "True".
        /// </summary>
        private void CreateQuerySourceXml(IgnoreCaseHashtable funcInfo, XmlNode querySourceNode, XmlDocument serailLabelConfig)
        {
            //获取需要关联的数据表
            var basedataColInfos = DbAccess.ExecuteTable(@"SELECT t1.*,t2.FNumber AS FBdName FROM T_BaseDataSchemaEntity t1 
                LEFT JOIN T_BaseDataSchema t2 ON (t1.FSchemaID=t2.FRowID) WHERE t1.FSchemaID=@bdid", 
                new IgnoreCaseHashtable() { { "@bdid", funcInfo["FBasicDataSchemaID"] } });

            // A function whose base-data schema has no entities cannot produce a query source, so
            // the whole build stops here.
            if (basedataColInfos.Rows.Count == 0)
            {
                throw new SelvirioException("Basedata Schema is null!");
            }
            querySourceNode.Attributes?.Append(CreateAttribute(serailLabelConfig, "interfaceTag", basedataColInfos.Rows[0]["FBdName"]));

            foreach (DataRowView row in basedataColInfos.DefaultView)
            {

                var columnNode = serailLabelConfig.CreateNode(XmlNodeType.Element, "column", string.Empty);

                columnNode.Attributes?.Append(CreateAttribute(serailLabelConfig, "name", row["FNumber"].ToString()));
                // The attribute name is the current language code and its value the client-side
                // text for the field number.
                columnNode.Attributes?.Append(CreateAttribute(serailLabelConfig, Global.CurrentLangCode, Global.GetLangAtClient(row.GetValue<string>("FNumber"))));
                columnNode.Attributes?.Append(CreateAttribute(serailLabelConfig, "dataType", LabelFieldTypeInfo.Convert(row["FFieldType"]).FullName));

                if (row.GetValue<bool>("FIsLogicKey"))//逻辑主键
                {
                    columnNode.Attributes?.Append(CreateAttribute(serailLabelConfig, "isPrimaryKey", true));
                }
                if (row.GetValue<bool>("FIsNotNull"))//是否为空
                {
                    columnNode.Attributes?.Append(CreateAttribute(serailLabelConfig, "isNotNull", true));
                }

                querySourceNode.AppendChild(columnNode);
            }
        }

        /// <summary>
        /// One column element per store column in FOrder order; attachment and system columns get
        /// only name, language text and dataType.
        /// </summary>
        private void CreateStoreSourceXml(DataTable storeColInfos, XmlNode storeSourceNode, XmlDocument serialLabelConfig)
        {
            foreach (DataRowView colInfoRow in storeColInfos.DefaultView)
            {
                var fieldType = LabelFieldTypeInfo.Convert(colInfoRow["FDataType"]);
                var columnNode = serialLabelConfig.CreateNode(XmlNodeType.Element, "column", string.Empty);
                columnNode.Attributes?.Append(CreateAttribute(serialLabelConfig, "name", colInfoRow["FNumber"].ToString()));
                columnNode.Attributes?.Append(CreateAttribute(serialLabelConfig, Global.CurrentLangCode, Global.GetLangAtClient(colInfoRow.GetValue<string>("FNumber"))));
                columnNode.Attributes?.Append(CreateAttribute(serialLabelConfig, "dataType", fieldType.FullName));

                if (!colInfoRow.GetValue<bool>("FIsAttchColumn")//非附件列
                    && !colInfoRow.GetValue<bool>("FIsSystemColumn"))//非系统列
                {
                    // isRefer is true when FSourceColumnNumber is null or empty; then
                    // FRefColumnNumber is written as refColumn, otherwise the source number as
                    // sourceColumn. For example, FSourceColumnNumber "" with FRefColumnNumber "X"
                    // gives refColumn="X".
                    var isRefer = string.IsNullOrEmpty(colInfoRow.GetValue<string>("FSourceColumnNumber"));
                    columnNode.Attributes?.Append(isRefer ? CreateAttribute(serialLabelConfig, "refColumn", colInfoRow["FRefColumnNumber"].ToString()) :
                        CreateAttribute(serialLabelConfig, "sourceColumn", colInfoRow["FSourceColumnNumber"].ToString()));
                }
                storeSourceNode.AppendChild(columnNode);
            }
        }

        private void CreateLookupSourceXml(IgnoreCaseHashtable funcInfo, XmlDocument serialLabelConfig, XmlNode dataSourceNode)
        {
            //序列号查询窗体与关联单据
            var lookupSources = DbAccess.ExecuteTable("SELECT * FROM T_SerialLabelLookupSources WHERE FSchemaID=@sid",
                new IgnoreCaseHashtable() { { "@sid", funcInfo["FRowID"] } });
            foreach (DataRow source in lookupSources.Rows)
            {

                var config = source.GetValue<string>("FConfig");
                // FConfig must be non-null, since GetBytes throws on a null string.
                using (var msReader = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(config)))
                {
                    var xmlReader = XmlReader.Create(msReader);
                    // ReadNode creates the node in this document, so it can be appended without
                    // ImportNode; only the first node read is kept and a config yielding none is
                    // skipped.
                    var configNode = serialLabelConfig.ReadNode(xmlReader);
                    if (null == configNode)
                    {
                        continue;
                    }

                    dataSourceNode.AppendChild(configNode);
                }
            }
        }

        /// <summary>
        /// Query grid columns follow FOrder; flags and format are copied as text, so a null value
        /// becomes an empty attribute rather than being left out.
        /// </summary>
        private void CreateQueryGridXml(IgnoreCaseHashtable funcInfo, XmlDocument serialLabelConfig, XmlNode queryGridNode)
        {
            var queryView = DbAccess.ExecuteTable("SELECT * FROM T_SerialLabelQuerySource WHERE FSchemaId=@sid ORDER BY FOrder",
                new IgnoreCaseHashtable() { { "@sid", funcInfo["FRowID"] } });
            foreach (DataRow row in queryView.Rows)
            {
                var queryNode = serialLabelConfig.CreateNode(XmlNodeType.Element, "column", string.Empty);
                queryNode.Attributes?.Append(CreateAttribute(serialLabelConfig, "refColumn", row.GetValue<string>("FNumber")));
                queryNode.Attributes?.Append(CreateAttribute(serialLabelConfig, "isQueryFilter", row.GetValue<string>("FIsQueryFilter")));
                queryNode.Attributes?.Append(CreateAttribute(serialLabelConfig, "displayFormat", row.GetValue<string>("FDisplayFormat")));
                queryGridNode.AppendChild(queryNode);
            }
        }

        /// <summary>
        /// Here isQueryFilter is taken from FCanSearch rather than from a query filter column.
        /// </summary>
        private void CreateStoreGridXml(DataView storeGirdView,XmlNode storeGridNode, XmlDocument serialLabelConfig)
        {
            foreach (DataRowView row in storeGirdView)
            {
                var storeNode = serialLabelConfig.CreateNode(XmlNodeType.Element, "column", string.Empty);
                storeNode.Attributes?.Append(CreateAttribute(serialLabelConfig, "refColumn", row.GetValue<string>("FNumber")));
                storeNode.Attributes?.Append(CreateAttribute(serialLabelConfig, "isQueryFilter", row.GetValue<string>("FCanSearch")));
                storeNode.Attributes?.Append(CreateAttribute(serialLabelConfig, "displayFormat", row.GetValue<string>("FDisplayFormat")));
                storeGridNode.AppendChild(storeNode);
            }
        }

        private void CreateStoreEditorXml(DataView editorGridView,XmlNode editPageNode, XmlDocument serialLabelConfig)
        {
            foreach (DataRowView row in editorGridView)
            {
                var editorNode = serialLabelConfig.CreateNode(XmlNodeType.Element, "editor", string.Empty);
                editorNode.Attributes?.Append(CreateAttribute(serialLabelConfig, "refColumn", row.GetValue<string>("FNumber")));
                editorNode.Attributes?.Append(CreateAttribute(serialLabelConfig, "isNotNull", row.GetValue<string>("FMustInput")));

                var dataType = LabelFieldTypeInfo.Convert(row.GetValue<int>("FDataType"));
                string editor;
                // The CLR type decides the editor: DateTime gives DateEdit, decimal, int and
                // double give SpinEdit, and every other type gives TextEdit.
                if (dataType == typeof(DateTime))
                {
                    editor = "DevExpress.XtraEditors.DateEdit";
                }
                else if (dataType == typeof(decimal) || dataType == typeof(int) || dataType == typeof(double))
                {
                    editor = "DevExpress.XtraEditors.SpinEdit";
                }
                else
                {
                    editor = "DevExpress.XtraEditors.TextEdit";
                }
                // Adds the assembly name, e.g. "DevExpress.XtraEditors.SpinEdit,
                // DevExpress.XtraEditors".
                editor += ", DevExpress.XtraEditors";
                editorNode.Attributes?.Append(CreateAttribute(serialLabelConfig, "editor", editor));
                editorNode.Attributes?.Append(CreateAttribute(serialLabelConfig, "isReadonly", row.GetValue<string>("FIsReadonly")));
                editorNode.Attributes?.Append(CreateAttribute(serialLabelConfig, "defaultValue", row.GetValue<string>("FDefaultValue")));
                editorNode.Attributes?.Append(CreateAttribute(serialLabelConfig, "displayFormat", row.GetValue<string>("FDisplayFormat")));
                editorNode.Attributes?.Append(CreateAttribute(serialLabelConfig, "isRaiseRectify", row.GetValue<string>("FIsRaiseRectify")));


                //存储查询框的话，我们需要将查询框定义添加进去
                if (new LabelFieldTypeInfo(row["FDataType"]).CurrentType == LabelFieldType.Lookup)
                {
                    // Only Lookup-typed columns carry an FLookupConfig fragment, which is parsed
                    // and nested inside the editor element.
                    var sFLookupConfig = row.GetValue<string>("FLookupConfig");
                    using (var msReader = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(sFLookupConfig)))
                    {
                        var xmlReader = XmlReader.Create(msReader);
                        var configNode = serialLabelConfig.ReadNode(xmlReader);
                        if (null == configNode)
                        {
                            // This continue also skips appending the editor, so a Lookup column
                            // whose config yields no node is left out of the editor page entirely.
                            continue;
                        }

                        editorNode.AppendChild(configNode);
                    }
                }

                editPageNode.AppendChild(editorNode);
            }
        }

        /// <summary>
        /// 根据参数创建一个新的属性对象
        /// </summary>
        /// <param name="xmlDoc">文档对象</param>
        /// <param name="name">属性名称</param>
        /// <param name="value">属性值</param>
        /// <param name="format">值格式化的格式字符器</param>
        /// <returns></returns>
        private XmlAttribute CreateAttribute(XmlDocument xmlDoc,string name, object value, string format = "{0}")
        {
            // The value goes through string.Format with "{0}" by default, so true becomes "True"
            // and null becomes an empty string; no caller here passes another format.
            var exchangeValue = xmlDoc.CreateAttribute(name);
            exchangeValue.Value = string.Format(format, value);
            return exchangeValue;
        }
    }
}
