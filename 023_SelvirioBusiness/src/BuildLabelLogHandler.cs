/*
 * Turns build-label log events into hourly counters stored in Mongo. HandleIt accepts only message
 * type 1 with a raw log whose Type is "Add" or "BlankOut". It looks up the counter row for the
 * main domain, client domain, user, function point, creation time and hour, then either adds the
 * event's Count to that row or creates it. Each write for a domain pair also touches the mirrored
 * row with main and client swapped, so both sides of the pair carry the same totals.
 * GetBuildLabelCacheTable supplies the schema and the collection name for every read and write,
 * and CanFollow limits which message ids reach the handler.
 */
using System;
using System.Data;
using Selvirio.Common;
using Selvirio.Data;
using Microsoft.Practices.Unity;
using log4net;

namespace Selvirio.Business
{
    public class BuildLabelLogHandler : IDomainLogHandler
    {
        /// <summary>
        /// Resolves the log4net logger for the runtime type on every access instead of caching it.
        /// </summary>
        private ILog Logger { get { return LogManager.GetLogger(GetType()); } }

        /// <summary>
        /// 判断是否需要监听该日志信息
        /// </summary>
        public bool CanFollow(int messageType, int messageId)
        {
            // Accepts message ids 90000 through 99999 inclusive and ignores messageType; for
            // example 90000 and 99999 pass, while 89999 and 100000 do not.
            return messageId >= 90000 && messageId <= 99999;
        }
        #region Public Methods

