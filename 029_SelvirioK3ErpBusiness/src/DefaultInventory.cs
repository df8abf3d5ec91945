// Written for the build from its caller (028 DownLoadForm, through the client proxy Proxy.Inventory; 033 offers it):
// the fixed-asset stock-count plans of an ERP account, kept in the account's own database (023 ErpAccount.sqlite.sql)
// in the tables the inventory client copies them into: T_FaInventory (a plan, FStatus 0 while its count is not done),
// its asset entries T_FaInventoryEntry, their department splits T_FaInventoryEntryAlterDept and the master data
// T_FaMasterData (FInterID the plan's FRowID throughout). It only reads.
using System;
using System.Collections.Generic;
using Furious.Common;
using Furious.Data;

namespace Selvirio.K3ErpBusiness
{
    public class DefaultInventory : BusinessBase, IInventory
    {
        public IList<IgnoreCaseHashtable> GetInvalidInventoryPlan(string accountNumber)
        {
            ISingleDbAccess dbInstance = this.GetInstanceAccess(accountNumber);
            return dbInstance.ExecuteDbRecords(
                "SELECT FRowID, FBillNo, FWorkBookName, FCreateTime FROM T_FaInventory WHERE FStatus = @FStatus ORDER BY FBillNo",
                new IgnoreCaseHashtable { { "@FStatus", 0 } });
        }

        public IList<InventoryInfo> DownloadInventorys(string accountNumber, Guid[] inventoryIds)
        {
            ISingleDbAccess dbInstance = this.GetInstanceAccess(accountNumber);
            var inventoryInfos = new List<InventoryInfo>();
            foreach (Guid inventoryId in inventoryIds)
            {
                var param = new IgnoreCaseHashtable { { "@FInterID", inventoryId } };
                inventoryInfos.Add(new InventoryInfo
                {
                    InterRecord = dbInstance.ExecuteDbRecord(
                        "SELECT FRowID, FBillNo, FWorkBookName, FCreateUserName, FCreateTime FROM T_FaInventory WHERE FRowID = @FInterID", param),
                    MasterDataRecords = new List<IgnoreCaseHashtable>(dbInstance.ExecuteDbRecords(
                        "SELECT FRowID, FInterID, FType, FItemID, FItemName, FItemNumber FROM T_FaMasterData WHERE FInterID = @FInterID", param)),
                    EntryRecords = new List<IgnoreCaseHashtable>(dbInstance.ExecuteDbRecords(
                        "SELECT FRowID, FInterID, FAssetNumber, FAssetName, FLocationID, FGroupID, FAlterID, FUnit, FNum FROM T_FaInventoryEntry WHERE FInterID = @FInterID", param)),
                    DeptRecords = new List<IgnoreCaseHashtable>(dbInstance.ExecuteDbRecords(
                        "SELECT FRowID, FInterID, FEntryID, FAlterID, FDeptID, FRate FROM T_FaInventoryEntryAlterDept WHERE FInterID = @FInterID", param))
                });
            }
            return inventoryInfos;
        }
    }
}
