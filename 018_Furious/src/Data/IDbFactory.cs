/*
 * Declares creation of ADO.NET objects plus the same schema calls IDbAccess declares, with no
 * query or save members. Creation follows the type chain: CreateDbCommand needs a DbConnection or
 * DbTransaction, CreateDbDataAdapter needs that command, and CreateDbCommandBuilder needs the
 * adapter, so they are called in that order.
 */
using System.Collections.Generic;
using System.Data.Common;

namespace Furious.Data
{
    public interface IDbFactory
    {
        /// <summary>
        /// Named CreateDbConnection here and CreateConnection in IDbAccess, with the same single
        /// string parameter.
        /// </summary>
        DbConnection CreateDbConnection(string connectionString);

        /// <summary>
        /// CreateDbCommand takes no parameter values, so any DbParameter made here has to be added
        /// to a command after that command is created.
        /// </summary>
        DbParameter CreateDbParameter(string parameterName, object value);

        DbCommand CreateDbCommand(DbConnection connection, string commandText);

        DbCommand CreateDbCommand(DbTransaction transaction, string commandText);

        DbDataAdapter CreateDbDataAdapter(DbCommand command);

        DbCommandBuilder CreateDbCommandBuilder(DbDataAdapter dbDataAdapter);

        /// <summary>
        /// From here on the members match IDbAccess one for one; the order differs only in where
        /// GetDatabaseTables sits.
        /// </summary>
        void Initialize(DbConnection connection, TableInfo tableInfo, bool deleteField);

        void Initialize(DbTransaction transaction, TableInfo tableInfo, bool deleteField);

        void Initialize(string connectionString, TableInfo tableInfo, bool deleteField);

        void CreateField(DbConnection connection, FieldInfo fieldInfo);

        void CreateField(DbTransaction transaction, FieldInfo fieldInfo);

        void CreateField(string connectionString, FieldInfo fieldInfo);

        void CreateTable(DbConnection connection, TableInfo tableInfo);

        void CreateTable(DbTransaction transaction, TableInfo tableInfo);

        void CreateTable(string connectionString, TableInfo tableInfo);

        void DeleteField(DbConnection connection, FieldInfo fieldInfo);

        void DeleteField(DbTransaction transaction, FieldInfo fieldInfo);

        void DeleteField(string connectionString, FieldInfo fieldInfo);

        void DeleteTable(DbConnection connection, TableInfo tableInfo);

        void DeleteTable(DbTransaction transaction, TableInfo tableInfo);

        void DeleteTable(string connectionString, TableInfo tableInfo);

        void UpdateTable(DbConnection connection, TableInfo tableInfo, TableInfo newTable, bool deleteField);

        void UpdateTable(DbTransaction transaction, TableInfo tableInfo, TableInfo newTable, bool deleteField);

        void UpdateTable(string connectionString, TableInfo tableInfo, TableInfo newTable, bool deleteField);

        void UpdateField(DbConnection connection, FieldInfo fieldInfo, FieldInfo newField);

        void UpdateField(DbTransaction transaction, FieldInfo fieldInfo, FieldInfo newField);

        void UpdateField(string connectionString, FieldInfo fieldInfo, FieldInfo newField);

        void RenameTable(DbConnection connection, TableInfo tableInfo, string newName);

        void RenameTable(DbTransaction transaction, TableInfo tableInfo, string newName);

        void RenameTable(string connectionString, TableInfo tableInfo, string newName);

        void RenameField(DbConnection connection, FieldInfo fieldInfo, string newName);

        void RenameField(DbTransaction transaction, FieldInfo fieldInfo, string newName);

        void RenameField(string connectionString, FieldInfo fieldInfo, string newName);

        IList<string> GetDatabaseTables(string connectionString, string tableNameFilter);

        IList<TableInfo> ReadTables(DbConnection connection, bool readFields);

        IList<TableInfo> ReadTables(DbTransaction transaction, bool readFields);

        IList<TableInfo> ReadTables(string connectionString, bool readFields);

        FieldCollection ReadFields(DbConnection connection, TableInfo tableInfo);

        FieldCollection ReadFields(DbTransaction transaction, TableInfo tableInfo);

        FieldCollection ReadFields(string connectionString, TableInfo tableInfo);
    }
}
