using System;
using Furious.Common;

namespace Selvirio.K3ErpBusiness
{
    /// <summary>
    /// 一个Entry中的一条条码记录
    /// </summary>
    [Serializable]
    public class SubmitSingleBarcode
    {
        /// <summary>
        /// One barcode inside a SubmitSingleEntry, with the warehouse and the optional location it
        /// was scanned into.
        /// </summary>
        public SubmitSingleBarcode()
        {
        }

        /// <summary>
        /// 条码上下文
        /// </summary>
        public Selvirio.Business.OperationResponse BarcodeContext { get; set; }

        /// <summary>
        /// 仓库代码
        /// </summary>
        public string WarehouseCode { get; set; }

        /// <summary>
        /// 库位代码,可能为null或者string.empty
        /// </summary>
        public string PositionsCode { get; set; }
    }
}
