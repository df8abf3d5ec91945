/*
 * Declares version reads for the system and for each tenant, and a call that sets a tenant to
 * toVer.
 */
namespace Selvirio.Business
{
    /// <summary>
    /// 租户数据库版本
    /// </summary>
    public interface IDomainVersion
    {
        int SysCurrVersion();

        int GetDomainVersion(string domainNumber);

        void ChangeDomainVersion(string domainNumber, int toVer);
    }
}
