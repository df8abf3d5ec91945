// Stand-in for System.Data.SQLite's SQLiteParameter and SQLiteParameterCollection: plain holders that
// SQLiteCommand turns into Mono.Data.Sqlite parameters when it runs.
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.SQLite
{
    public sealed class SQLiteParameter : DbParameter
    {
        private DbType dbType = DbType.String;
        private bool dbTypeSet;

        public SQLiteParameter()
        {
            Direction = ParameterDirection.Input;
            SourceVersion = DataRowVersion.Current;
        }

        public SQLiteParameter(string parameterName) : this()
        {
            ParameterName = parameterName;
        }

        public SQLiteParameter(string parameterName, object value) : this(parameterName)
        {
            Value = value;
        }

        public override DbType DbType
        {
            // Left unset, this gives String whatever Value holds, whereas System.Data.SQLite's
            // parameter infers the type from a non-null Value.
            get { return dbType; }
            set { dbType = value; dbTypeSet = true; }
        }

        public override ParameterDirection Direction { get; set; }

        public override bool IsNullable { get; set; }

        public override string ParameterName { get; set; }

        public override int Size { get; set; }

        public override string SourceColumn { get; set; }

        public override bool SourceColumnNullMapping { get; set; }

        public override DataRowVersion SourceVersion { get; set; }

        public override object Value { get; set; }

        public override void ResetDbType()
        {
            dbType = DbType.String;
            dbTypeSet = false;
        }

        // Without a DbType set, the value is bound by its own type.
        internal SqliteParameter ToInner()
        {
            var inner = new SqliteParameter(ParameterName, Value ?? DBNull.Value);
            if (dbTypeSet)
                inner.DbType = dbType;
            inner.Direction = Direction;
            inner.Size = Size;
            return inner;
        }
    }

    public sealed class SQLiteParameterCollection : DbParameterCollection
    {
        private readonly List<SQLiteParameter> items = new List<SQLiteParameter>();

        public override int Count { get { return items.Count; } }

        public override object SyncRoot { get { return ((ICollection)items).SyncRoot; } }

        public override int Add(object value)
        {
            items.Add((SQLiteParameter)value);
            return items.Count - 1;
        }

        public override void AddRange(Array values)
        {
            foreach (object value in values)
                Add(value);
        }

        public override void Clear()
        {
            items.Clear();
        }

        public override bool Contains(object value)
        {
            return items.Contains(value as SQLiteParameter);
        }

        public override bool Contains(string value)
        {
            return IndexOf(value) >= 0;
        }

        public override void CopyTo(Array array, int index)
        {
            ((ICollection)items).CopyTo(array, index);
        }

        public override IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }

        protected override DbParameter GetParameter(int index)
        {
            return items[index];
        }

        protected override DbParameter GetParameter(string parameterName)
        {
            int index = IndexOf(parameterName);
            if (index < 0)
                throw new IndexOutOfRangeException(parameterName);
            return items[index];
        }

        public override int IndexOf(object value)
        {
            return items.IndexOf(value as SQLiteParameter);
        }

        public override int IndexOf(string parameterName)
        {
            return items.FindIndex(p => string.Equals(p.ParameterName, parameterName, StringComparison.OrdinalIgnoreCase));
        }

        public override void Insert(int index, object value)
        {
            items.Insert(index, (SQLiteParameter)value);
        }

        public override void Remove(object value)
        {
            items.Remove((SQLiteParameter)value);
        }

        public override void RemoveAt(int index)
        {
            items.RemoveAt(index);
        }

        public override void RemoveAt(string parameterName)
        {
            RemoveAt(IndexOf(parameterName));
        }

        protected override void SetParameter(int index, DbParameter value)
        {
            items[index] = (SQLiteParameter)value;
        }

        protected override void SetParameter(string parameterName, DbParameter value)
        {
            SetParameter(IndexOf(parameterName), value);
        }
    }
}
