/*
 * Driver for WinCE only. Its member is a HandInputBarcodeDevice, so scans arrive as WM_COPYDATA
 * text sent to that window.
 */
using System;

namespace Selvirio.Device.Instances
{
    class HandInputBarcodeDriver:BarcodeDriverBase
    {
        #region Implementation of IDeviceDriver

        public override string DeviceName
        {
            get { return @"HandInputBarcodeDriver"; }
        }

        protected override IBarcodeScanDeviceMember CreateScanDeviceMember()
        {
            return new HandInputBarcodeDevice();
        }

        public override bool SupportPlatform(PlatformID platformID)
        {
            return platformID == PlatformID.WinCE;
        }
        #endregion
    }
}
