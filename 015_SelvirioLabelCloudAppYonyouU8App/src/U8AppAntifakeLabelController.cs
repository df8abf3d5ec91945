/*
 * Label controller for anti-fake printing. It reuses the U8 making controller but resolves its app
 * instance through the source functional, stores through "AntiFakeStoreDataProvider", and adds an
 * AntiFakeNumber column to both the store table settings and the store grid layout. The query
 * provider is built once per controller and then reused.
 */
using LabelCloud.Business;
using LabelCloud.Business.AppPlugs;
using LabelCloud.Business.DataServices;
using LabelCloud.Business.LabelServices;
using Selvirio.Business;
using Selvirio.Common;
using Selvirio.Data;
using Microsoft.Practices.Unity;
using System.Data;
using System.IO;
using System.Xml;

namespace Selvirio.LabelCloudApp.YonyouU8App
{
	public class U8AppAntifakeLabelController : U8AppMakinglabelController
	{
		protected override string AppInstaceKey
		{
			get
			{
				// "rawFuncNum" is the key that GetAntiFakeFunctionRunType adds. When it is
				// present, the instance key is read through the source functional's FInstanceId
				// instead of from AppInstanceInfo.
				IgnoreCaseHashtable h = Global.ConvertClassType(FunctionalInfo.GetString("FFullTypeName"));
				if (h.ContainsKey("rawFuncNum"))
				{
					//防伪模式：按原功能点查找应用实例
					ISingleDbAccess db = Global.Instance.Container.Resolve<ISingleDbAccess>("ServerObj");
					return (string)db.ExecuteScalar("select FInstanceKey from t_appinstances where FRowID=(select FInstanceId from t_functional where FNumber like @num)", new IgnoreCaseHashtable()
					{
						{"@num", h.GetString("rawFuncNum")}
					});
				}
				else
				{
					return base.AppInstaceKey;
				}
			}
		}

		IQueryDataProvider queryProvider;
		protected override IQueryDataProvider GetQueryDataProvider(string domainNumber, string funcKey)
		{


			// The provider is created on the first call and returned unchanged afterwards, so
			// later domainNumber or funcKey values have no effect.
			if (queryProvider != null)
			{
				return queryProvider;
			}
			lock (this)
			{
				IgnoreCaseHashtable funcInfo = new IgnoreCaseHashtable();
				funcInfo.CopyFrom(AppInstanceInfo);
				funcInfo["FInstanceKey"] = AppInstaceKey;
				// IsAsynPost is not set here, unlike in the base controller.
				queryProvider = new QueryDataProvider()
				{
					FunctionalInfo = FunctionalInfo,
					FunctionalSettings = GetFunctionSetting(domainNumber, funcKey)
				};


				return queryProvider;
			}
		}

		protected override IStoreDataProvider GetStoreDataProvider(string domainNumber, string funcKey)
		{
			// Resolved from the container on every call, in place of the base's
			// "StandardStoreDataProvider".
			IStoreDataProvider storeProvider = Global.Instance.Container.Resolve<IStoreDataProvider>("AntiFakeStoreDataProvider");
			return storeProvider;
		}

		protected override void OnInitStoreSourceSetting(string domainNumber, string funcKey, IgnoreCaseHashtable setting, XmlContainer cnfDoc)
		{
			// The base settings must be built first, because the anti-fake column is added to the
			// store table and column info that the base places under dataSource.storeSource.
			base.OnInitStoreSourceSetting(domainNumber, funcKey, setting, cnfDoc);

			//为storeInfo设置多加一个防伪码的列
			DataTable storetableOld = setting.GetValueByPath<DataTable>("dataSource.storeSource.storeTable");
			storetableOld.AddColumn("AntiFakeNumber", typeof(string), "防伪码");
			//为storecolumninfo设置
			IgnoreCaseHashtable storeColumnInfoOld = setting.GetValueByPath<IgnoreCaseHashtable>("dataSource.storeSource.columnInfo");
			storeColumnInfoOld["AntiFakeNumber"] =  new IgnoreCaseHashtable { 
				{"name", "AntiFakeNumber"}, {"dataType", typeof(string).FullName},{"caption", "防伪码"},
			};
		}
		protected override void OnIniStoreGridSetting(string domainNumber, string funcKey, IgnoreCaseHashtable setting, XmlContainer cnfDoc)
		{
			base.OnIniStoreGridSetting(domainNumber, funcKey, setting, cnfDoc);

			//UI里设置时加上
			IgnoreCaseHashtable storeGridInfoOld = setting.GetValueByPath<IgnoreCaseHashtable>("uiLayout.storeGrid");
			IgnoreCaseHashtable storeGridInfoNew = new IgnoreCaseHashtable();
			// The new grid entry carries isQueryFilter set to true. The rebuilt table then
			// receives the base grid entries and replaces uiLayout.storeGrid.
			storeGridInfoNew["AntiFakeNumber"] = new IgnoreCaseHashtable {
					{"field", "AntiFakeNumber"},{"caption", "防伪码"}, {"dataType", typeof(string).FullName},{"isQueryFilter", true},
				};
			storeGridInfoNew.CopyFrom(storeGridInfoOld);
			setting.GetValue<IgnoreCaseHashtable>("uiLayout")["storeGrid"] = storeGridInfoNew;

		}

		protected override XmlDocument GetFunctionConfigDoc(string domainNumber, string funcKey)
		{
			IAppServicePortal appService = Global.Instance.Container.Resolve<IAppServicePortal>("ServerObj");
			// AppInstaceKey resolves to the override above, so in anti-fake mode the file is read
			// from the source functional's instance. Null or empty data throws
			// FileNotFoundException.
			byte[] fileData = appService.LoadFileData(domainNumber, AppInstaceKey, FunctionalInfo.GetValueByPath<string>("FunctionRunArgs.configFile"));
			if(fileData == null || fileData.Length == 0)
			{
				throw new FileNotFoundException("功能点配置文件丢失");
			}
			XmlDocument cnfDoc = new XmlDocument();
			cnfDoc.Load(new MemoryStream(fileData));
			return cnfDoc;

		}
	}
}
