namespace Selvirio.Business.Properties
{
    /// <summary>
    /// 元数据SQL. {n} 为调用方按位置传入(或以string.Format合并)的值; 账套筛选是已生成的条件表达式.
    /// </summary>
    internal static class MetadataSql
    {
        /// <summary>{0}: 表ID; FTableType为2时是逻辑表</summary>
        internal static string SourceBuilder_QueryTable1 { get { return "Select * From V_MetadataTable Where FRowID = '{0}'"; } }

        /// <summary>{0}: 逻辑表ID</summary>
        internal static string SourceBuilder_QueryTable2 { get { return "Select * From T_Metadata_LogicalTable Where FRowID = '{0}'"; } }

        /// <summary>{0}: 源表ID</summary>
        internal static string SourceBuilder_QueryTable3 { get { return "Select * From T_Metadata_SourceTable Where FRowID = '{0}'"; } }

        /// <summary>{0}: 逻辑表ID, {1}: 账套筛选</summary>
        internal static string SourceBuilder_QueryColumn1 { get { return "Select * From T_Metadata_LogicalColumn Where FLogicalTableID = '{0}' And ({1}) Order By FOrder"; } }

        /// <summary>{0}: 源表ID, {1}: 账套筛选</summary>
        internal static string SourceBuilder_QueryColumn2 { get { return "Select * From T_Metadata_SourceColumn Where FTableID = '{0}' And ({1}) Order By FOrder"; } }

        /// <summary>{0}: 逻辑列ID; 返回其链接列ID, 源列返回空</summary>
        internal static string SourceBuilder_QueryColumn3 { get { return "Select FLinkColumnID From T_Metadata_LogicalColumn Where FRowID = '{0}'"; } }

        /// <summary>{0}: 逻辑表ID, {1}: 账套筛选; 顶层关联</summary>
        internal static string SourceBuilder_QueryRelation1 { get { return "Select * From T_Metadata_LogicalTableRelation Where FLogicalTableID = '{0}' And FPrimaryTableID = '{0}' And ({1}) Order By FOrder"; } }

        /// <summary>{0}: 表关联ID; 关联列对</summary>
        internal static string SourceBuilder_QueryRelation2 { get { return "Select * From T_Metadata_LogicalColumnRelation Where FTableRelationID = '{0}'"; } }

        /// <summary>{0}: 逻辑表ID, {1}: 上级关联ID, {2}: 账套筛选</summary>
        internal static string SourceBuilder_QueryRelation3 { get { return "Select * From T_Metadata_LogicalTableRelation Where FLogicalTableID = '{0}' And FPrimaryTableID = '{1}' And ({2}) Order By FOrder"; } }

        /// <summary>{0}: 逻辑表ID</summary>
        internal static string dsLogicalColumn_T_Metadata_LogicalColumn { get { return "Select * From T_Metadata_LogicalColumn Where FLogicalTableID = '{0}' Order By FOrder"; } }

        /// <summary>{0}: 逻辑表ID</summary>
        internal static string dsLogicalTableRelation_T_Metadata_LogicalTableRelation { get { return "Select * From T_Metadata_LogicalTableRelation Where FLogicalTableID = '{0}' Order By FOrder"; } }
    }
}
