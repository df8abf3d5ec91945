/*
 * Holds a column name and a display title. Its design-time converter is named by an
 * assembly-qualified type string and resolved when the designer loads it.
 */
using System.ComponentModel;

namespace Furious.Data
{
    /// <summary>
    /// 数据显示属性
    /// </summary>
    [System.Serializable]
    [TypeConverter("Furious.Design.ColumnDisplayPropertiesConverter,Furious.Design, Version=1.0.0.0, Culture=neutral, PublicKeyToken=9ca8c7d650ff05e7")]
    public class ColumnDisplayProperties 
    {
        #region 属性成员变量

        private string columnName;
        private string columnTitle;
        #endregion

        #region 公共属性

        /// <summary>
        /// 列名
        /// </summary>
        public string ColumnName
        {
            get { return columnName; }
            set { columnName = value; }
        }

        /// <summary>
        /// 显示标题
        /// </summary>
        public string ColumnTitle
        {
            get { return columnTitle; }
            set { columnTitle = value; }
        }
        #endregion

        #region 重载

        /// <summary>
        /// Leaves both values null, so set ColumnName before adding the item to a
        /// ColumnDisplayCollection that is searched by name.
        /// </summary>
        public ColumnDisplayProperties(){}

        public ColumnDisplayProperties(string columnName, string columnTitle)
        {
            this.columnName = columnName;
            this.columnTitle = columnTitle;
        }
        #endregion

        #region 公共方法
        /// <summary>
        /// Shows "Name[Title]", or the name alone when the title is null or empty: ("Qty",
        /// "Quantity") gives "Qty[Quantity]".
        /// </summary>
        public override string ToString()
        {
            if (string.IsNullOrEmpty(columnTitle))
            {
                return columnName;
            }
            return string.Format("{0}[{1}]",ColumnName,ColumnTitle);
        }
        #endregion

    }
}
