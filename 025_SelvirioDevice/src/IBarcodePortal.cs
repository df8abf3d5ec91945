using System;
using System.Windows.Forms;

namespace Selvirio.Device
{
    /// <summary>
    /// 扫描设备触发事件
    /// </summary>
    /// <param name="device">扫描设备</param>
    /// <param name="barcode">扫描数据</param>
    public delegate void BarcodeEventHandler(IBarcodeDevice device, string barcode);

    /// <summary>
    /// 扫描设备的适配器，用于管理扫描设备
    /// </summary>
    public interface IBarcodePortal
    {
        /// <summary>
        /// 注册设备
        /// </summary>
        /// <param name="device"></param>
        void RegisterDevice(IBarcodeDevice device);
        /// <summary>
        /// 取消注册设备
        /// </summary>
        /// <param name="device"></param>
        void UnRegisterDevice(IBarcodeDevice device);

        /// <summary>
        /// 触发扫描事件
        /// </summary>
        /// <param name="device"></param>
        /// <param name="barcode"></param>
        void InvokeBarcodeEvent(IBarcodeDevice device, String barcode);

        /// <summary>
        /// 扫描发生时，通知
        /// </summary>
        event BarcodeEventHandler OnBarcode;

        /// <summary>
        /// 播放提示音
        /// </summary>
        /// <param name="beepLevel"></param>
        void Sound(BarcodeBeepLevel beepLevel);

        /// <summary>
        /// 获得当前活动窗体
        /// </summary>
        /// <returns></returns>
        Form GetActiveForm();
    }
}
