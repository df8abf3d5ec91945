/*
 * Runs general label functions for a Kingdee instance. The instance and functional rows are
 * assigned through the internal setters. The function configuration file is loaded from the
 * instance's file storage. One KdQueryDataProvider is created lazily from those rows and cached.
 */
using Selvirio.Business;
using Selvirio.Data;
using Selvirio.Common;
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
    /// 金蝶通用标签控制器
    /// </summary>
    public class KdGeneralLabelController : GeneralLabelControllerBase
    {
        /// <summary>
        /// 应用信息
        /// </summary>
        public IgnoreCaseHashtable AppInstanceInfo { get; internal set; }

        /// <summary>
        /// 功能点信息
        /// </summary>
        public IgnoreCaseHashtable FunctionalInfo { get; internal set; }

        /// <summary>
        /// The file is loaded with Global.Instance.GetDomainNumber() and the FInstanceKey of
        /// AppInstanceInfo; the domainNumber argument is not used here.
        /// </summary>
        protected override XmlDocument GetFunctionConfigDoc(string domainNumber, string funcNumber)
        {
            IAppServicePortal svr = Global.Instance.Container.Resolve<IAppServicePortal>("ServerObj");
            // FunctionalInfo must already hold FunctionRunArgs as a table with a configFile entry.
            string url = this.FunctionalInfo.GetValueByPath<string>("FunctionRunArgs.configFile");
            byte[] bytes = svr.LoadFileData(Global.Instance.GetDomainNumber(),
                AppInstanceInfo.GetString("FInstanceKey"), url);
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
                // The provider gets the same AppInstanceInfo and FunctionalInfo tables this
                // controller holds, plus settings built by GetFunctionSetting.
                queryProvider = new KdQueryDataProvider(true)
                {
                    AppInstanceInfo = AppInstanceInfo,
                    FunctionalInfo = FunctionalInfo,
                    FunctionalSettings = GetFunctionSetting(domainNumber, funcKey)
                };
                return queryProvider;
            }
        }
    }
}
