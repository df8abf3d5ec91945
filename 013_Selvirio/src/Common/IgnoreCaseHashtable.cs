/*
 * A string-keyed object table whose indexer returns null for a missing or null key. Typed reads
 * run values through ConvertValue, GetValueByPath walks nested dictionaries one dotted segment at
 * a time, and AppendToTable copies column-matching entries into a new DataTable row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Runtime.Serialization;

namespace Selvirio.Common
{
    /// <summary>
    /// 忽略大小写的属性表：缺少的键读出 null
    /// </summary>
    [Serializable]
    public class IgnoreCaseHashtable : IgnoreCaseDictionary<object>
    {
        public IgnoreCaseHashtable()
        {
        }

        public IgnoreCaseHashtable(string key, object value)
            : this()
        {
            Add(key, value);
        }

        public IgnoreCaseHashtable(int capacity)
            : base(capacity)
        {
        }

        public IgnoreCaseHashtable(IDictionary<string, object> dictionary)
            : base(dictionary)
        {
        }

        protected IgnoreCaseHashtable(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// 读取不存在的键返回 null，写入时覆盖
        /// </summary>
        public new object this[string key]
        {
            get { return key != null && TryGetValue(key, out object value) ? value : null; }
            set { base[key] = value; }
        }

        /// <summary>
        /// 当前所有键，以逗号分隔
        /// </summary>
        public string CurrentKeys
        {
            get { return string.Join(",", Keys); }
        }

        public T GetValue<T>(string key)
        {
            return ConvertValue<T>(this[key]);
        }

        /// <summary>
        /// 按 "a.b.c" 的路径逐级读取嵌套的表
        /// </summary>
        public object GetValueByPath(string path)
        {
            object current = this;
            // Example: for "a.b", if this["a"] holds a table whose "b" is 5, the result is 5. A
            // non-dictionary met before the last segment gives null.
            foreach (string name in path.Split('.'))
            {
                var table = current as IDictionary<string, object>;
                if (table == null)
                {
                    return null;
                }
                // Nested IgnoreCaseHashtables use the null-returning indexer. Other dictionaries
                // go through TryGetValue, so a missing name also gives null.
                current = table is IgnoreCaseHashtable hashtable ? hashtable[name] : (table.TryGetValue(name, out object value) ? value : null);
            }
            return current;
        }

        public T GetValueByPath<T>(string path)
        {
            return ConvertValue<T>(GetValueByPath(path));
        }

        /// <summary>
        /// 把当前记录追加为表的一行（只取表中存在的列）
        /// </summary>
        public void AppendToTable(DataTable table)
        {
            DataRow row = table.NewRow();
            foreach (DataColumn column in table.Columns)
            {
                // Columns without a matching key keep the new row's defaults, keys that are not
                // columns are ignored, and a null value becomes DBNull.
                if (ContainsKey(column.ColumnName))
                {
                    row[column] = this[column.ColumnName] ?? DBNull.Value;
                }
            }
            table.Rows.Add(row);
        }

        /// <summary>
        /// Checks run in order. Null or DBNull gives default(T), and a value already of type T is
        /// cast. Otherwise a Nullable target is reduced to its underlying type and converted by
        /// Convert.ChangeType when both sides are IConvertible, or else by a TypeDescriptor
        /// converter. For example, "42" read as int? becomes 42.
        /// </summary>
        private static T ConvertValue<T>(object value)
        {
            if (value == null || value == DBNull.Value)
            {
                return default(T);
            }
            if (value is T)
            {
                return (T)value;
            }
            Type type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(type))
            {
                return (T)Convert.ChangeType(value, type);
            }
            return (T)TypeDescriptor.GetConverter(type).ConvertFrom(value);
        }
    }
}
