/*
 * One bill entry to match, with extra entry values in EntryData and the barcodes parsed for it in
 * Barcodes. The constructor creates both empty, though Barcodes may later be set to null.
 */
using System;
using System.Collections.Generic;
using Furious.Common;

namespace Selvirio.K3ErpBusiness
{
    [Serializable]
    public class SubmitSingleEntry
    {
        public SubmitSingleEntry()
        {
            this.Barcodes = new List<SubmitSingleBarcode>();
            this.EntryData = new IgnoreCaseHashtable();
        }

        //分录附加的数据
        public IgnoreCaseHashtable EntryData { get; set; }

        /// <summary>
        /// 本分录解析出来的条码(可以为null,只要是条码列表整个为null，那么它肯定是活供产品)
        /// </summary>
        public IList<SubmitSingleBarcode> Barcodes { get; set; }
    }
}
