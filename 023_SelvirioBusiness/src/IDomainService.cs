/*
 * Declares tenant-level server calls, mostly keyed by a domainNumber string and exchanging data as
 * IgnoreCaseHashtable.
 */
using System.Collections.Generic;
using Selvirio.Common;

namespace Selvirio.Business
{
    /// <summary>
    /// 租户服务(由LabelCloud服务器实现)
    /// </summary>
    public interface IDomainService
    {
        IgnoreCaseHashtable GetDomainDetailByNumber(string domainNumber);

        IList<string> GetDomainHonor(string domainNumber);

        long GetDomainLabelCount(string domainNumber);

        void ConfirmInvitation(string invitationCode, string domainNumber);

        /// <summary>
        /// Returns a string built from a property table, not a detail table.
        /// </summary>
        string CreateDomain(IgnoreCaseHashtable domainProperty);

        /// <summary>
        /// Keyed by login mail instead of domain number, and returns raw key bytes.
        /// </summary>
        byte[] GetRsaPrivateKey(string loginMail);

        IgnoreCaseHashtable GetDomainConfig(string domainNumber);

        void SaveDomainConfig(string domainNumber, IgnoreCaseHashtable config);

        void PostFreeback(string freebackInfo);
    }
}
