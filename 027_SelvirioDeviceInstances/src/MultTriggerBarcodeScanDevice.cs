/*
 * Sits between a scanner member and its driver. The member calls TriggerBarcode with each scan,
 * and TriggerType decides the route. Modes 1 and 2 replay the text as key events, with mode 2
 * adding Enter, while mode 3 raises ScanReceived on InvokeForm's thread when that form's window
 * still exists. Keys added with RegisterEventKeyAscii are registered as hot keys on this window
 * when Start runs, and WM_HOTKEY messages then raise DeviceKeyDown or DeviceKeyUp. Start also
 * starts the member the first time, and Stop unregisters the keys and stops it; both lock this
 * instance, as the event accessors do.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using Selvirio.Common;
using Microsoft.WindowsCE.Forms;
using Message = Microsoft.WindowsCE.Forms.Message;

namespace Selvirio.Device.Instances
{
    /// <summary>
    /// Trigger mode
    /// </summary>
    public class MultTriggerBarcodeScanDevice:MessageWindow,IBarcodeScanDeviceHelper
    {
        #region Fields
        
        private const int WM_HOTKEY = 0x0312;
        /// <summary>
        /// True between a successful Start and the next Stop, which keeps the member from being
        /// started twice.
        /// </summary>
        private bool IsStart;
        /// <summary>
        /// Form on which event callbacks are invoked.
        /// </summary>
        private Form _invokeForm;
        /// <summary>
        /// Captured when InvokeForm is set, so IsWindow can later tell whether that form's window
        /// still exists.
        /// </summary>
        private IntPtr _invokeFormHandle;
        private EventHandler<ScanReceiveArgs> _scanReceived;
        private EventHandler<KeyPressEventArgs> _deviceKeyDown;
        private EventHandler<KeyPressEventArgs> _deviceKeyUp;
        /// <summary>
        /// Hot keys to register; an Id of 0 marks one that is not registered yet.
        /// </summary>
        private readonly List<RegisterKeyInfo> _hotKeys=new List<RegisterKeyInfo>();

        #endregion

        #region Constructors

        public MultTriggerBarcodeScanDevice()
        {
            // Without a given trigger type, scans are typed as keystrokes followed by Enter.
            TriggerType= ScanTriggerType.SimulateKeyDownAndEnter_2;
        }

        public MultTriggerBarcodeScanDevice(ScanTriggerType triggerType)
        {
            TriggerType = triggerType;
        }

        #endregion

        #region Methods

        private int LOWORD(int l) 
        {
            return (short)l;
        }

        private int HIWORD(int l) {
            return ((short) (((l) >> 16) & 0xffff));
        }

        /// <summary>
        /// Modifier values 1, 2, 4 and 8 map to Alt, Control, Shift and Win; any other value leaves
        /// ModifierKey at its default.
        /// </summary>
        private KeyPressEventArgs CreateHotKeyArgs(int keyAscii, int modifierKey)
        {
            KeyPressEventArgs args = new KeyPressEventArgs();
            args.KeyAscii = keyAscii;
            switch (modifierKey)
            {
                case 0x0001:
                    args.ModifierKey = ModifierKey.Alt;
                    break;
                case 0x0002:
                    args.ModifierKey = ModifierKey.Control;
                    break;
                case 0x0003:
                    break;
                case 0x0004:
                    args.ModifierKey = ModifierKey.Shift;
                    break;
                case 0x0008:
                    args.ModifierKey = ModifierKey.Win;
                    break;
            }
            return args;
        }

        /// <summary>
        /// The handler is read once into a local, and that same delegate is the one called. With a
        /// live InvokeForm, the call runs on that form's thread through Control.Invoke, which waits
        /// for it to finish; otherwise it runs on the caller's thread.
        /// </summary>
        protected virtual void OnInvokeEventcallbackHandler(ScanReceiveArgs args)
        {
            var handler = _scanReceived;
            if (InvokeForm != null && WindowsCeApi.IsWindow(_invokeFormHandle))
            {
                InvokeForm.Invoke(handler, new object[] { this, args });
            }
            else
            {
               handler(this,args);
            }
        }

        /// <summary>
        /// Drops scans that arrive while one is still being handled; the flag is reset even if a
        /// handler throws.
        /// </summary>
        protected virtual void EventCallbackHandler(ScanReceiveArgs scanReceiveArgs)
        {
            if (_scanReceived == null)
                return;
            //Prevent another reception before processing a scan
            if (IsBuzy)
            {
                return;
            }
            IsBuzy = true;
            try
            {
                OnInvokeEventcallbackHandler(scanReceiveArgs);
            }
            finally
            {
                IsBuzy = false;
            }
        }

        /// <summary>
        /// Sends a key-down, waits 15 ms, then sends a key-up (flag 0x0002). The character's low
        /// byte is used as the virtual-key code.
        /// </summary>
        protected void KeyPressByVirtualKey(char virtualKey)
        {
            WindowsCeApi.keybd_event((byte)virtualKey, 0, 0, 0);
            Thread.Sleep(15);
            //send key up
            WindowsCeApi.keybd_event((byte)virtualKey, 0, 0x0002, 0);
        }

        protected virtual void SimulateHandler(ScanReceiveArgs scanReceiveArgs)
        {
            string text = scanReceiveArgs.Text;
            // Each character is pressed in turn, so "12" becomes presses of '1' then '2', and mode
            // 2 then adds '\r' as Enter.
            foreach (char ch in text)
            {
                KeyPressByVirtualKey(ch);
            }
            if ( TriggerType == ScanTriggerType.SimulateKeyDownAndEnter_2)
            {
                KeyPressByVirtualKey('\r');
            }
        }

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_HOTKEY)
            {
                // In WM_HOTKEY the low word of LParam holds the modifiers and the high word holds
                // the key. For example, LParam 0x00410000 gives key 0x41 with modifiers 0, which
                // is handled as a key-down.
                int keyAscii = HIWORD((int)m.LParam);
                int modifierKey = LOWORD((int) m.LParam);
                // Only modifier 0 (key down) and 0x1000 (key up) raise events; every message still
                // reaches base.WndProc.
                if (modifierKey == 0 && _deviceKeyDown != null)
                {
                    _deviceKeyDown(this, CreateHotKeyArgs(keyAscii, modifierKey));
                }
                else if (modifierKey == 0x1000 && _deviceKeyUp!=null)
                {
                    _deviceKeyUp(this, CreateHotKeyArgs(keyAscii, modifierKey));
                }
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// Throws when no member is set, so a member must be assigned before the first Start.
        /// </summary>
        protected void OnStart()
        {
            if (ScanDevice == null)
                throw new NullReferenceException("ScanDevice can't be null!");
            ScanDevice.Start();
        }

        protected void OnStop()
        {
            if (ScanDevice==null)
            {
                return;
            }
            ScanDevice.Stop();
        }

        public void Start()
        {
            lock (this)
            {
                bool res = true;
                RegisterKeyInfo key=new RegisterKeyInfo();
                // Only entries with Id 0 are registered, so a repeated Start leaves keys that are
                // already registered alone. Each new key gets a global atom made from a fresh GUID
                // string, and the atom minus 0xC000 becomes its hot-key id. The loop stops at the
                // first failure, and the exception names that entry's modifier and key, such as
                // "Control+65". Keys registered before the failure stay registered, and the member
                // is not started.
                for (var i = 0; i < _hotKeys.Count;i++)  
                {
                    RegisterKeyInfo info= _hotKeys[i];
                    if (info.Id==0)
                    {
                        var atom = WindowsCeApi.GlobalAddAtom(Guid.NewGuid().ToString());
                        res = WindowsCeApi.RegisterHotKey(Hwnd, atom - 0xC000, (int) info.ModifierKey, info.KeyAscii);
                        key = _hotKeys[i];
                        if (res)
                            key.Id = atom - 0xC000;
                    }
                    if (!res)
                        break;
                }
                if (!res)
                    throw new Exception(string.Format(@"Register hotKey:{0}{1} failed!", key.ModifierKey == ModifierKey.None ? "" : key.ModifierKey.ToString() + "+",key.KeyAscii));
                if (!IsStart)
                {
                    OnStart();
                    IsStart = true;
                }
            }
        }

        public void Stop()
        {
            // A Stop before Start, or a second Stop, returns at once.
            if (!IsStart)
                return;
            lock (this)
            {
                foreach (var hotKey in _hotKeys)
                {
                    // Resetting Id to 0 lets the next Start register the key again.
                    if (hotKey.Id != 0)
                    {
                        WindowsCeApi.UnregisterHotKey(Hwnd, hotKey.Id);
                        WindowsCeApi.GlobalDeleteAtom((short) hotKey.Id);
                        hotKey.Id = 0;
                    }
                }
                OnStop();
                IsStart = false;
            }
        }
        #endregion

        #region Events

        public event EventHandler<ScanReceiveArgs> ScanReceived
        {
            // Synchronized accessors lock on this instance, the same lock that Start and Stop
            // take.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                _scanReceived += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                _scanReceived -= value;
            }
        }

        public event EventHandler<KeyPressEventArgs> DeviceKeyDown
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                _deviceKeyDown += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                _deviceKeyDown -= value;
            }
        }

        public event EventHandler<KeyPressEventArgs> DeviceKeyUp
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                _deviceKeyUp += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                _deviceKeyUp -= value;
            }
        }
        #endregion

        #region Implemented IBarcodeScanDeviceHelper members
        

        private bool IsBuzy { get; set; }
        public Form InvokeForm
        {
            get
            {
                return _invokeForm;
            }
            set
            {
                _invokeForm = value;
                // A null form clears the handle, so callbacks then run on the caller's thread.
                _invokeFormHandle = value != null ? value.Handle : IntPtr.Zero;
            }
        }

        public ScanTriggerType TriggerType { get; set; }

        public IBarcodeScanDeviceMember ScanDevice { get; set; }
        /// <summary>
        /// Called by the member for each scan; TriggerType None, or any value not listed, discards
        /// the scan.
        /// </summary>
        public void TriggerBarcode(ScanReceiveArgs scanReceiveArgs)
        {
            switch (TriggerType)
            {
                case ScanTriggerType.SimulateKeyDown_1:
                case ScanTriggerType.SimulateKeyDownAndEnter_2:
                    SimulateHandler(scanReceiveArgs);
                    break;
                case ScanTriggerType.EventCallback_3:
                    EventCallbackHandler(scanReceiveArgs);
                    break;
                case ScanTriggerType.None:
                default:
                    break;
            }
        }

        public void RegisterEventKeyAscii(ModifierKey modifierKey, int keyAscii)
        {
            RegisterKeyInfo key = new RegisterKeyInfo {ModifierKey = modifierKey,KeyAscii = keyAscii};
            // Contains uses the Equals override, so a key with the same modifier and key code is
            // added only once, whatever its Id.
            if (_hotKeys.Contains(key))
                return;
            _hotKeys.Add(key);
        }

        private class RegisterKeyInfo
        {
            public ModifierKey ModifierKey { get; set; }

            public int KeyAscii { get; set; }

            public int Id { get; set; }

            public override bool Equals(object obj)
            {
                if (ReferenceEquals(null, obj)) return false;
                if (obj.GetType() != typeof (RegisterKeyInfo)) return false;
                return Equals((RegisterKeyInfo) obj);
            }

            private bool Equals(RegisterKeyInfo other)
            {
                return Equals(other.ModifierKey, ModifierKey) && other.KeyAscii == KeyAscii;
            }
        }

        #endregion

    }
}
