/*
 * Serializable data holders: links between a source and a destination bill, column descriptions
 * with free-form property tables, buffer columns with editing flags, and relation tables that own
 * lists of their columns. Also here are editor descriptions and the arguments for a
 * find-summary-item event. Most types are plain property bags; the behaviour lies in BillLink's
 * display text and copy, the two-way link a BufferRelationColumn sets up with its table, and
 * EditorInfo's computed title. ColumnInfo and EditorInfo implement IDataExchange in name only,
 * since export and import both throw NotSupportedException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using Furious.Common;
using Furious.Data;
using Selvirio.Business.Metadata;
using Selvirio.Business.SystemParameter;

namespace Selvirio.Business.Terminals
{
    /// <summary>
    /// 对话链接中的某一项对象
    /// </summary>
    [Serializable]
    public class BillLink
    {
        /// <summary>
        /// 目标单据编码
        /// </summary>
        public string DestBillKey { get; set; }

        /// <summary>
        /// 来源单据编码
        /// </summary>
        public string SourceBillKey { get; set; }

        /// <summary>
        /// 目标单据名称
        /// </summary>
        public string DestBillTitle { get; set; }

        /// <summary>
        /// 来源单据名称
        /// </summary>
        public string SourceBillTitle { get; set; }

        public int RobFlag { get; set; }

        /// <summary>
        /// A source key of "0" adds the [校验] suffix to the destination title, so destination title
        /// "Order" gives "Order[校验]". Otherwise the source title is shown, falling back to the
        /// destination title when it is null or empty.
        /// </summary>
        public override string ToString()
        {
            if (SourceBillKey == "0")
            {
                return string.Format("{0}[校验]", DestBillTitle);
            }
            return string.IsNullOrEmpty(SourceBillTitle) ? DestBillTitle : SourceBillTitle;
        }

        /// <summary>
        /// Every copied member is a string or an int, so the copy shares nothing that can be
        /// changed through the original.
        /// </summary>
        public BillLink Clone()
        {
            return new BillLink { DestBillKey = DestBillKey, SourceBillKey = SourceBillKey, DestBillTitle = DestBillTitle, SourceBillTitle = SourceBillTitle, RobFlag = RobFlag };
        } 
    }
    /// <summary>
    /// A column name, title and property table; ToString shows the name, so lists of columns
    /// display by name.
    /// </summary>
    [Serializable]
    public class ColumnInfo : IDataExchange<ColumnInfo>
    {
        /// <summary>
        /// Created with the object and never replaced; callers add properties through the returned
        /// table itself.
        /// </summary>
        private readonly IgnoreCaseHashtable properites = new IgnoreCaseHashtable();

        /// <summary>
        ///   列的属性.
        /// </summary>
        public IgnoreCaseHashtable Properites
        {
            get { return properites; }
        }

        /// <summary>
        ///   列的名称.
        /// </summary>
        public string ColumnName { get; set; }

        /// <summary>
        /// 标题
        /// </summary>
        public string ColumnTitle { get; set; }

        #region Overrides of Object

        public override string ToString()
        {
            return ColumnName;
        }

        #endregion

        #region IDataExchange<ColumnInfo> 成员

        /// <summary>
        /// Export and import are unsupported, so calling either through IDataExchange throws.
        /// </summary>
        public void Export(DataExchangeDocument xmlDoc, XmlNode exportNode)
        {
            throw new NotSupportedException();
        }

        public ColumnInfo Import(DataExchangeDocument xmlDoc, XmlNode importNode)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
    /// <summary>
    /// Adds editing and commit flags plus links to a master and a mapping detail column; the links
    /// are plain references with no checks.
    /// </summary>
    [Serializable]
    public class BufferColumn : ColumnInfo
    {
        private ColumnInfo masterColumn;
        private ColumnInfo mappingDetailColumn;

        public BufferColumn()
        {
            // Buffer columns start read-only, while every other flag starts false until set.
            IsReadOnly = true; 
        }

        public Guid Id { get; set; }

        /// <summary>
        ///   列的汇总方式.
        /// </summary>
        public SummaryType Summary { get; set; }

        /// <summary>
        ///   列的提交方式.
        /// </summary>
        public bool IsCommit { get; set; }

        public bool IsTriggerNew { get; set; }

        public bool CanInhertedValue { get; set; }

        public bool MustInput { get; set; }

        public bool IsHeader { get; set; }
        public bool IsReadOnly { get; set; }
        public bool IsMatchColumn { get; set; }

        public ColumnInfo MasterColumn
        {
            get { return masterColumn; }
            set { masterColumn = value; }
        }

        public ColumnInfo MappingDetailColumn
        {
            get { return mappingDetailColumn; }
            set { mappingDetailColumn = value; }
        }

        /// <summary>
        /// 修改表达式
        /// </summary>
        public string ModifyExpression { get; set; }

        /// <summary>
        /// 是否可以在分装确认界面修改
        /// </summary>
        public bool CanBatchModifyInPackage { get; set; }

        /// <summary>
        /// 是否可以修改容器条码
        /// </summary>
        public bool CanModifyContainerBarcode { get; set; }

        /// <summary>
        /// 是否可以修改扣减条码
        /// </summary>
        public bool CanModifyDeductedBarcode { get; set; }
    }
    /// <summary>
    /// A buffer column that belongs to a BufferRelationTable and can point at a linked column.
    /// </summary>
    [Serializable]
    public class BufferRelationColumn : BufferColumn
    {
        public BufferRelationColumn()
        {
            IsReadOnly = true; 
        }

        /// <summary>
        /// Sets both sides of the relation: the column refers to the table, and the table's list
        /// gains the column. A null table throws on the Add. The parameterless constructor leaves
        /// RelationTable null and adds nothing, and the internal setter changes RelationTable
        /// without touching any list.
        /// </summary>
        public BufferRelationColumn(BufferRelationTable relationTable)
        {
            IsReadOnly = true; 
            RelationTable = relationTable;
            relationTable.Columns.Add(this);
        }

        public BufferRelationTable RelationTable { get; internal set; }

        public IColumn LinkColumn { get; set; }

        /// <summary>
        /// 是否是查询字段
        /// </summary>
        public bool IsSearchColumn { get; set; }
    }
    [Serializable]
    public class BufferRelationTable
    {
        /// <summary>
        /// The list is exposed directly, so callers' additions and removals do not update each
        /// column's RelationTable.
        /// </summary>
        private readonly List<BufferRelationColumn> columns = new List<BufferRelationColumn>();

        public ISource Source { get; set; }

        public List<BufferRelationColumn> Columns
        {
            get { return columns; }
        }
    }
    /// <summary>
    /// Describes an editor by key, display and value columns, input type, scale and a property
    /// table from which its title is derived.
    /// </summary>
    [Serializable]
    public class EditorInfo : IDataExchange<EditorInfo>
    {
        /// <summary>
        /// The helper is not serialized; Title makes it again after deserialization.
        /// </summary>
        [NonSerialized] private Helper helper;

        /// <summary>
        /// Created with the object and never replaced, like the column property table; the title is
        /// read from it.
        /// </summary>
        private readonly IgnoreCaseHashtable properties = new IgnoreCaseHashtable();

        /// <summary>
        ///   编辑器唯一标识
        /// </summary>
        public string EditorKey { get; set; }

        /// <summary>
        ///   显示列
        /// </summary>
        public BufferColumn DisplayColumn { get; set; }

        /// <summary>
        /// 值列
        /// </summary>
        public BufferColumn ValueColumn { get; set; }

        /// <summary>
        ///   输入类型
        /// </summary>
        public InputType InputType { get; set; }

        /// <summary>
        ///   编辑框小数位数
        /// </summary>
        public int ScaleLength { get; set; }

        /// <summary>
        /// 方案中特别配置的方案.
        /// </summary>
        public IgnoreCaseHashtable Properties
        {
            get { return properties; }
        }

        public string Title
        {
            // The title is recomputed from Properties on each read, so later changes to the table
            // show up; only the helper is kept.
            get { return (helper ?? (helper = new Helper())).GetLocalName(properties); }
        }

        #region IDataExchange<EditorInfo> 成员

        public void Export(DataExchangeDocument xmlDoc, XmlNode exportNode)
        {
            throw new NotSupportedException();
        }

        public EditorInfo Import(DataExchangeDocument xmlDoc, XmlNode importNode)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
    /// <summary>
    /// 查找摘要项事件处理时间参数
    /// </summary>
    public class FindSummaryItemArgs : System.EventArgs
    {
        /// <summary>
        /// 符合条件的所有摘要项
        /// </summary>
        public List<ISummaryItem> MatchedSummaryItems { get; internal set; }

        /// <summary>
        /// 当前摘要的所有明细。
        /// </summary>
        public System.Collections.Generic.IEnumerable<SummaryColumn> SummaryColumns { get; internal set; }

        /// <summary>
        /// 当前的查找记录
        /// </summary>
        public IgnoreCaseHashtable MatchRecord { get; internal set; }

        /// <summary>
        /// 是否是使用老值查找。
        /// </summary>
        public bool FindByOldValue { get; internal set; }

        /// <summary>
        /// 匹配的摘要项
        /// </summary>
        public ISummaryItem MatchedSummaryItem { get; set; }

        /// <summary>
        /// 没有找到时调用系统方法
        /// </summary>
        public bool NoFoundCallSystemMethod { get; set; }

        /// <summary>
        /// Keeps the given list, sequence and record by reference, not as copies. Only
        /// MatchedSummaryItem and NoFoundCallSystemMethod have public setters, so code outside the
        /// assembly can change just those two. NoFoundCallSystemMethod starts true.
        /// </summary>
        public FindSummaryItemArgs(List<ISummaryItem> summaryItems, System.Collections.Generic.IEnumerable<SummaryColumn> summaryColumns, IgnoreCaseHashtable searchRecord, bool findByOldValue)
        {
            this.MatchedSummaryItems = summaryItems;
            this.SummaryColumns = summaryColumns;
            this.MatchRecord = searchRecord;
            this.FindByOldValue = findByOldValue;
            NoFoundCallSystemMethod = true;
        }
    }
}
