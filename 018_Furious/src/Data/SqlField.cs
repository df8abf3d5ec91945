/*
 * Holds a column's qualified name, alias and plain name for display.
 */
using System;

namespace Furious.Data
{
    [Serializable]
    public class SqlField
    {
        /// <summary>
        /// 全称限定名{包括表名}
        /// </summary>
        public string FullName { get; set; }

        public string FieldAlias { get; set; }

        public string FieldName { get; set; }

        /// <summary>
        /// With alias n and FullName t.Name this gives "n (t.Name)"; without an alias it gives
        /// FullName alone.
        /// </summary>
        public override string ToString()
        {
            if(!string.IsNullOrEmpty(FieldAlias))
                return string.Format("{0} ({1})", FieldAlias, FullName);
            return FullName;
        }
    }
}
