/*
 * Windows service wrapper around ApplicationRun. OnStart creates and starts a run, and OnStop
 * stops it and clears the reference. The run is held in a static field, so one run is shared
 * across the process.
 */
using System.ServiceProcess;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Unity.Configuration;
using log4net;
using log4net.Repository.Hierarchy;
using log4net.Config;
using Furious.Communication;
using Furious.Data;
using Furious;
using Selvirio.Business;

namespace Selvirio.ErpService
{
    class ServiceHost : ServiceBase
    {
        private static ApplicationRun _curRun;
        private System.ComponentModel.IContainer components = null;

        public ServiceHost()
        {
            InitializeComponent();
        }

        protected override void OnStart(string[] args)
        {

            // An exception from Start propagates out of OnStart, which reports the service as
            // failing to start.
            _curRun = new ApplicationRun();
            _curRun.Start();
        }

        protected override void OnStop()
        {
            // The guard lets OnStop run safely when OnStart never assigned a run or failed before
            // assigning one.
            if (_curRun != null)
            {
                _curRun.Stop();
                _curRun = null;
            }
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
        /// Creates the component container that Dispose releases and sets the service name.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.ServiceName = "ServiceHost";
        }
    }
}
