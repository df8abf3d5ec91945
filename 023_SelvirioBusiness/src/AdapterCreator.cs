/*
 * Creates adapter objects from the AdapterInfos list and registers each one in the shared Unity
 * container under its interface type. An entry is built in one of three ways: by instantiating a
 * .NET type by name, through the container's IProxyFactory as a remote proxy, or by running a
 * Python file that leaves its object in __Instance__. DbAccess and DbSelvirio must be set before
 * CreateAdapter runs, because they are handed to the scripts. A successful run is recorded, so
 * later calls do nothing.
 */
using System;
using Microsoft.Practices.Unity;
using Furious;
using Furious.Common;
using Furious.Data;
using System.IO;
using log4net;
using Furious.Authentication;
using Furious.Proxys;


namespace Selvirio.Business
{
    /// <summary>
    /// 系统构造器
    /// </summary>
    public class AdapterCreator : IAdapterCreator
    {

        /// <summary>
        /// 日志
        /// </summary>
        private readonly ILog logger = LogManager.GetLogger(typeof(AdapterCreator));

        /// <summary>
        /// 是否已初始化
        /// </summary>
        private bool isInited = false;

        #region IAdapterCreator 成员

        public AdapterInfo[] AdapterInfos { get; set; }

        /// <summary>
        /// Returns a new manager on each read, since a Unity lifetime manager cannot be shared
        /// between registrations.
        /// </summary>
        public LifetimeManager Singleton
        {
            get
            {
                return new ContainerControlledLifetimeManager();
            }
        }

        public IDbAccess DbAccess { get;  set;}

        public ISingleDbAccess DbSelvirio { get; set; }

        public void CreateAdapter()
        {
            if (isInited)
            {
                return;
            }

            // A null or empty list returns without setting isInited, so a later call with a filled
            // list still runs.
            if (this.AdapterInfos == null || this.AdapterInfos.Length <= 0)
            {
                return;
            }

            try
            {
                IUnityContainer container = Furious.Common.Global.Instance.UnityContainer;

                Microsoft.Scripting.Hosting.ScriptEngine engineObject = Global.Instance.PythonEngine;

                // One scope is shared by every Python adapter file, and the objects placed in it
                // below are visible to each script as global names.
                Microsoft.Scripting.Hosting.ScriptScope scope = engineObject.CreateScope();

                scope.SetVariable("_GlobalObject_", Global.Instance);

                //设置调试模式
                Global.Instance["IsDebug"] = false;
                scope.SetVariable("_DbAccess_", DbAccess); 
                scope.SetVariable("_DbSelvirio_", DbSelvirio); 

                foreach (AdapterInfo info in AdapterInfos)
                {
                    // Passing true makes an unresolvable type name throw, which ends the whole
                    // loop; entries registered before it stay in the container.
                    Type typeInterface = Type.GetType(info.AdpaterInterfaceType,true);

                    switch (info.AdapterType)
                    {
                        //组装件
                        case AdapterType.AssemblyType:
                            {
                                Type instanceType = Type.GetType(info.AdapterInstanceType,true);
                                if (instanceType == null) continue;
                                object instance = Activator.CreateInstance(instanceType);
                                container.RegisterInstance(typeInterface, instance, this.Singleton);
                                break;
                            }
                        case AdapterType.RemoteProxy:
                            {
                                IProxyFactory factory = container.Resolve<IProxyFactory>();
                                object instance = factory.ResolveProxy(typeInterface);
                                container.RegisterInstance(typeInterface, instance, this.Singleton);
                                break;
                            }
                        case AdapterType.PythonFile:
                            {
                                // For this kind of entry, AdapterInstanceType holds a path
                                // relative to the program directory.
                                string pyFile = Path.Combine(Global.CurrentDirectory, info.AdapterInstanceType);
                                if (!File.Exists(pyFile))
                                {
                                    throw new FuriousException("adapter python file '{0}' nofound!", pyFile);
                                }

                                // Because every script runs in the same scope, names an earlier
                                // script set, including __Instance__, are still visible when a
                                // later script runs.
                                Microsoft.Scripting.Hosting.ScriptScope pyScope = engineObject.ExecuteFile( pyFile,scope);

                                object instance = pyScope.GetVariable("__Instance__");

                                // Only objects implementing IErpAdapter are registered; anything
                                // else found in __Instance__ is skipped without error.
                                if (instance != null && typeof(IErpAdapter).IsAssignableFrom(instance.GetType()))
                                {
                                    container.RegisterInstance(typeInterface, instance);
                                }
                                break;
                            }
                    }//end switch
                }
                
                // Set only after every entry has succeeded. After an exception the flag stays
                // false, so the next call runs the whole list again.
                isInited = true;
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                throw;
            }
     
        }


        #endregion
    }
}
