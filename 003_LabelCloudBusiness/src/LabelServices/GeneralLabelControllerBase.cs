/*
 * Turns a function's XML configuration into a nested settings table and hands query execution to a
 * provider. GetFunctionSetting builds an empty skeleton, gets the XML from the subclass, then
 * fills the query source, then the query grid, then lets the subclass extend it. The order matters
 * because each grid column resolves its refColumn against the columnInfo entries written by the
 * query source step. Subclasses supply the configuration document and the query provider, and may
 * hook in after each step.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Xml;
using System.Data;

using LabelCloud.Business.DataServices;
using Selvirio.Business;
using Selvirio.Common;
using Selvirio.Data;

namespace LabelCloud.Business.LabelServices
{
    /// <summary>
    /// Subclasses must supply the configuration document and query provider; the virtual hooks are
    /// optional.
    /// </summary>
    public abstract class GeneralLabelControllerBase : IGeneralLabelController
    {
        #region Abstract & Virtual Methods

        /// <summary>
        /// GetFunctionSetting wraps the returned document in an XmlContainer for the init steps,
        /// but passes the raw document to ExtendFunctionalSetting.
        /// </summary>
        protected abstract XmlDocument GetFunctionConfigDoc(string domainNumber, string funcNumber);

        /// <summary>
        /// GetQueryTable asks for a provider on every call and passes the whole query to it.
        /// </summary>
        protected abstract IQueryDataProvider GetQueryDataProvider(string domainNumber, string funcKey);

        #endregion

        #region Protected Methods

        /// <summary>
        /// For every querySource/column element, adds a typed column to queryTable and a settings
        /// entry keyed by the column name to columnInfo. It throws when querySource is missing or a
        /// name is empty or repeated. With zero column elements only the three internal columns are
        /// added and there is no primary key.
        /// </summary>
        private void InitQuerySourceSetting(string domainNumber, string funcKey, IgnoreCaseHashtable setting, XmlContainer cnfDoc)
        {
            var querySource = cnfDoc.GetSelectSingleNode("generalLabel/dataSource/querySource");
            if (querySource == null)
            {
                throw new SelvirioException("generalLabel/dataSource/querySource");
            }
            // These casts rely on the skeleton created in GetFunctionSetting; any other setting
            // table lacking these paths fails here.
            var settingNode = (IgnoreCaseHashtable)setting.GetValueByPath("dataSource.querySource");

            var settingColumns = (IgnoreCaseHashtable)settingNode["columnInfo"];
            var queryTable = (DataTable)settingNode["queryTable"];

            var columnList = querySource.SelectNodes("column");
            if (columnList == null)
            {
                throw new SelvirioException("generalLabel/dataSource/querySource/column");
            }

            var primarykeys = new List<DataColumn>();

            foreach (XmlElement column in columnList)
            {
                // XmlElement.GetAttribute returns an empty string for a missing attribute, so an
                // absent flag means false; "TRUE" also counts as true.
                var isPrimaryKey = column.GetAttribute("isPrimaryKey").Equals("true", StringComparison.InvariantCultureIgnoreCase);
                var isNotNull = column.GetAttribute("isNotNull").Equals("true", StringComparison.InvariantCultureIgnoreCase);
                var columnName = column.GetAttribute("name");
                if (string.IsNullOrEmpty(columnName))
                {
                    throw new SelvirioException("QuerySource配置出错：字段名不能为空");
                }
                if (queryTable.Columns.Contains(columnName))
                {
                    throw new SelvirioException("QuerySource配置出错：{0} 字段名重复", columnName);
                }

                // All the element's own values are gathered so the merge below can carry extra
                // attributes into the column entry.
                var otherSetting = Global.ConvertXmlNodeToHashtable(column, false);
                #region 加载默认的参数设置

                // The caption comes from the attribute whose name is the current language code, so
                // each language needs its own attribute.
                var baseSetting = new IgnoreCaseHashtable()
                {
                    {"name", columnName},
                    {"caption",  cnfDoc.GetAttribute(column,Global.CurrentLangCode).Value},
                    {"dataType",  cnfDoc.GetAttribute(column,"dataType").Value},
                    {"isPrimaryKey",  isPrimaryKey},
                    {"isNotNull",  isNotNull}
                };
                // Computed keys win: isPrimaryKey keeps its bool value even if otherSetting also
                // carries that key, and only keys not set above are added.
                foreach (var kv in otherSetting)
                {
                    if (!baseSetting.ContainsKey(kv.Key))
                    {
                        baseSetting.Add(kv.Key, kv.Value);
                    }
                }

                #endregion

                var dc = queryTable.Columns.Add(columnName);
                dc.Caption = baseSetting["caption"].ToString();
                dc.ReadOnly = false;
                // The dataType text goes to Type.GetType, so it must be a name that call resolves,
                // such as System.Int32.
                dc.DataType = Type.GetType(baseSetting["dataType"].ToString());
                if (dc.DataType == typeof(string))
                {
                    // Every string column is capped at the shared maximum length constant.
                    dc.MaxLength = Constants.Val_StringValueMaxLength;
                }
                settingColumns.Add(columnName, baseSetting);
                if (isPrimaryKey)
                {
                    primarykeys.Add(dc);
                }
            }

            // The key is made of every column marked isPrimaryKey, in document order; if none are
            // marked the key is empty.
            queryTable.PrimaryKey = primarykeys.ToArray();
            // The internal columns are added after the key is set, so they never join it; _id is
            // capped at 64 characters.
            queryTable.AddColumn("_id", typeof(string), "").MaxLength = 64;
            queryTable.AddColumn("__ROWID__", typeof(Guid), "");
            queryTable.AddColumn("__asynKey__", typeof(string), "");

            // The hook runs once queryTable and columnInfo are complete.
            OnInitQuerySourceSetting(domainNumber, funcKey, setting, cnfDoc);
        }

        protected virtual void OnInitQuerySourceSetting(string domainNumber, string funcKey, IgnoreCaseHashtable setting, XmlContainer cnfDoc)
        {
        }

        /// <summary>
        /// Builds the queryGrid entries from uiLayout/queryGrid/column elements, each pointing at a
        /// query source column through refColumn. Entries are keyed by the referenced column's
        /// name, so two grid columns pointing at the same source column throw.
        /// </summary>
        private void InitQueryGridSetting(string domainNumber, string funcKey, IgnoreCaseHashtable setting, XmlContainer cnfDoc)
        {
            var queryGrid = cnfDoc.GetSelectSingleNode("generalLabel/uiLayout/queryGrid");
            if (queryGrid == null)
            {
                throw new SelvirioException("找不到查询网格配置");
            }
            var columnList = queryGrid.SelectNodes("column");
            if (columnList == null)
            {
                throw new SelvirioException("查询网格配置不能为空");
            }

            var settingColumns = (IgnoreCaseHashtable)((IgnoreCaseHashtable)setting["uiLayout"])["queryGrid"];
            foreach (XmlNode column in columnList)
            {
                if (cnfDoc.GetAttribute(column, "refColumn") == null)
                {
                    throw new SelvirioException("配置queryGrid的column时，refColumn属性必须填写");
                }
                var refColumn = cnfDoc.GetAttribute(column, "refColumn").Value;
                var queryColumn = (IgnoreCaseHashtable)((IgnoreCaseHashtable)setting.GetValueByPath("dataSource.querySource.columnInfo"))[refColumn];
                if (queryColumn == null)
                {
                    throw new SelvirioException("queryGrid找不到引用列：{0}", refColumn);
                }

                // The key comes from the columnInfo entry's own name, not the refColumn text.
                var columnName = queryColumn["name"].ToString();
                if (settingColumns.ContainsKey(columnName))
                {
                    throw new SelvirioException("queryGrid重复引用列：{0}", columnName);
                }

                // Caption and dataType are copied from the query source column, so the grid and
                // the query table stay consistent.
                var baseSetting = new IgnoreCaseHashtable() { 
                    {"field", columnName},
                    {"caption", queryColumn["caption"]},
                    {"dataType", queryColumn["dataType"]},
                    {"isPrimaryKey",  queryColumn.ContainsKey("isPrimaryKey")?queryColumn["isPrimaryKey"]:false}
                };

                // Optional settings are added only when the attribute is non-empty. An absent flag
                // leaves its key out; "false" or any other text stores false.
                if (!string.IsNullOrEmpty(cnfDoc.GetAttribute(column, "displayFormat").Value))
                {
                    baseSetting.Add("displayFormat", cnfDoc.GetAttribute(column, "displayFormat").Value);
                }

                if (!string.IsNullOrEmpty(cnfDoc.GetAttribute(column, "isQueryFilter").Value))
                {
                    var isQueryFilter = string.Equals(cnfDoc.GetAttribute(column, "isQueryFilter").Value, "true", StringComparison.InvariantCultureIgnoreCase);
                    baseSetting.Add("isQueryFilter", isQueryFilter);
                }

                if (!string.IsNullOrEmpty(cnfDoc.GetAttribute(column, "isNumerator").Value))
                {
                    var isQueryFilter = string.Equals(cnfDoc.GetAttribute(column, "isNumerator").Value, "true", StringComparison.InvariantCultureIgnoreCase);
                    baseSetting.Add("isNumerator", isQueryFilter);
                }

                if (!string.IsNullOrEmpty(cnfDoc.GetAttribute(column, "isDenominator").Value))
                {
                    var isDenominator = string.Equals(cnfDoc.GetAttribute(column, "isDenominator").Value, "true", StringComparison.InvariantCultureIgnoreCase);
                    baseSetting.Add("isDenominator", isDenominator);
                }

                settingColumns.Add(columnName, baseSetting);
            }

            #region 添加默认字段

            // The three share columns are set through the indexer after the configured ones, so a
            // configured grid column with the same key is overwritten rather than rejected. All
            // three act as query filters.
            settingColumns["__ShareDomainNumber__"] = new IgnoreCaseHashtable()
            {
                { "field", "__ShareDomainNumber__" },
                { "caption", Global.GetLangAtServer("__ShareDomainNumber__") },
                { "dataType", typeof(string).FullName },
                { "isQueryFilter", true}
            };

            settingColumns["__ShareDomainName__"] = new IgnoreCaseHashtable()
            {
                { "field", "__ShareDomainName__" },
                { "caption", Global.GetLangAtServer("__ShareDomainName__") },
                { "dataType", typeof(string).FullName },
                { "isQueryFilter", true}
            };

            settingColumns["__ShareTime__"] = new IgnoreCaseHashtable()
            {
                { "field", "__ShareTime__" },
                { "caption", Global.GetLangAtServer("__ShareTime__") },
                { "dataType", typeof(DateTime).FullName },
                { "displayFormat", "yyyy/MM/dd HH:mm" },
                { "isQueryFilter", true}
            };

            #endregion

            // This hook runs after the default share columns exist.
            OnInitQueryGridSetting(domainNumber, funcKey, setting, cnfDoc);
        }

        protected virtual void OnInitQueryGridSetting(string domainNumber, string funcKey, IgnoreCaseHashtable setting, XmlContainer cnfDoc)
        {
        }

        protected virtual void ExtendFunctionalSetting(string domainNumber, string funcNumber, XmlDocument cnfDoc, IgnoreCaseHashtable setting)
        { }

        #endregion

        #region IGeneralLabelController Members

        /// <summary>
        /// Each call builds a fresh setting table with no caching. Exceptions from the init steps
        /// reach the caller, and the partly filled table is discarded.
        /// </summary>
        public IgnoreCaseHashtable GetFunctionSetting(string domainNumber, string funcNumber)
        {
            var setting = new IgnoreCaseHashtable()
            {
                { "dataSource", new IgnoreCaseHashtable()
                    {
                        {"querySource", new IgnoreCaseHashtable()
                            {
                                { "columnInfo", new IgnoreCaseHashtable()},
                                { "queryTable", new DataTable() }
                            }
                        }
                    }
                },
                {"uiLayout", new IgnoreCaseHashtable()
                    {
                        { "queryGrid", new IgnoreCaseHashtable() }
                    }
                }
            }; 

            var cnfDoc = GetFunctionConfigDoc(domainNumber, funcNumber);
            var xmlCnf = new XmlContainer(cnfDoc);

            InitQuerySourceSetting(domainNumber, funcNumber, setting, xmlCnf);
            InitQueryGridSetting(domainNumber, funcNumber, setting, xmlCnf);
            ExtendFunctionalSetting(domainNumber, funcNumber, cnfDoc, setting);

            return setting;
        }

        /// <summary>
        /// limitRecordCount is passed to the provider unchanged.
        /// </summary>
        public DataTable GetQueryTable(string domainNumber, string funcNumber, IgnoreCaseHashtable queryParams, int limitRecordCount)
        {
            return GetQueryDataProvider(domainNumber, funcNumber).GetQueryTable(domainNumber, funcNumber, queryParams, limitRecordCount);
        }

        #endregion
    }
}
