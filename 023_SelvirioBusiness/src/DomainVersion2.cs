/*
 * Domain version 2 step: adds the FVisiable flag column to t_functionalnode and marks every
 * existing node as visible.
 */
using System.Data.Common;
using Selvirio.Common;
using Selvirio.Data;

namespace Selvirio.Business
{
    public class DomainVersion2 : DomainUpdaterBase
    {
        public override int GetVersion()
        {
            return 2;
        }

        public override void Upgrade(DbTransaction tran, ISingleDbAccess dbAccess, string domainNumber)
        {
            var fieldTable = dbAccess.ExecuteTable(tran,
                "show COLUMNS from t_functionalnode where Field like 'FVisiable';", new IgnoreCaseHashtable());

            // The column is added and filled only when it is missing, so running the step again
            // changes nothing.
            if (fieldTable.Rows.Count == 0)
            {
                dbAccess.ExecuteNonQuery(tran,
                    "alter table `t_functionalnode` add column `FVisiable` TINYINT(1);", new IgnoreCaseHashtable());
                dbAccess.ExecuteNonQuery(tran,
                    "update t_functionalnode set FVisiable=1", new IgnoreCaseHashtable());
            }
        }

        /// <summary>
        /// Rollback does nothing, so downgrading below version 2 leaves the column in place.
        /// </summary>
        public override void Rollback(DbTransaction tran, ISingleDbAccess dbAccess, string domainNumber)
        {
        }
    }
}
