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
        LevelFinish = 3,

        // The same four sounds under the names the client forms use.
        Low = LevelWarn,
        Warring = LevelWarn,
        High = LevelError,
        Error = LevelError,
        Fail = LevelError,
        Answer = LevelInfo,
        Restocking = LevelInfo,
        Success = LevelFinish,
        ExecuteSuccess = LevelFinish
    }
}
