/*
 * Gathers the settings for a supply-chain bill on a collection terminal: link behaviour, bill
 * type, scanning and split switches, a protect password, the stock query setting, the inheritance
 * QueryInfo, and lists of editors, buffer, summary and source-bill columns. The lists and
 * QueryInfo are readonly and exposed only by getters, so callers fill them in place.
 * GetBufferColumnDetailColumnName searches BufferColumns for the buffer column mapped to a given
 * detail column name. It keeps each answer in a cache that is left out of serialization.
 */
using System;
using System.Collections.Generic;
using Furious.Common;

namespace Selvirio.Business.Terminals
{
    /// <summary>
    ///     供应链单据设置类.
    /// </summary>
    [Serializable]
    public class ScmBillSetting : IDataExchange<ScmBillSetting>
    {
        private BillLink currentLink;
        private readonly List<EditorInfo> headerEditorInfos = new List<EditorInfo>();
        private readonly List<EditorInfo> recordEditorInfos = new List<EditorInfo>();
        private readonly List<BufferColumn> bufferColumns = new List<BufferColumn>();
        private readonly List<BufferColumn> bufferListViewColumns = new List<BufferColumn>();
        private readonly List<SummaryColumn> summaryColumns = new List<SummaryColumn>();
        private readonly List<ColumnInfo> sourceBillDetailColumns = new List<ColumnInfo>();
        private readonly List<ColumnInfo> sourceBillDetailViewColumns = new List<ColumnInfo>();

        /// <summary>
        /// NonSerialized, so after deserialization this cache is null until
        /// GetBufferColumnDetailColumnName creates it again.
        /// </summary>
        [NonSerialized] private IgnoreCaseDictionary<BufferColumn> detailColumnMappings = new IgnoreCaseDictionary<BufferColumn>();
        private readonly List<ColumnInfo> sourceBillListViewColumns = new List<ColumnInfo>();
        private readonly List<ColumnInfo> sourceBillSelectColumns = new List<ColumnInfo>();


        /// <summary>
        /// Created together with the setting and never replaced, so the QueryInfo property never
        /// returns null.
        /// </summary>
        private readonly QueryInfo queryInfo = new QueryInfo();

        /// <summary>
        /// Unlike the lists, this has no initializer and stays null until StoreQuery is assigned.
        /// </summary>
        private StoreQuerySetting storeQuery;

        /// <summary>
        ///     当前单据链接行为。
        /// </summary>
        public BillLink CurrentLink
        {
            get { return currentLink; }
            set { currentLink = value; }
        }

        /// <summary>
        ///     启用辅助输入.
        /// </summary>
        public bool UseSPAdvice { get; set; }

        /// <summary>
        ///     当前单据类型。
        /// </summary>
        public int CurrentBillType { get; set; }

        /// <summary>
        ///     是否允许录入源单中不存在的记录
        /// </summary>
        public bool CanAppendNotInSourceBillRecord { get; set; }

        /// <summary>
        ///     是否允许扫描已存在记录
        /// </summary>
        public bool CanScanExistsBarcode { get; set; }

        /// <summary>
        ///     采集任务完成时，是否自动拆分单据
        /// </summary>
        /// <remarks>
        ///     如果自动拆分，那么所有的记录索引值为0，按采集库存字段进行拆分。反之按指定的源单索引进行拆分.
        /// </remarks>
        public bool CanAutoSplit { get; set; }

        /// <summary>
        ///     获取仓库库存查询设置.
        /// </summary>
        public StoreQuerySetting StoreQuery
        {
            get { return storeQuery; }
            set { storeQuery = value; }
        }

        /// <summary>
        ///     获取或设置单据源单中主记录的索引值.
        /// </summary>
        /// <remarks>
        ///     用于单据拆分时区分源单的唯一键.
        /// </remarks>
        public string SourceBillPrimaryColumn { get; set; }

        /// <summary>
        ///     所需密码(为空即密码次选项无效)
        /// </summary>
        public string ProtectPassword { get; set; }


        /// <summary>
        ///     显示源单列表的列集合.
        /// </summary>
        public List<ColumnInfo> SourceBillListViewColumns
        {
            get { return sourceBillListViewColumns; }
        }

        /// <summary>
        ///     显示源单详细信息的列集合.
        /// </summary>
        public List<ColumnInfo> SourceBillDetailViewColumns
        {
            get { return sourceBillDetailViewColumns; }
        }

        /// <summary>
        ///     源单详细明细的列集合.
        /// </summary>
        /// <remarks>
        ///     用于动态生成各类帮助.
        /// </remarks>
        public List<ColumnInfo> SourceBillDetailColumns
        {
            get { return sourceBillDetailColumns; }
        }

        /// <summary>
        ///     采集任务的缓存列集合.
        /// </summary>
        public List<BufferColumn> BufferColumns
        {
            get { return bufferColumns; }
        }

        /// <summary>
        ///     采集任务的列表显示的列集合.
        /// </summary>
        public List<BufferColumn> BufferListViewColumns
        {
            get { return bufferListViewColumns; }
        }

        /// <summary>
        ///     采集任务的汇总列集合.
        /// </summary>
        public List<SummaryColumn> SummaryColumns
        {
            get { return summaryColumns; }
        }

        /// <summary>
        ///     源单选择界面显示字段集和
        /// </summary>
        public List<ColumnInfo> SourceBillSelectColumns
        {
            get { return sourceBillSelectColumns; }
        }

        /// <summary>
        ///     单据明细界面输入集
        /// </summary>
        public List<EditorInfo> RecordEditorInfos
        {
            get { return recordEditorInfos; }
        }

        /// <summary>
        ///     单据表头界面输入集
        /// </summary>
        public List<EditorInfo> HeaderEditorInfos
        {
            get { return headerEditorInfos; }
        }

        /// <summary>
        ///     单据继承条件设置
        /// </summary>
        public QueryInfo QueryInfo
        {
            get { return queryInfo; }
        }

        /// <summary>
        /// Returns the buffer column whose MappingDetailColumn has the given name, compared
        /// ignoring case in the current culture. The first call for a name searches BufferColumns
        /// and stores the result, even when nothing matched. Later calls for that name return the
        /// stored answer without searching, whatever has since been added to or removed from
        /// BufferColumns.
        /// </summary>
        public BufferColumn GetBufferColumnDetailColumnName(string detailName)
        {
            // Needed because field initializers do not run when the object is rebuilt by binary
            // deserialization.
            if (detailColumnMappings == null)
                detailColumnMappings = new IgnoreCaseDictionary<BufferColumn>();
            if (detailColumnMappings.ContainsKey(detailName))
                return detailColumnMappings[detailName];

            // Columns without a MappingDetailColumn are skipped. Find returns the first match in
            // list order, or the type's default when none matches. For example, two columns mapped
            // to "Qty" and "QTY" resolve to whichever comes first.
            BufferColumn column = bufferColumns.Find(col => col.MappingDetailColumn != null && string.Equals(col.MappingDetailColumn.ColumnName, detailName, System.StringComparison.CurrentCultureIgnoreCase));

            // Add is reached only when the key was absent, so the ContainsKey check above keeps it
            // from meeting a duplicate key.
            detailColumnMappings.Add(detailName, column);
            return column;
        }

        #region IDataExchange<ScmBillSetting> 成员

        public void Export(DataExchangeDocument xmlDoc, System.Xml.XmlNode exportNode)
        {
            throw new System.NotSupportedException();
        }

        public ScmBillSetting Import(DataExchangeDocument xmlDoc, System.Xml.XmlNode importNode)
        {
            throw new System.NotSupportedException();
        }

        #endregion
    }
}
