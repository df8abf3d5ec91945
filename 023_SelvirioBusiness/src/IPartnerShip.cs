/*
 * Declares partnership calls: supplier and client listings with a freeze switch and keyword,
 * invitations, and freeze, unfreeze, check and info calls on a client and supplier pair.
 */
using System.Data;
using Selvirio.Common;

namespace Selvirio.Business
{
    /// <summary>
    /// 商业伙伴
    /// </summary>
    public interface IPartnerShip
    {
        DataTable GetMySuppliers(bool showFreezing, string keyword);

        DataTable GetMyClients(bool showFreezing, string keyword);

        DataTable GetPartnerLinkmans(string partnerDomainNum);

        void SendInvitation(DataTable partnerList);

        DataTable ViewInvitaion(string keyword, int invitType);

        /// <summary>
        /// Every pair call takes the client domain number before the supplier's.
        /// </summary>
        void FreezingShip(string clientDomainNum, string supplierDomainNum);

        void UnFreezingShip(string clientDomainNum, string supplierDomainNum);

        bool CheckPartnerShip(string clientDomainNum, string supplierDomainNum);

        IgnoreCaseHashtable GetPartnerShipInfo(string clientDomainNum, string supplierDomainNum);
    }
}
