/*
 * Points the static Culture property of resource classes at the current culture of the helper. It
 * scans the satellite assemblies in a folder named after that culture under the application
 * directory. InitSource runs the scan at most once per instance. ClearSource releases and empties
 * a cache of resource managers and per-control property maps, keyed case-insensitively by name.
 * The IHelper that supplies the culture is resolved lazily from the global container and then
 * reused.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Resources;
using Furious.Common;
using Selvirio.Business;
using Selvirio.Common;
using Global = Furious.Common.Global;

namespace Selvirio.UI
{
	public class LanguageLoader :ILocalSource 
	{
		#region Members

		/// <summary>
		/// Holds, for one control name, the properties to set, keyed by their path name; the map
		/// starts empty and only its contents can change from outside.
		/// </summary>
		class LoadResourceObjectInfo
		{
			public LoadResourceObjectInfo()
			{
				SetPropertyPathName = new Dictionary<string, PropertyInfo>();
			}
			public string ControlName { get; set; }

			public Dictionary<string,PropertyInfo> SetPropertyPathName
			{
				get;
				private set;
			}

			public override string ToString()
			{
				return ControlName;
			}
		}


		class LoadResourceInfo
		{
			public LoadResourceInfo()
			{
				ResourceObjectInfos = new List<LoadResourceObjectInfo>();
			}
			public string SourceName { get; set; }// ex:Selvirio.UI.LanguageLoader.Properties.Resources

			/// <summary>
			/// 资源文件的资源文件夹全名，ex: Selvirio.UI.LanguageLoader.Properties.Resources.zh-CN.resources
			/// </summary>
			public string FullSourceName { get; set; }

			public List<LoadResourceObjectInfo> ResourceObjectInfos
			{
				get;
				private set;
			}
			public ResourceManager Resource
			{ get; set; }


			/// <summary>
			/// Scans the list in order and returns the first entry whose ControlName equals key
			/// exactly (ordinal, case-sensitive), or null when none matches.
			/// </summary>
			public LoadResourceObjectInfo this[string key]
			{
				get
				{
					foreach (var loadResourceObjectInfo in ResourceObjectInfos)
					{
						if (loadResourceObjectInfo.ControlName.Equals(key))
						{
							return loadResourceObjectInfo;
						}
					}
					return null;
				}
			}

			public bool IsInitProperty
			{
				get;
				set;
			}
		}

		/// <summary>
		/// Keys compare ignoring case; ClearSource releases each manager held here before emptying
		/// it.
		/// </summary>
		readonly Furious.Common.IgnoreCaseDictionary<LoadResourceInfo> _loadResourcesCache = new Furious.Common.IgnoreCaseDictionary<LoadResourceInfo>();

		private IHelper _helper;
		public IHelper CurrentHelper
		{
			// Resolved on first access only; later reads return the same instance.
			get { return _helper ?? ( _helper = Global.Instance.ContainerAdapter.Resolve<IHelper>()); }
		}

		private bool IsInitLanguageSource { get; set; }
		#endregion

		#region Methods
		/// <summary>
		/// 初始化所有list中的Dll的资源文件
		/// 启动时同时启动
		/// </summary>
		public void InitializeAllDllLanguageSource()
		{
			if (IsInitLanguageSource)
			{
				return;
			}
			IHelper helper = CurrentHelper;
			var path = Path.Combine(Global.CurrentDirectory, helper.CurrentCultureInfo.Name);
			// A missing culture folder returns before the flag is set, so a later call looks
			// again. Once the flag is set, an exception thrown partway through the scan is not
			// retried.
			if (!Directory.Exists(path))
				return;
			IsInitLanguageSource = true;
			string[] resourceFiles = Directory.GetFiles(path, "*.resources.dll");
			foreach (var resourceFile in resourceFiles)
			{
				Assembly resourceAssembly = Assembly.LoadFrom(resourceFile);
				if (resourceAssembly != null)
				{
					// The module name is lowercased and its suffix removed; for example
					// "Selvirio.UI.resources.dll" gives "selvirio.ui", so the prefix becomes
					// "selvirio.ui.properties".
					string hashName = resourceAssembly.ManifestModule.Name.ToLower().Replace(".resources.dll", "");
					string startWith = string.Format("{0}.properties",hashName);
					foreach (string resourceName in resourceAssembly.GetManifestResourceNames())
					{
						//Properties.Resources.zh-CN.resources
						//System.Windows.Forms.PropertyGridInternal.TabsToolStripRenderer.PropertyGridView.resources
						// [self.Dll].properties.  resourceClass名称 .[helper.CurrentCultureInfo.Name].resources
						if (resourceName.StartsWith(startWith,StringComparison.CurrentCultureIgnoreCase))
						{
							// Trace: "Selvirio.UI.Properties.Resources.zh-CN.resources" is
							// lowercased, "selvirio.ui.properties." is removed, then
							// ".zh-cn.resources" is removed, which leaves "resources".
							string ResourceClassName = resourceName.ToLower().Replace(startWith+".", "")
								.Replace(string.Format(".{0}.resources",helper.CurrentCultureInfo.Name.ToLower()),"");
							// Any dot left means the class sits in a deeper namespace under
							// Properties, which this matching cannot map to a single type name.
							if(ResourceClassName.IndexOf(".")!=-1)
							{
								throw new NotSupportedException("NotSupport Resources ClassName in Properties LongNamespace");
							}
							var assemblyName = resourceAssembly.GetName();
							// Loads the main assembly, whose name is the satellite's assembly name
							// without ".resources".
							Assembly assemblyHashName = Assembly.Load(assemblyName.Name.ToLower().Replace(".resources", ""));
							var types = assemblyHashName.GetTypes();
							Type resouceClass = null;
							foreach (var type in types)
							{
								// The first type whose simple name matches, ignoring case, is
								// used; its namespace is not checked.
								if (type.Name.Equals(ResourceClassName, StringComparison.CurrentCultureIgnoreCase))
								{
									resouceClass = type;
									break;
								}
							}
							if (resouceClass != null)
							{
								// A matching type must have a static Culture property, public or
								// not; the value is set on the type itself, so a null target is
								// passed.
								PropertyInfo propertyInfo = resouceClass.GetProperty("Culture", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public);
								propertyInfo.SetValue(null, helper.CurrentCultureInfo, null);
							}
						}
					}
				}
			}
		}

		public void InitSource()
		{
			InitializeAllDllLanguageSource();
		}

		public void ClearSource()
		{
			// Releasing the managers does not reset the init flag, so InitSource after ClearSource
			// does not scan again.
			foreach (KeyValuePair<string, LoadResourceInfo> item in _loadResourcesCache)
			{
				if (item.Value.Resource != null)
				{
					item.Value.Resource.ReleaseAllResources();
					item.Value.Resource = null;
				}
				item.Value.ResourceObjectInfos.Clear();
			}
			_loadResourcesCache.Clear();
		}
		#endregion
	}
}
