/*
 * Gives QuerySourceBase the K3KisPApp query values: the cached active instance key, the connection
 * string of the configured accounting database, and a fixed list of function numbers. The
 * connection string depends on the Mode stored in the AccountSetting config for the current domain
 * and instance key.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using Selvirio.Common;
using Selvirio.Data;
using Selvirio.LabelCloudApp.KingdeeCommon;
using Microsoft.Practices.Unity;

namespace Selvirio.LabelCloudApp.K3KisPApp
{
    public class QuerySource:QuerySourceBase
    {
        private string appInstanceKey;


        protected override string AppInstanceKey
        {
            get
            {
                if (!string.IsNullOrEmpty(appInstanceKey))
                    return appInstanceKey;
                var dbAccess = Global.Instance.Container.Resolve<ISingleDbAccess>("ServerObj");
                appInstanceKey = (string)dbAccess.ExecuteScalar("select FInstanceKey from t_appinstances where FAppKey='K3KisPApp' and FIsActive=1");
                return appInstanceKey;
            }
        }

        protected override string GetAccConnectionString()
        {
            // Loading the config uses AppInstanceKey, which runs its database lookup on first use.
            var acctSetting = AppServicePortal.LoadConfig(CurrDomainNum,AppInstanceKey, "AccountSetting");
            var mode = acctSetting.GetValue<int>("Mode");
            //根据账套模式确定连接方式
            string res = string.Empty;
            switch (mode)
            {
                case 0:
                    // Mode 0 looks up the account by FAcctID in the list returned by the
                    // KDLogin.clsLogin COM object, walking it as a recordset with EOF and MoveNext
                    // until the first match.
                    var acctId = acctSetting.GetValue<int>("FAcctID");
                    dynamic accList = ComUtils.ComMethodInvoke(ComUtils.GetComInstance("KDLogin.clsLogin"),
                        "GetAccountList");
                    while (accList.EOF == false)
                    {
                        if (accList.Fields["FAcctID"].Value == acctId)
                        {
                            res = accList.Fields["FConnectString"].Value;
                            // The OLE DB provider clause is removed so that the rest reads as a
                            // SqlClient connection string, which does not accept a Provider
                            // keyword.
                            if (res.IndexOf("Provider=SQLOLEDB.1;", StringComparison.CurrentCultureIgnoreCase) >= 0)
                            {
                                res = res.Replace("Provider=SQLOLEDB.1;", "");
                            }
                            break;
                        }
                        accList.MoveNext();
                    }
                    // If no account matched, or the matched one had an empty string, a
                    // SelvirioException is thrown.
                    if (string.IsNullOrEmpty(res))
                        throw new SelvirioException("配置问题");
                    break;
                case 1:
                    // Mode 1 uses a stored connStr when there is one; otherwise serverIp "dbsrv",
                    // catalog "acct" and userId "sa" build "Data Source=dbsrv;Initial
                    // Catalog=acct;User ID=sa;Password=..." through the builder.
                    if (acctSetting.ContainsKey("connStr"))
                        res = acctSetting.GetString("connStr");
                    else
                    {
                        SqlConnectionStringBuilder sb=new SqlConnectionStringBuilder();
                        sb.DataSource = acctSetting.GetString("serverIp");
                        sb.InitialCatalog = acctSetting.GetString("catalog");
                        sb.UserID = acctSetting.GetString("userId");
                        sb.Password=acctSetting.GetString("userPwd");
                        res = sb.ToString();
                    }
                    break;
                // Any other mode value throws.
                default:
                    throw new SelvirioException("未知驱动模式");
            }
            return res;
        }

        protected override ICollection<string> GetMelnomex7AsynFunctions()
        {
           // Each call returns a new nine-element array holding the codes K3PS0001 to K3PS0009.
           return new string[]
           {
               "K3PS0001","K3PS0002","K3PS0003","K3PS0004","K3PS0005","K3PS0006","K3PS0007","K3PS0008","K3PS0009"
           };
        }
    }
}
