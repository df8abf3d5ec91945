/*
 * Defines the layout of the T_Logs table and hands out message ids from a fixed cycle.
 */
using System;
using System.Data;
using System.Threading;

namespace Selvirio.Business.DataModel
{
    /// <summary>
    /// 租户日志文档(T_Logs)定义
    /// </summary>
    public static class DomainLogDoc
    {
        private const int MinMsgId = 90000;
        private const int MaxMsgId = 99999;
        private static int lastMsgId = MinMsgId - 1;

        /// <summary>
        /// 标签操作的消息ID: 在90000至99999之间循环取号, 同一次操作的多条日志共用一个
        /// </summary>
        public static int GetMsgId()
        {
            // Interlocked.Increment gives concurrent callers distinct counter values.
            int id = Interlocked.Increment(ref lastMsgId);
            // The counter starts one below 90000, so the first call gives 90000, the 10000th gives
            // 99999, and the next wraps back to 90000.
            return MinMsgId + (id - MinMsgId) % (MaxMsgId - MinMsgId + 1);
        }

        /// <summary>
        /// T_Logs的表结构
        /// </summary>
        public static DataTable GetSchema()
        {
            var table = new DataTable("T_Logs");
            DataColumn rowId = table.Columns.Add("__ROWID__", typeof(Guid));
            table.Columns.Add("FDomainNum", typeof(string));
            table.Columns.Add("FMessageId", typeof(int));
            table.Columns.Add("FLType", typeof(int));
            table.Columns.Add("FTime", typeof(DateTime));
            table.Columns.Add("FMsg", typeof(string));
            table.Columns.Add("FRawObj", typeof(object));
            // __ROWID__ alone is the primary key, so every row needs its own Guid.
            table.PrimaryKey = new[] { rowId };
            return table;
        }
    }
}
