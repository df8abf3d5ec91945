/*
 * Provides the SQLite forms of the DbFactoryBase operations: opened connections, commands,
 * parameters, adapters and command builders, plus schema work. Commands built from a transaction
 * reuse that transaction's connection, and the schema methods run inside the caller's transaction.
 * GetDataTableSchema reads a table's columns, while CreateDataTable and CreateAppendColumnScript
 * turn DataColumn definitions into DDL through GetDbTypeStr. Column rename and type conversion
 * throw NotSupportedException.
 */
using System;
using System.Data.Common;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;
using Selvirio.Common;
using System.Data.SQLite;
using System.IO;
using System.Linq;

namespace Selvirio.Data
{
	/// <summary> SQLite 数据库。
	/// </summary>
    public class SqliteDbFactory : DbFactoryBase
    {
        #region DbFactorBase 成员

        public override IsolationLevel CreateDefaultIsolationLevel()
        {
            return IsolationLevel.Serializable;
        }

        public override string BuildSelectCommandWithTopLimit(string commandText, int topCount)
        {
            // Only SELECT statements with a positive count are changed. 'limit 0,N' skips no rows
            // and keeps N, so topCount 10 appends ' limit 0,10'.
            if (!commandText.TrimStart().StartsWith("SELECT", StringComparison.InvariantCultureIgnoreCase) || topCount <= 0)
                return commandText;
            return string.Format("{0} limit 0,{1}", commandText, topCount);
        }

