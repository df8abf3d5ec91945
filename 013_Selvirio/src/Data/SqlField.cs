/*
 * Holds a field's full name, alias and plain name. ToString gives 'Alias (FullName)' when an alias
 * is set, e.g. 'Total (o.Amount)', and otherwise FullName alone.
 */
using System;

namespace Selvirio.Data
{
    [Serializable]
    public class SqlField
    {
        public string FullName { get; set; }

        public string FieldAlias { get; set; }

        public string FieldName { get; set; }

        public override string ToString()
        {
            if (!string.IsNullOrEmpty(FieldAlias))
                return String.Format("{0} ({1})", FieldAlias, FullName);
            return FullName;
        }
    }
}
