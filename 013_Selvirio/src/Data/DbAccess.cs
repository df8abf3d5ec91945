using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Selvirio.Common;
using log4net;

namespace Selvirio.Data
{
    /// <summary>
    /// 数据访问对象(平台其他模块通过此接口操作数据库)
    /// </summary>
    public sealed class DbAccess : IDbAccess
    {
        #region Private Const Fields

        /// <summary>
        /// Splits on the word GO standing alone as a token, together with the whitespace around it;
        /// with IgnoreCase in SplitCommandText, "go" and "Go" match too. The lookarounds keep it
        /// from matching inside words: in "GOTO x" or "ERGO" nothing matches, because a non-space
        /// character touches GO.
        /// </summary>
        private const string RegexString = "\\s*(?<!\\S)GO(?!\\S)\\s*";

        #endregion

        #region Private Fields
        /// <summary>
        /// Sole source of connections, commands, adapters, parameters and command builders. Its
        /// concrete type (MysqlDbFactory or not) also switches backslash escaping and the explicit
        /// update path in SaveAndUpdate. It is set once, in the constructor.
        /// </summary>
        private readonly IDbFactory dbFactory;

        /// <summary>
        /// Starts false. When it is set, SaveAndUpdate asks the factory to create or alter the
        /// target table from the DataTable's schema before saving rows.
        /// </summary>
        private bool isCreateOrUpdateSchema;

