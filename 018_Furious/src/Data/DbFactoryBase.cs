/*
 * Base for provider-specific schema tools. Subclasses supply the provider pieces (connections,
 * commands, parameters, adapters) and the DDL text for each change. This class turns each change
 * into one command and runs it with ExecuteNonQuery. Most operations come in three forms: on a
 * connection, on a transaction, and on a connection string. The string form builds a connection
 * with CreateDbConnection and hands it to the connection form. None of these methods calls Open,
 * so a command executed through the connection form needs a connection that is already open.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Data.SqlTypes;
using System.Reflection;
using Furious.Common;

namespace Furious.Data
{
    /// <summary>
    /// Holds no fields; every operation works only through the abstract factory and script methods.
    /// </summary>
    [Serializable]
    public abstract class DbFactoryBase : IDbFactory
    {
        /// <summary>
        /// Provider hooks. The concrete methods below reach the database only through these.
        /// </summary>
        public abstract DbCommandBuilder CreateDbCommandBuilder(DbDataAdapter dbDataAdapter);
        public abstract IList<string> GetDatabaseTables(string connectionString, string tableNameFilter);

        /// <summary>
        /// Every string overload in this class builds its connection here.
        /// </summary>
        public abstract DbConnection CreateDbConnection(string connectionString);
        public abstract DbParameter CreateDbParameter(string parameterName, object value);
        public abstract DbCommand CreateDbCommand(DbConnection connection, string commandText);
        public abstract DbCommand CreateDbCommand(DbTransaction transaction, string commandText);
        public abstract DbDataAdapter CreateDbDataAdapter(DbCommand command);

        /// <summary>
        /// Each script method returns the complete SQL text for one change. The matching
        /// Create/Rename/Update/Delete method executes that text as a single non-query command.
        /// </summary>
        public abstract String CreateTableScript(TableInfo table);
        public abstract String RenameTableScript(TableInfo table, String newName);
        public abstract String UpdateTableScript(TableInfo table, TableInfo newTable);
        public abstract String DeleteTableScript(TableInfo table);

        /// <summary>
        /// Field-level counterparts of the table scripts; the same one-script-one-command pattern
        /// applies.
        /// </summary>
        public abstract String CreateFieldScript(FieldInfo field);
        public abstract String RenameFieldScript(FieldInfo field, String newName);
        public abstract String UpdateFieldScript(FieldInfo field, FieldInfo newField);
        public abstract String DeleteFieldScript(FieldInfo field);

        /// <summary>
        /// The readFields flag chooses whether each returned table also gets its fields.
        /// </summary>
        public abstract IList<TableInfo> ReadTables(DbConnection connection, bool readFields);
        public abstract IList<TableInfo> ReadTables(DbTransaction transaction, bool readFields);

        /// <summary>
        /// Reads the columns of one table described by tableInfo.
        /// </summary>
        public abstract FieldCollection ReadFields(DbConnection connection, TableInfo tableInfo);
        public abstract FieldCollection ReadFields(DbTransaction transaction, TableInfo tableInfo);

     

        #region Common

        /// <summary>
        /// Both Initialize overloads do nothing here. The connection-string form still builds a
        /// connection and passes it in, so an override receives a connection no one else disposes.
        /// </summary>
        public virtual void Initialize(DbConnection connection, TableInfo tableInfo, bool deleteField)
        {
            
        }
        public virtual void Initialize(DbTransaction transaction, TableInfo tableInfo, bool deleteField)
        {

        }
        /// <summary>
        /// This connection-string form builds a connection and passes it on without opening or
        /// disposing it, so the overload it calls must handle the open state.
        /// </summary>
        public void Initialize(string connectionString, TableInfo tableInfo, bool deleteField)
        {
            Initialize(this.CreateDbConnection(connectionString), tableInfo, deleteField);
        }


        public virtual void CreateField(DbConnection connection, FieldInfo fieldInfo)
        {
            // The script is built before the command, so an exception from CreateFieldScript
            // leaves no command to dispose.
            using (DbCommand command = CreateDbCommand(connection, CreateFieldScript(fieldInfo)))
            {
                command.ExecuteNonQuery();
            }
        }
        public virtual void CreateField(DbTransaction transaction, FieldInfo fieldInfo)
        {
            // The transaction form lets several schema changes commit or roll back together, as
            // long as CreateDbCommand attaches the command to that transaction.
            using (DbCommand command = CreateDbCommand(transaction, CreateFieldScript(fieldInfo)))
            {
                command.ExecuteNonQuery();
            }
        }
       


        public void CreateField(string connectionString, FieldInfo fieldInfo)
        {

            // The using disposes the new connection as soon as the single statement finishes, so
            // each string-form call pays for its own connection.
            using (DbConnection connection = this.CreateDbConnection(connectionString))
            {
                CreateField(connection, fieldInfo);
            }
        }


        /// <summary>
        /// Same pattern as CreateField, with the statement text coming from CreateTableScript.
        /// </summary>
        public virtual void CreateTable(DbConnection connection, TableInfo tableInfo)
        {
            using (DbCommand command = CreateDbCommand(connection, CreateTableScript(tableInfo)))
            {
                command.ExecuteNonQuery();
            }
        }

        public virtual void CreateTable(DbTransaction transaction, TableInfo tableInfo)
        {
            using (DbCommand command = CreateDbCommand(transaction, CreateTableScript(tableInfo)))
            {
                command.ExecuteNonQuery();
            }
        }
        public void CreateTable(string connectionString, TableInfo tableInfo)
        {
            // CreateDbConnection must return an open connection for ExecuteNonQuery to succeed,
            // because nothing here opens it.
            using (DbConnection connection = this.CreateDbConnection(connectionString))
            {
                CreateTable(connection, tableInfo);
            }
        }


        public virtual void DeleteField(DbConnection connection, FieldInfo fieldInfo)
        {
            // Runs whatever DeleteFieldScript produces; the FieldInfo object itself is not changed
            // or detached from its table.
            using (DbCommand command = CreateDbCommand(connection, DeleteFieldScript(fieldInfo)))
            {
                command.ExecuteNonQuery();
            }
        }
        public virtual void DeleteField(DbTransaction transaction, FieldInfo fieldInfo)
        {
            using (DbCommand command = CreateDbCommand(transaction, DeleteFieldScript(fieldInfo)))
            {
                command.ExecuteNonQuery();
            }
        }

      

        public void DeleteField(string connectionString, FieldInfo fieldInfo)
        {
            using (DbConnection connection = this.CreateDbConnection(connectionString))
            {
                DeleteField(connection, fieldInfo);
            }
        }


        public virtual void DeleteTable(DbConnection connection, TableInfo tableInfo)
        {
            // Like DeleteField, only the database changes; tableInfo is left as it was.
            using (DbCommand command = CreateDbCommand(connection, DeleteTableScript(tableInfo)))
            {
                command.ExecuteNonQuery();
            }
        }

        public virtual void DeleteTable(DbTransaction transaction, TableInfo tableInfo)
        {
            using (DbCommand command = CreateDbCommand(transaction, DeleteTableScript(tableInfo)))
            {
                command.ExecuteNonQuery();
            }
        }
       
        public void DeleteTable(string connectionString, TableInfo tableInfo)
        {
            using (DbConnection connection = this.CreateDbConnection(connectionString))
            {
                DeleteTable(connection, tableInfo);
            }
        }


        public virtual void UpdateTable(DbConnection connection, TableInfo tableInfo, TableInfo newTable, bool deleteField)
        {
            // The whole difference between the two tables is carried in the one script from
            // UpdateTableScript. The in-memory tableInfo is not replaced by newTable.
            using (DbCommand command = CreateDbCommand(connection, UpdateTableScript(tableInfo, newTable)))
            {
                command.ExecuteNonQuery();
            }
        }

        public virtual void UpdateTable(DbTransaction transaction, TableInfo tableInfo, TableInfo newTable, bool deleteField)
        {
            using (DbCommand command = CreateDbCommand(transaction, UpdateTableScript(tableInfo, newTable)))
            {
                command.ExecuteNonQuery();
            }
        }
        
        public void UpdateTable(string connectionString, TableInfo tableInfo, TableInfo newTable, bool deleteField)
        {
            using (DbConnection connection = this.CreateDbConnection(connectionString))
            {
                UpdateTable(connection, tableInfo, newTable, deleteField);
            }
        }


        public virtual void UpdateField(DbConnection connection, FieldInfo fieldInfo, FieldInfo newField)
        {
            // Like UpdateTable, this runs a single script and leaves fieldInfo unchanged in
            // memory.
            using (DbCommand command = CreateDbCommand(connection, UpdateFieldScript(fieldInfo, newField)))
            {
                command.ExecuteNonQuery();
            }
        }
        public virtual void UpdateField(DbTransaction transaction, FieldInfo fieldInfo, FieldInfo newField)
        {
            using (DbCommand command = CreateDbCommand(transaction, UpdateFieldScript(fieldInfo, newField)))
            {
                command.ExecuteNonQuery();
            }
        }
       
        public void UpdateField(string connectionString, FieldInfo fieldInfo, FieldInfo newField)
        {
            using (DbConnection connection = this.CreateDbConnection(connectionString))
            {
                UpdateField(connection, fieldInfo, newField);
            }
        }


        public virtual void RenameTable(DbConnection connection, TableInfo tableInfo, string newName)
        {
            using (DbCommand command = CreateDbCommand(connection, RenameTableScript(tableInfo, newName)))
            {
                command.ExecuteNonQuery();
                // The name is updated only after ExecuteNonQuery returns, so a failed rename keeps
                // the old name in memory.
                tableInfo.TableName = newName;
            }
        }
        public virtual void RenameTable(DbTransaction transaction, TableInfo tableInfo, string newName)
        {
            using (DbCommand command = CreateDbCommand(transaction, RenameTableScript(tableInfo, newName)))
            {
                command.ExecuteNonQuery();
                // This assignment happens before the caller commits. If the transaction is later
                // rolled back, tableInfo still holds newName.
                tableInfo.TableName = newName;
            }
        }
       
        public void RenameTable(string connectionString, TableInfo tableInfo, string newName)
        {
            using (DbConnection connection = this.CreateDbConnection(connectionString))
            {
                RenameTable(connection, tableInfo, newName);
            }
        }


        public virtual void RenameField(DbConnection connection, FieldInfo fieldInfo, string newName)
        {
            using (DbCommand command = CreateDbCommand(connection, RenameFieldScript(fieldInfo, newName)))
            {
                command.ExecuteNonQuery();
                // Keeps the FieldInfo name in step with the database after a successful rename.
                fieldInfo.FieldName = newName;
            }
        }
        public virtual void RenameField(DbTransaction transaction, FieldInfo fieldInfo, string newName)
        {
            using (DbCommand command = CreateDbCommand(transaction, RenameFieldScript(fieldInfo, newName)))
            {
                command.ExecuteNonQuery();
                // As with the transaction form of RenameTable, this name change is not undone by a
                // rollback.
                fieldInfo.FieldName = newName;
            }
        }
        
        public void RenameField(string connectionString, FieldInfo fieldInfo, string newName)
        {
            using (DbConnection connection = this.CreateDbConnection(connectionString))
            {
                RenameField(connection, fieldInfo, newName);
            }
        }


        public virtual TableInfo ReadTableSchema(DbConnection connection, string tableName)
        {
            // A null tableName throws here. Surrounding spaces are removed both from the query
            // text and from the TableInfo name.
            tableName = tableName.Trim();
            TableInfo tableInfo = new TableInfo(tableName);

            // The name is inserted verbatim into the SQL, so it must already be in the provider's
            // identifier syntax. The condition 1 = 0 matches no rows, so only column metadata
            // comes back; "Orders" becomes "select * from Orders where 1 = 0".
            String queryScript = String.Format("select * from {0} where 1 = 0", tableName);

            using (DbCommand command = CreateDbCommand(connection, queryScript))
            {
                using (DbDataAdapter dbDataAdapter = CreateDbDataAdapter(command))
                {
                    DataTable dataTable = new DataTable();
                    command.CommandText = queryScript;
                    // DbDataAdapter.Fill opens a closed connection itself and closes it again, so
                    // this read works without an open connection. Unless CreateDbDataAdapter sets
                    // MissingSchemaAction to AddWithKey, Fill adds only column names and types.
                    // AllowDBNull, Unique, AutoIncrement and MaxLength then keep their DataColumn
                    // defaults (nullable, not unique, not auto-increment, length -1).
                    dbDataAdapter.Fill(dataTable);


                    foreach (DataColumn dc in dataTable.Columns)
                    {
                        // IsPrimary, PrecisionLength and ScaleLength are not set. FieldType comes
                        // from mapping the CLR type through FieldTypeInfo.
                        FieldInfo fieldInfo = new FieldInfo
                        {
                            FieldName = dc.ColumnName,
                            IsNotNull = !dc.AllowDBNull,
                            IsIdentity = dc.AutoIncrement,
                            IsUnique = dc.Unique,
                            MaxLength = dc.MaxLength,
                            FieldType = new FieldTypeInfo(dc.DataType).FieldType,
                            Table = tableInfo
                        };
                        // Fields are keyed by column name in result order, and each field points
                        // back to the new TableInfo.
                        tableInfo.Fields.Add(fieldInfo.FieldName, fieldInfo);
                    }
                    dataTable.AcceptChanges();
                }
            }
            return tableInfo;
        }
        /// <summary>
        /// Identical to the connection form except that the command is created for the transaction,
        /// so the read can see that transaction's uncommitted changes.
        /// </summary>
        public virtual TableInfo ReadTableSchema(DbTransaction transaction, string tableName)
        {
            tableName = tableName.Trim();
            TableInfo tableInfo = new TableInfo(tableName);
            String queryScript = String.Format("select * from {0} where 1 = 0", tableName);
            using (DbCommand command = CreateDbCommand(transaction, queryScript))
            {
                using (DbDataAdapter dbDataAdapter = CreateDbDataAdapter(command))
                {
                    DataTable dataTable = new DataTable();
                    command.CommandText = queryScript;
                    dbDataAdapter.Fill(dataTable);
                    foreach (DataColumn dc in dataTable.Columns)
                    {
                        FieldInfo fieldInfo = new FieldInfo
                        {
                            FieldName = dc.ColumnName,
                            IsNotNull = !dc.AllowDBNull,
                            IsIdentity = dc.AutoIncrement,
                            IsUnique = dc.Unique,
                            MaxLength = dc.MaxLength,
                            FieldType = new FieldTypeInfo(dc.DataType).FieldType,
                            Table = tableInfo
                        };
                        tableInfo.Fields.Add(fieldInfo.FieldName, fieldInfo);
                    }
                    dataTable.AcceptChanges();
                }
            }
            return tableInfo;
        }

      

       
        /// <summary>
        /// Unlike the create, update and delete string forms, this passes the new connection on
        /// without a using, so it is not disposed here.
        /// </summary>
        public IList<TableInfo> ReadTables(String connectionString, bool readFields)
        {
            return ReadTables(CreateDbConnection(connectionString), readFields);
        }
        public FieldCollection ReadFields(String connectionString, TableInfo tableInfo)
        {
            // Same as ReadTables: the connection built here is handed over and not disposed.
            return ReadFields(CreateDbConnection(connectionString), tableInfo);
        }


        #endregion Common
    }
}
