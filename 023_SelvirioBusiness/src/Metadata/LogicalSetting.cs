/*
 * Holds the stored records that describe one logical table: its own row, its columns, its table
 * relations, the column pairs of those relations, and the metadata table and column rows they
 * refer to. Each record is a case-insensitive field table. The collections are created once and
 * kept, and the property setters copy incoming contents into them rather than swapping references,
 * so references handed out by the getters stay valid. The lookup methods scan these lists
 * linearly, matching Guid ids against FRowID and the foreign-key fields with object.Equals. A
 * stored value therefore matches only if it is a boxed Guid with the same value.
 */
using System;
using System.Collections.Generic;
using Furious.Common;

namespace Selvirio.Business.Metadata
{
    /// <summary>
    /// 描述一个逻辑表的设置信息的对象
    /// </summary>
    [Serializable]
    public class LogicalSetting
    {
        #region # 属性
        /// <summary>
        /// 逻辑表的原始记录
        /// </summary>
        public IgnoreCaseHashtable LogicalRecord
        {
            get { return logicalRecord; }
            set
            {
                // This guard is needed because the getter returns the live table: assigning it
                // back to itself would otherwise Clear it before copying and leave it empty.
                if (ReferenceEquals(value, logicalRecord)) return;
                logicalRecord.Clear();
                // Null or an empty table simply leaves the record cleared.
                if (value == null || value.Count <= 0) return;
                foreach (var item in (Dictionary<string, object>)value)
                {
                    logicalRecord[item.Key] = item.Value;
                }
            }
        }
        /// <summary>
        /// 逻辑表设置的列设置记录
        /// </summary>
        public List<IgnoreCaseHashtable> LogicalColumnRecords
        {
            get { return logicalColumnRecords; }
            set
            {
                // Same self-assignment guard as LogicalRecord; AddRange copies references, so the
                // record objects themselves are shared with the caller's list.
                if (ReferenceEquals(value, logicalColumnRecords)) return;
                logicalColumnRecords.Clear();
                if (value == null || value.Count <= 0) return;
                logicalColumnRecords.AddRange(value);
            }
        }
        /// <summary>
        /// 逻辑表的表关系记录
        /// </summary>
        public List<IgnoreCaseHashtable> TableRelationRecords
        {
            get { return tableRelationRecords; }
            set
            {
                // As with the other list setters, null or an empty list leaves this collection
                // empty.
                if (ReferenceEquals(value, tableRelationRecords)) return;
                tableRelationRecords.Clear();
                if (value == null || value.Count <= 0) return;
                tableRelationRecords.AddRange(value);
            }
        }
        /// <summary>
        /// 逻辑表的列关系记录
        /// </summary>
        public List<IgnoreCaseHashtable> ColumnRelationRecords
        {
            get { return columnRelationRecords; }
            set
            {
                if (ReferenceEquals(value, columnRelationRecords)) return;
                columnRelationRecords.Clear();
                if (value == null || value.Count <= 0) return;
                columnRelationRecords.AddRange(value);
            }
        }
        /// <summary>
        /// 逻辑表的元数据表关联的表记录
        /// </summary>
        public List<IgnoreCaseHashtable> MetadataTableRecords
        {
            get { return metadataTableRecords; }
            set
            {
                if (ReferenceEquals(value, metadataTableRecords)) return;
                metadataTableRecords.Clear();
                if (value == null || value.Count <= 0) return;
                metadataTableRecords.AddRange(value);
            }
        }
        /// <summary>
        /// 逻辑表的元数据列关联的表记录
        /// </summary>
        public List<IgnoreCaseHashtable> MetadataColumnRecords
        {
            get { return metadataColumnRecords; }
            set
            {
                if (ReferenceEquals(value, metadataColumnRecords)) return;
                metadataColumnRecords.Clear();
                if (value == null || value.Count <= 0) return;
                metadataColumnRecords.AddRange(value);
            }
        }
        #endregion

        #region # 构造器
        /// <summary>
        /// 构造设置对象的实例
        /// </summary>
        public LogicalSetting()
        {
        }
        #endregion

