using System.Data;

namespace LabelCloud.Business.LabelServices
{
    /// <summary>
    /// 单据式制签服务接口
    /// </summary>
    public interface IOrderModeService
    {
        /// <summary>
        /// 启动/禁用单据式制签模式
        /// </summary>
        void SetFunctionalOrderModeEnable(string domainNumber, string functionalKey, bool isEnable);

        /// <summary>
        /// 向单据式制签服务器发送单据状态更新请求
        /// </summary>
        void UpdateOrderBillStateAsyn(string domainNumber, string shareFunctionalKey, DataTable billStateSource);
    }
}
