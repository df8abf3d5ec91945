/*
 * Starts and stops this server's domain-container service instances. Records in
 * "ContainerServicesCache" filtered by this server's mark list the instance keys and their enabled
 * service keys. Starting an instance loads its appInfo.xml and registers, in the Unity container,
 * each appService whose key appears in those records; add-in types are also handed to the add-in
 * manager. RunningServices only tracks which instance keys were started. Stopping removes the key,
 * while container registrations and add-ins stay in place.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using Selvirio.Authentication;
using Selvirio.Business;
using Selvirio.Common;
using Selvirio.Data;
using log4net;
using LabelCloud.Business.AppPlugs;
using Microsoft.Practices.Unity;
using System.Xml;

namespace LabelCloud.Business.DomainContainer
{
	/// <summary>
	/// 领域服务容器控制
	/// </summary>
	public class ContainerControl : IContainerControl
	{
		private readonly ILog logger = LogManager.GetLogger(typeof(ContainerControl));

		/// <summary>
		/// 容器服务持久化缓存
		/// </summary>
		protected const string ContainerServiresCache = "ContainerServicesCache";

		/// <summary>
		/// 当前用户通行证
		/// </summary>
		protected Passport CurrPassport
		{
			get { return (Passport)Global.Instance["Passport"]; }
		}

		/// <summary>
		/// 当前域编号
		/// </summary>
		protected string CurrDomainNum
		{
			get { return CurrPassport.Properties.GetString("DomainNumber"); }
		}

		/// <summary>
		/// 已经启动的服务实例endpoint,key-instanceKey,value-running
		/// </summary>
		protected IgnoreCaseHashtable RunningServices = new IgnoreCaseHashtable();

		/// <summary>
		/// 启动所有注册的服务终点实例
		/// </summary>
		public void StartServices()
		{
			#region 启动所有服务终点实例

			//获取dbAccess,启动当前域的容器所有服务
			var dbAccess = Global.Instance.Container.Resolve<IMongoAccess>("ServerObj");
			const string functionalCache = ContainerServiresCache;
			var queryCondition = new IgnoreCaseHashtable();
			// Limits the query to records for this server.
			queryCondition.Add("ServerId", Global.GetServerMark());
			var containerServices = dbAccess.GetDocuments(functionalCache, queryCondition);
			if (null == containerServices)
				return;
			foreach (var containerService in containerServices)
			{
				string instanceKey = containerService.GetString("AppInstanceKey");
				// Instances already marked running are skipped, so calling this again does not
				// reload them.
				if (RunningServices.ContainsKey(instanceKey))
					continue;
				// A failure in one instance is logged and the loop goes on with the rest.
				try
				{
					StartService(instanceKey);
				}
				catch (Exception ex)
				{
					logger.Error(ex);
				}
			}

			#endregion
		}

		/// <summary>
		/// 启动指定的服务终点实例
		/// </summary>
		/// <param name="instanceKey">服务实例Key</param>
		public void StartService(string instanceKey)
		{
			//先停止当时服务
			StopService(instanceKey);
			#region 启动指定实例服务
			var dbAccess = Global.Instance.Container.Resolve<IMongoAccess>("ServerObj");
			const string functionalCache = ContainerServiresCache;
			var queryCondition = new IgnoreCaseHashtable();
			queryCondition.Add("ServerId", Global.GetServerMark());
			queryCondition.Add("AppInstanceKey", instanceKey);
			var containerServices = dbAccess.GetDocuments(functionalCache, queryCondition);
			// With no record for this server and instance, the method returns without marking the
			// instance running.
			if (null == containerServices || containerServices.Count == 0)
				return;

			//拉取服务实例配置文件
			var appServicePortal = Global.Instance.Container.Resolve<IAppServicePortal>("ServerObj");
			byte[] buff = null;
			// The file is read from the current passport's domain, not from the record.
			buff = appServicePortal.LoadFileData(CurrDomainNum, instanceKey, "appInfo.xml");

			//启动服务实例
			var appInfoXmlDoc = new XmlDocument();
			// With no resolver, Load does not fetch external DTDs or entities.
			appInfoXmlDoc.XmlResolver = null;
			// A null buff makes MemoryStream throw ArgumentNullException; StartServices catches
			// and logs it.
			appInfoXmlDoc.Load(new MemoryStream(buff));
			XmlNodeList appServices =
				appInfoXmlDoc.SelectNodes("appInfo/domainContainer/appService");
			if (null == appServices || appServices.Count == 0)
				return;
			foreach (XmlElement appService in appServices)
			{
				string serviceKey = appService.Attributes["key"]?.Value;
				if (string.IsNullOrEmpty(serviceKey))
					continue;
				// Only keys present in the records are registered, e.g. a file listing A and B
				// with records for A registers A only.
				if (!containerServices.Any(service => serviceKey.Equals(service.GetString("ServiceKey"))))
					continue;

				string it = appService.Attributes["interfaceType"]?.Value;
				string type = appService.Attributes["instanceType"]?.Value;
				if (string.IsNullOrEmpty(it) || string.IsNullOrEmpty(type))
					continue;
				// Type.GetType returns null when the name cannot be found, which is handled just
				// below.
				var interfaceType = Type.GetType(it);
				var instanceType = Type.GetType(type);
				//反射类型无法加载
				if (interfaceType == null || instanceType == null)
				{
					// Each line logs a type name with true or false for whether it loaded.
					logger.Warn(string.Format("{0} load type -> {1}", it, interfaceType != null));
					logger.Warn(string.Format("{0} load type -> {1}", type, instanceType != null));
					continue;
				}

				//注册服务
				Global.Instance.Container.RegisterType(interfaceType, instanceType, serviceKey);
				// GetInterfaces includes inherited interfaces. Resolve builds the add-in instance
				// at once.
				if (instanceType.GetInterfaces().Contains(typeof(IServiceAddin)))//装载插件服务
				{
					var addinManager = Global.Instance.Container.Resolve<IServiceAddinManager>();
					var serviceAddin = (IServiceAddin)Global.Instance.Container.Resolve(interfaceType, serviceKey);
					addinManager.AppendService(serviceAddin);
				}
				logger.Info("Register " + instanceKey + " service -> " + serviceKey + ": " + it);
			}
			// The instance is marked running even if every appService was skipped.
			lock (this)
				RunningServices[instanceKey] = "running";
			#endregion
		}

		/// <summary>
		/// 停止指定的服务终点实例
		/// </summary>
		/// <param name="instanceKey">服务实例Key</param>
		public void StopService(string instanceKey)
		{
			// Removes only the tracking entry; nothing is unregistered.
			lock (this)
				if (RunningServices.ContainsKey(instanceKey))
				{
					RunningServices.Remove(instanceKey);
				}
		}

		/// <summary>
		/// 停止所有注册的服务终点实例
		/// </summary>
		public void StopServices()
		{
			// The keys are copied first because StopService removes entries, and changing the
			// table while enumerating its Keys would throw.
			var instancesKey = new string[RunningServices.Count];
			RunningServices.Keys.CopyTo(instancesKey, 0);
			foreach (var instanceKey in instancesKey)
				StopService(instanceKey);
		}
	}
}
