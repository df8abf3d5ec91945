/*
 * Holds the database access, helper, owner id and logic source id that a metadata source tree
 * needs, and builds the root of that tree. CreateNodes must be called before RootNode is used,
 * because RootNode stays null until then. Nodes keep a reference back to this manager and use its
 * MelnomexDbAccess and Helper when they load children.
 */
using System;
using Furious.Data;
using Selvirio.Business;
using Furious.Common;

namespace Selvirio.UI.UtilsFunction
{
    /// <summary>
    /// 选择元数据基础节点管理类
    /// </summary>
    internal class MetadataSourceNodeManager
    {
        /// <summary>
        /// 初始化元数据基础节点管理类
        /// </summary>
        /// <param name="melnomexDbAccess"></param>
        /// <param name="helper"></param>
        /// <param name="ownerId"></param>
        /// <param name="logicSourceId"></param>
        public MetadataSourceNodeManager(ISingleDbAccess melnomexDbAccess, IHelper helper, Guid ownerId, Guid logicSourceId)
        {
            this.MelnomexDbAccess = melnomexDbAccess;
            this.LogicSourceId = logicSourceId;
            this.OwnerId = ownerId;
            this.Helper = helper;
        }

        /// <summary>
        /// 逻辑元视图Id
        /// </summary>
        public Guid LogicSourceId
        {
            get;
            private set;
        }

        /// <summary>
        /// 数据访问组件
        /// </summary>
        public ISingleDbAccess MelnomexDbAccess
        {
            get;
            private set;
        }

        /// <summary>
        /// 它的适用所有者
        /// </summary>
        public Guid OwnerId
        {
            get;
            private set;
        }

        /// <summary>
        /// 辅助干活的
        /// </summary>
        public IHelper Helper
        {
            get;
            private set;
        }

        /// <summary>
        /// 创建节点
        /// </summary>
        /// <param name="metadataSourceType"></param>
        public void CreateNodes(MetadataSourceType metadataSourceType)
        {
            Furious.Common.IgnoreCaseHashtable pars = new Furious.Common.IgnoreCaseHashtable();
            pars["@FRowId"] = this.LogicSourceId;
            pars["@FOwnerId"] = this.OwnerId;
            // Logic reads from T_Metadata_LogicalTable and Physical reads from
            // T_Metadata_SourceTable. The table name is one of two fixed strings, and the ids are
            // passed as parameters.
            string tableName = (metadataSourceType == MetadataSourceType.Logic) ? "T_Metadata_LogicalTable" : "T_Metadata_SourceTable";
            // The row must match both LogicSourceId and OwnerId. CreateNodeItem then needs the
            // returned record to contain a Guid FRowId.
            Furious.Common.IgnoreCaseHashtable record = this.MelnomexDbAccess.ExecuteDbRecord(string.Format("select * from [{0}] where FRowId = @FRowId and FOwnerId = @FOwnerId", tableName), pars);
            // Each call replaces RootNode with a new node, so children loaded under the previous
            // root are no longer reached from here.
            this.RootNode = MetadataSourceNodeItem.CreateNodeItem(metadataSourceType, this.Helper, this, null, record);
        }

        /// <summary>
        /// 根节点
        /// </summary>
        public MetadataSourceNodeItem RootNode
        {
            get;
            private set;
        }
    }
}
