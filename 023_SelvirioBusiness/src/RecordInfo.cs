/*
 * Wraps one record as an item for a list control. Each constructor fills the instance's own
 * IgnoreCaseHashtable: from a hashtable, from a DataRow converted by Helper, or from a
 * DataRowView's row. ToString gives the display title, either from the assigned handler or from
 * Helper's local name for the record.
 */
using System;
using System.Data;
using Furious.Common;

namespace Selvirio.Business
{
    /// <summary>
    /// 记录项: 一条记录及其显示标题, 用于列表控件的选项
    /// </summary>
    [Serializable]
    public class RecordInfo
    {
        private readonly IgnoreCaseHashtable record = new IgnoreCaseHashtable();

        /// <summary>
        /// The handler is not serialized, so a deserialized RecordInfo has a null handler and
        /// ToString falls back to the local name.
        /// </summary>
        [NonSerialized]
        private RecordInfoTitleHandler handler;

        public RecordInfo()
        {
        }

        public RecordInfo(IgnoreCaseHashtable record)
        {
            // The entries go into this instance's own table; the passed table itself is not
            // stored.
            this.record.CopyFrom(record);
        }

        public RecordInfo(DataRow row)
            : this(new Helper().GetHashtableByRow(row))
        {
        }

        public RecordInfo(DataRowView rowView)
            : this(rowView.Row)
        {
        }

        /// <summary>
        /// 记录
        /// </summary>
        public IgnoreCaseHashtable Record
        {
            get { return record; }
        }

        public object this[string key]
        {
            get { return record[key]; }
            set { record[key] = value; }
        }

        /// <summary>
        /// 主键(FRowID)
        /// </summary>
        public object PrimaryKey
        {
            get { return record["FRowID"]; }
        }

        /// <summary>
        /// 标题生成方法, 为空时使用记录的本地名称
        /// </summary>
        public RecordInfoTitleHandler Handler
        {
            get { return handler; }
            set { handler = value; }
        }

        public override string ToString()
        {
            return handler != null ? handler(record) : new Helper().GetLocalName(record);
        }
    }
}
