// Stand-in for System.Data.SQLite's SQLiteCommandBuilder: the framework's DbCommandBuilder, building
// INSERT/UPDATE/DELETE for a SQLiteDataAdapter from its select command's key information.
using System.Data;
using System.Data.Common;

namespace System.Data.SQLite
{
    public sealed class SQLiteCommandBuilder : DbCommandBuilder
    {
        public SQLiteCommandBuilder()
        {
            QuotePrefix = "[";
            QuoteSuffix = "]";
        }

        public SQLiteCommandBuilder(SQLiteDataAdapter adapter) : this()
        {
            DataAdapter = adapter;
        }

        /// <summary>
        /// Empty here: built parameters get no DbType from the schema row and bind by their value's
        /// type, whereas System.Data.SQLite's builder sets the DbType from the row.
        /// </summary>
        protected override void ApplyParameterInfo(DbParameter parameter, DataRow row, StatementType statementType, bool whereClause)
        {
        }

        protected override string GetParameterName(int parameterOrdinal)
        {
            return "@param" + parameterOrdinal;
        }

        protected override string GetParameterName(string parameterName)
        {
            return "@" + parameterName;
        }

        protected override string GetParameterPlaceholder(int parameterOrdinal)
        {
            return "@param" + parameterOrdinal;
        }

        protected override void SetRowUpdatingHandler(DbDataAdapter adapter)
        {
            if (adapter == DataAdapter)
                ((SQLiteDataAdapter)adapter).RowUpdating -= OnRowUpdating;
            else
                ((SQLiteDataAdapter)adapter).RowUpdating += OnRowUpdating;
        }

        private void OnRowUpdating(object sender, RowUpdatingEventArgs e)
        {
            RowUpdatingHandler(e);
        }
    }
}
