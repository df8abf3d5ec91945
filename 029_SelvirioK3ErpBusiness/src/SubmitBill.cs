/*
 * A bill to submit, with its header values in BillData and its barcode entries in Entrys. The
 * constructor starts Entrys as an empty list, while BillData stays null until it is set.
 */
using System;
using System.Collections.Generic;
using Furious.Common;

namespace Selvirio.K3ErpBusiness
{
    [Serializable]
    public class SubmitBill
    {
        public SubmitBill()
        {
            this.Entrys = new List<SubmitBillEntry>();
        }

        /// <summary>
        /// 单据数据
        /// </summary>
        public IgnoreCaseHashtable BillData { get; set; }

        /// <summary>
        /// 单据分录条码数据
        /// 业务上没有条码的Entry可以设置为null
        /// </summary>
        public IList<SubmitBillEntry> Entrys { get; set; }
    }
}
