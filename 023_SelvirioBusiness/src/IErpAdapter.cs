/*
 * Contract for an ERP back end. It covers listing accounts and users and logging in, and then
 * bill-link, bill-setting, source-bill, barcode query and commit calls, each of which takes a
 * SelvirioAuthInfo. Source bills are read in two steps: a header list chosen by a filter string,
 * then a detail list for one primaryValue. The detail step also takes the selected column values
 * and the summary column names.
 */
using System.Collections.Generic;
using Selvirio.Business.Terminals;
using Furious.Common;

namespace Selvirio.Business
{
    public interface IErpAdapter
    {
        IList<ErpAccountInfo> GetAvailableAccounts();

        IList<ErpAccountInfo> GetAllErpAccountsInSystem();

        /// <summary>
        /// Returns plain object, so callers must cast it; IMiddleAdapter.LoginSystem returns a
        /// Passport instead.
        /// </summary>
        object LoginSystem(SelvirioAuthInfo authInfo);

        IList<string> GetAccountUsers(string accountNumber);

        List<BillLink> GetAllBillLinks(SelvirioAuthInfo authInfo);

        List<BillLink> GetUsedBillLinks(SelvirioAuthInfo authInfo);

        ScmBillSetting GetScmBillSetting(SelvirioAuthInfo authInfo, BillLink billLink);

        IList<IgnoreCaseHashtable> GetScmSourceBillHeaderList(SelvirioAuthInfo authInfo,
            BillLink billLink,string filter);

        /// <summary>
        /// primaryValue is typed object, so any key type the back end uses can be passed unchanged.
        /// </summary>
        List<IgnoreCaseHashtable> GetScmSourceBillDetailList(SelvirioAuthInfo authInfo,
            BillLink billLink, object primaryValue, Furious.Common.IgnoreCaseHashtable selectColumnValues,
            List<string> summaryColumns);

        OperationResponse Query(SelvirioAuthInfo authInfo, BarcodeRequest request);

        /// <summary>
        /// Commit takes the BillLink as well as the request, while Query takes only the
        /// BarcodeRequest.
        /// </summary>
        OperationResponse Commit(SelvirioAuthInfo authInfo, BillLink billLink, CommitRequest commitRequest);

        void CleanServiceSettingBuffer();
    }
}
