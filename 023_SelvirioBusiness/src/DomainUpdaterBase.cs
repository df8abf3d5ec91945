/*
 * Base class for per-version domain schema steps, adding a column-existence check that the steps
 * can run inside the caller's transaction.
 */
using Selvirio.Common;
using Selvirio.Data;
using System.Data.Common;

namespace Selvirio.Business
{
    public abstract class DomainUpdaterBase : IDomainUpdater
    {
        public abstract int GetVersion();

        public abstract void Upgrade(DbTransaction tran, ISingleDbAccess dbAccess, string domainNumber);

        public abstract void Rollback(DbTransaction tran, ISingleDbAccess dbAccess, string domainNumber);

        protected bool FieldIsExites(DbTransaction tran, ISingleDbAccess dbAccess, string tableName, string fieldName)
        {
            var quotedTable = "`" + (tableName ?? string.Empty).Replace("`", "``") + "`";
            // fieldName is bound as a LIKE pattern, so % and _ act as wildcards; the table name is
            // backtick-quoted with any embedded backticks doubled.
            var table = dbAccess.ExecuteTable(tran, "show COLUMNS from " + quotedTable + " where Field like @fieldName;", new IgnoreCaseHashtable { { "@fieldName", fieldName } });
            return table.Rows.Count > 0;
        }
    }
}
