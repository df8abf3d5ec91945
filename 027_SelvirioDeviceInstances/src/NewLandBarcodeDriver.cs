/*
 * Driver for WinCE only whose member is a NewLandBarcodeDevice, so its scans come from decode
 * events of the scanner assembly that member loads.
 */
using System;

namespace Selvirio.Device.Instances
{
    public class NewLandBarcodeDriver:BarcodeDriverBase
    {
        #region Implementation of BarcodeDeviceBase

        public override string DeviceName
        {
            get { return @"NewLand"; }
        }
        protected override IBarcodeScanDeviceMember CreateScanDeviceMember()
        {
            return new NewLandBarcodeDevice();
        }

        public override bool SupportPlatform(PlatformID platformID)
        {
            return platformID == PlatformID.WinCE;
        }
        #endregion
    }
}
