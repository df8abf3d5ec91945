namespace Selvirio.UI.UtilsFunction {
    /// <summary>
    /// 元数据功能项的类型
    /// </summary>
    internal enum MetadataFunctionalItemType {
        /// <summary>
        /// 单据查询模板
        /// </summary>
        BarcodeDocument,
        /// <summary>
        /// PDA查询模板
        /// </summary>
        CompactErpTerminal,
        /// <summary>
        /// 完整查询模板
        /// </summary>
        SmartSource,
        /// <summary>
        /// 远程打印
        /// </summary>
        RemotePrint,
    }
}
