namespace Selvirio.Business.PrintService
{
    /// <summary>
    /// 远程打印使用的SQL. {0} 为调用方按位置传入的值(由DbAccess合并并转义).
    /// </summary>
    internal static class PrintServiceSql
    {
        /// <summary>终端打印映射行(FPrintConfigID)</summary>
        public const string Sql_GetSettingRow = "Select * From T_ErpTerminal_Print Where FRowID = '{0}'";

        /// <summary>打印配置的所属账套</summary>
        public const string Sql_GetPrintSettingConfigOwnerId = "Select FOwnerID From T_PrintSetting_Config Where FRowID = '{0}'";

        /// <summary>打印配置的数据源行(FSourceID)</summary>
        public const string Sql_GetConfigSource = "Select * From T_PrintSetting_Config_Source Where FConfigID = '{0}'";

        /// <summary>数据源的查询参数(FLinkColumnID, FParamName)</summary>
        public const string Sql_GetMapping = "Select * From T_PrintSetting_Config_Filter Where FSourceID = '{0}' Order By FOrder";

        /// <summary>终端打印映射的取值列(FFilterID, FColumnName)</summary>
        public const string Sql_GetPrintFilter = "Select * From T_ErpTerminal_PrintFilter Where FPrintID = '{0}'";

        /// <summary>打印配置的查询参数</summary>
        public const string Sql_GetPrintConfig_Params = "Select t1.* From T_PrintSetting_Config_Filter t1 Inner Join T_PrintSetting_Config_Source t2 On t2.FRowID = t1.FSourceID Where t2.FConfigID = '{0}' Order By t1.FOrder";

        /// <summary>打印配置可用的打印机(FRowID, FPrinterName)</summary>
        public const string Sql_GetConfigPrinters = "Select t2.* From T_PrintSetting_Config_Printer t1 Inner Join T_PrintSetting_Printer t2 On t2.FRowID = t1.FPrinterID Where t1.FConfigID = '{0}' Order By t1.FOrder";

        /// <summary>打印配置可用的模板(FRowID, FName, FNumber)</summary>
        public const string Sql_GetTemplates = "Select t2.FRowID, t2.FName, t2.FNumber From T_PrintSetting_Config_Template t1 Inner Join T_ReportTemplate t2 On t2.FRowID = t1.FTemplateID Where t1.FConfigID = '{0}' Order By t1.FOrder";
    }
}
