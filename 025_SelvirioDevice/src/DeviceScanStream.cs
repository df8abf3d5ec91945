/*
 * Drives a Symbol barcode reader and the handheld's audio controller behind IScanDevice.
 * Initialize selects a reader device and allocates one ReaderData buffer. OnBegin hooks the
 * reader's notifications, enables the reader and queues the first read, and OnEnd unhooks, flushes
 * and disables it. Each completed read arrives in ProxyReadNotify, which queues the next read and
 * then raises BeforeReadNotify, which handlers can cancel. Only after that does it raise
 * ReadNotify, marshalled onto BindWindow's thread while that window still exists. The two Sound
 * overloads share one lazily created audio controller.
 */
using System.Runtime.CompilerServices;
using System;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using Selvirio.Common;
using Symbol.Barcode;
using Symbol.Exceptions;
using Symbol.Audio;
using Symbol.StandardForms;

namespace Selvirio.Device
{
    /// <summary>
    /// 扫描设备类
    /// </summary>
    public class DeviceScanStream : SyncService, IScanDevice
    {
        /// <summary>
        /// Tone length in milliseconds for the fallback beep in Sound(string,int); it is also the
        /// pause after each beep, so beeps do not run into each other.
        /// </summary>
        private const int beepLength = 200;

        /// <summary>
        /// Reader result codes that ProxyReadNotify handles specially; each is compared against the
        /// int cast of ReaderData.Result.
        /// </summary>
        private const int DeviceFailureResult = -1610612725;
        private const int ReadCancelledResult = -1610612707;
        private const int ReadIncompatibleResult = -1610612701;

        /// <summary>
        /// Created by Initialize; OnBegin and the read path use it without a null check, so
        /// Initialize must run before the session begins.
        /// </summary>
        private Reader proxyReader;
        /// <summary>
        /// A single buffer reused for every read; ReaderDataSetting recreates it if it is null and
        /// queues it only when no read is pending.
        /// </summary>
        private ReaderData readerData;
        private ReaderDataTypes ReaderDataTypes;
        private ReaderDataLengths BufferSize;
        /// <summary>
        /// The delegates are kept in fields so that OnEnd removes the exact instances that OnBegin
        /// added.
        /// </summary>
        private EventHandler ProxyReadNotifyCallback;
        private EventHandler ProxyStatusNotifyCallback;

        /// <summary>
        /// Stores the data type and buffer length for the parameterless Initialize; the device is
        /// not touched yet.
        /// </summary>
        public DeviceScanStream(ReaderDataTypes readerDataTypes, ReaderDataLengths bufferSize)
        {
            this.ReaderDataTypes = readerDataTypes;
            this.BufferSize = bufferSize;
        }

        /// <summary>
        /// Leaves the data type and length at their enum defaults unless the two-argument
        /// Initialize supplies them.
        /// </summary>
        public DeviceScanStream()
        { }

        public void Initialize()
        {
            Initialize(ReaderDataTypes, BufferSize);
        }

        /// <summary>
        /// 绑定提示
        /// </summary>
        /// <param name="readerDataTypes"></param>
        /// <param name="bufferSize"></param>
        public void Initialize(ReaderDataTypes readerDataTypes, ReaderDataLengths bufferSize)
        {
            this.ReaderDataTypes = readerDataTypes;
            this.BufferSize = bufferSize;
            this.ProxyReadNotifyCallback = this.ProxyReadNotify;
            this.ProxyStatusNotifyCallback = this.ProxyStatusNotify;

            // A null result aborts initialization with an exception before any reader or buffer is
            // created.
            var selectedDevice = SelectDevice.Select(Symbol.Barcode.Device.Title, Symbol.Barcode.Device.AvailableDevices);
            if (selectedDevice == null)
                throw new Exception("Can't find " + Symbol.Barcode.Device.Title + " in Symbol.StandardForms.SelectDevice.Select Method");

            // The reader and its buffer are built for the selected device name, using the
            // requested data type and length.
            this.proxyReader = new Reader(new Symbol.Barcode.Device(selectedDevice.DeviceName));
            this.readerData = new ReaderData(readerDataTypes, bufferSize);
        }

        private Form _bindWindow = null;
        /// <summary>
        /// 绑定主窗口,扫描器通知数据到绑定窗口
        /// </summary>
        public Form BindWindow
        {
            get
            {
                return _bindWindow;
            }
            set
            {
                _bindWindow = value;

                // 默认为主窗口进程
                if (_bindWindow != null)
                {
                    // The handle is captured at assignment and checked with IsWindow on each read.
                    // Assigning null keeps the last handle, but ProxyReadNotify ignores it because
                    // BindWindow is then null.
                    this.BindWindowHandle = _bindWindow.Handle;
                }
            }
        }