        public override DbConnection CreateDbConnection(string connectionString)
        {
            var db3FullPath = connectionString;

            // The lazy group takes the text after the first '=' that follows 'Data Source', up to
            // the next ';', matching case-sensitively. Without a ';' there is no match, and the
            // whole connection string is checked as the path instead.
            var regularExpression =new Regex("Data Source.*?=(?<db3FullPath>.*?);", RegexOptions.None);
            var match = regularExpression.Match(connectionString);
            if (match.Success)
            {
                db3FullPath = match.Groups["db3FullPath"].Value;
            }
            //使用相对路径。
            if (db3FullPath.Trim().StartsWith(@"~\") || db3FullPath.Trim().StartsWith(@".\"))
            {
                // A path starting with '~\' or '.\' is made absolute under
                // Global.CurrentDirectory, so '.\data\app.db3' becomes CurrentDirectory combined
                // with 'data\app.db3'. That text is swapped into the connection string.
                var relativePath = db3FullPath.Trim().Substring(2);
                connectionString = connectionString.Replace(db3FullPath, Path.Combine(Selvirio.Common.Global.CurrentDirectory, relativePath));
            }

            var conn = new SQLiteConnection(connectionString);
            // The connection is returned already open and is not disposed here, so the caller owns
            // closing it.
            conn.Open();

            return conn;
        }

        public override DbParameter CreateDbParameter(string parameterName, object value)
        {
            return new SQLiteParameter(parameterName, value);
        }

        public override DbCommand CreateDbCommand(DbConnection connection, string commandText)
        {
            return new SQLiteCommand(commandText, (SQLiteConnection)connection);
        }

        public override DbCommand CreateDbCommand(DbTransaction transaction, string commandText)
        {
            // The command runs on the transaction's own connection and is enlisted in that
            // transaction.
            DbCommand cmd = CreateDbCommand(transaction.Connection, commandText);
            cmd.Transaction = transaction;
            return cmd;
        }

        public override DbDataAdapter CreateDbDataAdapter(DbCommand command)
        {
            return new SQLiteDataAdapter((SQLiteCommand)command);
        }

        protected override DataTable GetDataTableSchema(DbTransaction dbTrans, string tableName)
        {
            //判断表是否存在
            DbCommand cmd = CreateDbCommand(dbTrans, @"SELECT COUNT(*) FROM sqlite_master where type='table' and name like @tName");
            // LIKE compares ASCII letters case-insensitively and treats '%' and '_' in tableName
            // as wildcards. COUNT comes back as a long, and zero makes the method return null.
            DbParameter param = CreateDbParameter("@tName", tableName);
            cmd.Parameters.Add(param);
            object ret = cmd.ExecuteScalar();
            if (ret == null || ret == DBNull.Value || (long)ret == 0) return null;

            // WHERE 1=0 returns no rows, so Fill only creates the columns, leaving an empty table
            // that carries the schema.
            DbCommand dbCmd = CreateDbCommand(dbTrans, "SELECT * FROM " + tableName + " WHERE 1=0");

            using (DbDataAdapter adapter = CreateDbDataAdapter(dbCmd))
            {
                DataTable tableSchema = new DataTable()
                {
                    TableName = tableName
                };

                adapter.Fill(tableSchema);
                return tableSchema;
            }
        }

        protected override void CreateDataTable(DbTransaction dbTrans, string tableName, DataTable tableSchema)
        {
            // Builds one 'name type [NOT NULL] [primary key]' entry per column, separated by
            // commas, and executes it inside dbTrans.
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("create table " + tableName + "(");
            for (int i = 0; i < tableSchema.Columns.Count; i++)
            {
                DataColumn col = tableSchema.Columns[i];
                sb.Append(col.ColumnName + " " + this.GetDbTypeStr(col.DataType, col.MaxLength));
                if (!col.AllowDBNull)
                    sb.Append(" NOT NULL");

                // A single key column gets "primary key" inline; a composite key is emitted once,
                // as a table constraint after the columns.
                if (tableSchema.PrimaryKey.Length == 1 && tableSchema.PrimaryKey.Contains(col))
                    sb.Append(" primary key");

                if (i + 1 < tableSchema.Columns.Count)
                    sb.AppendLine(",");
            }
            // For key columns A and B, this adds a final 'primary key (A,B)' line after the
            // columns.
            if (tableSchema.PrimaryKey.Length > 1)
            {
                sb.AppendLine(",");
                sb.Append("primary key (" + string.Join(",", tableSchema.PrimaryKey.Select(c => c.ColumnName)) + ")");
            }
            sb.AppendLine(")");
            var cmd = this.CreateDbCommand(dbTrans, sb.ToString());
            cmd.ExecuteNonQuery();
        }

        protected override string CreateAppendColumnScript(string tableName, DataColumn colInfo)
        {
            StringBuilder sb = new StringBuilder();
            // Only returns the ALTER TABLE text; running it is left to the caller.
            sb.Append("ALTER TABLE " + tableName + " ADD " + colInfo.ColumnName + " " + this.GetDbTypeStr(colInfo.DataType, colInfo.MaxLength));
            if (!colInfo.AllowDBNull)
                sb.Append(" NOT NULL");

            return sb.ToString();
        }

        protected override string CreateRenameColumnScript(string tableName, DataColumn currColName, DataColumn newColName)
        {
            throw new NotSupportedException();
        }

        protected override string CreateConvertDateTypeUpdateScript(string tableName, DataColumn currColName, DataColumn newColName)
        {
            throw new NotSupportedException();
        }

        private string GetDbTypeStr(Type ilType, int nvarcharLen = 64)
        {
            // The CLR type is mapped by name onto the DbType enum, so Int32 becomes DbType.Int32.
            // byte[] is handled first because its name is not a DbType member. Any other
            // non-member name makes Enum.Parse throw ArgumentException, and a member with no case
            // below reaches the default throw.
            DbType dbType = ilType == typeof(byte[]) ? DbType.Binary : (DbType)Enum.Parse(typeof(DbType), ilType.Name);
            switch (dbType)
            {
                case DbType.Boolean:
                    return "bit";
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
                    return "BINARY";
                case DbType.Guid:
                    return "GUID";
                case DbType.DateTime:
                    return "datetime";
                case DbType.String:
                    {
                        // MaxLength 0 gives nvarchar(2000) and -1 (the DataColumn default) gives
                        // nvarchar(64). int.MaxValue gives NTEXT, and any other n gives
                        // nvarchar(n).
                        var len = nvarcharLen == 0 ? "2000" : nvarcharLen.ToString();
                        len = nvarcharLen == -1 ? "64" : len;     //sqlite 不支持 nvarchar(max)
                        if (nvarcharLen != int.MaxValue)
                            return "nvarchar(" + len + ")";

                        return "NTEXT";
                    }
                default:
                    throw new NotSupportedException("unknow ilType:" + ilType.FullName);
            }
        }

        public override DbCommandBuilder CreateDbCommandBuilder(DbDataAdapter dbDataAdapter)
        {
            // OverwriteChanges makes the generated UPDATE and DELETE commands match rows by key
            // columns only. SetAllValues makes UPDATE set every column, not just the changed ones.
            return new SQLiteCommandBuilder((SQLiteDataAdapter)dbDataAdapter) { ConflictOption = ConflictOption.OverwriteChanges, SetAllValues = true };
        }

        #endregion		
    }
}
