/*
 * Maintains per-domain daily activity counters: one row per calendar day holds how many bill-post
 * events arrived and the summed print counts from print-log uploads. CanFollow admits only those
 * two message IDs of the normal message type. HandleIt loads the day's row through MongoAccessBase
 * using the schema from GetActiveUserTableSchema, creates the row with zeroed counters if it is
 * absent, bumps the matching counter and saves only the changed rows.
 */
using Selvirio.Common;
using Selvirio.Data;
using Microsoft.Practices.Unity;
using System;
using System.Data;

namespace Selvirio.Business
{
    //激活数相关统计信息
    public class ActiveDomainLogHandler : IDomainLogHandler
    {
        //激活数统计表结构
        public static DataTable GetActiveUserTableSchema()
        {
            var dtb = new DataTable("ActiveLogCache");
            var c = dtb.AddColumn("__ROWID__", typeof(Guid));
            dtb.AddColumn("FDate", typeof(DateTime));
            dtb.AddColumn("FLogTime", typeof(int));
            dtb.AddColumn("FPrintTime", typeof(int));
            dtb.PrimaryKey = new[] { c };
            return dtb;
        }

        public bool CanFollow(int messageType, int messageId)
        {
            return messageType == (int)Selvirio.Log.LogMsgType.Normal && (messageId == (int)Selvirio.Log.LogMsgID.EVENT_BILL_POST || messageId == (int)Selvirio.Log.LogMsgID.PRINT_LOG_UPLOAD);
        }

        public void HandleIt(int messageType, int messageId, DateTime eventTime, string domainNumber, string message, IgnoreCaseHashtable rawLogObj)
        {
            var db = Global.Instance.Container.Resolve<MongoAccessBase>();
            var t = GetActiveUserTableSchema();
            var dtb = db.GetTableBySchema(domainNumber, t.TableName, t, new IgnoreCaseHashtable { { "FDate", eventTime.Date } }, 1);
            DataRow row;
            // A null result falls back to the empty schema table, so the new row still gets the
            // right columns and primary key.
            if (dtb == null || dtb.Rows.Count == 0)
            {
                if (dtb == null)
                {
                    dtb = t;
                }
                row = dtb.NewRow();
                row["__ROWID__"] = Guid.NewGuid();
                row["FDate"] = eventTime.Date;
                row["FLogTime"] = 0;
                row["FPrintTime"] = 0;
                dtb.Rows.Add(row);
            }
            else
            {
                row = dtb.Rows[0];
            }
            switch (messageId)
            {
                case (int)Log.LogMsgID.EVENT_BILL_POST:
                    row["FLogTime"] = (int)row["FLogTime"] + 1;
                    break;
                case (int)Log.LogMsgID.PRINT_LOG_UPLOAD:
                    // printCount must be present in the raw log as a boxed int; for example, an
                    // existing FPrintTime of 5 with a printCount of 3 becomes 8.
                    row["FPrintTime"] = (int)row["FPrintTime"] + (int)rawLogObj["printCount"];
                    break;
            }
            // GetChanges returns null when no row was added or modified, and then nothing is
            // saved.
            var dtbUpd = dtb.GetChanges();
            if (dtbUpd != null) db.SaveTable(domainNumber, t.TableName, dtbUpd);
        }
    }
}