        private IntPtr BindWindowHandle { get; set; }

        public event EventHandler<ScanDataEventArgs> ReadNotify;
        public event EventHandler<ScanBeforeReadEventArgs> BeforeReadNotify;

        private void ProxyStatusNotify (object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Queues the next asynchronous read into readerData. The IsPending check keeps repeated
        /// calls from queuing a second request. Any exception is swallowed and reported as false,
        /// and ProxyReadNotify then stops before raising events.
        /// </summary>
        private bool ReaderDataSetting ()
        {
            try
            {
                if (this.readerData == null)
                {
                    this.readerData = new ReaderData(this.ReaderDataTypes, this.BufferSize);
                }
                if (this.readerData.IsPending == false)
                {
                    this.proxyReader.Actions.Read(this.readerData);
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        private void ProxyReadNotify (object sender, EventArgs e)
        {
            // Takes the completed result; its Result code decides whether to recover, ignore or
            // deliver it.
            var readdata = this.proxyReader.GetNextReaderData();
            switch ((int)readdata.Result)
            {
                // A device failure is recovered by cycling the reader off and on; the next read is
                // then re-queued.
                case DeviceFailureResult:
                    this.proxyReader.Actions.Disable();
                    this.proxyReader.Actions.Enable();
                    this.ReaderDataSetting();
                    return;
                // A cancelled read is dropped without queuing another one.
                case ReadCancelledResult:
                    return;
                case (int)Symbol.Results.SUCCESS:
                    break;
                // Any other failure re-queues the read and delivers nothing. The
                // incompatible-result code is the exception: it throws out of the notification
                // handler.
                default:
                    if ((int)readdata.Result == ReadIncompatibleResult)
                        throw new Exception("Application Error 请重启设备");
                    this.ReaderDataSetting();
                    return;
            }

            // The next read is queued before the current text is delivered, so scanning continues
            // while handlers run; if queuing fails, this scan is not reported.
            if (this.ReaderDataSetting() == false)
            {
                return;
            }

            // Copying the delegate to a local keeps a concurrent unsubscribe from nulling it
            // between the null check and the call.
            var beforeReadNotify = this.BeforeReadNotify;
            if (beforeReadNotify != null)
            {
                // Handlers may set Cancel to suppress ReadNotify for this scan; the next read is
                // already queued either way.
                var e2 = new ScanBeforeReadEventArgs(readdata.Text);
                beforeReadNotify(this, e2);
                if (e2.Cancel == true)
                {
                    return;
                }
            }

            var readNotify = this.ReadNotify;
            if (readNotify != null)
            {
                // 如果绑定了窗体
                if (this.BindWindow != null)
                {
                    // 该窗体没有释放
                    if (WindowsCeApi.IsWindow(BindWindowHandle))
                    {
                        // 用主窗体线程执行事件
                        BindWindow.Invoke(readNotify, this, new ScanDataEventArgs(readdata.Text));
                    }
                    else
                    {
                        // 窗体已释放则直接执行事件
                        readNotify(this, new ScanDataEventArgs(readdata.Text));
                    }
                }
                else
                {
                    // 直接执行事件
                    readNotify(this, new ScanDataEventArgs(readdata.Text));
                }
            }
        }

        /// <summary>
        /// Ends the session if it is still started, then disposes the reader together with its
        /// buffer, and then the audio controller. Each field is nulled so it is not disposed twice.
        /// </summary>
        protected override void OnDispose()
        {
            if (this.IsStart)
            {
                this.End();
            }

            if (this.proxyReader != null)
            {
                this.proxyReader.Dispose();
                this.proxyReader = null;
                this.readerData.Dispose();
                this.readerData = null;
            }

            if (this._audio != null)
            {
                this._audio.Dispose();
                this._audio = null;
            }
        }

        protected override void OnBegin()
        {
            // Handlers are attached before Enable so that notifications from the newly enabled
            // reader have a target.
            this.proxyReader.StatusNotify += this.ProxyStatusNotifyCallback;
            this.proxyReader.ReadNotify += this.ProxyReadNotifyCallback;

            try
            {
                this.proxyReader.Actions.Enable();
            }
            catch (OperationFailureException x)
            {
                // If Enable fails, the failure is reported as the scanner being held by another
                // program, keeping the original Result code.
                throw new OperationFailureException("Scanning equipment has been occupied,If you have enabled ScanSamp2 or ScanWedge program, please exit.", x.Result);
            }
            if (this.proxyReader.Parameters != null)
            {
                // Zeroes the reader's own good-read beep, leaving audible feedback to callers of
                // Sound.
                this.proxyReader.Parameters.Feedback.Success.BeepTime = 0;
            }
            // Queues the first read; later reads are queued from ProxyReadNotify.
            this.ReaderDataSetting();
        }

        protected override void OnEnd()
        {

            if (this.IsStart == false)
            {
                return;
            }

            // Removes the same delegate instances, discards queued reads with Flush, then disables
            // the reader. The reader and buffer stay allocated until OnDispose.
            if (this.proxyReader != null)
            {
                this.proxyReader.ReadNotify -= this.ProxyReadNotifyCallback;
                this.proxyReader.StatusNotify -= this.ProxyStatusNotifyCallback;
                this.proxyReader.Actions.Flush();
                this.proxyReader.Actions.Disable();
            }
        }


        /// <summary>
        /// Created on the first Sound call from the first available audio device. It stays null
        /// when the device list is empty, and both Sound overloads then return silently.
        /// </summary>
        private Symbol.Audio.Controller _audio;

        /// <summary>
        /// 发出声音
        /// </summary>
        /// <param name="waveFile"></param>
        /// <param name="times"></param>
        public void Sound(string waveFile,int times)
        {
            // Zero or negative counts are raised to one, so at least one sound plays.
            if (times < 1)
                times = 1;

            if (_audio == null)
            {
                // Double-checked creation under lock(this), so concurrent first calls build only
                // one controller.
                lock (this)
                {
                    if (_audio == null && Symbol.Audio.Device.AvailableDevices.Length > 0)
                        _audio = new Symbol.Audio.StandardAudio(Symbol.Audio.Device.AvailableDevices[0]);
                }
            }
            if (_audio == null)
                return;

            var bCustomFile = false;

            // The volume is set on every call, before either playback path runs.
            _audio.BeeperVolume = 3;

            // bCustomFile reflects only the last attempt. With times 2, a first play that succeeds
            // and a second that throws leave it false, so two fallback beeps follow.
            if (string.IsNullOrEmpty(waveFile) == false && File.Exists(waveFile))
            {
                for (int i = 0; i < times; i++)
                {
                    try
                    {
                        _audio.PlayWaveFile(waveFile);
                        bCustomFile = true;
                    }
                    catch
                    {
                        bCustomFile = false;
                    }

                    // A 100 ms gap follows each wave play, whether it succeeded or failed.
                    Thread.Sleep(100);
                }
            }

            // Reached when no existing file was given or the last play failed. It plays times
            // beeps of 200 ms, passing 4000 as PlayAudio's second argument, and sleeps 200 ms
            // after each beep.
            if (bCustomFile == false)
            {
                for (int i = 0; i < times; i++)
                {
                    _audio.PlayAudio(beepLength, 4000);
                    Thread.Sleep(beepLength);
                }
            }
        }

        /// <summary>
        /// 使用设备声音
        /// </summary>
        /// <param name="beepLevel"></param>
        /// <param name="times"></param>
        /// <param name="timesCompartment"></param>
        /// <param name="duration"></param>
        /// 声音的频率。从 0 到 5,000 赫兹。如果该参数为空，则不会更改当前频率 
        /// 声音的持续时间（以毫秒为单位）。值为 O 表示"无限期"（声音继续播放，直到再一次调用 ​PlayAudio 方法）。如果该参数为空，则不会更改当前持续时间
        public void Sound(int beepLevel, int times, int timesCompartment, int duration)
        {
            // Creates the controller lazily, the same way as the other overload.
            if (_audio == null)
            {
                lock (this)
                {
                    if (_audio == null && Symbol.Audio.Device.AvailableDevices.Length > 0)
                        _audio = new Symbol.Audio.StandardAudio(Symbol.Audio.Device.AvailableDevices[0]);
                }
            }
            if (_audio == null)
                return;

            // Unlike the other overload, times is not clamped: zero or less plays nothing. Each
            // tone is PlayAudio(duration, beepLevel) followed by a pause of timesCompartment,
            // including after the last tone. For example, (2200, 2, 50, 70) plays two 70 ms tones
            // and sleeps 50 ms after each.
            for (int i = 0; i < times; i++)
            {
                _audio.PlayAudio(duration,beepLevel);
                Thread.Sleep(timesCompartment);
            }
        }
    }
}
