/*
 * Share label controller that decides between the local instance and another domain's instance by
 * comparing FunctionRunArgs.targetDomain with the passport's DomainNumber. When targetDomain is
 * empty or equal to it, config loading falls back to the base class and queries use
 * KdQueryDataProvider(false). Otherwise the instance key is taken from appInstanceKey in the
 * parsed FFullTypeName settings, and queries use KdSupplierQueryDataProvider.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using Selvirio.Business;
using Selvirio.Common;
using Selvirio.Data;
using Selvirio.UI.Utils;
using LabelCloud.Business;
using LabelCloud.Business.AppPlugs;
using LabelCloud.Business.DataServices;
using LabelCloud.Business.LabelServices;
using Microsoft.Practices.Unity;
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Xml;

namespace Selvirio.LabelCloudApp.KingdeeCommon
{
    /// <summary>
    /// 分享生成器
    /// </summary>
    public class KdShareLabelController : KdMakingLabelController
    {
        protected override XmlDocument GetFunctionConfigDoc(string domainNumber, string funcKey)
        {
            // FunctionRunArgs must be present as a table, which GetFunctionalSetting prepares
            // before creating this controller.
            string targetDomain = this.FunctionalInfo.GetValue<IgnoreCaseHashtable>("FunctionRunArgs")
                .GetString("targetDomain");
            string currDomain = CurrPassport.Properties.GetString("DomainNumber");
            // The comparison is exact and case-sensitive: target "D1" with current "D1" stays
            // local, while "D2" or "d1" takes the cross-domain path.
            if (string.IsNullOrEmpty(targetDomain) || targetDomain.Equals(currDomain))
            {
                return base.GetFunctionConfigDoc(domainNumber, funcKey);
            }
            //以下表示调用的是其他域的应用实例
            IgnoreCaseHashtable raw = Global.ConvertClassType(FunctionalInfo.GetString("FFullTypeName")); //原始创建设置，用来获取原始应用实例
            IAppServicePortal svr = Global.Instance.Container.Resolve<IAppServicePortal>("ServerObj");
            string url = this.FunctionalInfo.GetValueByPath<string>("FunctionRunArgs.configFile");
            // The domainNumber argument is still used here, while the instance key comes from the
            // parsed creation settings.
            byte[] bytes = svr.LoadFileData(domainNumber, raw.GetString("appInstanceKey"), url);
            // A null or empty file is reported as FileNotFoundException.
            if (bytes == null || bytes.Length == 0)
            {
                throw new FileNotFoundException("功能点配置文件丢失");
            }
            XmlDocument doc = new XmlDocument();
            doc.Load(new MemoryStream(bytes));
            return doc;
        }
        /// <summary>
        /// Cached provider; whichever branch runs first fixes the provider for all later calls.
        /// </summary>
        IQueryDataProvider queryProvider;
        protected override IQueryDataProvider GetQueryDataProvider(string domainNumber, string funcKey)
        {
            if (queryProvider != null) return queryProvider;
            lock (this)
            {
                // Same domain test as GetFunctionConfigDoc, so both methods choose the same
                // branch.
                string targetDomain = this.FunctionalInfo.GetValue<IgnoreCaseHashtable>("FunctionRunArgs")
                .GetString("targetDomain");
                string currDomain = CurrPassport.Properties.GetString("DomainNumber");
                if (string.IsNullOrEmpty(targetDomain) || targetDomain.Equals(currDomain))
                {
                    // A copy of AppInstanceInfo gets the key from AppInstaceKey, so the shared
                    // table is left unchanged.
                    IgnoreCaseHashtable apps = new IgnoreCaseHashtable();
                    apps.CopyFrom(AppInstanceInfo);
                    apps["FInstanceKey"] = AppInstaceKey;
                    // Unlike the other controllers, which pass true, this local branch constructs
                    // the provider with false.
                    queryProvider = new KdQueryDataProvider(false)
                    {
                        AppInstanceInfo = apps,
                        FunctionalInfo = FunctionalInfo,
                        FunctionalSettings = GetFunctionSetting(domainNumber, funcKey)
                    };
                    return queryProvider;
                }
                else
                {
                    //以下表示调用的是其他域的应用实例
                    IgnoreCaseHashtable raw = Global.ConvertClassType(FunctionalInfo.GetString("FFullTypeName"));//原始创建设置，用来拼凑AppInstanceKey用来获取原始应用实例
                    // This copy carries appInstanceKey from the creation settings as FInstanceKey,
                    // which points the supplier provider at the other domain's instance.
                    IgnoreCaseHashtable apps = new IgnoreCaseHashtable();
                    apps.CopyFrom(AppInstanceInfo);
                    apps["FInstanceKey"] = raw.GetString("appInstanceKey");
                    queryProvider = new KdSupplierQueryDataProvider()
                    {
                        AppInstanceInfo = apps,
                        FunctionalInfo = FunctionalInfo,
                        FunctionalSettings = GetFunctionSetting(domainNumber, funcKey)
                    };
                    return queryProvider;
                }
                
            }
        }
    }
}
