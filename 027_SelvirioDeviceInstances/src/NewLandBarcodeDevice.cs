/*
 * Drives a scanner through an assembly loaded by file name from the folder of the executing
 * assembly, making every call through DynamicType. Initialize registers the needed members and
 * subscribes to the decode event. Each decode event reads the raw bytes from its arguments, turns
 * them into a string with the assembly's static conversion method and hands the text to the
 * helper's TriggerBarcode. Start and Stop open or close the scanner and switch scanning and data
 * acceptance on or off.
 */
using System;
using System.IO;
using System.Reflection;

namespace Selvirio.Device.Instances
{
    public class NewLandBarcodeDevice:IBarcodeScanDeviceMember
    {
        private DynamicType scannerInstance;
        private DynamicType scannerEventArgsInstance;

        private delegate void OnDecodeEventDelegate(object sender, EventArgs e);

        #region Implementation of IBarcodeScanDeviceMember
        public void Start()
        {
            var state = scannerInstance.ExecuteMethod(@"Open");
            // A non-zero status from Open throws before scanning is enabled.
            if ((int)state != 0)
                throw new Exception("Scanner open failed!");
            scannerInstance.ExecuteMethod(@"G_SetScannerEnabled",new object[]{true});
            scannerInstance.SetProperty(@"EnabledAcceptData", true);
        }

        public void Stop()
        {
            var state = scannerInstance.ExecuteMethod(@"Close");
            if ((int)state != 0)
                throw new Exception("Scanner close failed!");
            scannerInstance.ExecuteMethod(@"G_SetScannerEnabled", new object[] { false });
            scannerInstance.SetProperty(@"EnabledAcceptData", false);
        }

        public void Initialize(IBarcodeScanDeviceHelper scanDeviceBox)
        {
            //use the new land private
            scannerInstance = DynamicType.Load(Path.Combine(BarcodeDriverBase.CurrentDirectory, @"NLSCAN.MacCtrl.dll"),@"NLSScanner");
            // Every member used later is registered here, because DynamicType throws for names
            // that were never created.
            scannerInstance.CreateProperty(@"EnabledAcceptData", BindingFlags.Public | BindingFlags.Instance);
            scannerInstance.CreateMethod(@"G_SetScannerEnabled", new[] { typeof(bool) });
            scannerInstance.CreateMethod(@"Open");
            scannerInstance.CreateMethod(@"Close");
            scannerInstance.CreateMethod(@"MultiByteToUnicodeString", BindingFlags.Static);
            scannerInstance.CreateEvent(@"OnDecodeEvent");
         
            // Set before the handler is attached, so the first decode event already has a helper
            // to forward to.
            ScanDeviceHelper = scanDeviceBox;
            scannerInstance.AddEvent(@"OnDecodeEvent", new OnDecodeEventDelegate(scanner_OnDecodeEvent));
        }

        private void scanner_OnDecodeEvent(object sender, EventArgs e)
        {
            // The wrapper is built on the first event and then only rebound to each later args
            // object, reusing the same property metadata.
            if (scannerEventArgsInstance==null)
            {
                scannerEventArgsInstance = new DynamicType(e);
                scannerEventArgsInstance.CreateProperty(@"ByteData",BindingFlags.Public|BindingFlags.Instance);
                scannerEventArgsInstance.CreateProperty(@"DataLen",BindingFlags.Public|BindingFlags.Instance);
            }
            else
            {
                scannerEventArgsInstance.BindInstance = e;
            }
            //The system may have some problems receiving 0 values to the scan data.
            for (int i = 0; i < (int)scannerEventArgsInstance.GetProperty(@"DataLen"); i++)
            {
                // Each zero byte among the first DataLen bytes is overwritten with 32, a space, so
                // bytes {0x41, 0x00, 0x42} become {0x41, 0x20, 0x42}.
                if ((byte)scannerEventArgsInstance.GetProperty(@"ByteData", new object[] { i }) == 0)
                {
                    //Substitute spaces
                    scannerEventArgsInstance.SetProperty(@"ByteData",32,new object[]{i});

                }
            }

            // The static conversion method receives the byte data and its length.
            var content = (string)scannerInstance.ExecuteMethod(@"MultiByteToUnicodeString",
                                                       new[]
                                                           {
                                                               scannerEventArgsInstance.GetProperty(@"ByteData"),
                                                               scannerEventArgsInstance.GetProperty(@"DataLen")
                                                           });
            ScanReceiveArgs args2=new ScanReceiveArgs(){Text = content};
            ScanDeviceHelper.TriggerBarcode(args2);
        }

        public void PlaySound(int soundLevel)
        {
            //Not found control fields.
        }

        public IBarcodeScanDeviceHelper ScanDeviceHelper { get; set; }
        #endregion
    }
}
