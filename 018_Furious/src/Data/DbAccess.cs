/*
 * Runs SQL through an injected IDbFactory and hands results back in several shapes: scalars,
 * DataTables, column schemas, or lists of per-row hashtables. It also writes edited DataTables
 * back to the database. Most operations come as a fan of overloads. A connection-string form
 * creates a connection, begins a transaction and calls the transaction form, while shorter forms
 * fill in ReadCommitted isolation. Arguments arrive either as a params array, merged into the SQL
 * text with String.Format after quote doubling, or as a name-to-value table bound as command
 * parameters. Scalar, non-query and table executions split the text on standalone GO separators
 * and run each piece on one reused command.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;
using Furious.Authentication;
using Furious.Common;

#endregion

namespace Furious.Data
{
    /// <summary>
    /// 数据访问辅助类
    /// </summary>
    [Serializable]
    public sealed class DbAccess : IDbAccess
    {
        #region Const Fields

        /// <summary>
        /// 正则表达式条件
        /// </summary>
        private const string RegexString = @"(?:^|\s+)GO(?:\s+|$)";

        #endregion

        #region Static Methods

        /// <summary>
        /// 填充命令参数
        /// </summary>
        /// <param name="command">命令</param>
        /// <param name="arguments">参数</param>
        private void FillCommandParamters(DbCommand command, IgnoreCaseHashtable arguments)
        {
            // The scalar, non-query and table loops reuse one command for every GO batch, so the
            // previous batch's parameters are removed first. Without Clear, a second batch would
            // add a second parameter under the same name. Each batch therefore receives the whole
            // argument table, whether or not its text uses every name.
            command.Parameters.Clear();
            // A null table leaves the command with no parameters at all. SaveAndUpdate relies on
            // this when it passes an extra command whose Arguments are null.
            if (arguments != null)
                foreach (var info in arguments)
                    command.Parameters.Add(
                        DbFactory.CreateDbParameter(info.Key, info.Value));
        }

        /// <summary>
        /// 合并命令文本
        /// </summary>
        /// <param name="commandText">命令Sql语句</param>
        /// <param name="arguments">使用的参数集合</param>
        /// <returns>合并后的命令Sql语句</returns>
        private static string MergeCommandText(string commandText,
                                               ICollection<object> arguments)
        {
            // With no arguments the text is returned untouched, so braces in it need no escaping.
            // Once any argument is given, String.Format applies and a literal brace must be
            // written as {{ or }}. An explicitly null params array also takes this early return.
            if (arguments == null || arguments.Count <= 0)
                return commandText;

            // Matches a run of single quotes of odd length that has no quote directly before or
            // after it: zero or more doubled quotes followed by one more quote. In O'Brien it
            // matches the lone quote. In It''s it finds nothing, because the only run has even
            // length.
            var regex = new Regex("(?<!')(?:'')*'(?!')");
            // Copying the arguments into a list lets escaped strings replace their originals
            // without writing into the caller's array.
            var argumentList = new List<object>(arguments);

            for (var i = 0; i < argumentList.Count; i++)
            {
                var argument = argumentList[i];

                // 设置参数值
                if (argument is string)
                {
                    // Only string arguments are examined. Numbers, dates and other values reach
                    // String.Format unchanged and are formatted with the current culture.
                    var str = argument.ToString();
                    // If the string holds any odd-length run of quotes, every quote in it is
                    // doubled, so O'Brien becomes O''Brien. A string whose quotes are all already
                    // paired, such as It''s, is passed on as it is.
                    if (regex.IsMatch(str))
                        argumentList[i] = str.Replace("'", "''");
                }
            }

            // Placeholders {0}, {1} and so on index the argument list in order, and one past its
            // end makes String.Format throw FormatException. Example: Select * From T Where Name =
            // '{0}' with the argument O'Brien becomes Name = 'O''Brien'.
            return String.Format(commandText, argumentList.ToArray());
        }

        /// <summary>
        /// 融合找到的记录表为列表
        /// </summary>
        /// <param name="table">作为数据源的表</param>
        /// <returns>字典列表</returns>
        public static IList<IgnoreCaseHashtable> MergeDictionaryList(DataTable table)
        {
            // Builds one dictionary per row, in table order. An empty table yields an empty list,
            // never null. ExecuteDbRecordSchema also feeds reader schema tables through here,
            // which turns each column description into a dictionary.
            IList<IgnoreCaseHashtable> rowMerges = new List<IgnoreCaseHashtable>();
            foreach (DataRow row in table.Rows)
            {
                var rowMerge = MergeDictionary(row);
                rowMerges.Add(rowMerge);
            }
            return rowMerges;
        }

        /// <summary>
        /// 融合找到的记录行为字典
        /// </summary>
        /// <param name="row">作为数据源的记录行</param>
        /// <returns>字典</returns>
        public static IgnoreCaseHashtable MergeDictionary(DataRow row)
        {
            // Every column of the row's table becomes a key, even when the row holds DBNull there,
            // so all dictionaries built from one table share the same key set. Reading a field of
            // a row in the Deleted state throws, so such rows can't be converted.
            var rowDictionary = new IgnoreCaseHashtable();

            foreach (DataColumn column in row.Table.Columns)
                rowDictionary[column.ColumnName] = row[column.ColumnName];

            return rowDictionary;
        }

        /// <summary>
        /// 融合找到的记录行为字典
        /// </summary>
        /// <param name="rowView">作为数据源的记录行</param>
        /// <returns>字典</returns>
        public static IgnoreCaseHashtable MergeDictionary(DataRowView rowView)
        {
            // Delegates to the DataRow overload through the view's underlying row, so the result
            // has the same keys as for that row.
            return MergeDictionary(rowView.Row);
        }

        /// <summary>
        /// 融合找到的记录为列表
        /// </summary>
        /// <param name="command">数据提供程序<see cref="DbCommand" /></param>
        /// <returns>字典列表</returns>
        private static IList<IgnoreCaseHashtable> MergeDictionaryList(DbCommand command)
        {
            // Reads every row of the command's first result set. The command must already carry
            // its final text and parameters, because ExecuteReader is called here.
            IList<IgnoreCaseHashtable> rowMerges = new List<IgnoreCaseHashtable>();

            // The reader is disposed before the method returns, so no reader stays open on the
            // connection afterwards.
            using (var reader = command.ExecuteReader())
            {
                // When the result has no rows, the schema read and the loop are both skipped and
                // the empty list is returned.
                if (reader.HasRows)
                {
                    // The schema table has one row per result column. Its ColumnName field
                    // supplies the dictionary keys, in column order.
                    var schema = reader.GetSchemaTable();

                    while (reader.Read())
                    {
                        // A fresh dictionary is made for each row, so values from one row never
                        // carry into the next.
                        var rowMerge = new IgnoreCaseHashtable();

                        // Values are read by name rather than by ordinal. Two result columns with
                        // the same name, as a join can produce, therefore collapse into a single
                        // key.
                        foreach (DataRow column in schema.Rows)
                        {
                            var columnName = column["ColumnName"].ToString();

                            rowMerge[columnName] = reader[columnName];
                        }

                        rowMerges.Add(rowMerge);
                    }
                }
            }

            return rowMerges;
        }

        /// <summary>
        /// 融合找到的记录为字典
        /// </summary>
        /// <param name="command">数据提供程序<see cref="DbCommand" /></param>
        /// <returns>字典</returns>
        private static IgnoreCaseHashtable MergeDictionary(DbCommand command)
        {
            // Backs ExecuteDbRecord. Only the first row is read, and any further rows are dropped
            // when the reader is disposed.
            using (var reader = command.ExecuteReader())
            {
                if (reader.HasRows)
                {
                    var schema = reader.GetSchemaTable();

                    if (reader.Read())
                    {
                        var rowMerge = new IgnoreCaseHashtable();

                        foreach (DataRow column in schema.Rows)
                        {
                            var columnName = column["ColumnName"].ToString();

                            rowMerge[columnName] = reader[columnName];
                        }

                        // Returning inside the using block still disposes the reader before the
                        // caller sees the dictionary.
                        return rowMerge;
                    }
                }
            }

            // Null, not an empty dictionary, is what signals that the query returned no rows, so
            // callers must test for it.
            return null;
        }

        /// <summary>
        /// 拆分分条件
        /// </summary>
        /// <param name="commandText">命令语句</param>
        /// <returns>拆分结果</returns>
        private static IEnumerable<string> SplitCommandText(string commandText)
        {
            // The pattern is case-insensitive, so GO, go and Go all separate batches. GO must
            // stand alone, with whitespace or the start of the text before it and whitespace or
            // the end after it. Words such as GOTO or CATEGORY therefore are not split.
            var regex = new Regex(RegexString, RegexOptions.IgnoreCase);

            // The separator groups are non-capturing, so Split leaves them out of the pieces.
            // Example: SELECT 1 GO SELECT 2 gives SELECT 1 and SELECT 2. Text that starts or ends
            // with GO yields empty pieces, which each caller skips with IsNullOrEmpty.
            return regex.Split(commandText);
        }

        #endregion

        #region Property

        /// <summary>
        /// 数据库工厂
        /// </summary>
        private readonly IDbFactory dbFactory;

        /// <summary>
        /// 创建对数据源的特定实现 <see cref="DbFactory"/>类的实例
        /// </summary>
        /// <value></value>
        public IDbFactory DbFactory
        {
            // Every connection, command, parameter, adapter and command builder this class uses
            // comes from this factory, so its provider decides parameter naming and SQL dialect.
            get { return dbFactory; }
        }

        #endregion

        #region IDbAccess 成员

        /// <summary>
        /// 给指定的数据库连接创建 <see cref="DbConnection"/>
        /// </summary>
        /// <param name="connectionString">用来连接数据库的连接字符串</param>
        /// <returns>
        /// 对数据源的特定实现 <see cref="DbConnection"/>
        /// </returns>
        public DbConnection CreateConnection(string connectionString)
        {
            // Returns whatever the factory builds for the connection string, and ownership passes
            // to the caller. Unlike the other connection-string members, it begins no transaction.
            return dbFactory.CreateDbConnection(connectionString);
        }

        #region Execute Scalar

        #region Params Array

        /// <summary>
        /// 执行从数据库返回一个值
        /// </summary>
        /// <param name="connectionString">用来连接数据库的连接字符串</param>
        /// <param name="commandText">返回一个值的Sql语句</param>
        /// <param name="arguments">使用的参数集合</param>
        /// <returns>返回<see cref="Object" /></returns>
        [SessionInspect]
        public object ExecuteScalar(string connectionString, string commandText,
                                    params object[] arguments)
        {
            // Fills in ReadCommitted isolation. The arguments array is forwarded as the params
            // array itself, not wrapped as a single argument.
            return ExecuteScalar(connectionString, commandText,
                                 System.Data.IsolationLevel.ReadCommitted, arguments);
        }

        /// <summary>
        /// 执行从数据库返回一个值
        /// </summary>
        /// <param name="connectionString">用来连接数据库的连接字符串</param>
        /// <param name="commandText">返回一个值的Sql语句</param>
        /// <returns>返回<see cref="Object" /></returns>
        [SessionInspect]
        public object ExecuteScalar(string connectionString, string commandText,
            System.Data.IsolationLevel isolationLevel, params object[] arguments)
        {
            // The connection and transaction exist only for this call. An exception from any batch
            // skips Commit, and the using blocks dispose both objects in either case.
            using (var conn = DbFactory.CreateDbConnection(connectionString))
            {
                using (var transaction = conn.BeginTransaction(isolationLevel))
                {
                    var result = ExecuteScalar(transaction, commandText, arguments);
                    // The result is captured before Commit, so a commit that fails throws instead
                    // of returning a value from uncommitted work.
                    transaction.Commit();
                    return result;
                }
            }
        }

        /// <summary>
        /// 执行从数据库返回一个值
        /// </summary>
        /// <param name="dbTransaction">数据库事务 <see cref="DbTransaction" /></param>
        /// <param name="commandText">返回一个值的Sql语句</param>
        /// <param name="arguments">使用的参数集合</param>
        /// <returns>返回<see cref="Object" /></returns>
        [SessionInspect]
        public object ExecuteScalar(DbTransaction dbTransaction, string commandText,
                                    params object[] arguments)
        {
            object result;
            // One command, created with empty text inside the caller's transaction, is reused for
            // every GO batch. Each batch is formatted with the same argument list, so {0} means
            // the first argument in every batch.
            using (var command = DbFactory.CreateDbCommand(dbTransaction, String.Empty))
            {
                var commands = SplitCommandText(commandText);
                // Starts as null, so text that is empty or made only of GO separators returns null
                // without executing anything. Null text throws from the split before any command
                // is built.
                result = null;
                foreach (var singleCommand in commands)
                {
                    if (!String.IsNullOrEmpty(singleCommand))
                    {
                        command.CommandText = MergeCommandText(singleCommand, arguments);
                        // Each batch overwrites the result, so the first column of the first row
                        // from the last non-empty batch is returned. Earlier batches still run for
                        // their side effects. Example: INSERT ... GO SELECT COUNT(*) FROM T
                        // returns the count.
                        result = command.ExecuteScalar();
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 执行从数据库返回一个值
        /// </summary>
        /// <param name="dbConnection">数据库连接 <see cref="DbConnection" /></param>
        /// <param name="commandText">返回一个值的Sql语句</param>
        /// <param name="arguments">使用的参数集合</param>
        /// <returns>返回<see cref="Object" /></returns>
        [SessionInspect]
        public object ExecuteScalar(DbConnection dbConnection, string commandText,
                                    params object[] arguments)
        {
            object result;
            // Works like the transaction overload, except the command is bound only to the
            // connection, so this method begins no transaction of its own.
            using (var command = DbFactory.CreateDbCommand(dbConnection, String.Empty))
            {
                var commands = SplitCommandText(commandText);
                result = null;
                foreach (var singleCommand in commands)
                {
                    if (!String.IsNullOrEmpty(singleCommand))
                    {
                        command.CommandText = MergeCommandText(singleCommand, arguments);
                        result = command.ExecuteScalar();
                    }
                }
            }
            return result;
        }

        #endregion

        #region Dictionary

        /// <summary>
        /// 执行从数据库返回一个值
        /// </summary>
        /// <param name="connectionString">用来连接数据库的连接字符串</param>
        /// <param name="commandText">返回一个值的Sql语句</param>
        /// <param name="arguments">使用的参数集合</param>
        /// <returns>返回<see cref="Object" /></returns>
        [SessionInspect]
        public object ExecuteScalar(string connectionString, string commandText,
                                    System.Data.IsolationLevel isolationLevel, IgnoreCaseHashtable arguments)
        {
            // Mirrors the params-array form. The hashtable is forwarded as a single argument,
            // which selects the named-parameter overload.
            using (var conn = DbFactory.CreateDbConnection(connectionString))
            {
                using (var transaction = conn.BeginTransaction(isolationLevel))
                {
                    var result = ExecuteScalar(transaction, commandText, arguments);
                    transaction.Commit();
                    return result;
                }
            }
        }

        /// <summary>
        /// 执行从数据库返回一个值
        /// </summary>
        /// <param name="dbTransaction">数据库事务 <see cref="DbTransaction" /></param>
        /// <param name="commandText">返回一个值的Sql语句</param>
        /// <param name="arguments">使用的参数集合</param>
        /// <returns>返回<see cref="Object" /></returns>
        [SessionInspect]
        public object ExecuteScalar(DbTransaction dbTransaction, string commandText,
                                    IgnoreCaseHashtable arguments)
        {
            object result;
            // The one command is reused across batches here too. The text goes to the database
            // exactly as written, with no String.Format step, so braces and quotes need no
            // escaping.
            using (var command = DbFactory.CreateDbCommand(dbTransaction, String.Empty))
            {
                var commands = SplitCommandText(commandText);
                result = null;
                foreach (var singleCommand in commands)
                {
                    if (!String.IsNullOrEmpty(singleCommand))
                    {
                        // Values travel only as parameters in this overload. Quote doubling does
                        // not apply, and a literal {0} in the text stays literal.
                        command.CommandText = singleCommand;

                        // Parameters are rebuilt after each batch's text is set. Every batch
                        // receives the full table, including names it doesn't reference.
                        FillCommandParamters(command, arguments);

                        // As in the params form, the last non-empty batch decides the value
                        // returned.
                        result = command.ExecuteScalar();
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 执行从数据库返回一个值
        /// </summary>
        /// <param name="dbConnection">数据库连接 <see cref="DbConnection" /></param>
        /// <param name="commandText">返回一个值的Sql语句</param>
        /// <param name="arguments">使用的参数集合</param>
        /// <returns>返回<see cref="Object" /></returns>
        [SessionInspect]
        public object ExecuteScalar(DbConnection dbConnection, string commandText,
                                    IgnoreCaseHashtable arguments)
        {
            object result;
            // Same batch loop as the transaction overload, with the command bound only to the
            // given connection.
            using (var command = DbFactory.CreateDbCommand(dbConnection, String.Empty))
            {
                var commands = SplitCommandText(commandText);
                result = null;
                foreach (var singleCommand in commands)
                {
                    if (!String.IsNullOrEmpty(singleCommand))
                    {
                        command.CommandText = singleCommand;

                        FillCommandParamters(command, arguments);

                        result = command.ExecuteScalar();
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 执行从数据库返回一个值
        /// </summary>
        /// <param name="connectionString">用来连接数据库的连接字符串</param>
        /// <param name="commandText">返回一个值的Sql语句</param>
        /// <param name="arguments">使用的参数集合</param>
        /// <returns>返回<see cref="Object" /></returns>
        [SessionInspect]
        public object ExecuteScalar(string connectionString, string commandText,
                                    IgnoreCaseHashtable arguments)
        {
            // Fills in ReadCommitted isolation and forwards the hashtable unchanged.
            return ExecuteScalar(connectionString, commandText, System.Data.IsolationLevel.ReadCommitted,
                                 arguments);
        }

        #endregion

        #endregion

        #region Execute NonQuery

        #region Params Array

        /// <summary>
        /// 执行操作数据库不返回任何值
        /// </summary>
        /// <param name="connectionString">用来连接数据库的连接字符串</param>
        /// <param name="commandText">操作数据库Sql语句</param>
        /// <param name="arguments">使用的参数集合</param>
        [SessionInspect]
        public void ExecuteNonQuery(string connectionString, string commandText,
                                   params object[] arguments)
        {
            // Fills in ReadCommitted isolation and forwards the array as the params array.
            ExecuteNonQuery(connectionString, commandText, System.Data.IsolationLevel.ReadCommitted, arguments);
        }

        /// <summary>
        /// 执行操作数据库不返回任何值
        /// </summary>
        /// <param name="connectionString">用来连接数据库的连接字符串</param>
        /// <param name="commandText">操作数据库Sql语句</param>
        /// <param name="isolationLevel">数据库连接事务指定指定连接的事务锁定行为</param>
        /// <param name="arguments">使用的参数集合</param>
        [SessionInspect]
        public void ExecuteNonQuery(string connectionString, string commandText, System.Data.IsolationLevel isolationLevel, params object[] arguments)
        {
            // Commits once, after all batches have run. Every batch shares the transaction, so an
            // exception in a later batch keeps the earlier batches from being committed as well.
            using (var conn = DbFactory.CreateDbConnection(connectionString))
            {
                using (var transaction = conn.BeginTransaction(isolationLevel))
                {
                    ExecuteNonQuery(transaction, commandText, arguments);
                    transaction.Commit();
                }
            }
        }

        /// <summary>
        /// 执行操作数据库不返回任何值
        /// </summary>
        /// <param name="dbTransaction">数据库事务 <see cref="DbTransaction" /></param>
        /// <param name="commandText">操作数据库Sql语句</param>
        /// <param name="arguments">使用的参数集合</param>
        [SessionInspect]
        public void ExecuteNonQuery(DbTransaction dbTransaction, string commandText,
                                    params object[] arguments)
        {
            // Batches run in text order, each formatted with the full argument list. Affected-row
            // counts from ExecuteNonQuery are not collected.
            using (var command = DbFactory.CreateDbCommand(dbTransaction, String.Empty))
            {
                var commands = SplitCommandText(commandText);
                foreach (var singleCommand in commands)
                {
                    if (!String.IsNullOrEmpty(singleCommand))
                    {
                        command.CommandText = MergeCommandText(singleCommand, arguments);

                        command.ExecuteNonQuery();
                    }
                }
            }
        }

        /// <summary>
        /// 执行操作数据库不返回任何值
        /// </summary>
        /// <param name="dbConnection">数据库连接 <see cref="DbConnection" /></param>
        /// <param name="commandText">操作数据库Sql语句</param>
        /// <param name="arguments">使用的参数集合</param>
        [SessionInspect]
        public void ExecuteNonQuery(DbConnection dbConnection, string commandText,
                                    params object[] arguments)
        {
            // The command starts out with the raw text, but each batch replaces it before anything
            // executes, so the unformatted whole never runs.
            using (var command = DbFactory.CreateDbCommand(dbConnection, commandText))
            {
                var commands = SplitCommandText(commandText);
                foreach (var singleCommand in commands)
                {
                    if (!String.IsNullOrEmpty(singleCommand))
                    {
                        command.CommandText = MergeCommandText(singleCommand, arguments);

                        command.ExecuteNonQuery();
                    }
                }
            }
        }

        #endregion

        #region Dictionary

        /// <summary>
        /// 执行操作数据库不返回任何值
        /// </summary>
        /// <param name="connectionString">用来连接数据库的连接字符串</param>
        /// <param name="commandText">操作数据库Sql语句</param>
        /// <param name="arguments">使用的参数集合</param>
        [SessionInspect]
        public void ExecuteNonQuery(string connectionString, string commandText, IgnoreCaseHashtable arguments)
        {
            // Fills in ReadCommitted isolation for the named-parameter path.
            ExecuteNonQuery(connectionString, commandText, System.Data.IsolationLevel.ReadCommitted, arguments);
        }

        /// <summary>
        /// 执行操作数据库不返回任何值
        /// </summary>
        /// <param name="connectionString">用来连接数据库的连接字符串</param>
        /// <param name="commandText">操作数据库Sql语句</param>
        /// <param name="isolationLevel">数据库连接事务指定指定连接的事务锁定行为</param>
        /// <param name="arguments">使用的参数集合</param>
        [SessionInspect]
        public void ExecuteNonQuery(string connectionString, string commandText, System.Data.IsolationLevel isolationLevel, IgnoreCaseHashtable arguments)
        {
            // One transaction covers all batches and is committed after the last one. Failure
            // anywhere skips Commit.
            using (var conn = DbFactory.CreateDbConnection(connectionString))
            {
                using (var transaction = conn.BeginTransaction(isolationLevel))
                {
                    ExecuteNonQuery(transaction, commandText, arguments);
                    transaction.Commit();
                }
            }
        }

        /// <summary>
        /// 执行操作数据库不返回任何值
        /// </summary>
        /// <param name="dbTransaction">数据库事务 <see cref="DbTransaction" /></param>
        /// <param name="commandText">操作数据库Sql语句</param>
        /// <param name="arguments">使用的参数集合</param>
        [SessionInspect]
        public void ExecuteNonQuery(DbTransaction dbTransaction, string commandText,
                                    IgnoreCaseHashtable arguments)
        {
            // For each non-empty batch, the text is set, parameters are rebuilt from the full
            // table, and the batch is executed.
            using (var command = DbFactory.CreateDbCommand(dbTransaction, String.Empty))
            {
                var commands = SplitCommandText(commandText);
                foreach (var singleCommand in commands)
                {
                    if (!String.IsNullOrEmpty(singleCommand))
                    {
                        command.CommandText = singleCommand;

                        FillCommandParamters(command, arguments);

                        command.ExecuteNonQuery();
                    }
                }
            }
        }

        /// <summary>
        /// 执行操作数据库不返回任何值
        /// </summary>
        /// <param name="dbConnection">数据库连接 <see cref="DbConnection" /></param>
        /// <param name="commandText">操作数据库Sql语句</param>
        /// <param name="arguments">使用的参数集合</param>
        [SessionInspect]
        public void ExecuteNonQuery(DbConnection dbConnection, string commandText,
                                    IgnoreCaseHashtable arguments)
        {
            // The initial command text is replaced by each batch before execution, and parameters
            // are rebuilt per batch.
            using (var command = DbFactory.CreateDbCommand(dbConnection, commandText))
            {
                var commands = SplitCommandText(commandText);
                foreach (var singleCommand in commands)
                {
                    if (!String.IsNullOrEmpty(singleCommand))
                    {
                        command.CommandText = singleCommand;

                        FillCommandParamters(command, arguments);

                        command.ExecuteNonQuery();
                    }
                }
            }
        }

        #endregion

        #endregion

        #region Execute Table

        #region Params Array

        /// <summary>
        /// 执行返回数据表<see cref="DataTable" />
        /// </summary>
        /// <param name="connectionString">用来连接数据库的连接字符串</param>
        /// <param name="commandText">返回数据表<see cref="DataTable" /> Sql语句</param>
        /// <param name="arguments">使用的参数集合</param>
        /// <returns>
        /// 一个包含查询结果的<see cref="DataTable" />
        /// </returns>
        [SessionInspect]
        public DataTable ExecuteTable(string connectionString, string commandText,
                                      params object[] arguments)
        {
            // Fills in ReadCommitted isolation and forwards the params array.
            return ExecuteTable(connectionString, commandText, System.Data.IsolationLevel.ReadCommitted, arguments);
        }

        /// <summary>
        /// 执行返回数据表<see cref="DataTable" />
        /// </summary>
        /// <param name="connectionString">用来连接数据库的连接字符串</param>
        /// <param name="commandText">返回数据表<see cref="DataTable" /> Sql语句</param>
        /// <param name="arguments">使用的参数集合</param>
        /// <returns>
        /// 一个包含查询结果的<see cref="DataTable" />
        /// </returns>
        [SessionInspect]
        public DataTable ExecuteTable(string connectionString, string commandText, System.Data.IsolationLevel isolationLevel, params object[] arguments)
        {
            // The table is returned after Commit. It is a detached in-memory copy, so it stays
            // usable once the connection is disposed.
            using (var conn = DbFactory.CreateDbConnection(connectionString))
            {
                using (var transaction = conn.BeginTransaction(isolationLevel))
                {
                    var result = ExecuteTable(transaction, commandText, arguments);
                    transaction.Commit();
                    return result;
                }
            }
        }

        /// <summary>
        /// 执行返回数据表<see cref="DataTable" />
        /// </summary>
        /// <param name="dbConnection">数据库连接 <see cref="DbConnection" /></param>
        /// <param name="commandText">返回数据表<see cref="DataTable" /> Sql语句</param>
        /// <param name="arguments">使用的参数集合</param>
        /// <returns>
        /// 一个包含查询结果的<see cref="DataTable" />
        /// </returns>
        [SessionInspect]
        public DataTable ExecuteTable(DbConnection dbConnection, string commandText,
                                      params object[] arguments)
        {
            // A single DataTable collects the output of every batch, because each Fill adds that
            // batch's rows to the same table. Example: SELECT 1 AS N GO SELECT 2 AS N gives one N
            // column with two rows.
            using (var command = DbFactory.CreateDbCommand(dbConnection, String.Empty))
            {
                using (var adapter = DbFactory.CreateDbDataAdapter(command))
                {
                    DataTable result = new DataTable();

                    var commands = SplitCommandText(commandText);
                    foreach (var singleCommand in commands)
                    {
                        if (!String.IsNullOrEmpty(singleCommand))
                        {
                            command.CommandText = MergeCommandText(singleCommand, arguments);
                            adapter.Fill(result);
                        }
                    }

                    // Marks every row Unchanged. If the table is later handed to SaveAndUpdate,
                    // only rows edited after this point are written back.
                    result.AcceptChanges();

                    return result;
                }
            }
        }

        /// <summary>
        /// 执行返回数据表<see cref="DataTable" />
        /// </summary>
        /// <param name="dbTransaction">数据库事务 <see cref="DbTransaction" /></param>
        /// <param name="commandText">返回数据表<see cref="DataTable" /> Sql语句</param>
        /// <param name="arguments">使用的参数集合</param>
        /// <returns>
        /// 一个包含查询结果的<see cref="DataTable" />
        /// </returns>
        [SessionInspect]
        public DataTable ExecuteTable(DbTransaction dbTransaction, string commandText,
                                      params object[] arguments)
        {
            // Same GO loop as the connection overload, with the command enlisted in the caller's
            // transaction.
            using (var command = DbFactory.CreateDbCommand(dbTransaction, String.Empty))
            {
                using (var adapter = DbFactory.CreateDbDataAdapter(command))
                {
                    DataTable result = new DataTable();

                    var commands = SplitCommandText(commandText);
                    foreach (var singleCommand in commands)
                    {
                        if (!String.IsNullOrEmpty(singleCommand))
                        {
                            command.CommandText = MergeCommandText(singleCommand, arguments);
                            adapter.Fill(result);
                        }
                    }

                    result.AcceptChanges();

                    return result;
                }
            }
        }

        #endregion

        #region Dictionary

        /// <summary>
        /// 执行返回数据表<see cref="DataTable" />
        /// </summary>
        /// <param name="connectionString">用来连接数据库的连接字符串</param>
        /// <param name="commandText">返回数据表<see cref="DataTable" /> Sql语句</param>
        /// <param name="arguments">使用的参数集合</param>
        /// <returns>
        /// 一个包含查询结果的<see cref="DataTable" />
        /// </returns>
        [SessionInspect]
        public DataTable ExecuteTable(string connectionString, string commandText,
                                      IgnoreCaseHashtable arguments)
        {
            // Fills in ReadCommitted isolation for the named-parameter path.
            return ExecuteTable(connectionString, commandText, System.Data.IsolationLevel.ReadCommitted, arguments);
        }

        /// <summary>
        /// 执行返回数据表<see cref="DataTable" />
        /// </summary>
        /// <param name="connectionString">用来连接数据库的连接字符串</param>
        /// <param name="commandText">返回数据表<see cref="DataTable" /> Sql语句</param>
        /// <param name="isolationLevel">数据库连接事务指定指定连接的事务锁定行为</param>
        /// <param name="arguments">使用的参数集合</param>
        /// <returns>
        /// 一个包含查询结果的<see cref="DataTable" />
        /// </returns>
        [SessionInspect]
        public DataTable ExecuteTable(string connectionString, string commandText, System.Data.IsolationLevel isolationLevel, IgnoreCaseHashtable arguments)
        {
            // The batch work runs inside its own transaction, which is committed once the table
            // has been filled.
            using (var conn = DbFactory.CreateDbConnection(connectionString))
            {
                using (var transaction = conn.BeginTransaction(isolationLevel))
                {
                    var result = ExecuteTable(transaction, commandText, arguments);
                    transaction.Commit();
                    return result;
                }
            }
        }

        /// <summary>
        /// 执行返回数据表<see cref="DataTable" />
        /// </summary>
        /// <param name="dbTransaction">数据库事务 <see cref="DbTransaction" /></param>
        /// <param name="commandText">返回数据表<see cref="DataTable" /> Sql语句</param>
        /// <param name="arguments">使用的参数集合</param>
        /// <returns>
        /// 一个包含查询结果的<see cref="DataTable" />
        /// </returns>
        [SessionInspect]
        public DataTable ExecuteTable(DbTransaction dbTransaction, string commandText,
                                      IgnoreCaseHashtable arguments)
        {
            // Per batch, the text is set and parameters are rebuilt before Fill, so Fill always
            // runs the current batch with the full parameter set.
            using (var command = DbFactory.CreateDbCommand(dbTransaction, String.Empty))
            {
                using (var adapter = DbFactory.CreateDbDataAdapter(command))
                {
                    DataTable result = new DataTable();

                    var commands = SplitCommandText(commandText);
                    foreach (var singleCommand in commands)
                    {
                        if (!String.IsNullOrEmpty(singleCommand))
                        {
                            command.CommandText = singleCommand;
                            FillCommandParamters(command, arguments);

                            adapter.Fill(result);
                        }
                    }

                    // Rows from all batches are marked Unchanged before the table is returned.
                    result.AcceptChanges();

                    return result;
                }
            }
        }

        /// <summary>
        /// 执行返回数据表<see cref="DataTable" />
        /// </summary>
        /// <param name="dbConnection">数据库连接 <see cref="DbConnection" /></param>
        /// <param name="commandText">返回数据表<see cref="DataTable" /> Sql语句</param>
        /// <param name="arguments">使用的参数集合</param>
        /// <returns>
        /// 一个包含查询结果的<see cref="DataTable" />
        /// </returns>
        [SessionInspect]
        public DataTable ExecuteTable(DbConnection dbConnection, string commandText,
                                      IgnoreCaseHashtable arguments)
        {
            // Named-parameter variant on a bare connection. The starting text is overwritten by
            // each batch.
            using (var command = DbFactory.CreateDbCommand(dbConnection, commandText))
            {
                using (var adapter = DbFactory.CreateDbDataAdapter(command))
                {
                    DataTable result = new DataTable();

                    var commands = SplitCommandText(commandText);
                    foreach (var singleCommand in commands)
                    {
                        if (!String.IsNullOrEmpty(singleCommand))
                        {
                            command.CommandText = singleCommand;
                            FillCommandParamters(command, arguments);

                            adapter.Fill(result);
                        }
                    }

                    result.AcceptChanges();

                    return result;
                }
            }
        }

        #endregion

        #endregion

        #region Execute Table Schema

        #region Params Array

        /// <summary>
        /// 执行返回数据表<see cref="DataTable" />的架构方式<see cref="DataTable.Columns" />
        /// </summary>
        /// <param name="connectionString">用来连接数据库的连接字符串</param>
        /// <param name="commandText">返回数据表<see cref="DataTable" /> Sql语句</param>
        /// <param name="arguments">使用的参数集合</param>
        /// <returns>返回指定数据表<see cref="DataTable" />的架构方式<see cref="DataTable.Columns"/></returns>
        [SessionInspect]
        public DataTable ExecuteTableSchema(string connectionString, string commandText,
                                            params object[] arguments)
        {
            // Fills in ReadCommitted isolation and forwards the params array.
            return ExecuteTableSchema(connectionString, commandText,
                                      System.Data.IsolationLevel.ReadCommitted, arguments);
        }

        /// <summary>
        /// 执行返回数据表<see cref="DataTable" />的架构方式<see cref="DataTable.Columns" />
        /// </summary>
        /// <param name="connectionString">用来连接数据库的连接字符串</param>
        /// <param name="commandText">返回数据表<see cref="DataTable" /> Sql语句</param>
        /// <param name="arguments">使用的参数集合</param>
        /// <returns>返回指定数据表<see cref="DataTable" />的架构方式<see cref="DataTable.Columns"/></returns>
        [SessionInspect]
        public DataTable ExecuteTableSchema(string connectionString, string commandText, System.Data.IsolationLevel isolationLevel,
                                            params object[] arguments)
        {
            // Wraps the schema read in a new connection and transaction at the requested isolation
            // level.
            using (var conn = DbFactory.CreateDbConnection(connectionString))
            {
                using (var transaction = conn.BeginTransaction(isolationLevel))
                {
                    var table = ExecuteTableSchema(transaction, commandText, arguments);
                    return table;
                }
            }
        }

        /// <summary>
        /// 执行返回数据表<see cref="DataTable" />的架构方式<see cref="DataTable.Columns" />
        /// </summary>
        /// <param name="dbTransaction">数据库事务 <see cref="DbTransaction" /></param>
        /// <param name="commandText">返回数据表<see cref="DataTable" /> Sql语句</param>
        /// <param name="arguments">使用的参数集合</param>
        /// <returns>返回指定数据表<see cref="DataTable" />的架构方式<see cref="DataTable.Columns"/></returns>
        [SessionInspect]
        public DataTable ExecuteTableSchema(DbTransaction dbTransaction, string commandText,
                                            params object[] arguments)
        {
            // Schema reads do not split on GO. The whole text, formatted once, is the select whose
            // result columns are described.
            using (var command = DbFactory.CreateDbCommand(dbTransaction, commandText))
            {
                command.CommandText = MergeCommandText(commandText, arguments);

                using (var adapter = DbFactory.CreateDbDataAdapter(command))
                {
                    var table = new DataTable();

                    // SchemaType.Source ignores any table mappings on the adapter. FillSchema adds
                    // the columns, plus any key and constraint details the source reports, but no
                    // rows. Example: a select of Id and Name gives a two-column, zero-row table.
                    adapter.FillSchema(table, System.Data.SchemaType.Source);
                    table.AcceptChanges();

                    return table;
                }
            }
        }

        /// <summary>
        /// 执行返回数据表<see cref="DataTable" />的架构方式<see cref="DataTable.Columns" />
        /// </summary>
        /// <param name="dbConnection">数据库连接 <see cref="DbConnection" /></param>
        /// <param name="commandText">返回数据表<see cref="DataTable" /> Sql语句</param>
        /// <param name="arguments">使用的参数集合</param>
        /// <returns>返回指定数据表<see cref="DataTable" />的架构方式<see cref="DataTable.Columns"/></returns>
        [SessionInspect]
        public DataTable ExecuteTableSchema(DbConnection dbConnection, string commandText,
                                            params object[] arguments)
        {
            // Same as the transaction overload, but bound only to the connection. The formatted
            // text replaces the raw text before the adapter runs.
            using (var command = DbFactory.CreateDbCommand(dbConnection, commandText))
            {
                command.CommandText = MergeCommandText(commandText, arguments);

                using (var adapter = DbFactory.CreateDbDataAdapter(command))
                {
                    var table = new DataTable();

                    adapter.FillSchema(table, System.Data.SchemaType.Source);
                    table.AcceptChanges();

                    return table;
                }
            }
        }

        #endregion

        #region Dictionary

        /// <summary>
        /// 执行返回数据表<see cref="DataTable" />的架构方式<see cref="DataTable.Columns" />
        /// </summary>
        /// <param name="connectionString">用来连接数据库的连接字符串</param>
        /// <param name="commandText">返回数据表<see cref="DataTable" /> Sql语句</param>
        /// <param name="arguments">使用的参数集合</param>
        /// <returns>返回指定数据表<see cref="DataTable" />的架构方式<see cref="DataTable.Columns"/></returns>
        [SessionInspect]
        public DataTable ExecuteTableSchema(string connectionString, string commandText,
                                            IgnoreCaseHashtable arguments)
        {
            // Fills in ReadCommitted isolation for the named-parameter path.
            return ExecuteTableSchema(connectionString, commandText, System.Data.IsolationLevel.ReadCommitted, arguments);
        }

        /// <summary>
        /// 执行返回数据表<see cref="DataTable" />的架构方式<see cref="DataTable.Columns" />
        /// </summary>
        /// <param name="connectionString">用来连接数据库的连接字符串</param>
        /// <param name="commandText">返回数据表<see cref="DataTable" /> Sql语句</param>
        /// <param name="arguments">使用的参数集合</param>
        /// <returns>返回指定数据表<see cref="DataTable" />的架构方式<see cref="DataTable.Columns"/></returns>
        [SessionInspect]
        public DataTable ExecuteTableSchema(string connectionString, string commandText, System.Data.IsolationLevel isolationLevel,
                                            IgnoreCaseHashtable arguments)
        {
            using (var conn = DbFactory.CreateDbConnection(connectionString))
            {
                using (var transaction = conn.BeginTransaction(isolationLevel))
                {
                    var table = ExecuteTableSchema(transaction, commandText, arguments);
                    return table;
                }
            }
        }

        /// <summary>
        /// 执行返回数据表<see cref="DataTable" />的架构方式<see cref="DataTable.Columns" />
        /// </summary>
        /// <param name="dbTransaction">数据库事务 <see cref="DbTransaction" /></param>
        /// <param name="commandText">返回数据表<see cref="DataTable" /> Sql语句</param>
        /// <param name="arguments">使用的参数集合</param>
        /// <returns>返回指定数据表<see cref="DataTable" />的架构方式<see cref="DataTable.Columns"/></returns>
        [SessionInspect]
        public DataTable ExecuteTableSchema(DbTransaction dbTransaction, string commandText,
                                            IgnoreCaseHashtable arguments)
        {
            // The text stays exactly as written, and the table becomes command parameters before
            // FillSchema executes it.
            using (var command = DbFactory.CreateDbCommand(dbTransaction, commandText))
            {
                FillCommandParamters(command, arguments);

                using (var adapter = DbFactory.CreateDbDataAdapter(command))
                {
                    var table = new DataTable();

                    adapter.FillSchema(table, System.Data.SchemaType.Source);
                    table.AcceptChanges();

                    return table;
                }
            }
        }

        /// <summary>
        /// 执行返回数据表<see cref="DataTable" />的架构方式<see cref="DataTable.Columns" />
        /// </summary>
        /// <param name="dbConnection">数据库连接 <see cref="DbConnection" /></param>
        /// <param name="commandText">返回数据表<see cref="DataTable" /> Sql语句</param>
        /// <param name="arguments">使用的参数集合</param>
        /// <returns>返回指定数据表<see cref="DataTable" />的架构方式<see cref="DataTable.Columns"/></returns>
        [SessionInspect]
        public DataTable ExecuteTableSchema(DbConnection dbConnection, string commandText,
                                            IgnoreCaseHashtable arguments)
        {
            // Connection-bound twin of the transaction overload. No GO splitting, and the text is
            // left unformatted.
            using (var command = DbFactory.CreateDbCommand(dbConnection, commandText))
            {
                FillCommandParamters(command, arguments);

                using (var adapter = DbFactory.CreateDbDataAdapter(command))
                {
                    var table = new DataTable();

                    adapter.FillSchema(table, System.Data.SchemaType.Source);
                    table.AcceptChanges();

                    return table;
                }
            }
        }

        #endregion

        #endregion

        #region Execute Dictionary

        #region Params Array

        /// <summary>
        /// 执行返回找到的记录行为字典
        /// </summary>
        /// <param name="dbConnection">数据库连接 <see cref="DbConnection" /></param>
        /// <param name="commandText">返回一个值的Sql语句</param>
        /// <param name="arguments">使用的参数集合</param>
        /// <returns>字典</returns>
        [SessionInspect]
        public IgnoreCaseHashtable ExecuteDbRecord(DbConnection dbConnection,
                                                   string commandText, IgnoreCaseHashtable arguments)
        {
            // No GO splitting here. The whole text runs as one reader command, and only its first
            // row is returned, or null when there is none.
            using (var command = DbFactory.CreateDbCommand(dbConnection, commandText))
            {
                FillCommandParamters(command, arguments);

                var result = MergeDictionary(command);

                return result;
            }
        }

        /// <summary>
        /// 执行返回找到的记录行为字典
        /// </summary>
        /// <param name="connectionString">用来连接数据库的连接字符串</param>
        /// <param name="commandText">返回一个值的Sql语句</param>
        /// <param name="arguments">使用的参数集合</param>
        /// <returns>字典</returns>
        [SessionInspect]
        public IgnoreCaseHashtable ExecuteDbRecord(string connectionString,
                                                   string commandText, params object[] arguments)
        {
            // Fills in ReadCommitted isolation and forwards the params array.
            return ExecuteDbRecord(connectionString, commandText, System.Data.IsolationLevel.ReadCommitted, arguments);
        }

        /// <summary>
        /// 执行返回找到的记录行为字典
        /// </summary>
        /// <param name="connectionString">用来连接数据库的连接字符串</param>
        /// <param name="commandText">返回一个值的Sql语句</param>
        /// <param name="arguments">使用的参数集合</param>
        /// <returns>字典</returns>
        [SessionInspect]
        public IgnoreCaseHashtable ExecuteDbRecord(string connectionString,
                                                   string commandText, System.Data.IsolationLevel isolationLevel, params object[] arguments)
        {
            // Opens a connection and transaction around the single-row read and returns its
            // dictionary or null.
            using (var conn = DbFactory.CreateDbConnection(connectionString))
            {
                using (var transaction = conn.BeginTransaction(isolationLevel))
                {
                    var result = ExecuteDbRecord(transaction, commandText, arguments);
                    return result;
                }
            }
        }

        /// <summary>
        /// 执行返回找到的记录行为字典
        /// </summary>
        /// <param name="dbTransaction">数据库事务 <see cref="DbTransaction" /></param>
        /// <param name="commandText">返回一个值的Sql语句</param>
        /// <param name="arguments">使用的参数集合</param>
        /// <returns>字典</returns>
        [SessionInspect]
        public IgnoreCaseHashtable ExecuteDbRecord(DbTransaction dbTransaction,
                                                   string commandText, params object[] arguments)
        {
            // The command is created with the raw text, which is then replaced by the formatted
            // text, so placeholders are resolved before the reader executes.
            using (var command = DbFactory.CreateDbCommand(dbTransaction, commandText))
            {
                command.CommandText = MergeCommandText(commandText, arguments);

                var result = MergeDictionary(command);

                return result;
            }
        }

        /// <summary>
        /// 执行返回找到的记录行为字典
        /// </summary>
        /// <param name="dbConnection">数据库连接 <see cref="DbConnection" /></param>
        /// <param name="commandText">返回一个值的Sql语句</param>
        /// <param name="arguments">使用的参数集合</param>
        /// <returns>字典</returns>
        [SessionInspect]
        public IgnoreCaseHashtable ExecuteDbRecord(DbConnection dbConnection,
                                                   string commandText, params object[] arguments)
        {
            // Connection-bound twin of the transaction overload: format once, read the first row,
            // or return null.
            using (var command = DbFactory.CreateDbCommand(dbConnection, commandText))
            {
                command.CommandText = MergeCommandText(commandText, arguments);

                var result = MergeDictionary(command);

                return result;
            }
        }

        #endregion

        #region Dictionary

        /// <summary>
        /// 执行返回找到的记录行为字典
        /// </summary>
        /// <param name="connectionString">用来连接数据库的连接字符串</param>
        /// <param name="commandText">返回一个值的Sql语句</param>
        /// <param name="arguments">使用的参数集合</param>
        /// <returns>字典</returns>
        [SessionInspect]
        public IgnoreCaseHashtable ExecuteDbRecord(string connectionString,
                                                   string commandText, IgnoreCaseHashtable arguments)
        {
            // Fills in ReadCommitted isolation for the named-parameter path.
            return ExecuteDbRecord(connectionString, commandText, System.Data.IsolationLevel.ReadCommitted, arguments);
        }

        /// <summary>
        /// 执行返回找到的记录行为字典
        /// </summary>
        /// <param name="connectionString">用来连接数据库的连接字符串</param>
        /// <param name="commandText">返回一个值的Sql语句</param>
        /// <param name="arguments">使用的参数集合</param>
        /// <returns>字典</returns>
        [SessionInspect]
        public IgnoreCaseHashtable ExecuteDbRecord(string connectionString,
                                                   string commandText, System.Data.IsolationLevel isolationLevel, IgnoreCaseHashtable arguments)
        {
            // The single-row read runs inside a new transaction at the requested level.
            using (var conn = DbFactory.CreateDbConnection(connectionString))
            {
                using (var transaction = conn.BeginTransaction(isolationLevel))
                {
                    var result = ExecuteDbRecord(transaction, commandText, arguments);
                    return result;
                }
            }
        }

        /// <summary>
        /// 执行返回找到的记录行为字典
        /// </summary>
        /// <param name="dbTransaction">数据库事务 <see cref="DbTransaction" /></param>
        /// <param name="commandText">返回一个值的Sql语句</param>
        /// <param name="arguments">使用的参数集合</param>
        /// <returns>字典</returns>
        [SessionInspect]
        public IgnoreCaseHashtable ExecuteDbRecord(DbTransaction dbTransaction,
                                                   string commandText, IgnoreCaseHashtable arguments)
        {
            // Parameters are bound from the table, and the unformatted text is executed as one
            // command.
            using (var command = DbFactory.CreateDbCommand(dbTransaction, commandText))
            {
                FillCommandParamters(command, arguments);

                var result = MergeDictionary(command);

                return result;
            }
        }

        #endregion

        #endregion

        #region Execute Dictionary List

        #region Params Array

        /// <summary>
        /// 执行返回找到的记录为列表
        /// </summary>
        /// <param name="dbConnection">数据库连接 <see cref="DbConnection" /></param>
        /// <param name="commandText">返回一个值的Sql语句</param>
        /// <param name="arguments">使用的参数集合</param>
        /// <returns>字典列表</returns>
        [SessionInspect]
        public IList<IgnoreCaseHashtable> ExecuteDbRecords(DbConnection dbConnection,
                                                           string commandText, IgnoreCaseHashtable arguments)
        {
            // Every row of the first result set comes back, one dictionary each, and an empty
            // result gives an empty list. The text runs as one command, and any further result
            // sets are not read.
            using (var command = DbFactory.CreateDbCommand(dbConnection, commandText))
            {
                FillCommandParamters(command, arguments);

                var result = MergeDictionaryList(command);

                return result;
            }
        }

        /// <summary>
        /// 执行返回找到的记录为列表
        /// </summary>
        /// <param name="connectionString">用来连接数据库的连接字符串</param>
        /// <param name="commandText">返回一个值的Sql语句</param>
        /// <param name="arguments">使用的参数集合</param>
        /// <returns>字典列表</returns>
        [SessionInspect]
        public IList<IgnoreCaseHashtable> ExecuteDbRecords(string connectionString,
                                                           string commandText, params object[] arguments)
        {
            // Fills in ReadCommitted isolation and forwards the params array.
            return ExecuteDbRecords(connectionString, commandText, System.Data.IsolationLevel.ReadCommitted, arguments);
        }

        /// <summary>
        /// 执行返回找到的记录为列表
        /// </summary>
        /// <param name="connectionString">用来连接数据库的连接字符串</param>
        /// <param name="commandText">返回一个值的Sql语句</param>
        /// <param name="arguments">使用的参数集合</param>
        /// <returns>字典列表</returns>
        [SessionInspect]
        public IList<IgnoreCaseHashtable> ExecuteDbRecords(string connectionString,
                                                           string commandText, System.Data.IsolationLevel isolationLevel, params object[] arguments)
        {
            // Opens a connection and transaction around the multi-row read.
            using (var conn = DbFactory.CreateDbConnection(connectionString))
            {
                using (var transaction = conn.BeginTransaction(isolationLevel))
                {
                    var result = ExecuteDbRecords(transaction, commandText, arguments);
                    return result;
                }
            }
        }

        /// <summary>
        /// 执行返回找到的记录为列表
        /// </summary>
        /// <param name="dbTransaction">数据库事务 <see cref="DbTransaction" /></param>
        /// <param name="commandText">返回一个值的Sql语句</param>
        /// <param name="arguments">使用的参数集合</param>
        /// <returns>字典列表</returns>
        [SessionInspect]
        public IList<IgnoreCaseHashtable> ExecuteDbRecords(DbTransaction dbTransaction,
                                                           string commandText, params object[] arguments)
        {
            // The text is formatted once and read as a single command, with no GO splitting.
            using (var command = DbFactory.CreateDbCommand(dbTransaction, commandText))
            {
                command.CommandText = MergeCommandText(commandText, arguments);

                var result = MergeDictionaryList(command);

                return result;
            }
        }

        /// <summary>
        /// 执行返回找到的记录为列表
        /// </summary>
        /// <param name="dbConnection">数据库连接 <see cref="DbConnection" /></param>
        /// <param name="commandText">返回一个值的Sql语句</param>
        /// <param name="arguments">使用的参数集合</param>
        /// <returns>字典列表</returns>
        [SessionInspect]
        public IList<IgnoreCaseHashtable> ExecuteDbRecords(DbConnection dbConnection,
                                                           string commandText, params object[] arguments)
        {
            // Connection-bound twin of the transaction overload.
            using (var command = DbFactory.CreateDbCommand(dbConnection, commandText))
            {
                command.CommandText = MergeCommandText(commandText, arguments);

                var result = MergeDictionaryList(command);

                return result;
            }
        }

        #endregion

        #region Dictionary

        /// <summary>
        /// 执行返回找到的记录为列表
        /// </summary>
        /// <param name="connectionString">用来连接数据库的连接字符串</param>
        /// <param name="commandText">返回一个值的Sql语句</param>
        /// <param name="arguments">使用的参数集合</param>
        /// <returns>字典列表</returns>
        [SessionInspect]
        public IList<IgnoreCaseHashtable> ExecuteDbRecords(string connectionString,
                                                           string commandText, IgnoreCaseHashtable arguments)
        {
            // Fills in ReadCommitted isolation for the named-parameter path.
            return ExecuteDbRecords(connectionString, commandText, System.Data.IsolationLevel.ReadCommitted, arguments);
        }

        /// <summary>
        /// 执行返回找到的记录为列表
        /// </summary>
        /// <param name="connectionString">用来连接数据库的连接字符串</param>
        /// <param name="commandText">返回一个值的Sql语句</param>
        /// <param name="arguments">使用的参数集合</param>
        /// <returns>字典列表</returns>
        [SessionInspect]
        public IList<IgnoreCaseHashtable> ExecuteDbRecords(string connectionString,
                                                           string commandText, System.Data.IsolationLevel isolationLevel, IgnoreCaseHashtable arguments)
        {
            // The multi-row read runs inside a new transaction at the requested level.
            using (var conn = DbFactory.CreateDbConnection(connectionString))
            {
                using (var transaction = conn.BeginTransaction(isolationLevel))
                {
                    var result = ExecuteDbRecords(transaction, commandText, arguments);
                    return result;
                }
            }
        }

        /// <summary>
        /// 执行返回找到的记录为列表
        /// </summary>
        /// <param name="dbTransaction">数据库事务 <see cref="DbTransaction" /></param>
        /// <param name="commandText">返回一个值的Sql语句</param>
        /// <param name="arguments">使用的参数集合</param>
        /// <returns>字典列表</returns>
        [SessionInspect]
        public IList<IgnoreCaseHashtable> ExecuteDbRecords(DbTransaction dbTransaction,
                                                           string commandText, IgnoreCaseHashtable arguments)
        {
            // Binds the table as parameters and reads all rows of the unformatted text.
            using (var command = DbFactory.CreateDbCommand(dbTransaction, commandText))
            {
                FillCommandParamters(command, arguments);

                var result = MergeDictionaryList(command);

                return result;
            }
        }

        #endregion

        #endregion

        #region Execute DataBase Schema Dictionary List

        #region Params Array

        /// <summary>
        /// 执行返回找到的记录为列表架构方式
        /// </summary>
        /// <param name="connectionString">用来连接数据库的连接字符串</param>
        /// <param name="commandText">返回一个值的Sql语句</param>
        /// <param name="arguments">使用的参数集合</param>
        /// <returns>字典列表</returns>
        [SessionInspect]
        public IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(string connectionString,
                                                                string commandText, params object[] arguments)
        {
            // Fills in ReadCommitted isolation and forwards the params array.
            return ExecuteDbRecordSchema(connectionString, commandText, System.Data.IsolationLevel.ReadCommitted,
                                         arguments);
        }

        /// <summary>
        /// 执行返回找到的记录为列表架构方式
        /// </summary>
        /// <param name="connectionString">用来连接数据库的连接字符串</param>
        /// <param name="commandText">返回一个值的Sql语句</param>
        /// <param name="arguments">使用的参数集合</param>
        /// <returns>字典列表</returns>
        [SessionInspect]
        public IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(string connectionString,
                                                                string commandText, System.Data.IsolationLevel isolationLevel, params object[] arguments)
        {
            // Opens a connection and transaction around the schema-only read.
            using (var conn = DbFactory.CreateDbConnection(connectionString))
            {
                using (var transaction = conn.BeginTransaction(isolationLevel))
                {
                    var result = ExecuteDbRecordSchema(transaction, commandText, arguments);
                    return result;
                }
            }
        }

        /// <summary>
        /// 执行返回找到的记录为列表架构方式
        /// </summary>
        /// <param name="dbTransaction">数据库事务 <see cref="DbTransaction" /></param>
        /// <param name="commandText">返回一个值的Sql语句</param>
        /// <param name="arguments">使用的参数集合</param>
        /// <returns>字典列表</returns>
        [SessionInspect]
        public IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(DbTransaction dbTransaction,
                                                                string commandText, params object[] arguments)
        {
            using (var command = DbFactory.CreateDbCommand(dbTransaction, commandText))
            {
                command.CommandText = MergeCommandText(commandText, arguments);
                // SchemaOnly asks the provider for column metadata without returning data rows.
                using (var reader = command.ExecuteReader(CommandBehavior.SchemaOnly))
                {
                    // GetSchemaTable returns one row per result column, with fields such as
                    // ColumnName, DataType, ColumnSize and AllowDBNull.
                    var schema = reader.GetSchemaTable();

                    // This resolves to the public DataTable overload, so each column description
                    // becomes a dictionary. Example: a select of Id and Name yields two
                    // dictionaries whose ColumnName values are Id and Name.
                    var result = MergeDictionaryList(schema);

                    return result;
                }
            }
        }

        /// <summary>
        /// 执行返回找到的记录为列表架构方式
        /// </summary>
        /// <param name="dbConnection">数据库连接 <see cref="DbConnection" /></param>
        /// <param name="commandText">返回一个值的Sql语句</param>
        /// <param name="arguments">使用的参数集合</param>
        /// <returns>字典列表</returns>
        [SessionInspect]
        public IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(DbConnection dbConnection,
                                                                string commandText, params object[] arguments)
        {
            // Connection-bound twin: format once, read schema only, and convert each column
            // description.
            using (var command = DbFactory.CreateDbCommand(dbConnection, commandText))
            {
                command.CommandText = MergeCommandText(commandText, arguments);
                using (var reader = command.ExecuteReader(CommandBehavior.SchemaOnly))
                {
                    var schema = reader.GetSchemaTable();

                    var result = MergeDictionaryList(schema);

                    return result;
                }
            }
        }

        #endregion

        #region Dictionary

        /// <summary>
        /// 执行返回找到的记录为列表架构方式
        /// </summary>
        /// <param name="connectionString">用来连接数据库的连接字符串</param>
        /// <param name="commandText">返回一个值的Sql语句</param>
        /// <param name="arguments">使用的参数集合</param>
        /// <returns>字典列表</returns>
        [SessionInspect]
        public IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(string connectionString,
                                                                string commandText, IgnoreCaseHashtable arguments)
        {
            // Fills in ReadCommitted isolation for the named-parameter path.
            return ExecuteDbRecordSchema(connectionString, commandText, System.Data.IsolationLevel.ReadCommitted, arguments);
        }

        /// <summary>
        /// 执行返回找到的记录为列表架构方式
        /// </summary>
        /// <param name="connectionString">用来连接数据库的连接字符串</param>
        /// <param name="commandText">返回一个值的Sql语句</param>
        /// <param name="arguments">使用的参数集合</param>
        /// <returns>字典列表</returns>
        [SessionInspect]
        public IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(string connectionString,
                                                                string commandText, System.Data.IsolationLevel isolationLevel, IgnoreCaseHashtable arguments)
        {
            // The schema-only read runs inside a new transaction at the requested level.
            using (var conn = DbFactory.CreateDbConnection(connectionString))
            {
                using (var transaction = conn.BeginTransaction(isolationLevel))
                {
                    var result = ExecuteDbRecordSchema(transaction, commandText, arguments);
                    return result;
                }
            }
        }

        /// <summary>
        /// 执行返回找到的记录为列表架构方式
        /// </summary>
        /// <param name="dbTransaction">数据库事务 <see cref="DbTransaction" /></param>
        /// <param name="commandText">返回一个值的Sql语句</param>
        /// <param name="arguments">使用的参数集合</param>
        /// <returns>字典表</returns>
        [SessionInspect]
        public IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(DbTransaction dbTransaction,
                                                                string commandText, IgnoreCaseHashtable arguments)
        {
            using (var command = DbFactory.CreateDbCommand(dbTransaction, commandText))
            {
                // Parameters are bound even though no rows are fetched, because the provider may
                // still need them to describe the statement.
                FillCommandParamters(command, arguments);

                using (var reader = command.ExecuteReader(CommandBehavior.SchemaOnly))
                {
                    var schema = reader.GetSchemaTable();

                    var result = MergeDictionaryList(schema);

                    return result;
                }
            }
        }

        /// <summary>
        /// 执行返回找到的记录为列表架构方式
        /// </summary>
        /// <param name="dbConnection">数据库连接 <see cref="DbConnection" /></param>
        /// <param name="commandText">返回一个值的Sql语句</param>
        /// <param name="arguments">使用的参数集合</param>
        /// <returns>字典列表</returns>
        [SessionInspect]
        public IList<IgnoreCaseHashtable> ExecuteDbRecordSchema(DbConnection dbConnection,
                                                                string commandText, IgnoreCaseHashtable arguments)
        {
            // Connection-bound twin of the transaction overload, with the text left unformatted.
            using (var command = DbFactory.CreateDbCommand(dbConnection, commandText))
            {
                FillCommandParamters(command, arguments);

                using (var reader = command.ExecuteReader(CommandBehavior.SchemaOnly))
                {
                    var schema = reader.GetSchemaTable();

                    var result = MergeDictionaryList(schema);

                    return result;
                }
            }
        }

        #endregion

        #endregion

        #region Execute Dictionary List

        #region Params Array

        /// <summary>
        /// 执行返回找到的记录为列表 第一行列头 第二行架构方式：列类型，列长度，列允许空值等
        /// 第三行到第n行 列记录
        /// </summary>
        /// <param name="connectionString">用来连接数据库的连接字符串</param>
        /// <param name="commandText">返回一个值的Sql语句</param>
        /// <param name="arguments">使用的参数集合</param>
        /// <returns>字典列表</returns>
        [SessionInspect]
        public DbRecordInstances ExecuteDbRecordInstances(string connectionString,
                                                          string commandText, params object[] arguments)
        {
            // Fills in ReadCommitted isolation and forwards the params array.
            return ExecuteDbRecordInstances(connectionString, commandText, System.Data.IsolationLevel.ReadCommitted,
                                            arguments);
        }

        /// <summary>
        /// 执行返回找到的记录为列表 第一行列头 第二行架构方式：列类型，列长度，列允许空值等
        /// 第三行到第n行 列记录
        /// </summary>
        /// <param name="connectionString">用来连接数据库的连接字符串</param>
        /// <param name="commandText">返回一个值的Sql语句</param>
        /// <param name="arguments">使用的参数集合</param>
        /// <returns>字典列表</returns>
        [SessionInspect]
        public DbRecordInstances ExecuteDbRecordInstances(string connectionString,
                                                          string commandText, System.Data.IsolationLevel isolationLevel, params object[] arguments)
        {
            // Uses CreateConnection, which reaches the same factory method as the other
            // connection-string members.
            using (var conn = CreateConnection(connectionString))
            {
                using (var transaction = conn.BeginTransaction(isolationLevel))
                {
                    var stable = ExecuteDbRecordInstances(transaction, commandText, arguments);
                    return stable;
                }
            }
        }

        /// <summary>
        /// 执行返回找到的记录为列表 第一行列头 第二行架构方式：列类型，列长度，列允许空值等
        /// 第三行到第n行 列记录
        /// </summary>
        /// <param name="dbTransaction">数据库事务 <see cref="DbTransaction" /></param>
        /// <param name="commandText">返回一个值的Sql语句</param>
        /// <param name="arguments">使用的参数集合</param>
        /// <returns>字典列表</returns>
        [SessionInspect]
        public DbRecordInstances ExecuteDbRecordInstances(DbTransaction dbTransaction,
                                                          string commandText, params object[] arguments)
        {
            // Reuses ExecuteTable, so the text is split on GO and the rows of every batch end up
            // in one table.
            var table = ExecuteTable(dbTransaction, commandText, arguments);

            // Column descriptors come from the filled DataTable. They describe what Fill produced,
            // not what the database declares for any underlying table.
            var tableSchema = GetDataTableScheam(table);
            var tableInstances = MergeDictionaryList(table);

            // Both lists come from the same table, so every row dictionary's keys match the
            // ColumnName values in the descriptor list.
            return new DbRecordInstances(tableSchema, tableInstances);
        }

        /// <summary>
        /// 执行返回找到的记录为列表 第一行列头 第二行架构方式：列类型，列长度，列允许空值等
        /// 第三行到第n行 列记录
        /// </summary>
        /// <param name="dbConnection">数据库连接 <see cref="DbConnection" /></param>
        /// <param name="commandText">返回一个值的Sql语句</param>
        /// <param name="arguments">使用的参数集合</param>
        [SessionInspect]
        public DbRecordInstances ExecuteDbRecordInstances(DbConnection dbConnection,
                                                          string commandText, params object[] arguments)
        {
            // Begins a ReadCommitted transaction on the caller's connection for the read. This
            // overload takes no isolation parameter.
            using (var transaction = dbConnection.BeginTransaction(System.Data.IsolationLevel.ReadCommitted))
            {
                var rtable = ExecuteDbRecordInstances(transaction, commandText, arguments);
                return rtable;
            }
        }

        #endregion

        #region Dictionary

        /// <summary>
        /// 执行返回找到的记录为列表 第一行列头 第二行架构方式：列类型，列长度，列允许空值等
        /// 第三行到第n行 列记录
        /// </summary>
        /// <param name="connectionString">用来连接数据库的连接字符串</param>
        /// <param name="commandText">返回一个值的Sql语句</param>
        /// <param name="arguments">使用的参数集合</param>
        /// <returns>字典列表</returns>
        [SessionInspect]
        public DbRecordInstances ExecuteDbRecordInstances(string connectionString,
                                                          string commandText, IgnoreCaseHashtable arguments)
        {
            // Unlike its params-array counterpart, this overload does not delegate. It fixes
            // ReadCommitted itself.
            using (var conn = CreateConnection(connectionString))
            {
                using (var transaction = conn.BeginTransaction(System.Data.IsolationLevel.ReadCommitted))
                {
                    var rtable = ExecuteDbRecordInstances(transaction, commandText, arguments);
                    return rtable;
                }
            }
        }

        /// <summary>
        /// 执行返回找到的记录为列表 第一行列头 第二行架构方式：列类型，列长度，列允许空值等
        /// 第三行到第n行 列记录
        /// </summary>
        /// <param name="connectionString">用来连接数据库的连接字符串</param>
        /// <param name="commandText">返回一个值的Sql语句</param>
        /// <param name="arguments">使用的参数集合</param>
        /// <returns>字典列表</returns>
        [SessionInspect]
        public DbRecordInstances ExecuteDbRecordInstances(string connectionString,
                                                          string commandText, System.Data.IsolationLevel isolationLevel, IgnoreCaseHashtable arguments)
        {
            // Opens a connection through CreateConnection and runs the read in a transaction at
            // the requested level.
            using (var conn = CreateConnection(connectionString))
            {
                using (var transaction = conn.BeginTransaction(isolationLevel))
                {
                    var rtable = ExecuteDbRecordInstances(transaction, commandText, arguments);
                    return rtable;
                }
            }
        }

        /// <summary>
        /// 执行返回找到的记录为列表 第一行列头 第二行架构方式：列类型，列长度，列允许空值等
        /// 第三行到第n行 列记录
        /// </summary>
        /// <param name="dbTransaction">数据库事务 <see cref="DbTransaction" /></param>
        /// <param name="commandText">返回一个值的Sql语句</param>
        /// <param name="arguments">使用的参数集合</param>
        /// <returns>字典列表</returns>
        [SessionInspect]
        public DbRecordInstances ExecuteDbRecordInstances(DbTransaction dbTransaction,
                                                          string commandText, IgnoreCaseHashtable arguments)
        {
            // Same three steps as the params-array form: fill through ExecuteTable with GO
            // splitting, describe the columns, and convert the rows.
            var table = ExecuteTable(dbTransaction, commandText, arguments);

            var tableSchema = GetDataTableScheam(table);
            var tableInstances = MergeDictionaryList(table);

            return new DbRecordInstances(tableSchema, tableInstances);
        }

        /// <summary>
        /// Describes each column with six keys read from its DataColumn. Caption equals ColumnName
        /// unless one was set, and MaxLength is -1 unless a length limit was set. Example: an int
        /// column Id gives ColumnName Id, DataType Int32 and MaxLength -1.
        /// </summary>
        private static IList<IgnoreCaseHashtable> GetDataTableScheam(DataTable targetTable)
        {
            IList<IgnoreCaseHashtable> schemaHashTables = new List<IgnoreCaseHashtable>();

            foreach (DataColumn column in targetTable.Columns)
            {
                var columnSchema =
                    new IgnoreCaseHashtable
                        {
                            {"ColumnName", column.ColumnName},
                            {"Caption", column.Caption},
                            {"DataType", column.DataType},
                            {"MaxLength", column.MaxLength},
                            {"ReadOnly", column.ReadOnly},
                            {"AllowDBNull", column.AllowDBNull}
                        };
                schemaHashTables.Add(columnSchema);
            }

            return schemaHashTables;
        }

        /// <summary>
        /// 执行返回找到的记录为列表 第一行列头 第二行架构方式：列类型，列长度，列允许空值等
        /// 第三行到第n行 列记录
        /// </summary>
        /// <param name="dbConnection">数据库连接 <see cref="DbConnection" /></param>
        /// <param name="commandText">返回一个值的Sql语句</param>
        /// <param name="arguments">使用的参数集合</param>
        [SessionInspect]
        public DbRecordInstances ExecuteDbRecordInstances(DbConnection dbConnection,
                                                          string commandText, IgnoreCaseHashtable arguments)
        {
            // Runs the named-parameter read inside a ReadCommitted transaction begun on the
            // caller's connection.
            using (var transaction = dbConnection.BeginTransaction(System.Data.IsolationLevel.ReadCommitted))
            {
                var rtable = ExecuteDbRecordInstances(transaction, commandText, arguments);
                return rtable;
            }
        }

        #endregion

        #endregion

        #region Save Table Changes

        #region Params Array

        /// <summary>
        /// 保存并更新指定的数据集 更新成功 - <see cref="DataTable.AcceptChanges()" />
        /// </summary>
        /// <param name="connectionString">用来连接数据库的连接字符串</param>
        /// <param name="dataTable">包含了要被插入到数据源的行的<see cref="DataTable" /></param>
        /// <param name="tableName">数据源中命名一个所应用到的<see cref="DataTable" />的表</param>
        [SessionInspect]
        public void SaveAndUpdate(string connectionString, DataTable dataTable, string tableName)
        {
            // Fills in ReadCommitted isolation for a single-table save.
            SaveAndUpdate(connectionString, dataTable, tableName, System.Data.IsolationLevel.ReadCommitted);
        }

        /// <summary>
        /// 保存并更新指定的数据集 更新成功 - <see cref="DataTable.AcceptChanges()" />
        /// </summary>
        /// <param name="connectionString">用来连接数据库的连接字符串</param>
        /// <param name="dataTable">包含了要被插入到数据源的行的<see cref="DataTable" /></param>
        /// <param name="tableName">数据源中命名一个所应用到的<see cref="DataTable" />的表</param>
        [SessionInspect]
        public void SaveAndUpdate(string connectionString, DataTable dataTable, string tableName, System.Data.IsolationLevel isolationLevel)
        {
            // Commit happens only after the whole table is saved. An exception skips it, and the
            // caller's table keeps its pending changes because AcceptChanges runs only after a
            // successful Update.
            using (var conn = DbFactory.CreateDbConnection(connectionString))
            {
                using (var transaction = conn.BeginTransaction(isolationLevel))
                {
                    SaveAndUpdate(transaction, dataTable, tableName);
                    transaction.Commit();
                }
            }
        }

        /// <summary>
        /// 保存并更新指定的列表 更新成功 - <see cref="DataTable.AcceptChanges()" />
        /// </summary>
        /// <param name="connectionString">用来连接数据库的连接字符串</param>
        /// <param name="tableInfos">数据更新的数据表信息集合</param>
        [SessionInspect]
        public void SaveAndUpdate(string connectionString, IList<KeyValuePair<string, DataTable>> tableInfos)
        {
            // Fills in ReadCommitted isolation for a list of tables.
            SaveAndUpdate(connectionString, tableInfos, System.Data.IsolationLevel.ReadCommitted);
        }

        /// <summary>
        /// 保存并更新指定的列表 更新成功 - <see cref="DataTable.AcceptChanges()" />
        /// </summary>
        /// <param name="connectionString">用来连接数据库的连接字符串</param>
        /// <param name="tableInfos">数据更新的数据表信息集合</param>
        [SessionInspect]
        public void SaveAndUpdate(string connectionString, IList<KeyValuePair<string, DataTable>> tableInfos, System.Data.IsolationLevel isolationLevel)
        {
            // Every table in the list shares one transaction, so a failure in any table prevents
            // Commit for all of them.
            using (var conn = DbFactory.CreateDbConnection(connectionString))
            {
                using (var transaction = conn.BeginTransaction(isolationLevel))
                {
                    SaveAndUpdate(transaction, tableInfos);
                    transaction.Commit();
                }
            }
        }

        /// <summary>
        /// 保存并更新指定的列表 更新成功 - <see cref="DataTable.AcceptChanges()" />
        /// </summary>
        /// <param name="connectionString">用来连接数据库的连接字符串</param>
        /// <param name="updates">数据集合<see cref="UpdateCollection" />
        /// </param>
        [SessionInspect]
        public void SaveAndUpdate(string connectionString, UpdateCollection updates)
        {
            // Fills in ReadCommitted isolation for an UpdateCollection.
            SaveAndUpdate(connectionString, updates, System.Data.IsolationLevel.ReadCommitted);
        }

        /// <summary>
        /// 保存并更新到指定的事物
        /// </summary>
        /// <param name="dbTransaction">数据库事务 <see cref="DbTransaction" /></param>
        /// <param name="updates">数据集合<see cref="UpdateCollection" /></param>
        [SessionInspect]
        public void SaveAndUpdate(DbTransaction dbTransaction, UpdateCollection updates)
        {
            // Tables are saved first, in collection order. The extra commands run afterwards in
            // the same transaction, so they see the rows just written.
            foreach (var tableInfo in updates.Tables)
            {
                SaveAndUpdate(dbTransaction, tableInfo.Table, tableInfo.TableName);
            }

            // Each extra command goes through the named-parameter non-query path, so its text is
            // split on GO and is never formatted.
            foreach (var execteInfo in updates.ExecuteInfos)
            {
                // ExecuteInfo (Selvirio.Data) holds Selvirio's table: taken into this framework's
                // one, so the named-parameter overload is the one called.
                ExecuteNonQuery(dbTransaction, execteInfo.CommandText,
                                execteInfo.Arguments == null ? null : new IgnoreCaseHashtable(execteInfo.Arguments));
            }
        }

        /// <summary>
        /// 保存并更新指定的列表 更新成功 - <see cref="DataTable.AcceptChanges()" />
        /// </summary>
        /// <param name="connectionString">用来连接数据库的连接字符串</param>
        /// <param name="updates">数据集合<see cref="UpdateCollection" />
        /// </param>
        [SessionInspect]
        public void SaveAndUpdate(string connectionString, UpdateCollection updates, System.Data.IsolationLevel isolationLevel)
        {
            // One commit covers both the table saves and the extra commands of the collection.
            using (var conn = DbFactory.CreateDbConnection(connectionString))
            {
                using (var transaction = conn.BeginTransaction(isolationLevel))
                {
                    SaveAndUpdate(transaction, updates);
                    transaction.Commit();
                }
            }
        }

        #endregion

        #region Dictionary

        /// <summary>
        /// 保存并更新指定的数据集 更新成功 - <see cref="DataTable.AcceptChanges()" />
        /// </summary>
        /// <param name="dbTransaction">数据库连接事务</param>
        /// <param name="dataTable">包含了要被插入到数据源的行的<see cref="DataTable" /></param>
        /// <param name="tableName">数据源中命名一个所应用到的<see cref="DataTable" />的表</param>
        [SessionInspect]
        public void SaveAndUpdate(DbTransaction dbTransaction, DataTable dataTable, string tableName)
        {
            // The table name is inserted through MergeCommandText, so it goes into the SQL as
            // text. Where 1=0 returns no rows: the select only gives the adapter and command
            // builder the table's columns.
            using (var command = DbFactory.CreateDbCommand(dbTransaction,
                                                    MergeCommandText(
                                                        "Select * From {0} Where 1=0",
                                                        new object[] {tableName})))
            {
                using (var adapter = DbFactory.CreateDbDataAdapter(command))
                {
                    // The builder derives INSERT, UPDATE and DELETE statements from the select.
                    // The update and delete statements need the table to have a primary key or
                    // unique column.
                    var builder = DbFactory.CreateDbCommandBuilder(adapter);
                    // OverwriteChanges makes UPDATE and DELETE match rows by key only, not by
                    // every original value. A row changed elsewhere since it was read is
                    // overwritten rather than raising a concurrency error.
                    builder.ConflictOption = ConflictOption.OverwriteChanges;
                    // With SetAllValues off, an UPDATE sets only the columns whose values changed.
                    builder.SetAllValues = false;

                    // The first row that fails stops Update with an exception, so later rows are
                    // not sent.
                    adapter.ContinueUpdateOnError = false;
                    adapter.AcceptChangesDuringFill = true;
                    // Rows in the temporary table are accepted as each statement succeeds.
                    adapter.AcceptChangesDuringUpdate = true;

                    // Passing true makes the generated parameters take their names from the
                    // columns rather than positional names.
                    adapter.InsertCommand = builder.GetInsertCommand(true);
                    adapter.UpdateCommand = builder.GetUpdateCommand(true);
                    adapter.DeleteCommand = builder.GetDeleteCommand(true);

                    // Every command the adapter may issue is tied to the caller's transaction, so
                    // the whole save commits or fails as one unit.
                    adapter.SelectCommand.Transaction
                        = adapter.InsertCommand.Transaction
                          = adapter.UpdateCommand.Transaction
                            = adapter.DeleteCommand.Transaction
                              = command.Transaction;

                    // The temporary table is named after the database table. FillSchema with
                    // Mapped gives it the database's columns and primary key.
                    var temporaryTable = new DataTable(tableName);
                    adapter.FillSchema(temporaryTable, System.Data.SchemaType.Mapped);
                    // With preserveChanges true, Merge brings over the caller's rows with their
                    // row states, so Added, Modified and Deleted rows become inserts, updates and
                    // deletes. Columns missing from the database table are ignored rather than
                    // added.
                    temporaryTable.Merge(dataTable, true, System.Data.MissingSchemaAction.Ignore);

                    // Update works on the temporary table, so the adapter never writes into the
                    // caller's table.
                    adapter.Update(temporaryTable);
                    // Reached only if Update did not throw. The caller's rows become Unchanged and
                    // its deleted rows are removed, so saving the same table again sends nothing.
                    dataTable.AcceptChanges();
                }
            }
        }

        /// <summary>
        /// 保存并更新指定的列表 更新成功 - <see cref="DataTable.AcceptChanges()" />
        /// </summary>
        /// <param name="dbTransaction">数据库连接事务</param>
        /// <param name="tableInfos">数据更新的数据表信息集合</param>
        [SessionInspect]
        public void SaveAndUpdate(DbTransaction dbTransaction, IList<KeyValuePair<string, DataTable>> tableInfos)
        {
            // Each pair maps a database table name to its DataTable. The tables are saved one
            // after another, in list order, on the same transaction.
            foreach (var tableInfo in tableInfos)
                SaveAndUpdate(
                    dbTransaction,
                    tableInfo.Value,
                    tableInfo.Key);
        }

        #endregion

        #endregion

        #endregion

        #region Framework Method

        /// <summary>
        /// 初始化<see cref="DbAccess" />类的新实例。
        /// </summary>
        /// <param name="dbFactory">数据库工厂</param>
        public DbAccess(IDbFactory dbFactory)
        {
            // The factory is stored without a null check. A null factory only shows up as an
            // exception on the first call that uses it.
            this.dbFactory = dbFactory;
        }

        /// <summary>
        /// 获取数据库的表名称集合
        /// </summary>
        /// <param name="connectionString">用来连接数据库实例的连接字符串</param>
        /// <param name="tableNameFilter">数据库表名称过滤的表达式</param>
        /// <returns>查询的数据库表名称集合</returns>
        public IList<string> GetDatabaseTables(string connectionString, string tableNameFilter)
        {
            // Table listing goes straight to the factory with the connection string and filter,
            // and the factory decides the filter's syntax.
            return DbFactory.GetDatabaseTables(connectionString, tableNameFilter);
        }

        /// <summary>
        /// The schema-change members from here on pass straight through to the factory. Each
        /// operation has overloads for a connection, a transaction and a connection string, and
        /// that choice decides what the factory runs against.
        /// </summary>
        [SessionInspect]
        public void Initialize(DbConnection connection, TableInfo tableInfo, bool deleteField)
        {
            DbFactory.Initialize(connection, tableInfo, deleteField);
        }

        [SessionInspect]
        public void Initialize(DbTransaction transaction, TableInfo tableInfo, bool deleteField)
        {
            DbFactory.Initialize(transaction, tableInfo, deleteField);
        }

        [SessionInspect]
        public void Initialize(string connectionString, TableInfo tableInfo, bool deleteField)
        {
            DbFactory.Initialize(connectionString, tableInfo, deleteField);
        }

        /// <summary>
        /// Field creation is forwarded unchanged. The FieldInfo alone tells the factory what to
        /// add.
        /// </summary>
        [SessionInspect]
        public void CreateField(DbConnection connection, FieldInfo fieldInfo)
        {
            DbFactory.CreateField(connection, fieldInfo);
        }

        [SessionInspect]
        public void CreateField(DbTransaction transaction, FieldInfo fieldInfo)
        {
            DbFactory.CreateField(transaction, fieldInfo);
        }

        [SessionInspect]
        public void CreateField(string connectionString, FieldInfo fieldInfo)
        {
            DbFactory.CreateField(connectionString, fieldInfo);
        }

        /// <summary>
        /// Table creation is forwarded with its TableInfo, in the same three forms.
        /// </summary>
        [SessionInspect]
        public void CreateTable(DbConnection connection, TableInfo tableInfo)
        {
            DbFactory.CreateTable(connection, tableInfo);
        }

        [SessionInspect]
        public void CreateTable(DbTransaction transaction, TableInfo tableInfo)
        {
            DbFactory.CreateTable(transaction, tableInfo);
        }

        [SessionInspect]
        public void CreateTable(string connectionString, TableInfo tableInfo)
        {
            DbFactory.CreateTable(connectionString, tableInfo);
        }

        /// <summary>
        /// Field deletion is forwarded unchanged in each of the three forms.
        /// </summary>
        [SessionInspect]
        public void DeleteField(DbConnection connection, FieldInfo fieldInfo)
        {
            DbFactory.DeleteField(connection, fieldInfo);
        }

        [SessionInspect]
        public void DeleteField(DbTransaction transaction, FieldInfo fieldInfo)
        {
            DbFactory.DeleteField(transaction, fieldInfo);
        }

        [SessionInspect]
        public void DeleteField(string connectionString, FieldInfo fieldInfo)
        {
            DbFactory.DeleteField(connectionString, fieldInfo);
        }

        /// <summary>
        /// Table deletion is forwarded unchanged in each of the three forms.
        /// </summary>
        [SessionInspect]
        public void DeleteTable(DbConnection connection, TableInfo tableInfo)
        {
            DbFactory.DeleteTable(connection, tableInfo);
        }

        [SessionInspect]
        public void DeleteTable(DbTransaction transaction, TableInfo tableInfo)
        {
            DbFactory.DeleteTable(transaction, tableInfo);
        }

        [SessionInspect]
        public void DeleteTable(string connectionString, TableInfo tableInfo)
        {
            DbFactory.DeleteTable(connectionString, tableInfo);
        }

        /// <summary>
        /// Both the current and the new TableInfo are handed to the factory together with
        /// deleteField, which this class never interprets.
        /// </summary>
        [SessionInspect]
        public void UpdateTable(DbConnection connection, TableInfo tableInfo, TableInfo newTable, bool deleteField)
        {
            DbFactory.UpdateTable(connection, tableInfo, newTable, deleteField);
        }

        [SessionInspect]
        public void UpdateTable(DbTransaction transaction, TableInfo tableInfo, TableInfo newTable, bool deleteField)
        {
            DbFactory.UpdateTable(transaction, tableInfo, newTable, deleteField);
        }

        [SessionInspect]
        public void UpdateTable(string connectionString, TableInfo tableInfo, TableInfo newTable, bool deleteField)
        {
            DbFactory.UpdateTable(connectionString, tableInfo, newTable, deleteField);
        }

        /// <summary>
        /// Field updates pass the current and the new FieldInfo through together.
        /// </summary>
        [SessionInspect]
        public void UpdateField(DbConnection connection, FieldInfo fieldInfo, FieldInfo newField)
        {
            DbFactory.UpdateField(connection, fieldInfo, newField);
        }

        [SessionInspect]
        public void UpdateField(DbTransaction transaction, FieldInfo fieldInfo, FieldInfo newField)
        {
            DbFactory.UpdateField(transaction, fieldInfo, newField);
        }

        [SessionInspect]
        public void UpdateField(string connectionString, FieldInfo fieldInfo, FieldInfo newField)
        {
            DbFactory.UpdateField(connectionString, fieldInfo, newField);
        }

        /// <summary>
        /// Renames pass the TableInfo and the new name through unchanged.
        /// </summary>
        [SessionInspect]
        public void RenameTable(DbConnection connection, TableInfo tableInfo, string newName)
        {
            DbFactory.RenameTable(connection, tableInfo, newName);
        }

        [SessionInspect]
        public void RenameTable(DbTransaction transaction, TableInfo tableInfo, string newName)
        {
            DbFactory.RenameTable(transaction, tableInfo, newName);
        }

        [SessionInspect]
        public void RenameTable(string connectionString, TableInfo tableInfo, string newName)
        {
            DbFactory.RenameTable(connectionString, tableInfo, newName);
        }

        /// <summary>
        /// Field renames pass the FieldInfo and the new name through unchanged.
        /// </summary>
        [SessionInspect]
        public void RenameField(DbConnection connection, FieldInfo fieldInfo, string newName)
        {
            DbFactory.RenameField(connection, fieldInfo, newName);
        }

        [SessionInspect]
        public void RenameField(DbTransaction transaction, FieldInfo fieldInfo, string newName)
        {
            DbFactory.RenameField(transaction, fieldInfo, newName);
        }

        [SessionInspect]
        public void RenameField(string connectionString, FieldInfo fieldInfo, string newName)
        {
            DbFactory.RenameField(connectionString, fieldInfo, newName);
        }

        /// <summary>
        /// readFields is passed through as given, and the factory builds the returned TableInfo
        /// list.
        /// </summary>
        [SessionInspect]
        public IList<TableInfo> ReadTables(DbConnection connection, bool readFields)
        {
            return DbFactory.ReadTables(connection, readFields);
        }

        [SessionInspect]
        public IList<TableInfo> ReadTables(DbTransaction transaction, bool readFields)
        {
            return DbFactory.ReadTables(transaction, readFields);
        }

        [SessionInspect]
        public IList<TableInfo> ReadTables(string connectionString, bool readFields)
        {
            return DbFactory.ReadTables(connectionString, readFields);
        }

        /// <summary>
        /// The FieldCollection returned is whatever the factory reads for the given table.
        /// </summary>
        [SessionInspect]
        public FieldCollection ReadFields(DbConnection connection, TableInfo tableInfo)
        {
            return DbFactory.ReadFields(connection, tableInfo);
        }

        [SessionInspect]
        public FieldCollection ReadFields(DbTransaction transaction, TableInfo tableInfo)
        {
            return DbFactory.ReadFields(transaction, tableInfo);
        }

        [SessionInspect]
        public FieldCollection ReadFields(string connectionString, TableInfo tableInfo)
        {
            return DbFactory.ReadFields(connectionString, tableInfo);
        }

        #endregion
    }
}
