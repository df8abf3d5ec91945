/*
 * Windows service wrapper that runs one container per process. OnStart creates an AppPlugContainer
 * and runs its plugs, and OnStop disposes it. Exceptions in either are logged and not rethrown.
 */
using System.ComponentModel;
using System.ServiceProcess;
using Selvirio.Common;
using log4net;

namespace LabelCloud.DomainContainer.WindowServices {
    class ServiceHost : ServiceBase {
        readonly ILog logger = LogManager.GetLogger(typeof (ServiceHost));

        /// <summary>
        /// InitializeComponent sets "ServiceHost", which is then replaced by the domain-derived
        /// name. That name must match the one the service was installed under.
        /// </summary>
        public ServiceHost() {
            InitializeComponent();
            var domainNum = Global.Instance.Properties.GetString("DomainNumber");
            ServiceName = Global.Instance.GetServiceName(domainNum);
        }

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Shared so OnStop finds the container OnStart created. OnStop clears it after disposal.
        /// </summary>
        static AppPlugContainer appContainer;

        /// <summary>
        /// If RunAppPlugs throws, appContainer is already assigned, so OnStop still disposes it and
        /// stops the host.
        /// </summary>
        protected override void OnStart(string[] args) {
            try {
                appContainer = new AppPlugContainer();
                appContainer.RunAppPlugs();
            } catch (System.Exception e) {
                logger.Error(e);
            }
        }

        protected override void OnStop() {
            // Nothing to dispose if OnStart never assigned a container.
            if (appContainer == null)
                return;

            try {
                appContainer.Dispose();
                appContainer = null;
            } catch (System.Exception e) {
                logger.Error(e);
            }
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.ServiceName = "ServiceHost";
        }
    }
}
