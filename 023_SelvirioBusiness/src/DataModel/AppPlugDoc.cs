/*
 * Holds the fixed names for stored application instance configuration: the configuration document
 * name, its instance key, store key and version column names, and the integer codes for instance
 * states.
 */
namespace Selvirio.Business.DataModel
{
    /// <summary>
    /// 应用实例资产文档名及属性列名定义
    /// </summary>
    public static class AppPlugDoc
    {
        /// <summary>
        /// The instance state codes run from 0 for empty, through init and online, to 3 for
        /// offline.
        /// </summary>
        public const int Val_InstanceState_Empty = 0;
        public const int Val_InstanceState_Init = 1;
        public const int Val_InstanceState_Online = 2;
        public const int Val_InstanceState_Offline = 3;

        /// <summary>
        /// 引擎配置存储文档
        /// </summary>
        public const string ConfigStoreDoc = "AppInstanceConfigDoc";

        /// <summary>
        /// 引擎实例代码存储键
        /// </summary>
        public const string Config_InstanceKey = "FInstanceKey";

        /// <summary>
        /// 引擎所在的存储区域代码
        /// </summary>
        public const string Config_StoreKey = "FStoreKey";

        /// <summary>
        /// 版本
        /// </summary>
        public const string Config_Version = "FVersion";
    }
}
