using System;
using System.Collections.Generic;
using Furious.Common;

namespace Selvirio.K3ErpBusiness
{
    /// <summary>
    /// 固定资产盘点计划的下载(盘点客户端 DownLoadForm 调用)
    /// </summary>
    public interface IInventory
    {
        /// <summary>
        /// 账套中尚未完成的盘点计划(每行含 FRowID, FBillNo, FWorkBookName, FCreateTime)
        /// </summary>
        IList<IgnoreCaseHashtable> GetInvalidInventoryPlan(string accountNumber);

        /// <summary>
        /// 下载选定的盘点计划及其分录、部门分配和主数据
        /// </summary>
        IList<InventoryInfo> DownloadInventorys(string accountNumber, Guid[] inventoryIds);
    }
}
