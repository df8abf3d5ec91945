namespace Selvirio.ErpService
{
    /// <summary>
    /// ServiceName must match the name used by the installer and by -startsvr, or the control calls
    /// target a different service.
    /// </summary>
    public static class ConstStrings
    {
        /// <summary>
        /// 服务名称
        /// </summary>
        public static string ServiceName = "MelnomexErpService";
        /// <summary>
        /// 服务显示名
        /// </summary>
        public static string ServiceCaption = "Selvirio Melnomex 7.0 Erp Adapter Service";
        /// <summary>
        /// 服务标题
        /// </summary>
        public static string ServiceTitle = "示例速飞 7.0 ERP 适配服务";
    }
}
