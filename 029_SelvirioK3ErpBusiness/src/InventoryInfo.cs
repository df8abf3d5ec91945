using System;
using System.Collections.Generic;
using Furious.Common;

namespace Selvirio.K3ErpBusiness
{
    /// <summary>
    /// 一张盘点计划的下载数据
    /// </summary>
    [Serializable]
    public class InventoryInfo
    {
        /// <summary>
        /// 盘点表(FRowID, FBillNo, FWorkBookName, FCreateUserName, FCreateTime)
        /// </summary>
        public IgnoreCaseHashtable InterRecord { get; set; }

        /// <summary>
        /// 主数据(FRowID, FInterID, FType, FItemID, FItemName, FItemNumber)
        /// </summary>
        public List<IgnoreCaseHashtable> MasterDataRecords { get; set; }

        /// <summary>
        /// 盘点单物资分录
        /// </summary>
        public List<IgnoreCaseHashtable> EntryRecords { get; set; }

        /// <summary>
        /// 分录的部门分配(FEntryID 为分录的 FRowID)
        /// </summary>
        public List<IgnoreCaseHashtable> DeptRecords { get; set; }
    }
}
