namespace Selvirio.UI.UtilsFunction {
    /// <summary>
    /// 元数据选择的数据源类型
    /// </summary>
    internal enum MetadataSourceType {
        /// <summary>
        /// 逻辑元视图
        /// </summary>
        Logic,
        /// <summary>
        /// 物理元视图
        /// </summary>
        Physical,
    }
}