        /// <summary>
        /// 构造出制作标签缓冲表的数据结构
        /// </summary>
        public DataTable GetBuildLabelCacheTable()
        {
            // The name ends in the current date as yyyyMMdd, taken at call time. Events are
            // therefore filed under the collection for the day they are handled, not the day in
            // their own DateTime field. Each call returns a new empty table, which callers use
            // both as the schema and as the source of that name.
            DataTable table = new DataTable("T_BuildLabelCacheHour" + DateTime.Now.Date.ToString("yyyyMMdd"));
            table.AddColumn("FRowID", typeof(Guid));
            table.AddColumn("FDomainNumberMain", typeof(string));
            table.AddColumn("FDomainNumberClient", typeof(string));
            table.AddColumn("FUser", typeof(string));
            table.AddColumn("FBuildLabelAdd", typeof(int));
            table.AddColumn("FBuildLabelBlankOut", typeof(int));
            table.AddColumn("FFunctionPoint", typeof(String));
            table.AddColumn("FCreateTime", typeof(DateTime));
            table.AddColumn("FHour", typeof(int));
            return table;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// 获取Mongo数据存储访问服务。
        /// </summary>
        private MongoAccessBase MongoAccess
        {
            get
            {
                // Resolved from the Unity container on each access; the handler holds no instance
                // of its own.
                return Global.Instance.Container.Resolve<MongoAccessBase>();
            }
        }

        /// <summary>
        /// 为镜像行（主、客户域号互换）累加计数
        /// </summary>
        private void IncreaseMirrorRow(string numMain, string numClient, string user, string fPoint, DateTime createTime, int hour, string column, int count)
        {
            // When both domain numbers are equal, the mirror key equals the primary key, so the
            // row HandleIt has just updated would be counted twice.
            if (numClient == numMain)
            {
                return;
            }
            // Uses the same six-field filter as HandleIt, with main and client swapped, in the
            // shared LabelCloud_System store.
            DataTable mirror = MongoAccess.GetTableBySchema("LabelCloud_System", GetBuildLabelCacheTable().TableName,
                GetBuildLabelCacheTable(), new IgnoreCaseHashtable() {
                    {"FDomainNumberMain", numClient},
                    {"FDomainNumberClient", numMain},
                    {"FUser", user},
                    {"FFunctionPoint", fPoint},
                    {"FCreateTime", createTime},
                    {"FHour", hour}
                }, int.MaxValue);
            // Missing mirror rows are not created here; only HandleIt's insert path creates them.
            if (mirror == null || mirror.Rows.Count == 0)
            {
                return;
            }
            // column names the counter being increased, FBuildLabelAdd or FBuildLabelBlankOut, and
            // only the first matching row changes; for example a stored 7 plus a count of 3 gives
            // 10.
            mirror.Rows[0][column] = Convert.ToInt32(mirror.Rows[0][column]) + count;
            mirror.Rows[0].EndEdit();
            MongoAccess.SaveTable("LabelCloud_System", GetBuildLabelCacheTable().TableName, mirror);
        }
        #endregion

        /// <summary>
        /// 处理日志信息
        /// </summary>
        public void HandleIt(int messageType, int messageId, DateTime eventTime, string domainNumber, String message, IgnoreCaseHashtable rawLogObj)
        {
            if (!messageType.Equals(1))
            {//限定只分析信息类型的日志
                return;
            }
            // Without a raw log object that holds Type, there is no event to classify.
            if (rawLogObj == null || !rawLogObj.ContainsKey("Type"))
            {
                return;
            }
            var eventType = rawLogObj.GetValue<String>("Type");
            // The comparison is ordinal and case-sensitive, so "add" or "blankout" are dropped.
            if (!(eventType.Equals("Add") || eventType.Equals("BlankOut")))
            {
                return;
            }
            var numMain = rawLogObj.GetValue<string>("DomainNumberMain");
            var numClient = rawLogObj.GetValue<string>("DomainNumberClient");
            var user = rawLogObj.GetValue<string>("User");
            var FPoint = rawLogObj.GetValue<string>("FunctionPoint");
            // FCreateTime comes from the raw log's DateTime field, not from the eventTime
            // parameter.
            var FCreateTime = rawLogObj.GetValue<DateTime>("DateTime");
            var count = rawLogObj.GetValue<int>("Count");
            // Despite its name, FDate holds only the hour of the event time, 0 to 23; for example
            // 14:35 gives 14.
            var FDate = FCreateTime.Hour;

            // The filter includes the exact FCreateTime as well as the hour. A row therefore
            // collects only events whose timestamps are identical, and two events in the same hour
            // at different times get separate rows.
            DataTable tableLabelCache = MongoAccess.GetTableBySchema("LabelCloud_System", GetBuildLabelCacheTable().TableName,
                GetBuildLabelCacheTable(), new IgnoreCaseHashtable() {
                    {"FDomainNumberMain", numMain},
                    {"FDomainNumberClient", numClient},
                    {"FUser", user},
                    {"FFunctionPoint",FPoint},
                    {"FCreateTime", FCreateTime},
                    {"FHour", FDate}
                }, int.MaxValue);
            if (eventType.Equals("Add"))
            {
                if (tableLabelCache != null && tableLabelCache.Rows.Count > 0)
                {
                    // When a row already exists, only the first match and its mirrored row are
                    // increased by the event count.
                    int buildLabelAdd = Convert.ToInt32(tableLabelCache.Rows[0]["FBuildLabelAdd"]) + count;
                    tableLabelCache.Rows[0]["FBuildLabelAdd"] = buildLabelAdd;
                    tableLabelCache.Rows[0].EndEdit();
                    // The whole queried table is saved back; the mirror row is updated separately
                    // afterwards.
                    MongoAccess.SaveTable("LabelCloud_System", GetBuildLabelCacheTable().TableName, tableLabelCache);
                    IncreaseMirrorRow(numMain, numClient, user, FPoint, FCreateTime, FDate, "FBuildLabelAdd", count);
                }
                else
                {
                    // A null result is replaced with an empty table of the same schema so that new
                    // rows can be added to it.
                    if (tableLabelCache == null)
                    {
                        tableLabelCache = GetBuildLabelCacheTable();
                    }
                    // Example: main A, client B, count 5 writes (B, A, add 5) here and (A, B, add
                    // 5) below; when main and client are both A, only the second row is written.
                    if (numClient != numMain)
                    {
                        var rowAdd2 = tableLabelCache.NewRow();
                        rowAdd2["FRowID"] = Guid.NewGuid();
                        rowAdd2["FDomainNumberMain"] = numClient;
                        rowAdd2["FDomainNumberClient"] = numMain;
                        rowAdd2["FUser"] = user;
                        rowAdd2["FBuildLabelAdd"] = count;
                        rowAdd2["FBuildLabelBlankOut"] = 0;
                        rowAdd2["FFunctionPoint"] = FPoint;
                        rowAdd2["FCreateTime"] = FCreateTime;
                        rowAdd2["FHour"] = FDate;
                        rowAdd2.EndEdit();
                        tableLabelCache.Rows.Add(rowAdd2);
                        // Saved before the primary row is added; the later save passes the same
                        // table, which by then holds both new rows.
                        MongoAccess.SaveTable("LabelCloud_System", GetBuildLabelCacheTable().TableName, tableLabelCache);
                    }
                    var row = tableLabelCache.NewRow();
                    row["FRowID"] = Guid.NewGuid();
                    row["FDomainNumberMain"] = numMain;
                    row["FDomainNumberClient"] = numClient;
                    row["FUser"] = user;
                    row["FBuildLabelAdd"] = count;
                    row["FBuildLabelBlankOut"] = 0;
                    row["FFunctionPoint"] = FPoint;
                    row["FCreateTime"] = FCreateTime;
                    row["FHour"] = FDate;
                    row.EndEdit();
                    tableLabelCache.Rows.Add(row);
                    MongoAccess.SaveTable("LabelCloud_System", GetBuildLabelCacheTable().TableName, tableLabelCache);
                    Logger.Info("从日志提取有效信息成功");
                }
            }
            // Exclusive with the Add branch because eventType holds a single value. It repeats the
            // Add logic with the count in FBuildLabelBlankOut and zero in FBuildLabelAdd.
            if (eventType.Equals("BlankOut"))
            {
                if (tableLabelCache != null && tableLabelCache.Rows.Count > 0)
                {
                    int buildLabelBlankOut = Convert.ToInt32(tableLabelCache.Rows[0]["FBuildLabelBlankOut"]) + count;
                    tableLabelCache.Rows[0]["FBuildLabelBlankOut"] = buildLabelBlankOut;
                    tableLabelCache.Rows[0].EndEdit();
                    MongoAccess.SaveTable("LabelCloud_System", GetBuildLabelCacheTable().TableName, tableLabelCache);
                    IncreaseMirrorRow(numMain, numClient, user, FPoint, FCreateTime, FDate, "FBuildLabelBlankOut", count);
                }
                else
                {
                    if (tableLabelCache == null)
                    {
                        tableLabelCache = GetBuildLabelCacheTable();
                    }
                    // Same swap rule as the Add path: the mirrored row is added only when the two
                    // domain numbers differ.
                    if (numClient != numMain)
                    {
                        var rowDel2 = tableLabelCache.NewRow();
                        rowDel2["FRowID"] = Guid.NewGuid();
                        rowDel2["FDomainNumberMain"] = numClient;
                        rowDel2["FDomainNumberClient"] = numMain;
                        rowDel2["FUser"] = user;
                        rowDel2["FBuildLabelAdd"] = 0;
                        rowDel2["FBuildLabelBlankOut"] = count;
                        rowDel2["FFunctionPoint"] = FPoint;
                        rowDel2["FCreateTime"] = FCreateTime;
                        rowDel2["FHour"] = FDate;
                        rowDel2.EndEdit();
                        tableLabelCache.Rows.Add(rowDel2);
                        MongoAccess.SaveTable("LabelCloud_System", GetBuildLabelCacheTable().TableName, tableLabelCache);
                    }
                    var row = tableLabelCache.NewRow();
                    row["FRowID"] = Guid.NewGuid();
                    row["FDomainNumberMain"] = numMain;
                    row["FDomainNumberClient"] = numClient;
                    row["FUser"] = user;
                    row["FBuildLabelAdd"] = 0;
                    row["FBuildLabelBlankOut"] = count;
                    row["FFunctionPoint"] = FPoint;
                    row["FCreateTime"] = FCreateTime;
                    row["FHour"] = FDate;
                    row.EndEdit();
                    tableLabelCache.Rows.Add(row);
                    MongoAccess.SaveTable("LabelCloud_System", GetBuildLabelCacheTable().TableName, tableLabelCache);
                    Logger.Info("从日志提取有效信息成功");
                }
            }
        }
    }
}
