/*
 * A list of SmartColumn with lookup and membership tests by FieldName, compared case-insensitively
 * under the current culture.
 */
using System;
using System.Collections.Generic;

namespace Furious.Data
{
    public class ColumnCollection : List<SmartColumn>
    {
        #region 公共属性

        /// <summary>
        /// 根据列名查找
        /// </summary>
        /// <param name="columnName"></param>
        /// <returns></returns>
        public SmartColumn this[string columnName]
        {
            // Returns the first column whose FieldName matches, or null when none does;
            // string.Equals also lets a null name match a column whose FieldName is null.
            get
            {
                foreach (SmartColumn column in this)
                {
                    if (string.Equals(column.FieldName, columnName, StringComparison.CurrentCultureIgnoreCase))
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
            foreach (SmartColumn sc in this)
            {
                if (string.Equals(sc.FieldName, columnName, StringComparison.CurrentCultureIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 批量增加数据
        /// </summary>
        /// <param name="columns"></param>
        public void AddRange(SmartColumn[] columns)
        {
            // A null array is ignored, and an array argument selects this overload over
            // List.AddRange.
            if (columns == null)
            {
                return;
            }
            foreach (SmartColumn column in columns)
            {
                // This calls List.Contains on the instance, not the name overload, so two
                // different columns with the same FieldName are both added.
                if (!Contains(column))
                {
                    Add(column);
                }
            }
        }
    }
}
