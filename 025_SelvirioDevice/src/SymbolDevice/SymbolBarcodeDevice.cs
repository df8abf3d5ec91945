/*
 * Adapts DeviceScanStream to IBarcodeDevice and acts only on Windows CE: on any other platform
 * Start, Stop and Sound return at once. Start opens the reader for text labels of maximum length
 * and subscribes to both of its events. Before each scan is delivered, the portal's active form is
 * bound as the marshalling window, or the scan is cancelled if there is none. Delivered text goes
 * to InvokeBarcode. Sound plays embedded wave resources unless UseBeep selects device tones.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using Selvirio.Common;
using Symbol.Barcode;
using Symbol.Exceptions;
using Symbol.Audio;

namespace Selvirio.Device.SymbolDevice
{
    /// <summary>
    /// Symbol扫描设备类
    /// </summary>
    public class SymbolBarcodeDevice : BarcodeDeviceBase
    {
        /// <summary>
        /// Built with the parameterless constructor; Start supplies the data type and length
        /// through Initialize.
        /// </summary>
        readonly DeviceScanStream _symbolDevice = new DeviceScanStream();

        public SymbolBarcodeDevice()
        {
        }

        /// <summary>
        /// False by default, so Sound plays the wave resources unless a caller opts into device
        /// tones.
        /// </summary>
        private bool _useBeep = false;
        public bool UseBeep
        {
            get
            {
                return this._useBeep;
            }
            set
            {
                this._useBeep = value;
            }
        }

        public override bool SupportPlatform(PlatformID platformID)
        {
            if (platformID == PlatformID.WinCE)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 发出声音（提示音）
        /// </summary>
        /// <param name="beepLevel"></param>
        public override void Sound(BarcodeBeepLevel beepLevel)
        {
            if (Environment.OSVersion.Platform != PlatformID.WinCE)
            {
                return;
            }

            if (this.UseBeep == false)
            {
                // Plays the embedded wave for the level and returns without using the scanner's
                // audio controller.
                switch (beepLevel)
                {
                    case BarcodeBeepLevel.LevelWarn:
                        Win32.sndPlaySound(Properties.Resources.warn, 5);   //播放音乐
                        break;
                    case BarcodeBeepLevel.LevelError:
                        Win32.sndPlaySound(Properties.Resources.error, 4);   //播放音乐
                        break;
                    case BarcodeBeepLevel.LevelInfo:
                        Win32.sndPlaySound(Properties.Resources.Info, 5);
                        break;
                    case BarcodeBeepLevel.LevelFinish:
                        Win32.sndPlaySound(Properties.Resources.finish, 5);
                        break;
                }
                return;
            }

            // In the device-tone path, the first Sound argument reaches PlayAudio as its second
            // argument, and the last is the duration. The extra Sleep lengthens the blocking:
            // LevelWarn holds about 600 ms past its tone, and LevelFinish sleeps 50 ms after each
            // of its two tones and then 300 ms more.
            if (beepLevel == BarcodeBeepLevel.LevelInfo)
            {
                _symbolDevice.Sound(2200, 1, 0, 70);
                Thread.Sleep(100);
            }

            if (beepLevel == BarcodeBeepLevel.LevelWarn)
            {
                _symbolDevice.Sound(1000, 1, 0, 600);
                Thread.Sleep(600);
            }

            if (beepLevel == BarcodeBeepLevel.LevelError)
            {
                _symbolDevice.Sound(2000, 1, 0, 1000);
                Thread.Sleep(1000);
            }

            if (beepLevel == BarcodeBeepLevel.LevelFinish)
            {
                _symbolDevice.Sound(2200, 2, 50, 70);
                Thread.Sleep(300);
            }

        }

        /// <summary>
        /// 设备名称
        /// </summary>
        public override string DeviceName
        {
            get {
                return "SymbolDevice";
            }
        }

        /// <summary>
        /// 开启设备
        /// </summary>
        public override void Start()
        {
            if (Environment.OSVersion.Platform != PlatformID.WinCE)
            {
                return;
            }

            // Initialize runs on every Start, selecting the device again and building a fresh
            // reader before Begin enables it.
            _symbolDevice.Initialize(ReaderDataTypes.Text, ReaderDataLengths.MaximumLabel);
            _symbolDevice.Begin();
            _symbolDevice.ReadNotify += new EventHandler<ScanDataEventArgs>(_symbolDevice_ReadNotify);
            _symbolDevice.BeforeReadNotify += new EventHandler<ScanBeforeReadEventArgs>(_symbolDevice_BeforeReadNotify);
        }

        private void _symbolDevice_BeforeReadNotify(object sender, ScanBeforeReadEventArgs e)
        {
            // A null active form cancels delivery of this scan. The form, even if null, is still
            // bound, so a later ReadNotify runs on the bound form's thread.
            var f = Portal.GetActiveForm();
            if (f == null)
            {
                e.Cancel = true;
            }
            _symbolDevice.BindWindow = f;
        }

        private void _symbolDevice_ReadNotify(object sender, ScanDataEventArgs e)
        {
            // Passes only the scanned text on to the base class.
            InvokeBarcode(e.Data.Text);
        }

        /// <summary>
        /// 停止设备
        /// </summary>
        public override void Stop()
        {
            if (Environment.OSVersion.Platform != PlatformID.WinCE)
            {
                return;
            }

            // Removing a new delegate over the same method detaches the handler added in Start,
            // because delegate equality compares the target and the method.
            _symbolDevice.ReadNotify -= new EventHandler<ScanDataEventArgs>(_symbolDevice_ReadNotify);
            _symbolDevice.BeforeReadNotify -= new EventHandler<ScanBeforeReadEventArgs>(_symbolDevice_BeforeReadNotify);
            _symbolDevice.End();
        }
    }
}
