/*
 * Runs on a one-minute timer and rolls cache tables into report tables in three steps that share
 * one try block. Per-domain weekly label sums from t_buildlabelcache go into T_BuildLabel. Weekly
 * counts of distinct FUser values from T_ActiveUserCache go into T_ActiveUser. Today's log and
 * print counters from each domain's Mongo store go into t_activedomaincache. Weeks run Sunday to
 * Saturday and are numbered by GetWeekOfYear, which keys the FCycle column of both report tables;
 * a failure in one step skips the steps after it for that tick.
 */
using System;
using System.Threading;
using Selvirio.Common;
using Selvirio.Data;
using System.Data;
using System.Globalization;
using System.Collections.Generic;
using log4net;
using Microsoft.Practices.Unity;

namespace Selvirio.Business
{
    /// <summary>
    /// 将mysql缓冲表中的数据提取到报表的表中   每隔1分钟执行一次。
    /// </summary>
    public class TimerBuildLabelDay : IServiceAddin
    {
        /// <summary>
        /// 对象状态检查中标志。
        /// </summary>
        private bool _isChecking = false;
        /// <summary>
        /// 定时器。
        /// </summary>
        private Timer _timer;

        private ILog Logger { get { return LogManager.GetLogger(GetType()); } }

        /// <summary>
        /// 构造出制作标签缓冲表的数据结构
        /// </summary>
        public static DataTable GetBuildLabelTable()
        {
            // FCycle holds the week number from GetWeekOfYear and FBuildLabel holds that week's
            // summed count; rows are matched by domain and FCycle.
            DataTable table = new DataTable("T_BuildLabel");
            table.AddColumn("FRowID", typeof(Guid));
            table.AddColumn("FDomainNumber", typeof(String));
            table.AddColumn("FDomainName", typeof(String));
            table.AddColumn("FCycle", typeof(int));
            table.AddColumn("FBuildLabel", typeof(int));
            return table;
        }

        /// <summary>
        /// 构造出活跃用户量报表的数据结构
        /// </summary>
        public static DataTable GetActiveUserDataTable()
        {
            // Here FUser stores a per-week count written with SetField<int>, and FActiveDate
            // stores the day the row was created.
            DataTable table = new DataTable("T_ActiveUser");
            table.AddColumn("FRowID", typeof(Guid));
            table.AddColumn("FActiveDate", typeof(DateTime));
            table.AddColumn("FUser", typeof(String));
            table.AddColumn("FCycle", typeof(int));
            return table;
        }

        /// <summary>
        /// 获取一年内的第几周的数字
        /// </summary>
        private static int GetWeekOfYear(DateTime dt)
        {
            // CalendarWeekRule.FirstDay with Sunday as the first day makes the week containing 1
            // January week 1 and starts a new week each Sunday; if 1 January is a Wednesday, the
            // Sunday on 5 January begins week 2.
            GregorianCalendar gc = new GregorianCalendar();
            int Week = gc.GetWeekOfYear(dt, CalendarWeekRule.FirstDay, DayOfWeek.Sunday);
            return Week;
        }

        /// <summary>
        /// 开启
        /// </summary>
        public void Start()
        {
            // The first tick fires one minute after Start and then every minute.
            _timer = new Timer(SaveBuildLabel, null, new TimeSpan(0, 0, 1, 0), new TimeSpan(0, 0, 1, 0));
        }

