// Stand-in for ADODB's Recordset, Fields and Field: a recordset over the rows of a DataTable, read forward
// with EOF, Fields[name or ordinal].Value and MoveNext. Field names match case-insensitively, as in ADO.
using System;
using System.Data;

namespace ADODB
{
    public class Recordset
    {
        private readonly DataTable rows;
        private int position;

        /// <summary>A recordset positioned on the first of <paramref name="rows"/>.</summary>
        public Recordset(DataTable rows)
        {
            this.rows = rows;
            Fields = new Fields(this);
        }

        public bool EOF
        {
            get { return position >= rows.Rows.Count; }
        }

        public Fields Fields { get; private set; }

        public void MoveNext()
        {
            if (EOF)
                throw new InvalidOperationException("Either BOF or EOF is True, or the current record has been deleted.");
            position++;
        }

        internal object GetValue(object index)
        {
            if (EOF)
                throw new InvalidOperationException("Either BOF or EOF is True, or the current record has been deleted.");
            DataColumn column = ColumnOf(index);
            return rows.Rows[position][column];
        }

        internal DataColumn ColumnOf(object index)
        {
            DataColumn column = index is string ? rows.Columns[(string)index] : rows.Columns[Convert.ToInt32(index)];
            if (column == null)
                throw new IndexOutOfRangeException("Item cannot be found in the collection corresponding to the requested name or ordinal: " + index);
            return column;
        }
    }

    public class Fields
    {
        private readonly Recordset recordset;

        internal Fields(Recordset recordset)
        {
            this.recordset = recordset;
        }

        public Field this[object index]
        {
            get { return new Field(recordset, recordset.ColumnOf(index).ColumnName); }
        }
    }

    public class Field
    {
        private readonly Recordset recordset;

        internal Field(Recordset recordset, string name)
        {
            this.recordset = recordset;
            Name = name;
        }

        public string Name { get; private set; }

        /// <summary>The field's value in the current record (DBNull for a null).</summary>
        public object Value
        {
            get { return recordset.GetValue(Name); }
        }
    }
}
