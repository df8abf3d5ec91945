namespace Selvirio.Business.Properties
{
    /// <summary>
    /// 业务SQL
    /// </summary>
    internal static class SqlResources
    {
        /// <summary>
        /// 用户(@UserName)在账套(@AcctNumber)下每个功能的每项权限一行: 功能列, FImage, FPermissionKey,
        /// FType(权限类型, 1为权限项)与FCanUse(任一角色授予即可用). 只有CanOpen行带FNodeID, 功能在其节点下只出现一次.
        /// </summary>
        internal static string GetFunctionalPermission
        {
            get
            {
                return @"Select t1.FRowID, t1.FOwnerID, t8.FRowID As FNodeID, t1.FKey, t1.FFuncType, t1.FImageID, t1.FOrder,
       t1.FChsName, t1.FChtName, t1.FEnName, t2.FImage, t3.FPermissionKey, t3.FType, t4.FCanUse, Max(t4.FCanUse) As FAnyCanUse
From T_Functional t1
     Left Join T_ImageResource t2 On t2.FRowID = t1.FImageID
     Inner Join T_Permission_Schema t3 On t3.FFunctionalID = t1.FRowID
     Inner Join T_Permission_Setting t4 On t4.FSchemaID = t3.FRowID
     Inner Join T_RoleMapping t5 On t5.FRoleID = t4.FRoleID
     Inner Join T_User t6 On t6.FRowID = t5.FUserID
     Inner Join T_ErpInstance t7 On t7.FRowID = t6.FInstanceID
     Left Join T_FunctionalNode t8 On t8.FRowID = t1.FNodeID And t3.FPermissionKey = 'CanOpen'
Where t6.FUserName = @UserName And t7.FNumber = @AcctNumber
Group By t1.FRowID, t3.FPermissionKey
Order By t1.FOrder";
            }
        }

        /// <summary>功能 (@FKey)</summary>
        internal static string GetFunctionalByKey
        {
            get { return "Select * From T_Functional Where FKey = @FKey"; }
        }

        /// <summary>功能 (@FFunctionalID) 的条码来源设置 (FReportType 等)</summary>
        internal static string SearchFunctionalBarcodeSource
        {
            get { return "Select * From T_BarcodeSource Where FFunctionalID = @FFunctionalID"; }
        }

        /// <summary>功能 (@FFunctionalID) 当前启用的公共模板对照 (FRowID, FSchemaID)</summary>
        internal static string SearchActiveReportTemplateByFunctional
        {
            get { return "Select FRowID, FSchemaID From T_ReportTemplate_SchemaMapping Where FIsActive = 1 And FFunctionalID = @FFunctionalID"; }
        }

        /// <summary>所有者 (@FOwnerId) 下编号为 @FNumber 的报表模板</summary>
        internal static string SearchReportTemplateByNumber
        {
            get { return "Select * From T_ReportTemplate Where FOwnerID = @FOwnerId And FNumber = @FNumber"; }
        }

        /// <summary>所有者 (@FOwnerId) 的报表模板</summary>
        internal static string SearchReportTemplates
        {
            get { return "Select FRowID, FOwnerID, FNumber, FName From T_ReportTemplate Where FOwnerID = @FOwnerId Order By FNumber"; }
        }

        /// <summary>功能 (@FRowId) 的编码规则对照</summary>
        internal static string SearchFunctionalCodeRules
        {
            get
            {
                return @"Select m.FCodeInstanceID As FunctionalId, m.FRuleID As RuleId, r.FChsName As RuleName, r.FNumber As RuleNumber,
       m.FStoreColumn As RuleColumnName, m.FIsDefaultUse As IsDefault
From T_Code_Rule_Mapping m Inner Join T_Code_Rule r On r.FRowID = m.FRuleID
Where m.FCodeInstanceID = @FRowId
Order By m.FOrder";
            }
        }
    }
}
