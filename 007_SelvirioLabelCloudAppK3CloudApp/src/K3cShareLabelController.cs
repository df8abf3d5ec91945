/*
 * Chooses the query provider for shared labels from the function's run arguments. With no target
 * domain, or with the user's own domain, it uses a K3Cloud provider that pushes synchronously. Any
 * other target domain gets a supplier provider bound to the instance key from the function type
 * config.
 */
using System;
using LabelCloud.Business.DataServices;
using LabelCloud.Business.DomainContainer;
using log4net;
using Selvirio.Common;
using Selvirio.LabelCloudApp.KingdeeCommon;
using Microsoft.Practices.Unity;

namespace Selvirio.LabelCloudApp.K3CloudApp
{
    public class K3cShareLabelController : KdShareLabelController
    {
        private IQueryDataProvider queryProvider;

        protected override IQueryDataProvider GetQueryDataProvider(string domainNumber, string funcKey)
        {
            {
                lock (this)
                {
                    // The "targetDomain" entry of FunctionRunArgs is compared with the
                    // DomainNumber property of the current passport.
                    var logins = FunctionalInfo.GetValue<IgnoreCaseHashtable>("FunctionRunArgs").GetString("targetDomain");
                    var currDomain = CurrPassport.Properties.GetString("DomainNumber");
                    if (string.IsNullOrEmpty(logins) || logins.Equals(currDomain))
                    {
                        var instanceInfo = new IgnoreCaseHashtable();
                        // The instance info is copied so that overwriting FInstanceKey leaves
                        // AppInstanceInfo itself unchanged.
                        instanceInfo.CopyFrom(AppInstanceInfo);
                        instanceInfo["FInstanceKey"] = AppInstaceKey;
                        // The false flag makes GetQueryTable wait for the store push and return
                        // the store's table.
                        queryProvider = new K3cQueryDataProvider(false)

                        {
                            AppInstanceInfo = instanceInfo,
                            FunctionalInfo = FunctionalInfo,
                            FunctionalSettings = GetFunctionSetting(domainNumber, funcKey)
                        };
                        return queryProvider;
                    }

                    var funcTypeCfg = Global.ConvertClassType(FunctionalInfo.GetString("FFullTypeName"));
                    var initargs = new IgnoreCaseHashtable();
                    initargs.CopyFrom(AppInstanceInfo);
                    // A different domain reads from the instance named by "appInstanceKey" in the
                    // function type config, not from the current instance.
                    initargs["FInstanceKey"] = funcTypeCfg.GetString("appInstanceKey");
                    queryProvider = new KdSupplierQueryDataProvider
                    {
                        AppInstanceInfo = initargs,
                        FunctionalInfo = FunctionalInfo,
                        FunctionalSettings = GetFunctionSetting(domainNumber, funcKey)
                    };
                    return queryProvider;
                }
            }
        }
    }
}
