/*
 * Serializable list of ColumnDisplayProperties searched by ColumnName, ignoring case through
 * ToUpper in the current culture.
 */
using System.Collections.Generic;

namespace Furious.Data
{
    [System.Serializable]
    public  class ColumnDisplayCollection : List<ColumnDisplayProperties>
    {
        #region 公共属性

        /// <summary>
        /// 根据列名查找
        /// </summary>
        /// <param name="columnName"></param>
        /// <returns></returns>
        public ColumnDisplayProperties this[string columnName]
        {
            get
            {
                foreach (ColumnDisplayProperties column in this)
                {
                    // Returns the first match or null. A null ColumnName on an item, or a null
                    // argument, throws NullReferenceException from ToUpper.
                    if (column.ColumnName.ToUpper() == columnName.ToUpper())
                    {
                        return column;
                    }
                }
                return null;
            }
        }
        #endregion

        /// <summary>
        /// 判断是否包含指定列
        /// </summary>
        /// <param name="columnName"></param>
        /// <returns></returns>
        public bool Contains(string columnName)
        {
            foreach (ColumnDisplayProperties columnDisplay in this)
            {
                if (columnDisplay.ColumnName.ToUpper() == columnName.ToUpper())
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 批量增加数据
        /// </summary>
        /// <param name="properties"></param>
        public void AddRange(ColumnDisplayProperties[] properties)
        {
            // A null array is ignored. ColumnDisplayProperties does not override Equals, so
            // duplicates are detected by instance through List.Contains, and two entries with the
            // same ColumnName are both kept.
            if (properties == null)
            {
                return;
            }
            foreach (ColumnDisplayProperties column in properties)
            {
                if (!Contains(column))
                {
                    Add(column);
                }
            }
        }
    }
}
