// Stand-in for the SQL Server that holds an ERP account's database (the ERP is the host; here the account database is
// a SQLite file). The screens' and 029's given SQL is SQL Server's: its two-argument isnull(a, b) is SQLite's
// ifnull(a, b), its dbo. schema prefix is SQLite's main database, `select top n …` is `select … limit n` (in a
// subquery, before its closing parenthesis), + beside a string literal joins strings (SQLite's ||) and `delete t …`
// is `delete from t …`, whenever a command's text is set. Everything else is 018's SqliteDbFactory.
using System.Data.Common;
using System.Data.SQLite;
using System.Text.RegularExpressions;
using Furious.Data;

namespace ErpSqlServer
{
    public class SqlServerDbFactory : SqliteDbFactory
    {
        private static readonly Regex IsNull = new Regex(@"\bisnull\s*\(", RegexOptions.IgnoreCase);
        private static readonly Regex Dbo = new Regex(@"\bdbo\.", RegexOptions.IgnoreCase);
        private static readonly Regex Top = new Regex(@"\bselect\s+top\s+(\d+)\s", RegexOptions.IgnoreCase);
        private static readonly Regex Literal = new Regex(@"(\+\s*)?('(?:[^']|'')*')(\s*\+)?");
        private static readonly Regex Delete = new Regex(@"\bdelete\s+(?!from\b)", RegexOptions.IgnoreCase);

        public override DbCommand CreateDbCommand(DbConnection connection, string commandText)
        {
            return new Command(commandText, (SQLiteConnection)connection);
        }

        private static string Rewrite(string commandText)
        {
            string sql = Delete.Replace(Dbo.Replace(IsNull.Replace(commandText, "ifnull("), ""), "delete from ");
            sql = Literal.Replace(sql, m => (m.Groups[1].Success ? "|| " : "") + m.Groups[2].Value + (m.Groups[3].Success ? " ||" : ""));
            for (Match top = Top.Match(sql); top.Success; top = Top.Match(sql))
            {
                int end = EndOfSelect(sql, top.Index);
                sql = sql.Substring(0, end) + " limit " + top.Groups[1].Value + sql.Substring(end);
                sql = sql.Substring(0, top.Index) + "select " + sql.Substring(top.Index + top.Length);
            }
            return sql;
        }

        /// <summary>The account database's command: its text is rewritten whenever it is set (018's DbAccess sets it again).</summary>
        private sealed class Command : SQLiteCommand
        {
            public Command(string commandText, SQLiteConnection connection) : base(Rewrite(commandText), connection) { }

            public override string CommandText { get { return base.CommandText; } set { base.CommandText = Rewrite(value); } }
        }

        /// <summary>Where the select starting at start ends: its closing parenthesis, a semicolon or the end.</summary>
        private static int EndOfSelect(string sql, int start)
        {
            int depth = 0;
            for (int i = start; i < sql.Length; i++)
            {
                if (sql[i] == '(') depth++;
                else if (sql[i] == ')' && depth-- == 0) return i;
                else if (sql[i] == ';' && depth == 0) return i;
            }
            return sql.TrimEnd().Length;
        }
    }
}
