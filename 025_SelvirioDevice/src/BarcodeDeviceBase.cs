/*
 * Base for scanning devices. Initialize stores the portal, and subclasses report each scanned code
 * through InvokeBarcode, which forwards it to that portal with the device as sender. Subclasses
 * implement Sound, Start and Stop. DeviceName defaults to the runtime type name and DeviceId to an
 * empty string, and every platform is accepted unless overridden.
 */
using System;

namespace Selvirio.Device
{
    /// <summary>
    /// 扫描设备基类
    /// </summary>
    public abstract class BarcodeDeviceBase : IBarcodeDevice
    {
        /// <summary>
        /// 设备所属的适配器，Initialize时设置
        /// </summary>
        protected IBarcodePortal Portal { get; private set; }

        /// <summary>
        /// 设备名称，默认为类型名称
        /// </summary>
        public virtual string DeviceName
        {
            get { return GetType().Name; }
        }

        public virtual string DeviceId
        {
            get { return string.Empty; }
        }

        public virtual void Initialize(IBarcodePortal barcodePortal)
        {
            Portal = barcodePortal;
        }

        public virtual bool SupportPlatform(PlatformID platformID)
        {
            return true;
        }

        public abstract void Sound(BarcodeBeepLevel beepLevel);

        public abstract void Start();

        public abstract void Stop();

        /// <summary>
        /// 把扫描到的条码交给适配器
        /// </summary>
        protected void InvokeBarcode(string barcode)
        {
            // Initialize must run before any scan is reported, because Portal stays null until
            // then.
            Portal.InvokeBarcodeEvent(this, barcode);
        }
    }
}
