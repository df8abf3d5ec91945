#region 引用

#endregion

namespace Selvirio.UI
{
    /// <summary>
    /// 列关联基本数据封装
    /// </summary>
    public class RelationInfo
    {
        #region 构造函数

        /// <summary>
        /// 初始化列关联的基本数据封装的新实例
        /// </summary>
        public RelationInfo()
        {
        }

        /// <summary>
        /// 初始化列关联的基本数据封装的新实例
        /// </summary>
        /// <param name="primaryColumn">主列封装数据</param>
        /// <param name="foreignColumn">外列关封装</param>
        public RelationInfo(ColumnInfo primaryColumn, ColumnInfo foreignColumn)
        {
            this.PrimaryColumn = primaryColumn;
            this.ForeignColumn = foreignColumn;
        }

        #endregion

        #region 属性

        /// <summary>
        /// 主列封装数据
        /// </summary>
        public ColumnInfo PrimaryColumn { get; set; }

        /// <summary>
        /// 外列关封装
        /// </summary>
        public ColumnInfo ForeignColumn { get; set; }

        #endregion

        #region 重载函数

        /// <summary>
        /// 返回可显示关联列的文本。
        /// </summary>
        /// <returns>可显示关联列的文本</returns>
        public override string ToString()
        {
            // Each side is shown through ColumnInfo.ToString, so both columns must hold a record.
            // A null side shows as empty text.
            return string.Format("{0} <=> {1}", this.PrimaryColumn, this.ForeignColumn);
        }

        #endregion
    }
}
