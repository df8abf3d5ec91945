// Stand-in for System.Data.SQLite's SQLiteDataAdapter: the framework's DbDataAdapter over SQLiteCommand.
using System.Data;
using System.Data.Common;

namespace System.Data.SQLite
{
    public sealed class SQLiteDataAdapter : DbDataAdapter
    {
        public event EventHandler<RowUpdatingEventArgs> RowUpdating;

        public SQLiteDataAdapter(SQLiteCommand command)
        {
            SelectCommand = command;
        }

        protected override void OnRowUpdating(RowUpdatingEventArgs value)
        {
            var handler = RowUpdating;
            if (handler != null)
                handler(this, value);
        }
    }
}
