/*
 * Groups the bill sets whose entries are to be matched by barcode, the barcodes left unmatched, a
 * matching mode and a table for values shared by the whole batch.
 */
using System;
using System.Collections.Generic;
using Furious.Common;

namespace Selvirio.K3ErpBusiness
{
    [Serializable]
    public class SubmitMultiCollection
    {
        public SubmitMultiCollection()
        {
            // Entrys and OtherBarcodes have private setters, so the lists created here stay the
            // same instances; callers fill them rather than replace them.
            Entrys = new List<SubmitSingleCollection>();
            OtherBarcodes = new List<Selvirio.Business.OperationResponse>();
            // Matching defaults to AlwaysMatchMax unless the caller sets another mode.
            MatchMode = SubmitMatchMode.AlwaysMatchMax;
            this.SubmitSet = new IgnoreCaseHashtable();
        }

        //任何附加的数据(如果批量提交的单据都一样，那么可以把它放到这个里面)
        public IgnoreCaseHashtable SubmitSet { get; set; }

        /// <summary>
        /// 要通过条码匹配的数据
        /// </summary>
        public IList<SubmitSingleCollection> Entrys { get; private set; }

        /// <summary>
        /// 条码匹配模式
        /// </summary>
        // SubmitMatchMode.AlwaysMatchMax：做总是按 数量大的 匹配
        // SubmitMatchMode.AlwaysMatchMin：做总是按 数量小的 匹配(总是)
        // SubmitMatchMode.OnlyMatchSingle：后台要收集要匹配的条码，然后只按单个匹配的方式，匹配所有的Entry(如果后台都没有收集到任何可以匹配条码，那么可以按总是最大或者最小匹配的规则处理，
        // 但SubmitMatchMode.AlwaysMatchMax，SubmitMatchMode.AlwaysMatchMin应该一样，都总是匹配最大或者最小值)
        public SubmitMatchMode MatchMode { get; set; }

        // 未匹配的条码
        public IList<Selvirio.Business.OperationResponse> OtherBarcodes { get; private set; }
    }
}
