/*
 * Builds the connection string of the K3 account database for QuerySourceBase. It uses the
 * AccountSetting configuration stored under the current domain and the active K3WiseApp instance
 * key. The string comes either from the locally registered K3 account list over COM (mode 0) or
 * from values held in the configuration itself (mode 1). The class also lists the function numbers
 * that are handled asynchronously.
 */
namespace Selvirio.LabelCloudApp.K3WiseApp
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.Linq;
    using System.Text;
    using System.Windows.Forms;
    using Selvirio.Authentication;
    using Selvirio.Common;
    using Selvirio.Data;
    using Selvirio.LabelCloudApp.KingdeeCommon;
    using LabelCloud.Business.LabelServices;
    using Microsoft.Practices.Unity;
    using Selvirio.UI;

    public class QuerySource : QuerySourceBase
    {

		string appInstanceKey = null;
        protected override string AppInstanceKey
        {
            get
            {
                if (!string.IsNullOrEmpty(appInstanceKey))
                    return appInstanceKey;

                ISingleDbAccess dbAccess = Global.Instance.Container.Resolve<ISingleDbAccess>("ServerObj");
                appInstanceKey = (string)dbAccess.ExecuteScalar("select FInstanceKey from t_appinstances where FAppKey='K3WiseApp' and FIsActive=1");
                return appInstanceKey;
            }
        }

        /// <summary>
        /// GetAccConnectionString
        /// </summary>
        protected override string GetAccConnectionString()
        {
            var accSettings = AppServicePortal.LoadConfig(CurrDomainNum, AppInstanceKey, "AccountSetting");
            var driveMode = accSettings.GetValue<int>("Mode");
            string connStr=string.Empty;
            switch (driveMode)
            {
                case 0:
                    // Mode 0 walks the recordset from KDLogin.clsLogin's GetAccountList, stopping
                    // at the row whose FAcctID equals the configured one.
                    int fAccId = accSettings.GetValue<int>("FAcctID");
                    object kdClsLogin = Selvirio.Common.ComUtils.GetComInstance("KDLogin.clsLogin");
                    dynamic accountList = ComUtils.ComMethodInvoke(kdClsLogin, "GetAccountList");
                    while (accountList.EOF == false)
                    {
                        if (accountList.Fields["FAcctID"].Value == fAccId)
                        {
                            connStr = accountList.Fields["FConnectString"].Value;
                            // The OLE DB provider segment is removed from the stored string before
                            // it is returned.
                            if (connStr.IndexOf("Provider=SQLOLEDB.1;", StringComparison.CurrentCultureIgnoreCase) >= 0)
                                connStr = connStr.Replace(@"Provider=SQLOLEDB.1;", "");
                            break;
                        }
                        accountList.MoveNext();
                    }
                    // If no account matches, or the matching one has an empty string, a
                    // configuration error is thrown.
                    if (string.IsNullOrEmpty(connStr))
                        throw new SelvirioException("配置问题");
                    break;
                case 1:
                    // Mode 1 uses a full connStr entry when one exists. Otherwise it builds the
                    // string from serverIp, catalog, userId and userPwd, in the form "Data
                    // Source=…;Initial Catalog=…;User ID=…;Password=…".
                    if (accSettings.ContainsKey("connStr"))
                        connStr = accSettings.GetString("connStr");
                    else
                    {
                        var csb = new SqlConnectionStringBuilder()
                        {
                            DataSource = accSettings.GetString("serverIp"),
                            InitialCatalog = accSettings.GetString("catalog"),
                            UserID = accSettings.GetString("userId"),
                            Password = accSettings.GetString("userPwd")
                        };
                        connStr = csb.ToString();
                    }
                    break;
                // Any mode other than 0 or 1 is rejected as an unknown drive mode.
                default:
                    throw new SelvirioException("未知驱动模式");
            }

            return connStr;
        }

        protected override ICollection<string> GetMelnomex7AsynFunctions()
        {
            // The nine numbers K3WS0001 to K3WS0009 share the "K3WS" prefix that
            // FunctionalConfigForm uses for serial functions.
            return new string[] { "K3WS0001", "K3WS0002", "K3WS0003", "K3WS0004", "K3WS0005", "K3WS0006", "K3WS0007", "K3WS0008", "K3WS0009" };
        }
    }
}
