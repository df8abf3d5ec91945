using System.Windows.Forms;
using Selvirio.K3ErpBusiness;

namespace Selvirio.AppClient
{
    /// <summary>
    /// <c>单据变更</c>事件回调。
    /// </summary>
    /// <param name="oldValue">原单据</param>
    public delegate void BillChangedCallback(BillContext oldValue);

    /// <summary>
    /// 仓库调拨模式
    /// </summary>
    public enum StockTransferAcceptStock
    {
        /// <summary>
        /// 调出
        /// </summary>
        TransferredOut,
        /// <summary>
        /// 调入
        /// </summary>
        TransferredIn,
    }
}
