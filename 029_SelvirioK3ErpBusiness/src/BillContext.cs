/*
 * Holds one bill's header values in a case-insensitive table and a list of per-entry contexts. It
 * also keeps a manager flag, which the parameterless constructor sets to true.
 */
using System.Collections.Generic;
using Furious.Common;
using Selvirio.Business;

namespace Selvirio.K3ErpBusiness
{
    public class BillContext
    {
        public BillContext()
        {
            this.BillData = new IgnoreCaseHashtable();
            this.CollectionData = new List<BillEntryContext>();
            this.IsManager = true;
        }

        public BillContext(bool isManager)
            : this()
        {
            // Runs after the chained parameterless constructor, so it replaces that constructor's
            // default of true.
            this.IsManager = isManager;
        }

        public bool IsManager { get; set; }

        public const string Bill_SourceBillKey = "_@SourceBillData";

        public IgnoreCaseHashtable BillData { get; set; }

        public List<BillEntryContext> CollectionData { get; set; }
    }
}
