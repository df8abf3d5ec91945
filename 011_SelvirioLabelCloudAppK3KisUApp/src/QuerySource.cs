/*
 * Gives the query source the connection string for the accounting database and the list of
 * function numbers it treats as asynchronous. The connection string is taken from the
 * AccountSetting config for the current domain and the active instance key. Mode 0 looks up the
 * account through a COM login object, and mode 1 uses a stored string or builds a SQL Server
 * string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Selvirio.Common;
using Selvirio.Data;
using Microsoft.Practices.Unity;
using Selvirio.Authentication;
using LabelCloud.Business.LabelServices;
using System.Data.SqlClient;
using Selvirio.LabelCloudApp.KingdeeCommon;

namespace Selvirio.LabelCloudApp.K3KisUApp
{
    public class QuerySource : QuerySourceBase
    {
        private string appInstanceKey;
        protected override string AppInstanceKey
        {
            get
            {
                if (!string.IsNullOrEmpty(appInstanceKey)) {
                    return appInstanceKey;
                }
                ISingleDbAccess svrProvider = Global.Instance.Container.Resolve<ISingleDbAccess>("ServerObj");
                // Loaded on first use and cached, as in the other module classes.
                appInstanceKey = (string)svrProvider.ExecuteScalar("select FInstanceKey from t_appinstances where FAppKey='K3KisUApp' and FIsActive=1");
                return appInstanceKey;
            }
        }

        protected override string GetAccConnectionString()
        {
            IgnoreCaseHashtable accountSetting = AppServicePortal.LoadConfig(CurrDomainNum, AppInstanceKey, "AccountSetting");
            // Mode chooses where the string comes from: 0 for the COM account list, 1 for stored
            // settings; any other value throws.
            int mode = accountSetting.GetValue<int>("Mode");

            string connectionString = string.Empty;


            switch (mode) {
                case 0:
                    int acctId = accountSetting.GetValue<int>("FAcctID");

                    // Walks the recordset returned by GetAccountList until EOF and stops at the
                    // first row whose FAcctID equals the configured id.
                    object k3Login = ComUtils.GetComInstance("KDLogin.clsLogin");
                    dynamic accountObject = ComUtils.ComMethodInvoke(k3Login, "GetAccountList");
                    while (accountObject.EOF == false) {
                        if (accountObject.Fields["FAcctID"].Value == acctId) {
                            connectionString = accountObject.Fields["FConnectString"].Value;
                            // Strips the OLE DB provider clause so the string suits SqlClient; for
                            // example, "Provider=SQLOLEDB.1;Data Source=x" becomes "Data
                            // Source=x".
                            if (connectionString.IndexOf("Provider=SQLOLEDB.1;", StringComparison.CurrentCultureIgnoreCase) >= 0) {
                                connectionString = connectionString.Replace("Provider=SQLOLEDB.1;", "");
                            }
                            break;
                        }
                        accountObject.MoveNext();
                    }
                    // No matching account, or an empty connect string, throws instead of returning
                    // an empty string.
                    if (string.IsNullOrEmpty(connectionString)) {
                        throw new SelvirioException("配置问题");
                    }

                    break;
                case 1:
                    // A stored connStr takes precedence. Otherwise, SqlConnectionStringBuilder
                    // assembles the string from serverIp, catalog, userId and userPwd, quoting
                    // values where needed.
                    if (accountSetting.ContainsKey("connStr")) {
                        connectionString = accountSetting.GetString("connStr");
                    }
                    else {
                        connectionString = new SqlConnectionStringBuilder() {
                            DataSource = accountSetting.GetString("serverIp"),
                            InitialCatalog = accountSetting.GetString("catalog"),
                            UserID = accountSetting.GetString("userId"),
                            Password = accountSetting.GetString("userPwd"),
                        }.ToString();
                    }

                    break;
                default:
                    throw new SelvirioException("未知驱动模式");
            }

            return connectionString;
        }

        protected override ICollection<string> GetMelnomex7AsynFunctions()
        {
            // A fixed list of nine numbers, K3US0001 through K3US0009.
            return new string[]{ "K3US0001",
            "K3US0002","K3US0003","K3US0004","K3US0005",
            "K3US0006","K3US0007","K3US0008","K3US0009"};
        }
    }
}
