/*
 * Share controller that switches on the targetDomain run argument. For an empty target, or one
 * equal to the current domain, it defers to the base controller; otherwise it loads the config
 * file from the proxy app instance named in the functional's type string. The query provider is
 * created once and cached, and on the base path it is the base provider with asynchronous posting
 * turned off. FunctionalInfo must carry FunctionRunArgs, as GetFunctionalSetting in
 * U8AppAntifakeAppExpend sets it.
 */
using LabelCloud.Business;
using LabelCloud.Business.AppPlugs;
using LabelCloud.Business.DataServices;
using LabelCloud.Business.LabelServices;
using Selvirio.Business;
using Selvirio.Common;
using Selvirio.Data;
using Selvirio.UI.Utils;
using Microsoft.Practices.Unity;
using System;
using System.Data;
using System.IO;
using System.Xml;

namespace Selvirio.LabelCloudApp.YonyouU8App
{
	/// <summary>
	/// 打印共享功能点的控制器
	/// 
	/// 如果功能点运行参数中没有设置targetDomain，或与当前域名相同，则直接使用基类的处理方式
	/// 如果设置了其它域名，则从功能点指定的应用实例加载配置文件，并使用供应商查询数据提供者
	/// </summary>
	public class U8AppShareLabelController : U8AppMakinglabelController
	{
		protected override XmlDocument GetFunctionConfigDoc(string domainNumber, string funcKey)
		{
			string proxyDomain = FunctionalInfo.GetValue<IgnoreCaseHashtable>("FunctionRunArgs").GetString("targetDomain");
			// The current domain is read from CurrPassport, not from the domainNumber argument,
			// while the file below is still loaded for domainNumber.
			string currDomain = CurrPassport.Properties.GetString("DomainNumber");
			//域名相同，使用原始的方式就行
			if (string.IsNullOrEmpty(proxyDomain) || proxyDomain.Equals(currDomain))
			{
				return base.GetFunctionConfigDoc(domainNumber, funcKey);
			}

			//代理的应用实例得到
			IgnoreCaseHashtable proxyFunc = Global.ConvertClassType(FunctionalInfo.GetString("FFullTypeName"));

			IAppServicePortal appService = Global.Instance.Container.Resolve<IAppServicePortal>("ServerObj");
			// The instance key is taken from "appInstanceKey" in the parsed FFullTypeName, not
			// from AppInstaceKey.
			byte[] fileData = appService.LoadFileData(domainNumber, proxyFunc.GetString("appInstanceKey"), FunctionalInfo.GetValueByPath<string>("FunctionRunArgs.configFile"));
			if (fileData == null || fileData.Length == 0)
			{
				throw new FileNotFoundException("功能点配置文件丢失");
			}
			XmlDocument cnfDoc = new XmlDocument();
			cnfDoc.Load(new MemoryStream(fileData));
			return cnfDoc;
		}

		IQueryDataProvider queryProvider;
		protected override IQueryDataProvider GetQueryDataProvider(string domainNumber, string funcKey)
		{
			if (queryProvider != null)
			{
				return queryProvider;
			}
			lock (this)
			{
				string proxyDomain = FunctionalInfo.GetValue<IgnoreCaseHashtable>("FunctionRunArgs").GetString("targetDomain");
				string currDomain = CurrPassport.Properties.GetString("DomainNumber");
				//域名相同，使用原始的方式就行
				if (string.IsNullOrEmpty(proxyDomain) || proxyDomain.Equals(currDomain))
				{
					// The base also caches this object in its own field, so both fields refer to
					// the same provider.
					queryProvider = base.GetQueryDataProvider(domainNumber, funcKey);

					//标识不是异步的
					(queryProvider as QueryDataProvider).IsAsynPost = false;
				}
				else
				{
					//代理的应用实例得到
					IgnoreCaseHashtable proxyFunc = Global.ConvertClassType(FunctionalInfo.GetString("FFullTypeName"));
					IgnoreCaseHashtable funcInfo = new IgnoreCaseHashtable();
					funcInfo.CopyFrom(AppInstanceInfo);
					funcInfo["FInstanceKey"] = proxyFunc.GetString("appInstanceKey");

					// Cross-domain shares query through SupplierQueryDataProvider, which is built
					// only from the function settings.
					queryProvider = new ExtractCommon.SupplierQueryDataProvider(
						GetFunctionSetting(domainNumber, funcKey)
						);
				}
				return queryProvider;
			}
		}

	}
}
