// Written for the build from its callers (the desktop client's toolbar screens 在线用户 and 条形码导入, 030
// LoginState): IOnlineUserInfo had no implementation. The application server (033 Core.config) serves it.
using System;
using System.Collections.Generic;
using System.Data;
using Furious.Authentication;
using Furious.Common;
using Furious.Data;
using Microsoft.Practices.Unity;

namespace Selvirio.Business.ServerLoginState
{
    /// <summary>
    /// The sessions the server's ISessionManager holds, and the barcode import of a sheet into an ERP account's
    /// T_MELNOMEX_BARCODE (items and units by their numbers in t_ICItem and t_MeasureUnit).
    /// </summary>
    public class OnlineUserInfo : IOnlineUserInfo
    {
        private readonly IUnityContainer container;

        public OnlineUserInfo(IUnityContainer container)
        {
            this.container = container;
        }

        /// <summary>One row per signed-in passport: user, account, sign-in and last access times.</summary>
        [SessionInspect]
        public DataTable GetOnlineUsers()
        {
            var table = new DataTable("OnlineUsers");
            table.Columns.Add("FUserName", typeof(string));
            table.Columns.Add("FAccountNumber", typeof(string));
            table.Columns.Add("FAccountName", typeof(string));
            table.Columns.Add("FLoginTime", typeof(DateTime));
            table.Columns.Add("FLastAccessTime", typeof(DateTime));
            foreach (Passport passport in container.Resolve<ISessionManager>().GetAllPassport().Values)
            {
                var authInfo = passport.AuthInfo as SelvirioAuthInfo;
                var devAuthInfo = passport.AuthInfo as DevAuthInfo;
                table.Rows.Add(authInfo != null ? authInfo.UserId : devAuthInfo != null ? devAuthInfo.UserName : null,
                    authInfo != null ? authInfo.ErpAccountNumber : null, authInfo != null ? authInfo.ErpAccountName : null,
                    passport.Session.CreateTime, passport.Session.LastAccessTime);
            }
            return table;
        }

        /// <summary>
        /// Adds each row (columns FBarcode, FItemNumber and any of FUnitNumber, FAuxQty, FBatchNo, FKFDate, FKFPeriod) as a
        /// barcode of the account. Returns the rows with FRowID (the new barcode) or FError (why it was refused).
        /// </summary>
        [SessionInspect]
        public DataTable ImportXlsData(DataTable table, string accNumber, string loginName)
        {
            ISingleDbAccess account = AccountDb(accNumber);
            DataTable result = table.Copy();
            result.Columns.Add("FRowID", typeof(string));
            result.Columns.Add("FError", typeof(string));
            foreach (DataRow row in result.Rows)
            {
                object itemId = account.ExecuteScalar("Select FItemID From t_ICItem Where FNumber = @Number",
                    new IgnoreCaseHashtable { { "@Number", row["FItemNumber"] } });
                object unitId = account.ExecuteScalar("Select FMeasureUnitID From t_MeasureUnit Where FNumber = @Number",
                    new IgnoreCaseHashtable { { "@Number", Value(row, "FUnitNumber") } });
                if (itemId == null || itemId == DBNull.Value)
                    row["FError"] = string.Format("物料代码 {0} 不存在", row["FItemNumber"]);
                else if (Convert.ToInt32(account.ExecuteScalar("Select Count(*) From T_MELNOMEX_BARCODE Where FBarcode = @Barcode",
                    new IgnoreCaseHashtable { { "@Barcode", row["FBarcode"] } })) > 0)
                    row["FError"] = string.Format("条形码 {0} 已存在", row["FBarcode"]);
                if (row["FError"] != DBNull.Value)
                    continue;
                Guid rowId = Guid.NewGuid();
                account.ExecuteNonQuery(@"Insert Into T_MELNOMEX_BARCODE (FRowID, FBarcode, FItemID, FUnitID, FAuxQty, FBatchNo, FKFDate, FKFPeriod)
Values (@FRowID, @FBarcode, @FItemID, @FUnitID, @FAuxQty, @FBatchNo, @FKFDate, @FKFPeriod)", new IgnoreCaseHashtable
                {
                    { "@FRowID", rowId }, { "@FBarcode", row["FBarcode"] }, { "@FItemID", itemId }, { "@FUnitID", unitId ?? DBNull.Value },
                    { "@FAuxQty", Value(row, "FAuxQty") }, { "@FBatchNo", Value(row, "FBatchNo") }, { "@FKFDate", Value(row, "FKFDate") },
                    { "@FKFPeriod", Value(row, "FKFPeriod") }
                });
                row["FRowID"] = rowId.ToString();
            }
            return result;
        }

        /// <summary>The account's database, as IMiddleAdapter registers it under the account number.</summary>
        private ISingleDbAccess AccountDb(string accNumber)
        {
            container.Resolve<IMiddleAdapter>().InitializeAccountDbAccess(accNumber);
            return container.Resolve<ISingleDbAccess>(accNumber);
        }

        private static object Value(DataRow row, string column)
        {
            return row.Table.Columns.Contains(column) && !string.IsNullOrEmpty(row[column].ToString()) ? row[column] : DBNull.Value;
        }

        /// <summary>No screen hands the server statements of its own to run.</summary>
        public Dictionary<int, string> ExecImportData(Dictionary<int, string> sqls, string accNumber)
        {
            throw new NotSupportedException("ExecImportData");
        }

        /// <summary>Removes the barcodes an import added (the history's values are their FRowIDs).</summary>
        [SessionInspect]
        public string CancelImportData(Dictionary<int, string> historyList, string accNumber)
        {
            ISingleDbAccess account = AccountDb(accNumber);
            foreach (string rowId in historyList.Values)
                account.ExecuteNonQuery("Delete From T_MELNOMEX_BARCODE Where FRowID = @FRowID", new IgnoreCaseHashtable { { "@FRowID", new Guid(rowId) } });
            return string.Format("已撤销 {0} 个条形码", historyList.Count);
        }
    }
}
