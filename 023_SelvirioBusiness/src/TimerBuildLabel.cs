/*
 * Runs on a one-minute timer. For each domain in t_domains it copies today's print counter from
 * that domain's Mongo ActiveLogCache into T_BuildLabelCache in the account-list database, and
 * records the domain as active today in t_activeusercache. Domains with no Mongo row for today are
 * skipped. The _isChecking flag stops a tick from starting while the previous one is still
 * running. GlobalExtensions supplies the account-list connection, created once and shared, and
 * builds per-domain connections from a template setting.
 */
using System;
using System.Threading;
using System.Text.RegularExpressions;
using Selvirio.Common;
using Selvirio.Data;
using System.Data;
using System.IO;
using log4net;
using Microsoft.Practices.Unity;

namespace Selvirio.Business
{
    /// <summary>
    /// 将Mongo服务器的数据整理到MySql数据库里
    /// </summary>
    public class TimerBuildLabel : IServiceAddin
    {
        /// <summary>
        /// 对象状态检查中标志。
        /// </summary>
        private bool _isChecking = false;
        /// <summary>
        /// 定时器。
        /// </summary>
        private Timer _timer;

        /// <summary>
        /// Resolves the log4net logger for the runtime type on every access.
        /// </summary>
        private ILog Logger { get { return LogManager.GetLogger(GetType()); } }

        /// <summary>
        /// 构造出标签数报表原始数据缓冲表的数据结构
        /// </summary>
        public static DataTable GetBuildLabelCacheMysqlTable()
        {
            DataTable table = new DataTable("T_BuildLabelCache");
            table.AddColumn("FRowID", typeof(Guid));
            table.AddColumn("FDomainNumber", typeof(string));
            table.AddColumn("FBuildLabelAdd", typeof(int));
            table.AddColumn("FBuildLabelBlankOut", typeof(int));
            table.AddColumn("FCreateTime", typeof(DateTime));
            return table;
        }

        /// <summary>
        /// 构造出活跃用户量报表原始数据缓冲表的数据结构
        /// </summary>
        public static DataTable GetActiveUserDataTable()
        {
            DataTable table = new DataTable("T_ActiveUserCache");
            table.AddColumn("FRowID", typeof(Guid));
            table.AddColumn("FActiveDate", typeof(DateTime));
            table.AddColumn("FUser", typeof(String));
            return table;
        }

        /// <summary>
        /// 获取表数据结构(列结构)
        /// </summary>
        protected DataTable GetActiveUserTableSchema()
        {
            // Schema used to read each domain's Mongo ActiveLogCache collection, with __ROWID__ as
            // primary key; the timer copies FPrintTime from it.
            DataTable table = new DataTable("ActiveLogCache");
            DataColumn rowId = table.AddColumn("__ROWID__", typeof(Guid));
            table.AddColumn("FDate", typeof(DateTime));
            table.AddColumn("FLogTime", typeof(int));
            table.AddColumn("FPrintTime", typeof(int));
            table.PrimaryKey = new DataColumn[] { rowId };
            return table;
        }

        /// <summary>
        /// 获取Mongo数据存储访问服务。
        /// </summary>
        private MongoAccessBase MongoAccess
        {
            get
            {
                return Global.Instance.Container.Resolve<MongoAccessBase>();
            }
        }
        /// <summary>
        /// 开启
        /// </summary>
        public void Start()
        {
            // TimeSpan(0, 0, 1, 0) is days, hours, minutes, seconds, so the first tick fires one
            // minute after Start and then every minute.
            _timer = new Timer(SaveCollectCacheMysql, null, new TimeSpan(0, 0, 1, 0), new TimeSpan(0, 0, 1, 0));
        }

