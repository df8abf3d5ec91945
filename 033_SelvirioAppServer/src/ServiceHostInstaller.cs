/*
 * Installer found through RunInstaller that registers the service to run as LocalSystem with
 * automatic start.
 */
using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;

namespace Selvirio.AppServer
{
    [RunInstaller(true)]
    public class ServiceHostInstaller : Installer
    {
        private IContainer components = null;
        /// <summary>
        /// The service installer is nested inside the process installer, which is the only
        /// installer added to Installers.
        /// </summary>
        private ServiceProcessInstaller serviceProcessInstaller;
        private ServiceInstaller serviceInstaller;

        public ServiceHostInstaller()
        {
            InitializeComponent();

            // These run after InitializeComponent and replace the ServiceHost name it sets with
            // the names from ConstStrings.
            this.serviceInstaller.ServiceName = ConstStrings.ServiceName;
            this.serviceInstaller.DisplayName = ConstStrings.ServiceCaption;
            this.serviceInstaller.Description = ConstStrings.ServiceTitle;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.serviceProcessInstaller = new ServiceProcessInstaller();
            this.serviceInstaller = new ServiceInstaller();
            this.serviceProcessInstaller.Account = ServiceAccount.LocalSystem;
            this.serviceProcessInstaller.Installers.AddRange(new Installer[] { this.serviceInstaller });
            this.serviceProcessInstaller.Password = null;
            this.serviceProcessInstaller.Username = null;
            this.serviceInstaller.ServiceName = "ServiceHost";
            this.serviceInstaller.StartType = ServiceStartMode.Automatic;
            this.Installers.AddRange(new Installer[]{this.serviceProcessInstaller});
        }
        #endregion
    }
}
