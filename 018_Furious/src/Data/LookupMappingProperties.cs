/*
 * An immutable pair linking a column of the current data to a column of the lookup source; both
 * names are fixed at construction.
 */
using System.ComponentModel;

namespace Furious.Data
{
    /// <summary>
    /// 数据映射信息：用于连动关系
    /// <example>示例：数据编辑中的[物料号]与物料表中的[物料号]是指向同一个物料数据。所以两个栏位构成一个映射关系 </example>
    /// </summary>
    [System.Serializable]
    [TypeConverter("Furious.Design.LookupMappingPropertiesConverter,Furious.Design, Version=1.0.0.0, Culture=neutral, PublicKeyToken=9ca8c7d650ff05e7")]
    public class LookupMappingProperties 
    {
        #region 属性成员变量

        private readonly string currentColumnName;
        private readonly string lookupColumnName;

        #endregion

        #region 公共属性

        /// <summary>
        /// 与LookupColumnName像对应的当前列名
        /// </summary>
        public string CurrentColumnName
        {
            get { return currentColumnName; }
        }

        /// <summary>
        /// 与CurrentColumnName像对应的查找列名
        /// </summary>
        public string LookupColumnName
        {
            get { return lookupColumnName; }
        }
        #endregion

        #region 重载

        /// <summary>
        /// Leaves both names null for good, since the fields are readonly and have no setters.
        /// </summary>
        public LookupMappingProperties(){}

        public LookupMappingProperties(string currentColumnName, string lookupColumnName)
        {
            this.currentColumnName = currentColumnName;
            this.lookupColumnName = lookupColumnName;
        }
        #endregion
        #region 公共方法
        /// <summary>
        /// Reads as current &lt;= lookup: ("ItemNo", "MatNo") gives "ItemNo &lt;= MatNo".
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} <= {1}",CurrentColumnName,LookupColumnName);
        }
        #endregion

    }
}
