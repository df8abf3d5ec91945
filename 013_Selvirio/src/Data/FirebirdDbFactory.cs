/*
 * Firebird implementation of the factory contract. It wraps FirebirdClient connections, commands,
 * parameters, adapters and command builders, defaults transactions to ReadCommitted, and limits
 * SELECT results with Firebird's FIRST clause. Connections are opened before they are returned,
 * and commands created from a transaction are bound to both its connection and the transaction
 * itself.
 */
using System;
using System.Data;
using System.Data.Common;
using FirebirdSql.Data.FirebirdClient;

namespace Selvirio.Data
{
    public class FirebirdDbFactory : DbFactoryBase
    {
        /// <summary>
        /// The command must be an FbCommand; any other DbCommand makes the cast throw
        /// InvalidCastException.
        /// </summary>
        public override DbDataAdapter CreateDbDataAdapter(DbCommand command)
        {
            return new FbDataAdapter((FbCommand)command);
        }

        protected override DataTable GetDataTableSchema(DbTransaction dbTrans, string tableName)
        {
            throw new NotSupportedException();
        }

        protected override void CreateDataTable(DbTransaction dbTrans, string tableName, DataTable tableSchema)
        {
            throw new NotSupportedException();
        }

        protected override string CreateAppendColumnScript(string tableName, DataColumn colInfo)
        {
            throw new NotSupportedException();
        }

        protected override string CreateRenameColumnScript(string tableName, DataColumn currColName, DataColumn newColName)
        {
            throw new NotSupportedException();
        }

        protected override string CreateConvertDateTypeUpdateScript(string tableName, DataColumn currColName, DataColumn newColName)
        {
            throw new NotSupportedException();
        }

        public override DbCommandBuilder CreateDbCommandBuilder(DbDataAdapter dbDataAdapter)
        {
            return new FbCommandBuilder((FbDataAdapter)dbDataAdapter);
        }

        public override IsolationLevel CreateDefaultIsolationLevel()
        {
            return IsolationLevel.ReadCommitted;
        }

        public override string BuildSelectCommandWithTopLimit(string commandText, int topCount)
        {
            if (!commandText.TrimStart().StartsWith("SELECT", StringComparison.InvariantCultureIgnoreCase))
            {
                return commandText;
            }
            // Example: "  select id from t" with topCount 5 is trimmed to "select id from t",
            // loses its first six characters and yields "SELECT FIRST 5  id from t". Text that
            // does not start with SELECT, such as an UPDATE, comes back unchanged.
            return string.Format("SELECT FIRST {0} {1}", topCount, commandText.TrimStart().Substring(6));
        }

        public override DbConnection CreateDbConnection(string connectionString)
        {
            DbConnection conn = new FbConnection(connectionString);
            conn.Open();
            return conn;
        }

        public override DbParameter CreateDbParameter(string parameterName, object value)
        {
            return new FbParameter(parameterName, value);
        }

        public override DbCommand CreateDbCommand(DbConnection connection, string commandText)
        {
            return new FbCommand(commandText, (FbConnection)connection);
        }

        public override DbCommand CreateDbCommand(DbTransaction transaction, string commandText)
        {
            // Sets both the connection taken from the transaction and the Transaction property, so
            // the command runs inside that transaction.
            DbCommand cmd = new FbCommand(commandText, (FbConnection)transaction.Connection);
            cmd.Transaction = (FbTransaction)transaction;
            return cmd;
        }
    }
}
