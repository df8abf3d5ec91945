/*
 * Declares one tenant database upgrade step: GetVersion gives its version, and Upgrade and
 * Rollback run inside a caller-supplied transaction and data access.
 */
using System.Data.Common;
using Selvirio.Data;

namespace Selvirio.Business
{
    /// <summary>
    /// 租户数据库升级器
    /// </summary>
    public interface IDomainUpdater
    {
        int GetVersion();

        void Upgrade(DbTransaction tran, ISingleDbAccess dbAccess, string domainNumber);

        void Rollback(DbTransaction tran, ISingleDbAccess dbAccess, string domainNumber);
    }
}
