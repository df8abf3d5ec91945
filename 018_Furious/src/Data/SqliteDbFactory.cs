/*
 * Provides SQLite connections, commands, parameters, adapters and command builders, and reads
 * table, view and column metadata through the connection's GetSchema collections. ReadTables lists
 * tables and then views. When asked, it calls ReadFields for each one, which loads the column
 * schema, keeps that table's rows in ordinal order and turns them into FieldInfo entries. Each
 * reader has a connection overload and a transaction overload that differ only in how the
 * SQLiteConnection is reached. Each returns null when given a non-SQLite object.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Collections.Generic;

namespace Furious.Data
{
    [Serializable()]
    public class SqliteDbFactory : DbFactoryBase
    {
        /// <summary>
        /// The connection is opened before it is returned; closing or disposing it is left to the
        /// caller.
        /// </summary>
        public override DbConnection CreateDbConnection(string connectionString)
        {
            SQLiteConnection connection = new SQLiteConnection(connectionString);
            connection.Open();
            return connection;
        }

        public override DbParameter CreateDbParameter(string parameterName, object value)
        {
            return new SQLiteParameter(parameterName, value);
        }

        public override DbCommand CreateDbCommand(DbConnection connection, string commandText)
        {
            // The cast requires an SQLiteConnection; another provider's connection throws
            // InvalidCastException.
            return new SQLiteCommand(commandText, (SQLiteConnection) connection);
        }

        /// <summary>
        /// Creates the command on the transaction's connection and attaches the transaction, so the
        /// command runs inside it.
        /// </summary>
        public override DbCommand CreateDbCommand(DbTransaction transaction, string commandText)
        {
            DbCommand cmd = CreateDbCommand(transaction.Connection, commandText);
            cmd.Transaction = transaction;
            return cmd;
        }

        public override DbDataAdapter CreateDbDataAdapter(DbCommand command)
        {
            // The command must be an SQLiteCommand, which is what CreateDbCommand here returns.
            return new SQLiteDataAdapter((SQLiteCommand)command);
        }

        public override DbCommandBuilder CreateDbCommandBuilder(DbDataAdapter dbDataAdapter)
        {
            return new SQLiteCommandBuilder((SQLiteDataAdapter) dbDataAdapter);
        }

        public override IList<string> GetDatabaseTables(string connectionString, string tableNameFilter)
        {
            throw new NotImplementedException();
        }

        public override string CreateTableScript(TableInfo table)
        {
            throw new NotImplementedException();
        }

        public override string RenameTableScript(TableInfo table, string newName)
        {
            throw new NotImplementedException();
        }

        public override string UpdateTableScript(TableInfo table, TableInfo newTable)
        {
            throw new NotImplementedException();
        }

        public override string DeleteTableScript(TableInfo table)
        {
            throw new NotImplementedException();
        }

        public override string CreateFieldScript(FieldInfo field)
        {
            throw new NotImplementedException();
        }

        public override string RenameFieldScript(FieldInfo field, string newName)
        {
            throw new NotImplementedException();
        }

        public override string UpdateFieldScript(FieldInfo field, FieldInfo newField)
        {
            throw new NotImplementedException();
        }

        public override string DeleteFieldScript(FieldInfo field)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Returns null rather than an empty list when the connection is not SQLite or when both
        /// schema tables are null. Otherwise tables come first with IsView false, then views with
        /// IsView true.
        /// </summary>
        public override IList<TableInfo> ReadTables(DbConnection connection, bool readFields)
        {
            List<TableInfo> tables = new List<TableInfo>();
            if (!(connection is SQLiteConnection))
                return null;
            SQLiteConnection sqlite = (SQLiteConnection)connection;
            DataTable userTables = sqlite.GetSchema("Tables");
            DataTable userViews = sqlite.GetSchema("Views");
            if (userTables == null && userViews == null) return null;

            TableInfo tableTemp;
            if (userTables!=null)
            {
                foreach (DataRow dr in userTables.Rows)
                {
                    tableTemp = new TableInfo { TableName = (string)dr["TABLE_NAME"], IsView = false };
                    // Each ReadFields call queries the column, index and foreign-key schemas
                    // again, so reading fields for n tables runs those queries n times.
                    if (readFields)
                        tableTemp.Fields = ReadFields(connection, tableTemp);
                    tables.Add(tableTemp);
                }
            }

            TableInfo viewTemp;
            if(userViews!=null)
            {
                foreach (DataRow dr in userViews.Rows)
                {
                    viewTemp = new TableInfo { TableName = (string)dr["TABLE_NAME"], IsView = true };
                    if (readFields)
                        viewTemp.Fields = ReadFields(connection, viewTemp);
                    tables.Add(viewTemp);
                }
            }

            return tables;
        }

        /// <summary>
        /// Gives the same result as the connection overload, but reaches the SQLiteConnection
        /// through transaction.Connection and passes the transaction on to ReadFields.
        /// </summary>
        public override IList<TableInfo> ReadTables(DbTransaction transaction, bool readFields)
        {
            List<TableInfo> tables = new List<TableInfo>();
            if (!(transaction is SQLiteTransaction))
                return null;
            SQLiteConnection sqlite = (SQLiteConnection)transaction.Connection;
            DataTable userTables = sqlite.GetSchema("Tables");
            DataTable userViews = sqlite.GetSchema("Views");
            if (userTables == null && userViews == null) return null;

            TableInfo tableTemp;
            if (userTables != null)
            {
                foreach (DataRow dr in userTables.Rows)
                {
                    tableTemp = new TableInfo { TableName = (string)dr["TABLE_NAME"], IsView = false };
                    if (readFields)
                        tableTemp.Fields = ReadFields(transaction, tableTemp);
                    tables.Add(tableTemp);
                }
            }

            TableInfo viewTemp;
            if (userViews != null)
            {
                foreach (DataRow dr in userViews.Rows)
                {
                    viewTemp = new TableInfo { TableName = (string)dr["TABLE_NAME"], IsView = true };
                    if (readFields)
                        viewTemp.Fields = ReadFields(transaction, viewTemp);
                    tables.Add(viewTemp);
                }
            }

            return tables;
        }

        /// <summary>
        /// Returns null for a non-SQLite connection or a null column schema. Otherwise it returns a
        /// FieldCollection built without a TableInfo, so each field's Table is set here explicitly.
        /// </summary>
        public override FieldCollection ReadFields(DbConnection connection, TableInfo tableInfo)
        {
            FieldCollection columns = new FieldCollection();
            if (!(connection is SQLiteConnection))
                return null;
            SQLiteConnection sqlite = (SQLiteConnection)connection;
            // Views are read from ViewColumns and tables from Columns, chosen by tableInfo.IsView,
            // which ReadTables sets.
            DataTable userColumns = tableInfo.IsView ?
                connection.GetSchema("ViewColumns") :
                connection.GetSchema("Columns");

            DataTable userIndexes = sqlite.GetSchema("Indexes");
            DataTable userForeignKeys = sqlite.GetSchema("ForeignKeys");
            if (userColumns == null)
                return null;

            // Sorting on ORDINAL_POSITION adds the columns in their declared order.
            DataView dataView = new DataView(userColumns, string.Empty, "ORDINAL_POSITION", DataViewRowState.CurrentRows);
            foreach (DataRowView dr in dataView)
            {
                // Rows for other tables are skipped: TABLE_NAME must equal tableInfo.TableName
                // after trimming and lowercasing, so "Orders " matches "orders".
                if ((((string)dr["TABLE_NAME"]).Trim().ToLower()) !=(tableInfo.TableName.Trim().ToLower()))
                    continue;
                // PRIMARY_KEY, UNIQUE and IS_NULLABLE are unboxed as bool and
                // CHARACTER_MAXIMUM_LENGTH as int, so a value of another boxed type throws
                // InvalidCastException. A DBNull length becomes 0. Only a DATA_TYPE of exactly
                // "int identity", after trimming and lowercasing, marks the field as identity.
                FieldInfo col = new FieldInfo
                {
                    Table = tableInfo,
                    FieldName = (string)dr["COLUMN_NAME"],
                    IsPrimary = (bool)dr["PRIMARY_KEY"],
                    IsUnique = (bool)dr["UNIQUE"],
                    IsIdentity = (((string)dr["DATA_TYPE"]).ToLower().Trim()) == "int identity",
                    IsNotNull = (!(bool)dr["IS_NULLABLE"]),
                    MaxLength = (dr["CHARACTER_MAXIMUM_LENGTH"] == DBNull.Value)
                        ? 0
                        : (int)dr["CHARACTER_MAXIMUM_LENGTH"]
                };
                // FieldCollection.Add overwrites an existing key, so if two rows share a column
                // name the later one in ordinal order is kept.
                columns.Add(col.FieldName, col);
            }
            return columns;
        }

        /// <summary>
        /// The transaction form of ReadFields checks for an SQLiteTransaction, reads the schemas
        /// through its connection and builds the fields the same way.
        /// </summary>
        public override FieldCollection ReadFields(DbTransaction transaction, TableInfo tableInfo)
        {
            FieldCollection columns = new FieldCollection();
            if (!(transaction is SQLiteTransaction))
                return null;
            SQLiteConnection sqlite = (SQLiteConnection)transaction.Connection;
            DataTable userColumns = tableInfo.IsView ?
                sqlite.GetSchema("ViewColumns") :
                sqlite.GetSchema("Columns");

            DataTable userIndexes = sqlite.GetSchema("Indexes");
            DataTable userForeignKeys = sqlite.GetSchema("ForeignKeys");
            if (userColumns == null)
                return null;

            DataView dataView = new DataView(userColumns, string.Empty, "ORDINAL_POSITION", DataViewRowState.CurrentRows);
            foreach (DataRowView dr in dataView)
            {
                // Uses the same trimmed, lowercased name filter as the connection overload.
                if ((((string)dr["TABLE_NAME"]).Trim().ToLower()) != (tableInfo.TableName.Trim().ToLower()))
                    continue;
                FieldInfo col = new FieldInfo
                {
                    Table = tableInfo,
                    FieldName = (string)dr["COLUMN_NAME"],
                    IsPrimary = (bool)dr["PRIMARY_KEY"],
                    IsUnique = (bool)dr["UNIQUE"],
                    IsIdentity = (((string)dr["DATA_TYPE"]).ToLower().Trim()) == "int identity",
                    IsNotNull = (!(bool)dr["IS_NULLABLE"]),
                    MaxLength = (dr["CHARACTER_MAXIMUM_LENGTH"] == DBNull.Value)
                        ? 0
                        : (int)dr["CHARACTER_MAXIMUM_LENGTH"]
                };
                columns.Add(col.FieldName, col);
            }
            return columns;
        }
    }
}
