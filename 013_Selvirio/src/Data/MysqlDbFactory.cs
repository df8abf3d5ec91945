/*
 * MySQL implementation of the factory contract. It creates MySqlClient connections, commands,
 * parameters and adapters, appends a LIMIT clause to SELECT text, and supplies the schema routines
 * that CreateOrUpdateSchema drives, quoting identifiers with backticks in CREATE TABLE. Every
 * command gets ExecuteTimeoutSeconds as its timeout, because the transaction overload of
 * CreateDbCommand goes through the connection overload. Column types come from GetDbTypeStr, which
 * maps CLR types to MySQL type names.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text;
using MySql.Data.MySqlClient;

namespace Selvirio.Data
{
    public class MysqlDbFactory : DbFactoryBase
    {
        /// <summary>
        /// Seconds applied as CommandTimeout to each command this factory creates; the value is 30
        /// unless changed, and a change affects only commands created afterwards.
        /// </summary>
        public int ExecuteTimeoutSeconds { get; set; }

        public MysqlDbFactory()
        { 
            ExecuteTimeoutSeconds = 30;
        }

        public override DbDataAdapter CreateDbDataAdapter(DbCommand command)
        {
            return new MySqlDataAdapter((MySqlCommand)command);
        }

        public override DbCommandBuilder CreateDbCommandBuilder(DbDataAdapter dbDataAdapter)
        {
            // With SetAllValues false, generated UPDATEs set only the columns that changed.
            return new MySqlCommandBuilder((MySqlDataAdapter)dbDataAdapter)
            {
                ConflictOption = ConflictOption.OverwriteChanges,
                SetAllValues = false
            };
        }

        public override IsolationLevel CreateDefaultIsolationLevel()
        {
            return IsolationLevel.Serializable;
        }

        public override string BuildSelectCommandWithTopLimit(string commandText, int topCount)
        {
            if (!commandText.TrimStart().StartsWith("SELECT", StringComparison.InvariantCultureIgnoreCase) || topCount <= 0)
            {
                return commandText;
            }
            // Example: "SELECT * FROM t" with topCount 20 becomes "SELECT * FROM t limit 0,20"; a
            // topCount of 0 or less, or text that is not a SELECT, comes back unchanged.
            return string.Format("{0} limit 0,{1}", commandText, topCount);
        }

        protected override DataTable GetDataTableSchema(DbTransaction dbTrans, string tableName)
        {
            // Binds the table name as a parameter to SHOW TABLES LIKE; ExecuteScalar gives null
            // when no row matches, which means the table is missing.
            DbCommand showTablesCmd = CreateDbCommand(dbTrans, "show tables like @tName");
            var pm = CreateDbParameter("@tName", tableName);
            showTablesCmd.Parameters.Add(pm);
            object result = showTablesCmd.ExecuteScalar();
            if (result == null || result == DBNull.Value)
                return null;
            // Reads no rows, only the column layout, which the adapter turns into typed
            // DataColumns.
            var selectTableScript = "SELECT * FROM " + tableName + " WHERE 1=0";
            DbCommand cmd = CreateDbCommand(dbTrans, selectTableScript);
            using (DbDataAdapter da = this.CreateDbDataAdapter(cmd))
            {
                DataTable firstTable = new DataTable() { TableName = tableName };
                da.Fill(firstTable);
                return firstTable;
            }
        }

        protected override void CreateDataTable(DbTransaction dbTrans, string tableName, DataTable tableSchema)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("create table " + tableName + "(");
            for (int i = 0; i < tableSchema.Columns.Count; i++)
            {
                DataColumn col = tableSchema.Columns[i];
                sb.Append("`" + col.ColumnName + "` " + GetDbTypeStr(col.DataType, col.MaxLength));
                if (!col.AllowDBNull)
                {
                    sb.Append(" NOT NULL");
                }
                // With PrimaryKey {Id} the line reads `Id` int NOT NULL primary key. With {A, B},
                // no column gets the inline clause, and primary key (`A`,`B`) follows the last
                // column instead.
                if (tableSchema.PrimaryKey.Length == 1 && tableSchema.PrimaryKey.Contains(col))
                {
                    sb.Append(" primary key");
                }
                if (i + 1 < tableSchema.Columns.Count)
                {
                    sb.AppendLine(",");
                }
            }
            if (tableSchema.PrimaryKey.Length > 1)
            {
                sb.AppendLine(",");
                sb.Append("primary key (" + string.Join(",", tableSchema.PrimaryKey.Select(c => "`" + c.ColumnName + "`")) + ")");
            }
            sb.AppendLine(")");
            var cmd = CreateDbCommand(dbTrans, sb.ToString());
            cmd.ExecuteNonQuery();
        }

        protected override string CreateAppendColumnScript(string tableName, DataColumn colInfo)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("ALTER TABLE `" + tableName + "` ADD " + colInfo.ColumnName + " " + GetDbTypeStr(colInfo.DataType, colInfo.MaxLength));
            if (!colInfo.AllowDBNull)
            {
                sb.Append(" NOT NULL");
            }
            return sb.ToString();
        }

        protected override string CreateRenameColumnScript(string tableName, DataColumn currColName, DataColumn newColName)
        {
            // MySQL's CHANGE renames a column and restates its type in one statement, so a type
            // string is part of the rename.
            return "alter table `" + tableName + "` change " + currColName.ColumnName + " " + newColName.ColumnName + " " + GetDbTypeStr(currColName.DataType, currColName.MaxLength);
        }

        protected override string CreateConvertDateTypeUpdateScript(string tableName, DataColumn currColName, DataColumn newColName)
        {
            // Copies the backup column's values into the new column, cast to the new column's SQL
            // type.
            return "update `" + tableName + "` set " + currColName.ColumnName + "=CAST(" + newColName.ColumnName + " AS " + GetDbTypeStr(currColName.DataType, currColName.MaxLength) + ")";
        }

        private string GetDbTypeStr(System.Type ilType, int nvarcharLen = 64)
        {
            // Byte arrays map to DbType.Binary, and other types are parsed by their short CLR
            // name. So Int16 and Int32 both become int and UInt64 becomes bigint, while a type
            // such as Byte parses but reaches default and throws NotSupportedException.
            DbType dbType = ilType == typeof(byte[]) ? DbType.Binary : (DbType)System.Enum.Parse(typeof(DbType), ilType.Name);
            switch (dbType)
            {
                case DbType.Boolean:
                    return "tinyint(1)";
                case DbType.Int16:
                case DbType.Int32:
                    return "int";
                case DbType.Int64:
                case DbType.UInt64:
                    return "bigint";
                case DbType.Decimal:
                case DbType.Double:
                case DbType.Single:
                    return "numeric(28, 10)";
                case DbType.Binary:
                    return "blob";
                case DbType.Guid:
                    return "char(36)";
                case DbType.DateTime:
                    return "datetime";
                case DbType.String:
                    // Here MaxLength 0 gives nvarchar(2000) instead of MAX, and -1 gives
                    // nvarchar(64).
                    string lenstr = nvarcharLen == 0 ? "2000" : nvarcharLen.ToString();
                    lenstr = nvarcharLen == -1 ? "64" : lenstr;
                    return "nvarchar(" + lenstr + ")";
                default:
                    throw new System.NotSupportedException("unknow ilType:" + ilType.FullName);
            }
        }

        public override DbConnection CreateDbConnection(string connectionString)
        {
            // The connection is opened before it is returned, so callers get a live connection and
            // must close it themselves.
            DbConnection conn = new MySqlConnection(connectionString);
            conn.Open();
            return conn;
        }

        public override DbParameter CreateDbParameter(string parameterName, object value)
        {
            return new MySqlParameter(parameterName, value);
        }

        public override DbCommand CreateDbCommand(DbConnection connection, string commandText)
        {
            return new MySqlCommand(commandText, (MySqlConnection)connection) { CommandTimeout = this.ExecuteTimeoutSeconds };
        }

        public override DbCommand CreateDbCommand(DbTransaction transaction, string commandText)
        {
            DbCommand cmd = CreateDbCommand(transaction.Connection, commandText);
            cmd.Transaction = transaction;
            return cmd;
        }
    }
}
