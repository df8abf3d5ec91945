/*
 * Contract for K3 package, stock-count and container-barcode updates. Each call takes the caller's
 * SelvirioAuthInfo and a header record as an IgnoreCaseHashtable, plus entry rows where needed.
 */
using System.Collections.Generic;
using Furious.Common;
using Selvirio.Business;

namespace Selvirio.K3ErpBusiness
{
    /// <summary>
    /// K3 装箱、盘点和容器条码业务
    /// </summary>
    public interface IK3Business
    {
        void CreateOrUpdatePackage(SelvirioAuthInfo authInfo, IgnoreCaseHashtable packageRow,
            IList<IgnoreCaseHashtable> entryRows);

        string UpdatePyhscial(SelvirioAuthInfo authInfo, IgnoreCaseHashtable pyhscialRow,
            IList<IgnoreCaseHashtable> entryRows);

        void UpdateContainerBarcode(SelvirioAuthInfo authInfo, IgnoreCaseHashtable barcodeRow);
    }
}
