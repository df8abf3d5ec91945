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
Where t6.FName = @UserName And t7.FNumber = @AcctNumber
Group By t1.FRowID, t3.FPermissionKey
Order By t1.FOrder";
            }
        }
    }
}
