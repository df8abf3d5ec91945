/*
 * OLE DB implementation of the factory contract. It builds OleDb connections, commands, parameters
 * and adapters, limits SELECT results with TOP, and supplies the schema routines that
 * CreateOrUpdateSchema drives. Schema lookup lists the connection's tables and reads an empty
 * result set to get column types. The create and add-column scripts turn CLR column types into SQL
 * types through GetDbTypeStr. Relative database paths in the connection string are resolved
 * against Global.CurrentDirectory before the connection is opened.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Selvirio.Common;
using System.Linq;

namespace Selvirio.Data
{
    public class MsAccessDbFactory : DbFactoryBase
    {
        public override DbDataAdapter CreateDbDataAdapter(DbCommand command)
        {
            return new OleDbDataAdapter((OleDbCommand)command);
        }

        /// <summary>
        /// OverwriteChanges makes the generated UPDATE and DELETE match rows on key columns only,
        /// and SetAllValues true makes every UPDATE set all columns, not just the changed ones.
        /// </summary>
        public override DbCommandBuilder CreateDbCommandBuilder(DbDataAdapter dbDataAdapter)
        {
            return new OleDbCommandBuilder((OleDbDataAdapter)dbDataAdapter)
            {
                ConflictOption = ConflictOption.OverwriteChanges,
                SetAllValues = true
            };
        }

        public override IsolationLevel CreateDefaultIsolationLevel()
        {
            return IsolationLevel.Serializable;
        }

        public override string BuildSelectCommandWithTopLimit(string commandText, int topCount)
        {
            if (!commandText.TrimStart().StartsWith("SELECT", StringComparison.InvariantCultureIgnoreCase))
            {
                return commandText;
            }
            // Example: "SELECT * FROM t" with topCount 10 becomes "SELECT TOP 10  * FROM t"; the
            // original keyword is removed by cutting its six characters.
            return string.Format("SELECT TOP {0} {1}", topCount, commandText.TrimStart().Substring(6));
        }

        public override DbConnection CreateDbConnection(string connectionString)
        {
            string path = connectionString;
            // Captures the Data Source value up to the next semicolon, so "Data
            // Source=~\db\app.mdb;" gives ~\db\app.mdb. If there is no match, including when the
            // value has no trailing semicolon, path stays the whole connection string.
            Regex reg = new Regex("Data Source.*?=(?<db3FullPath>.*?);", RegexOptions.None);
            Match m = reg.Match(connectionString);
            if (m.Success)
            {
                path = m.Groups["db3FullPath"].Value;
            }
            // A path starting with ~\ or .\ loses those two characters and is rebased, so
            // ~\db\app.mdb becomes db\app.mdb under Global.CurrentDirectory; other paths are left
            // alone.
            if (path.Trim().StartsWith(@"~\") || path.Trim().StartsWith(@".\"))
            {
                var tail = path.Trim().Substring(2);
                connectionString = connectionString.Replace(path, Path.Combine(Global.CurrentDirectory, tail));
            }
            OleDbConnection conn = new OleDbConnection(connectionString);
            conn.Open();
            return conn;
        }

        public override DbParameter CreateDbParameter(string parameterName, object value)
        {
            return new OleDbParameter(parameterName, value);
        }

        public override DbCommand CreateDbCommand(DbConnection connection, string commandText)
        {
            return new OleDbCommand(commandText, (OleDbConnection)connection);
        }

        public override DbCommand CreateDbCommand(DbTransaction transaction, string commandText)
        {
            // Built through the connection overload and then bound to the transaction, so the
            // command uses the transaction's connection and runs within it.
            DbCommand cmd = CreateDbCommand(transaction.Connection, commandText);
            cmd.Transaction = transaction;
            return cmd;
        }

        protected override DataTable GetDataTableSchema(DbTransaction dbTrans, string tableName)
        {
            // In the OLE DB Tables schema, column 2 is the table name and column 3 the table type.
            // Only rows of type TABLE count, so views and other kinds are skipped, and the name
            // match ignores case.
            DataTable tables = dbTrans.Connection.GetSchema("Tables");
            bool tableExists = false;
            foreach(DataRow row in tables.Rows)
            {
                if(row[3].ToString().Equals("TABLE") && row[2].ToString().Equals(tableName, StringComparison.CurrentCultureIgnoreCase))
                {
                    tableExists = true;
                    break;
                }
            }
            if (!tableExists)
                return null;
            // WHERE 1=0 returns no rows, but Fill still creates one typed DataColumn per table
            // column, which is what CreateOrUpdateSchema compares.
            var selectTableScript = "SELECT * FROM " + tableName + " WHERE 1=0";
            DbCommand cmd = CreateDbCommand(dbTrans, selectTableScript);
            using (DbDataAdapter da = this.CreateDbDataAdapter(cmd))
            {
                DataTable newTable = new DataTable() { TableName = tableName };
                da.Fill(newTable);
                return newTable;
            }
        }

        protected override void CreateDataTable(DbTransaction dbTrans, string tableName, DataTable tableSchema)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("create table " + tableName + "(");
            for (int i = 0; i < tableSchema.Columns.Count; i++)
            {
                DataColumn col = tableSchema.Columns[i];
                // Column names are bracketed so names with spaces or reserved words are accepted.
                sb.Append("[" + col.ColumnName + "] " + GetDbTypeStr(col.DataType, col.MaxLength));
                if (!col.AllowDBNull)
                {
                    sb.Append(" NOT NULL");
                }
                // A single key column gets its own "primary key" clause; a composite key is added
                // as one table-level clause after the columns.
                if (tableSchema.PrimaryKey.Length == 1 && tableSchema.PrimaryKey.Contains(col))
                {
                    sb.Append(" primary key");
                }
                // Separators go only between columns, so the last column gets a trailing comma
                // only when the composite key clause follows it.
                if (i + 1 < tableSchema.Columns.Count)
                {
                    sb.AppendLine(",");
                }
            }
            if (tableSchema.PrimaryKey.Length > 1)
            {
                sb.AppendLine(",");
                sb.Append("primary key (" + string.Join(", ", tableSchema.PrimaryKey.Select(c => "[" + c.ColumnName + "]")) + ")");
            }
            sb.AppendLine(")");
            var cmd = CreateDbCommand(dbTrans, sb.ToString());
            cmd.ExecuteNonQuery();
        }

        protected override string CreateAppendColumnScript(string tableName, DataColumn colInfo)
        {
            StringBuilder sb = new StringBuilder();
            // For a string column with the default MaxLength of -1 this produces, for example,
            // ALTER TABLE [Orders] ADD Note nvarchar(64).
            sb.Append("ALTER TABLE [" + tableName + "] ADD " + colInfo.ColumnName + " " + GetDbTypeStr(colInfo.DataType, colInfo.MaxLength));
            if (!colInfo.AllowDBNull)
            {
                sb.Append(" NOT NULL");
            }
            return sb.ToString();
        }

        protected override string CreateRenameColumnScript(string tableName, DataColumn currColName, DataColumn newColName)
        {
            throw new System.NotSupportedException();
        }

        protected override string CreateConvertDateTypeUpdateScript(string tableName, DataColumn currColName, DataColumn newColName)
        {
            // Sets the target column to its values converted from the backup column;
            // CreateOrUpdateSchema runs it after the new column has been added.
            return "update [" + tableName + "] set " + currColName.ColumnName + "=convert(" + GetDbTypeStr(currColName.DataType, currColName.MaxLength) + ", " + newColName.ColumnName + ")";
        }

        /// <summary>
        /// The DbType is found by the CLR type's short name, e.g. Int32 -&gt; DbType.Int32, and
        /// byte[] maps to DbType.Binary; other types without a same-named DbType member make
        /// Enum.Parse throw before the switch.
        /// </summary>
        private string GetDbTypeStr(System.Type ilType, int nvarcharLen = 64)
        {
            DbType dbType = ilType == typeof(byte[]) ? DbType.Binary : (DbType)System.Enum.Parse(typeof(DbType), ilType.Name);
            switch (dbType)
            {
                case DbType.Boolean:
                    return "bit";
                case DbType.Int32:
                    return "int";
                case DbType.Int16:
                    return "smallint";
                case DbType.Int64:
                    return "bigint";
                case DbType.Decimal:
                case DbType.Double:
                case DbType.Single:
                    return "numeric(28, 10)";
                case DbType.Binary:
                    return "image";
                case DbType.Guid:
                    return "uniqueidentifier";
                case DbType.DateTime:
                    return "datetime";
                case DbType.String:
                    // Length rule: MaxLength 0 gives nvarchar(MAX), -1 (the DataColumn default)
                    // gives nvarchar(64), and any other value is used as is, so 100 gives
                    // nvarchar(100).
                    string lenstr = nvarcharLen == 0 ? "MAX" : nvarcharLen.ToString();
                    lenstr = nvarcharLen == -1 ? "64" : lenstr;
                    return "nvarchar(" + lenstr + ")";
                default:
                    throw new System.NotSupportedException("unknow ilType:" + ilType.FullName);
            }
        }
    }
}
