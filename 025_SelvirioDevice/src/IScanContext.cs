namespace Selvirio.Device
{
    /// <summary>
    /// 扫描设备触发数据项
    /// </summary>
    public interface IScanContext
    {
        /// <summary>
        /// 输出数据
        /// </summary>
        string Text { get; }

    }
}
