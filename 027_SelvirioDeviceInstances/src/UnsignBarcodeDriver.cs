/*
 * Supplies the Unsign scanner to BarcodeDriverBase. CreateScanDeviceMember returns a new
 * UnsignBarcodeDevice on each call, and SupportPlatform is true only for Windows CE.
 */
using Microsoft.WindowsCE.Forms;

using System;
using System.Windows.Forms;


namespace Selvirio.Device.Instances
{
    public class UnsignBarcodeDriver : BarcodeDriverBase
    {
        public override string DeviceName
        {
            get
            {
                return "Unsign";
            }
        }

        protected override IBarcodeScanDeviceMember CreateScanDeviceMember()
        {
            return new UnsignBarcodeDevice();
        }


        /// <summary>
        /// Any other PlatformID, including the desktop ones, returns false.
        /// </summary>
        public override bool SupportPlatform(PlatformID platformID)
        {
            if (platformID == PlatformID.WinCE)
            {
                return true;
            }
            return false;
        }
    }
}
