/*
 * A message window that, once started, accepts WM_COPYDATA messages, decodes their payload as
 * UTF-16 text and passes it to the helper's TriggerBarcode as a scan. Initialize stores the helper
 * and switches it to event-callback mode.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.WindowsCE.Forms;

namespace Selvirio.Device.Instances
{
    public class HandInputBarcodeDevice : MessageWindow,IBarcodeScanDeviceMember
    {
        private const int WM_COPYDATA = 0x4A;

        public HandInputBarcodeDevice()
        {
            // A fixed GUID literal, upper-cased, becomes the window text.
            Text = new Guid("C3B0F9F2-176F-4AB1-9EE3-614F3F59F3B7").ToString().ToUpper();
        }

        #region Implementation of IBarcodeScanDeviceMember

        protected override void WndProc(ref Message m)
        {
            // Messages that arrive before Start or after Stop are passed on unprocessed.
            if (m.Msg == WM_COPYDATA && CanAccept)
            {
                int offsetBit = 0;
                // LParam points to a COPYDATASTRUCT. With 4-byte pointers its fields sit at
                // offsets 0, 4 and 8, and cbData at offset 4 is the payload length in bytes.
                IntPtr pData = (IntPtr) Marshal.ReadInt32(m.LParam);
                offsetBit += 4;
                int cbData = Marshal.ReadInt32(m.LParam, offsetBit);
                offsetBit += 4;
                if (cbData > 0)
                {
                    IntPtr pBarcodeData = (IntPtr)Marshal.ReadInt32(m.LParam, offsetBit);
                    offsetBit = 0;
                    var unkonwData = new System.Collections.Generic.List<byte>();
                    for (int i = 0; i <cbData ; i++)
                    {
                        unkonwData.Add(Marshal.ReadByte(pBarcodeData, offsetBit));
                        offsetBit += 1;
                    }
                    // Encoding.Unicode is UTF-16 little-endian, so a cbData of 8 gives 4
                    // characters.
                    var unknowString = Encoding.Unicode.GetString(unkonwData.ToArray(), 0, unkonwData.Count);
                    ScanDeviceHelper.TriggerBarcode(new ScanReceiveArgs(){Text = unknowString});
                }
            }
            base.WndProc(ref m);
        }
        private bool CanAccept { get; set; }

        public void Start()
        {
            CanAccept = true;
        }

        public void Stop()
        {
            CanAccept = false;
        }

        public void Initialize(IBarcodeScanDeviceHelper scanDeviceBox)
        {
            //update trigger type
            ScanDeviceHelper = scanDeviceBox;
            scanDeviceBox.TriggerType = ScanTriggerType.EventCallback_3;
        }

        public void PlaySound(int soundLevel)
        {
        }

        public IBarcodeScanDeviceHelper ScanDeviceHelper { get; set; }
        #endregion
    }
}