        /// <summary>
        /// 定时检查是否制作标签缓冲表数据更新，有就保存到报表的表里
        /// </summary>
        public void SaveBuildLabel(object state)
        {
            // A tick that arrives while the previous one is still running returns at once.
            if (_isChecking)
            {
                return;
            }
            
            try
            {
                _isChecking = true;
                int week = GetWeekOfYear(DateTime.Now.Date);
                int day = (int)(DateTime.Now.Date).DayOfWeek;
                // DayOfWeek counts Sunday as 0, so firstWeekday is this week's Sunday and
                // lastWeekday is its Saturday; on a Wednesday (3) they are today minus 3 and today
                // plus 3.
                DateTime firstWeekday = (DateTime.Now.Date).AddDays((day == 0 ? 0 : -day));
                DateTime lastWeekday = (DateTime.Now.Date).AddDays((day == 0 ? 6 : 6 - day));
                var caAccess = Global.Instance.GetAcountListDbAccess();
                // Both bounds are midnight dates and the cache stores FCreateTime as a date, so
                // the inclusive range covers Sunday through Saturday. Only FBuildLabelAdd is
                // summed.
                string mysqlSql = "SELECT SUM(FBuildLabelAdd) as sum,FDomainNumber from t_buildlabelcache where FCreateTime>=@start and FCreateTime<=@end GROUP BY FDomainNumber";
                var ht = new IgnoreCaseHashtable();
                ht.Add("@start", firstWeekday);
                ht.Add("@end", lastWeekday);
                DataTable mysqlTable = caAccess.ExecuteTable(mysqlSql, ht);
                DataTable buildLabelTable = GetBuildLabelTable();
                foreach (DataRow dr in mysqlTable.Rows)
                {
                    int sum = dr.GetValue<int>("sum");
                    string fDomainNumber = dr.Field<string>("FDomainNumber");
                    var Access = Global.Instance.GetAcountListDbAccess();
                    string sql = "select * from t_buildlabel where FDomainNumber=@num and FCycle=@cycle";
                    var hashtable = new IgnoreCaseHashtable();
                    hashtable.Add("@num", fDomainNumber);
                    hashtable.Add("@cycle", week);
                    DataTable dt = Access.ExecuteTable(sql, hashtable);
                    // An existing report row for this domain and week is overwritten with the
                    // fresh sum, so repeated ticks leave the same value.
                    if (dt.Rows.Count != 0)
                    {
                        var Access1 = Global.Instance.GetAcountListDbAccess();
                        string sql1 = "UPDATE t_buildlabel SET FBuildLabel=@sum where FDomainNumber=@num and FCycle=@cycle";
                        var hashtable1 = new IgnoreCaseHashtable();
                        hashtable1.Add("@sum", sum);
                        hashtable1.Add("@num", fDomainNumber);
                        hashtable1.Add("@cycle", week);
                        Access1.ExecuteNonQuery(sql1, hashtable1);
                    }
                    else
                    {
                        // New rows are collected in buildLabelTable and saved together after the
                        // loop.
                        var row = buildLabelTable.NewRow();
                        row.SetField<Guid>("FRowID", Guid.NewGuid());
                        row.SetField<String>("FDomainNumber", dr.Field<string>("FDomainNumber"));
                        var Access2 = Global.Instance.GetAcountListDbAccess();
                        string sql2 = "select FName from T_Domains where FNumber = @num";
                        var hashtable2 = new IgnoreCaseHashtable();
                        hashtable2.Add("num", dr.GetValue<string>("FDomainNumber"));
                        var table1 = Access2.ExecuteTable(sql2, hashtable2);
                        // A domain missing from T_Domains is dropped, and no report row is written
                        // for it.
                        if (table1.Rows.Count != 0)
                        {
                            row.SetField<object>("FDomainName", table1.Rows[0]["FName"]);
                            row.SetField<int>("FCycle", week);
                            row.SetField<int>("FBuildLabel", sum);
                            row.EndEdit();
                            buildLabelTable.Rows.Add(row);
                        }
                        
                    }
                }
                // Only inserts are still pending here; updates were already executed one by one
                // above.
                DataTable dtChange = buildLabelTable.GetChanges();
                buildLabelTable.TableName = "T_BuildLabel";
                if (dtChange != null)
                {//检查是否有数据改动
                    var pcaAccess = Global.Instance.GetAcountListDbAccess();
                    pcaAccess.SaveAndUpdate(buildLabelTable, buildLabelTable.TableName);
                }
                Logger.Info("从制作标签缓冲表中提取数据到报表的表成功");

                // Because the grouping includes FUser, every result row has userCount 1, so Count
                // ends up as the number of distinct FUser values seen in the week.
                DataTable mysqlTable1 = Global.Instance.GetAcountListDbAccess().ExecuteTable("select count(DISTINCT(FUser)) as userCount,FActiveDate,FUser from T_ActiveUserCache group by FActiveDate,FUser");
                DataTable activeUserTable = GetActiveUserDataTable();
                // FCycle starts at 0 and GetWeekOfYear never returns 0, so the first row always
                // starts a new week.
                int FCycle = 0;
                int Count = 0;
                HashSet<string> weekUsers = new HashSet<string>();
                foreach (DataRow dr in mysqlTable1.Rows)
                {
                    // Rows are taken to arrive grouped by date, so a change of week number starts
                    // a new running count; each user is counted once per week.
                    if (GetWeekOfYear(dr.GetValue<DateTime>("FActiveDate")) != FCycle)
                    {
                        FCycle = GetWeekOfYear(dr.GetValue<DateTime>("FActiveDate"));
                        Count = 0;
                        weekUsers.Clear();
                    }
                    // HashSet.Add returns false for a user already counted this week, and such a
                    // row changes nothing.
                    if (weekUsers.Add(dr.GetValue<string>("FUser")))
                    {
                        Count = Count + dr.GetValue<int>("userCount");
                        var Access = Global.Instance.GetAcountListDbAccess();
                        string sql = "SELECT * from t_activeuser WHERE FCycle=@cycle";
                        var hashtable = new IgnoreCaseHashtable();
                        hashtable.Add("@cycle", FCycle);
                        // Rows created earlier in this tick are not in the database yet. Looking
                        // them up here stops a second user in the same new week from adding a
                        // duplicate row.
                        DataRow[] pendingRows = activeUserTable.Select("FCycle=" + FCycle);
                        // Each new user rewrites the stored count, so for a week with users A, B
                        // and C the value goes 1, 2, 3 and ends at the full count; the count is
                        // rebuilt from zero on every tick.
                        if (Access.ExecuteTable(sql, hashtable).Rows.Count != 0)
                        {
                            var Access1 = Global.Instance.GetAcountListDbAccess();
                            string sql1 = "UPDATE t_activeuser SET FUser=@user WHERE FCycle=@cycle";
                            var hashtable1 = new IgnoreCaseHashtable();
                            hashtable1.Add("@user", Count);
                            hashtable1.Add("@cycle", FCycle);
                            Access1.ExecuteNonQuery(sql1, hashtable1);
                        }
                        else if (pendingRows.Length != 0)
                        {
                            pendingRows[0].SetField<int>("FUser", Count);
                        }
                        else
                        {
                            var row = activeUserTable.NewRow();
                            row.SetField<Guid>("FRowID", Guid.NewGuid());
                            // FActiveDate records the day the report row was created, not an
                            // activity date.
                            row.SetField<DateTime>("FActiveDate", DateTime.Now.Date);
                            row.SetField<int>("FUser", Count);
                            row.SetField<int>("FCycle", FCycle);
                            row.EndEdit();
                            activeUserTable.Rows.Add(row);
                        }
                    }
                }
                DataTable dtChange1 = activeUserTable.GetChanges();
                activeUserTable.TableName = "T_ActiveUser";
                if (dtChange1 != null)
                {//检查是否有数据改动
                    var pcaAccess = Global.Instance.GetAcountListDbAccess();
                    pcaAccess.SaveAndUpdate(activeUserTable, activeUserTable.TableName);
                }
                Logger.Info("从活跃用户缓冲表中提取数据到报表的表成功");

                DateTime now = DateTime.Now.Date;

                var accounts = Global.Instance.GetAcountListDbAccess().ExecuteTable("SELECT FNumber FROM t_domains order by FNumber");//不限制域是否可用
                // Today's existing cache rows are loaded once and matched in memory, so each
                // domain costs one Mongo read and no extra database query.
                var exists = Global.Instance.GetAcountListDbAccess().ExecuteTable("SELECT * FROM t_activedomaincache where FDate=@now", new IgnoreCaseHashtable() { { "@now", now } });
                var mongoAccess = Global.Instance.Container.Resolve<Data.MongoAccessBase>();
                foreach (var account in accounts.Rows)
                {
                    string accountID = ((DataRow)account).GetValue<string>("FNumber");
                    if (!string.IsNullOrEmpty(accountID))
                    {
                        var data = ActiveDomainLogHandler.GetActiveUserTableSchema();
                        // The schema and collection name come from ActiveDomainLogHandler; the
                        // filter is today's date and only the first returned row is used.
                        var origin = mongoAccess.GetTableBySchema(accountID, data.TableName, data, new IgnoreCaseHashtable() { { "FDate", now } }, 1);
                        if (origin != null && origin.Rows.Count != 0)
                        {
                            // Single quotes are doubled because the domain number is embedded as a
                            // literal in a DataTable filter expression.
                            var targets = exists.Select("FDomainID='" + accountID.Replace("'", "''") + "'");
                            DataRow target;
                            if (targets.Length == 0)
                            {
                                // New rows start at zero and then receive the Mongo values below.
                                target = exists.NewRow();
                                target["FRowID"] = Guid.NewGuid();
                                target["FDomainID"] = accountID;
                                target["FDate"] = now;
                                target["FLogTime"] = 0;
                                target["FPrintTime"] = 0;
                                exists.Rows.Add(target);
                            }
                            else
                            {
                                target = targets[0];
                            }
                            // Counters are copied as absolute values, overwriting whatever the
                            // cache row held before.
                            target["FPrintTime"] = origin.Rows[0]["FPrintTime"];
                            target["FLogTime"] = origin.Rows[0]["FLogTime"];
                            target.EndEdit();
                            Thread.Sleep(10);
                        }
                    }
                }
                // All domains are written in one batch; a null result means nothing was added or
                // changed.
                var changes = exists.GetChanges();
                if (changes != null)
                {
                    Global.Instance.GetAcountListDbAccess().SaveAndUpdate(changes, "t_activedomaincache");
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            finally
            {
                // Cleared in finally so that an exception does not block every later tick.
                _isChecking = false;
            }
        }

        /// <summary>
        /// 关闭
        /// </summary>
        public void Stop()
        {
            // Stop before Start finds no timer and does nothing.
            if (_timer != null)
            {
                _timer.Dispose();
            }
        }
    }
}
