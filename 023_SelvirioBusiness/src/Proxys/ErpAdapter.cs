/*
 * Fronts the ERP business layer by passing account listing, login, account users, source-bill
 * lookups, report queries and commits to the IErpBisService that ServicesHelper.Get returns.
 * Arguments and results go through unchanged. The one exception is CleanServiceSettingBuffer,
 * which calls IPrepareWorkshopBisService instead. No fields are kept, so these calls share no
 * state here, and this class imposes no order on them.
 */
using System.Collections.Generic;
using Furious.Common;
using PostSharp.Laos;
using Selvirio.Business.Proxys.Aspect;
using Selvirio.Business.Terminals;
using Selvirio.Common.Service.IServices;
using Selvirio.Common.Service.Services;
using ErpAccountInfo = Selvirio.Business.Metadata.ErpAccountInfo;

namespace Selvirio.Business.Proxys
{
    /// <summary>
    /// Log is applied once at class level, covering the adapter as a whole rather than being
    /// repeated per method.
    /// </summary>
    [Log]
    public class ErpAdapter : IErpAdapter
    {
        #region IErpAdapter 成员
        public System.Collections.Generic.IList<ErpAccountInfo> GetAvailableAccounts()
        {
            return ServicesHelper.Get<IErpBisService>().GetAvailableAccounts();
        }

        /// <summary>
        /// This returns the same element type as GetAvailableAccounts but calls a distinct business
        /// method; which accounts each list includes is decided there.
        /// </summary>
        public System.Collections.Generic.IList<ErpAccountInfo> GetAllErpAccountsInSystem()
        {
            return ServicesHelper.Get<IErpBisService>().GetAllErpAccountsInSystem();
        }

        /// <summary>
        /// As an explicit interface implementation, LoginSystem can be called only through an
        /// IErpAdapter reference, not a variable typed ErpAdapter. Its result comes back as a plain
        /// object.
        /// </summary>
        object IErpAdapter.LoginSystem(SelvirioAuthInfo authInfo)
        {
            return ServicesHelper.Get<IErpBisService>().LoginSystem(authInfo);
        }
        #endregion

        #region 工作流 流
        /// <summary>
        /// 获取帐套下所有用户
        /// </summary>
        /// <param name="accountNumber"></param>
        /// <returns></returns>
        public IList<string> GetAccountUsers(string accountNumber)
        {
            // Accounts are identified here by the accountNumber string alone; unlike the bill
            // methods below, no authInfo is passed.
            return ServicesHelper.Get<IErpBisService>().GetAccountUsers(accountNumber);
        }
        #endregion

        #region 工作流 源单

        /// <summary>
        /// 查询某个用户权限内参与了配置的源单 可根据传入的筛选条件或去或搜索
        /// </summary>
        /// <param name="authInfo"></param>
        /// <returns></returns>
        public List<BillLink> GetAllBillLinks(SelvirioAuthInfo authInfo)
        {
            // Only authInfo is passed, so any per-user narrowing of the bill links depends on what
            // it carries.
            return ServicesHelper.Get<IErpBisService>().GetAllBillLinks(authInfo);
        }

        /// <summary>
        /// 查询某个用户参与配置使用的单据类型[根据登录用户Id及单据方案Id来获取这个单据方案全部使用的单据类型]
        /// </summary>
        /// <param name="authInfo"></param>
        /// <returns></returns>
        public List<BillLink> GetUsedBillLinks(SelvirioAuthInfo authInfo)
        {
            return ServicesHelper.Get<IErpBisService>().GetUsedBillLinks(authInfo);
        }

        /// <summary>
        /// 获取源单设置
        /// </summary>
        /// <param name="authInfo"></param>
        /// <param name="billLink"></param>
        /// <returns></returns>
        public ScmBillSetting GetScmBillSetting(SelvirioAuthInfo authInfo, BillLink billLink)
        {
            return ServicesHelper.Get<IErpBisService>().GetScmBillSetting(authInfo, billLink);
        }

        /// <summary>
        /// 查询源单(简略表头和)
        /// </summary>
        /// <param name="authInfo"></param>
        /// <param name="billLink"></param>
        /// <param name="filter"></param>
        /// <returns></returns>
        public IList<IgnoreCaseHashtable> GetScmSourceBillHeaderList(SelvirioAuthInfo authInfo, BillLink billLink,
                                                                     string filter)
        {
            // The filter string is passed through as is; this layer neither parses nor validates
            // it.
            return ServicesHelper.Get<IErpBisService>().GetScmSourceBillHeaderList(authInfo, billLink, filter);
        }

        /// <summary>
        /// find the ScmSourceBill detail list.
        /// </summary>
        /// <param name="authInfo"></param>
        /// <param name="billLink"></param>
        /// <param name="primaryValue">the source bill main table primary value.</param>
        /// <param name="selectColumnValues"></param>
        /// <param name="summaryColumns">要分类汇总的字段</param>
        /// <returns></returns>
        public System.Collections.Generic.List<IgnoreCaseHashtable> GetScmSourceBillDetailList(SelvirioAuthInfo authInfo,
                                                                                                BillLink billLink, object primaryValue,
                                                                                                IgnoreCaseHashtable selectColumnValues, System.Collections.Generic.List<string> summaryColumns)
        {
            // primaryValue is typed object, so any key type can be passed. selectColumnValues and
            // summaryColumns go through untouched, including when null.
            return ServicesHelper.Get<IErpBisService>().GetScmSourceBillDetailList(authInfo, billLink, primaryValue, selectColumnValues, summaryColumns);
        }
        #endregion

        #region 工作流 报表
        public OperationResponse Query(SelvirioAuthInfo authInfo, BarcodeRequest request)
        {
            // Query returns the same OperationResponse type that Commit uses, taken straight from
            // the business service.
            return ServicesHelper.Get<IErpBisService>().Query(authInfo, request);
        }
        #endregion

        #region 工作流 提交
        /// <summary>
        /// 将数据提交到目标单据
        /// </summary>
        /// <param name="authInfo"></param>
        /// <param name="billLink"></param>
        /// <param name="commitRequest"></param>
        /// <returns></returns>
        public OperationResponse Commit(SelvirioAuthInfo authInfo, BillLink billLink, CommitRequest commitRequest)
        {
            // Nothing here inspects the OperationResponse; success or failure is reported only
            // through it or through an exception from the business service.
            return ServicesHelper.Get<IErpBisService>().Commit(authInfo, billLink, commitRequest);
        }
        #endregion

        #region 清除共享内存
        public void CleanServiceSettingBuffer()
        {
            // Unlike every other member, this one resolves IPrepareWorkshopBisService rather than
            // IErpBisService.
            ServicesHelper.Get<IPrepareWorkshopBisService>().CleanServiceSettingBuffer();
        }
        #endregion
    }
}
