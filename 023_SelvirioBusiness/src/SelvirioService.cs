/*
 * Builds the tree of functions a user may open for one client type, reads report settings, and
 * prepares an ERP account's database. GetFunctionalsByUser reads every node and the user's
 * permission rows and removes rows the license does not list. It then builds groups and functions
 * recursively from the two tables and lets each function's load adapter keep, drop or replace it.
 * Load adapters are created once per FFuncType id and cached. Database and helper objects are
 * resolved from the global container adapter on every access rather than being held.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.IO;
using Furious;
using Furious.Data;
using Furious.Common;
using Furious.Authentication;
using Furious.Authorize;
using Selvirio.Business.ReportService;
using System.Windows.Forms;

namespace Selvirio.Business
{
    public class SelvirioService : ISelvirioService
    {
        /// <summary>
        /// Cache of load adapters keyed by the FFuncType id in each function's properties;
        /// BuildAdapter fills it and nothing clears it.
        /// </summary>
        private readonly Dictionary<Guid, ILoadAdapter> adapters = new Dictionary<Guid, ILoadAdapter>();

        protected IContainerAdapter ContainerAdapter
        {
            get
            {
                return Global.Instance.ContainerAdapter;
            }
        }

        protected ISingleDbAccess DbSelvirio
        {
            get
            {
                return this.ContainerAdapter.Resolve<ISingleDbAccess>();
            }
        }

        public ISmartDbAccess SmartDbAccess
        {
            get
            {
                return this.ContainerAdapter.Resolve<ISmartDbAccess>();
            }
        }

        public IHelper CommHelper
        {
            get
            {
                return this.ContainerAdapter.Resolve<IHelper>();
            }
        }

        /// <summary>
        /// 负责创建载入插件
        /// </summary>
        private ILoadAdapter BuildAdapter(FunctionalInfo info)
        {
            ISingleDbAccess dbAccess = Global.Instance.ContainerAdapter.Resolve<ISingleDbAccess>();
            // The function's FFuncType property must hold a boxed Guid, or the cast throws.
            Guid adapterID = (Guid)info.Properties["FFuncType"];
            if (!adapters.ContainsKey(adapterID))
            {
                lock (this)
                {
                    // Checked again inside the lock so that two callers racing on the same id do
                    // not both add it, which would make Dictionary.Add throw.
                    if (!adapters.ContainsKey(adapterID))
                    {
                        //解析类型
                        IgnoreCaseHashtable table = dbAccess.ExecuteDbRecord(@"Select * From T_LoadAdapter Where FRowID = @FRowID",
                            new IgnoreCaseHashtable { { "@FRowID", adapterID } });

                        if (table == null)
                        {
                            throw new FuriousException("Invalid LoadAdapter id:'{0}'", adapterID);
                        }

                        // FFullTypeName must be assembly-qualified unless the type is in the
                        // calling assembly or mscorlib; passing true makes an unknown name throw.
                        Type t = Type.GetType(table["FFullTypeName"].ToString(), true);

                        if (t != null)
                        {
                            // Needs a public parameterless constructor, and the instance is reused
                            // for every later function with this id.
                            object instance = Activator.CreateInstance(t);
                            adapters.Add(adapterID, instance as ILoadAdapter);
                        }
                    }
                }
            }

            return adapters[adapterID];
        }

        /// <summary>
        /// 创建功能列表
        /// </summary>
        private List<FunctionalInfo> CreateFunctionals(Guid parentGroupId, DataTable itemTable)
        {
            List<FunctionalInfo> childItems = new List<FunctionalInfo>();
            // itemTable can hold several rows for the same function (FRowID), as the duplicate
            // check below shows; the rows under this node are taken in FOrder order.
            DataRow[] childItemRows = itemTable.Select(string.Format("FNodeID='{0}'", parentGroupId), "FOrder");

            foreach (DataRow itemRow in childItemRows)
            {
                // Once a function has been added, its later rows are skipped, so each function
                // appears at most once per node.
                if (childItems.Any(f => f.Id == (Guid)itemRow["FRowID"]))
                {
                    continue;
                }

                // A function is listed only if one of its rows has permission key CanOpen with
                // FCanUse = 1; otherwise it is left out along with all its permissions.
                DataRow[] importRows = itemTable.Select(string.Format("FRowID = '{0}' And FPermissionKey = 'CanOpen' And FCanUse = 1", itemRow["FRowID"]));

            
                if (importRows.Length > 0)
                {
                    FunctionalInfo itemInfo = new FunctionalInfo();

                    itemInfo.Properties.CopyFrom(CommHelper.GetHashtableByRow(itemRow));
                    itemInfo.Id = (Guid)itemRow["FRowID"];
                    itemInfo.Key = itemRow["FKey"].ToString();
                    itemInfo.GlyphData = itemRow["FImage"].Equals(DBNull.Value) ? null : (byte[])itemRow["FImage"];

                    // Every FType = 1 row of the function becomes a permission flag. For example,
                    // rows (CanOpen, 1) and (CanEdit, 0) give CanOpen = true and CanEdit = false.
                    DataRow[] permissionRows = itemTable.Select(string.Format("FRowID = '{0}' And FType = 1", itemRow["FRowID"]));

                    foreach (DataRow permissionRow in permissionRows)
                    {
                        itemInfo.Permissions.Add(permissionRow["FPermissionKey"].ToString(), (bool)permissionRow["FCanUse"]);
                    }

                    childItems.Add(itemInfo);
                }
            }

            return childItems;
        }

        /// <summary>
        /// 创建子分类
        /// </summary>
        private FuncationalGroupInfo CreateChildGroup(DataRow childRow, DataTable groupTable, DataTable itemTable)
        {
            Guid groupId = (Guid)childRow["FRowID"];
            FuncationalGroupInfo childGroup = new FuncationalGroupInfo { GroupID = groupId, GlyphData = childRow["FImage"].Equals(DBNull.Value) ? null : (byte[])childRow["FImage"] };

            childGroup.Properties.CopyFrom(CommHelper.GetHashtableByRow(childRow));

            List<FunctionalInfo> functionals = CreateFunctionals(groupId,itemTable);

            if (functionals != null && functionals.Count > 0)
            {
                foreach (FunctionalInfo itemInfo in functionals)
                {
                    childGroup.ChildFunctionals.Add(itemInfo);
                }
            }

            // Child groups are found by FParentID and built recursively in FOrder order, so the
            // tree follows the node table's nesting to any depth.
            DataRow[] childGroupRows = groupTable.Select(string.Format("FParentID='{0}'", groupId), "FOrder");

            foreach (DataRow childGroupRow in childGroupRows)
            {
                FuncationalGroupInfo subChildGroup = CreateChildGroup(childGroupRow, groupTable, itemTable);

                if (subChildGroup != null)
                {
                    childGroup.ChildGroups.Add(subChildGroup);
                }
            }


            // A group with no visible functions and no non-empty subgroups returns null and its
            // parent skips it, so branches the user cannot open at all disappear.
            if (childGroup.ChildGroups.Count > 0 || childGroup.ChildFunctionals.Count > 0)
            {
                return childGroup;
            }

            return null;
        }

        /// <summary>
        /// 筛选客户端类型
        /// </summary>
        private DataRow[] TableSelect(DataTable groupTable, int filterType)
        {
            List<DataRow> resultRows = new List<DataRow>();

            foreach (DataRow row in groupTable.Rows)
            {
                if (row["FType"] != DBNull.Value)
                {
                    int type = (int)row["FType"];
                    // A root has no parent, and every bit of its FType must lie inside filterType.
                    // With filterType 3, types 1, 2 and 3 pass, type 4 fails (4 & 3 = 0), and type
                    // 0 always passes. Rows with a null FType are skipped, and FType must unbox as
                    // an int.
                    if (row["FParentID"] == DBNull.Value && (type & filterType) == type)
                    {
                        resultRows.Add(row);
                    }
                }
            }

            return resultRows.ToArray();
        }

        /// <summary>
        /// 创建功能列表
        /// </summary>
        /// <returns>成功创建，返回创建完成的功能列表，失败返回null</returns>
        private FuncationalGroupInfo CreateFunctionalGroup(ClientType clientType, DataTable groupTable, DataTable itemTable)
        {
            DataRow[] rootRows = TableSelect(groupTable, (int)clientType);

            if (rootRows.Length <= 0)
            {
                return null;
            }

            // Only the first matching root is used; further roots for the same client type are
            // ignored.
            Guid groupId = (Guid)rootRows[0]["FRowId"];
   
            // Unlike child groups, the root is returned even when it ends up empty, and it gets no
            // glyph.
            FuncationalGroupInfo rootGroup = new FuncationalGroupInfo { GroupID = groupId };
            rootGroup.Properties.CopyFrom(CommHelper.GetHashtableByRow(rootRows[0]));

            List<FunctionalInfo> childItems = CreateFunctionals(groupId, itemTable);
            if (childItems != null && childItems.Count > 0)
            {
                foreach (FunctionalInfo itemInfo in childItems)
                {
                    rootGroup.ChildFunctionals.Add(itemInfo);
                }
            }

            DataRow[] childGroupRows = groupTable.Select(string.Format("FParentID='{0}'", groupId), "FOrder");

            foreach (DataRow childGroupRow in childGroupRows)
            {
                FuncationalGroupInfo childGroup = CreateChildGroup(childGroupRow, groupTable, itemTable);

                if (childGroup != null)
                {
                    rootGroup.ChildGroups.Add(childGroup);
                }
            }

            return rootGroup;
        }

        /// <summary>
        /// 重新构建
        /// </summary>
        private object ReBuildFunctionalInfo(SelvirioAuthInfo authInfo, FunctionalInfo functionalInfo)
        {
           // Every function in the tree reaches this call, so each one needs an FFuncType with a
           // T_LoadAdapter row, or BuildAdapter throws.
           ILoadAdapter adapter = this.BuildAdapter(functionalInfo);

           if (!adapter.HasExtendFunctional)
           {
               return functionalInfo;
           }

           // The caller interprets the result: null drops the function, and a FuncationalGroupInfo
           // turns it into a group.
           return adapter.GetExtendFunctionals(authInfo, functionalInfo);
        }

        /// <summary>
        /// 重新构建功能组
        /// </summary>
        private void ReBuildFunctionalGroupInfo(SelvirioAuthInfo authInfo,FuncationalGroupInfo groupInfo)
        {
            List<FuncationalGroupInfo> errorGroups = new List<FuncationalGroupInfo>();

            if (groupInfo == null)
            {
                return;
            }

            // Child groups are rebuilt first, then any left with no groups and no functions are
            // removed. Removals are collected and applied after the loop so the collection is not
            // changed while it is being enumerated.
            foreach (FuncationalGroupInfo childGroup in groupInfo.ChildGroups)
            {
                ReBuildFunctionalGroupInfo(authInfo,childGroup);

                if (childGroup.ChildGroups.Count <= 0 && childGroup.ChildFunctionals.Count <= 0)
                {
                    errorGroups.Add(childGroup);
                }
            }

            foreach (FuncationalGroupInfo errorGroup in errorGroups)
            {
                groupInfo.ChildGroups.Remove(errorGroup);
            }


            List<FunctionalInfo> errorFunctionals = new List<FunctionalInfo>();

            foreach (FunctionalInfo functionalInfo in groupInfo.ChildFunctionals)
            {
                object extInfo = ReBuildFunctionalInfo(authInfo,functionalInfo);

                if (extInfo == null)
                {
                    errorFunctionals.Add(functionalInfo);
                }

                // A returned group takes the function's place: the function is removed and the
                // group is appended to ChildGroups. Groups added here come after the pruning pass,
                // so they are neither rebuilt nor removed when empty. Any other non-null result
                // leaves the function as it was.
                if (extInfo is FuncationalGroupInfo)
                {
                    errorFunctionals.Add(functionalInfo);
                    groupInfo.ChildGroups.Add((FuncationalGroupInfo)extInfo);
                }
            }

            foreach (FunctionalInfo functionalInfo in errorFunctionals)
            {
                groupInfo.ChildFunctionals.Remove(functionalInfo);
            }
        }
        #region ISelvirioService 成员

        public FuncationalGroupInfo GetFunctionalsByUser(SelvirioAuthInfo authInfo, ClientType clientType)
        {
            // BeginTransaction needs an open connection, so CreateConnection must return one that
            // is open. Both queries share a read-uncommitted transaction that is only read from
            // and is disposed without a commit.
            using (System.Data.Common.DbConnection conn = DbSelvirio.CreateConnection())
            {
                using (System.Data.Common.DbTransaction trans = conn.BeginTransaction(IsolationLevel.ReadUncommitted))
                {

                    DataTable groupTable = DbSelvirio.ExecuteTable(trans, @"Select t1.*,t2.FImage From T_FunctionalNode t1
                                                                        Left Join T_ImageResource t2 On t2.FRowID = t1.FImageID Order by FOrder");

                    // The column names used later (FRowID, FNodeID, FOrder, FKey, FImage, FType,
                    // FPermissionKey, FCanUse) must be produced by this permission query.
                    DataTable itemTable = DbSelvirio.ExecuteTable(trans, Properties.SqlResources.GetFunctionalPermission,
                        new IgnoreCaseHashtable{{"@UserName",authInfo.UserId},{"@AcctNumber",authInfo.ErpAccountNumber}});

                    //移除未授权的模块功能
                    CheckModelLicense(itemTable);

                    // Null when no root node matches the client type; ReBuildFunctionalGroupInfo
                    // then returns at once, and null reaches the caller.
                    FuncationalGroupInfo rootGroup = CreateFunctionalGroup(clientType, groupTable, itemTable);

                    ReBuildFunctionalGroupInfo(authInfo,rootGroup);
            
                    return rootGroup;
                }
            }
        }

        private void CheckModelLicense(DataTable funcSource)
        {
            ISessionManager sessionManager = Global.Instance.ContainerAdapter.Resolve<ISessionManager>();

            License license = sessionManager.GetLicenseInfo();

            // 如果许可中未包含功能，直接返回原结果集
            if (!license.Groups.ContainsKey(LicenseType.Function))
            {
                return;
            }
            // Walks the default view backwards, because a deleted row drops out of the view and
            // would shift the indexes of rows not yet visited.
            for (int i = funcSource.DefaultView.Count - 1; i >= 0; i--)
            {
                // The flag is set when the row's FRowID matches a licensed function id, and rows
                // left without a match are deleted. For example, license values {A, B} keep the
                // rows for A and B and delete a row for C. Each item value must parse as a Guid.
                bool needDelete = false;
                foreach (LicenseItem item in license.Groups[LicenseType.Function].Items)
                {
                    if ((Guid)funcSource.DefaultView[i]["FRowID"] == new Guid(item.Value))
                    {
                        needDelete = true;
                        break;
                    }
                }

                if (!needDelete)
                {
                    funcSource.DefaultView[i].Delete();
                }
            }
            // Makes the deletions final, so the removed rows are gone from the table before the
            // tree is built from it.
            funcSource.AcceptChanges();

        }

    

        /// <summary>
        /// 报表设置: T_Report行及其T_Report_Column, T_Report_Params行; 报表不存在时返回null
        /// </summary>
        public ReportSetting GetReportSetting(Guid reportId)
        {
            IgnoreCaseHashtable argus = new IgnoreCaseHashtable { { "@FReportID", reportId } };
            IgnoreCaseHashtable report = DbSelvirio.ExecuteDbRecord("Select * From T_Report Where FRowID = @FReportID", argus);
            if (report == null)
            {
                return null;
            }
            ReportSetting setting = new ReportSetting { Id = reportId };
            setting.Properties.CopyFrom(report);
            // Columns and parameters are added as raw records, in whatever order the queries
            // return them.
            setting.Columns.AddRange(DbSelvirio.ExecuteDbRecords("Select * From T_Report_Column Where FReportID = @FReportID", argus));
            setting.Params.AddRange(DbSelvirio.ExecuteDbRecords("Select * From T_Report_Params Where FReportID = @FReportID", argus));
            return setting;
        }

        #endregion



        private string ReadStringFromFile(string fileName)
        {
            using (FileStream stream = new FileStream(fileName,FileMode.Open,FileAccess.Read))
            {
                // Reads the whole file as one UTF-8 string, which the caller sends to the database
                // as a single command.
                using (StreamReader sr = new StreamReader(stream, Encoding.UTF8))
                {
                    return sr.ReadToEnd();
                }
            }
        }

        /// <summary>
        /// Prepares an account's database. The init script runs only when the T_MELNOMEX_Barcode table
        /// is missing; the update script runs every time, so it must be safe to run again.
        /// </summary>
        public void InitialiationAccountDataBase(string accountNumber)
        {
            IgnoreCaseHashtable argus = new IgnoreCaseHashtable();
            argus["@FNumber"] = accountNumber;
            // The account must first exist in T_ErpInstance in the system database.
            IgnoreCaseHashtable account = DbSelvirio.ExecuteDbRecord(@"select * from T_ErpInstance Where FNumber = @FNumber",
                argus);

            if (account == null || account.Count <= 0)
            {
                throw new FuriousException("Invalid ERP AccountNumber '{0}'", accountNumber);
            }

            String initPath = System.IO.Path.Combine(Global.CurrentDirectory, @"SQL_ERP_Initialiation.sql");

            string updatePath = System.IO.Path.Combine(Global.CurrentDirectory, @"SQL_ERP_Update.sql");

            // Both script files are checked before any database work, so a missing file stops the
            // call with no changes made.
            if (!System.IO.File.Exists(initPath))
            {
                throw new FuriousException("速飞应用服务器程序所在目录[{0}]下找不到账套初始化脚本，请联系客服。", Global.CurrentDirectory);
            }

            if (!System.IO.File.Exists(updatePath))
            {
                throw new FuriousException("速飞应用服务器程序所在目录[{0}]下找不到账套初始化脚本，请联系客服。", Global.CurrentDirectory);
            }

            IMiddleAdapter adapter = ContainerAdapter.Resolve<IMiddleAdapter>();

            // Registers the account's named ISingleDbAccess, which the next line resolves, so this
            // call must come first.
            adapter.InitializeAccountDbAccess(accountNumber);

            ISingleDbAccess dbAccess = ContainerAdapter.Resolve<ISingleDbAccess>(accountNumber);
            
            // Looks for a user table (xtype 'U') named T_MELNOMEX_Barcode in the account's
            // database; the result is stored back into the account variable.
            account = dbAccess.ExecuteDbRecord( "Select * from sysobjects where name='T_MELNOMEX_Barcode' And xtype ='U'");
            
            if (account == null || account.Count <= 0)
            {
                 dbAccess.ExecuteNonQuery( ReadStringFromFile(initPath));
            }

            dbAccess.ExecuteNonQuery( ReadStringFromFile(updatePath));

        }

    } //end class
}
