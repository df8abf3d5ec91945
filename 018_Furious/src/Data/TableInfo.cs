using System;
using System.Data;

namespace Furious.Data
{
    /// <summary>
    /// Selvirio.Data.TableInfo with the field list that this framework's schema calls read and
    /// write (<see cref="FieldCollection"/> lives here, so Selvirio's class cannot hold it).
    /// </summary>
    [Serializable]
    public class TableInfo : Selvirio.Data.TableInfo
    {
        private FieldCollection fields;

        public FieldCollection Fields
        {
            get { return fields ?? (fields = new FieldCollection(this)); }
            set { fields = value; }
        }

        public TableInfo()
        {
        }

        public TableInfo(string tableName)
            : base(tableName)
        {
        }

        public TableInfo(DataTable table, string tableName)
            : base(table, tableName)
        {
        }
    }
}
