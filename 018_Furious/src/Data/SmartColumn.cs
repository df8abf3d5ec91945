/*
 * A designer component describing one data column: its field name, the names used in the SELECT
 * clause, its caption, and flags for empty values, duplicates and read-only state. Outside design
 * mode the name properties fall back through a chain, FieldAlias to FullName to FieldName and
 * FieldCaption to FieldName. In design mode they return only what was set, so unset values read as
 * "" and match their DefaultValue.
 */
using System;
using System.ComponentModel;
using Furious.Common;

namespace Furious.Data
{
    /// <summary>
    /// 智能项
    /// </summary>
    [ToolboxItem(false)]
    [DesignTimeVisible(false)]
    public class SmartColumn :FuriousComponent 
    {
        /// <summary>
        /// Extra values per column; the table is created once and the property has no setter.
        /// </summary>
        private readonly IgnoreCaseHashtable properties = new IgnoreCaseHashtable();
        #region 公共属性

        private string fieldName = string.Empty;

        /// <summary>
        /// 列名
        /// </summary>
        [DefaultValue("")]
        public string FieldName
        {
            get { return fieldName; }
            set { fieldName = value; }
        }


        private string fullName = String.Empty;

        /// <summary>
        /// SELECT FROM 段落中可能会出现重名的列, 或者与系统保留字相同, 又需要作为字段名,   
        /// 因此当这些情况出现时,应重命名并赋予有区别性的名称,使程式得已正常运行. 
        /// 设置或取得列的全名,即FieldName应该用FullName的别名来表示,  
        /// 如果未设置该属性, 默认等于FieldName的值.
        /// 该属性应用于构造查询Select字句
        /// </summary>
        [DefaultValue("")]
        public string FullName
        {
            get
            {
                // In design mode only the stored value is returned, so an unset FullName stays ""
                // and is not serialized as a copy of FieldName.
                if (IsDesignMode)
                {
                    return fullName;
                }
                if (!string.IsNullOrEmpty(fullName))
                {
                    return fullName;
                }
                // Example: FieldName "Id" with FullName unset reads as "Id".
                return FieldName;
            }
            set { fullName = value; }
        }

        private string fieldAlias = string.Empty;
        /// <summary>
        /// SELECT FROM 段落中可能会出现重名的列, 或者与系统保留字相同, 又需要作为字段名,   
        /// 因此当这些情况出现时,应重命名并赋予有区别性的名称,使程式得已正常运行. 
        /// 设置或取得列的别名,即FieldName应该用FieldAlias来表示,  
        /// 如果未设置该属性, 默认等于FullName的值.
        /// 该属性应用于构造查询Select字句
        /// </summary>
        [DefaultValue("")]
        public string FieldAlias
        {
            // Falls back from FieldAlias to FullName to FieldName: with FieldName "Id" and
            // FullName "t.Id", an unset alias reads "t.Id", and with both unset it reads "Id".
            get
            {
                if (IsDesignMode)
                {
                    return fieldAlias;
                }
                if (!string.IsNullOrEmpty(fieldAlias))
                {
                    return fieldAlias;
                }
                return FullName;
            }
            set { fieldAlias = value; }
        }

        private string fieldCaption = string.Empty;

        /// <summary>
        /// 标题名
        /// </summary>
        [Localizable(true), DefaultValue("")]
        public string FieldCaption
        {
            get
            {
                // Same design-mode rule as FullName; at run time an empty caption falls back to
                // FieldName.
                if (IsDesignMode)
                {
                    return fieldCaption;
                }
                if (!string.IsNullOrEmpty(fieldCaption))
                {
                    return fieldCaption;
                }
                return FieldName;
            }
            set { fieldCaption = value; }
        }

        private bool allowEmpty = true;
        /// <summary>
        /// 是否允许为空
        /// 默认是True
        /// </summary>
        [DefaultValue(true)]
        public bool AllowEmpty
        {
            get { return allowEmpty; }
            set { allowEmpty = value; }
        }


        private bool allowExists = true;
        /// <summary>
        /// 是否允许重复
        /// False：  资料表中不容许  ""，  " "  重复
        ///  True：  资料表中容许  ""，  " "重复
        /// 默认是True
        /// </summary>
        [DefaultValue(true)]
        public bool AllowExists
        {
            get { return allowExists; }
            set { allowExists = value; }
        }

        /// <summary>
        /// 是否只读
        /// </summary>
        [DefaultValue(false)]
        public bool ReadOnly { get; set; }

        public IgnoreCaseHashtable Properties
        {
            get { return properties; }
        }
        #endregion

        #region 公共方法
        /// <summary>
        /// 重载ToString方法,返回栏位名 栏位标题
        /// </summary>
        /// <returns>表示当前 SmartColumn 的 System.String。</returns>
        public override string ToString()
        {
            // Works on the stored fields. An empty caption, or one equal to the name, gives just
            // the name: ("Qty", "Qty") shows "Qty" and ("Qty", "Quantity") shows "Qty[Quantity]".
            if (string.IsNullOrEmpty(fieldCaption))
            {
                return fieldName;
            }
            // fieldCaption is non-empty at this point, so FieldCaption returns it unchanged in
            // both modes.
            if (Equals(fieldName, FieldCaption))
            {
                return fieldName;
            }
            return string.Format("{0}[{1}]",fieldName,fieldCaption);
        }
        #endregion

    }
}
