/*
 * Turns a scanner member into a driver. On the first Start a subclass supplies the member through
 * CreateScanDeviceMember. The shared MultTriggerBarcodeScanDevice proxy is then put into
 * event-callback mode and handed to the member's Initialize, and the proxy's ScanReceived event
 * passes decoded text to InvokeBarcode. Later Start and Stop calls only start or stop the proxy,
 * and CurrentDirectory gives members the folder of the executing assembly.
 */
using System;
using System.IO;
using System.Reflection;
using Selvirio.Common;

namespace Selvirio.Device.Instances
{
    public abstract class BarcodeDriverBase : BarcodeDeviceBase
    {
        protected abstract IBarcodeScanDeviceMember CreateScanDeviceMember();

        private bool IsInitialize { get; set; }

        protected MultTriggerBarcodeScanDevice deviceProxy = new MultTriggerBarcodeScanDevice();

        public override void Sound(BarcodeBeepLevel beepLevel)
        {
            if (deviceProxy.ScanDevice == null)
            {
                return;
            }
            deviceProxy.ScanDevice.PlaySound((int) beepLevel);
        }

        public override void Start()
        {
            if (!IsInitialize)
            {
                //add lock
                lock (this)
                {
                    if (IsInitialize)
                    {
                        return;
                    }
                    deviceProxy.ScanDevice = CreateScanDeviceMember();
                    // Removing before adding keeps the handler attached only once, even if this
                    // block runs again.
                    deviceProxy.ScanReceived -= ScanReceived;
                    deviceProxy.ScanReceived += ScanReceived;
                    // Event-callback mode makes scans raise ScanReceived instead of being typed as
                    // keystrokes.
                    deviceProxy.TriggerType = ScanTriggerType.EventCallback_3;
                    deviceProxy.ScanDevice.Initialize(deviceProxy);
                    IsInitialize = true;
                }
            }

            if (deviceProxy.ScanDevice == null)
                return;
            deviceProxy.Start();
        }

        public override void Stop()
        {
            if (deviceProxy.ScanDevice == null)
            {
                return;
            }
            deviceProxy.Stop();
        }

        protected void ScanReceived(object sender, ScanReceiveArgs e)
        {
            InvokeBarcode(e.Text);
        }

        public static string CurrentDirectory
        {
            get
            {
                string assemblyPath = Assembly.GetExecutingAssembly().GetName().CodeBase;
                try {
                    // CodeBase is a file URI, and LocalPath turns it into a file-system path; an
                    // ArgumentException falls back to the process's current directory.
                    assemblyPath = new Uri(assemblyPath).LocalPath;
                    Path.GetFullPath(assemblyPath);
                    return Path.GetDirectoryName(assemblyPath);
                }
                catch (ArgumentException) {
                    return Directory.GetCurrentDirectory();
                }
            }
        }
    }
}
