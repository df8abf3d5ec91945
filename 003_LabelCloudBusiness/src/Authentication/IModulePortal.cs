/*
 * Declares module reads and authorization edits per domain: module info tables, per-app module
 * lists, a state refresh, module authorizations added and removed in batches keyed by batchMark,
 * and per-user authorization on one module key.
 */
using System.Collections.Generic;
using System.Data;
using Selvirio.Common;

namespace LabelCloud.Business.Authentication
{
    public interface IModulePortal
    {
        DataTable GetModuleInfos(string domainNumber, IgnoreCaseHashtable filter);

        IList<IgnoreCaseHashtable> GetModuleListByApp(string domainNumber, string appInstanceKey);

        void RefreshModuleStates(string domainNumber);

        void AddModuleAuth(string domainNumber, string batchMark, IList<IgnoreCaseHashtable> moduleInfos);

        void RemoveModuleAuth(string domainNumber, string batchMark);

        void AddUserAuth(string domainNumber, string moduleKey, string loginMail);

        void RemoveUserAuth(string domainNumber, string moduleKey, string loginMail);
    }
}
