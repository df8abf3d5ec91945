/*
 * Windows service wrapper that creates and starts a new ApplicationRun when the service starts and
 * stops it when the service stops, keeping it in a static field in between.
 */
using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;

namespace Selvirio.AppServer
{
    internal class ServiceHost : ServiceBase
    {
        static ApplicationRun _curRun = null;
        private IContainer components = null;

        public ServiceHost()
        {
            InitializeComponent();
        }

		#region OnStart&OnStop
        /// <summary>
        /// An exception from Start leaves OnStart, so the service manager reports the start as
        /// failed.
        /// </summary>
        protected override void OnStart(string[] args)
        {
            _curRun = new ApplicationRun();
            _curRun.Start();
        }

        protected override void OnStop()
        {
            if (_curRun != null)
            {
                // Calls Stop rather than Dispose, so the proxy's retry flag stays unset.
                _curRun.Stop();
                _curRun = null;
            }
        }
		#endregion 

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
            components = new Container();
            this.ServiceName = "ServiceHost";
        }
        #endregion
    }
}
