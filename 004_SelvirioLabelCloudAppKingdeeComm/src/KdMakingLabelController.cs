/*
 * Base Kingdee making-label controller. It holds the app instance row and the functional row,
 * takes each query's table name from the query node's interfaceTag attribute, and loads the
 * configuration file from the instance's storage. It creates one KdQueryDataProvider lazily and
 * resolves "StandardStoreDataProvider" for store data. The anti-counterfeit and share controllers
 * derive from it and override the instance key, config loading and providers.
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
using System.Data;
using System.IO;
using System.Text;
using System.Xml;

namespace Selvirio.LabelCloudApp.KingdeeCommon
{
    /// <summary>
    /// 金蝶标签生成管理器
    /// </summary>
    public class KdMakingLabelController : MakingLabelControllerBase
    {
        /// <summary>
        /// 应用信息
        /// </summary>
        public IgnoreCaseHashtable AppInstanceInfo { get; set; }

        /// <summary>
        /// 功能点信息
        /// </summary>
        public IgnoreCaseHashtable FunctionalInfo { get; set; }

        /// <summary>
        /// Virtual so that a subclass can supply another instance key; here it reads FInstanceKey
        /// from AppInstanceInfo.
        /// </summary>
        protected virtual string AppInstaceKey
        {
            get { return AppInstanceInfo.GetString("FInstanceKey"); }
        }

        protected override string GetQueryTableName(string domainNumber, string funcKey, XmlContainer cnfDoc, XmlNode queryNode)
        {
            // The null-conditional covers nodes without attributes; a node with no interfaceTag
            // yields an empty string.
            if (queryNode.Attributes?["interfaceTag"] != null)
					return queryNode.Attributes["interfaceTag"].Value;
            return string.Empty;
        }

        protected override XmlDocument GetFunctionConfigDoc(string domainNumber, string funcKey)
        {
            IAppServicePortal svr = Global.Instance.Container.Resolve<IAppServicePortal>("ServerObj");
            string url = this.FunctionalInfo.GetValueByPath<string>("FunctionRunArgs.configFile");
            // The key comes from the virtual AppInstaceKey, so a subclass override changes which
            // instance's file is loaded.
            byte[] bytes = svr.LoadFileData(domainNumber, AppInstaceKey, url);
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
        /// Cached provider, created on first request and reused for later calls.
        /// </summary>
        IQueryDataProvider queryProvider;
        protected override IQueryDataProvider GetQueryDataProvider(string domainNumber, string funcKey)
        {
            if (queryProvider != null) return queryProvider;
            lock (this)
            {
                queryProvider = new KdQueryDataProvider(true)
                {
                    AppInstanceInfo = AppInstanceInfo,
                    FunctionalInfo = FunctionalInfo,
                    FunctionalSettings = GetFunctionSetting(domainNumber, funcKey)
                };
                return queryProvider;
            }
        }

        /// <summary>
        /// A fresh resolve on each call; the anti-counterfeit subclass resolves a different name
        /// instead.
        /// </summary>
        protected override IStoreDataProvider GetStoreDataProvider(string domainNumber, string funcKey)
        {
            return Global.Instance.Container.Resolve<IStoreDataProvider>("StandardStoreDataProvider");
        }
    }
}
