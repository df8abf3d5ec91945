/*
 * Installer found through the RunInstaller attribute; it registers the service to run as
 * LocalSystem and to start automatically.
 */
using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;

namespace Selvirio.ErpService
{
    [RunInstaller(true)]
    public class ServiceHostInstaller : Installer
    {
        private IContainer components = null;

        private ServiceProcessInstaller serviceProcessInstaller;
        private ServiceInstaller serviceInstaller;

        public ServiceHostInstaller()
        {
            InitializeComponent();

            // Set after InitializeComponent, so these ConstStrings values replace the
            // "ServiceHost" name assigned there.
            serviceInstaller.ServiceName = ConstStrings.ServiceName;
            serviceInstaller.DisplayName = ConstStrings.ServiceCaption;
            serviceInstaller.Description = ConstStrings.ServiceTitle;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The service installer is nested under the process installer, and only the process
        /// installer is added to this installer's own list.
        /// </summary>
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
            this.Installers.AddRange(new Installer[] { this.serviceProcessInstaller });

        }
    }
}
