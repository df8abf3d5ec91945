// Stand-in for the SQL Server that holds an ERP account's database (the ERP is the host; here the account database is
// a SQLite file). The screens' and 029's given SQL is SQL Server's: its two-argument isnull(a, b) is SQLite's
// ifnull(a, b) and its dbo. schema prefix is SQLite's main database. Everything else is 018's SqliteDbFactory.
using System.Data.Common;
using System.Text.RegularExpressions;
using Furious.Data;

namespace ErpSqlServer
{
    public class SqlServerDbFactory : SqliteDbFactory
    {
        private static readonly Regex IsNull = new Regex(@"\bisnull\s*\(", RegexOptions.IgnoreCase);
        private static readonly Regex Dbo = new Regex(@"\bdbo\.", RegexOptions.IgnoreCase);

        public override DbCommand CreateDbCommand(DbConnection connection, string commandText)
        {
            return base.CreateDbCommand(connection, Dbo.Replace(IsNull.Replace(commandText, "ifnull("), ""));
        }
    }
}