        #region # 搜索
        /// <summary>
        /// 获取指定表关系下的所有逻辑列记录
        /// </summary>
        /// <param name="relationTableId">表关系ID, 为 Guid.Empty 时,表示所有</param>
        public List<IgnoreCaseHashtable> GetLogicalColumns(Guid relationTableId)
        {
            List<IgnoreCaseHashtable> retVal = new List<IgnoreCaseHashtable>();
            // Guid.Empty does not select every column: it selects only columns whose
            // FRelationTableID is DBNull, meaning they are not bound to a table relation. Any
            // other id selects the columns whose FRelationTableID is that Guid.
            if (relationTableId.Equals(Guid.Empty))
            {
                foreach (IgnoreCaseHashtable item in logicalColumnRecords)
                {
                    // The == here compares references against the DBNull.Value singleton, so a C#
                    // null in the field does not count as unbound.
                    if (item["FRelationTableID"] == DBNull.Value)
                    {
                        retVal.Add(item);
                    }
                }
            }
            else
            {
                foreach (IgnoreCaseHashtable item in logicalColumnRecords)
                {
                    // object.Equals boxes relationTableId, so a field holding the id as a string
                    // would not match.
                    if (object.Equals(item["FRelationTableID"], relationTableId))
                    {
                        retVal.Add(item);
                    }
                }
            }
            return retVal;
        }
        /// <summary>
        /// 获取指定主表下的所有表关系记录
        /// </summary>
        /// <param name="primaryTableId">主表ID</param>
        /// <returns></returns>
        public List<IgnoreCaseHashtable> GetLogicalTableRelations(Guid primaryTableId)
        {
            List<IgnoreCaseHashtable> retVal = new List<IgnoreCaseHashtable>();
            // Collects every relation whose FPrimaryTableID equals the id, in stored order; no
            // match gives an empty list, never null.
            foreach (IgnoreCaseHashtable item in tableRelationRecords)
            {
                if (object.Equals(item["FPrimaryTableID"], primaryTableId))
                {
                    retVal.Add(item);
                }
            }
            return retVal;
        }
        /// <summary>
        /// 获取指定表关系的列关系记录
        /// </summary>
        /// <param name="tablRelationId">表关系ID</param>
        /// <returns></returns>
        public List<IgnoreCaseHashtable> GetLogicalColumnRelations(Guid tablRelationId)
        {
            List<IgnoreCaseHashtable> retVal = new List<IgnoreCaseHashtable>();
            // A request for the logical table's own FRowID returns an empty list without scanning.
            // Guid.Equals(object) is true only when the stored FRowID is a boxed Guid of the same
            // value; if FRowID were held as a string, this check would never short-circuit.
            if (!tablRelationId.Equals(logicalRecord["FRowID"]))
            {
                foreach (IgnoreCaseHashtable item in columnRelationRecords)
                {
                    if (object.Equals(item["FTableRelationID"], tablRelationId))
                    {
                        retVal.Add(item);
                    }
                }
            }
            return retVal;
        }
        /// <summary>
        /// 获取元数据表信息
        /// </summary>
        /// <param name="metaId">元数据表ID</param>
        /// <returns></returns>
        public IgnoreCaseHashtable GetMetadataTableRecord(Guid metaId)
        {
            // The first record with a matching FRowID wins, any later duplicate is never returned,
            // and no match returns null.
            foreach (IgnoreCaseHashtable item in metadataTableRecords)
            {
                if (object.Equals(item["FRowID"], metaId))
                {
                    return item;
                }
            }
            return null;
        }
        /// <summary>
        /// 获取元数据字段信息
        /// </summary>
        /// <param name="metaId"></param>
        /// <returns></returns>
        public IgnoreCaseHashtable GetMetadataColumnRecord(Guid metaId)
        {
            foreach (IgnoreCaseHashtable item in metadataColumnRecords)
            {
                if (object.Equals(item["FRowID"], metaId))
                {
                    return item;
                }
            }
            return null;
        }
        /// <summary>
        /// 获取指定的逻辑表列记录
        /// </summary>
        /// <param name="columnId">逻辑表列ID</param>
        /// <returns></returns>
        public IgnoreCaseHashtable GetLogicalColumn(Guid columnId)
        {
            // Searches only the logical column list, not the metadata columns, so a metadata
            // column id returns null here.
            foreach (IgnoreCaseHashtable item in logicalColumnRecords)
            {
                if (object.Equals(item["FRowID"], columnId))
                {
                    return item;
                }
            }
            return null;
        }
        /// <summary>
        /// 获取指定的逻辑表表关系记录
        /// </summary>
        /// <param name="tableRelationId">逻辑表表关系ID</param>
        /// <returns></returns>
        public IgnoreCaseHashtable GetTableRelation(Guid tableRelationId)
        {
            foreach (IgnoreCaseHashtable item in tableRelationRecords)
            {
                if (object.Equals(item["FRowID"], tableRelationId))
                {
                    return item;
                }
            }
            return null;
        }
        /// <summary>
        /// 获取指定的逻辑表的列关系记录
        /// </summary>
        /// <param name="columnRelationId">逻辑表列关系ID</param>
        /// <returns></returns>
        public IgnoreCaseHashtable GetColumnRelation(Guid columnRelationId)
        {
            foreach (IgnoreCaseHashtable item in columnRelationRecords)
            {
                if (object.Equals(item["FRowID"], columnRelationId))
                {
                    return item;
                }
            }
            return null;
        }
        #endregion

        #region # 变量
        /// <summary>
        /// Every collection starts empty, so the list lookups on an unfilled setting return empty
        /// lists or null.
        /// </summary>
        private readonly IgnoreCaseHashtable logicalRecord = new IgnoreCaseHashtable();
        private readonly List<IgnoreCaseHashtable> logicalColumnRecords = new List<IgnoreCaseHashtable>();
        private readonly List<IgnoreCaseHashtable> tableRelationRecords = new List<IgnoreCaseHashtable>();
        private readonly List<IgnoreCaseHashtable> columnRelationRecords = new List<IgnoreCaseHashtable>();
        private readonly List<IgnoreCaseHashtable> metadataTableRecords = new List<IgnoreCaseHashtable>();
        private readonly List<IgnoreCaseHashtable> metadataColumnRecords = new List<IgnoreCaseHashtable>();
        #endregion
        #region # 方法
        /// <summary>
        /// 获取对象的文本表示
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Formats the record table through its own ToString, so the output depends on
            // IgnoreCaseHashtable's text form.
            return string.Format("{0} Metadata Logical Setting", LogicalRecord);
        }
        #endregion
    }
}
