/*
 * Keeps SmartColumn objects in a list that can also be searched by FieldName. Names are matched
 * case-insensitively under the current culture. The indexer gives null when no name matches, and
 * adding an array skips columns already present.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Selvirio.Data
{
    public class ColumnCollection : List<SmartColumn>
    {
        public SmartColumn this[string columnName]
        {
            get
            {
                return this.FirstOrDefault(column => string.Equals(column.FieldName, columnName, StringComparison.CurrentCultureIgnoreCase));
            }
        }

        public bool Contains(string columnName)
        {
            return this.Any(column => string.Equals(column.FieldName, columnName, StringComparison.CurrentCultureIgnoreCase));
        }

        public void AddRange(SmartColumn[] columns)
        {
            if(columns == null)
            {
                return;
            }

            foreach (var column in columns)
            {
                // Uses List.Contains(SmartColumn), so a duplicate is judged by SmartColumn
                // equality, not by FieldName.
                if(!this.Contains(column))
                {
                    this.Add(column);
                }
            }
        }
    }
}
