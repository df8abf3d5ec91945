/*
 * Holds one metadata column record together with its Guid key and the name of the field to show.
 * ToString renders the record as its local name followed by that field's value in brackets, for
 * example "Name[FName]". RelationInfo prints two of these joined by " <=> ".
 */
#region 引用

using System;
using Furious.Common;
using Selvirio.Business;

#endregion

namespace Selvirio.UI
{
    /// <summary>
    /// 列基本数据封装
    /// </summary>
    [CLSCompliant(false)]
    public class ColumnInfo
    {
        #region 属性

        /// <summary>
        /// 列名
        /// </summary>
        private string columnName;

        /// <summary>
        /// 列名
        /// </summary>
        /// <value>元数据中存储列名的字段名称</value>
        public string ColumnName
        {
            get
            {
                // A null or empty name falls back to "FColumnName", so setting an empty string
                // restores the default.
                if (string.IsNullOrEmpty(columnName))
                {
                    return "FColumnName";
                }
                return columnName;
            }
            set
            {
                columnName = value;
            }
        }

        /// <summary>
        /// 列编码
        /// </summary>
        /// <value>元数据中代表列的主键字段编码</value>
        public Guid ColumnId { get; set; }

        /// <summary>
        /// 列代表的数据集合
        /// </summary>
        /// <value>元数据中代表列的记录</value>
        public IgnoreCaseHashtable Record { get; set; }
        #endregion

        #region 构造函数

        /// <summary>
        /// 初始化列的基本数据封装的新实例
        /// </summary>
        /// <param name="columnId">列编码</param>
        /// <param name="record">列代表的数据集合</param>
        public ColumnInfo(Guid columnId, IgnoreCaseHashtable record)
        {
            this.ColumnId = columnId;
            this.Record = record;
        }

        /// <summary>
        /// 初始化列的基本数据封装的新实例
        /// </summary>
        /// <param name="record">列代表的数据集合</param>
        /// <param name="keyColumnName">列编码的字段名称</param>
        /// <param name="columnName">列名称的字段名称</param>
        public ColumnInfo(IgnoreCaseHashtable record, string keyColumnName, string columnName)
        {
            // Unboxing throws when the key is missing (a null value) or does not hold a Guid.
            this.ColumnId = (Guid)record[keyColumnName];
            this.columnName = columnName;
            this.Record = record;
        }

        /// <summary>
        /// 初始化列的基本数据封装的新实例
        /// </summary>
        /// <param name="record">列代表的数据集合</param>
        /// <param name="keyColumnName">列编码的字段名称</param>
        public ColumnInfo(IgnoreCaseHashtable record, string keyColumnName)
            : this(record, keyColumnName, null)
        {
        }

        /// <summary>
        /// 初始化列的基本数据封装的新实例
        /// </summary>
        /// <param name="record">列代表的数据集合</param>
        public ColumnInfo(IgnoreCaseHashtable record)
        {
            // Reads the key from FRowID and leaves columnName unset, so ColumnName returns the
            // default field name.
            this.ColumnId = (Guid)record["FRowID"];
            this.Record = record;
        }

        /// <summary>
        /// 初始化列的基本数据封装的新实例
        /// </summary>
        public ColumnInfo()
        {
        }

        #endregion

        #region 重载函数

        /// <summary>
        /// 返回可显示列的文本。
        /// </summary>
        /// <returns>可显示列的文本</returns>
        public override string ToString()
        {
            // Needs Record to be set, which the parameterless constructor does not do. The
            // bracketed part comes from the field named by ColumnName.
            return string.Format(
                "{0}[{1}]",
                Global.Instance.ContainerAdapter.Resolve<IHelper>().GetLocalName(this.Record),
                this.Record[ColumnName]);
        }

        #endregion
    }
}
