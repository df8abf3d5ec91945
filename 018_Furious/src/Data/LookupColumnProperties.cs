/*
 * Settings for a lookup column: the query script, how lookup fields map onto current fields, which
 * columns to display and which fields to search. The collections are created once, exposed without
 * setters and marked for Content serialization, so the designer fills them in place. Only Script,
 * the two flags and DbAccess can be assigned, and DbAccess is hidden from the designer and not
 * serialized, so it has to be set in code.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace Furious.Data
{
    /// <summary>
    /// Lookup列属性
    /// </summary>
    [ToolboxItem(false)]
    [DesignTimeVisible(false)]
    public class LookupColumnProperties : FuriousComponent 
    {
        /// <summary>
        /// Starts as an empty SqlScript; the setter accepts any value, including null.
        /// </summary>
        private SqlScript script = new SqlScript();
        private readonly LookupMappingCollection mappings=new LookupMappingCollection();
        private readonly ColumnDisplayCollection displays=new ColumnDisplayCollection();
        private readonly List<string> searchFields=new List<string>();
        #region 公共属性

        /// <summary>
        /// 查找的脚本
        /// </summary>
        public SqlScript Script
        {
            get { return script; }
            set { script = value; }
        }
        /// <summary>
        /// Initialized to true to match the DefaultValue(true) on MustFound, so the designer treats
        /// an untouched value as the default.
        /// </summary>
        private bool mustFound = true;
        /// <summary>
        /// 是否总是显示查询窗口
        /// </summary>
        [DefaultValue(false)]
        public bool AlwayShowSelectForm{ get;set; }

        /// <summary>
        /// 是否显示查询窗口当查询不到指定行时
        /// </summary>
        [DefaultValue(true)]
        public bool MustFound
        {
            get { return mustFound; }
            set { mustFound = value; }
        }

        /// <summary>
        /// 查询的字段
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public List<string> SearchFields
        {
            // The property has no setter, so the search fields are changed by editing this same
            // list.
            get { return searchFields; }
        }

        /// <summary>
        /// 数据提供器
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ISingleDbAccess DbAccess { get; set; }

        /// <summary>
        /// 数据连动(映射)列
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public LookupMappingCollection Mappings
        {
            get { return mappings; }
        }

        /// <summary>
        /// 需要展示的列
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Localizable(true)]
        public ColumnDisplayCollection Displays
        {
            get { return displays; }
        }
        #endregion
    }
}
