using System;

namespace Selvirio.Device
{
    /// <summary>
    /// 扫描设备
    /// </summary>
    public interface IBarcodeDevice
    {
        /// <summary>
        /// 设备名称(ID)
        /// </summary>
        string DeviceName { get; }
        /// <summary>
        /// 初始化设备
        /// </summary>
        /// <param name="barcodePortal"></param>
        void Initialize(IBarcodePortal barcodePortal);
        /// <summary>
        /// 扫描提示声音
        /// </summary>
        /// <param name="beepLevel"></param>
        void Sound(BarcodeBeepLevel beepLevel);
        /// <summary>
        /// 启动设备
        /// </summary>
        void Start();
        /// <summary>
        /// 停止设备
        /// </summary>
        void Stop();
        /// <summary>
        /// 设备ID
        /// </summary>
        string DeviceId { get; }
        /// <summary>
        /// 是否支持该平台类型
        /// </summary>
        /// <param name="platformID"></param>
        /// <returns></returns>
        bool SupportPlatform(PlatformID platformID);
    }
}
