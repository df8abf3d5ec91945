/*
 * Describes a warehouse stock query: the intermediate Source to query, which buffer column feeds
 * which source Column, the result columns to list, and a fixed WhereBase restriction.
 */
using System;
using System.Collections.Generic;
using Furious.Common;
using Selvirio.Business.Metadata;

namespace Selvirio.Business.Terminals
{
    /// <summary>
    /// 仓库库存查询设置
    /// </summary>
    [Serializable]
    public class StoreQuerySetting : IDataExchange<StoreQuerySetting>
    {
        /// <summary>
        /// Keyed by the BufferColumn object itself, so lookups use whatever equality BufferColumn
        /// defines, by reference unless it overrides Equals. Each buffer column maps to one Column
        /// only.
        /// </summary>
        private readonly Dictionary<BufferColumn, Column> queryMappings = new Dictionary<BufferColumn, Column>();
        /// <summary>
        /// Readonly and exposed only through getters, so both collections are filled in place and
        /// are never null.
        /// </summary>
        private readonly List<Column> listViewColumns = new List<Column>();

        #region Public Properties

        /// <summary>
        /// 查询中间表
        /// </summary>
        public Source QuerySource { get; set; }

        /// <summary>
        /// 查询内容
        /// </summary>
        /// <remarks>
        /// BufferColumn:isUserInput:true 查询输入
        /// BufferColumn:isUserInput:false 与查询结果、仓库结合查询
        /// </remarks>
        public Dictionary<BufferColumn, Column> QueryMappings
        {
            get { return queryMappings; }
        }

        /// <summary>
        /// 查询显示列
        /// </summary>
        public List<Column> ListViewColumns
        {
            get { return listViewColumns; }
        }

        /// <summary>
        /// 查询限制条件
        /// </summary>
        public string WhereBase { get; set; }
        #endregion


        #region IDataExchange<StoreQuerySetting> 成员

        public void Export(DataExchangeDocument xmlDoc, System.Xml.XmlNode exportNode)
        {
            throw new System.NotSupportedException();
        }

        public StoreQuerySetting Import(DataExchangeDocument xmlDoc, System.Xml.XmlNode importNode)
        {
            throw new System.NotSupportedException();
        }

        #endregion
    }
}
