/*
 * Pairs a column name with a display title, and keeps a list of such pairs that can be looked up
 * by name regardless of case. ToString shows the title in brackets after the name when a title is
 * set, and adding an array to the list skips entries already present.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Selvirio.Data
{
    [Serializable, TypeConverter("Selvirio.Design.ColumnDisplayPropertiesConverter")]
    public class ColumnDisplayProperties
    {
        public ColumnDisplayProperties()
        {
        }

        public ColumnDisplayProperties(string columnName, string columnTitle)
        {
            this.columnName = columnName;
            this.columnTitle = columnTitle;
        }

        private string columnName;

        /// <summary>
        /// 列名称
        /// </summary>
        public string ColumnName
        {
            get { return columnName; }
            set { columnName = value; }
        }

        private string columnTitle;

        /// <summary>
        /// Title文字
        /// </summary>
        public string ColumnTitle
        {
            get { return columnTitle; }
            set { columnTitle = value; }
        }

        public override string ToString()
        {
            // A null or empty title gives the name alone; otherwise name "Id" with title "Code"
            // gives "Id[Code]".
            if (string.IsNullOrEmpty(this.columnTitle))
            {
                return this.columnName;
            }
            return string.Format("{0}[{1}]", this.ColumnName, this.ColumnTitle);
        }
    }

    [Serializable]
    public class ColumnDisplayCollection : List<ColumnDisplayProperties>
    {
        public ColumnDisplayProperties this[string columnName]
        {
            get
            {
                // Both names are compared after ToUpper in the current culture, so the argument
                // and every ColumnName scanned must be non-null; the first match wins, and null is
                // returned when none matches.
                foreach (ColumnDisplayProperties o in this)
                {
                    if(o.ColumnName.ToUpper() == columnName.ToUpper())
                    {
                        return o;
                    }
                }
                return null;
            }
        }

        public bool Contains(string columnName)
        {
            foreach (ColumnDisplayProperties o in this)
            {
                if (o.ColumnName.ToUpper() == columnName.ToUpper())
                {
                    return true;
                }
            }
            return false;
        }

        public void AddRange(ColumnDisplayProperties[] properties)
        {
            if(properties == null)
            {
                return;
            }

            foreach (var item in properties)
            {
                // ColumnDisplayProperties does not override Equals, so List.Contains checks for
                // the same instance only; a second object with the same ColumnName is still added.
                if(!this.Contains(item))
                {
                    this.Add(item);
                }
            }
        }
    }
}
