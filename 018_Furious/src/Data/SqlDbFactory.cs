/*
 * Implements the database factory for SQL Server. It hands out opened connections, parameters,
 * commands carrying a timeout, data adapters and command builders, and uses them to read schema
 * from sysobjects and INFORMATION_SCHEMA and to build and run DDL. Most operations come in pairs:
 * one runs on a bare connection, and the other runs on a transaction, with every command it makes
 * enlisted in that transaction. Initialize is the usual entry point. It checks whether the table
 * exists, then either creates it or reads the live schema and passes that and the wanted TableInfo
 * to UpdateTable. UpdateTable diffs the two field sets and adds, alters or drops columns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using Furious.Properties;
using System.Data;

namespace Furious.Data
{
    /// <summary>
    /// Sql Server Database Factory
    /// </summary>
    [Serializable]
    public class SqlDbFactory : DbFactoryBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public SqlDbFactory()
        {
            // Each command made by CreateDbCommand takes this value when it is created. Changing
            // it afterwards affects only commands created later. In ADO.NET a value of 0 means no
            // time limit.
            this.ExecuteTimeoutSeconds = 30;
        }

        /// <summary>
        /// Create database connection.
        /// Never call System.Data.Common.DbConnection.Open() outside of this function because some factories require opened connection to operate parameters or command.
        /// </summary>
        /// <param name="connectionString"></param>
        /// <returns></returns>
        public override System.Data.Common.DbConnection CreateDbConnection(string connectionString)
        {
            // The connection is opened before it is returned, so callers run commands on it
            // straight away. The caller owns it and must dispose it.
            var connection = new SqlConnection(connectionString);
            connection.Open();
            return connection;

        }

        /// <summary>
        /// 执行命令的超时时间
        /// </summary>
        public int ExecuteTimeoutSeconds { get; set; }

        /// <summary>
        /// Create database parameter
        /// </summary>
        /// <param name="parameterName"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public override System.Data.Common.DbParameter CreateDbParameter(string parameterName, object value)
        {
            // SqlParameter infers the SQL type from the .NET type of value, so no type is set
            // here.
            return new SqlParameter(parameterName, value);
        }
        /// <summary>
        /// Create database command
        /// </summary>
        /// <returns></returns>
        public override System.Data.Common.DbCommand CreateDbCommand(System.Data.Common.DbConnection connection, string commandText)
        {
            // The cast throws InvalidCastException for any connection that is not a SqlConnection,
            // so pass only connections made by this factory. The timeout is copied onto the
            // command once, at this point.
            return new SqlCommand(commandText, (SqlConnection)connection) { CommandTimeout= this.ExecuteTimeoutSeconds };
        }
        public override System.Data.Common.DbCommand CreateDbCommand(System.Data.Common.DbTransaction transaction, string commandText)
        {
            // Goes through the connection overload so the timeout is applied here as well.
            var command = CreateDbCommand(transaction.Connection, commandText);
            // SqlClient refuses to run a command on a connection with a pending local transaction
            // unless the command's Transaction is set. Without this line every transactional
            // overload would fail.
            command.Transaction = transaction;
            return command;
        }

        /// <summary>
        /// Create database adapter
        /// </summary>
        /// <returns></returns>
        public override System.Data.Common.DbDataAdapter CreateDbDataAdapter(System.Data.Common.DbCommand command)
        {
            // The adapter uses this command as its SelectCommand. The cast needs a SqlCommand,
            // such as one from CreateDbCommand.
            return new SqlDataAdapter((SqlCommand)command);
        }

        /// <summary>
        /// Create DbCommandBuilder
        /// </summary>
        /// <param name="dbDataAdapter"></param>
        /// <returns></returns>
        public override System.Data.Common.DbCommandBuilder CreateDbCommandBuilder(System.Data.Common.DbDataAdapter dbDataAdapter)
        {
            // SqlCommandBuilder derives insert, update and delete commands from the adapter's
            // select command, so that command must already be set.
            return new SqlCommandBuilder((SqlDataAdapter)dbDataAdapter);
        }
        /// <summary>
        /// Get all the table name in database
        /// </summary>
        /// <param name="connectionString"></param>
        /// <returns></returns>
        public override IList<string> GetDatabaseTables(string connectionString, string tableNameFilter)
        {
            // Opens and closes its own connection, so it needs no open connection from the caller.
            IList<string> tables = new List<string>();

            using (var connection = CreateDbConnection(connectionString))
            {

                // Matches user tables (xtype 'U') and views (xtype 'V') whose name contains the
                // filter.
                using (var command = CreateDbCommand(connection, "SELECT name FROM sysobjects WHERE (xtype='U' OR xtype='V') AND name LIKE @keyword"))
                {
                    // Wraps the filter in % for a substring search. For example, "Order" becomes
                    // "%Order%", which matches both Orders and OrderItems. An empty or null filter
                    // gives "%%", which matches every name. Any % or _ inside the filter also acts
                    // as a LIKE wildcard.
                    command.Parameters.Add(CreateDbParameter("@keyword", String.Format("%{0}%", tableNameFilter)));

                    using (var adapter = CreateDbDataAdapter(command))
                    {
                        var table = new System.Data.DataTable("sysobjects");

                        adapter.Fill(table);

                        foreach (DataRow row in table.Rows)
                        {
                            // Each name is returned in square brackets, for example "[Orders]".
                            // Callers compare against that bracketed form.
                            tables.Add(string.Format("[{0}]", row["name"]));
                        }
                    }
                }

                connection.Close();
            }

            return tables;
        }

        /// <summary>
        /// Brings one table in line with tableInfo. If no table or view has that name, it creates
        /// the table from tableInfo. Otherwise it reads the live columns and hands them, with
        /// tableInfo as the target, to UpdateTable.
        /// </summary>
        public override void Initialize(System.Data.Common.DbConnection connection, TableInfo tableInfo, bool deleteField)
        {

            using (var command = CreateDbCommand(connection, "SELECT Exist=count(*) FROM sysobjects WHERE (xtype='U' OR xtype='V') AND name = @TableName"))
            {
                command.Parameters.Add(CreateDbParameter("@TableName", tableInfo.TableName));

                // count(*) comes back as Int32, so the direct cast holds. The result is 0 when the
                // table is absent and 1 when it is present.
                var count = (int)command.ExecuteScalar();

                if (count <= 0)
                {
                    command.Parameters.Clear();
                    CreateTable(connection, tableInfo);
                }
                else
                {
                    // The live schema is read under the same name as tableInfo. ReadTableSchema
                    // trims that name and UpdateTable compares trimmed names, so this path never
                    // triggers a rename.
                    var newTableInfo = ReadTableSchema(connection, tableInfo.TableName);

                    UpdateTable(connection, newTableInfo, tableInfo, deleteField);
                }
            }
        }
        /// <summary>
        /// Same steps as the connection overload. Every query and DDL statement is enlisted in
        /// transaction, so the caller decides whether to commit or roll back the whole change.
        /// </summary>
        public override void Initialize(System.Data.Common.DbTransaction transaction, TableInfo tableInfo, bool deleteField)
        {

            using (var command = CreateDbCommand(transaction, "SELECT Exist=count(*) FROM sysobjects WHERE (xtype='U' OR xtype='V') AND name = @TableName"))
            {
                command.Parameters.Add(CreateDbParameter("@TableName", tableInfo.TableName));

                var count = (int)command.ExecuteScalar();

                if (count <= 0)
                {
                    command.Parameters.Clear();
                    CreateTable(transaction, tableInfo);
                }
                else
                {
                    var newTableInfo = ReadTableSchema(transaction, tableInfo.TableName);

                    UpdateTable(transaction, newTableInfo, tableInfo, deleteField);
                }
            }
        }

        /// <summary>
        /// Builds a CREATE TABLE statement in the dbo schema. It takes one column line per field,
        /// in the order table.Fields.Values yields them, and each line is followed by a comma.
        /// </summary>
        public override string CreateTableScript(TableInfo table)
        {
            string createTableScript = @" CREATE TABLE [dbo].[{0}](
{1} {2} {3}) ; 
 ";
            string fieldScript = "";
            string primaryKeyScript = "";

            foreach (var field in table.Fields.Values)
            {
                fieldScript = fieldScript + FieldScript(field) + ",\r\n ";
                // Primary fields are collected in order into one composite key. For example,
                // fields Id and Code both marked primary give "[Id],[Code]".
                if (field.IsPrimary)
                {
                    primaryKeyScript = primaryKeyScript.Trim().Length > 0 ?
                                        string.Format("{0},[{1}]", primaryKeyScript, field.FieldName)
                                        : string.Format("[{0}]", field.FieldName);
                }
            }

            // The clustered PRIMARY KEY clause is added only when at least one field is primary.
            // Otherwise slot {2} stays empty.
            if (primaryKeyScript.Trim().Length > 0)
            {
                primaryKeyScript = string.Format("   PRIMARY KEY CLUSTERED ({0}) \r\n", primaryKeyScript);
            }
            // The fourth argument fills {3} in the template with an empty string.
            createTableScript = string.Format(createTableScript, table.TableName, fieldScript, primaryKeyScript, "");

            return createTableScript;
        }

        /// <summary>
        /// Renames through sp_rename with type 'OBJECT'. The old name is schema-qualified, but the
        /// new name is passed bare, which is the form sp_rename expects.
        /// </summary>
        public override string RenameTableScript(TableInfo table, string newName)
        {
            string scriptString = " EXEC sp_rename '[dbo].[{0}]', '{1}', 'OBJECT' ; \r\n ";

            scriptString = string.Format(scriptString, table.TableName, newName);


            return scriptString;
        }

        /// <summary>
        /// Always throws NotSupportedException. Table changes go through UpdateTable instead, which
        /// diffs the fields and runs per-field operations.
        /// </summary>
        public override string UpdateTableScript(TableInfo table, TableInfo newTable)
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// Drops [dbo].[TableName]. DeleteTable runs it only after confirming a table or view of
        /// that name exists.
        /// </summary>
        public override string DeleteTableScript(TableInfo table)
        {
            string scriptString = " DROP TABLE [dbo].[{0}] ; \r\n ";

            scriptString = string.Format(scriptString, table.TableName);

            return scriptString;
        }

        /// <summary>
        /// Adds one column, defined by FieldScript, to the table the field points to through
        /// field.Table.
        /// </summary>
        public override string CreateFieldScript(FieldInfo field)
        {
            string scriptString = " ALTER TABLE {0} ADD\r\n{1} ; \r\n {2}";

            // For a primary field, a second statement adds a constraint named PK_ plus the field
            // name. For example, field Id on Orders gives "ALTER TABLE Orders Add Constraint PK_Id
            // PRIMARY KEY(Id)". The table name is not bracketed here.
            scriptString = string.Format(scriptString, field.Table.TableName, FieldScript(field),
                field.IsPrimary ? string.Format(@" ALTER TABLE {0} Add Constraint PK_{1} PRIMARY KEY({1}) ; 
 ", field.Table.TableName, field.FieldName) : string.Empty
                );

            return scriptString;
        }

        public override string RenameFieldScript(FieldInfo field, string newName)
        {
            // The old column is named in full as [dbo].[table].[column], and sp_rename's 'COLUMN'
            // type renames only that column.
            string scriptString = " EXEC sp_rename '[dbo].[{0}].[{1}]', '{2}', 'COLUMN' ;\r\n ";

            scriptString = string.Format(scriptString, field.Table.TableName, field.FieldName, newName);


            return scriptString;
        }

        /// <summary>
        /// Builds the script that turns field into newField. The table name comes from
        /// newField.Table, and the column definition comes from newField alone.
        /// </summary>
        public override string UpdateFieldScript(FieldInfo field, FieldInfo newField)
        {
            string scriptString = "{0} ALTER TABLE [dbo].[{1}] \r\n ALTER COLUMN {2} ;\r\n ";

            string renameScript = "";

            // Surrounding whitespace is ignored when names are compared. A difference such as
            // "Name" becoming "FullName" puts an sp_rename in front of the ALTER, so that ALTER
            // COLUMN [FullName] refers to a column that exists by then.
            if (field.FieldName.Trim() != newField.FieldName.Trim())
            {
                renameScript = string.Format("{0} \r\n; \r\n", RenameFieldScript(field, newField.FieldName));
            }

            scriptString = string.Format(scriptString, renameScript, newField.Table.TableName, FieldScript(newField));

            return scriptString;
        }
        public override string DeleteFieldScript(FieldInfo field)
        {
            // Unlike the string-based DeleteField, this only builds the text and does not check
            // whether the column exists.
            string scriptString = "ALTER TABLE {0} DROP COLUMN {1} ; ";

            scriptString = string.Format(scriptString, field.Table.TableName, field.FieldName);

            return scriptString;
        }

        /// <summary>
        /// Produces one column definition, for example "   [Id] &lt;type&gt; IDENTITY(1,1) NOT
        /// NULL\r\n", where SqlFieldTypeConvert supplies the type text. CreateTableScript,
        /// CreateFieldScript, UpdateFieldScript and the string-based CreateField all use it.
        /// Because it is virtual, a derived factory can change the column syntax for all of them.
        /// </summary>
        public virtual string FieldScript(FieldInfo field)
        {
           return string.Format(
                  "   [{0}] {1} {2} {3}\r\n",
                  field.FieldName,
                  new SqlFieldTypeConvert().ToSqlType(field),
                  field.IsIdentity ? "IDENTITY(1,1)" : "",
                  field.IsNotNull ? "NOT NULL" : "NULL"
                  );
        }

        /// <summary>
        /// Does nothing when a table or view with that name already exists, so calling it twice is
        /// harmless.
        /// </summary>
        public override void CreateTable(System.Data.Common.DbConnection connection, TableInfo tableInfo)
        {

            using (var command = CreateDbCommand(connection, "SELECT Exist=count(*) FROM sysobjects WHERE (xtype='U' OR xtype='V') AND name = @TableName"))
            {
                command.Parameters.Add(CreateDbParameter("@TableName", tableInfo.TableName));

                var count = (int)command.ExecuteScalar();

                if (count <= 0)
                {
                    // The @TableName parameter is removed before the same command is reused for
                    // the DDL text, which takes no parameters.
                    command.Parameters.Clear();
                    command.CommandText = CreateTableScript(tableInfo);
                    command.ExecuteNonQuery();
                }
            }
        }
        /// <summary>
        /// Same as the connection overload, with both the check and the CREATE enlisted in
        /// transaction.
        /// </summary>
        public override void CreateTable(System.Data.Common.DbTransaction transaction, TableInfo tableInfo)
        {

            using (var command = CreateDbCommand(transaction, "SELECT Exist=count(*) FROM sysobjects WHERE (xtype='U' OR xtype='V') AND name = @TableName"))
            {
                command.Parameters.Add(CreateDbParameter("@TableName", tableInfo.TableName));

                var count = (int)command.ExecuteScalar();

                if (count <= 0)
                {
                    command.Parameters.Clear();
                    command.CommandText = CreateTableScript(tableInfo);
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// tableInfo is the current schema and newTable is the target. The table is renamed first
        /// if the names differ, ignoring whitespace.
        /// </summary>
        public override void UpdateTable(System.Data.Common.DbConnection connection, TableInfo tableInfo, TableInfo newTable, bool deleteField)
        {

            if (tableInfo.TableName.Trim() != newTable.TableName.Trim())
            {
                this.RenameTable(connection, tableInfo, newTable.TableName);
            }

            // Overwrites the caller's tableInfo name so that the count, drop and field statements
            // that follow target the name the table now has.
            tableInfo.TableName = newTable.TableName;

            int recordCount;

            // The row count decides the strategy. An empty table is dropped and recreated from
            // newTable, which also picks up key and identity changes. A table with rows is changed
            // column by column.
            using (var command = CreateDbCommand(connection, string.Format("SELECT COUNT(*) AS RecordCount FROM dbo.{0}", tableInfo.TableName)))
            {
                recordCount = (int)command.ExecuteScalar();
            }

            if (recordCount == 0)
            {
                using (var command = CreateDbCommand(connection, string.Format("DROP TABLE dbo.{0}", tableInfo.TableName)))
                {
                    command.ExecuteNonQuery();
                }

                this.CreateTable(connection, newTable);
            }
            else
            {
                // Starts as a copy of every target field. Fields that also exist in the current
                // schema are removed from it below, so what remains is the set of columns to add.
                FieldCollection newFieldCollection = new FieldCollection();

                List<FieldInfo> deletedFieldCollection = new List<FieldInfo>();

                Dictionary<FieldInfo, FieldInfo> updatedFieldList = new Dictionary<FieldInfo, FieldInfo>();

                foreach (var field in newTable.Fields.Keys)
                {
                    newFieldCollection.Add(field, newTable.Fields[field]);
                }

                // Matching is by collection key. A field whose key changed counts as one deletion
                // plus one addition, never as a rename.
                foreach (var field in tableInfo.Fields.Keys)
                {
                    if (newFieldCollection.ContainsKey(field))
                    {
                        newFieldCollection.Remove(field);
                    }
                    if (newTable.Fields.ContainsKey(field))
                    {//update new field
                        // Fields present on both sides are queued for ALTER only when
                        // FieldInfo.Equals reports a difference.
                        if (!FieldInfo.Equals(tableInfo.Fields[field], newTable.Fields[field], true))
                        {
                            updatedFieldList.Add(tableInfo.Fields[field], newTable.Fields[field]);
                        }
                    }
                    else
                    {//other fields will be removed
                        deletedFieldCollection.Add(tableInfo.Fields[field]);

                    }
                }
                // Columns missing from newTable are dropped only when deleteField is true.
                // Otherwise they stay in the table.
                if (deleteField)
                {
                    foreach (var field in deletedFieldCollection)
                    {
                        this.DeleteField(connection, field);
                    }
                }

                // Order is drops, then adds, then alters. For example, with current fields {Id,
                // Name, Age} and target fields {Id, Name with a new length, Email}, Age is dropped
                // if deleteField is true, Email is added, and Name is altered.
                foreach (var field in newFieldCollection.Values)
                {
                    this.CreateField(connection, field);
                }

                foreach (var field in updatedFieldList.Keys)
                {
                    this.UpdateField(connection, field, updatedFieldList[field]);
                }
            }
        }
        /// <summary>
        /// Same diff and order as the connection overload. Every statement is enlisted in
        /// transaction, so a failure partway through can be rolled back as a whole by the caller.
        /// </summary>
        public override void UpdateTable(System.Data.Common.DbTransaction transaction, TableInfo tableInfo, TableInfo newTable, bool deleteField)
        {

            if (tableInfo.TableName.Trim() != newTable.TableName.Trim())
            {
                this.RenameTable(transaction, tableInfo, newTable.TableName);
            }

            tableInfo.TableName = newTable.TableName;

            int recordCount;

            using (var command = CreateDbCommand(transaction, string.Format("SELECT COUNT(*) AS RecordCount FROM dbo.{0}", tableInfo.TableName)))
            {
                recordCount = (int)command.ExecuteScalar();
            }

            if (recordCount == 0)
            {
                using (var command = CreateDbCommand(transaction, string.Format("DROP TABLE dbo.{0}", tableInfo.TableName)))
                {
                    command.ExecuteNonQuery();
                }

                this.CreateTable(transaction, newTable);
            }
            else
            {
                FieldCollection newFieldCollection = new FieldCollection();

                List<FieldInfo> deletedFieldCollection = new List<FieldInfo>();

                Dictionary<FieldInfo, FieldInfo> updatedFieldList = new Dictionary<FieldInfo, FieldInfo>();

                foreach (var field in newTable.Fields.Keys)
                {
                    newFieldCollection.Add(field, newTable.Fields[field]);
                }

                foreach (var field in tableInfo.Fields.Keys)
                {
                    if (newFieldCollection.ContainsKey(field))
                    {
                        newFieldCollection.Remove(field);
                    }
                    if (newTable.Fields.ContainsKey(field))
                    {//update new field
                        if (!FieldInfo.Equals(tableInfo.Fields[field], newTable.Fields[field], true))
                        {
                            updatedFieldList.Add(tableInfo.Fields[field], newTable.Fields[field]);
                        }
                    }
                    else
                    {//other fields will be removed
                        deletedFieldCollection.Add(tableInfo.Fields[field]);

                    }
                }
                if (deleteField)
                {
                    foreach (var field in deletedFieldCollection)
                    {
                        this.DeleteField(transaction, field);
                    }
                }

                foreach (var field in newFieldCollection.Values)
                {
                    this.CreateField(transaction, field);
                }

                foreach (var field in updatedFieldList.Keys)
                {
                    this.UpdateField(transaction, field, updatedFieldList[field]);
                }
            }
        }

        /// <summary>
        /// Does nothing when no table or view has that name.
        /// </summary>
        public override void DeleteTable(System.Data.Common.DbConnection connection, TableInfo tableInfo)
        {

            using (var command = CreateDbCommand(connection, "SELECT Exist=count(*) FROM sysobjects WHERE (xtype='U' OR xtype='V') AND name = @TableName"))
            {
                command.Parameters.Add(CreateDbParameter("@TableName", tableInfo.TableName));

                var count = (int)command.ExecuteScalar();

                // Unlike CreateTable, this branch runs only when the name was found.
                if (count > 0)
                {
                    command.Parameters.Clear();
                    command.CommandText = DeleteTableScript(tableInfo);
                    command.ExecuteNonQuery();
                }
            }
        }
        /// <summary>
        /// Same as the connection overload, enlisted in transaction.
        /// </summary>
        public override void DeleteTable(System.Data.Common.DbTransaction transaction, TableInfo tableInfo)
        {

            using (var command = CreateDbCommand(transaction, "SELECT Exist=count(*) FROM sysobjects WHERE (xtype='U' OR xtype='V') AND name = @TableName"))
            {
                command.Parameters.Add(CreateDbParameter("@TableName", tableInfo.TableName));

                var count = (int)command.ExecuteScalar();

                if (count > 0)
                {
                    command.Parameters.Clear();
                    command.CommandText = DeleteTableScript(tableInfo);
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Stand-alone column add. It opens its own connections from connectionString, so it does
        /// not share a transaction with the overloads that take a connection or transaction.
        /// </summary>
        public void CreateField(string connectionString, string tableName, FieldInfo fieldInfo)
        {
            // The table list comes from a substring search, so it can hold several names. The
            // exact-match test on the next lines picks the right one, ignoring case. For example,
            // "Order" finds [Orders] and [Order], and passes on [Order].
            IList<string> tables = this.GetDatabaseTables(connectionString, tableName);
            // One table or view must have exactly the name tableName; otherwise this throws.
            if (!tables.Any(t => string.Equals(t, string.Format("[{0}]", tableName), StringComparison.OrdinalIgnoreCase)))
            {
                throw new FuriousException(string.Format("Can't find the table. {0}", tableName));
            }
            // WHERE 1=0 returns no rows, so Fill loads only the column schema. That is enough to
            // check names without reading data.
            string selectSql = string.Format("SELECT * FROM {0} WHERE 1=0", tableName);

            using (var connection = this.CreateDbConnection(connectionString))
            {
                try
                {
                    using (var command = CreateDbCommand(connection, selectSql))
                    {
                        using (var adapter = CreateDbDataAdapter(command))
                        {
                            var dtTable = new System.Data.DataTable(tableName);

                            adapter.Fill(dtTable);

                            foreach (DataColumn column in dtTable.Columns)
                            {
                                // DataColumn.Caption defaults to the column name. The comparison
                                // is ordinal and case-sensitive, so "name" is not treated as the
                                // same column as "Name".
                                if (string.Equals(column.Caption, fieldInfo.FieldName))
                                {
                                    throw new FuriousException(string.Format("Field name is exist. {0}", fieldInfo.FieldName));
                                }
                            }
                        }
                    }



                    // Adds only the column definition. Unlike CreateFieldScript, no primary key
                    // constraint is added here, even when fieldInfo.IsPrimary is true.
                    using (var command = CreateDbCommand(connection, string.Format("ALTER TABLE {0} ADD\r\n{1}", tableName, FieldScript(fieldInfo))))
                    {
                        command.ExecuteNonQuery();
                    }
                }
                finally
                {
                    // Closes the connection even when a duplicate-name exception or SQL error
                    // escapes. The using block then disposes it.
                    connection.Close();
                }
            }
        }

        /// <summary>
        /// Stand-alone column drop that opens its own connections from connectionString.
        /// </summary>
        public void DeleteField(string connectionString, string tableName, string fieldName)
        {
            IList<string> tables = this.GetDatabaseTables(connectionString, tableName);
            // Passes only when exactly one table or view name contains tableName. Zero or several
            // matches raise the same "Can't find the table" exception.
            if (tables.Count != 1)
            {
                throw new FuriousException(string.Format("Can't find the table. {0}", tableName));
            }
            string selectSql = string.Format("SELECT * FROM {0} WHERE 1=0", tableName);
            using (var connection = this.CreateDbConnection(connectionString))
            {
                try
                {
                    using (var command = CreateDbCommand(connection, selectSql))
                    {
                        using (var adapter = CreateDbDataAdapter(command))
                        {
                            // Set when a column with exactly fieldName (ordinal, case-sensitive)
                            // is found in the schema-only fill. If none matches, it throws before
                            // any DDL runs.
                            bool fieldExist = false;
                            var dtTable = new System.Data.DataTable(tableName);

                            adapter.Fill(dtTable);

                            foreach (DataColumn column in dtTable.Columns)
                            {
                                if (string.Equals(column.Caption, fieldName))
                                {
                                    fieldExist = true;
                                    break;
                                }
                            }

                            if (!fieldExist)
                            {
                                throw new FuriousException(string.Format("Field name is not exist. {0}", fieldName));
                            }
                        }
                    }


                    // The table and column names go into the statement unbracketed.
                    using (var command = CreateDbCommand(connection, string.Format("ALTER TABLE {0}\r\nDROP COLUMN {1}", tableName, fieldName)))
                    {
                        command.ExecuteNonQuery();
                    }
                }
                finally
                {
                    connection.Close();
                }
            }
        }

        /// <summary>
        /// Lists every table and view in the connection's current database, sorted by name. Only
        /// TableName and IsView are filled, plus Fields when readFields is true.
        /// </summary>
        public override IList<TableInfo> ReadTables(System.Data.Common.DbConnection connection, bool readFields)
        {
            IList<TableInfo> tables = new List<TableInfo>();

            // IsView is 0 only for 'BASE TABLE'. Any other TABLE_TYPE, such as VIEW, gives 1.
            string sqlSelect = string.Format(@"SELECT TABLE_NAME,(CASE TABLE_TYPE WHEN 'BASE TABLE' THEN 0 ELSE 1 END) as IsView,TABLE_TYPE FROM {0}.INFORMATION_SCHEMA.TABLES ORDER BY TABLE_NAME", connection.Database);

            using (var command = this.CreateDbCommand(connection, sqlSelect))
            {
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var table = new TableInfo()
                        {
                            TableName = (string)reader["TABLE_NAME"],
                            IsView = Convert.ToInt32(reader["IsView"]) == 1,
                        };

                        tables.Add(table);

                    }
                }
            }

            // Fields are read once the reader is closed: without multiple active result sets a
            // connection runs one command at a time.
            if (readFields)
            {
                foreach (var table in tables)
                {
                    table.Fields = ReadFields(connection, table);
                }
            }
            return tables;
        }
        /// <summary>
        /// Same as the connection overload. The database name comes from the transaction's
        /// connection, and every command is enlisted in transaction.
        /// </summary>
        public override IList<TableInfo> ReadTables(System.Data.Common.DbTransaction transaction, bool readFields)
        {
            IList<TableInfo> tables = new List<TableInfo>();

            string sqlSelect = string.Format(@"SELECT TABLE_NAME,(CASE TABLE_TYPE WHEN 'BASE TABLE' THEN 0 ELSE 1 END) as IsView,TABLE_TYPE FROM {0}.INFORMATION_SCHEMA.TABLES ORDER BY TABLE_NAME", transaction.Connection.Database);

            using (var command = this.CreateDbCommand(transaction, sqlSelect))
            {
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var table = new TableInfo()
                        {
                            TableName = (string)reader["TABLE_NAME"],
                            IsView = Convert.ToInt32(reader["IsView"]) == 1,
                        };

                        tables.Add(table);

                    }
                }
            }

            if (readFields)
            {
                foreach (var table in tables)
                {
                    table.Fields = ReadFields(transaction, table);
                }
            }
            return tables;
        }

        /// <summary>
        /// Reads column metadata with the ReadSqlClientTableSchema resource query, formatted with
        /// the database name and table name. The result must expose the columns FieldName,
        /// IsPrimary, IsIdentity, AllowNull, FieldType, FieldLength, PrecLength, ScaleLength and
        /// IsUnique.
        /// </summary>
        public override FieldCollection ReadFields(System.Data.Common.DbConnection connection, TableInfo tableInfo)
        {
            FieldCollection fields = new FieldCollection();

            string sqlSelect = string.Format(Resources.ReadSqlClientTableSchema, connection.Database, tableInfo.TableName);
            using (var command = this.CreateDbCommand(connection, sqlSelect))
            {
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Each flag is true only when the reader returns an Int32 equal to 1. A
                        // bool, a different integer type or DBNull all give false. IsNotNull is
                        // the inverse of AllowNull, so a DBNull AllowNull counts as NOT NULL.
                        // DBNull lengths become 0. Table is set to tableInfo, which the field
                        // scripts use for the table name.
                        var field = new FieldInfo()
                        {
                            Table = tableInfo,
                            FieldName = reader["FieldName"].ToString(),
                            IsPrimary = object.Equals(reader["IsPrimary"], 1),
                            IsIdentity = object.Equals(reader["IsIdentity"], 1),
                            IsNotNull = !object.Equals(reader["AllowNull"], 1),
                            FieldType = new SqlFieldTypeConvert().ToFieldType((string)reader["FieldType"]),
                            MaxLength = reader["FieldLength"] == DBNull.Value ? 0 : Convert.ToInt32(reader["FieldLength"]),
                            PrecisionLength = reader["PrecLength"] == DBNull.Value ? 0 : Convert.ToInt32(reader["PrecLength"]),
                            ScaleLength = reader["ScaleLength"] == DBNull.Value ? 0 : Convert.ToInt32(reader["ScaleLength"]),
                            IsUnique = object.Equals(reader["IsUnique"], 1),
                        };
                        // Fields are keyed by their column name. UpdateTable matches current and
                        // target fields through these keys.
                        fields.Add(field.FieldName, field);
                    }
                }
            }

            return fields;
        }
        /// <summary>
        /// Same mapping as the connection overload, run inside transaction.
        /// </summary>
        public override FieldCollection ReadFields(System.Data.Common.DbTransaction transaction, TableInfo tableInfo)
        {
            FieldCollection fields = new FieldCollection();

            string sqlSelect = string.Format(Resources.ReadSqlClientTableSchema, transaction.Connection.Database, tableInfo.TableName);
            using (var command = this.CreateDbCommand(transaction, sqlSelect))
            {
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var field = new FieldInfo()
                        {
                            Table = tableInfo,
                            FieldName = reader["FieldName"].ToString(),
                            IsPrimary = object.Equals(reader["IsPrimary"], 1),
                            IsIdentity = object.Equals(reader["IsIdentity"], 1),
                            IsNotNull = !object.Equals(reader["AllowNull"], 1),
                            FieldType = new SqlFieldTypeConvert().ToFieldType((string)reader["FieldType"]),
                            MaxLength = reader["FieldLength"] == DBNull.Value ? 0 : Convert.ToInt32(reader["FieldLength"]),
                            PrecisionLength = reader["PrecLength"] == DBNull.Value ? 0 : Convert.ToInt32(reader["PrecLength"]),
                            ScaleLength = reader["ScaleLength"] == DBNull.Value ? 0 : Convert.ToInt32(reader["ScaleLength"]),
                            IsUnique = object.Equals(reader["IsUnique"], 1),
                        };
                        fields.Add(field.FieldName, field);
                    }
                }
            }

            return fields;
        }
        /// <summary>
        /// Builds a TableInfo holding only the trimmed name and the live columns. IsView is left
        /// unset. Initialize uses this as the current state it passes to UpdateTable.
        /// </summary>
        public override TableInfo ReadTableSchema(System.Data.Common.DbConnection connection, string tableName)
        {
            tableName = tableName.Trim();
            TableInfo table = new TableInfo(tableName);

            table.Fields = this.ReadFields(connection, table);

            return table;
        }
        /// <summary>
        /// Same as the connection overload, with the column query enlisted in transaction.
        /// </summary>
        public override TableInfo ReadTableSchema(System.Data.Common.DbTransaction transaction, string tableName)
        {
            tableName = tableName.Trim();
            TableInfo table = new TableInfo(tableName);

            table.Fields = this.ReadFields(transaction, table);

            return table;
        }
    }
}