        /// <summary>
        /// 定时检查是否有新的转换队列数据，有就保存到mysql数据库里
        /// </summary>
        public void SaveCollectCacheMysql(object state)
        {
            // A tick that arrives while the previous one is still running returns at once instead
            // of overlapping it.
            if (_isChecking)
            {
                return;
            }

            try
            {
                _isChecking = true;
                // Domain numbers come from the account-list database, with one pass of the loop
                // per row.
                DataTable tables = Global.Instance.GetAcountListDbAccess().ExecuteTable("select * from t_domains order by FNumber DESC");
                DataTable mysqlTable = GetBuildLabelCacheMysqlTable();
                DataTable mysqlTable1 = GetActiveUserDataTable();
                foreach (var dr in tables.Rows)
                {//查询所有域账套信息
                    string FNumber = ((DataRow)dr).GetValue<string>("FNumber");
                     // The domain number selects the Mongo store and the filter is today's date,
                     // so only today's counter row is read.
                     var table = MongoAccess.GetTableBySchema(FNumber, "ActiveLogCache",
                        GetActiveUserTableSchema(), new IgnoreCaseHashtable() { { "FDate", DateTime.Now.Date } }, int.MaxValue);
                    if (table.Rows.Count != 0)//先找有没有Mongo是有数据
                    {
                        // FPrintTime of the first row is taken as the day's label count for the
                        // domain.
                        int FCount = table.Rows[0].GetValue<int>("FPrintTime");//制作标签数
                        // Replaces mysqlTable with today's row for this domain; FCreateTime is
                        // written as DateTime.Now.Date, so matching on it finds the row this timer
                        // created earlier today.
                        mysqlTable = Global.Instance.GetAcountListDbAccess().ExecuteTable("select * from T_BuildLabelCache where FDomainNumber=@num and FCreateTime=@createTime", new IgnoreCaseHashtable() { { "@num", FNumber }, { "@createTime", DateTime.Now.Date } });
                        if (mysqlTable.Rows.Count != 0)
                        {
                            // The Mongo value overwrites the stored count rather than adding to
                            // it, so repeated ticks on one day stay correct; 40 at one tick and 55
                            // at the next leave 55.
                            mysqlTable.Rows[0]["FBuildLabelAdd"] = FCount;
                            mysqlTable.Rows[0].EndEdit();
                        }
                        else
                        {
                            DataRow row = mysqlTable.NewRow();
                            row["FRowID"] = Guid.NewGuid();
                            row["FDomainNumber"] = FNumber;
                            row["FBuildLabelAdd"] = FCount;
                            row["FBuildLabelBlankOut"] = DBNull.Value;
                            row["FCreateTime"] = DateTime.Now.Date;
                            row.EndEdit();
                            mysqlTable.Rows.Add(row);
                        }
                        // GetChanges returns null when no row was added or modified, which skips
                        // the write.
                        DataTable dtChange = mysqlTable.GetChanges();
                        // The table name is set explicitly before it is passed to SaveAndUpdate,
                        // so the write does not rely on the name the query result carries.
                        mysqlTable.TableName = "T_BuildLabelCache";
                        if (dtChange != null)
                        {//检查是否有数据改动
                            var mysqlAccess = Global.Instance.GetAcountListDbAccess();
                            mysqlAccess.SaveAndUpdate(dtChange, mysqlTable.TableName);
                        }
                        Logger.Info("每天分析mongo的数据之后存进mysql缓冲表中(用于标签数计量)成功");

                        // Here FUser holds the domain number, so each domain gets one active row
                        // per day.
                        string sql = "SELECT * from t_activeusercache WHERE FUser=@user AND FActiveDate=@date";
                        var hashtable = new IgnoreCaseHashtable();
                        hashtable.Add("@user", FNumber);
                        hashtable.Add("@date", DateTime.Now.Date);
                        mysqlTable1 = Global.Instance.GetAcountListDbAccess().ExecuteTable(sql, hashtable);
                        // An existing row is left untouched; only the first tick of a day for the
                        // domain adds a row.
                        if (mysqlTable1.Rows.Count == 0)
                        {
                            DataRow row = mysqlTable1.NewRow();
                            row.SetField<Guid>("FRowID", Guid.NewGuid());
                            row.SetField<DateTime>("FActiveDate", DateTime.Now.Date);
                            row.SetField<String>("FUser", FNumber);
                            row.EndEdit();
                            mysqlTable1.Rows.Add(row);
                        }
                        DataTable dtChange1 = mysqlTable1.GetChanges();
                        mysqlTable1.TableName = "t_activeusercache";
                        if (dtChange1 != null)
                        {//检查是否有数据改动
                            var mysqlAccess = Global.Instance.GetAcountListDbAccess();
                            mysqlAccess.SaveAndUpdate(mysqlTable1, mysqlTable1.TableName);
                        }
                        Logger.Info("每天分析mongo的数据之后存进mysql缓冲表(用于有效用户)成功");
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure aborts the remaining domains for this tick; it is logged and the
                // next tick starts over.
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

    internal static class GlobalExtensions
    {
        /// <summary>
        /// Guards the one-time creation of db.
        /// </summary>
        private static readonly Object LOCK_OBJ = new Object();
        private static ISingleDbAccess db;

        /// <summary>
        /// Double-checked lock: the shared access is built once from the AccountListConnstr setting
        /// and reused by every caller. Because db is never reset, a later change to that setting is
        /// not picked up by this process.
        /// </summary>
        internal static ISingleDbAccess GetAcountListDbAccess(this Global target)
        {
            if (db == null)
            {
                lock (LOCK_OBJ)
                {
                    if (db == null)
                    {
                        string connstr = GlobalSetting.GetParamValue("AccountListConnstr");
                        IDbAccess dbFactory = Global.Instance.Container.Resolve<IDbAccess>();
                        db = new SingleDbAccess(connstr, dbFactory);
                    }
                }
            }
            return db;
        }

        internal static ISingleDbAccess GetInstanceAccess(this Global target, String domainNumber)
        {
            // A per-domain connection string is derived from this template, and a new access
            // object is built on every call, not cached.
            var connstr = Business.GlobalSetting.GetParamValue("DomainConnstrTemplate");
            var mysqlReg = new Regex("database=(\\w+);");
            var sqliteReg = new Regex("Data Source=(.+?);");
            if (mysqlReg.IsMatch(connstr))
            {
                // Every "database=<word>;" is rewritten; for example "server=h;database=tpl;" for
                // domain 1001 becomes "server=h;database=1001;".
                connstr = mysqlReg.Replace(connstr, "database=" + domainNumber + ";");
            }
            else if (sqliteReg.IsMatch(connstr))
            {
                // For a file database the path is
                // CurrentDirectory/Domains/<domain>/config/db/<domain>.db3.
                var dataPath = Path.Combine(Path.Combine(Path.Combine(Global.CurrentDirectory, "Domains", domainNumber), "config", "db"), domainNumber + ".db3");
                connstr = sqliteReg.Replace(connstr, "Data Source=" + dataPath + ";");
            }
            else
            {
                // A template that matches neither pattern is rejected before any connection is
                // made.
                throw new SelvirioException("unknow dbFactory!!");
            }
            var dbFactory = Global.Instance.Container.Resolve<IDbAccess>();
            return new SingleDbAccess(connstr, dbFactory);
        }
    }
}
