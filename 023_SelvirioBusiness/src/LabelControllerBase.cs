/*
 * Builds, for one label function in one domain, a nested settings table from that function's XML
 * configuration, and routes label, folder and query operations to data providers picked per
 * function. GetFunctionSetting creates the empty skeleton and fills it in a fixed order. Source
 * columns come first and lookup tables next, because the grid and editor steps read back the
 * column definitions and lookup tables stored by those earlier steps. After each step a protected
 * virtual On… hook runs so a subclass can adjust the result. Data operations resolve a
 * StoreDataProvider or QueryDataProvider from the container, using the provider names found in the
 * function's registered arguments, and set its OwnerController to this controller before use.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.IO;
using System.Data;

using Selvirio.Common;
using Selvirio.Authentication;
using Selvirio.Data;
using Microsoft.Practices.Unity;

using log4net;
using Selvirio.Communication;

namespace Selvirio.Business
{
    /// <summary>
    /// 标签处理的控制器基类
    /// </summary>
    public abstract class LabelControllerBase
        : IPrintLabelController
    {
        /// <summary>
        /// 获得查询源的表名称
        /// </summary>
        /// <param name="funcKey">标签功能的键</param>
        /// <param name="cnfDoc">配置文件对象</param>
        /// <param name="queryNode">querySource配置节点</param>
        /// <returns>表名称</returns>
        protected abstract string GetQueryTableName(string domainNumber, string funcKey, XmlContainer cnfDoc, XmlNode queryNode);
        /// <summary>
        /// 获取请求的功能配置文件
        /// </summary>
        /// <param name="domainNumber">域编号</param>
        /// <param name="funcKey">标签功能的键</param>
        /// <returns>功能的配置文档</returns>
        public abstract XmlDocument GetFunctionConfigDoc(string domainNumber, string funcKey);
        /// <summary>
        /// 获取扩展功能助手
        /// </summary>
        /// <param name="funcKey"></param>
        /// <returns></returns>
        public abstract IPrintLabelExtend GetExtendHelper(string domainNumber, string funcKey);

        /// <summary>
        /// 获得计算功能相关的设置值
        /// </summary>
        /// <param name="domainNumber">域编号</param>
        /// <param name="funcKey">标签功能的键</param>
        /// <returns>标签功能设置值</returns>
        public IgnoreCaseHashtable GetFunctionSetting(string domainNumber, string funcKey)
        {
            // Subclasses supply the document; a null document or one without a root element stops
            // the whole build with an exception that names the function key.
            XmlDocument cnfDoc = this.GetFunctionConfigDoc(domainNumber, funcKey);
            if (cnfDoc == null || cnfDoc.DocumentElement == null) throw new SelvirioException("`{0}`功能配置丢失，请重新安装或通知我司客服。", funcKey);

            // The skeleton fixes every path that later steps cast without checking, such as
            // dataSource.querySource.columnInfo or uiLayout.editorPage. Removing or renaming a key
            // here makes those steps fail with a null or invalid cast.
            IgnoreCaseHashtable setting = new IgnoreCaseHashtable();
            // Each source keeps two parts: columnInfo maps a column name to its merged definition,
            // and a table holds the matching schema. For lookups, lookupTable is itself a table of
            // DataTables keyed by lookup name.
            setting["dataSource"] = new IgnoreCaseHashtable()
            {
                { "querySource", new IgnoreCaseHashtable() { { "columnInfo", new IgnoreCaseHashtable() }, { "queryTable", new DataTable() } }},
                { "storeSource", new IgnoreCaseHashtable() { { "columnInfo", new IgnoreCaseHashtable() }, { "storeTable", new DataTable() } }},
                { "lookupSource", new IgnoreCaseHashtable() { { "columnInfo", new IgnoreCaseHashtable() }, { "lookupTable", new IgnoreCaseHashtable() } }},
            };
            // The three layout tables start empty and are filled by the grid and editor steps,
            // keyed by the referenced field name.
            setting["uiLayout"] = new IgnoreCaseHashtable()
            {
                { "queryGrid", new IgnoreCaseHashtable()},
                { "storeGrid", new IgnoreCaseHashtable() },
                { "editorPage", new IgnoreCaseHashtable() },
            };

            // A single XmlContainer wraps the document and is passed to every step, so they all
            // read attributes through the same helper.
            XmlContainer cfg = new XmlContainer(cnfDoc);

            //初始化根据cnfDoc得到的配置
            this.InitQuerySourceSetting(domainNumber, funcKey, setting, cfg);
            // Query and store sources must be built before the grid and editor steps, which look
            // up refColumn values in their columnInfo tables and throw if a name is not found
            // there.
            this.InitStoreSourceSetting(domainNumber, funcKey, setting, cfg);

            // Lookup sources must exist before IniEditorPageSetting, because an editor's lookup
            // element fetches its table from dataSource.lookupSource.lookupTable by refSource.
            this.InitLookupSourceSetting(domainNumber, funcKey, setting, cfg);
            // The query grid reads only querySource definitions; the store grid and editor page
            // read only storeSource definitions.
            this.InitQueryGridSetting(domainNumber, funcKey, setting, cfg);
            this.IniStoreGridSetting(domainNumber, funcKey, setting, cfg);
            this.IniEditorPageSetting(domainNumber, funcKey, setting, cfg);
            return setting;
        }

        /// <summary>
        /// 初始化查询源设置
        /// </summary>
        /// <param name="domainNumber">域编号</param>
        /// <param name="funcKey">标签功能的键</param>
        /// <param name="setting">标签功能设置值</param>
        /// <param name="cnfDoc">配置文档的管理器</param>
        private void InitQuerySourceSetting(string domainNumber, string funcKey, IgnoreCaseHashtable setting, XmlContainer cnfDoc)
        {
            // The querySource element is required; without it the build stops with a
            // FileNotFoundException that carries the XPath.
            XmlNode querySource = cnfDoc.GetSelectSingleNode(@"serialNumberLabel/dataSource/querySource");
            if (querySource == null) throw new FileNotFoundException(@"serialNumberLabel/dataSource/querySource");

            // The returned table is the same instance stored in setting, so the columns and table
            // name written below land directly in the result.
            IgnoreCaseHashtable dataSource = (IgnoreCaseHashtable)setting.GetValueByPath(@"dataSource.querySource");
            IgnoreCaseHashtable columnInfo = (IgnoreCaseHashtable)dataSource["columnInfo"];

            DataTable queryTable = (DataTable)dataSource["queryTable"];
            // The table name is left to the subclass, which gets the querySource node and may read
            // its attributes to decide.
            queryTable.TableName = this.GetQueryTableName(domainNumber, funcKey, cnfDoc, querySource);

            XmlNodeList colNodeList = querySource.SelectNodes("column");

            if (colNodeList == null) throw new FileNotFoundException(@"serialNumberLabel/dataSource/querySource/column");

            // Collects every column flagged as a key so they can be set together as a composite
            // primary key after the loop; with no flagged column the key ends up as an empty
            // array.
            List<DataColumn> dcPrimaryKey = new List<DataColumn>();
            foreach (XmlElement colNode in colNodeList)
            {
                // XmlElement.GetAttribute returns an empty string when the attribute is absent, so
                // a missing flag reads as false; "TRUE" or "True" read as true.
                bool isPrimaryKey = colNode.GetAttribute("isPrimaryKey").Equals("true", StringComparison.InvariantCultureIgnoreCase);
                bool isNotNull = colNode.GetAttribute("isNotNull").Equals("true", StringComparison.InvariantCultureIgnoreCase);
                string key = colNode.GetAttribute("name");

                // An empty or missing name attribute is rejected before any column is added.
                if (string.IsNullOrEmpty(key)) throw new SelvirioException("QuerySource配置出错：字段名不能为空");
                // A name already present in the table is reported as a duplicate instead of
                // letting Columns.Add fail later.
                if (queryTable.Columns.Contains(key)) throw new SelvirioException("QuerySource配置出错：{0} 字段名重复", key);

                //从节点中得到的定义
                IgnoreCaseHashtable nodeDefine = Global.ConvertXmlNodeToHashtable(colNode, false);

                //拼凑一个合并键
                IgnoreCaseHashtable rawDefine = new IgnoreCaseHashtable()
                {
                    { "name", key },
                    { "caption", cnfDoc.GetAttribute(colNode, CallerPassport.Properties.GetString("Language")).Value },
                    { "dataType", cnfDoc.GetAttribute(colNode, "dataType").Value },
                    { "isPrimaryKey", isPrimaryKey },
                    { "isNotNull", isNotNull }
                };

                //将配置中的与实际的进行合并
                foreach (KeyValuePair<string, object> pair in nodeDefine)
                {
                    // The explicit entries win: an attribute on the node is copied only when
                    // rawDefine lacks that key, so a node attribute named caption never replaces
                    // the language caption chosen above.
                    if (!rawDefine.ContainsKey(pair.Key)) rawDefine.Add(pair.Key, pair.Value);
                }
                // The new column's caption comes from the attribute whose name is the caller's
                // Language property, so the displayed header follows the caller's language
                // setting.
                DataColumn dc = queryTable.Columns.Add(key);
                dc.Caption = rawDefine["caption"].ToString();
                dc.ReadOnly = false;
                // dataType must be a type name Type.GetType can resolve, for example System.String
                // or System.Int32.
                dc.DataType = Type.GetType(rawDefine["dataType"].ToString());
                // Only string columns get a length cap, taken from the shared constant.
                if (dc.DataType == typeof(string)) dc.MaxLength = Constants.Val_StringValueMaxLength;

                // columnInfo holds the merged definition under the column name; grids later find
                // it by their refColumn value.
                columnInfo.Add(key, rawDefine);
                if (isPrimaryKey) dcPrimaryKey.Add(dc);
            }
            // The key is set before the fixed columns are added below, so none of them is part of
            // it.
            queryTable.PrimaryKey = dcPrimaryKey.ToArray();

            //添加固定列
            queryTable.AddColumn("_id", typeof(string), string.Empty).MaxLength = 64;
            // The fixed columns are added after the configured ones, so a configured column with
            // one of these names meets them here.
            queryTable.AddColumn("__ROWID__", typeof(Guid), string.Empty);  //数据行ID
            queryTable.AddColumn("__asynKey__", typeof(string), string.Empty);  //数据交互键，核对主表数据反应一致起来

            //共享系统专用列
            queryTable.AddColumn("__ShareDomainNumber__", typeof(string), Global.GetLangAtServer("__ShareDomainNumber__")).MaxLength = 64;
            // The share columns' captions come from server language strings; the same names are
            // appended to the query grid in InitQueryGridSetting and GetQueryTable filters on
            // __ShareDomainNumber__.
            queryTable.AddColumn("__ShareDomainName__", typeof(string), Global.GetLangAtServer("__ShareDomainName__")).MaxLength = 128;
            queryTable.AddColumn("__ShareUnreadFlag__", typeof(bool), string.Empty);
            queryTable.AddColumn("__ShareTime__", typeof(DateTime), string.Empty);

            // Called last, so an override sees the finished query table with its primary key and
            // fixed columns.
            this.OnInitQuerySourceSetting(domainNumber, funcKey, setting, cnfDoc);
        }

        /// <summary>
        /// 初始化查询源设置后的事件
        /// </summary>
        /// <param name="domainNumber">域编号</param>
        /// <param name="funcKey">标签功能的键</param>
        /// <param name="setting">标签功能设置值</param>
        /// <param name="cnfDoc">配置文档的管理器</param>
        protected virtual void OnInitQuerySourceSetting(string domainNumber, string funcKey, IgnoreCaseHashtable setting, XmlContainer cnfDoc)
        { }

        /// <summary>
        /// 初始化存储源设置
        /// </summary>
        /// <param name="domainNumber">域编号</param>
        /// <param name="funcKey">标签功能的键</param>
        /// <param name="setting">标签功能设置值</param>
        /// <param name="cnfDoc">配置文档的管理器</param>
        private void InitStoreSourceSetting(string domainNumber, string funcKey, IgnoreCaseHashtable setting, XmlContainer cnfDoc)
        {
            // The storeSource element is required, just like querySource.
            XmlNode storeSource = cnfDoc.GetSelectSingleNode(@"serialNumberLabel/dataSource/storeSource");
            if (storeSource == null) throw new FileNotFoundException(@"serialNumberLabel/dataSource/storeSource");

            IgnoreCaseHashtable columnInfo = (IgnoreCaseHashtable)setting.GetValueByPath(@"dataSource.storeSource.columnInfo");
            DataTable storeTable = (DataTable)setting.GetValueByPath(@"dataSource.storeSource.storeTable");
            // Unlike the query table, the store table name is fixed and not left to the subclass.
            storeTable.TableName = "LabelDocs";

            XmlNodeList colNodeList = storeSource.SelectNodes("column");
            if (colNodeList == null) throw new FileNotFoundException(@"serialNumberLabel/dataSource/storeSource/column");

            foreach (XmlElement colNode in colNodeList)
            {
                // Here the name is read through the XmlContainer helper rather than directly from
                // the element as in the query source.
                string key = cnfDoc.GetAttribute(colNode, "name").Value;

                if (string.IsNullOrEmpty(key)) throw new SelvirioException("StoreSource配置出错：字段名不能为空");
                if (storeTable.Columns.Contains(key)) throw new SelvirioException("StoreSource配置出错：{0} 字段名重复", key);

                //从节点中得到的定义
                IgnoreCaseHashtable nodeDefine = Global.ConvertXmlNodeToHashtable(colNode, false);

                //拼凑一个合并键
                IgnoreCaseHashtable rawDefine = new IgnoreCaseHashtable()
                {
                    { "name", key },
                    { "caption", cnfDoc.GetAttribute(colNode, CallerPassport.Properties.GetString("Language")).Value },
                    { "dataType", cnfDoc.GetAttribute(colNode, "dataType").Value },
                };

                // refColumn takes precedence: when both attributes are set only refColumn is
                // recorded, and sourceColumn is kept only when refColumn is empty.
                if (!string.IsNullOrEmpty(cnfDoc.GetAttribute(colNode, "refColumn").Value))
                {
                    rawDefine.Add("refColumn", cnfDoc.GetAttribute(colNode, "refColumn").Value);
                }
                else if (!string.IsNullOrEmpty(cnfDoc.GetAttribute(colNode, "sourceColumn").Value))
                {
                    rawDefine.Add("sourceColumn", cnfDoc.GetAttribute(colNode, "sourceColumn").Value);
                }

                //将配置中的与实际的进行合并
                foreach (KeyValuePair<string, object> pair in nodeDefine)
                {
                    // Same merge as for the query source: name, caption, dataType and any
                    // refColumn or sourceColumn already in rawDefine are not overwritten by node
                    // attributes.
                    if (!rawDefine.ContainsKey(pair.Key)) rawDefine.Add(pair.Key, pair.Value);
                }
                DataColumn dc = storeTable.Columns.Add(key);
                dc.Caption = rawDefine["caption"].ToString();
                dc.ReadOnly = false;
                dc.DataType = Type.GetType(rawDefine["dataType"].ToString());
                // The default is applied only when the attribute exists on the element; an empty
                // attribute value still goes through the conversion below.
                if (colNode.Attributes["defaultValue"] != null)
                {
                    string strDefaultValue = cnfDoc.GetAttribute(colNode, "defaultValue").Value;       //默认值，
                    try
                    {
                        object defaultValue = DBNull.Value;
                        // Guid has no conversion through Convert.ChangeType, so it is parsed with
                        // the Guid constructor; for example "00000000-0000-0000-0000-000000000001"
                        // becomes that Guid.
                        if (dc.DataType == typeof(Guid))
                        {
                            defaultValue = new Guid(strDefaultValue);
                        }
                        else
                        {
                            // For other types the text is converted to the column type; with
                            // dataType System.Int32, "5" becomes the integer 5, while "abc"
                            // throws.
                            defaultValue = Convert.ChangeType(strDefaultValue, dc.DataType);
                        }
                        dc.DefaultValue = defaultValue;
                    }
                    catch (Exception ex)
                    {
                        // A default that fails to convert is only logged as a warning; the column
                        // is still added, just without a default value.
                        Logger.Warn(ex);
                    }
                }

                // Store string columns are capped at 500 characters, a different limit from the
                // query table's shared constant.
                if (dc.DataType == typeof(string)) dc.MaxLength = 500;

                columnInfo.Add(key, rawDefine);
            }

            // The system columns below are added only when the configuration did not already
            // declare them, so a configured column of the same name keeps its configured type and
            // length.
            if (storeTable.Columns["_id"] == null)
            {
                DataColumn dcId = storeTable.Columns.Add(@"_id", typeof(string));
                dcId.MaxLength = 125;
                dcId.ReadOnly = false;
            }

            //row mark link row value
            DataColumn dcRowID = storeTable.AddColumn("__ROWID__", typeof(Guid), string.Empty);

            // __ROWID__ is the only primary key of the store table, whatever key flags the
            // configured columns carry.
            storeTable.PrimaryKey = new DataColumn[] { dcRowID };

            // FFuncKey holds a function key string with room for 125 characters.
            if (storeTable.Columns["FFuncKey"] == null)
            {
                DataColumn dcId = storeTable.Columns.Add(@"FFuncKey", typeof(string));
                dcId.MaxLength = 125;
                dcId.ReadOnly = false;
            }

            if (storeTable.Columns["__BlankOut__"] == null)
            {
                storeTable.Columns.Add(@"__BlankOut__", typeof(bool)).ReadOnly = false;
            }

            if (storeTable.Columns["__BlankOutTime__"] == null)
            {
                storeTable.Columns.Add(@"__BlankOutTime__", typeof(DateTime)).ReadOnly = false;
            }
            // __BlankOutUser__ is added through AddColumn without the existence check used for its
            // neighbours.
            storeTable.AddColumn("__BlankOutUser__", typeof(string), string.Empty);

            //为当打印批次管理配置的            
            if (storeTable.Columns["__LabelFolderNumber__"] == null)
            {
                // Folder membership is held in this column, up to 256 characters.
                DataColumn dcFolderNumber = storeTable.Columns.Add(@"__LabelFolderNumber__", typeof(string));
                dcFolderNumber.MaxLength = 256;
                dcFolderNumber.ReadOnly = false;
            }

            if (storeTable.Columns["_LC_DateMark_"] == null)
            {
                storeTable.Columns.Add(@"_LC_DateMark_", typeof(DateTime)).ReadOnly = false;
            }

            //标签条码创建时间
            if (storeTable.Columns["__CreateTime__"] == null)
            {
                storeTable.Columns.Add(@"__CreateTime__", typeof(DateTime)).ReadOnly = false;
            }

            //标签条码产生域编号
            if (storeTable.Columns["__CreateDomainNumber__"] == null)
            {
                // The creating domain's number; GetLabelTable and GetLabelRecordCount filter on
                // this column when the caller belongs to another domain.
                DataColumn dc = storeTable.Columns.Add(@"__CreateDomainNumber__", typeof(string));
                dc.MaxLength = 255;
                dc.ReadOnly = false;
            }

            //标签条码产生域名称
            if (storeTable.Columns["__CreateDomainName__"] == null)
            {
                DataColumn dc = storeTable.Columns.Add(@"__CreateDomainName__", typeof(string));
                dc.MaxLength = 255;
                dc.ReadOnly = false;
            }

            if (storeTable.Columns["_CLOUDKEY_"] == null)
            {
                // Added with the same 255-character cap as the domain columns.
                DataColumn dc = storeTable.Columns.Add(@"_CLOUDKEY_", typeof(string));
                dc.MaxLength = 255;
                dc.ReadOnly = false;
            }
            

            // Called last, so an override sees every configured and system column in place.
            this.OnInitStoreSourceSetting(domainNumber, funcKey, setting, cnfDoc);
        }

        /// <summary>
        /// 初始化存储源设置
        /// </summary>
        /// <param name="domainNumber">域编号</param>
        /// <param name="funcKey">标签功能的键</param>
        /// <param name="setting">标签功能设置值</param>
        /// <param name="cnfDoc">配置文档的管理器</param>
        protected virtual void OnInitStoreSourceSetting(string domainNumber, string funcKey, IgnoreCaseHashtable setting, XmlContainer cnfDoc)
        { }

        /// <summary>
        /// 初始化引用网格设置
        /// </summary>
        /// <param name="domainNumber">域编号</param>
        /// <param name="funcKey">标签功能的键</param>
        /// <param name="setting">标签功能设置值</param>
        /// <param name="cnfDoc">配置文档的管理器</param>
        private void InitLookupSourceSetting(string domainNumber, string funcKey, IgnoreCaseHashtable setting, XmlContainer cnfDoc)
        {
            // Every lookupSource element becomes one named entry; with none the lookup tables
            // simply stay empty.
            foreach (XmlElement lookupNode in cnfDoc.OnlyGetSelectNodes(@"serialNumberLabel/dataSource/lookupSource"))
            {
                // The definition holds the element's attributes, plus its column children as a
                // list under "columns".
                var lookupDefine = Global.ConvertXmlNodeToHashtable(lookupNode, false);
                var colNodes = Global.ConvertXmlNodesToHashtable(lookupNode, @"column", false);
                lookupDefine.Add("columns", colNodes);

                // The DataTable is named after the interfaceTag attribute, while both result
                // tables key it by the name attribute.
                DataTable lookupTable = new DataTable() { TableName = cnfDoc.GetAttribute(lookupNode, @"interfaceTag").Value };

                foreach (var colDefine in colNodes)
                {
                    DataColumn dc = lookupTable.Columns.Add(Convert.ToString(colDefine["name"]));
                    // The false argument makes Type.GetType return null instead of throwing when
                    // the type name cannot be resolved.
                    dc.DataType = Type.GetType(colDefine["dataType"].ToString(), false);
                    dc.ReadOnly = false;
                    // String lookup columns are capped at 512 characters.
                    if (dc.DataType == typeof(string)) dc.MaxLength = 512;
                }

                // The definition and the table are stored under the same name, which an editor's
                // lookup refSource must match.
                setting.GetValueByPath<IgnoreCaseHashtable>(@"dataSource.lookupSource.columnInfo").Add(lookupDefine.GetString("name"), lookupDefine);
                setting.GetValueByPath<IgnoreCaseHashtable>(@"dataSource.lookupSource.lookupTable").Add(lookupDefine.GetString("name"), lookupTable);
            }

            // Called after all lookup sources are registered.
            this.OnInitLookupSourceSetting(domainNumber, funcKey, setting, cnfDoc);
        }

        /// <summary>
        /// 初始化引用网格设置后的事件
        /// </summary>
        /// <param name="domainNumber">域编号</param>
        /// <param name="funcKey">标签功能的键</param>
        /// <param name="setting">标签功能设置值</param>
        /// <param name="cnfDoc">配置文档的管理器</param>
        protected virtual void OnInitLookupSourceSetting(string domainNumber, string funcKey, IgnoreCaseHashtable setting, XmlContainer cnfDoc)
        { }

        /// <summary>
        /// 初始化查询网格设置
        /// </summary>
        /// <param name="domainNumber">域编号</param>
        /// <param name="funcKey">标签功能的键</param>
        /// <param name="setting">标签功能设置值</param>
        /// <param name="cnfDoc">配置文档的管理器</param>
        private void InitQueryGridSetting(string domainNumber, string funcKey, IgnoreCaseHashtable setting, XmlContainer cnfDoc)
        {
            // The queryGrid element is required; without it the build stops.
            XmlNode queryGrid = cnfDoc.GetSelectSingleNode(@"serialNumberLabel/uiLayout/queryGrid");
            if (queryGrid == null) throw new SelvirioException("找不到查询网格配置");

            XmlNodeList columns = queryGrid.SelectNodes("column");
            if (columns == null) throw new SelvirioException(@"查询网格配置不能为空");

            // The grid's table, keyed by field name; it is the same instance held in setting.
            IgnoreCaseHashtable columnList = (IgnoreCaseHashtable)((IgnoreCaseHashtable)setting["uiLayout"])["queryGrid"];
            foreach (XmlNode columnNode in columns)
            {
                // Every grid column must carry a refColumn attribute naming a querySource column.
                if (cnfDoc.GetAttribute(columnNode, "refColumn") == null)
                    throw new SelvirioException("配置queryGrid的column时，refColumn属性必须填写");

                string email = cnfDoc.GetAttribute(columnNode, "refColumn").Value;
                // The refColumn value selects the column definition built in
                // InitQuerySourceSetting; for example refColumn="FItem" needs a querySource column
                // named FItem.
                var refColumn = (IgnoreCaseHashtable)((IgnoreCaseHashtable)setting.GetValueByPath(@"dataSource.querySource.columnInfo"))[email];
                // A name with no matching querySource column stops the build with that name in the
                // message.
                if (refColumn == null) throw new SelvirioException("queryGrid找不到引用列：{0}", email);

                string refField = refColumn["name"].ToString();
                // Each source column can appear at most once in the grid.
                if (columnList.ContainsKey(refField)) throw new SelvirioException("queryGrid重复引用列：{0}", refField);

                // Caption and data type come from the source definition, so the grid and the query
                // table agree on both.
                IgnoreCaseHashtable columnSetting = new IgnoreCaseHashtable()
                {
                    { "field", refField},
                    { "caption", refColumn["caption"] },
                    { "dataType", refColumn["dataType"] },
                    { "isPrimaryKey", refColumn.ContainsKey("isPrimaryKey") ? refColumn["isPrimaryKey"] : false},
                };

                // displayFormat and the flags below are added only when the attribute has a value,
                // so a consumer must treat an absent key as not set.
                if (!string.IsNullOrEmpty(cnfDoc.GetAttribute(columnNode, "displayFormat").Value))
                {
                    columnSetting.Add("displayFormat", cnfDoc.GetAttribute(columnNode, "displayFormat").Value);
                }

                if (!string.IsNullOrEmpty(cnfDoc.GetAttribute(columnNode, "isQueryFilter").Value))
                {
                    // Any value other than "true" in any letter case counts as false.
                    bool isQueryFilter = string.Equals(cnfDoc.GetAttribute(columnNode, "isQueryFilter").Value,
                        "true", StringComparison.InvariantCultureIgnoreCase);
                    columnSetting.Add("isQueryFilter", isQueryFilter);
                }

                //排版分子列
                if (!string.IsNullOrEmpty(cnfDoc.GetAttribute(columnNode, "isNumerator").Value))
                {
                    bool isNumerator = string.Equals(cnfDoc.GetAttribute(columnNode, "isNumerator").Value,
                        "true", StringComparison.InvariantCultureIgnoreCase);
                    columnSetting.Add("isNumerator", isNumerator);
                }
                //排分母列
                if (!string.IsNullOrEmpty(cnfDoc.GetAttribute(columnNode, "isDenominator").Value))
                {
                    bool isDenominator = string.Equals(cnfDoc.GetAttribute(columnNode, "isDenominator").Value,
                        "true", StringComparison.InvariantCultureIgnoreCase);
                    columnSetting.Add("isDenominator", isDenominator);
                }

                // Entries are keyed by the source column name, not by the grid element's position.
                columnList.Add(refField, columnSetting);
            }

            // The share columns are set by assignment, not Add, so they replace any configured
            // grid entry with the same field name instead of raising the duplicate error.
            columnList[@"__ShareDomainNumber__"] = new IgnoreCaseHashtable()
            {
                {"field", "__ShareDomainNumber__" },
                {"caption", Global.GetLangAtServer("__ShareDomainNumber__") },
                {"dataType", typeof(string).FullName },
                {"isQueryFilter", true }
            };

            columnList[@"__ShareDomainName__"] = new IgnoreCaseHashtable()
            {
                {"field", "__ShareDomainName__" },
                {"caption", Global.GetLangAtServer("__ShareDomainName__") },
                {"dataType", typeof(string).FullName },
                {"isQueryFilter", true }
            };

            // Share time is shown with the fixed pattern yyyy/MM/dd HH:mm, for example 2-digit
            // month and 24-hour clock.
            columnList[@"__ShareTime__"] = new IgnoreCaseHashtable()
            {
                {"field", "__ShareTime__" },
                {"caption", Global.GetLangAtServer("__ShareTime__") },
                {"dataType", typeof(DateTime).FullName },
                {"displayFormat", "yyyy/MM/dd HH:mm"},
                {"isQueryFilter", true }
            };

            // Called after the share columns are added.
            this.OnInitQueryGridSetting(domainNumber, funcKey, setting, cnfDoc);
        }

        /// <summary>
        /// 初始化查询网格设置后的事件
        /// </summary>
        /// <param name="domainNumber">域编号</param>
        /// <param name="funcKey">标签功能的键</param>
        /// <param name="setting">标签功能设置值</param>
        /// <param name="cnfDoc">配置文档的管理器</param>
        protected virtual void OnInitQueryGridSetting(string domainNumber, string funcKey, IgnoreCaseHashtable setting, XmlContainer cnfDoc)
        { }

        /// <summary>
        /// 初始化储存网格设置
        /// </summary>
        /// <param name="domainNumber">域编号</param>
        /// <param name="funcKey">标签功能的键</param>
        /// <param name="setting">标签功能设置值</param>
        /// <param name="cnfDoc">配置文档的管理器</param>
        private void IniStoreGridSetting(string domainNumber, string funcKey, IgnoreCaseHashtable setting, XmlContainer cnfDoc)
        {
            // Same structure as the query grid, but its columns refer to storeSource definitions.
            XmlNode storeGrid = cnfDoc.GetSelectSingleNode(@"serialNumberLabel/uiLayout/storeGrid");
            if (storeGrid == null) throw new SelvirioException("找不到储存网格配置");

            XmlNodeList columns = storeGrid.SelectNodes("column");
            if (columns == null) throw new SelvirioException(@"储存网格配置不能为空");

            // Keyed by the referenced store column name, like the query grid.
            IgnoreCaseHashtable columnList = (IgnoreCaseHashtable)((IgnoreCaseHashtable)setting["uiLayout"])["storeGrid"];
            foreach (XmlNode columnNode in columns)
            {
                if (cnfDoc.GetAttribute(columnNode, "refColumn") == null)
                    throw new SelvirioException("配置stroeGrid的column时，refColumn属性必须填写");

                string email = cnfDoc.GetAttribute(columnNode, "refColumn").Value;
                // The refColumn value must name a column defined under storeSource.
                var refColumn = (IgnoreCaseHashtable)((IgnoreCaseHashtable)setting.GetValueByPath(@"dataSource.storeSource.columnInfo"))[email];
                if (refColumn == null) throw new SelvirioException("stroeGrid找不到引用列：{0}", email);

                string refField = refColumn["name"].ToString();
                // A store column may appear only once in the grid.
                if (columnList.ContainsKey(refField)) throw new SelvirioException("storeGrid重复引用列：{0}", refField);

                // No isPrimaryKey entry is copied here, unlike the query grid.
                IgnoreCaseHashtable columnSetting = new IgnoreCaseHashtable()
                {
                    { "field", refField},
                    { "caption", refColumn["caption"] },
                    { "dataType", refColumn["dataType"] },
                };

                if (!string.IsNullOrEmpty(cnfDoc.GetAttribute(columnNode, "displayFormat").Value))
                {
                    columnSetting.Add("displayFormat", cnfDoc.GetAttribute(columnNode, "displayFormat").Value);
                }
                if (!string.IsNullOrEmpty(cnfDoc.GetAttribute(columnNode, "isQueryFilter").Value))
                {
                    bool isQueryFilter = string.Equals(cnfDoc.GetAttribute(columnNode, "isQueryFilter").Value,
                        "true", StringComparison.InvariantCultureIgnoreCase);
                    columnSetting.Add("isQueryFilter", isQueryFilter);
                }

                // The store column's refColumn or sourceColumn is carried into the grid entry,
                // keeping the same precedence as in InitStoreSourceSetting, where at most one of
                // them was recorded.
                if (refColumn.ContainsKey("refColumn"))
                {
                    columnSetting.Add("refColumn", refColumn["refColumn"]);
                }
                else if (refColumn.ContainsKey("sourceColumn"))
                {
                    columnSetting.Add("sourceColumn", refColumn["sourceColumn"]);
                }

                columnList.Add(refField, columnSetting);
            }

            // The create columns are set by assignment and so replace any configured entry of the
            // same name; they are all marked as query filters.
            columnList[@"__CreateDomainNumber__"] = new IgnoreCaseHashtable()
            {
                {"field", "__CreateDomainNumber__" },
                {"caption", Global.GetLangAtServer("__CreateDomainNumber__") },
                {"dataType", typeof(string).FullName },
                {"isQueryFilter", true }
            };

            columnList[@"__CreateDomainName__"] = new IgnoreCaseHashtable()
            {
                {"field", "__CreateDomainName__" },
                {"caption", Global.GetLangAtServer("__CreateDomainName__") },
                {"dataType", typeof(string).FullName },
                {"isQueryFilter", true }
            };

            // Creation time uses the same display pattern as the share time in the query grid.
            columnList[@"__CreateTime__"] = new IgnoreCaseHashtable()
            {
                {"field", "__CreateTime__" },
                {"caption", Global.GetLangAtServer("__CreateTime__") },
                {"dataType", typeof(DateTime).FullName },
                {"displayFormat", "yyyy/MM/dd HH:mm"},
                {"isQueryFilter", true }
            };

            // Called after the create columns are added.
            this.OnIniStoreGridSetting(domainNumber, funcKey, setting, cnfDoc);
        }

        /// <summary>
        /// 初始化储存网格设置后的事件
        /// </summary>
        /// <param name="domainNumber">域编号</param>
        /// <param name="funcKey">标签功能的键</param>
        /// <param name="setting">标签功能设置值</param>
        /// <param name="cnfDoc">配置文档的管理器</param>
        protected virtual void OnIniStoreGridSetting(string domainNumber, string funcKey, IgnoreCaseHashtable setting, XmlContainer cnfDoc)
        { }

        /// <summary>
        /// 初始化编辑页
        /// </summary>
        /// <param name="domainNumber">域编号</param>
        /// <param name="funcKey">标签功能的键</param>
        /// <param name="setting">标签功能设置值</param>
        /// <param name="cnfDoc">配置文档的管理器</param>
        private void IniEditorPageSetting(string domainNumber, string funcKey, IgnoreCaseHashtable setting, XmlContainer cnfDoc)
        {
            // The editorPage element is required; its children are editor elements rather than
            // column elements.
            XmlNode editorPage = cnfDoc.GetSelectSingleNode(@"serialNumberLabel/uiLayout/editorPage");
            if (editorPage == null) throw new SelvirioException("找不到编辑页配置");

            XmlNodeList columns = editorPage.SelectNodes("editor");
            if (columns == null) throw new SelvirioException(@"编辑页配置不能为空");

            // Filled in place; the table lives inside setting under uiLayout.editorPage.
            IgnoreCaseHashtable columnList = setting.GetValueByPath<IgnoreCaseHashtable>(@"uiLayout.editorPage");

            foreach (XmlNode columnNode in columns)
            {
                // Each editor must name a storeSource column through refColumn.
                if (cnfDoc.GetAttribute(columnNode, "refColumn") == null)
                    throw new SelvirioException("编辑页的column.refColumn属性必须填写");

                string email = cnfDoc.GetAttribute(columnNode, "refColumn").Value;
                // Editors bind to store columns, so the values they edit are the ones saved to the
                // store table.
                var refColumn = (IgnoreCaseHashtable)((IgnoreCaseHashtable)setting.GetValueByPath(@"dataSource.storeSource.columnInfo"))[email];
                if (refColumn == null) throw new SelvirioException("编辑页找不到引用列：{0}", email);

                string refField = refColumn["name"].ToString();
                // A store column can have at most one editor.
                if (columnList.ContainsKey(refField)) throw new SelvirioException("编辑页重复引用列：{0}", refField);

                IgnoreCaseHashtable columnSetting = new IgnoreCaseHashtable()
                {
                    { "field", refField},
                    { "caption", refColumn["caption"] },
                    { "dataType", refColumn["dataType"] },
                };

                // Optional attributes are added only when they have a value.
                if (!string.IsNullOrEmpty(cnfDoc.GetAttribute(columnNode, "displayFormat").Value))
                {
                    columnSetting.Add("displayFormat", cnfDoc.GetAttribute(columnNode, "displayFormat").Value);
                }
                //默认值可以覆盖
                if (!string.IsNullOrEmpty(cnfDoc.GetAttribute(columnNode, "defaultValue").Value))
                {
                    // A defaultValue set here is kept as the raw attribute text, separate from the
                    // typed DataColumn default from the store source.
                    columnSetting.Add("defaultValue", cnfDoc.GetAttribute(columnNode, "defaultValue").Value);
                }
                // When no editor type is configured, the TextEdit editor type string is used.
                columnSetting.Add("editor", !string.IsNullOrEmpty(cnfDoc.GetAttribute(columnNode, "editor").Value) ? cnfDoc.GetAttribute(columnNode, "editor").Value : "DevExpress.XtraEditors.TextEdit,DevExpress.XtraEditors");
                
                if (!string.IsNullOrEmpty(cnfDoc.GetAttribute(columnNode, "isNotNull").Value))
                {
                    bool isNotNull = string.Equals(cnfDoc.GetAttribute(columnNode, "isNotNull").Value,
                        "true", StringComparison.InvariantCultureIgnoreCase);
                    columnSetting.Add("isNotNull", isNotNull);
                }
                // Unlike isNotNull, isReadonly and isRaiseRectify are always set: an absent
                // attribute gives false.
                bool isReadonly = string.Equals(cnfDoc.GetAttribute(columnNode, "isReadonly").Value,
                    "true", StringComparison.InvariantCultureIgnoreCase);
                columnSetting["isReadonly"] = isReadonly;

                bool isRaiseRectify = string.Equals(cnfDoc.GetAttribute(columnNode, "isRaiseRectify").Value,
                   "true", StringComparison.InvariantCultureIgnoreCase);
                columnSetting["isRaiseRectify"] = isRaiseRectify;

                // A store column that mirrors another column through refColumn gets isReadOnly set
                // to true; this line writes that key directly and leaves the isReadonly value from
                // the attribute as it was.
                if (refColumn.ContainsKey("refColumn")) columnSetting["isReadOnly"] = true;

                // Only the first lookup child is used; any further lookup elements under the same
                // editor are not read.
                XmlNodeList lookupNodes = cnfDoc.OnlyGetSelectNodesByNode(columnNode, "lookup");
                if (lookupNodes != null && lookupNodes.Count > 0)
                {
                    var lookupDefine = Global.ConvertXmlNodeToHashtable((XmlElement)lookupNodes[0], false);
                    // refSource must name a lookup registered in InitLookupSourceSetting; the
                    // matching DataTable is attached under "lookupSource".
                    lookupDefine.Add("lookupSource", setting.GetValueByPath<IgnoreCaseHashtable>(@"dataSource.lookupSource.lookupTable")[lookupDefine.GetString("refSource")]);
                    // The lookup's item children are added as a list under "item".
                    lookupDefine.Add("item", Global.ConvertXmlNodesToHashtable((XmlElement)lookupNodes[0], @"item", false));
                    columnSetting.Add("lookup", lookupDefine);
                }

                // Keyed by the store column name, like the grids.
                columnList.Add(refField, columnSetting);
            }

            // Called last, after every editor entry is in place.
            this.OnIniEditorPageSetting(domainNumber, funcKey, setting, cnfDoc);
        }

        /// <summary>
        /// 初始化编辑页后的事件
        /// </summary>
        /// <param name="domainNumber">域编号</param>
        /// <param name="funcKey">标签功能的键</param>
        /// <param name="setting">标签功能设置值</param>
        /// <param name="cnfDoc">配置文档的管理器</param>
        protected virtual void OnIniEditorPageSetting(string domainNumber, string funcKey, IgnoreCaseHashtable setting, XmlContainer cnfDoc)
        { }

        /// <summary>
        /// 创建标签装箱记录
        /// </summary>
        /// <param name="domainNumber">域编号</param>
        /// <param name="funcKey">标签功能的键</param>
        /// <param name="folderPropery">打印批次属性</param>
        /// <returns>生成的标签打印批次编号</returns>
        public virtual string CreateLabelFolder(string domainNumber, string funcKey, IgnoreCaseHashtable folderPropery)
        {
            // Each folder operation resolves the store provider for the function first, which runs
            // one database lookup of the function's arguments per call.
            return this.GetStoreDataProvider(domainNumber, funcKey).CreateLabelFolder(domainNumber, funcKey, folderPropery);
        }
        /// <summary>
        /// 修改打印批次
        /// </summary>
        /// <param name="domainNumber">域编号</param>
        /// <param name="funcKey">标签功能的键</param>
        /// <param name="folderNumber">打印批次编号</param>
        /// <param name="folderPropery">打印批次属性</param>
        public virtual void ModiflyLabelFolder(string domainNumber, string funcKey, string folderNumber, IgnoreCaseHashtable folderPropery)
        {
            // Passes the call to the store provider unchanged.
            this.GetStoreDataProvider(domainNumber, funcKey).ModiflyLabelFolder(domainNumber, funcKey, folderNumber, folderPropery);
        }
        /// <summary>
        /// 添加标签到打印批次
        /// </summary>
        /// <param name="domainNumber">域编号</param>
        /// <param name="funcKey">标签功能的键</param>
        /// <param name="labelFolderNumber">打印批次编号</param>
        /// <param name="labelBarcodes">待添加标签的条码列表</param>
        public virtual void AddLabelToFolder(string domainNumber, string funcKey, string labelFolderNumber, IList<string> labelBarcodes)
        {
            // The barcodes are handed to the provider as given, without checks in this class.
            this.GetStoreDataProvider(domainNumber, funcKey).AddLabelToFolder(domainNumber, funcKey, labelFolderNumber, labelBarcodes);
        }
        /// <summary>
        /// 从打印批次中移除标签
        /// </summary>
        /// <param name="domainNumber">域编号</param>
        /// <param name="funcKey">标签功能的键</param>
        /// <param name="labelFolderNumber">打印批次号</param>
        /// <param name="labelBarcodes">条码列表</param>
        public virtual void RemoveLabelForFolder(string domainNumber, string funcKey, string labelFolderNumber, IList<string> labelBarcodes)
        {
            // Same pattern: resolve the function's store provider and delegate.
            this.GetStoreDataProvider(domainNumber, funcKey).RemoveLabelForFolder(domainNumber, funcKey, labelFolderNumber, labelBarcodes);
        }
        /// <summary>
        /// 获得装箱记录清单
        /// </summary>
        /// <param name="domainNumber">域编号</param>
        /// <param name="funcKey">标签功能的键</param>
        /// <param name="queryParams">打印批次查询条件</param>        
        /// <returns>打印批次记录集实例</returns>
        public virtual DataTable GetLabelFolders(string domainNumber, string funcKey, IgnoreCaseHashtable queryParams)
        {
            // Unlike GetLabelTable, no creating-domain filter is added to these query conditions.
            return this.GetStoreDataProvider(domainNumber, funcKey).GetLabelFolders(domainNumber, funcKey, queryParams);
        }
        /// <summary>
        /// 获得装箱记录明细
        /// </summary>
        /// <param name="domainNumber">域编号</param>
        /// <param name="funcKey">标签功能的键</param>
        /// <param name="labelFolderNumber">打印批次编号</param>
        /// <returns>当前打印批次中包含标签的记录</returns>
        public virtual DataTable GetLabelFolderDetails(string domainNumber, string funcKey, string labelFolderNumber)
        {
            // Delegates to the store provider for the given folder number.
            return this.GetStoreDataProvider(domainNumber, funcKey).GetLabelFolderDetails(domainNumber, funcKey, labelFolderNumber);
        }
        /// <summary>
        /// 审核当前打印批次，审核后将锁定打印批次中包含的数据，防止修改
        /// </summary>
        /// <param name="domainNumber">域编号</param>
        /// <param name="funcKey">标签功能的键</param>
        /// <param name="labelFolderNumber">打印批次编号</param>        
        public virtual void AuditLabelFolder(string domainNumber, string funcKey, string labelFolderNumber)
        {
            // Locking the folder's data is done by the provider; this method only routes the call.
            this.GetStoreDataProvider(domainNumber, funcKey).AuditLabelFolder(domainNumber, funcKey, labelFolderNumber);
        }
        /// <summary>
        /// 作废当前打印批次，作废后将锁定打印批次中包含的数据，防止修改
        /// </summary>
        /// <param name="domainNumber">域编号</param>
        /// <param name="funcKey">标签功能的键</param>
        /// <param name="labelFolderNumber">打印批次编号</param>
        public virtual void InvalidLabelFolder(string domainNumber, string funcKey, string labelFolderNumber)
        {
            // Voiding is delegated in the same way as auditing.
            this.GetStoreDataProvider(domainNumber, funcKey).InvalidLabelFolder(domainNumber, funcKey, labelFolderNumber);
        }

        /// <summary>
        /// 获取文件服务对象实例
        /// </summary>
        protected IFileServices FileService
        {
            // Resolved from the container under the name "ServerObj" on every access.
            get { return Global.Instance.Container.Resolve<IFileServices>(@"ServerObj"); }
        }

        /// <summary>
        /// 获取一个日志输出接口实例
        /// </summary>
        protected ILog Logger
        {
            // The logger is keyed by the runtime type, so a subclass logs under its own name.
            get { return LogManager.GetLogger(this.GetType()); }
        }

        /// <summary>
        /// 获得调用这的登录通证对象实例
        /// </summary>
        protected Passport CallerPassport
        {
            get
            {
                // The session id is read from the current thread's request context and unboxed as
                // a Guid; the passport is then resolved through the session manager registered as
                // "ServerObj".
                Guid sessionId = (Guid)ServicePortal.GetCurrentThreadRequest().ContextInfo["SessionId"];
                return Global.Instance.Container.Resolve<ISessionManager>(@"ServerObj").GetPassport(sessionId);
            }
        }

        /// <summary>
        /// 获得标签控制器的目标数据库
        /// </summary>
        protected virtual ISingleDbAccess GetTargetDbAccess(string domainNumber, string funcKey)
        {
            // Defaults to the database of the given domain; a subclass can override this to point
            // the function's argument lookup elsewhere.
            return Global.Instance.GetInstanceAccess(domainNumber);
        }

        /// <summary>
        /// 获得功能对应的参数值
        /// 参数/键/值。
        /// </summary>
        /// <returns>功能参数表</returns>
        internal virtual IgnoreCaseHashtable GetFuncArgs(string domainNumber, string funcKey)
        {
            ISingleDbAccess dba = this.GetTargetDbAccess(domainNumber, funcKey);
            // The function's registered type text is read from t_functional by matching FNumber
            // against the function key.
            string cmdText = @"select FFullTypeName from t_functional where FNumber like @funcKey";
            IgnoreCaseHashtable cmdParams = new IgnoreCaseHashtable() { { @"@funcKey", funcKey } };

            string instanceCofigInfo = dba.ExecuteScalar(cmdText, cmdParams) as string;
            // A function with no row or an empty value yields null, and the provider lookups then
            // fall back to their default names.
            if (string.IsNullOrEmpty(instanceCofigInfo)) return null;

            // The stored text is turned into a table of arguments, from which queryProvider and
            // storeProvider are read.
            return Global.ConvertClassType(instanceCofigInfo);
        }

        /// <summary>
        /// 获得提供器实例
        /// </summary>
        /// <returns></returns>
        protected QueryDataProvider GetQueryDataProvider(string domainNumber, string funcKey)
        {
            IgnoreCaseHashtable funcArgs = this.GetFuncArgs(domainNumber, funcKey);
            // The queryProvider argument selects a named registration; when it is missing or empty
            // "localReader" is used.
            string queryProviderName = funcArgs == null ? null : funcArgs.GetString("queryProvider");
            return this.GetQueryDataProvider(string.IsNullOrEmpty(queryProviderName) ? @"localReader" : queryProviderName);
        }

        /// <summary>
        /// 获得提供器实例
        /// </summary>
        /// <param name="queryProviderName"></param>
        /// <returns></returns>
        protected QueryDataProvider GetQueryDataProvider(string queryProviderName)
        {
            QueryDataProvider result = Global.Instance.Container.Resolve<QueryDataProvider>(queryProviderName);
            // Every resolved provider gets this controller as owner before being returned, so it
            // can call back into this instance.
            result.OwnerController = this;
            return result;
        }

        /// <summary>
        /// 获得查询的记录集实例
        /// </summary>
        /// <param name="domainNumber">域编号</param>
        /// <param name="funcKey">标签功能的键</param>
        /// <param name="queryParams">查询条件</param>
        /// <param name="limitRecordCount">限制的记录数</param>
        /// <returns>记录集实例</returns>
        public DataTable GetQueryTable(string domainNumber, string funcKey, IgnoreCaseHashtable queryParams, int limitRecordCount)
        {
            // Query rows come from the query provider, unlike label rows, which come from the
            // store provider.
            QueryDataProvider provider = this.GetQueryDataProvider(domainNumber, funcKey);
            string tagectDomainNumber = this.CallerPassport.Properties.GetString("DomainNumber");

            // The conditions are copied into a new table so the extra filter below is added to the
            // copy, not to the caller's table.
            IgnoreCaseHashtable queryParams2 = new IgnoreCaseHashtable();
            queryParams2.CopyFrom(queryParams);

            // For example, a caller whose DomainNumber is "A" querying domain "B" gets
            // __ShareDomainNumber__ = "A" added; a caller in "B" itself gets no extra filter. The
            // comparison is case-sensitive.
            if (!tagectDomainNumber.Equals(domainNumber))
            {
                queryParams2[@"__ShareDomainNumber__"] = tagectDomainNumber;
            }
            return provider.GetQueryTable(domainNumber, funcKey, queryParams2, limitRecordCount);
        }

        /// <summary>
        /// 获得查询的键列中类型为lookup引用报表的键列记录中的值
        /// </summary>
        /// <param name="domainNumber">域编号</param>
        /// <param name="funcKey">标签功能的键</param>
        /// <param name="lookupInstanceName">引用报表的实例名</param>
        /// <param name="keyword">关键字</param>        
        /// <param name="currRecord">当前记录</param>
        /// <param name="limitRecordCount">限制的记录数</param>
        /// <returns>查询的记录集实例</returns>
        public DataTable GetQueryLookup(string domainNumber, string funcKey, string lookupInstanceName, string keyword,
            IgnoreCaseHashtable currRecord, int limitRecordCount)
        {
            // Lookup queries go straight to the function's query provider with no domain filter
            // added.
            return this.GetQueryDataProvider(domainNumber, funcKey).GetQueryLookup(domainNumber, funcKey,
                lookupInstanceName, keyword, currRecord, limitRecordCount);
        }

        /// <summary>
        /// 获得查询的记录数
        /// </summary>
        /// <param name="domainNumber">域编号</param>
        /// <param name="funcKey">标签功能的键</param>
        /// <param name="queryParams">查询条件</param>        
        /// <returns>记录集实例</returns>
        public long GetLabelRecordCount(string domainNumber, string funcKey, IgnoreCaseHashtable queryParams)
        {
            StoreDataProvider provider = this.GetStoreDataProvider(domainNumber, funcKey);
            string tagectDomainNumber = this.CallerPassport.Properties.GetString("DomainNumber");

            IgnoreCaseHashtable queryParams2 = new IgnoreCaseHashtable();
            // The count uses the same creating-domain rule as the label table. Count and rows
            // therefore agree for a caller from another domain.
            queryParams2.CopyFrom(queryParams);

            // Same rule as GetLabelTable: for a caller from another domain, __CreateDomainNumber__
            // is set to the caller's domain number.
            if (!tagectDomainNumber.Equals(domainNumber))
            {
                queryParams2[@"__CreateDomainNumber__"] = tagectDomainNumber;
            }
            return provider.GetLabelRecordCount(domainNumber, funcKey, queryParams2);
        }

        /// <summary>
        /// 修正标签数据中的记录，提升融合度
        /// </summary>
        /// <param name="domainNumber">域编号</param>
        /// <param name="funcKey">标签功能的键</param>
        /// <param name="raiseColumnName">调用函数的列名</param>
        /// <param name="record">标签记录</param>
        /// <returns>经过修正的标签记录</returns>
        public virtual IgnoreCaseHashtable RectifyLabelRecord(string domainNumber, string funcKey, string raiseColumnName, IgnoreCaseHashtable record)
        {
            // With no extension helper the record is returned unchanged.
            IPrintLabelExtend extend = this.GetExtendHelper(domainNumber, funcKey);
            if (extend == null) return record;

            XmlDocument cnfDoc = this.GetFunctionConfigDoc(domainNumber, funcKey);

            // The helper receives the whole configuration as an XML string along with the column
            // that triggered the call; editor entries carry an isRaiseRectify flag for such
            // columns.
            return extend.RectifyLabelRecord(cnfDoc.OuterXml, raiseColumnName, record);
        }

        /// <summary>
        /// 获得提供器实例
        /// </summary>
        /// <param name="domainNumber">域编号</param>
        /// <returns>存储提供器实例</returns>
        protected StoreDataProvider GetStoreDataProvider(string domainNumber, string funcKey)
        {
            // The storeProvider argument selects a named registration; when it is missing or empty
            // "localWriter" is used.
            IgnoreCaseHashtable funcArgs = this.GetFuncArgs(domainNumber, funcKey);
            string storeProviderName = funcArgs == null ? null : funcArgs.GetString("storeProvider");
            return this.GetStoreDataProvider(string.IsNullOrEmpty(storeProviderName) ? @"localWriter" : storeProviderName);
        }

        protected StoreDataProvider GetStoreDataProvider(string storeProviderName)
        {
            // Resolves the named StoreDataProvider registration from the container.
            StoreDataProvider result = Global.Instance.Container.Resolve<StoreDataProvider>(storeProviderName);
            // As with query providers, the owner is set before the provider is handed out.
            result.OwnerController = this;
            return result;
        }

        /// <summary>
        /// 获得标签的规则定义，主要用于标签的管理
        /// </summary>
        /// <param name="domainNumber">标签域编号，作为分机构的根节点</param>
        /// <param name="funcKey">功能键值，作为标签类型的根节点</param>
        public IgnoreCaseHashtable GetLabelRule(string domainNumber, string funcKey)
        {
            // The rule comes from the function's store provider.
            return this.GetStoreDataProvider(domainNumber, funcKey).GetLabelRule(domainNumber, funcKey);
        }

        /// <summary>
        /// 获得标签记录集
        /// </summary>
        ///  <param name="domainNumber">域编号</param>
        /// <param name="funcKey">标签功能的键</param>        
        /// <param name="queryParams">查询条件</param>
        /// <param name="limitCount">查询数</param>
        /// <returns>记录集实例</returns>
        public DataTable GetLabelTable(string domainNumber, string funcKey, IgnoreCaseHashtable queryParams, int limitCount)
        {
            // Label rows are read through the store provider selected for the function.
            StoreDataProvider provider = this.GetStoreDataProvider(domainNumber, funcKey);
            string tagectDomainNumber = this.CallerPassport.Properties.GetString("DomainNumber");

            IgnoreCaseHashtable queryParams2 = new IgnoreCaseHashtable();
            queryParams2.CopyFrom(queryParams);

            // For example, a caller in domain "A" reading domain "B" gets __CreateDomainNumber__ =
            // "A" added to the copied conditions; GetLabelRecordCount adds the same filter.
            if (!tagectDomainNumber.Equals(domainNumber))
            {
                queryParams2[@"__CreateDomainNumber__"] = tagectDomainNumber;
            }
            return provider.GetLabelTable(domainNumber, funcKey, queryParams2, limitCount);
        }

        /// <summary>
        /// 保存标签
        /// </summary>
        /// <param name="domainNumber">域编号</param>
        /// <param name="funcKey">标签功能的键</param>
        /// <param name="records">记录集实例</param>
        /// <returns>更新了自增字段的记录集</returns>
        public DataTable SaveLabelTable(string domainNumber, string funcKey, DataTable records)
        {
            // The provider is resolved before the hook runs, so a failing provider lookup stops
            // the call before any subclass processing.
            StoreDataProvider provider = this.GetStoreDataProvider(domainNumber, funcKey);

            // The hook may change the records in place; the provider then saves the table as the
            // hook left it.
            this.OnSaveLabelTable(domainNumber, funcKey, records);

            // The provider's returned table is passed back to the caller as is.
            DataTable result = provider.SaveLabelTable(domainNumber, funcKey, records);
            return result;
        }

        /// <summary>
        /// 保存标签前的处理
        /// </summary>
        /// <param name="domainNumber">域编号</param>
        /// <param name="funcKey">标签功能的键</param>
        /// <param name="records">记录集实例</param>
        protected virtual void OnSaveLabelTable(string domainNumber, string funcKey, DataTable records)
        { }

        /// <summary>
        /// 作废标签
        /// </summary>
        /// <param name="domainNumber">域编号</param>
        /// <param name="funcKey">标签功能的键</param>
        /// <param name="labelBarcodes"></param>
        public void BlankOutLabels(string domainNumber, string funcKey, string[] labelBarcodes)
        {
            // Voiding labels by barcode is done entirely by the store provider.
            StoreDataProvider provider = this.GetStoreDataProvider(domainNumber, funcKey);
            // The barcodes are passed through as given.
            provider.BlankOutLabels(domainNumber, funcKey, labelBarcodes);
        }
    }
}
