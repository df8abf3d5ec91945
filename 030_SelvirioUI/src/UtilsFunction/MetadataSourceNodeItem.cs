/*
 * Represents one node of a metadata source tree built from database records. The manager creates
 * the root through CreateNodeItem. Each node loads its children the first time Childs is read, by
 * querying T_Metadata_LogicalTable for rows whose FPrimaryTableID equals this node's ItemId; every
 * child is a Logic node that has this node as Parent and shares the same manager. The record a
 * node was built from is kept as Properties, and TableName reads from it. A node reaches the
 * database only through its NodeManager, so NodeManager must be set before Childs is read.
 */
using System;
using System.Collections.Generic;
using Furious.Common;
using Furious.Data;

namespace Selvirio.UI.UtilsFunction
{
    /// <summary>
    /// 元数据基础节点项
    /// </summary>
    /// <seealso cref="MetadataSourceNodeManager"/>
    internal class MetadataSourceNodeItem
    {
        private List<MetadataSourceNodeItem> _childs;

        /// <summary>
        /// Private, so nodes can only be built through CreateNodeItem, which fills every property
        /// from a record.
        /// </summary>
        private MetadataSourceNodeItem()
        {
        }

        /// <summary>
        /// 创建节点
        /// </summary>
        /// <param name="itemType"></param>
        /// <param name="helper"></param>
        /// <param name="nodeManager"></param>
        /// <param name="parent"></param>
        /// <param name="itemRecord"></param>
        /// <returns></returns>
        public static MetadataSourceNodeItem CreateNodeItem(MetadataSourceType itemType, Selvirio.Business.IHelper helper, MetadataSourceNodeManager nodeManager, MetadataSourceNodeItem parent, IgnoreCaseHashtable itemRecord)
        {
            // itemRecord must hold FRowId as a Guid. A null record, or an FRowId that is missing
            // or not a Guid, throws here.
            MetadataSourceNodeItem instance = new MetadataSourceNodeItem()
            {
                ItemId = (Guid)itemRecord["FRowId"],
                ItemName = helper.GetLocalName(itemRecord),
                NodeManager = nodeManager,
                ItemType = itemType,
                Parent = parent,
                Properties = itemRecord
            };
            return instance;
        }

        /// <summary>
        /// 获取或设置节点类型
        /// </summary>
        public MetadataSourceType ItemType
        {
            get;
            set;
        }

        /// <summary>
        /// 表名
        /// </summary>
        public string TableName
        {
            get
            {
                // Logic nodes read FAlias and other nodes read FTableName. A null value becomes an
                // empty string through Convert.ToString.
                return Convert.ToString(this.Properties[ItemType == MetadataSourceType.Logic ? "FAlias" : "FTableName"]);
            }
        }

        /// <summary>
        /// 节点管理器
        /// </summary>
        public MetadataSourceNodeManager NodeManager
        {
            get;
            set;
        }

        /// <summary>
        /// 关联的上级
        /// </summary>
        public MetadataSourceNodeItem Parent
        {
            get;
            set;
        }

        /// <summary>
        /// 名称
        /// </summary>
        public string ItemName
        {
            get;
            set;
        }

        /// <summary>
        /// 节点ID
        /// </summary>
        public Guid ItemId
        {
            get;
            set;
        }

        /// <summary>
        /// 子节点集合
        /// </summary>
        public List<MetadataSourceNodeItem> Childs
        {
            get
            {
                // Children are loaded once. Later reads return the cached list even if the table
                // changes, and an empty result is cached too, so the query does not run again.
                if (_childs == null)
                {
                    _childs = new List<MetadataSourceNodeItem>();
                    IgnoreCaseHashtable pars = new IgnoreCaseHashtable();
                    // Children are the logical tables whose FPrimaryTableID is this node's ItemId.
                    // For example, three matching rows give three children.
                    pars["@FPrimaryTableID"] = ItemId;
                    IList<IgnoreCaseHashtable> logicTables = this.NodeManager.MelnomexDbAccess.ExecuteDbRecords("select * from [T_Metadata_LogicalTable] where FPrimaryTableID = @FPrimaryTableID", pars);
                    foreach (IgnoreCaseHashtable item in logicTables)
                    {
                        // Children are always Logic nodes, whatever this node's own type. Reading
                        // Childs on a child runs the same query again with the child's ItemId.
                        MetadataSourceNodeItem logicTable = CreateNodeItem(MetadataSourceType.Logic, this.NodeManager.Helper, this.NodeManager, this, item);
                        _childs.Add(logicTable);
                    }
                }
                return _childs;
            }
        }

        /// <summary>
        /// 完整的属性信息
        /// </summary>
        public IgnoreCaseHashtable Properties
        {
            get;
            private set;
        }
    }
}
