/*
 * A batch submission: the bills to submit, barcode contexts that belong to none of them, and a
 * table for values shared by the whole batch.
 */
using System;
using System.Collections.Generic;
using Furious.Common;

namespace Selvirio.K3ErpBusiness
{
    [Serializable]
    public class SubmitCollection
    {
        public SubmitCollection()
        {
            // All three members start non-null, so callers can add to them without checking.
            this.SubmitBill = new List<SubmitBill>();
            this.OtherContexts = new List<Selvirio.Business.OperationResponse>();
            this.SubmitSet = new IgnoreCaseHashtable();
        }

        //任何附加的数据(如果批量提交的单据都一样，那么可以把它放到这个里面)
        public IgnoreCaseHashtable SubmitSet { get; set; }

        /// <summary>
        /// 要提交的每张单据
        /// </summary>
        public IList<SubmitBill> SubmitBill { get; set; }

        /// <summary>
        /// 其他的条码Context
        /// </summary>
        public IList<Selvirio.Business.OperationResponse> OtherContexts { get; set; }
    }
}
