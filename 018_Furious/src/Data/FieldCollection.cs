/*
 * Holds a table's FieldInfo entries keyed by name, on top of IgnoreCaseDictionary. Add and
 * AddRange drop blank keys and null values and overwrite an existing key. When the collection was
 * built with a TableInfo, they also point each added field's Table at it. The read-only helpers
 * scan the entries for identity and primary-key fields, or join field names into a column list.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Furious.Common;

namespace Furious.Data
{
    [Serializable()]
    public class FieldCollection : IgnoreCaseDictionary<FieldInfo>
    {
        /// <summary>
        /// Set only by the TableInfo constructor. While it is null, Add leaves each field's Table
        /// as it is, as in the serialization constructor.
        /// </summary>
        private readonly TableInfo tableInfo;

        public void Add(string key, FieldInfo value)
        {
            if(key == null || key.Trim()=="") return;
            if (value == null) return;

            if (ContainsKey(key))
                this[key] = value;
            else
                base.Add(key, value);

            if (tableInfo!=null && value.Table!=tableInfo)
                value.Table = tableInfo;
        }

        public void AddRange(FieldCollection columns)
        {
            if (columns == null) return;
            foreach (string key in columns.Keys)
            {
                Add(key, columns[key]);
            }
        }

        /// <summary>
        /// Scans every entry and keeps the last identity field seen in key order, so the later one
        /// wins when there are several. Returns null when there is none.
        /// </summary>
        public FieldInfo IdentityColumn
        {
            get
            {
                FieldInfo identityColumn = null;
                FieldInfo columnInfo;
                foreach (string key in Keys)
                {
                    columnInfo = this[key];
                    if (columnInfo != null && columnInfo.IsIdentity)
                        identityColumn = columnInfo;
                }

                return identityColumn;
            }
        }

        /// <summary>
        /// Returns a new list on each call, empty rather than null when no field is primary.
        /// </summary>
        public List<FieldInfo> PrimaryColumn
        {
            get
            {
                List<FieldInfo> priCols = new List<FieldInfo>();
                FieldInfo columnInfo;
                foreach (string key in Keys)
                {
                    columnInfo = this[key];
                    if (columnInfo != null && columnInfo.IsPrimary)
                        priCols.Add(columnInfo);
                }
                return priCols;
            }
        }

        /// <summary>
        /// With notNull true only NOT NULL fields are listed; otherwise all are. Names are built as
        /// ", A, B" and cut after the first comma, so the result keeps a leading space: " A, B".
        /// With no names the result is "".
        /// </summary>
        public string ColumnsString(bool notNull)
        {
            string columnString = "";
            FieldInfo  columnInfo;
            foreach (string key in Keys)
            {
                columnInfo = this[key];
                if (columnInfo != null)
                {
                    if (columnInfo.IsNotNull || !notNull)
                        columnString = string.Format("{0}, {1}", columnString, columnInfo.FieldName);
                }
            }

            int iPos = columnString.IndexOf(",");
            if (iPos >= 0)
                columnString = columnString.Substring(iPos+1);

            return columnString;
        }

        public FieldCollection()
            : base()
        {
        }

        public FieldCollection(TableInfo tableInfo):this()
        {
            this.tableInfo = tableInfo;
        }

        protected FieldCollection(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }

    }
}
