/*
 * Base U8 label controller. The caller sets AppInstanceInfo and FunctionalInfo; the overrides then
 * load the function's XML config for that instance, resolve "StandardStoreDataProvider", build a
 * cached asynchronous query provider, and take query table names from interfaceTag attributes.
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
	public class U8AppMakinglabelController: MakingLabelControllerBase
	{

		public IgnoreCaseHashtable AppInstanceInfo { get; set; }
		public IgnoreCaseHashtable FunctionalInfo { get; set; }


		/// <summary>
		/// Overridden by U8AppAntifakeLabelController. Here it reads FInstanceKey from
		/// AppInstanceInfo, which must be set before use.
		/// </summary>
		protected virtual string AppInstaceKey
		{
			get
			{
				return AppInstanceInfo.GetString("FInstanceKey");
			}
		}

		protected override XmlDocument GetFunctionConfigDoc(string domainNumber, string funcKey)
		{
			IAppServicePortal appService = Global.Instance.Container.Resolve<IAppServicePortal>("ServerObj");
			// The file name comes from FunctionRunArgs.configFile in FunctionalInfo. Null or
			// zero-length data throws FileNotFoundException instead of loading an empty document.
			byte[] fileData = appService.LoadFileData(domainNumber, AppInstaceKey, FunctionalInfo.GetValueByPath<string>("FunctionRunArgs.configFile"));
			if (fileData == null || fileData.Length == 0)
			{
				throw new FileNotFoundException("功能点配置文件丢失");
			}
			XmlDocument cnfDoc = new XmlDocument();
			cnfDoc.Load(new MemoryStream(fileData));
			return cnfDoc;
		}

		protected override IStoreDataProvider GetStoreDataProvider(string domainNumber, string funcKey)
		{
			IStoreDataProvider storeProvider = Global.Instance.Container.Resolve<IStoreDataProvider>("StandardStoreDataProvider");
			return storeProvider;
		}

		IQueryDataProvider queryProvider;
		protected override IQueryDataProvider GetQueryDataProvider(string domainNumber, string funcKey)
		{


			// Created once per controller, with IsAsynPost set to true and settings from
			// GetFunctionSetting for the first domainNumber and funcKey; later calls return the
			// same instance.
			if (queryProvider != null)
			{
				return queryProvider;
			}
			lock (this)
			{
				queryProvider = new QueryDataProvider()
				{
					IsAsynPost = true,
					FunctionalInfo = FunctionalInfo,
					FunctionalSettings = GetFunctionSetting(domainNumber, funcKey)
				};


				return queryProvider;
			}
		}


		protected override string GetQueryTableName(string domainNumber, string funcKey, XmlContainer cnfDoc, XmlNode queryNode)
		{
			// The null-conditional guards nodes without an attribute collection, and a node
			// without interfaceTag yields an empty string.
			if (queryNode.Attributes?["interfaceTag"] != null)
			{
				return queryNode.Attributes["interfaceTag"].Value;
			}
			return string.Empty;
		}

	}
}
