/*
 * Gives an application host a start/stop lifecycle around one Unity container shared through
 * Global.Instance. A flag turns repeated Start or Stop calls into no-ops, and Dispose only calls
 * Stop. Subclasses apply each config file's unity section through ReadConfiguration.
 */
using System;
using System.Configuration;
using System.IO;
using Selvirio.Common;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Unity.Configuration;

namespace Selvirio.Application
{
    /// <summary>
    /// 应用宿主基类：Start 建立全局容器（Global.Instance.Container），读入配置、注册远程代理，再调用 OnInitializeHost；
    /// Stop 调用 OnDisposeHost。
    /// </summary>
    public abstract class AppHostBase : IAppHost, IDisposable
    {
        private bool isStarted;

        protected Action<IAppHost> OnInitializeHost { get; set; }

        protected Action<IAppHost> OnDisposeHost { get; set; }

        /// <summary>
        /// 读入 Unity 配置
        /// </summary>
        protected abstract void InitializeComponent();

        /// <summary>
        /// 注册远程代理
        /// </summary>
        protected abstract void InitializeComponentProxy();

        public void Start()
        {
            if (isStarted)
                return;

            // Any previous container is replaced here, so the subclass steps below must register
            // into this new one.
            Global.Instance.Container = new UnityContainer();
            InitializeComponent();
            InitializeComponentProxy();
            OnInitializeHost?.Invoke(this);
            // The add-ins the host's configs register (timers, notice decoders) start with the host.
            if (Global.Instance.Container.IsRegistered<IServiceAddinManager>())
                Global.Instance.Container.Resolve<IServiceAddinManager>().StartServers();
            // The flag is set only after every step succeeds, so after an exception a later Start
            // runs the whole sequence again on a fresh container.
            isStarted = true;
        }

        public void Stop()
        {
            if (!isStarted)
                return;

            try
            {
                if (Global.Instance.Container.IsRegistered<IServiceAddinManager>())
                    Global.Instance.Container.Resolve<IServiceAddinManager>().StopServices();
                OnDisposeHost?.Invoke(this);
            }
            finally
            {
                // Because the flag is cleared in finally, a failure while stopping still leaves
                // the host marked stopped, and the exception still propagates.
                isStarted = false;
            }
        }

        public void Dispose()
        {
            Stop();
        }

        /// <summary>
        /// 把配置文件（相对 Global.CurrentDirectory）中 unity 节的每个容器配置到指定容器
        /// </summary>
        protected void ReadConfiguration(string configName, IUnityContainer container)
        {
            string configPath = Path.Combine(Global.CurrentDirectory, configName);
            var configFileMap = new ExeConfigurationFileMap { ExeConfigFilename = configPath };
            var config = ConfigurationManager.OpenMappedExeConfiguration(configFileMap, ConfigurationUserLevel.None);
            var section = (UnityConfigurationSection)config.GetSection("unity");
            // Every container element in the section, whatever its name, is applied to the one
            // container passed in, so their registrations all land together.
            foreach (UnityContainerElement containerElement in section.Containers)
            {
                containerElement.Configure(container);
            }
        }
    }
}
