/*
 * Generates anti-counterfeit labels as a variant of the Kingdee making controller. It adds an
 * AntiFakeNumber column to the store table, its column info and the store grid. When a point was
 * redirected by GetAntiFakeFunctionRunType, it resolves the instance key back to the source
 * instance. Store data comes from the container's "AntiFakeStoreDataProvider". Queries go through
 * a lazily created KdQueryDataProvider bound to the resolved key.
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
using System.Linq;
using System.Text;
using System.Xml;

namespace Selvirio.LabelCloudApp.KingdeeCommon
{
    /// <summary>
    /// 金蝶防伪码生成控制器
    /// </summary>
    public class KdAntifakeLabelController : KdMakingLabelController
    {
        /// <summary>
        /// Created on the first GetQueryDataProvider call and reused after that.
        /// </summary>
        private IQueryDataProvider queryProvider;

        protected override string AppInstaceKey
        {
            get
            {
                // The type string is parsed on every read of this property, and when rawFuncNum is
                // present a database query runs on every read as well.
                IgnoreCaseHashtable raw = Global.ConvertClassType(FunctionalInfo.GetString("FFullTypeName"));
                if (raw.ContainsKey("rawFuncNum")) //如果是从通用打印跳转来的
                {
                    ISingleDbAccess dao = Global.Instance.Container.Resolve<ISingleDbAccess>("ServerObj");
                    // The subquery finds the instance id of the point with the raw number; the
                    // outer query turns that id into the instance key.
                    string sql = "select FInstanceKey from t_appinstances where FRowID=(select FInstanceId from t_functional where FNumber like @num)";
                    IgnoreCaseHashtable rawPars = new IgnoreCaseHashtable()
                    {
                        { "@num", raw.GetString("rawFuncNum") }
                    };
                    return (string)dao.ExecuteScalar(sql, rawPars);
                }
                // Without rawFuncNum the key is the FInstanceKey of AppInstanceInfo, as in the
                // base class.
                return base.AppInstaceKey;
            }
        }

        protected override IStoreDataProvider GetStoreDataProvider(string domainNumber, string funcKey)
        {
            return Global.Instance.Container.Resolve<IStoreDataProvider>("AntiFakeStoreDataProvider");
        }

        protected override void OnInitStoreSourceSetting(string domainNumber, string funcKey, IgnoreCaseHashtable setting, XmlContainer cnfDoc)
        {
            base.OnInitStoreSourceSetting(domainNumber, funcKey, setting, cnfDoc);
            // The column is added to the store table the base call built, so the base call has to
            // run first for this path to exist.
            setting.GetValueByPath<DataTable>("dataSource.storeSource.storeTable")
                .AddColumn("AntiFakeNumber", typeof(string), "防伪码");
            IgnoreCaseHashtable colInfos =
                setting.GetValueByPath<IgnoreCaseHashtable>("dataSource.storeSource.columnInfo");
            // Column metadata under the same name keeps the column info in step with the table.
            colInfos["AntiFakeNumber"] = new IgnoreCaseHashtable
            {
                {"name", "AntiFakeNumber"},
                {"dataType", typeof(string).FullName},
                {"caption", "防伪码"}
            };
        }

        protected override void OnIniStoreGridSetting(string domainNumber, string funcKey, IgnoreCaseHashtable setting, XmlContainer cnfDoc)
        {
            base.OnIniStoreGridSetting(domainNumber, funcKey, setting, cnfDoc);
            IgnoreCaseHashtable store = setting.GetValueByPath<IgnoreCaseHashtable>("uiLayout.storeGrid");
            // A new grid table is built with AntiFakeNumber first, the base grid's entries are
            // copied in, and the result replaces uiLayout.storeGrid.
            IgnoreCaseHashtable ht = new IgnoreCaseHashtable
            {
                {
                    "AntiFakeNumber", new IgnoreCaseHashtable
                    {
                        {"field", "AntiFakeNumber"},
                        {"caption", "防伪码"},
                        {"dataType", typeof(string).FullName},
                        {"isQueryFilter", true}
                    }
                }
            };
            ht.CopyFrom(store);
            setting.GetValue<IgnoreCaseHashtable>("uiLayout")["storeGrid"] = ht;
        }

        protected override XmlDocument GetFunctionConfigDoc(string domainNumber, string funcKey)
        {
            IAppServicePortal svr = Global.Instance.Container.Resolve<IAppServicePortal>("ServerObj");
            string url = this.FunctionalInfo.GetValueByPath<string>("FunctionRunArgs.configFile");
            // AppInstaceKey is the overridden property, so a redirected point loads its
            // configuration file from the source instance.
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

        protected override IQueryDataProvider GetQueryDataProvider(string domainNumber, string funcKey)
        {
            if (queryProvider != null) return queryProvider;
            lock (this)
            {
                // A copy of AppInstanceInfo carries the resolved key, so the shared
                // AppInstanceInfo table keeps its own FInstanceKey.
                IgnoreCaseHashtable apps = new IgnoreCaseHashtable();
                apps.CopyFrom(AppInstanceInfo);
                apps["FInstanceKey"] = AppInstaceKey;
                queryProvider = new KdQueryDataProvider(true)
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
