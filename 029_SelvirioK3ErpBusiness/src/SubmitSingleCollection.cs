/*
 * One bill set for barcode matching: its header values, the entries to match, and the barcode
 * entries that could not be matched to any of them.
 */
using System;
using System.Collections.Generic;
using Selvirio.Business;
using Furious.Common;

namespace Selvirio.K3ErpBusiness
{
    [Serializable]
    public class SubmitSingleCollection
    {
        public SubmitSingleCollection()
        {
            // Entrys and OtherContexts have private setters, so these lists stay the same
            // instances for the object's whole life.
            Entrys = new List<SubmitSingleEntry>();
            OtherContexts = new List<SubmitBillEntry>();
            HeadData = new IgnoreCaseHashtable();
        }

        /// <summary>
        /// 头数据
        /// </summary>
        public IgnoreCaseHashtable HeadData { get; set; }

        /// <summary>
        /// 单据分录条码数据
        /// </summary>
        public IList<SubmitSingleEntry> Entrys { get; private set; }

        /// <summary>
        /// 未能匹配到的条码
        /// </summary>
        public IList<SubmitBillEntry> OtherContexts { get; private set; }
    }
}
