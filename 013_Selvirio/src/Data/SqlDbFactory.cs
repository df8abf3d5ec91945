/*
 * Overrides DbFactoryBase with SQL Server pieces: opened SqlConnections, SqlCommands carrying a
 * settable timeout, parameters, adapters and a command builder. It also supplies T-SQL text for
 * row limits and table changes. GetDataTableSchema counts matching user tables in sysobjects
 * before reading an empty result for the columns. The script builders turn DataColumn metadata
 * into CREATE TABLE, ALTER TABLE ADD, sp_rename and UPDATE ... convert statements, bracket-quoting
 * names through QuoteName and mapping CLR types through GetDbTypeStr.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using Selvirio.Common;
using System.Data.Common;

namespace Selvirio.Data
{
    public class SqlDbFactory : DbFactoryBase
    {
        public SqlDbFactory()
        {
            // Thirty seconds is the default. CreateDbCommand copies the current value onto each
            // new command, so a later change affects only commands created afterwards.
            ExecuteTimeoutSeconds = 30;
        }

        public override System.Data.IsolationLevel CreateDefaultIsolationLevel()
        {
            return IsolationLevel.ReadCommitted;
        }

        /// <summary>
        /// Only text that starts with SELECT in any case after leading whitespace is rewritten; an
        /// EXEC or WITH query comes back unchanged and unlimited. For example, '  select distinct a
        /// from t' with topCount 5 becomes 'SELECT DISTINCT TOP 5  a from t', since T-SQL puts TOP
        /// after DISTINCT.
        /// </summary>
        public override string BuildSelectCommandWithTopLimit(string commandText, int topCount)
        {
            if (!commandText.TrimStart().StartsWith("SELECT", StringComparison.InvariantCultureIgnoreCase))
                return commandText;
            var rest = commandText.TrimStart().Substring("SELECT".Length).TrimStart();
            // DISTINCT counts only as a whole word: the next character must not be a letter, digit
            // or underscore. 'SELECT DISTINCTID FROM t' therefore becomes 'SELECT TOP 5
            // DISTINCTID FROM t'.
            if (rest.Length > "DISTINCT".Length && rest.StartsWith("DISTINCT", StringComparison.InvariantCultureIgnoreCase)
                && !char.IsLetterOrDigit(rest["DISTINCT".Length]) && rest["DISTINCT".Length] != '_')
                return string.Format("SELECT DISTINCT TOP {0} {1}", topCount, rest.Substring("DISTINCT".Length));
            return string.Format("SELECT TOP {0} {1}", topCount, commandText.TrimStart().Substring("SELECT".Length));
        }

        public override DbConnection CreateDbConnection(string connectionString)
        {
            var connection = new SqlConnection(connectionString);
            // Opened before it is returned, so callers get a live connection and must close or
            // dispose it.
            connection.Open();
            return connection;
        }

        public int ExecuteTimeoutSeconds { get; set; }

        public override DbParameter CreateDbParameter(string parameterName, object value)
        {
            return new SqlParameter(parameterName, value);
        }

        public override DbCommand CreateDbCommand(DbConnection connection, string commandText)
        {
            return new SqlCommand(commandText, (SqlConnection) connection) { CommandTimeout = ExecuteTimeoutSeconds };
        }

        public override DbCommand CreateDbCommand(DbTransaction transaction, string commandText)
        {
            // Reuses the transaction's connection and enlists the command. SqlClient refuses to
            // run a command on a connection with a pending local transaction unless Transaction is
            // set.
            var cmd = CreateDbCommand(transaction.Connection, commandText);
            cmd.Transaction = transaction;
            return cmd;
        }

        public override DbDataAdapter CreateDbDataAdapter(DbCommand command)
        {
            return new SqlDataAdapter((SqlCommand)command);
        }

        protected override DataTable GetDataTableSchema(DbTransaction dbTrans, string tableName)
        {
            // Counts user tables (type 'U') with that name, with the name bound as a parameter. A
            // zero count returns null before any query touches a missing table.
            var isTableCmd = this.CreateDbCommand(dbTrans, "SELECT COUNT(name) FROM sysobjects WHERE type='U' AND name=@tName");
            var paramTb = this.CreateDbParameter("@tName",tableName);
            isTableCmd.Parameters.Add(paramTb);
            var colCountObj = isTableCmd.ExecuteScalar();
            if (colCountObj == null || colCountObj == DBNull.Value || ((int)colCountObj) == 0)
            {
                return null;
            }

            // WHERE 1=0 returns no rows, so Fill only creates the typed columns of an empty table
            // named tableName.
            var cmdTbSchema = this.CreateDbCommand(dbTrans, "SELECT * FROM " + QuoteName(tableName) + " WHERE 1=0");
            using (var adapter = CreateDbDataAdapter(cmdTbSchema))
            {
                var dataTable = new DataTable { TableName = tableName };
                adapter.Fill(dataTable);
                return dataTable;
            }
        }

        protected override void CreateDataTable(DbTransaction dbTrans, string tableName, DataTable tableSchema)
        {
            var sb = new StringBuilder();
            sb.AppendLine("create table " + QuoteName(tableName) + "(");
            // Each column becomes '[name] type', optionally followed by NOT NULL and primary key,
            // with commas only between columns. For example, an Int32 primary-key column Id gives
            // '[Id] int NOT NULL primary key', because key columns disallow nulls.
            for (var i = 0; i < tableSchema.Columns.Count;i++ )
            {
                var dcol = tableSchema.Columns[i];
                sb.Append(QuoteName(dcol.ColumnName)+" "+GetDbTypeStr(dcol.DataType, dcol.MaxLength));
                //列是否允许为null
                if (!dcol.AllowDBNull)
                {
                    sb.Append(" NOT NULL");
                }
                //判断是否是主键
                if (tableSchema.PrimaryKey.Contains(dcol))
                {
                    sb.Append(" primary key");
                }
                if (i + 1 < tableSchema.Columns.Count)
                {
                    sb.AppendLine(",");
                }
            }
            sb.AppendLine(")");
            //创建列和类型
            this.CreateDbCommand(dbTrans, sb.ToString()).ExecuteNonQuery();
        }

        /// <summary>
        /// Only NOT NULL may follow the type. A non-nullable Int64 column Qty on Orders gives
        /// 'ALTER TABLE [Orders] ADD [Qty] bigint NOT NULL'.
        /// </summary>
        protected override string CreateAppendColumnScript(string tableName, DataColumn colInfo)
        {
            var script = new StringBuilder();
            script.Append("ALTER TABLE " + QuoteName(tableName) + " ADD " + QuoteName(colInfo.ColumnName) + " " + GetDbTypeStr(colInfo.DataType, colInfo.MaxLength));
            if (!colInfo.AllowDBNull)
            {
                script.Append(" NOT NULL");
            }
            return script.ToString();
        }

        protected override string CreateRenameColumnScript(string tableName, DataColumn currColName, DataColumn newColName)
        {
            // sp_rename takes names as string literals, so quotes are doubled instead of
            // bracket-quoted. Renaming Orders.Qty to Amount gives sp_rename
            // 'Orders.Qty','Amount','column'.
            return "sp_rename '" + EscapeLiteral(tableName) + "." + EscapeLiteral(currColName.ColumnName) + "'," +
                                                    "'" + EscapeLiteral(newColName.ColumnName) + "'," +
                                                    "'column'";
        }

        protected override string CreateConvertDateTypeUpdateScript(string tableName, DataColumn currColName, DataColumn newColName)
        {
            // Fills currColName with newColName's values converted to currColName's type, as in
            // update [T] set [Price]=convert(numeric(28, 10), [PriceText]).
            return "update " + QuoteName(tableName) + " set " + QuoteName(currColName.ColumnName) + "=" +
                   "convert(" + GetDbTypeStr(currColName.DataType, currColName.MaxLength) + ", " + QuoteName(newColName.ColumnName) +
                   ")";
        }

        private static string QuoteName(string name)
        {
            // Doubling ']' keeps a name inside its brackets: 'a]b' becomes '[a]]b]', and null
            // becomes '[]'.
            return "[" + (name ?? string.Empty).Replace("]", "]]") + "]";
        }

        private static string EscapeLiteral(string value)
        {
            return (value ?? string.Empty).Replace("'", "''");
        }

        /// <summary>
        /// Maps the CLR type name onto a DbType name (byte[] maps to Binary), so only types whose Name is also a DbType
        /// member are accepted; anything else throws from Enum.Parse or falls to the default case.
        /// </summary>
        private string GetDbTypeStr(Type ilType, int nvarcharLen = 64)
        {
            var t = ilType == typeof(byte[])
                ? System.Data.DbType.Binary
                : (System.Data.DbType)Enum.Parse(typeof(System.Data.DbType), ilType.Name);
            switch (t)
            {
                case System.Data.DbType.Boolean:
                    return "bit";
                case System.Data.DbType.Int32:
                    return "int";
                case System.Data.DbType.Int16:
                    return "smallint";
                case System.Data.DbType.Int64:
                    return "bigint";
                case System.Data.DbType.Decimal:
                case System.Data.DbType.Single:
                case System.Data.DbType.Double:
                    // All three share numeric(28, 10), which keeps ten fractional and eighteen
                    // integer digits.
                    return "numeric(28, 10)";
                case System.Data.DbType.Binary:
                    return "image";
                case System.Data.DbType.Guid:
                    return "uniqueidentifier";
                case System.Data.DbType.DateTime:
                    return "datetime";
                case System.Data.DbType.String:
                    // A length of 0 gives nvarchar(MAX), -1 (DataColumn's default MaxLength) gives
                    // nvarchar(64), and 100 gives nvarchar(100).
                    var len = nvarcharLen==0?"MAX":nvarcharLen.ToString();
                    len = nvarcharLen == -1 ? "64" : len;
                    return "nvarchar("+len+")";
                default:
                    throw new NotSupportedException("unknow ilType:" + ilType.FullName);
            }
        }

        public override DbCommandBuilder CreateDbCommandBuilder(DbDataAdapter dbDataAdapter)
        {
            // OverwriteChanges makes generated UPDATE and DELETE match rows by primary key only,
            // and SetAllValues false limits UPDATE to changed columns.
            return new SqlCommandBuilder((SqlDataAdapter) dbDataAdapter)
                       {
                           ConflictOption = ConflictOption.OverwriteChanges,
                           SetAllValues = false
                       };
        }
    }
}
