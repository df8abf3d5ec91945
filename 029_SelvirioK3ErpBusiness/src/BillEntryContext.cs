/*
 * Carries the lookup results for one entry of a bill: the parsed barcode response and the
 * warehouse and warehouse-location responses. It also holds a reference back to the bill context
 * that owns it.
 */
using Selvirio.Business;

namespace Selvirio.K3ErpBusiness
{
    public class BillEntryContext
    {
        public BillEntryContext(BillContext parent)
        {
            // The parent is set only here, and the private setter keeps it fixed after
            // construction.
            this.Parent = parent;
        }

        public BillContext Parent { get; private set; }

        /// <summary>
        /// 解析的条码结果
        /// </summary>
        public OperationResponse BarcodeData { get; set; }

        /// <summary>
        /// 失败返回ExecuteState = false，否则ExecuteState = true且Data下标FEntryID应对应这条仓库
        /// </summary>
        public OperationResponse StockData { get; set; }

        public static string StockDataPrimaryKey = "FStockID";
        public static string StockPlaceDataPrimaryKey = "FSPID";

        /// <summary>
        /// //失败返回ExecuteState = false，否则ExecuteState = true且Data下标FEntryID应对应这条仓库库位
        /// </summary>
        public OperationResponse StockPlaceData { get; set; }
    }
}
