/*
 * Installer that the install tooling finds through RunInstaller. It installs the service to start
 * automatically under LocalSystem. The name, caption and description come from the domain number
 * in Global and replace the designer's default "ServiceHost".
 */
using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;
using Selvirio.Common;
using log4net;

namespace LabelCloud.DomainContainer.WindowServices {

    [RunInstaller(true)]
    public class ServiceHostInstaller : Installer {

        #region Component Designer generated code

        /// <summary>
        /// The service name uses GetServiceName, as Program and ServiceHost do. A mismatch would
        /// leave the installed service unfindable by name.
        /// </summary>
        public ServiceHostInstaller() {
            InitializeComponent();
            var domainNum = Global.Instance.Properties.GetString("DomainNumber");
            serviceInstaller1.ServiceName = Global.Instance.GetServiceName(domainNum);
            serviceInstaller1.DisplayName = Global.Instance.GetServiceCaption(domainNum);
            serviceInstaller1.Description = Global.Instance.GetServiceDesc(domainNum);
        }

        private System.ComponentModel.IContainer components;
        private ServiceInstaller serviceInstaller1;
        private ServiceProcessInstaller serviceProcessInstaller1;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.serviceInstaller1 = new System.ServiceProcess.ServiceInstaller();
            this.serviceProcessInstaller1 = new System.ServiceProcess.ServiceProcessInstaller();
            //
            // serviceInstaller1
            // 
            this.serviceInstaller1.ServiceName = "ServiceHost";
            this.serviceInstaller1.StartType = System.ServiceProcess.ServiceStartMode.Automatic;
            // 
            // serviceProcessInstaller1
            // 
            this.serviceProcessInstaller1.Account = System.ServiceProcess.ServiceAccount.LocalSystem;
            this.serviceProcessInstaller1.Password = null;
            this.serviceProcessInstaller1.Username = null;
            // 
            // ServiceHostInstaller
            // 
            this.Installers.AddRange(new System.Configuration.Install.Installer[] {
            this.serviceInstaller1,
            this.serviceProcessInstaller1});
        }

        #endregion
    }
}
