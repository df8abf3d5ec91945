/*
 * Builds and serves the setup for a label-making function whose layout comes from an XML
 * configuration. GetFunctionSetting reads that document on every call and builds a nested settings
 * tree: DataTable schemas, column metadata, lookup and select lists, and grid and editor layouts.
 * The private Init methods fill that tree in a fixed order, each later step reading what earlier
 * ones stored, and each ends by calling an empty virtual hook that a subclass can override to
 * extend the result. Subclasses supply the configuration document, the query table name and the
 * query and store data providers. The interface methods resolve the matching provider on each call
 * and forward to it, narrowing reads to the caller's own domain where noted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;

using log4net;

using Selvirio.Authentication;
using Selvirio.Business;
using Selvirio.Common;
using Selvirio.Data;

using LabelCloud.Business;
using LabelCloud.Business.DataServices;

using System.IO;

using System.Xml;
using System.Collections;


using Microsoft.Practices.Unity;


namespace LabelCloud.Business.LabelServices
{
    /// <summary>
    /// 制标服务控制基类 (also the label-document screens' IPrintLabelController: the same members)
    /// </summary>
    public abstract class MakingLabelControllerBase : IMakingLabelController, IPrintLabelController
    {
        /// <summary>
        /// 返回Query查询表的表名
        /// </summary>
        protected abstract string GetQueryTableName(string domainNumber, string funcKey, XmlContainer cnfDoc, XmlNode queryNode);
        /// <summary>
        /// 根据域号和功能键值获取制标功能当前的配置XmlDocument
        /// </summary>
        /// <returns>XML文档，为空则返回null</returns>
        protected abstract XmlDocument GetFunctionConfigDoc(string domainNumber, string funcKey);
        /// <summary>
        /// 获取数据仓库提供者
        /// </summary>
        /// <returns></returns>
        protected abstract IStoreDataProvider GetStoreDataProvider(string domainNumber, string funcKey);
        /// <summary>
        /// 获取Query查询数据提供者
        /// </summary>
        /// <returns></returns>
        protected abstract IQueryDataProvider GetQueryDataProvider(string domainNumber, string funcKey);

        /// <summary>
        /// 返回制标功能基础配置，如果找不到会抛出异常。
        /// </summary>
        public IgnoreCaseHashtable GetFunctionSetting(string domainNumber, string funcKey)
        {
            // Nothing here caches the document, so every call, including those made from
            // GetLabelTable and BlankOutLabels, fetches the configuration again and rebuilds the
            // whole tree.
            XmlDocument cnfXmlDoc = GetFunctionConfigDoc(domainNumber, funcKey);
            // A null document and one without a root element are both treated as a lost
            // configuration; the message names only funcKey, not the domain number.
            if (cnfXmlDoc == null || cnfXmlDoc.DocumentElement == null)
            {
                throw new SelvirioException("`{0}`功能配置丢失，请重新安装或通知我司客服。", funcKey);
            }
            // Root of the result; every Init step below reads and writes this same instance, which
            // is the only state the steps share.
            IgnoreCaseHashtable setting = new IgnoreCaseHashtable();
            // Skeleton that the Init methods fill in place through GetValueByPath paths such as
            // "dataSource.storeSource.storeTable", so a key renamed here breaks the matching
            // lookup below. lookupTable holds one DataTable per lookup name, and selectSource is a
            // dictionary keyed by select-source name.
            setting["dataSource"] = new IgnoreCaseHashtable
            {
                {"querySource", new IgnoreCaseHashtable
                    {
                        {"columnInfo", new IgnoreCaseHashtable()},
                        {"queryTable" , new DataTable()}
                    }},
                {"storeSource",new IgnoreCaseHashtable()
                    {
                        {"columnInfo",new IgnoreCaseHashtable()},
                        {"storeTable",new DataTable()}
                    }},
                {"lookupSource",new IgnoreCaseHashtable()
                    {
                        {"columnInfo",new IgnoreCaseHashtable()},
                        {"lookupTable",new IgnoreCaseHashtable()}
                    }},
                {"selectSource",new IgnoreCaseDictionary<IgnoreCaseHashtable>()}
            };
            // Grid and editor layouts; once filled, each is keyed by field name.
            setting["uiLayout"] = new IgnoreCaseHashtable {
                {"queryGrid",new IgnoreCaseHashtable()},
                {"storeGrid",new IgnoreCaseHashtable()},
                {"editorPage",new IgnoreCaseHashtable()}
            };
            // All node and attribute reads below go through this wrapper, and every path starts at
            // the serialNumberLabel root element.
            XmlContainer cnfDoc = new XmlContainer(cnfXmlDoc);
            // Order matters: the sources come first because the query grid reads querySource
            // column info, the store grid reads storeSource column info and selectSource entries,
            // and the editor page reads storeSource column info and lookupSource tables.
            InitQuerySourceSetting(domainNumber, funcKey, setting, cnfDoc);
            InitStoreSourceSetting(domainNumber, funcKey, setting, cnfDoc);
            InitLookupSourceSetting(domainNumber, funcKey, setting, cnfDoc);
            InitSelectSourceSetting(domainNumber, funcKey, setting, cnfDoc);
            // 初始化Query网格配置
            InitQueryGridSetting(domainNumber, funcKey, setting, cnfDoc);
            // 初始化Store网格的配置
            IniStoreGridSetting(domainNumber, funcKey, setting, cnfDoc);
            // 初始化编辑页配置
            IniEditorPageSetting(domainNumber, funcKey, setting, cnfDoc);

            // Any failed step throws, so a partly filled setting is never returned.
            return setting;
        }

        /// <summary>
        /// 初始化querySource的列。
        /// </summary>
        private void InitQuerySourceSetting(string domainNumber, string funcKey, IgnoreCaseHashtable setting, XmlContainer cnfDoc)
        {
            // The query source is mandatory; when it is missing, its path is used as the error
            // message.
            XmlNode querySource = cnfDoc.GetSelectSingleNode("serialNumberLabel/dataSource/querySource");
            if (querySource == null)
            {
                throw new SelvirioException("serialNumberLabel/dataSource/querySource");
            }
            // These are the objects created in GetFunctionSetting, so adding to them here changes
            // the returned setting directly.
            IgnoreCaseHashtable querySettings = (IgnoreCaseHashtable)setting.GetValueByPath("dataSource.querySource");
            IgnoreCaseHashtable querySourceColumnInfo = (IgnoreCaseHashtable)querySettings["columnInfo"];
            DataTable querySourceTable = (DataTable)querySettings["queryTable"];
            // The subclass chooses the table name and receives the querySource node to base it on.
            querySourceTable.TableName = GetQueryTableName(domainNumber, funcKey, cnfDoc, querySource);
            XmlNodeList columns = querySource.SelectNodes("column");
            if (columns == null)
            {
                throw new SelvirioException("serialNumberLabel/dataSource/querySource/column");
            }
            // Collected during the loop so that several flagged columns form a composite key.
            List<DataColumn> primaryKeys = new List<DataColumn>();
            foreach (XmlElement column in columns)
            {
                // XmlElement.GetAttribute returns an empty string for a missing attribute, so a
                // missing flag reads as false; only the text "true", in any letter case, counts as
                // true.
                Boolean isPrimaryKey = column.GetAttribute("isPrimaryKey").Equals("true", StringComparison.InvariantCultureIgnoreCase);
                Boolean isNotNull = column.GetAttribute("isNotNull").Equals("true", StringComparison.InvariantCultureIgnoreCase);
                string colName = column.GetAttribute("name");
                // An empty name and a repeated name each stop the whole setting build.
                if (string.IsNullOrEmpty(colName))
                {
                    throw new SelvirioException("QuerySource配置出错：字段名不能为空");
                }
                if (querySourceTable.Columns.Contains(colName))
                {
                    throw new SelvirioException("QuerySource配置出错：{0} 字段名重复", colName);
                }
                IgnoreCaseHashtable xmlColumn = Global.ConvertXmlNodeToHashtable(column);
                // The caption is read from the attribute whose name equals the current passport's
                // Language property, so the configuration carries one caption attribute per
                // language.
                IgnoreCaseHashtable colInfo = new IgnoreCaseHashtable {
                    {"name",colName},
                    {"caption",cnfDoc.GetAttribute(column,CurrPassport.Properties.GetString("Language")).Value},
                    {"dataType",cnfDoc.GetAttribute(column,"dataType").Value},
                    {"isPrimaryKey",isPrimaryKey},
                    {"isNotNull",isNotNull}
                };
                // Entries converted from the element are merged in only when the key is not
                // already set, so the computed values win. For isPrimaryKey="TRUE", colInfo keeps
                // the Boolean true rather than the raw text.
                foreach (KeyValuePair<string, object> info in xmlColumn)
                {
                    if (!colInfo.ContainsKey(info.Key))
                    {
                        colInfo.Add(info.Key, info.Value);
                    }
                }
                // Columns.Add(name) creates a string column; its type is then replaced with the
                // configured one.
                DataColumn dc = querySourceTable.Columns.Add(colName);
                dc.Caption = colInfo["caption"].ToString();
                dc.ReadOnly = false;
                // dataType must be a name that Type.GetType can resolve, for example
                // "System.Int32". String columns then get the shared length limit.
                dc.DataType = Type.GetType(colInfo["dataType"].ToString());
                if (dc.DataType == typeof(string))
                {
                    dc.MaxLength = Constants.Val_StringValueMaxLength;
                }
                // Keyed by the configured name, which is the value queryGrid refColumn attributes
                // must match.
                querySourceColumnInfo.Add(colName, colInfo);
                if (isPrimaryKey)
                {
                    primaryKeys.Add(dc);
                }
            }
            // With no flagged column this is an empty array, and the table has no primary key.
            querySourceTable.PrimaryKey = primaryKeys.ToArray();
            // System columns are added after the key is set, so they never join it; the share
            // columns take their captions from the server-side language text.
            querySourceTable.AddColumn("_id", typeof(string), "").MaxLength = 64;
            querySourceTable.AddColumn("__ROWID__", typeof(Guid), "");
            querySourceTable.AddColumn("__asynKey__", typeof(string), "");

            querySourceTable.AddColumn("__ShareDomainNumber__", typeof(string), Global.GetLangAtServer("__ShareDomainNumber__")).MaxLength = 64;
            querySourceTable.AddColumn("__ShareDomainName__", typeof(string), Global.GetLangAtServer("__ShareDomainName__")).MaxLength = 128;
            querySourceTable.AddColumn("__ShareUnreadFlag__", typeof(Boolean), "");
            querySourceTable.AddColumn("__ShareTime__", typeof(DateTime), "");

            // Runs last, when configured and system columns both exist, so an override sees the
            // full query table.
            OnInitQuerySourceSetting(domainNumber, funcKey, setting, cnfDoc);
        }
        /// <summary>
        /// 加载Source的列之后，可以重写这个方法，向行集对象添加相应的扩展列。
        /// </summary>
        protected virtual void OnInitQuerySourceSetting(string domainNumber, string funcKey, IgnoreCaseHashtable setting, XmlContainer cnfDoc)
        {
        }

        /// <summary>
        /// 初始化storeSource的列。
        /// </summary>
        private void InitStoreSourceSetting(string domainNumber, string funcKey, IgnoreCaseHashtable setting, XmlContainer cnfDoc)
        {
            XmlNode storeSource = cnfDoc.GetSelectSingleNode("serialNumberLabel/dataSource/storeSource");
            if (storeSource == null)
            {
                // This branch reports a missing node as FileNotFoundException while the query
                // branch uses SelvirioException; callers catching one type will not see the other.
                throw new FileNotFoundException("serialNumberLabel/dataSource/storeSource");
            }
            // Same in-place pattern as the query source, but the store table always gets the fixed
            // name LabelDocs, whatever the configuration says.
            IgnoreCaseHashtable storeSourceColumnInfo = (IgnoreCaseHashtable)setting.GetValueByPath("dataSource.storeSource.columnInfo");
            DataTable storeSourceTable = (DataTable)setting.GetValueByPath("dataSource.storeSource.storeTable");
            storeSourceTable.TableName = "LabelDocs";
            XmlNodeList columns = storeSource.SelectNodes("column");
            if (columns == null)
            {
                throw new FileNotFoundException("serialNumberLabel/dataSource/storeSource/column");
            }
            foreach (XmlElement column in columns)
            {
                // The name is read through the container rather than XmlElement.GetAttribute; an
                // empty or repeated name stops the build, as in the query source.
                string colName = cnfDoc.GetAttribute(column, "name").Value;
                if (string.IsNullOrEmpty(colName))
                {
                    throw new SelvirioException("StoreSource配置出错：字段名不能为空");
                }
                if (storeSourceTable.Columns.Contains(colName))
                {
                    throw new SelvirioException("StoreSource配置出错：{0} 字段名重复", colName);
                }
                IgnoreCaseHashtable xmlColumn = Global.ConvertXmlNodeToHashtable(column);
                IgnoreCaseHashtable colInfo = new IgnoreCaseHashtable {
                    {"name",colName},
                    {"caption",cnfDoc.GetAttribute(column,CurrPassport.Properties.GetString("Language")).Value},
                    {"dataType",cnfDoc.GetAttribute(column,"dataType").Value}
                };
                // A column links either to a query column (refColumn) or to a source column.
                // refColumn wins when both are set, and later steps copy whichever key is stored
                // here.
                if (!string.IsNullOrEmpty(cnfDoc.GetAttribute(column, "refColumn").Value))
                {
                    colInfo.Add("refColumn", cnfDoc.GetAttribute(column, "refColumn").Value);
                }
                else if (!string.IsNullOrEmpty(cnfDoc.GetAttribute(column, "sourceColumn").Value))
                {
                    colInfo.Add("sourceColumn", cnfDoc.GetAttribute(column, "sourceColumn").Value);
                }
                // Same merge rule as the query source: keys set above are not overwritten.
                foreach (KeyValuePair<string, object> info in xmlColumn)
                {
                    if (!colInfo.ContainsKey(info.Key))
                    {
                        colInfo.Add(info.Key, info.Value);
                    }
                }
                // Created as a string column and then retyped, so the default conversion below
                // uses the final configured type.
                DataColumn dc = storeSourceTable.Columns.Add(colName);
                dc.Caption = colInfo["caption"].ToString();
                dc.ReadOnly = false;
                dc.DataType = Type.GetType(colInfo["dataType"].ToString());
                // The attribute is checked on the element itself, so a default is attempted
                // whenever the attribute exists, even when it is empty.
                if (column.Attributes["defaultValue"] != null)
                {
                    var dv = cnfDoc.GetAttribute(column, "defaultValue").Value;
                    try
                    {
                        // Guid needs its own constructor because Convert.ChangeType cannot turn a
                        // string into a Guid: Guid does not implement IConvertible.
                        var colDefaultVal = DBNull.Value as object;
                        if (dc.DataType == typeof(Guid))
                        {
                            colDefaultVal = new Guid(dv);
                        }
                        else
                        {
                            // Example: defaultValue "5" on a System.Int32 column becomes the
                            // integer 5. "abc" throws instead; the exception is only logged as a
                            // warning and DefaultValue is left unset.
                            colDefaultVal = Convert.ChangeType(dv, dc.DataType);
                        }
                        dc.DefaultValue = colDefaultVal;
                    }
                    catch (Exception ex)
                    {
                        this.Logger.Warn(ex);
                    }
                }
                // Store string columns get a fixed limit of 500 characters, unlike the shared
                // constant used for the query source.
                if (dc.DataType == typeof(String))
                {
                    dc.MaxLength = 500;
                }

                // Keyed by the configured name, which storeGrid and editorPage refColumn values
                // must match.
                storeSourceColumnInfo.Add(colName, colInfo);
            }
            // Each guarded block adds a system column only when the configuration has not defined
            // one with that name, so a configured definition keeps its own type and length.
            if (storeSourceTable.Columns["_id"] == null)
            {
                var _idCol = storeSourceTable.Columns.Add("_id", typeof(string));
                _idCol.MaxLength = 125;
                _idCol.ReadOnly = false;
            }
            // The store table's primary key is always this Guid row id alone; isPrimaryKey
            // attributes on store columns have no effect on it.
            var rowIdColumn = storeSourceTable.AddColumn("__ROWID__", typeof(Guid), "");
            storeSourceTable.PrimaryKey = new DataColumn[] { rowIdColumn };
            if (storeSourceTable.Columns["FFuncKey"] == null)
            {
                var FFuncKeyColumn = storeSourceTable.Columns.Add("FFuncKey", typeof(string));
                FFuncKeyColumn.MaxLength = 125;
                FFuncKeyColumn.ReadOnly = false;
            }
            if (storeSourceTable.Columns["__BlankOut__"] == null)
            {
                storeSourceTable.Columns.Add("__BlankOut__", typeof(Boolean)).ReadOnly = false;
            }
            if (storeSourceTable.Columns["__BlankOutTime__"] == null)
            {
                storeSourceTable.Columns.Add("__BlankOutTime__", typeof(DateTime)).ReadOnly = false;
            }
            storeSourceTable.AddColumn("__BlankOutUser__", typeof(string), "");

            if (storeSourceTable.Columns["__LabelFolderNumber__"] == null)
            {
                var __LabelFolderNumberCol = storeSourceTable.Columns.Add("__LabelFolderNumber__", typeof(string));
                __LabelFolderNumberCol.MaxLength = 256;
                __LabelFolderNumberCol.ReadOnly = false;
            }
            if (storeSourceTable.Columns["_LC_DateMark_"] == null)
            {
                storeSourceTable.Columns.Add("_LC_DateMark_", typeof(DateTime)).ReadOnly = false;
            }
            if (storeSourceTable.Columns["__CreateTime__"] == null)
            {
                storeSourceTable.Columns.Add("__CreateTime__", typeof(DateTime)).ReadOnly = false;
            }
            if (storeSourceTable.Columns["__CreateDomainNumber__"] == null)
            {
                var __CreateDomainNumberCol = storeSourceTable.Columns.Add("__CreateDomainNumber__", typeof(string));
                __CreateDomainNumberCol.MaxLength = 255;
                __CreateDomainNumberCol.ReadOnly = false;
            }
            if (storeSourceTable.Columns["__CreateDomainName__"] == null)
            {
                var __CreateDomainNameCol = storeSourceTable.Columns.Add("__CreateDomainName__", typeof(string));
                __CreateDomainNameCol.MaxLength = 255;
                __CreateDomainNameCol.ReadOnly = false;
            }
            if (storeSourceTable.Columns["_CLOUDKEY_"] == null)
            {
                var _CLOUDKEYCol = storeSourceTable.Columns.Add("_CLOUDKEY_", typeof(string));
                _CLOUDKEYCol.MaxLength = 255;
                _CLOUDKEYCol.ReadOnly = false;
            }
            storeSourceTable.AddColumn("__LabelFolderNumber__", typeof(string), "");
            // These back the last-print fields that IniStoreGridSetting adds to the store grid,
            // such as the int-typed __lastPrintCount__.
            storeSourceTable.AddColumn("__lastPrintDomain__", typeof(String), "");
            storeSourceTable.AddColumn("__lastPrintDomainName__", typeof(string), "");
            storeSourceTable.AddColumn("__lastPrintUser__", typeof(string), "");
            storeSourceTable.AddColumn("__lastPrintLoginMail__", typeof(string), "");
            storeSourceTable.AddColumn("__lastPrintTime__", typeof(DateTime), "");
            storeSourceTable.AddColumn("__lastPrintCount__", typeof(int), "");

            // Runs after every system column exists, so an override sees the complete store
            // schema.
            OnInitStoreSourceSetting(domainNumber, funcKey, setting, cnfDoc);
        }
        /// <summary>
        /// 加载Source的列之后，可以重写这个方法，向行集对象添加相应的扩展列。
        /// </summary>
        protected virtual void OnInitStoreSourceSetting(string domainNumber, string funcKey, IgnoreCaseHashtable setting, XmlContainer cnfDoc)
        {
        }

        /// <summary>
        /// 初始化lookupSource
        /// </summary>
        private void InitLookupSourceSetting(string domainNumber, string funcKey, IgnoreCaseHashtable setting, XmlContainer cnfDoc)
        {
            // lookupSource is optional: the nodes are iterated directly, with no check for an
            // empty result.
            XmlNodeList lookupSources = cnfDoc.OnlyGetSelectNodes("serialNumberLabel/dataSource/lookupSource");
            foreach (XmlElement lookupElt in lookupSources)
            {
                // lookupAtt holds the element's converted entries plus a "columns" list, and is
                // stored as this lookup's column info.
                IgnoreCaseHashtable lookupAtt = Global.ConvertXmlNodeToHashtable(lookupElt);

                // The same converted column list is stored in lookupAtt and used to build the
                // table's columns.
                IList<IgnoreCaseHashtable> columnEles = Global.ConvertXmlNodesToHashtable(lookupElt, "column");
                lookupAtt.Add("columns", columnEles);
                // The DataTable is named after the interfaceTag attribute but registered under the
                // name attribute.
                DataTable lookupTable = new DataTable {
                    TableName = cnfDoc.GetAttribute(lookupElt, "interfaceTag").Value,
                };
                List<DataColumn> primaryKeys = new List<DataColumn>();
                foreach (IgnoreCaseHashtable columnAtt in columnEles)
                {
                    // Unlike in the query and store sources, a lookup column without a name is
                    // skipped rather than reported.
                    string colName = columnAtt.GetString("name");
                    if (string.IsNullOrEmpty(colName))
                    {
                        continue;
                    }
                    DataColumn colInfo = lookupTable.Columns.Add(colName);
                    string isPrimaryKey = columnAtt.GetString("isPrimaryKey");
                    // Only "true", in any letter case, marks a key column; several flagged columns
                    // make a composite key.
                    if ("true".Equals(isPrimaryKey, StringComparison.CurrentCultureIgnoreCase))
                    {
                        primaryKeys.Add(colInfo);
                    }
                    // With throwOnError false, Type.GetType returns null for an unknown type name
                    // instead of throwing. String columns are limited to 512 characters.
                    colInfo.DataType = Type.GetType(columnAtt["dataType"].ToString(), false);
                    colInfo.ReadOnly = false;
                    if (colInfo.DataType == typeof(String))
                    {
                        colInfo.MaxLength = 512;
                    }
                }
                lookupTable.PrimaryKey = primaryKeys.ToArray();
                // Both the info and the table go under the lookup's name, which is the key the
                // editor page's refSource uses to find the table.
                IgnoreCaseHashtable lookupSettings = (IgnoreCaseHashtable)setting.GetValueByPath("dataSource.lookupSource");
                IgnoreCaseHashtable lookupSourceCols = (IgnoreCaseHashtable)lookupSettings["columnInfo"];
                lookupSourceCols.Add(lookupAtt.GetString("name"), lookupAtt);
                IgnoreCaseHashtable lookupSourceTables = (IgnoreCaseHashtable)lookupSettings["lookupTable"];
                lookupSourceTables.Add(lookupAtt.GetString("name"), lookupTable);
            }
            OnInitLookupSourceSetting(domainNumber, funcKey, setting, cnfDoc);
        }
        /// <summary>
        /// 初始化完lookupSource之后。
        /// </summary>
        protected virtual void OnInitLookupSourceSetting(string domainNumber, string funcKey, IgnoreCaseHashtable setting, XmlContainer cnfDoc)
        {
        }

        /// <summary>
        /// 初始化selectSource
        /// </summary>
        private void InitSelectSourceSetting(string domainNumber, string funcKey, IgnoreCaseHashtable setting, XmlContainer cnfDoc)
        {
            // selectSource is optional as well; the dictionary filled here is the one created in
            // GetFunctionSetting.
            XmlNodeList selectSources = cnfDoc.OnlyGetSelectNodes("serialNumberLabel/dataSource/selectSource");
            var settingSelectSources = setting.GetValueByPath<IgnoreCaseDictionary<IgnoreCaseHashtable>>("dataSource.selectSource");
            foreach (XmlElement selectSource in selectSources)
            {
                IgnoreCaseHashtable xmlSelectSource = Global.ConvertXmlNodeToHashtable(selectSource);
                string name = xmlSelectSource.GetString("name");
                // Each select source needs a name, and the name must be unique among select
                // sources.
                if (string.IsNullOrEmpty(name))
                {
                    throw new SelvirioException("selectSource 没有指定 name 属性");
                }
                if (settingSelectSources.ContainsKey(name))
                {
                    throw new SelvirioException("selectSource 实例名重复 " + name);
                }
                // A missing dataType defaults to the full name of String, "System.String"; a name
                // that cannot be resolved stops the build.
                string sourceDataType = xmlSelectSource.GetString("dataType");
                if (string.IsNullOrEmpty(sourceDataType))
                {
                    sourceDataType = typeof(String).ToString();
                }
                Type sourceType = Type.GetType(sourceDataType, false);
                if (sourceType == null)
                {
                    throw new SelvirioException("无法识别selectSource " + sourceDataType + " 数据类型");
                }
                // dataType is stored as the name text, not as the resolved Type.
                IgnoreCaseHashtable settingSelectSource = new IgnoreCaseHashtable {
                    {"dataType",sourceDataType}
                };
                // Each select source must have at least one option.
                XmlNodeList selectOptions = selectSource.SelectNodes("option");
                if (selectOptions == null || selectOptions.Count == 0)
                {
                    throw new SelvirioException("selectSource[" + name + "]没指定option子项");
                }
                List<IgnoreCaseHashtable> optionSets = new List<IgnoreCaseHashtable>();
                foreach (XmlElement selectOption in selectOptions)
                {
                    IgnoreCaseHashtable xmlSelectOption = Global.ConvertXmlNodeToHashtable(selectOption);
                    string dbValue = xmlSelectOption.GetString("value");
                    // The converted value is thrown away; the call only checks that each option
                    // value fits the declared type. With dataType System.Int32, "3" passes and
                    // "three" fails with an error naming the source and the value.
                    try
                    {
                        Convert.ChangeType(dbValue, sourceType);
                    }
                    catch (Exception)
                    {
                        throw new SelvirioException("selectSource[" + name + "] -> option -> value:" + dbValue + ",转换无效");
                    }
                    // Options are stored as converted from the XML, so their values stay as text.
                    optionSets.Add(xmlSelectOption);
                }
                settingSelectSource["options"] = optionSets;
                settingSelectSources.Add(name, settingSelectSource);
            }
            OnInitSelectSourceSetting(domainNumber, funcKey, setting, cnfDoc);
        }
        /// <summary>
        /// 初始化完selectSource之后。
        /// </summary>
        protected virtual void OnInitSelectSourceSetting(string domainNumber, string funcKey, IgnoreCaseHashtable setting, XmlContainer cnfDoc)
        {
        }

        /// <summary>
        /// 初始化Query网格配置
        /// </summary>
        private void InitQueryGridSetting(string domainNumber, string funcKey, IgnoreCaseHashtable setting, XmlContainer cnfDoc)
        {
            // The query grid is required, and each of its columns must reference an existing
            // querySource column.
            XmlNode queryGrid = cnfDoc.GetSelectSingleNode("serialNumberLabel/uiLayout/queryGrid");
            if (queryGrid == null)
            {
                throw new SelvirioException("找不到查询网格配置");
            }
            XmlNodeList queryGridColumns = queryGrid.SelectNodes("column");
            if (queryGridColumns == null)
            {
                throw new SelvirioException("查询网格配置不能为空");
            }
            IgnoreCaseHashtable settingQueryGrid = (IgnoreCaseHashtable)((IgnoreCaseHashtable)setting["uiLayout"])["queryGrid"];
            foreach (XmlNode queryColumn in queryGridColumns)
            {
                // refColumn must be present, and its value must be a name registered in
                // querySource columnInfo by InitQuerySourceSetting; otherwise the lookup yields
                // null and the build stops.
                if (cnfDoc.GetAttribute(queryColumn, "refColumn") == null)
                {
                    throw new SelvirioException("配置queryGrid的column时，refColumn属性必须填写");
                }
                string sourceColumn = cnfDoc.GetAttribute(queryColumn, "refColumn").Value;//这里的column码栏位名称
                IgnoreCaseHashtable queryColumnInfo = (IgnoreCaseHashtable)((IgnoreCaseHashtable)setting.GetValueByPath("dataSource.querySource.columnInfo"))[sourceColumn];
                if (queryColumnInfo == null)
                {
                    throw new SelvirioException("queryGrid找不到引用列：{0}", sourceColumn);
                }
                // The field name comes from the query column info, so the key uses the configured
                // spelling of the source column rather than the refColumn text.
                String printColumnName = queryColumnInfo["name"].ToString();//打印栏位名称
                // Referencing the same source column twice is an error.
                if (settingQueryGrid.ContainsKey(printColumnName))
                {
                    throw new SelvirioException("queryGrid重复引用列：{0}", printColumnName);
                }
                // Caption and dataType come from the source column, keeping the grid consistent
                // with the query table; isPrimaryKey falls back to false when the info lacks it.
                IgnoreCaseHashtable colInfo = new IgnoreCaseHashtable {
                    {"field",printColumnName},
                    {"caption",queryColumnInfo["caption"]},
                    {"dataType",queryColumnInfo["dataType"]},
                    {"isPrimaryKey",queryColumnInfo.ContainsKey("isPrimaryKey") ? queryColumnInfo["isPrimaryKey"] : false }
                };
                // Each optional key is added only when its attribute is non-empty. A missing
                // attribute leaves the key absent rather than false, and any text other than
                // "true" stores false.
                if (!string.IsNullOrEmpty(cnfDoc.GetAttribute(queryColumn, "displayFormat").Value))
                {
                    colInfo.Add("displayFormat", cnfDoc.GetAttribute(queryColumn, "displayFormat").Value);//显示格式
                }
                if (!string.IsNullOrEmpty(cnfDoc.GetAttribute(queryColumn, "displaySource").Value))
                {
                    colInfo.Add("displaySource", cnfDoc.GetAttribute(queryColumn, "displaySource").Value);//选择列表
                }
                if (!string.IsNullOrEmpty(cnfDoc.GetAttribute(queryColumn, "isQueryFilter").Value))
                {
                    Boolean isQueryFilter = string.Equals(cnfDoc.GetAttribute(queryColumn, "isQueryFilter").Value, "true", StringComparison.InvariantCultureIgnoreCase);
                    colInfo.Add("isQueryFilter", isQueryFilter);
                }
                if (!string.IsNullOrEmpty(cnfDoc.GetAttribute(queryColumn, "isNumerator").Value))
                {
                    Boolean isQueryFilter = string.Equals(cnfDoc.GetAttribute(queryColumn, "isNumerator").Value, "true", StringComparison.InvariantCultureIgnoreCase);
                    colInfo.Add("isNumerator", isQueryFilter);
                }
                if (!string.IsNullOrEmpty(cnfDoc.GetAttribute(queryColumn, "isDenominator").Value))
                {
                    Boolean isQueryFilter = string.Equals(cnfDoc.GetAttribute(queryColumn, "isDenominator").Value, "true", StringComparison.InvariantCultureIgnoreCase);
                    colInfo.Add("isDenominator", isQueryFilter);
                }
                // The grid's keys are the source column names that passed the duplicate check
                // above.
                settingQueryGrid.Add(printColumnName, colInfo);
            }
            // The share fields are always appended after the configured columns and marked as
            // query filters, with dataType as a full type name such as System.String. Because they
            // are set through the indexer, they replace any configured entry of the same name.
            settingQueryGrid["__ShareDomainNumber__"] = new IgnoreCaseHashtable {
                {"field","__ShareDomainNumber__"},
                {"caption",Global.GetLangAtServer("__ShareDomainNumber__")},
                {"dataType",typeof(String).FullName},
                {"isQueryFilter",true}
            };
            settingQueryGrid["__ShareDomainName__"] = new IgnoreCaseHashtable {
                {"field","__ShareDomainName__"},
                {"caption",Global.GetLangAtServer("__ShareDomainName__")},
                {"dataType",typeof(String).FullName},
                {"isQueryFilter",true}
            };
            // Share time is shown as year/month/day hour:minute.
            settingQueryGrid["__ShareTime__"] = new IgnoreCaseHashtable {
                {"field","__ShareTime__"},
                {"caption",Global.GetLangAtServer("__ShareTime__")},
                {"dataType",typeof(DateTime).FullName},
                {"displayFormat","yyyy/MM/dd HH:mm"},
                {"isQueryFilter",true}
            };
            // Runs after the fixed share fields are in place.
            OnInitQueryGridSetting(domainNumber, funcKey, setting, cnfDoc);
        }
        /// <summary>
        /// 初始化queryGrid之后，重写这个方法允许插手queryGrid的配置。
        /// </summary>
        protected virtual void OnInitQueryGridSetting(string domainNumber, string funcKey, IgnoreCaseHashtable setting, XmlContainer cnfDoc)
        {
        }

        /// <summary>
        /// 初始化Store网格配置
        /// </summary>
        private void IniStoreGridSetting(string domainNumber, string funcKey, IgnoreCaseHashtable setting, XmlContainer cnfDoc)
        {
            // The store grid requires each column to reference a storeSource column. It also
            // checks displaySource against selectSource, which is why select sources are built
            // earlier.
            XmlNode storeGrid = cnfDoc.GetSelectSingleNode("serialNumberLabel/uiLayout/storeGrid");
            if (storeGrid == null)
            {
                throw new SelvirioException("找不到储存网格配置");
            }
            XmlNodeList storeGridColumns = storeGrid.SelectNodes("column");
            if (storeGridColumns == null)
            {
                throw new SelvirioException("储存网格配置不能为空");
            }
            IgnoreCaseHashtable gridStore = (IgnoreCaseHashtable)((IgnoreCaseHashtable)setting["uiLayout"])["storeGrid"];
            // The select-source dictionary filled by InitSelectSourceSetting.
            var selectValue = setting.GetValueByPath<IgnoreCaseDictionary<IgnoreCaseHashtable>>("dataSource.selectSource");
            foreach (XmlNode column in storeGridColumns)
            {
                // As in the query grid, refColumn must exist and must name a storeSource column
                // registered by InitStoreSourceSetting, or the build stops.
                if (cnfDoc.GetAttribute(column, "refColumn") == null)
                {
                    throw new SelvirioException("配置stroeGrid的column时，refColumn属性必须填写");
                }
                string refColumnName = cnfDoc.GetAttribute(column, "refColumn").Value;
                IgnoreCaseHashtable columnInfo = (IgnoreCaseHashtable)((IgnoreCaseHashtable)setting.GetValueByPath("dataSource.storeSource.columnInfo"))[refColumnName];
                if (columnInfo == null)
                {
                    throw new SelvirioException("stroeGrid找不到引用列：{0}", refColumnName);
                }
                String colFieldName = columnInfo["name"].ToString();
                // Referencing the same store column twice is an error.
                if (gridStore.ContainsKey(colFieldName))
                {
                    throw new SelvirioException("storeGrid重复引用列：{0}", colFieldName);
                }
                IgnoreCaseHashtable colInfo = new IgnoreCaseHashtable {
                    {"field",colFieldName},
                    {"caption",columnInfo["caption"]},
                    {"dataType",columnInfo["dataType"]},
                };
                string displayFormat = cnfDoc.GetAttribute(column, "displayFormat").Value;//显示格式
                if (!string.IsNullOrEmpty(displayFormat))
                {
                    colInfo.Add("displayFormat", displayFormat);
                }
                string displayControl = cnfDoc.GetAttribute(column, "displayControl").Value;//显示控件
                if (!string.IsNullOrEmpty(displayControl))
                {
                    colInfo.Add("displayControl", displayControl);
                }
                String selectSource = cnfDoc.GetAttribute(column, "displaySource").Value;//选择列表
                // displaySource must name an existing select source; the error message includes
                // the column's XML to help locate it.
                if (!string.IsNullOrEmpty(selectSource))
                {
                    if (!selectValue.ContainsKey(selectSource))
                    {
                        throw new SelvirioException("ERR, StoreGrid 设置使用" + selectSource + "显示，但selectSource没包含该配置！\r\n" + column.OuterXml);
                    }
                    colInfo.Add("displaySource", selectSource);
                }
                // The Boolean is computed even when the attribute is missing but is stored only
                // when the attribute is non-empty: "TRUE" gives true, "yes" gives false.
                String isQueryFilter = cnfDoc.GetAttribute(column, "isQueryFilter").Value;
                Boolean isQueryFilterB = "true".Equals(isQueryFilter, StringComparison.CurrentCultureIgnoreCase);
                if (!string.IsNullOrEmpty(isQueryFilter))
                {
                    colInfo.Add("isQueryFilter", isQueryFilterB);
                }
                // Carries the store column's link into the grid entry, refColumn first, matching
                // the choice made in InitStoreSourceSetting.
                if (columnInfo.ContainsKey("refColumn"))
                {
                    colInfo.Add("refColumn", columnInfo["refColumn"]);
                }
                else if (columnInfo.ContainsKey("sourceColumn"))
                {
                    colInfo.Add("sourceColumn", columnInfo["sourceColumn"]);
                }
                gridStore.Add(colFieldName, colInfo);
            }
            // Fixed system fields are always appended after the configured ones and replace any
            // configured entry of the same name; creation time and last print time use the same
            // display format.
            gridStore["__LabelFolderNumber__"] = new IgnoreCaseHashtable {
                {"field","__LabelFolderNumber__"},
                {"caption",Global.GetLangAtServer("__LabelFolderNumber__")},
                {"dataType",typeof(string).FullName},
                {"isQueryFilter",true}
            };
            gridStore["__CreateDomainNumber__"] = new IgnoreCaseHashtable {
                {"field","__CreateDomainNumber__"},
                {"caption",Global.GetLangAtServer("__CreateDomainNumber__")},
                {"dataType",typeof(String).FullName},
                {"isQueryFilter",true}
            };
            gridStore["__CreateDomainName__"] = new IgnoreCaseHashtable {
                {"field","__CreateDomainName__"},
                {"caption",Global.GetLangAtServer("__CreateDomainName__")},
                {"dataType",typeof(String).FullName},
                {"isQueryFilter",true}
            };

            gridStore["__CreateTime__"] = new IgnoreCaseHashtable {
                {"field","__CreateTime__"},
                {"caption",Global.GetLangAtServer("__CreateTime__")},
                {"dataType",typeof(DateTime).FullName},
                {"displayFormat","yyyy/MM/dd HH:mm"},
                {"isQueryFilter",true}
            };
            // The print count is the only fixed field not marked as a query filter, and the
            // last-print captions are literal text rather than server language lookups.
            gridStore["__lastPrintCount__"] = new IgnoreCaseHashtable {
                {"field","__lastPrintCount__"},
                {"caption","打印次数"},
                {"dataType",typeof(int).FullName},
            };
            gridStore["__lastPrintDomainName__"] = new IgnoreCaseHashtable {
                {"field","__lastPrintDomainName__"},
                {"caption","最后打印企业"},
                {"dataType",typeof(string).FullName},
                {"isQueryFilter",true}
            };
            gridStore["__lastPrintUser__"] = new IgnoreCaseHashtable {
                {"field","__lastPrintUser__"},
                {"caption","最后打印用户"},
                {"dataType",typeof(string).FullName},
                {"isQueryFilter",true}
            };
            gridStore["__lastPrintTime__"] = new IgnoreCaseHashtable {
                {"field","__lastPrintTime__"},
                {"caption","最后打印时间"},
                {"dataType",typeof(DateTime).FullName},
                {"displayFormat","yyyy/MM/dd HH:mm"},
                {"isQueryFilter",true}
            };
            // Runs after all fixed fields are present.
            OnIniStoreGridSetting(domainNumber, funcKey, setting, cnfDoc);
        }
        /// <summary>
        /// 初始化完storeGrid之后。
        /// </summary>
        protected virtual void OnIniStoreGridSetting(string domainNumber, string funcKey, IgnoreCaseHashtable setting, XmlContainer cnfDoc)
        {
        }

        /// <summary>
        /// 初始化编辑页配置
        /// </summary>
        private void IniEditorPageSetting(string domainNumber, string funcKey, IgnoreCaseHashtable setting, XmlContainer cnfDoc)
        {
            // The editor page reads editor elements rather than column elements, and each one must
            // reference a storeSource column.
            XmlNode editorPage = cnfDoc.GetSelectSingleNode("serialNumberLabel/uiLayout/editorPage");
            if (editorPage == null)
            {
                throw new SelvirioException("找不到编辑页配置");
            }
            XmlNodeList editorPageEditors = editorPage.SelectNodes("editor");
            if (editorPageEditors == null)
            {
                throw new SelvirioException("编辑页配置不能为空");
            }
            IgnoreCaseHashtable settingEditorPage = setting.GetValueByPath<IgnoreCaseHashtable>("uiLayout.editorPage");
            foreach (XmlNode editor in editorPageEditors)
            {
                if (cnfDoc.GetAttribute(editor, "refColumn") == null)
                {
                    throw new SelvirioException("编辑页的column.refColumn属性必须填写");
                }
                string refColumnName = cnfDoc.GetAttribute(editor, "refColumn").Value;
                // The lookup is in storeSource columnInfo, so an editor can only reference store
                // columns; a missing or repeated reference stops the build.
                IgnoreCaseHashtable columnInfo = (IgnoreCaseHashtable)((IgnoreCaseHashtable)setting.GetValueByPath("dataSource.storeSource.columnInfo"))[refColumnName];
                if (columnInfo == null)
                {
                    throw new SelvirioException("编辑页找不到引用列：{0}", refColumnName);
                }
                String colFieldName = columnInfo["name"].ToString();
                if (settingEditorPage.ContainsKey(colFieldName))
                {
                    throw new SelvirioException("编辑页重复引用列：{0}", colFieldName);
                }
                // Caption and dataType come from the store column, keeping the editor consistent
                // with the store table.
                IgnoreCaseHashtable colInfo = new IgnoreCaseHashtable {
                    {"field",colFieldName},
                    {"caption",columnInfo["caption"]},
                    {"dataType",columnInfo["dataType"]},
                };
                string displayFormat = cnfDoc.GetAttribute(editor, "displayFormat").Value;//显示格式
                if (!string.IsNullOrEmpty(displayFormat))
                {
                    colInfo.Add("displayFormat", displayFormat);
                }
                // This default is kept as text for the editor and is separate from the DataColumn
                // default set in InitStoreSourceSetting.
                string defaultValue = cnfDoc.GetAttribute(editor, "defaultValue").Value;//默认值
                if (!string.IsNullOrEmpty(defaultValue))
                {
                    colInfo.Add("defaultValue", defaultValue);
                }
                string editorType = cnfDoc.GetAttribute(editor, "editor").Value;//编辑器类型
                // An empty editor attribute falls back to a fixed text-editor type name, so every
                // entry has an editor key.
                colInfo.Add("editor", !string.IsNullOrEmpty(editorType) ? editorType : "DevExpress.XtraEditors.TextEdit,DevExpress.XtraEditors");
                // isNotNull is stored only when given, while isReadonly and isRaiseRectify are
                // always stored, as false when missing.
                if (!string.IsNullOrEmpty(cnfDoc.GetAttribute(editor, "isNotNull").Value))
                {
                    Boolean isNotNull = string.Equals(cnfDoc.GetAttribute(editor, "isNotNull").Value, "true", StringComparison.InvariantCultureIgnoreCase);
                    colInfo.Add("isNotNull", isNotNull);
                }
                Boolean isReadonly = string.Equals(cnfDoc.GetAttribute(editor, "isReadonly").Value, "true", StringComparison.InvariantCultureIgnoreCase);//是否只读
                colInfo["isReadonly"] = isReadonly;
                Boolean isRaiseRectify = string.Equals(cnfDoc.GetAttribute(editor, "isRaiseRectify").Value, "true", StringComparison.InvariantCultureIgnoreCase);//是否启用修正事件
                colInfo["isRaiseRectify"] = isRaiseRectify;
                // A store column linked to a query column (refColumn) is read-only; keys ignore
                // case, so this overwrites the isReadonly value set above.
                if (columnInfo.ContainsKey("refColumn"))
                {
                    colInfo["isReadOnly"] = true;//是否只读
                }
                // Only the first lookup child is used. Its refSource must name a lookupSource,
                // whose DataTable is attached under lookupSource, and its item children become the
                // item list.
                var lookups = cnfDoc.OnlyGetSelectNodesByNode(editor, "lookup");
                if (lookups != null && lookups.Count > 0)
                {
                    IgnoreCaseHashtable lookup = Global.ConvertXmlNodeToHashtable((XmlElement)lookups[0]);
                    lookup.Add("lookupSource", setting.GetValueByPath<IgnoreCaseHashtable>("dataSource.lookupSource.lookupTable")[lookup.GetString("refSource")]);
                    lookup.Add("item", Global.ConvertXmlNodesToHashtable((XmlElement)lookups[0], "item"));
                    colInfo.Add("lookup", lookup);
                }
                // Likewise, only the first select child is kept, as converted from the XML.
                var selects = cnfDoc.OnlyGetSelectNodesByNode(editor, "select");
                if (selects != null && selects.Count > 0)
                {
                    IgnoreCaseHashtable select = Global.ConvertXmlNodeToHashtable((XmlElement)selects[0]);
                    colInfo.Add("select", select);
                }
                settingEditorPage.Add(colFieldName, colInfo);
            }
            // Runs after every editor has been registered.
            OnIniEditorPageSetting(domainNumber, funcKey, setting, cnfDoc);
        }
        /// <summary>
        /// 初始化编辑页配置
        /// </summary>
        protected virtual void OnIniEditorPageSetting(string domainNumber, string funcKey, IgnoreCaseHashtable setting, XmlContainer cnfDoc)
        {
        }

        /// <summary>
        /// Log4net记录器实例
        /// </summary>
        protected ILog Logger
        {
            // Fetched on each access for the runtime type, so log entries carry the subclass name;
            // log4net hands back the same logger for the same type.
            get { return log4net.LogManager.GetLogger(this.GetType()); }
        }
        /// <summary>
        /// 取得当前登录用户的通行证对象
        /// </summary>
        protected Passport CurrPassport
        {
            get
            {
                // Read from the global instance on every access; a null entry gives null here, and
                // using its members then throws.
                return (Passport)Global.Instance["Passport"];
            }
        }

        /// <summary>
        /// 返回数据库操作器的单例服务器实例对象
        /// </summary>
        protected ISingleDbAccess DbInstance
        {
            get
            {
                // Resolved from the Unity container by the registration name "ServerObj" on each
                // access; resolution throws when nothing is registered under that name.
                return Global.Instance.Container.Resolve<ISingleDbAccess>("ServerObj");
            }
        }

        #region Implement IMakingLabelController
        /// <summary>
        /// 获取当前功能的标签制作规则
        /// </summary>
        public IgnoreCaseHashtable GetLabelRule(string domainNumber, string funcKey)
        {
            // Like most methods below, this resolves the store provider anew on each call and
            // forwards the arguments unchanged.
            return GetStoreDataProvider(domainNumber, funcKey).GetLabelRule(domainNumber, funcKey);
        }
        /// <summary>
        /// 取得查询结果表，根据条件的不同可能返回的行记录数不同
        /// </summary>
        public DataTable GetQueryTable(string domainNumber, string funcKey
            , IgnoreCaseHashtable queryParams, int limitRecordCount)
        {
            // The provider receives newQueryParams, a separate instance filled from queryParams,
            // so keys it adds do not land in the caller's table.
            IQueryDataProvider dataProvider = GetQueryDataProvider(domainNumber, funcKey);
            IgnoreCaseHashtable newQueryParams = new IgnoreCaseHashtable();
            newQueryParams.CopyFrom(queryParams);
            return dataProvider.GetQueryTable(domainNumber, funcKey, newQueryParams, limitRecordCount);
        }
        /// <summary>
        /// 执行Lookup查询
        /// </summary>
        public DataTable GetQueryLookup(string domainNumber, string funcKey
            , string lookupInstanceName, string keyword, IgnoreCaseHashtable currRecord, int limitRecordCount)
        {
            // The lookup instance name, keyword and current record go to the query provider
            // unchanged.
            return GetQueryDataProvider(domainNumber, funcKey)
                .GetQueryLookup(domainNumber, funcKey, lookupInstanceName, keyword, currRecord, limitRecordCount);
        }

        /// <summary>
        /// 获取可打印的标签数量
        /// </summary>
        public Int64 GetLabelRecordCount(string domainNumber, string funcKey, IgnoreCaseHashtable queryParams)
        {
            IStoreDataProvider storeProvider = GetStoreDataProvider(domainNumber, funcKey);
            // currDomainNumber limits the count to the caller's own labels when it differs from the requested domain.
            string currDomainNumber = CurrPassport.Properties.GetString("DomainNumber");
            // Keys set next go into this new instance, leaving the caller's queryParams as passed.
            IgnoreCaseHashtable newQueryParams = new IgnoreCaseHashtable();
            newQueryParams.CopyFrom(queryParams);
            // Example: a user signed in to domain "A" who asks about "B" gets a count filtered to
            // __CreateDomainNumber__ = "A". Asking about "A" adds no filter, and any
            // caller-supplied value stays. The comparison is ordinal and case-sensitive.
            if (!currDomainNumber.Equals(domainNumber))
            {
                newQueryParams["__CreateDomainNumber__"] = currDomainNumber;
            }
            return storeProvider.GetLabelRecordCount(domainNumber, funcKey, newQueryParams);
        }
        /// <summary>
        /// 修正行记录
        /// </summary>
        public virtual IgnoreCaseHashtable RectifyLabelRecord(string domainNumber, string funcKey, string raiseColumnName
            , IgnoreCaseHashtable record)
        {
            // The base returns the record unchanged; a subclass can override this to adjust the
            // record based on raiseColumnName.
            return record;
        }
        /// <summary>
        /// 取得可打印的标签集合
        /// </summary>
        public DataTable GetLabelTable(string domainNumber, string funcKey, IgnoreCaseHashtable queryParams, int limitCount)
        {
            // The full setting is rebuilt only to obtain the store table schema, which is passed
            // to the provider together with the query.
            DataTable storeSourceTable = GetFunctionSetting(domainNumber, funcKey)
                .GetValueByPath<DataTable>("dataSource.storeSource.storeTable");
            IStoreDataProvider storeProvider = GetStoreDataProvider(domainNumber, funcKey);
            string currDomainNumber = CurrPassport.Properties.GetString("DomainNumber");
            IgnoreCaseHashtable newQueryParams = new IgnoreCaseHashtable();
            newQueryParams.CopyFrom(queryParams);
            //ShareDomainNumber
            if (!currDomainNumber.Equals(domainNumber))
            {
                newQueryParams["__CreateDomainNumber__"] = currDomainNumber;
            }
            return storeProvider.GetLabelTable(domainNumber, funcKey, storeSourceTable, newQueryParams, limitCount);
        }

        /// <summary>
        /// 保存行集
        /// </summary>
        public DataTable SaveLabelTable(string domainNumber, string funcKey, DataTable records)
        {
            // The records go straight to the provider, and its returned table is handed back.
            return GetStoreDataProvider(domainNumber, funcKey).SaveLabelTable(domainNumber, funcKey, records);
        }
        /// <summary>
        /// 报告打印结果
        /// </summary>
        public void ReportPrintState(string domainNumber, string funcKey, string printDomainNumber, string printDomainName, string printUser, string printLoginMail, IList<Guid> recordKeys)
        {
            // recordKeys are Guid values, the same type as the store table's __ROWID__ key.
            GetStoreDataProvider(domainNumber, funcKey).ReportPrintState(domainNumber, funcKey, printDomainNumber, printDomainName, printUser, printLoginMail, recordKeys);
        }
        /// <summary>
        /// 作废标签（让标签失效）
        /// </summary>
        public void BlankOutLabels(string domainNumber, string funcKey, string[] labelBarcodes)
        {
            // Rebuilds the setting so that the store schema can be passed along with the barcodes.
            DataTable storeSourceTable = GetFunctionSetting(domainNumber, funcKey)
                .GetValueByPath<DataTable>("dataSource.storeSource.storeTable");
            GetStoreDataProvider(domainNumber, funcKey).BlankOutLabels(domainNumber, funcKey, storeSourceTable, labelBarcodes);
        }
        /// <summary>
        /// 创建标签容器
        /// </summary>
        public virtual String CreateLabelFolder(string domainNumber, string funcKey, IgnoreCaseHashtable folderPropery)
        {
            // Virtual, so a subclass can replace folder creation; the provider's returned string
            // is passed back.
            return GetStoreDataProvider(domainNumber, funcKey).CreateLabelFolder(domainNumber, funcKey, folderPropery);
        }
        /// <summary>
        /// 修改标签容器
        /// </summary>
        public virtual void ModiflyLabelFolder(string domainNumber, string funcKey, string folderNumber, IgnoreCaseHashtable folderPropery)
        {
            GetStoreDataProvider(domainNumber, funcKey).ModiflyLabelFolder(domainNumber, funcKey, folderNumber, folderPropery);
        }
        /// <summary>
        /// 添加到标签容器
        /// </summary>
        public virtual void AddLabelToFolder(string domainNumber, string funcKey, String labelFolderNumber, IList<String> labelBarcodes)
        {
            GetStoreDataProvider(domainNumber, funcKey).AddLabelToFolder(domainNumber, funcKey, labelFolderNumber, labelBarcodes);
        }
        /// <summary>
        /// 从标签容器中移除
        /// </summary>
        public virtual void RemoveLabelForFolder(string domainNumber, string funcKey, String labelFolderNumber, IList<String> labelBarcodes)
        {
            GetStoreDataProvider(domainNumber, funcKey).RemoveLabelForFolder(domainNumber, funcKey, labelFolderNumber, labelBarcodes);
        }

        /// <summary>
        /// 查询标签容器
        /// </summary>
        public virtual DataTable GetLabelFolders(string domainNumber, string funcKey, IgnoreCaseHashtable queryParams)
        {
            return GetStoreDataProvider(domainNumber, funcKey).GetLabelFolders(domainNumber, funcKey, queryParams);
        }
        /// <summary>
        /// 加载标签容器详细信息
        /// </summary>
        public virtual DataTable GetLabelFolderDetails(string domainNumber, string funcKey, string labelFolderNumber)
        {
            return GetStoreDataProvider(domainNumber, funcKey).GetLabelFolderDetails(domainNumber, funcKey, labelFolderNumber);
        }
        /// <summary>
        /// 审核标签容器
        /// </summary>
        public virtual void AuditLabelFolder(string domainNumber, string funcKey, String labelFolderNumber)
        {
            GetStoreDataProvider(domainNumber, funcKey).AuditLabelFolder(domainNumber, funcKey, labelFolderNumber);
        }
        /// <summary>
        /// 反审核标签容器
        /// </summary>
        public void UnauditLabelFolder(string domainNumber, string funcKey, String labelFolderNumber)
        {
            // Unlike the other folder operations, this one is not virtual, so subclasses cannot
            // override it.
            GetStoreDataProvider(domainNumber, funcKey).UnauditLabelFolder(domainNumber, funcKey, labelFolderNumber);
        }
        /// <summary>
        /// 作废标签容器
        /// </summary>
        public virtual void InvalidLabelFolder(string domainNumber, string funcKey, String labelFolderNumber)
        {
            GetStoreDataProvider(domainNumber, funcKey).InvalidLabelFolder(domainNumber, funcKey, labelFolderNumber);
        }

        #endregion
    }
}
