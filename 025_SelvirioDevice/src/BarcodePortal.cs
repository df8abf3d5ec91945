using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Selvirio.Device
{
    /// <summary>
    /// 扫描设备适配器
    /// </summary>
    public class BarcodePortal : IBarcodePortal
    {
        private readonly List<IBarcodeDevice> devices = new List<IBarcodeDevice>();

        public event BarcodeEventHandler OnBarcode;

        public void RegisterDevice(IBarcodeDevice device)
        {
            lock (devices)
            {
                if (!devices.Contains(device))
                    devices.Add(device);
            }
        }

        public void UnRegisterDevice(IBarcodeDevice device)
        {
            lock (devices)
            {
                devices.Remove(device);
            }
        }

        public void InvokeBarcodeEvent(IBarcodeDevice device, String barcode)
        {
            BarcodeEventHandler handler = OnBarcode;
            if (handler != null)
                handler(device, barcode);
        }

        /// <summary>
        /// 在已注册的设备上播放提示音
        /// </summary>
        public void Sound(BarcodeBeepLevel beepLevel)
        {
            IBarcodeDevice[] current;
            lock (devices)
            {
                current = devices.ToArray();
            }
            foreach (IBarcodeDevice device in current)
            {
                device.Sound(beepLevel);
            }
        }

        /// <summary>
        /// The active form of this application, else its open form that holds the focus (where no
        /// window manager reports an active window); null when the application is not in front.
        /// </summary>
        public Form GetActiveForm()
        {
            Form active = Form.ActiveForm;
            if (active != null)
                return active;
            foreach (Form form in System.Windows.Forms.Application.OpenForms)
            {
                if (form.ContainsFocus)
                    return form;
            }
            return null;
        }
    }
}
