/*
 * Builds Firebird connections, commands, parameters, adapters and command builders, and writes DDL
 * text for tables and fields. Every command overload casts to the Fb* provider types, so objects
 * from another provider cause InvalidCastException. The script methods take column types from
 * FirebirdFieldTypeConvert and share FieldScript for column definitions.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using FirebirdSql.Data.FirebirdClient;

namespace Furious.Data
{
    [Serializable()]
    public class FirebirdDbFactory : DbFactoryBase
    {
        /// <summary>
        /// The connection is opened before it is returned; the caller owns it and must close or
        /// dispose it.
        /// </summary>
        public override DbConnection CreateDbConnection(string connectionString)
        {
            FbConnection connection = new FbConnection(connectionString);
            connection.Open();
            return connection;
        }

        public override DbParameter CreateDbParameter(string parameterName, object value)
        {
            return new FbParameter(parameterName, value);
        }

        public override DbCommand CreateDbCommand(DbConnection connection, string commandText)
        {
            return new FbCommand(commandText, (FbConnection)connection);
        }

        /// <summary>
        /// Builds the command on the transaction's own connection and attaches the transaction, so
        /// the command runs inside it.
        /// </summary>
        public override DbCommand CreateDbCommand(DbTransaction transaction, string commandText)
        {
            DbCommand cmd = CreateDbCommand(transaction.Connection, commandText);
            cmd.Transaction = transaction;
            return cmd;
        }

        public override DbDataAdapter CreateDbDataAdapter(DbCommand command)
        {
            return new FbDataAdapter((FbCommand)command);
        }

        public override DbCommandBuilder CreateDbCommandBuilder(DbDataAdapter dbDataAdapter)
        {
            return new FbCommandBuilder((FbDataAdapter)dbDataAdapter);
        }

        public override IList<string> GetDatabaseTables(string connectionString, string tableNameFilter)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Joins each field's FieldScript with commas, in table.Fields.Values order, and gathers
        /// primary fields into one ALTER TABLE statement placed after CREATE TABLE. For table T
        /// with primary fields ID and CODE the tail is "ALTER TABLE T ADD PRIMARY KEY (ID,CODE);".
        /// With no primary field the tail is empty.
        /// </summary>
        public override string CreateTableScript(TableInfo table)
        {
            string template = "CREATE TABLE {0}(\r\n{1}); \r\n{2}\r\n {3}";
            string fields = "";
            string primaryKeys = "";
            foreach(FieldInfo fld in table.Fields.Values)
            {
                fields = fields + (fields.Length > 0 ? "," : "") + FieldScript(fld) + "\r\n";
                if(fld.IsPrimary)
                {
                    primaryKeys = (primaryKeys.Trim().Length > 0) ? string.Format("{0},{1}", primaryKeys, fld.FieldName) : string.Format("{0}", fld.FieldName);
                }
            }
            if (primaryKeys.Trim().Length>0)
                primaryKeys = string.Format("ALTER TABLE {1} ADD PRIMARY KEY ({0});", primaryKeys, table.TableName);
            // Slot {3} is filled with an empty string, so the script ends with a line break and a
            // space.
            template = string.Format(template, new object[] { table.TableName, fields, primaryKeys, "" });
            return template; 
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
            string template = "DROP TABLE {0};";
            template = string.Format(template, table.TableName);
            return template;
        }

        /// <summary>
        /// Needs field.Table to be set, since its TableName names the target table.
        /// </summary>
        public override string CreateFieldScript(FieldInfo field)
        {
            string template = "ALTER TABLE {0} ADD {1} ;";
            template = string.Format(template, field.Table.TableName, FieldScript(field));
            return template;
        }

        /// <summary>
        /// For field OLD of table T this produces "ALTER TABLE T ALTER COLUMN OLD TO NEW;". Like
        /// the other field scripts, it needs field.Table to be set.
        /// </summary>
        public override string RenameFieldScript(FieldInfo field, string newName)
        {
            string template = "ALTER TABLE {0} ALTER COLUMN {2} TO {3};";
            template = string.Format(template, new object[]{field.Table.TableName, FieldScript(field), field.FieldName, newName});
            return template;
        }

        /// <summary>
        /// When the trimmed names differ, the rename statement comes first and the type change
        /// names the new field, so the two statements must run in that order. A Binary field throws
        /// ArgumentOutOfRangeException from FirebirdFieldTypeConvert.
        /// </summary>
        public override string UpdateFieldScript(FieldInfo field, FieldInfo newField)
        {
            string template = "{0}ALTER TABLE {1} ALTER COLUMN {2} TYPE {3};";
            string rename = "";
            if(field.FieldName.Trim()!=newField.FieldName.Trim())
            {
                rename = string.Format("{0} \r\n", RenameFieldScript(field, newField.FieldName));
            }

            template = string.Format(template, new object[]{rename, field.Table.TableName, newField.FieldName, new FirebirdFieldTypeConvert().ToSqlType(newField)});
            return template;
        }

        public override string DeleteFieldScript(FieldInfo field)
        {
            string template = "ALTER TABLE {0} DROP {1};";
            template = string.Format(template, field.Table.TableName, field.FieldName);
            return template;
        }

        /// <summary>
        /// Virtual, so a subclass can change the column definition. The empty third slot leaves two
        /// spaces before NOT NULL, as in "   ID INTEGER  NOT NULL" followed by a line break.
        /// </summary>
        public virtual string FieldScript(FieldInfo field)
        {
            return string.Format("   {0} {1} {2} {3}\r\n", new object[] { field.FieldName, new FirebirdFieldTypeConvert().ToSqlType(field), "", field.IsNotNull ? "NOT NULL" : "" });
        }

        public override IList<TableInfo> ReadTables(DbConnection connection, bool readFields)
        {
            throw new NotImplementedException();
        }

        public override IList<TableInfo> ReadTables(DbTransaction transaction, bool readFields)
        {
            throw new NotImplementedException();
        }

        public override FieldCollection ReadFields(DbConnection connection, TableInfo tableInfo)
        {
            throw new NotImplementedException();
        }

        public override FieldCollection ReadFields(DbTransaction transaction, TableInfo tableInfo)
        {
            throw new NotImplementedException();
        }
    }
}
