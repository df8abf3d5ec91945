/*
 * A barcode device with no hardware of its own: Start, Stop and Sound do nothing, and barcodes
 * reach the portal only when other code calls SendBarcode with the text. Initialize must run
 * first, because SendBarcode uses the portal it stores.
 */
using System;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;

namespace Selvirio.Device
{
    /// <summary>
    /// PDA使用设备扫描枪</summary>
    public class ManualBarcodeDevice : IBarcodeDevice
    {
        private IBarcodePortal Protal;

        /// <summary>
        /// 使用设备扫描枪，设备名称
        /// </summary>
        public string DeviceName
        {
            get { return "ManualBarcodeDevice"; }
        }

        public void Initialize(IBarcodePortal barcodePortal)
        {
            Protal = barcodePortal;
        }

        /// <summary>
        /// 不播放扫描声音
        /// </summary>
        /// <param name="beepLevel"></param>
        public void Sound(BarcodeBeepLevel beepLevel)
        {
        }

        /// <summary>
        /// 开始接收外设
        /// </summary>
        public void Start()
        {
        }

        /// <summary>
        /// 停止接收外设
        /// </summary>
        public void Stop()
        {
        }

        /// <summary>
        /// 设备Id, 可以满足同一个设备类型，可以同时运行需求。
        /// </summary>
        /// <remarks>
        /// 设备Id，也可能是条码打印的打印机的名称。
        /// </remarks>
        public string DeviceId
        {
            // Empty, because this device has no identifier that tells instances apart.
            get { return string.Empty; }
        }

        public bool SupportPlatform(PlatformID platformID)
        {
            return true;
        }

        /// <summary>
        /// 发送条码
        /// </summary>
        /// <param name="barcode"></param>
        public void SendBarcode(string barcode)
        {
            // Raises the portal's barcode event on the active form's UI thread through Invoke,
            // which waits for the handler to finish; if there is no active form, the barcode is
            // dropped.
            Form Activeform = Protal.GetActiveForm();
            if (Activeform == null) return;
            Activeform.Invoke((ThreadStart)delegate
            {
                Protal.InvokeBarcodeEvent(this, barcode);
            });
        }
    }
}
