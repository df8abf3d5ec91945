namespace Selvirio.Device
{
    /// <summary>
    /// 声音
    /// </summary>
    public enum BarcodeBeepLevel
    {
        /// <summary>
        /// 警告（低）
        /// </summary>
        LevelWarn = 0,
        /// <summary>
        /// 错误（高）
        /// </summary>
        LevelError = 1,
        /// <summary>
        /// 普通提示
        /// </summary>
        LevelInfo = 2,
        /// <summary>
        /// 完成操作提示
        /// </summary>
        LevelFinish = 3
    }
}
