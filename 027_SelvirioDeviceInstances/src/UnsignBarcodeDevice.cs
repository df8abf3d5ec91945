/*
 * Drives a serial-port barcode scanner through native scanner and vibrator calls. Initialize
 * stores the helper that DataReceived later calls, so it runs before Start. Start powers up the
 * scanner and opens COM2. Each DataReceived event reads the pending bytes as ASCII, vibrates and
 * passes the text to TriggerBarcode. Stop powers the scanner down and releases the port.
 */
using Microsoft.WindowsCE.Forms;

using System;
using System.Text;
using System.Runtime.InteropServices;
using System.IO.Ports;
using System.Threading;

namespace Selvirio.Device.Instances
{
    public class UnsignBarcodeDevice : IBarcodeScanDeviceMember
    {
        /// <summary>
        /// 开机
        /// </summary>
        /// <returns></returns>
        [DllImport("SCANNERDLL.dll")]
        static extern bool ScannerPowerUp();
        /// <summary>
        /// 关机
        /// </summary>
        /// <returns></returns>
        [DllImport("SCANNERDLL.dll")]
        static extern bool ScannerPowerDown();
        /// <summary>
        /// 扫描
        /// </summary>
        /// <returns></returns>
        [DllImport("SCANNERDLL.dll")]
        static extern bool StartScan();

        /// <summary>
        /// 扫描停止
        /// </summary>
        /// <returns></returns>
        [DllImport("SCANNERDLL.dll")]
        static extern bool StopScan();

        /// <summary>
        /// 打开震动
        /// </summary>
        [DllImport("GPIODLL.dll")]
        static extern void OpenVibrator();

        /// <summary>
        /// 关闭震动
        /// </summary>
        [DllImport("GPIODLL.dll")]
        static extern void CloseVibrator();

        [DllImport("CoreDll.DLL", EntryPoint = "PlaySound", SetLastError = true)]
        extern static int PlaySound(string szSound, IntPtr hMod, FLAGS flags);

        SerialPort serialPort;
        /// <summary>
        /// Start stores whatever this method returns, so the port an override builds is the one
        /// that gets opened and read.
        /// </summary>
        protected virtual SerialPort OnCreateSerialPort()
        {
            return serialPort = new SerialPort("COM2")
            {
                BaudRate = 9600,
                DataBits = 8,
                ReadBufferSize = 4096,
                WriteBufferSize = 2048,
                StopBits = StopBits.One,
            };
        }

        void ScanDeviceBox_DeviceKeyUp(object sender, KeyPressEventArgs e)
        {
            // Other key codes are ignored. StopScan before StartScan restarts a scan that may
            // still be running.
            if (e.KeyAscii == 0x82)
            {
                StopScan();
                StartScan();
            }
        }

        void serialPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            // The 50 ms wait lets more bytes of the same barcode arrive, so BytesToRead covers
            // more of it in one read.
            Thread.Sleep(50);
            byte[] szData;
            szData = new byte[serialPort.BytesToRead];
            serialPort.Read(szData, 0, szData.Length);
            
            // The vibrator stays on through the callback and a 30 ms pause, which gives a short
            // pulse for each scan.
            OpenVibrator();

            var barcodeString = Encoding.ASCII.GetString(szData, 0, szData.Length);
            var scanReceiveArgs = new ScanReceiveArgs()
            {
                Text = barcodeString,
            };
            // This runs on the thread that raises DataReceived, which for SerialPort is not the UI
            // thread.
            this.ScanDeviceHelper.TriggerBarcode(scanReceiveArgs);

            Thread.Sleep(30);
            CloseVibrator();
        }

        /// <summary>
        /// StopScan runs before ScannerPowerUp so that a scan left running is cleared.
        /// </summary>
        public void Start()
        {
            StopScan();
            ScannerPowerUp();

            serialPort = this.OnCreateSerialPort();
            serialPort.Open();

            serialPort.DataReceived += serialPort_DataReceived;
        }

        public void Stop()
        {
            StopScan();
            ScannerPowerDown();
            CloseVibrator();

            // The null check lets Stop run when no port was opened or when Stop has already run.
            // Unsubscribing before Close leaves no handler attached to the disposed port.
            if (serialPort != null)
            {
                serialPort.DataReceived -= serialPort_DataReceived;
                serialPort.Close();
                serialPort.Dispose();
                serialPort = null;
            }
        }

        public void Initialize(IBarcodeScanDeviceHelper scanDeviceBox)
        {
            this.ScanDeviceHelper = scanDeviceBox;
            this.ScanDeviceHelper.DeviceKeyUp += ScanDeviceBox_DeviceKeyUp;
            // Registers, with no modifier, the same key code that ScanDeviceBox_DeviceKeyUp
            // checks.
            this.ScanDeviceHelper.RegisterEventKeyAscii(ModifierKey.None, 0x82);
        }

        public void PlaySound(int soundLevel)
        {
            PlaySound("", IntPtr.Zero, FLAGS.SND_ASYNC);
        }

        public IBarcodeScanDeviceHelper ScanDeviceHelper { get; set; }


    }

    /// <summary>
    /// Flag values for the CoreDll PlaySound import. They can be combined with OR, but only
    /// SND_ASYNC is used here.
    /// </summary>
    public enum FLAGS
    {
        SND_SYNC = 0x0000,
        SND_ASYNC = 0x0001,
        SND_NODEFAULT = 0x0002,
        SND_MEMORY = 0x0004,
        SND_LOOP = 0x0008,
        SND_NOSTOP = 0x0010,
        SND_NOWAIT = 0x00002000,
        SND_ALIAS = 0x00010000,
        SND_ALIAS_ID = 0x00110000,
        SND_FILENAME = 0x00020000,
        SND_RESOURCE = 0x00040004,
    }
}
