/*
 * Wraps one data record as a case-insensitive table of column values, copied at construction from
 * a DataRowView, a DataRow or another table. Accessors read fixed columns: RowId casts FRowID, the
 * three name properties format their column as text, and LocalName asks the helper to pick one.
 * The helper is created lazily and excluded from serialization, so a deserialized instance builds
 * a fresh one on first use.
 */
using System;
using System.Data;
using Furious.Common;

namespace Selvirio.Business {
    /// <summary>
    /// 记录信息
    /// </summary>
    [Serializable]
    public class DataRecordInfo {
        [NonSerialized]
        private IHelper helper;

        protected IHelper Helper {
            get {
                // Double-checked lock: the outer test skips locking once the helper is set, and
                // the inner test stops two threads that both saw null from each building a helper.
                if(helper == null) {
                    lock(this) {
                        if(helper == null) {
                            helper = new Helper();
                        }
                    }
                }
                return this.helper;
            }
        }
        private readonly IgnoreCaseHashtable properites = new IgnoreCaseHashtable();

        /// <summary>
        /// 属性集合
        /// </summary>
        public IgnoreCaseHashtable Properites {
            get {
                return this.properites;
            }
        }

        /// <summary>
        /// 记录ID
        /// </summary>
        public Guid RowId {
                get {
                // Throws if FRowID holds anything but a Guid, including null.
                return (Guid)Properites["FRowID"];
            }
        }
        /// <summary>
        /// 默认构造函数（主要用于序列化）
        /// </summary>
        public DataRecordInfo() {
        }

        /// <summary>
        /// 构建
        /// </summary>
        public DataRecordInfo(DataRowView dataRowView) {
            this.properites.CopyFrom(this.Helper.GetHashtableByRow(dataRowView));
        }

        /// <summary>
        /// DataRecordInfo构造函数
        /// </summary>
        /// <param name="dataRow">数据库行对象</param>
        public DataRecordInfo(DataRow dataRow) {
            this.properites.CopyFrom(this.Helper.GetHashtableByRow(dataRow));
        }

        /// <summary>
        /// DataRecordInfo构造函数
        /// </summary>
        /// <param name="record">记录对象</param>
        public DataRecordInfo( IgnoreCaseHashtable record) {
            this.properites.CopyFrom(record);
        }

        /// <summary>
        /// 获取简体名称
        /// </summary>
        public virtual string ChsName {
            get {
                // Formatting through {0} turns a null value into an empty string instead of
                // throwing.
                return string.Format("{0}", this.Properites["FChsName"]);
            }
        }

        /// <summary>
        /// 获取繁体名称
        /// </summary>
        public virtual string ChtName {
            get {
                return string.Format("{0}", this.Properites["FChtName"]);
            }
        }

        /// <summary>
        /// 获取英文名
        /// </summary>
        public virtual string EnName {
            get {
                return string.Format("{0}", this.Properites["FEnName"]);
            }
        }

        /// <summary>
        /// 获取本地名
        /// </summary>
        public virtual string LocalName {
            get {
                return this.Helper.GetLocalName(this.Properites);
            }
        }
    }
}
