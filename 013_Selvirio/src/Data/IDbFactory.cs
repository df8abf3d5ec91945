/*
 * Factory contract returning ADO.NET base types: connections, named parameters, commands bound to
 * a connection or to a transaction, data adapters and command builders over them, a default
 * IsolationLevel, a SELECT text rebuilt with a top-row limit, and a schema create-or-update run
 * inside a transaction.
 */
using System.Data;
using System.Data.Common;

namespace Selvirio.Data
{
    public interface IDbFactory
    {
        DbConnection CreateDbConnection(string connectionString);
        DbParameter CreateDbParameter(string parameterName, object value);
        DbCommand CreateDbCommand(DbConnection connection, string commandText);
        DbCommand CreateDbCommand(DbTransaction transaction, string commandText);
        DbDataAdapter CreateDbDataAdapter(DbCommand command);
        DbCommandBuilder CreateDbCommandBuilder(DbDataAdapter dbDataAdapter);
        IsolationLevel CreateDefaultIsolationLevel();
        string BuildSelectCommandWithTopLimit(string commandText, int topCount);
        void CreateOrUpdateSchema(DbTransaction transaction, string tableName, DataTable tableSchema);
    }
}
