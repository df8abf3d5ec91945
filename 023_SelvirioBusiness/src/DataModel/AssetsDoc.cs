namespace Selvirio.Business.DataModel
{
    /// <summary>
    /// 实例资产模型常量与类
    /// </summary>
    public static class AssetsDoc
    {
        /// <summary>
        /// 资产存储表
        /// </summary>
        public const string StoreTable = "t_lc_app_assets_list";
       
    }
}
