/*
 * Defines the provider-neutral contract for creating connections, commands, parameters, adapters
 * and command builders, and implements one shared routine that brings a database table's columns
 * in line with a DataTable description. CreateOrUpdateSchema reads the live table's columns
 * through GetDataTableSchema. When that returns null it creates the whole table; otherwise it adds
 * missing columns and rebuilds columns whose CLR type differs, running each command on the
 * caller's transaction. The SQL text comes from the subclasses' script methods, so this class
 * decides only which scripts run and in what order.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Linq;

namespace Selvirio.Data
{
    [Serializable]
    public abstract class DbFactoryBase : IDbFactory
    {
        public abstract DbCommandBuilder CreateDbCommandBuilder(DbDataAdapter dbDataAdapter);

        public abstract IsolationLevel CreateDefaultIsolationLevel();

        public abstract string BuildSelectCommandWithTopLimit(string commandText, int topCount);

        public abstract DbConnection CreateDbConnection(string connectionString);

        public abstract DbParameter CreateDbParameter(string parameterName, object value);

        public abstract DbCommand CreateDbCommand(DbConnection connection, string commandText);

        public abstract DbCommand CreateDbCommand(DbTransaction transaction, string commandText);

        public abstract DbDataAdapter CreateDbDataAdapter(DbCommand command);

        /// <summary>
        /// Looked up on every access by the runtime type, so warnings carry the concrete factory's
        /// name rather than DbFactoryBase.
        /// </summary>
        protected log4net.ILog Logger => log4net.LogManager.GetLogger(this.GetType());

        public void CreateOrUpdateSchema(DbTransaction transaction, string tableName, DataTable tableSchema)
        {
            DataTable currTableSchema = GetDataTableSchema(transaction, tableName);
            if (currTableSchema == null)
            {
                CreateDataTable(transaction, tableName, tableSchema);
            }
            else//update schema
            {
                // Only columns named in tableSchema are visited; columns that exist only in the
                // database are left in place, so this method drops no column.
                foreach(DataColumn column in tableSchema.Columns)
                {
                    if (!currTableSchema.Columns.Contains(column.ColumnName))
                    {
                        string appendColumnScript = this.CreateAppendColumnScript(tableName, column);
                        CreateDbCommand(transaction, appendColumnScript).ExecuteNonQuery();
                    }
                    else if (currTableSchema.Columns[column.ColumnName].DataType != column.DataType)
                    {
                        Logger.Warn(tableName + "->" + column.ColumnName + " type not march:"
                        + currTableSchema.Columns[column.ColumnName].DataType.FullName + ":" + column.DataType.FullName);

                        // Picks a backup name for the existing column: for Price it tries
                        // Price_bak, then Price_bak1, Price_bak2 and so on until it finds a name
                        // absent from currTableSchema. That schema is the one read at the start
                        // and is not refreshed as columns are added.
                        string newColName = column.ColumnName + "_bak";
                        int flag = 1;
                        while(currTableSchema.Columns.Contains(newColName))
                        {
                            newColName = string.Format("{0}_bak{1}", column.ColumnName, flag++);
                        }
                        DataColumn tmpColumn = new DataColumn(newColName, currTableSchema.Columns[column.ColumnName].DataType);

                        // Order matters: the old column must be renamed away before a column of
                        // the same name can be added, and the values can be converted back only
                        // once both columns exist.
                        string renameColumnScript = this.CreateRenameColumnScript(tableName, column, tmpColumn);
                        CreateDbCommand(transaction, renameColumnScript).ExecuteNonQuery();
                        string appendColumnScript = this.CreateAppendColumnScript(tableName, column);
                        CreateDbCommand(transaction, appendColumnScript).ExecuteNonQuery();
                        string convertDataUpdateScript = this.CreateConvertDateTypeUpdateScript(tableName, column, tmpColumn);
                        CreateDbCommand(transaction, convertDataUpdateScript).ExecuteNonQuery();
                    }
                }
            }
        }

        /// <summary>
        /// Must return null when the table does not exist, because that null is what sends
        /// CreateOrUpdateSchema down the create path.
        /// </summary>
        protected abstract DataTable GetDataTableSchema(DbTransaction dbTrans, string tableName);

        protected abstract void CreateDataTable(DbTransaction dbTrans, string tableName, DataTable tableSchema);

        protected abstract string CreateAppendColumnScript(string tableName, DataColumn colInfo);

        protected abstract string CreateRenameColumnScript(string tableName, DataColumn currColName, DataColumn newColName);
        protected abstract string CreateConvertDateTypeUpdateScript(string tableName, DataColumn currColName, DataColumn newColName);
    }
}