        /// <summary>
        /// Looks up a log4net logger named after the runtime type on each access. Only the error
        /// path of SaveAndUpdate uses it.
        /// </summary>
        private ILog Logger
        {
            get { return LogManager.GetLogger(GetType()); }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// SaveAndUpdate reads this on every call, so a change affects only saves made afterwards.
        /// </summary>
        public bool IsCreateOrUpdateSchema
        {
            get { return isCreateOrUpdateSchema; }
            set { isCreateOrUpdateSchema = value; }
        }

        public IDbFactory DbFactory
        {
            get { return dbFactory; }
        }

        #endregion

        #region Private Method

        /// <summary>
        /// Converts each key/value pair into a DbParameter built by the factory. When arguments is
        /// null, the command keeps whatever parameters it already has. Otherwise the collection is
        /// cleared first, because the split-statement loops call this once per piece on the same
        /// DbCommand and would otherwise add every name again. Every key is added to each piece,
        /// whether or not that piece uses it.
        /// </summary>
        private void FillCommandParamters(DbCommand command, IgnoreCaseHashtable arguments)
        {
            if (arguments != null)
            {
                command.Parameters.Clear();
                foreach (var item in arguments)
                {
                    command.Parameters.Add(DbFactory.CreateDbParameter(item.Key, item.Value));
                }
            }
        }

        /// <summary>
        /// Formats without backslash escaping. SaveAndUpdate uses this form to put the table name
        /// into its probe query.
        /// </summary>
        private static string MergeCommandText(string commandText, ICollection<object> arguments)
        {
            return MergeCommandText(commandText, arguments, false);
        }

        /// <summary>
        /// Positional-argument path: string arguments are escaped, and then every argument is
        /// substituted into the {0}, {1}... placeholders with String.Format, so values become
        /// literal SQL text rather than parameters. Callers pass escapeBackslash as true when their
        /// factory is a MysqlDbFactory.
        /// </summary>
        private static string MergeCommandText(string commandText, ICollection<object> arguments, bool escapeBackslash)
        {
            if (arguments != null && arguments.Count > 0)
            {
                // Matches a run of single quotes of odd length that is not part of a longer run,
                // that is, a quote left unpaired. "O'Brien" matches. "O''Brien" does not, because
                // its only run of quotes has even length.
                Regex regex = new Regex(@"(?<!')(?:'')*'(?!')");
                // Works on a copy, so the caller's argument array keeps its original values.
                var newAgs = new List<object>(arguments);
                for (int i = 0; i < newAgs.Count; i++)
                {
                    object value = newAgs[i];
                    if (value is string)
                    {
                        string strValue = value.ToString();
                        // Backslashes are doubled before quotes are handled; for example, C:\tmp
                        // becomes C:\\tmp.
                        if (escapeBackslash && strValue.IndexOf('\\') >= 0)
                        {
                            strValue = strValue.Replace("\\", "\\\\");
                        }
                        // When any unpaired quote is present, every quote in the string is
                        // doubled, so O'Brien becomes O''Brien. A string whose quotes are all
                        // already paired, such as O''Brien, passes through unchanged. Non-string
                        // values skip this block and are formatted by String.Format as they are.
                        if (regex.IsMatch(strValue))
                        {
                            strValue = strValue.Replace("'", "''");
                        }
                        newAgs[i] = strValue;
                    }
                }
                // Once arguments are given, literal braces in the SQL must be written as {{ and
                // }}, and each placeholder index must be below the argument count; otherwise
                // String.Format throws FormatException.
                return String.Format(commandText, newAgs.ToArray());
            }
            // With null or empty arguments the text is returned untouched, so any braces and
            // placeholders in it stay literal.
            return commandText;
        }

        /// <summary>
        /// Builds one IgnoreCaseHashtable per row of an already-filled table, keyed by column name.
        /// An empty table gives an empty list.
        /// </summary>
        public static IList<IgnoreCaseHashtable> MergeDictionaryList(DataTable table)
        {
            IList<IgnoreCaseHashtable> list = new List<IgnoreCaseHashtable>();
            foreach (DataRow row in table.Rows)
            {
                IgnoreCaseHashtable dic = MergeDictionary(row);
                list.Add(dic);
            }
            return list;
        }

        /// <summary>
        /// Copies every column value of the row, DBNull included, under the column's name.
        /// </summary>
        public static IgnoreCaseHashtable MergeDictionary(DataRow row)
        {
            IgnoreCaseHashtable dic = new IgnoreCaseHashtable();
            foreach (DataColumn col in row.Table.Columns)
            {
                dic[col.ColumnName] = row[col.ColumnName];
            }
            return dic;
        }

        public static IgnoreCaseHashtable MergeDictionary(DataRowView rowView)
        {
            return MergeDictionary(rowView.Row);
        }

        /// <summary>
        /// Streams the command's results into one IgnoreCaseHashtable per row, keyed by the column
        /// names reported in the reader's schema table. It returns an empty list, not null, when
        /// the result has no rows. Only the first result set is read, and the reader is disposed
        /// before returning.
        /// </summary>
        private static IList<IgnoreCaseHashtable> MergeDictionaryList(DbCommand command)
        {
            IList<IgnoreCaseHashtable> list = new List<IgnoreCaseHashtable>();
            using (DbDataReader reader = command.ExecuteReader())
            {
                // When HasRows is false, GetSchemaTable is never called and the list stays empty.
                if (reader.HasRows)
                {
                    // The schema table has one row per result column. Its ColumnName field is the
                    // key used to look up each value by name.
                    DataTable table = reader.GetSchemaTable();
                    while (reader.Read())
                    {
                        IgnoreCaseHashtable dic = new IgnoreCaseHashtable();
                        foreach (DataRow row in table.Rows)
                        {
                            String key = row["ColumnName"].ToString();
                            dic[key] = reader[key];
                        }
                        list.Add(dic);
                    }
                }
                return list;
            }
        }

        /// <summary>
        /// Single-row form of the reader conversion: it reads only the first row of the first
        /// result set and ignores the rest.
        /// </summary>
        private static IgnoreCaseHashtable MergeDictionary(DbCommand command)
        {
            using (DbDataReader reader = command.ExecuteReader())
            {
                if (reader.HasRows)
                {
                    DataTable table = reader.GetSchemaTable();
                    if (reader.Read())
                    {
                        IgnoreCaseHashtable dic = new IgnoreCaseHashtable();
                        foreach (DataRow row in table.Rows)
                        {
                            String key = row["ColumnName"].ToString();
                            dic[key] = reader[key];
                        }
                        return dic;
                    }
                }
                // Null, not an empty table, signals that the query returned no rows, so callers of
                // ExecuteDbRecord must check for it.
                return null;
            }
        }

        /// <summary>
        /// Splits a script into the pieces between GO separators. Because the separator regex also
        /// takes the surrounding whitespace, a leading or trailing GO yields empty strings, which
        /// every caller skips. Example: "CREATE TABLE t (a int)\nGO\nINSERT INTO t VALUES (1)\nGO"
        /// gives "CREATE TABLE t (a int)", "INSERT INTO t VALUES (1)" and a trailing "". A text
        /// without GO comes back as a single piece.
        /// </summary>
        private static IEnumerable<string> SplitCommandText(string commandText)
        {
            Regex reg = new Regex(RegexString,
                                  RegexOptions.IgnoreCase);
            return reg.Split(commandText);
        }

        #endregion

        #region Public Method

        /// <summary>
        /// 创建连接
        /// </summary>
        /// <param name="connectionString"></param>
        /// <returns></returns>
        public DbConnection CreateConnection(string connectionString)
        {
            // Hands connection creation to the factory. The connection is returned to the caller,
            // who owns and disposes it.
            return dbFactory.CreateDbConnection(connectionString);
        }

        /// <summary>
        /// 执行一个无结果集返回命令字符串
        /// </summary>
        /// <param name="connectionString">连接字符串</param>
        /// <param name="commandText">Sql指令</param>
        /// <param name="arguments">字符串参数替换值</param>
        /// <returns></returns>
        public object ExecuteScalar(string connectionString, string commandText, params object[] arguments)
        {
            // Uses the isolation level from the factory's CreateDefaultIsolationLevel. The other
            // connection-string overloads without an isolation level follow the same pattern.
            return ExecuteScalar(connectionString, commandText, dbFactory.CreateDefaultIsolationLevel(), arguments);
        }

        /// <summary>
        /// Opens a connection, runs the text inside a transaction at the given level and commits
        /// before returning. If any piece throws, Commit is never reached, and the transaction is
        /// disposed uncommitted along with the connection.
        /// </summary>
        public object ExecuteScalar(string connectionString, string commandText, IsolationLevel isolationLevel,
                                    params object[] arguments)
        {
            unchecked
            {
                using (DbConnection connection = DbFactory.CreateDbConnection(connectionString))
                {
                    // BeginTransaction is called right away, so this relies on CreateDbConnection
                    // returning a connection that is already open.
                    using (DbTransaction trans = connection.BeginTransaction(isolationLevel))
                    {
                        object result = ExecuteScalar(trans, commandText, arguments);
                        trans.Commit();
                        connection.Close();
                        return result;
                    }
                }
            }
        }

        /// <summary>
        /// Runs each GO-separated piece with the positional arguments formatted in, reusing one
        /// command. Every piece gets the same argument list, so a placeholder such as {0} stands
        /// for the same value in every piece.
        /// </summary>
        public object ExecuteScalar(DbTransaction dbTransaction, string commandText, params object[] arguments)
        {
            unchecked
            {
                using (DbCommand command = DbFactory.CreateDbCommand(dbTransaction, string.Empty))
                {
                    IEnumerable<String> commandTexts = SplitCommandText(commandText);
                    Object result = null;
                    foreach (String cmdText in commandTexts)
                    {
                        if (string.IsNullOrEmpty(cmdText)) continue;
                        command.CommandText = MergeCommandText(cmdText, arguments, DbFactory is MysqlDbFactory);
                        // Each piece overwrites result, so the value returned comes from the last
                        // non-empty piece. For example, "INSERT INTO t VALUES (1) GO SELECT
                        // COUNT(*) FROM t" returns the count. Null comes back when the text has no
                        // non-empty piece.
                        result = command.ExecuteScalar();
                    }
                    return result;
                }
            }
        }

        /// <summary>
        /// Same as the transaction form, but the command is created from the connection alone, and
        /// the caller must pass an open connection.
        /// </summary>
        public object ExecuteScalar(DbConnection dbConnection, string commandText, params object[] arguments)
        {
            unchecked
            {
                using (DbCommand command = DbFactory.CreateDbCommand(dbConnection, string.Empty))
                {
                    IEnumerable<String> commandTexts = SplitCommandText(commandText);
                    Object result = null;
                    foreach (String cmdText in commandTexts)
                    {
                        if (string.IsNullOrEmpty(cmdText)) continue;
                        command.CommandText = MergeCommandText(cmdText, arguments, DbFactory is MysqlDbFactory);
                        result = command.ExecuteScalar();
                    }
                    return result;
                }
            }
        }

        /// <summary>
        /// Named-parameter form of the connection-string overload: the same open, transaction and
        /// commit sequence, with values sent as DbParameters.
        /// </summary>
        public object ExecuteScalar(string connectionString, string commandText, IsolationLevel isolationLevel,
                                    IgnoreCaseHashtable arguments)
        {
            using (DbConnection connection = DbFactory.CreateDbConnection(connectionString))
            {
                using (DbTransaction trans = connection.BeginTransaction(isolationLevel))
                {
                    object result = ExecuteScalar(trans, commandText, arguments);
                    trans.Commit();
                    connection.Close();
                    return result;
                }
            }
        }

        /// <summary>
        /// Parameter version of the split loop. The SQL text is used verbatim, so braces need no
        /// escaping and values are bound through parameters.
        /// </summary>
        public object ExecuteScalar(DbTransaction dbTransaction, string commandText,
                                    IgnoreCaseHashtable arguments)
        {
            using (DbCommand command = DbFactory.CreateDbCommand(dbTransaction, string.Empty))
            {
                IEnumerable<String> commandTexts = SplitCommandText(commandText);
                Object result = null;
                foreach (String cmdText in commandTexts)
                {
                    if (String.IsNullOrEmpty(cmdText)) continue;
                    command.CommandText = cmdText;
                    // Refilled for every piece, because the parameter collection is cleared and
                    // rebuilt each time.
                    FillCommandParamters(command, arguments);
                    result = command.ExecuteScalar();
                }
                return result;
            }
        }

        /// <summary>
        /// Connection-bound counterpart; the connection must already be open.
        /// </summary>
        public object ExecuteScalar(DbConnection dbConnection, string commandText,
                                    IgnoreCaseHashtable arguments)
        {
            using (DbCommand command = DbFactory.CreateDbCommand(dbConnection, string.Empty))
            {
                IEnumerable<String> commandTexts = SplitCommandText(commandText);
                Object result = null;
                foreach (String cmdText in commandTexts)
                {
                    if (String.IsNullOrEmpty(cmdText)) continue;
                    command.CommandText = cmdText;
                    FillCommandParamters(command, arguments);
                    result = command.ExecuteScalar();
                }
                return result;
            }
        }

        public object ExecuteScalar(string connectionString, string commandText, IgnoreCaseHashtable arguments)
        {
            return ExecuteScalar(connectionString, commandText, dbFactory.CreateDefaultIsolationLevel(), arguments);
        }

        /// <summary>
        /// 执行一个无结果集返回命令字符串
        /// </summary>
        /// <param name="connectionString">连接字符串</param>
        /// <param name="commandText">Sql指令</param>
        /// <param name="arguments">字符串参数替换值</param>
        public void ExecuteNonQuery(string connectionString, string commandText, params object[] arguments)
        {
            // Runs a script for its side effects and discards row counts, delegating with the
            // factory's default isolation level.
            ExecuteNonQuery(connectionString, commandText, dbFactory.CreateDefaultIsolationLevel(), arguments);
        }

        /// <summary>
        /// Commit is reached only after every piece has run without throwing; an exception leaves
        /// the transaction to be disposed uncommitted.
        /// </summary>
        public void ExecuteNonQuery(string connectionString, string commandText, IsolationLevel isolationLevel,
                                    params object[] arguments)
        {
            unchecked
            {
                using (DbConnection connection = DbFactory.CreateDbConnection(connectionString))
                {
                    using (DbTransaction trans = connection.BeginTransaction(isolationLevel))
                    {
                        ExecuteNonQuery(trans, commandText, arguments);
                        trans.Commit();
                    }
                    connection.Close();
                }
            }
        }

        /// <summary>
        /// Shared executor behind the positional ExecuteNonQuery overloads. The caller owns the
        /// transaction and decides when to commit it.
        /// </summary>
        public void ExecuteNonQuery(DbTransaction dbTransaction, string commandText, params object[] arguments)
        {
            unchecked
            {
                using (DbCommand command = DbFactory.CreateDbCommand(dbTransaction, string.Empty))
                {
                    IEnumerable<String> commandTexts = SplitCommandText(commandText);
                    foreach (String cmdText in commandTexts)
                    {
                        if (string.IsNullOrEmpty(cmdText)) continue;
                        command.CommandText = MergeCommandText(cmdText, arguments, DbFactory is MysqlDbFactory);
                        command.ExecuteNonQuery();
                    }
                }
            }
        }

        /// <summary>
        /// 执行一个无结果集返回命令字符串
        /// </summary>
        /// <param name="dbConnection">数据库连接</param>
        /// <param name="commandText">Sql指令</param>
        /// <param name="arguments">字符串参数替换值</param>
        public void ExecuteNonQuery(DbConnection dbConnection, string commandText, params object[] arguments)
        {
            unchecked
            {
                // The text given to CreateDbCommand is replaced by the first piece in the loop, so
                // only the split pieces are executed.
                using (DbCommand command = DbFactory.CreateDbCommand(dbConnection, commandText))
                {
                    IEnumerable<String> commandTexts = SplitCommandText(commandText);
                    foreach (String cmdText in commandTexts)
                    {
                        if (string.IsNullOrEmpty(cmdText)) continue;
                        command.CommandText = MergeCommandText(cmdText, arguments, DbFactory is MysqlDbFactory);
                        command.ExecuteNonQuery();
                    }
                }
            }
        }

        /// <summary>
        /// 执行一个无结果集返回命令字符串
        /// </summary>
        /// <param name="connectionString">连接字符串</param>
        /// <param name="commandText">Sql指令</param>
        /// <param name="arguments">字符串参数替换值</param>
        public void ExecuteNonQuery(string connectionString, string commandText,
                                    IgnoreCaseHashtable arguments)
        {
            ExecuteNonQuery(connectionString, commandText, dbFactory.CreateDefaultIsolationLevel(), arguments);
        }

        /// <summary>
        /// Same open, transaction and commit sequence as the positional form, with values bound as
        /// parameters.
        /// </summary>
        public void ExecuteNonQuery(string connectionString, string commandText, IsolationLevel isolationLevel,
                                    IgnoreCaseHashtable arguments)
        {
            using (DbConnection connection = DbFactory.CreateDbConnection(connectionString))
            {
                using (DbTransaction trans = connection.BeginTransaction(isolationLevel))
                {
                    ExecuteNonQuery(trans, commandText, arguments);
                    trans.Commit();
                }
                connection.Close();
            }
        }

        /// <summary>
        /// Runs each GO-separated piece with the same parameter set. SaveAndUpdate's MySQL update
        /// script arrives here as a single piece, because its statements are joined by semicolons
        /// and line breaks rather than by GO.
        /// </summary>
        public void ExecuteNonQuery(DbTransaction dbTransaction, string commandText,
                                    IgnoreCaseHashtable arguments)
        {
            using (DbCommand command = DbFactory.CreateDbCommand(dbTransaction, string.Empty))
            {
                IEnumerable<String> commandTexts = SplitCommandText(commandText);
                foreach (String cmdText in commandTexts)
                {
                    if (string.IsNullOrEmpty(cmdText)) continue;
                    command.CommandText = cmdText;
                    FillCommandParamters(command, arguments);
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// 执行一个无结果集返回命令字符串
        /// </summary>
        /// <param name="dbConnection">数据库连接</param>
        /// <param name="commandText">Sql指令</param>
        /// <param name="arguments">参数值</param>
        public void ExecuteNonQuery(DbConnection dbConnection, string commandText,
                                    IgnoreCaseHashtable arguments)
        {
            // Connection-bound parameter form. As above, the creation text is replaced piece by
            // piece.
            using (DbCommand command = DbFactory.CreateDbCommand(dbConnection, commandText))
            {
                IEnumerable<String> commandTexts = SplitCommandText(commandText);
                foreach (String cmdText in commandTexts)
                {
                    if (string.IsNullOrEmpty(cmdText)) continue;
                    command.CommandText = cmdText;
                    FillCommandParamters(command, arguments);
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// 执行一个有结果集返回命令字符串
        /// </summary>
        /// <param name="connectionString"></param>
        /// <param name="commandText"></param>
        /// <param name="arguments"></param>
        /// <returns></returns>
        public DataTable ExecuteTable(string connectionString, string commandText,
                                      params object[] arguments)
        {
            // Returns rows as a DataTable, using the factory's default isolation level.
            return ExecuteTable(connectionString, commandText, dbFactory.CreateDefaultIsolationLevel(), arguments);
        }

        /// <summary>
        /// Opens, reads inside a transaction, commits and returns the filled table. The table stays
        /// usable after the connection closes, because the adapter has already loaded the rows into
        /// it.
        /// </summary>
        public DataTable ExecuteTable(string connectionString, string commandText,
                                      IsolationLevel isolationLevel, params object[] arguments)
        {
            using (DbConnection connection = DbFactory.CreateDbConnection(connectionString))
            {
                using (DbTransaction trans = connection.BeginTransaction(isolationLevel))
                {
                    DataTable result = ExecuteTable(trans, commandText, arguments);
                    trans.Commit();
                    connection.Close();
                    return result;
                }
            }
        }

        /// <summary>
        /// Fills one DataTable from every GO-separated piece in turn, through a single adapter
        /// bound to the reused command.
        /// </summary>
        public DataTable ExecuteTable(DbConnection dbConnection, string commandText,
                                      params object[] arguments)
        {
            using (DbCommand command = DbFactory.CreateDbCommand(dbConnection, string.Empty))
            {
                using (DbDataAdapter dataAdapter = DbFactory.CreateDbDataAdapter(command))
                {
                    DataTable result = new DataTable();
                    IEnumerable<String> commandTexts = SplitCommandText(commandText);
                    foreach (String cmdText in commandTexts)
                    {
                        if (string.IsNullOrEmpty(cmdText)) continue;
                        command.CommandText = MergeCommandText(cmdText, arguments, DbFactory is MysqlDbFactory);
                        // Fill appends to the same table each time, so pieces that return the same
                        // columns stack their rows. A later piece with new columns adds those
                        // columns and leaves them DBNull in earlier rows. Example: "SELECT 1 AS a
                        // GO SELECT 2 AS a" yields two rows in column a.
                        dataAdapter.Fill(result);
                    }
                    // Marks every row Unchanged, so a caller that edits the table and hands it to
                    // SaveAndUpdate sends only its own edits.
                    result.AcceptChanges();
                    return result;
                }
            }
        }

        /// <summary>
        /// Transaction-bound counterpart of the connection form above.
        /// </summary>
        public DataTable ExecuteTable(DbTransaction dbTransaction, string commandText,
                                      params object[] arguments)
        {
            using (DbCommand command = DbFactory.CreateDbCommand(dbTransaction, string.Empty))
            {
                using (DbDataAdapter dataAdapter = DbFactory.CreateDbDataAdapter(command))
                {
                    DataTable result = new DataTable();
                    IEnumerable<String> commandTexts = SplitCommandText(commandText);
                    foreach (String cmdText in commandTexts)
                    {
                        if (string.IsNullOrEmpty(cmdText)) continue;
                        command.CommandText = MergeCommandText(cmdText, arguments, DbFactory is MysqlDbFactory);
                        dataAdapter.Fill(result);
                    }
                    result.AcceptChanges();
                    return result;
                }
            }
        }

        public DataTable ExecuteTable(string connectionString, string commandText,
                                      IgnoreCaseHashtable arguments)
        {
            return ExecuteTable(connectionString, commandText, dbFactory.CreateDefaultIsolationLevel(), arguments);
        }

        public DataTable ExecuteTable(string connectionString, string commandText,
                                      IsolationLevel isolationLevel, IgnoreCaseHashtable arguments)
        {
            using (DbConnection connection = DbFactory.CreateDbConnection(connectionString))
            {
                using (DbTransaction trans = connection.BeginTransaction(isolationLevel))
                {
                    DataTable result = ExecuteTable(trans, commandText, arguments);
                    trans.Commit();
                    connection.Close();
                    return result;
                }
            }
        }

        /// <summary>
        /// Parameter form of the filling loop: the same parameter set is bound to each piece before
        /// Fill.
        /// </summary>
        public DataTable ExecuteTable(DbTransaction dbTransaction, string commandText,
                                      IgnoreCaseHashtable arguments)
        {
            using (DbCommand command = DbFactory.CreateDbCommand(dbTransaction, string.Empty))
            {
                using (DbDataAdapter dataAdapter = DbFactory.CreateDbDataAdapter(command))
                {
                    DataTable result = new DataTable();
                    IEnumerable<String> commandTexts = SplitCommandText(commandText);
                    foreach (String cmdText in commandTexts)
                    {
                        if (string.IsNullOrEmpty(cmdText)) continue;
                        command.CommandText = cmdText;
                        FillCommandParamters(command, arguments);
                        dataAdapter.Fill(result);
                    }
                    result.AcceptChanges();
                    return result;
                }
            }
        }

        public DataTable ExecuteTable(DbConnection dbConnection, string commandText,
                                      IgnoreCaseHashtable arguments)
        {
            // Parameter form bound to an open connection.
            using (DbCommand command = DbFactory.CreateDbCommand(dbConnection, commandText))
            {
                using (DbDataAdapter dataAdapter = DbFactory.CreateDbDataAdapter(command))
                {
                    DataTable result = new DataTable();
                    IEnumerable<String> commandTexts = SplitCommandText(commandText);
                    foreach (String cmdText in commandTexts)
                    {
                        if (string.IsNullOrEmpty(cmdText)) continue;
                        command.CommandText = cmdText;
                        FillCommandParamters(command, arguments);
                        dataAdapter.Fill(result);
                    }
                    result.AcceptChanges();
                    return result;
                }
            }
        }

        /// <summary>
        /// Returns only the column schema of a query, using the factory's default isolation level.
        /// </summary>
        public DataTable ExecuteTableSchema(string connectionString, string commandText, params object[] arguments)
        {
            return ExecuteTableSchema(connectionString, commandText, dbFactory.CreateDefaultIsolationLevel(), arguments);
        }

        public DataTable ExecuteTableSchema(string connectionString, string commandText,
                                            IsolationLevel isolationLevel, params object[] arguments)
        {
            using (DbConnection connection = DbFactory.CreateDbConnection(connectionString))
            {
                using (DbTransaction trans = connection.BeginTransaction(isolationLevel))
                {
                    // No Commit is issued; the transaction ends when it is disposed.
                    DataTable result = ExecuteTableSchema(trans, commandText, arguments);
                    connection.Close();
                    return result;
                }
            }
        }

        /// <summary>
        /// Unlike ExecuteTable, the text is not split on GO. It is formatted once and run as a
        /// single command.
        /// </summary>
        public DataTable ExecuteTableSchema(DbTransaction dbTransaction, string commandText, params object[] arguments)
        {
            using (DbCommand command = DbFactory.CreateDbCommand(dbTransaction, commandText))
            {
                command.CommandText = MergeCommandText(commandText, arguments, DbFactory is MysqlDbFactory);
                using (DbDataAdapter dataAdapter = DbFactory.CreateDbDataAdapter(command))
                {
                    DataTable result = new DataTable();
                    // FillSchema with SchemaType.Source loads column names, types and key
                    // information but no rows, so the returned table is empty.
                    dataAdapter.FillSchema(result, SchemaType.Source);
                    result.AcceptChanges();
                    return result;
                }
            }
        }

        /// <summary>
        /// Connection-bound schema read; the connection must be open.
        /// </summary>
        public DataTable ExecuteTableSchema(DbConnection dbConnection, string commandText, params object[] arguments)
        {
            using (DbCommand command = DbFactory.CreateDbCommand(dbConnection, commandText))
            {
                command.CommandText = MergeCommandText(commandText, arguments, DbFactory is MysqlDbFactory);
                using (DbDataAdapter dataAdapter = DbFactory.CreateDbDataAdapter(command))
                {
                    DataTable result = new DataTable();
                    dataAdapter.FillSchema(result, SchemaType.Source);
                    result.AcceptChanges();
                    return result;
                }
            }
        }

        public DataTable ExecuteTableSchema(string connectionString, string commandText, IgnoreCaseHashtable arguments)
        {
            return ExecuteTableSchema(connectionString, commandText, dbFactory.CreateDefaultIsolationLevel(), arguments);
        }

        public DataTable ExecuteTableSchema(string connectionString, string commandText,
                                            IsolationLevel isolationLevel,
                                            IgnoreCaseHashtable arguments)
        {
            using (DbConnection connection = DbFactory.CreateDbConnection(connectionString))
            {
                using (DbTransaction trans = connection.BeginTransaction(isolationLevel))
                {
                    DataTable result = ExecuteTableSchema(trans, commandText, arguments);
                    connection.Close();
                    return result;
                }
            }
        }

        /// <summary>
        /// Parameter form. The text is used verbatim, and parameters are bound once, without
        /// splitting.
        /// </summary>
        public DataTable ExecuteTableSchema(DbTransaction dbTransaction, string commandText,
                                            IgnoreCaseHashtable arguments)
        {
            using (DbCommand command = DbFactory.CreateDbCommand(dbTransaction, commandText))
            {
                FillCommandParamters(command, arguments);
                using (DbDataAdapter dataAdapter = DbFactory.CreateDbDataAdapter(command))
                {
                    DataTable result = new DataTable();
                    dataAdapter.FillSchema(result, SchemaType.Source);
                    result.AcceptChanges();
                    return result;
                }
            }
        }

        public DataTable ExecuteTableSchema(DbConnection dbConnection, string commandText,
                                            IgnoreCaseHashtable arguments)
        {
            using (DbCommand command = DbFactory.CreateDbCommand(dbConnection, commandText))
            {
                FillCommandParamters(command, arguments);
                using (DbDataAdapter dataAdapter = DbFactory.CreateDbDataAdapter(command))
                {
                    DataTable result = new DataTable();
                    dataAdapter.FillSchema(result, SchemaType.Source);
                    result.AcceptChanges();
                    return result;
                }
            }
        }

        /// <summary>
        /// Reads the first row of the query as an IgnoreCaseHashtable, or null when there is none,
        /// with parameters bound on an open connection.
        /// </summary>
        public IgnoreCaseHashtable ExecuteDbRecord(DbConnection dbConnection,
                                                   string commandText, IgnoreCaseHashtable arguments)
        {
            using (DbCommand command = DbFactory.CreateDbCommand(dbConnection, commandText))
            {
                FillCommandParamters(command, arguments);
                return MergeDictionary(command);
            }
        }

        public IgnoreCaseHashtable ExecuteDbRecord(string connectionString,
                                                   string commandText, params object[] arguments)
        {
            return ExecuteDbRecord(connectionString, commandText, dbFactory.CreateDefaultIsolationLevel(), arguments);
        }

        /// <summary>
        /// Runs the single-row read inside a transaction at the given level. Nothing is committed,
        /// and the row is fully copied out before the connection closes.
        /// </summary>
        public IgnoreCaseHashtable ExecuteDbRecord(string connectionString,
                                                   string commandText, IsolationLevel isolationLevel,
                                                   params object[] arguments)
        {
            using (DbConnection connection = DbFactory.CreateDbConnection(connectionString))
            {
                using (DbTransaction trans = connection.BeginTransaction(isolationLevel))
                {
                    IgnoreCaseHashtable result = ExecuteDbRecord(trans, commandText, arguments);
                    connection.Close();
                    return result;
                }
            }
        }

        /// <summary>
        /// Positional form: the whole text is formatted once and not split on GO.
        /// </summary>
        public IgnoreCaseHashtable ExecuteDbRecord(DbTransaction dbTransaction, string commandText,
                                                   params object[] arguments)
        {
            using (DbCommand command = DbFactory.CreateDbCommand(dbTransaction, commandText))
            {
                command.CommandText = MergeCommandText(commandText, arguments, DbFactory is MysqlDbFactory);
                // MergeDictionary executes the command itself and returns null for an empty
                // result.
                return MergeDictionary(command);
            }
        }

        public IgnoreCaseHashtable ExecuteDbRecord(DbConnection dbConnection, string commandText,
                                                   params object[] arguments)
        {
            using (DbCommand command = DbFactory.CreateDbCommand(dbConnection, commandText))
            {
                command.CommandText = MergeCommandText(commandText, arguments, DbFactory is MysqlDbFactory);
                return MergeDictionary(command);
            }
        }

        public IgnoreCaseHashtable ExecuteDbRecord(string connectionString, string commandText,
                                                   IgnoreCaseHashtable arguments)
        {
            return ExecuteDbRecord(connectionString, commandText, dbFactory.CreateDefaultIsolationLevel(), arguments);
        }

        public IgnoreCaseHashtable ExecuteDbRecord(string connectionString, string commandText,
                                         IsolationLevel isolationLevel, IgnoreCaseHashtable arguments)
        {
            using (DbConnection connection = DbFactory.CreateDbConnection(connectionString))
            {
                using (DbTransaction trans = connection.BeginTransaction(isolationLevel))
                {
                    IgnoreCaseHashtable result = ExecuteDbRecord(trans, commandText, arguments);
                    connection.Close();
                    return result;
                }
            }
        }

        public IgnoreCaseHashtable ExecuteDbRecord(DbTransaction dbTransaction, string commandText,
                                         IgnoreCaseHashtable arguments)
        {
            using (DbCommand command = DbFactory.CreateDbCommand(dbTransaction, commandText))
            {
                FillCommandParamters(command, arguments);
                return MergeDictionary(command);
            }
        }

        /// <summary>
        /// Reads all rows as a list of IgnoreCaseHashtable; an empty result gives an empty list.
        /// </summary>
        public IList<IgnoreCaseHashtable> ExecuteDbRecords(DbConnection dbConnection, string commandText,
                                                           IgnoreCaseHashtable arguments)
        {
            using (DbCommand command = DbFactory.CreateDbCommand(dbConnection, commandText))
            {
                FillCommandParamters(command, arguments);
                return MergeDictionaryList(command);
            }
        }

        public IList<IgnoreCaseHashtable> ExecuteDbRecords(string connectionString, string commandText, params object[] arguments)
        {
            return ExecuteDbRecords(connectionString, commandText, dbFactory.CreateDefaultIsolationLevel(), arguments);
        }

        /// <summary>
        /// As with ExecuteDbRecord, the transaction is opened but not committed, and the list is
        /// built before the connection closes.
        /// </summary>
        public IList<IgnoreCaseHashtable> ExecuteDbRecords(string connectionString, string commandText,
                                                           IsolationLevel isolationLevel, params object[] arguments)
        {
            using (DbConnection connection = DbFactory.CreateDbConnection(connectionString))
            {
                using (DbTransaction trans = connection.BeginTransaction(isolationLevel))
                {
                    IList<IgnoreCaseHashtable> result = ExecuteDbRecords(trans, commandText, arguments);
                    connection.Close();
                    return result;
                }
            }
        }

        /// <summary>
        /// The whole text is formatted once, and only the first result set contributes rows.
        /// </summary>
        public IList<IgnoreCaseHashtable> ExecuteDbRecords(DbTransaction dbTransaction, string commandText, params object[] arguments)
        {
            using (DbCommand command = DbFactory.CreateDbCommand(dbTransaction, commandText))
            {
                command.CommandText = MergeCommandText(commandText, arguments, DbFactory is MysqlDbFactory);
                return MergeDictionaryList(command);
            }
        }

        public IList<IgnoreCaseHashtable> ExecuteDbRecords(DbConnection dbConnection, string commandText, params object[] arguments)
        {
            using (DbCommand command = DbFactory.CreateDbCommand(dbConnection, commandText))
            {
                command.CommandText = MergeCommandText(commandText, arguments, DbFactory is MysqlDbFactory);
                return MergeDictionaryList(command);
            }
        }

        public IList<IgnoreCaseHashtable> ExecuteDbRecords(string connectionString, string commandText, IgnoreCaseHashtable arguments)
        {
            return ExecuteDbRecords(connectionString, commandText, dbFactory.CreateDefaultIsolationLevel(), arguments);
        }

        public IList<IgnoreCaseHashtable> ExecuteDbRecords(string connectionString, string commandText,
                                                           IsolationLevel isolationLevel, IgnoreCaseHashtable arguments)
        {
            using (DbConnection connection = DbFactory.CreateDbConnection(connectionString))
            {
                using (DbTransaction trans = connection.BeginTransaction(isolationLevel))
                {
                    IList<IgnoreCaseHashtable> result = ExecuteDbRecords(trans, commandText, arguments);
                    connection.Close();
                    return result;
                }
            }
        }

        public IList<IgnoreCaseHashtable> ExecuteDbRecords(DbTransaction dbTransaction, string commandText, IgnoreCaseHashtable arguments)
        {
            using (DbCommand command = DbFactory.CreateDbCommand(dbTransaction, commandText))
            {
                FillCommandParamters(command, arguments);
                return MergeDictionaryList(command);
            }
        }

        /// <summary>
        /// Describes the columns a query would return, one IgnoreCaseHashtable per column, using
        /// the factory's default isolation level.
        /// </summary>
        public IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(string connectionString, string commandText,
                                                                params object[] arguments)
        {
            return ExecuteDbRecordSchema(connectionString, commandText, dbFactory.CreateDefaultIsolationLevel(), arguments);
        }

        public IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(string connectionString, string commandText,
                                                                IsolationLevel isolationLevel, params object[] arguments)
        {
            using (DbConnection connection = DbFactory.CreateDbConnection(connectionString))
            {
                using (DbTransaction trans = connection.BeginTransaction(isolationLevel))
                {
                    IList<IgnoreCaseHashtable> result = ExecuteDbRecordSchema(trans, commandText, arguments);
                    connection.Close();
                    return result;
                }
            }
        }

        public IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(DbTransaction dbTransaction, string commandText, params object[] arguments)
        {
            using (DbCommand command = DbFactory.CreateDbCommand(dbTransaction, commandText))
            {
                command.CommandText = MergeCommandText(commandText, arguments, DbFactory is MysqlDbFactory);
                // SchemaOnly asks the provider for column metadata without returning rows.
                using (DbDataReader reader = command.ExecuteReader(CommandBehavior.SchemaOnly))
                {
                    // Each schema-table row describes one result column, so the hashtables carry
                    // fields such as ColumnName and DataType rather than data values.
                    return MergeDictionaryList(reader.GetSchemaTable());
                }
            }
        }

        public IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(DbConnection dbConnection, string commandText, params object[] arguments)
        {
            using (DbCommand command = DbFactory.CreateDbCommand(dbConnection, commandText))
            {
                command.CommandText = MergeCommandText(commandText, arguments, DbFactory is MysqlDbFactory);
                using (DbDataReader reader = command.ExecuteReader(CommandBehavior.SchemaOnly))
                {
                    return MergeDictionaryList(reader.GetSchemaTable());
                }
            }
        }

        public IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(string connectionString, string commandText, IgnoreCaseHashtable arguments)
        {
            return ExecuteDbRecordSchema(connectionString, commandText, dbFactory.CreateDefaultIsolationLevel(), arguments);
        }

        public IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(string connectionString, string commandText,
                                                                IsolationLevel isolationLevel, IgnoreCaseHashtable arguments)
        {
            using (DbConnection connection = DbFactory.CreateDbConnection(connectionString))
            {
                using (DbTransaction trans = connection.BeginTransaction(isolationLevel))
                {
                    IList<IgnoreCaseHashtable> result = ExecuteDbRecordSchema(trans, commandText, arguments);
                    connection.Close();
                    return result;
                }
            }
        }

        /// <summary>
        /// Parameter form of the schema read. Parameters are bound even though no rows are fetched.
        /// </summary>
        public IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(DbTransaction dbTransaction, string commandText,
                                                     IgnoreCaseHashtable arguments)
        {
            using (DbCommand command = DbFactory.CreateDbCommand(dbTransaction, commandText))
            {
                FillCommandParamters(command, arguments);
                using (DbDataReader reader = command.ExecuteReader(CommandBehavior.SchemaOnly))
                {
                    return MergeDictionaryList(reader.GetSchemaTable());
                }
            }
        }

        public IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(DbConnection dbConnection,
                                                                string commandText,
                                                                IgnoreCaseHashtable arguments)
        {
            using (DbCommand command = DbFactory.CreateDbCommand(dbConnection, commandText))
            {
                FillCommandParamters(command, arguments);
                using (DbDataReader reader = command.ExecuteReader(CommandBehavior.SchemaOnly))
                {
                    return MergeDictionaryList(reader.GetSchemaTable());
                }
            }
        }

        /// <summary>
        /// Saves the inserts, updates and deletes recorded in a DataTable into the named table,
        /// using the factory's default isolation level.
        /// </summary>
        public void SaveAndUpdate(string connectionString, DataTable dataTable, String tableName)
        {
            SaveAndUpdate(connectionString, dataTable, tableName, dbFactory.CreateDefaultIsolationLevel());
        }

        /// <summary>
        /// Wraps the transaction-bound save in its own connection and transaction, and commits once
        /// every row change has been written.
        /// </summary>
        public void SaveAndUpdate(String connectionString, DataTable dataTable, String tableName,
                                  IsolationLevel isolationLevel)
        {
            using (DbConnection connection = DbFactory.CreateDbConnection(connectionString))
            {
                using (DbTransaction trans = connection.BeginTransaction(isolationLevel))
                {
                    SaveAndUpdate(trans, dataTable, tableName);
                    trans.Commit();
                }
                connection.Close();
            }
        }

        /// <summary>
        /// Each pair holds a table name (Key) and the DataTable whose changes go to that table.
        /// </summary>
        public void SaveAndUpdate(String connectionString, IList<KeyValuePair<string, DataTable>> tableInfos)
        {
            SaveAndUpdate(connectionString, tableInfos, dbFactory.CreateDefaultIsolationLevel());
        }

        /// <summary>
        /// Saves every table in one transaction, in list order, and commits them together at the
        /// end.
        /// </summary>
        public void SaveAndUpdate(String connectionString, IList<KeyValuePair<string, DataTable>> tableInfos,
                                  IsolationLevel isolationLevel)
        {
            using (DbConnection connection = DbFactory.CreateDbConnection(connectionString))
            {
                using (DbTransaction trans = connection.BeginTransaction(isolationLevel))
                {
                    SaveAndUpdate(trans, tableInfos);
                    trans.Commit();
                }
                connection.Close();
            }
        }

        public void SaveAndUpdate(String connectionString, UpdateCollection updates)
        {
            SaveAndUpdate(connectionString, updates, dbFactory.CreateDefaultIsolationLevel());
        }

        /// <summary>
        /// Writes every table in updates.Tables first, then runs every ExecuteInfo command, all on
        /// the caller's transaction. The commands therefore see the rows just saved.
        /// </summary>
        public void SaveAndUpdate(DbTransaction dbTransaction, UpdateCollection updates)
        {
            foreach (TableInfo tableInfo in updates.Tables)
            {
                SaveAndUpdate(dbTransaction, tableInfo.Table, tableInfo.TableName);
            }

            foreach (ExecuteInfo executeInfo in updates.ExecuteInfos)
            {
                ExecuteNonQuery(dbTransaction, executeInfo.CommandText, executeInfo.Arguments);
            }
        }

        /// <summary>
        /// Opens a connection and a transaction, applies the whole collection and commits once.
        /// </summary>
        public void SaveAndUpdate(String connectionString, UpdateCollection updates,
                                  IsolationLevel isolationLevel)
        {
            using (DbConnection connection = DbFactory.CreateDbConnection(connectionString))
            {
                using (DbTransaction trans = connection.BeginTransaction(isolationLevel))
                {
                    SaveAndUpdate(trans, updates);
                    trans.Commit();
                }
                connection.Close();
            }
        }

        /// <summary>
        /// Core save path. It optionally syncs the schema, derives insert, update and delete
        /// commands from an empty probe query, and copies the caller's rows into a table shaped by
        /// the database. When the factory is a MysqlDbFactory it writes modified rows with an
        /// explicit script, then lets the adapter write the remaining changes. Everything runs on
        /// the given transaction, which the caller commits.
        /// </summary>
        public void SaveAndUpdate(DbTransaction dbTransaction, DataTable dataTable, String tableName)
        {
            // Runs before the probe query, so any table or column created here is already visible
            // when the adapter reads the schema.
            if (IsCreateOrUpdateSchema)
            {
                DbFactory.CreateOrUpdateSchema(dbTransaction, tableName, dataTable);
            }

            // "Where 1=0" returns no rows; the query only gives the adapter and the command
            // builder the table's columns and key. The table name is formatted straight into the
            // text, with unpaired quotes doubled and no backslash escaping.
            using (
                DbCommand selectCommand = DbFactory.CreateDbCommand(dbTransaction, MergeCommandText
                                                                   ("Select * From {0} Where 1=0",
                                                                   new object[] { tableName })))
            {
                using (DbDataAdapter adapter = DbFactory.CreateDbDataAdapter(selectCommand))
                {
                    // The builder derives the Insert, Update and Delete commands from the select
                    // command's schema. It needs the table to have a primary key or a unique
                    // column to build Update and Delete.
                    DbCommandBuilder builder = DbFactory.CreateDbCommandBuilder(adapter);
                    // The first row that fails stops Update with an exception, instead of being
                    // marked with a row error and skipped.
                    adapter.ContinueUpdateOnError = false;
                    adapter.AcceptChangesDuringFill = true;
                    adapter.AcceptChangesDuringUpdate = true;
                    // Passing true names the generated parameters after their columns rather than
                    // by position.
                    adapter.InsertCommand = builder.GetInsertCommand(true);
                    adapter.UpdateCommand = builder.GetUpdateCommand(true);
                    adapter.DeleteCommand = builder.GetDeleteCommand(true);
                    DbCommand dbSelectCommand = adapter.SelectCommand,
                              dbInsertCommand = adapter.InsertCommand,
                              dbDeleteCommand = adapter.DeleteCommand,
                              dbUpdateCommand = adapter.UpdateCommand;
                    // Every generated command is bound explicitly to the probe command's
                    // transaction, so all of them run inside the caller's transaction on its
                    // connection.
                    dbUpdateCommand.Transaction = dbDeleteCommand.Transaction = dbInsertCommand.Transaction = dbSelectCommand.Transaction = selectCommand.Transaction;
                    // Working copy named after the target table; the caller's DataTable is only
                    // read from.
                    var mingDataTable = new DataTable(tableName);
                    // SchemaType.Mapped loads the database columns, types and primary key, so the
                    // merge below keeps only real columns and knows the key.
                    adapter.FillSchema(mingDataTable, SchemaType.Mapped);
                    // preserveChanges true keeps row states, so Added, Modified and Deleted rows
                    // arrive as such, and MissingSchemaAction.Ignore drops any input column the
                    // database table lacks. Because the working copy starts empty, each input row
                    // is imported with its RowState and original values intact.
                    mingDataTable.Merge(dataTable, true, MissingSchemaAction.Ignore);
                    // MySQL path: modified rows are written by a hand-built script instead of by
                    // the builder's UpdateCommand.
                    if (DbFactory is MysqlDbFactory)
                    {
                        StringBuilder sb;
                        IgnoreCaseHashtable args;
                        // Uses the first primary-key column as the row identifier. The schema
                        // filled above must report at least one key column, or PrimaryKey[0]
                        // throws IndexOutOfRangeException. With a composite key, only the first
                        // column appears in the WHERE clause.
                        CreateUpdateScript(mingDataTable, tableName, mingDataTable.PrimaryKey[0].ColumnName, out sb, out args);
                        if (sb != null && sb.Length > 0)
                        {
                            try
                            {
                                // All the updates run as one command text with one parameter set,
                                // inside the caller's transaction.
                                ExecuteNonQuery(dbTransaction, sb.ToString(), args);
                                // Marking the written rows Unchanged keeps adapter.Update from
                                // updating them a second time. Added and Deleted rows are left for
                                // the adapter.
                                foreach (DataRow row in mingDataTable.Rows)
                                {
                                    if (row.RowState == DataRowState.Modified) row.AcceptChanges();
                                }
                            }
                            catch (Exception ex)
                            {
                                // Logs the whole script before rethrowing. throw keeps the
                                // original stack trace, and the caller's transaction is left for
                                // the caller to end.
                                Logger.ErrorFormat("execute update sql:{0}", sb);
                                Logger.Error(ex);
                                throw;
                            }
                        }
                    }
                    // Applies each remaining change by its RowState: Added rows through
                    // InsertCommand, Deleted rows through DeleteCommand and, outside the MySQL
                    // path, Modified rows through UpdateCommand. AcceptChangesDuringUpdate resets
                    // rows in the working copy only.
                    adapter.Update(mingDataTable);
                   
                }
            }
        }

        /// <summary>
        /// Saves each pair on the caller's transaction in list order. A failure stops the loop and
        /// leaves earlier tables written but uncommitted.
        /// </summary>
        public void SaveAndUpdate(DbTransaction dbTransaction, IList<KeyValuePair<string, DataTable>> tableInfos)
        {
            foreach (KeyValuePair<string, DataTable> keyValuePair in tableInfos)
            {
                SaveAndUpdate(dbTransaction, keyValuePair.Value, keyValuePair.Key);
            }
        }

        /// <summary>
        /// Stores the factory as given; every operation depends on it.
        /// </summary>
        public DbAccess(IDbFactory dbFactory)
        {
            this.dbFactory = dbFactory;
        }

        private void CreateUpdateScript(DataTable table, string tableName, string primeryCol, out StringBuilder sb, out IgnoreCaseHashtable arguments)
        {
            // GetChanges returns null when nothing changed. The out values are already set to an
            // empty builder and an empty table, so the caller's Length check sees zero.
            DataTable rows = table.GetChanges();
            sb = new StringBuilder();
            arguments = new IgnoreCaseHashtable();
            if (rows == null) return;
            int count = 0;
            // The CurrentRows filter leaves out deleted rows, and the RowState check below leaves
            // out added and unchanged ones.
            foreach (DataRow row in rows.Select(string.Empty, string.Empty, DataViewRowState.CurrentRows))
            {
                var sbUpdateCol = new StringBuilder();
                if (row.RowState == DataRowState.Modified)
                {
                    // Numbering starts at 1 and advances only for modified rows.
                    count++;
                    foreach (DataColumn column in table.Columns)
                    {
                        if (!row.HasVersion(DataRowVersion.Original)) continue;
                        // The key column is compared without regard to case, so it is kept out of
                        // the SET list however it is spelled.
                        if (string.Equals(column.ColumnName,primeryCol, StringComparison.CurrentCultureIgnoreCase)) continue;
                        string colPara = "@" + column.ColumnName + count;
                        string colText = string.Format("{0} = {1}", column.ColumnName, colPara);
                        // The first column goes in bare and later ones are prefixed with a comma,
                        // giving "Name = @Name1,Age = @Age1".
                        sbUpdateCol.Append(sbUpdateCol.Length == 0 ? colText : "," + colText);
                        // Values are the row's current versions.
                        arguments[colPara] = row[column.ColumnName];
                    }
                    var idPara = "@" + primeryCol + count;
                    sb.AppendLine(string.Format
                                      ("Update {0} Set {1} Where {2} = {3};",
                                       tableName, sbUpdateCol, primeryCol,
                                       idPara));
                    arguments[idPara] = row[primeryCol];
                }
            }
        }


        /// <summary>
        /// 执行一个有结果集返回命令字符串
        /// </summary>
        /// <param name="connectionString"></param>
        /// <param name="topCount"></param>
        /// <param name="commandText"></param>
        /// <param name="arguments"></param>
        /// <returns></returns>
        public DataTable ExecuteTable(string connectionString, int topCount, string commandText,
                                      params object[] arguments)
        {
            // The factory rewrites the raw text so it returns at most topCount rows, before any GO
            // splitting or argument formatting, and then the ordinary overload runs it. The other
            // topCount overloads below follow the same two steps.
            var cmdText = dbFactory.BuildSelectCommandWithTopLimit(commandText, topCount);
            return ExecuteTable(connectionString, cmdText, arguments);
        }

        public DataTable ExecuteTable(string connectionString, int topCount, string commandText,
                                      IsolationLevel isolationLevel, params object[] arguments)
        {
            var cmdText = dbFactory.BuildSelectCommandWithTopLimit(commandText, topCount);
            return ExecuteTable(connectionString, cmdText, isolationLevel, arguments);
        }

        public DataTable ExecuteTable(DbTransaction dbTransaction, int topCount, string commandText,
                                      params object[] arguments)
        {
            var cmdText = dbFactory.BuildSelectCommandWithTopLimit(commandText, topCount);
            return ExecuteTable(dbTransaction, cmdText, arguments);
        }

        public DataTable ExecuteTable(DbConnection dbConnection, int topCount, string commandText,
                                      params object[] arguments)
        {
            var cmdText = dbFactory.BuildSelectCommandWithTopLimit(commandText, topCount);
            return ExecuteTable(dbConnection, cmdText, arguments);
        }

        public DataTable ExecuteTable(string connectionString, int topCount, string commandText,
                                      IgnoreCaseHashtable arguments)
        {
            var cmdText = dbFactory.BuildSelectCommandWithTopLimit(commandText, topCount);
            return ExecuteTable(connectionString, cmdText, arguments);
        }

        public DataTable ExecuteTable(string connectionString, int topCount, string commandText,
                                      IsolationLevel isolationLevel, IgnoreCaseHashtable arguments)
        {
            var cmdText = dbFactory.BuildSelectCommandWithTopLimit(commandText, topCount);
            return ExecuteTable(connectionString, cmdText, isolationLevel, arguments);
        }

        public DataTable ExecuteTable(DbTransaction dbTransaction, int topCount, string commandText,
                                      IgnoreCaseHashtable arguments)
        {
            var cmdText = dbFactory.BuildSelectCommandWithTopLimit(commandText, topCount);
            return ExecuteTable(dbTransaction, cmdText, arguments);
        }

        public DataTable ExecuteTable(DbConnection dbConnection, int topCount, string commandText,
                                      IgnoreCaseHashtable arguments)
        {
            var cmdText = dbFactory.BuildSelectCommandWithTopLimit(commandText, topCount);
            return ExecuteTable(dbConnection, cmdText, arguments);
        }

        /// <summary>
        /// Row-list counterpart of the topCount wrappers: the factory limits the query text, then
        /// the matching ExecuteDbRecords overload reads it.
        /// </summary>
        public IList<IgnoreCaseHashtable> ExecuteDbRecords(string connectionString, int topCount, string commandText, params object[] arguments)
        {
            var cmdText = dbFactory.BuildSelectCommandWithTopLimit(commandText, topCount);
            return ExecuteDbRecords(connectionString, cmdText, arguments);
        }

        public IList<IgnoreCaseHashtable> ExecuteDbRecords(string connectionString, int topCount, string commandText,
                                                           IsolationLevel isolationLevel, params object[] arguments)
        {
            var cmdText = dbFactory.BuildSelectCommandWithTopLimit(commandText, topCount);
            return ExecuteDbRecords(connectionString, cmdText, isolationLevel, arguments);
        }

        public IList<IgnoreCaseHashtable> ExecuteDbRecords(DbTransaction dbTransaction, int topCount, string commandText, params object[] arguments)
        {
            var cmdText = dbFactory.BuildSelectCommandWithTopLimit(commandText, topCount);
            return ExecuteDbRecords(dbTransaction, cmdText, arguments);
        }

        public IList<IgnoreCaseHashtable> ExecuteDbRecords(DbConnection dbConnection, int topCount, string commandText, params object[] arguments)
        {
            var cmdText = dbFactory.BuildSelectCommandWithTopLimit(commandText, topCount);
            return ExecuteDbRecords(dbConnection, cmdText, arguments);
        }

        public IList<IgnoreCaseHashtable> ExecuteDbRecords(string connectionString, int topCount, string commandText, IgnoreCaseHashtable arguments)
        {
            var cmdText = dbFactory.BuildSelectCommandWithTopLimit(commandText, topCount);
            return ExecuteDbRecords(connectionString, cmdText, arguments);
        }

        public IList<IgnoreCaseHashtable> ExecuteDbRecords(string connectionString, int topCount, string commandText,
                                                           IsolationLevel isolationLevel, IgnoreCaseHashtable arguments)
        {
            var cmdText = dbFactory.BuildSelectCommandWithTopLimit(commandText, topCount);
            return ExecuteDbRecords(connectionString, cmdText, isolationLevel, arguments);
        }

        public IList<IgnoreCaseHashtable> ExecuteDbRecords(DbTransaction dbTransaction, int topCount, string commandText, IgnoreCaseHashtable arguments)
        {
            var cmdText = dbFactory.BuildSelectCommandWithTopLimit(commandText, topCount);
            return ExecuteDbRecords(dbTransaction, cmdText, arguments);
        }

        public IList<IgnoreCaseHashtable> ExecuteDbRecords(DbConnection dbConnection, int topCount, string commandText, IgnoreCaseHashtable arguments)
        {
            var cmdText = dbFactory.BuildSelectCommandWithTopLimit(commandText, topCount);
            return ExecuteDbRecords(dbConnection, cmdText, arguments);
        }


        #endregion
    }
}
