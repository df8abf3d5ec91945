/*
 * One entry's barcode context together with the warehouse code and optional location code it is
 * submitted against. Every property starts unset, since the constructor is empty.
 */
using System;
using Furious.Common;

namespace Selvirio.K3ErpBusiness
{
    [Serializable]
    public class SubmitBillEntry
    {
        public SubmitBillEntry()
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
