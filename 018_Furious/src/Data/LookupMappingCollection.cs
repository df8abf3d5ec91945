/*
 * Serializable list of LookupMappingProperties searched by CurrentColumnName, ignoring case
 * through ToUpper in the current culture.
 */
using System.Collections.Generic;

namespace Furious.Data
{
    [System.Serializable]
    public class LookupMappingCollection : List<LookupMappingProperties>
    {
        #region 公共属性

        /// <summary>
        /// 根据列名查找
        /// </summary>
        /// <param name="columnName"></param>
        /// <returns></returns>
        public LookupMappingProperties this[string columnName]
        {
            get
            {
                foreach (LookupMappingProperties column in this)
                {
                    // Returns the first mapping for that current column, or null. A mapping built
                    // with the parameterless constructor has a null name and makes this throw
                    // NullReferenceException.
                    if (column.CurrentColumnName.ToUpper() == columnName.ToUpper())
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
            foreach (LookupMappingProperties lookupMapping in this)
            {
                if (lookupMapping.CurrentColumnName.ToUpper() == columnName.ToUpper())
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
        public void AddRange(LookupMappingProperties[] columns)
        {
            // A null array is ignored. Duplicates are found by instance through List.Contains, so
            // two mappings for the same current column are both added, and the indexer only ever
            // returns the first.
            if (columns == null)
            {
                return;
            }
            foreach (LookupMappingProperties column in columns)
            {
                if (!Contains(column))
                {
                    Add(column);
                }
            }
        }
    }
}
